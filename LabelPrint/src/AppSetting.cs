/*
 * Works out where the application keeps its settings: a folder named after the company and product
 * under the user's roaming application data, and the product's .config file inside it, which
 * CFileSaveLoad reads and writes. The folder is created as soon as a path is first looked up.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace LabelPrint
{
    public class AppSetting
    {
        private static AppSetting m_instance = new AppSetting();

        public AppSetting()
        {

        }

        public static AppSetting GetInstance()
        {
            return m_instance;
        }

        public struct pathSetting
        {
            /// <summary>
            /// Static initializers run on first use of pathSetting, so just reading one of these
            /// paths creates the folder on disk.
            /// </summary>
            public static string getAppliPath = GetSettingPath();
            public static string getAppliFile = GetSettingPath() + @"\" + Application.ProductName + @".config";
            public static string getTemplates = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
            public static string extFile;
            public string inte;
        }
        private static string GetSettingPath()
        {
            string settingRootDir = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Application.CompanyName + "\\" + Application.ProductName);
            // File.Exists is false for a folder, so CreateDirectory runs on each call; it leaves
            // an existing folder as it is.
            if (!System.IO.File.Exists(settingRootDir))
            {
                Directory.CreateDirectory(settingRootDir);
            }
            return settingRootDir;
        }
        private static string getExtPath()
        {

            return CFileSaveLoad.LoadFromXmlFile().unzipFilePath;
        }
    }
}
