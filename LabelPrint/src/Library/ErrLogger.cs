using Logger.Library;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LabelPrint.Library
{
    /// <summary>
    /// Shows errors and messages to the user and writes them to the event log file (FileLogger,
    /// in FileIO.UserDataPath). The log is written off the UI thread, so a wait cannot deadlock.
    /// </summary>
    internal class ErrLogger
    {
        public static void ShowMessage(Exception err)
        {
            ShowMessage(err, true);
        }

        public static void ShowMessage(Exception err, bool logit)
        {
            ShowMessage(err, logit, MessageBoxIcon.Error);
        }

        public static void ShowMessage(Exception err, bool logit, MessageBoxIcon icon)
        {
            ShowMessage(err.Message, "Error", MessageBoxButtons.OK, icon, logit);
        }

        public static void ShowMessage(string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon, bool logit)
        {
            if (logit)
            {
                LogMessage(text);
            }
            MessageBox.Show(text, title, buttons, icon);
        }

        public static DialogResult ShowMessageReturn(string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, title, buttons, icon);
        }

        public static void LogMessage(Exception err)
        {
            ILogger logger = new FileLogger();
            Task.Run(() => logger.LogError(err)).Wait();
        }

        public static void LogMessage(string message)
        {
            ILogger logger = new FileLogger();
            Task.Run(() => logger.LogError(message)).Wait();
        }
    }
}
