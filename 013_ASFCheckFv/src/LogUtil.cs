/*
 * Formats log messages and passes them to LogW. The level wrappers use caller-info attributes, so
 * the compiler fills in the calling file, line and member, and all of them go through LogWrite.
 * LogWrite cuts the path down to a file name and prefixes the message with the location.
 * GetLogHead separately builds a bracketed tag from two category enums and a device string;
 * callers add it to their message text themselves, since the wrappers never call it.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using LibLog;

namespace ASFCheckFv
{
    /// <summary>
    /// ログ出力
    /// </summary>
    public static class LogUtil
    {
        /// <summary>
        /// 教示エリアNo(どの機能か示す)
        /// </summary>
        public enum LKind1
        {
            /// <summary>
            /// In GetKind1Str, NONE is printed as "-" and DBACC as "DB"; the other values are
            /// printed by their own names.
            /// </summary>
            NONE,
            OPE,
            CONT,
            COMM,
            DBACC
        }
        /// <summary>
        /// 教示エリアNo(何をするか示す
        /// </summary>
        public enum LKind2
        {
            /// <summary>
            /// In GetKind2Str, NONE is printed as "-", while SEND and RECV are printed by their
            /// names.
            /// </summary>
            NONE,
            SEND,
            RECV
        }

        /// <summary>
        /// ログ文字列生成
        /// </summary>
        /// <param name="logKind1"></param>
        /// <param name="logKind2"></param>
        /// <param name="devInfo">デバイス情報</param>
        public static string GetLogHead(LKind1 logKind1, LKind2 logKind2, string devInfo = "")
        {
            string str = string.Empty;
            // Example: GetLogHead(LKind1.DBACC, LKind2.SEND) returns "[DB][SEND][-]", because a
            // null or empty devInfo is shown as "-".
            str += String.Format("[{0}][{1}][{2}]", GetKind1Str(logKind1), GetKind2Str(logKind2), !string.IsNullOrEmpty(devInfo) ? devInfo : "-");

            return str;
        }

        #region LogW

        /// <summary>
        /// Callers pass only mes. Passing the attributed parameters explicitly replaces the real
        /// caller details in the log line.
        /// </summary>
        public static void Debug(string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(LogW.LVL.Debug, mes, fileName, lineNum, memberName);
        }
        public static void Error(string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(LogW.LVL.Error, mes, fileName, lineNum, memberName);
        }
        public static void Fatal(string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(LogW.LVL.Fatal, mes, fileName, lineNum, memberName);
        }

        public static void Warn(string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(LogW.LVL.Warn, mes, fileName, lineNum, memberName);
        }

        public static void Info(string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(LogW.LVL.Info, mes, fileName, lineNum, memberName);
        }

        /// <summary>
        /// Works like the fixed-level wrappers, but the caller chooses the LogW level.
        /// </summary>
        public static void Write(LogW.LVL level, string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(level, mes, fileName, lineNum, memberName);
        }

        public static void LogWrite(LogW.LVL logLevel, string mes, string filePath, int lineNum, string memberName)
        {
            string fileName = Path.GetFileName(filePath);
            string addMes = string.Format("[{0}:{1} line:{2}]{3}", fileName, memberName, lineNum, mes);

            LogW.Write(logLevel, addMes);
        }

        #endregion

        #region GetStr

        private static string GetKind1Str(LKind1 kind)
        {
            string kindStr = string.Empty;

            // A value that matches no case keeps the empty string, so the head would show "[]" for
            // it.
            switch (kind)
            {

                case LKind1.NONE:
                    kindStr = "-";
                    break;
                case LKind1.COMM:
                    kindStr = "COMM";
                    break;
                case LKind1.CONT:
                    kindStr = "CONT";
                    break;
                case LKind1.OPE:
                    kindStr = "OPE";
                    break;
                case LKind1.DBACC:
                    kindStr = "DB";
                    break;
            }
            return kindStr;
        }

        private static string GetKind2Str(LKind2 kind)
        {
            string kindStr = string.Empty;

            switch (kind)
            {

                case LKind2.NONE:
                    kindStr = "-";
                    break;
                case LKind2.SEND:
                    kindStr = "SEND";
                    break;
                case LKind2.RECV:
                    kindStr = "RECV";
                    break;
            }
            return kindStr;
        }

        #endregion
    }
}
