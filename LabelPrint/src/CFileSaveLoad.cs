/*
 * Stores a CApplicationSetting object as XML in the settings file whose path
 * AppSetting.pathSetting supplies, and reads it back. Saving overwrites the file and reports the
 * outcome as true or false. Loading returns null when the file is missing and also when it cannot
 * be opened or deserialized, so callers must check for null. Errors go only to the console.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace LabelPrint
{
    public class CFileSaveLoad
    {
        private static CFileSaveLoad m_appsetting = new CFileSaveLoad();

        public static CFileSaveLoad GetSettings()
        {
            return m_appsetting;

        }

        //ファイルの保存
        public static bool SaveToXmlFile(CApplicationSetting settings)
        {
            string fileName;
            FileStream fs = null;
            XmlSerializer serializer = null;

            string settingDir = AppSetting.pathSetting.getAppliPath;
            fileName = AppSetting.pathSetting.getAppliFile;

            // File.Exists is false for a folder, so this runs on every save; it recreates the
            // folder if it was removed after AppSetting first looked it up, and CreateDirectory
            // leaves an existing one alone.
            if (!File.Exists(settingDir))
            {
                Directory.CreateDirectory(settingDir);
            }

            try
            {
                // FileMode.Create truncates any existing file before writing, so the old settings
                // are gone even if Serialize then throws.
                fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                serializer = new XmlSerializer(typeof(CApplicationSetting));

                Console.WriteLine("SaveFile:{0}", fileName);

                serializer.Serialize(fs, settings);

                return (true);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception:{0}", e.ToString());

                return (false);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        //********************************************************
        // Xmlファイルからアプリケーション設定の読み込み
        //********************************************************
        public static CApplicationSetting LoadFromXmlFile()
        {
            string fileName;
            FileStream fs = null;
            XmlSerializer serializer = null;
            // Stays null unless Deserialize succeeds, which makes the final cast give null on
            // every failure path.
            object settings = null;

            string settingDir = AppSetting.pathSetting.getAppliPath;
            fileName = AppSetting.pathSetting.getAppliFile;

            if (!File.Exists(fileName))
            {
                Console.WriteLine("ファイルが存在しません。:{0}", fileName);
                return null;
            }

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                serializer = new XmlSerializer(typeof(CApplicationSetting));

                Console.WriteLine("LoadFile:{0}", fileName);

                //CApplicationSetting型にデシリアライズ
                settings = serializer.Deserialize(fs);
                fs.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception:{0}", e.ToString());
            }
            finally
            {
                // Closed also when Deserialize throws, so the file is not left locked.
                fs?.Close();
            }

            return ((CApplicationSetting)settings);
        }
    }
}
