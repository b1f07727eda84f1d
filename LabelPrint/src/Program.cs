/*
 * Starts the label printing window. Main first asks the shell which program is associated with a
 * fixed .fkt path and shows it. It then restores the saved API service settings and opens
 * LabelForm on the tab named by the first argument. FindAssociatedExecutableFile looks the
 * association up in the registry instead and returns the raw command line.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using System.IO;
using System.Windows.Forms;
using LabelPrint.Core.JsonLib;
using LabelPrint.Core.Library;
using LabelPrint.Model.ConfigModel;
using LabelPrint.Views;

namespace LabelPrint
{
    class MainClass
    {
        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        public static extern int FindExecutable(string lpFile,
            string lpDirectory, System.Text.StringBuilder lpResult);

        [STAThread]
        public static void Main (string[] args)
        {

            //呼出し対象の拡張子
            string lpFile = @"C:\test.fkt";
            //結果格納用バッファ (MAX_PATH characters, as FindExecutable requires)
            StringBuilder lpResult =
                new StringBuilder(260);

            //FindExecutable API を呼び出す
            int ret = FindExecutable(lpFile,
                null, lpResult);

            // FindExecutable returns a value above 32 on success; 32 or less is an error code, and
            // lpResult is then not shown.
            if (ret > 32)
            {
                //成功したとき
                Console.WriteLine(lpResult.ToString());
                Interaction.MsgBox(lpResult.ToString(), MsgBoxStyle.OkOnly, null);
            }
            else
            {
                Console.WriteLine("失敗しました。");
            }

            // The saved service settings (written by ApiConfigService.SaveApiConfig) come back first.
            string saved = FileIO.ReadTextFile(Path.Combine(FileIO.UserDataPath, "APIConfig.json"));
            // When the JSON cannot be turned into a ServiceConfig and null comes back, the
            // settings already in Vars.gApiConfig stay in place.
            Vars.gApiConfig = new JsonUtility<ServiceConfig>().JsonToEntity(saved) ?? Vars.gApiConfig;

            // The first argument names the tab: Label, Template or API; Template when none.
            if (args.Length == 0 || !Enum.TryParse(args[0], true, out Vars.TabIndexEnum tab)) tab = Vars.TabIndexEnum.Template;
            Application.Run(new LabelForm(tab));
        }

        public static string FindAssociatedExecutableFile(string fileName, string verb)
        {
            string ret;

            string extension = System.IO.Path.GetExtension(fileName);

            Microsoft.Win32.RegistryKey commandKey;
            // The lookup takes two steps: the extension key's default value is a ProgID, and if
            // ".txt" names "txtfile", the key read next is "txtfile\shell\open\command". Its
            // default value is a whole command line, which can carry quotes and arguments such as
            // "%1" besides the program path.
            Microsoft.Win32.RegistryKey extensionRegistryKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension);
            // A missing extension key or command key ends in an exception, never in a null return.
            if (extensionRegistryKey == null)
            {
                throw new Exception("見つかりませんでした。");
            }
            else
            {
                string progId = (string)(extensionRegistryKey.GetValue(""));
                extensionRegistryKey.Close();
                commandKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(string.Format("{0}\\shell\\{1}\\command", progId, verb));
                if (commandKey == null)
                {
                    throw new Exception("見つかりませんでした。");
                }
            }

            ret = (string)(commandKey.GetValue(""));
            commandKey.Close();
            return ret;
        }

        public static string FindAssociatedExecutableFile(string fileName)
        {
            // Shortcut for the "open" verb.
            return FindAssociatedExecutableFile(fileName, "open");
        }
    }
}
