/*
 * Starts a visible Excel instance through COM late binding and opens the given workbook in it,
 * leaving Excel running for the user.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

namespace LabelPrint
{
    public class CFileOpen
    {
        private static CFileOpen m_instance = new CFileOpen();
        public static Object getInstance()
        {
            return m_instance;
        }

        public void excelOpen(string filePath)
        {
            Microsoft.Office.Interop.Excel.Application app = (Microsoft.Office.Interop.Excel.Application)Interaction.CreateObject("Excel.Application", "");
            app.Visible = true;

            Microsoft.Office.Interop.Excel.Workbook book = app.Workbooks.Open(filePath);
            // Excel worksheet indexes start at 1, so this is the workbook's first sheet.
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets[1];

        }
    }
}
