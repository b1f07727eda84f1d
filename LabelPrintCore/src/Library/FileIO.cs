using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace LabelPrint.Core.Library
{
    public class FileIO
    {
        /// <summary>
        /// Method to wirte content into file from a string
        /// </summary>
        /// <returns>
        /// true - write succssfully
        /// </returns>
        public static async Task<bool> WriteToFile(string filename, string content, bool silentmode = true)
        {
            try
            {
                await File.WriteAllTextAsync(filename, content);
                return true;
            }
            catch
            {
                if (!silentmode)
                    throw;
                return false;
            }
        }

        /// <summary>
        /// Method to read content into a string from a file
        /// </summary>
        /// <returns>
        /// string
        /// </returns>
        public static string ReadTextFile(string filename, bool silentmode = true)
        {
            try
            {

                return File.ReadAllText(filename);
            }
            catch
            {
                if (!silentmode)
                    throw;
                return string.Empty;
            }
        }

        /// <summary>
        /// Method to delete a file
        /// </summary>
        /// <returns>
        /// true - deleted successfully
        /// </returns>
        public static bool DeleteFile(string filename)
        {
            try
            {
                File.Delete(filename);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static string ExecutablePath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Settable so callers can point the printer config file somewhere else.
        /// </summary>
        public static string UserDataPath { get; set; } = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "CALRALIA Label Queue");
    }
}
