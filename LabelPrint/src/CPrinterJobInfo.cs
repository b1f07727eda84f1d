/*
 * Plain data holder for one print job: its ID, printer, submitting machine and user, document,
 * status flags, priority, queue position, page counts and submit time. It carries no logic, so
 * whatever fills it decides every value.
 */
using System;

namespace LabelPrint
{
    /// <summary>
    /// Nothing ties the fields together: PagesPrinted is not held at or below TotalPages, and the
    /// STATUSINFO flags are separate booleans, so a job can be paused and in error at once.
    /// </summary>
    class CPrinterJobInfo
    {
        #region struct

        /// <summary>
        /// 印刷ジョブの状態情報
        /// </summary>
        public struct STATUSINFO
        {
            /// <summary>印刷ジョブ削除するかどうか</summary>
            public bool isDeleting;
            /// <summary>印刷エラーかどうか</summary>
            public bool isError;
            public bool isOffLine;
            public bool isPaperOut;
            /// <summary>印刷を一時停止中かどうか</summary>
            public bool isPause;
            /// <summary>印刷完了してるかどうか</summary>
            public bool isPrinted;
            /// <summary>印刷中かどうか</summary>
            public bool isPrinting;
            public bool isSpoolong;
        }

        /// <summary>
        /// 印刷ジョブの情報
        /// </summary>
        public struct SYSTEMTIME
        {
            /// <summary>
            /// The eight 16-bit fields follow the order of the Win32 SYSTEMTIME structure, with
            /// wDayOfWeek between month and day.
            /// </summary>
            public Int16 wYear;
            public Int16 wMonth;
            public Int16 wDayOfWeek;
            public Int16 wDay;
            public Int16 wHour;
            public Int16 wMinute;
            public Int16 wSecond;
            public Int16 wMilliseconds;
        }

        #endregion

        /// <summary>印刷ジョブの ID</summary>
        public int JobId;
        /// <summary>プリンター名</summary>
        public string PrinterName;
        /// <summary>印刷命令を出したコンピュータの名前</summary>
        public string MachineName;
        /// <summary>印刷命令を出したユーザーの名前</summary>
        public string UserName;
        /// <summary>印刷命令を出したドキュメントの名前</summary>
        public string Document;
        public int Datatype;
        /// <summary>印刷ジョブの状態情報</summary>
        public STATUSINFO Status;
        public int Priority;
        public int Position;
        /// <summary>印刷ドキュメントの総ページ数</summary>
        public int TotalPages;
        public int PagesPrinted;
        public SYSTEMTIME Submitted;
    }
}
