/*
 * Reads single values and section key lists from one INI file through
 * GetPrivateProfileString-style calls that are forwarded to Kernel32.Profile. The constructor
 * makes the path absolute once, and both readers use that stored IniFilePath. Each reader checks
 * that the file exists, logs problems through Utils.DBGTrace and returns an empty or null result
 * instead of throwing, so callers must handle those values themselves.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ASFCheckFv
{
    /// <summary>
    /// iniファイルへ読み書きするクラス
    /// </summary>
    public class IniFileAccess
    {
        #region プロパティ

        /// <summary>
        /// iniファイルのパス
        /// </summary>
        public string IniFilePath { get; set; }

        #endregion

        #region Win32API使用メソッド

        /// <summary>
        /// Win32APIの使用するメソッドを定義するクラス
        /// </summary>
        private static class NativeMethods
        {
            /// <summary>
            /// iniファイルの値を取得
            /// </summary>
            /// <param name="lpApplicationName">セクションの名前</param>
            /// <param name="lpKeyName">キーの名前</param>
            /// <param name="lpDefault">キーがない場合の初期値の代わりとなる文字列</param>
            /// <param name="lpReturnedstring">取得した文字列が格納されるStringBuilderオブジェクト</param>
            /// <param name="nSize">文字列の最大長さ</param>
            /// <param name="lpFileName">iniファイルの名前。フルパスで指定しない場合、Windowsのディレクトリが検索される</param>
            /// <returns></returns>
            // kernel32.dll is the host's; here its stand-in (stubs/Kernel32) does the reading.
            internal static int GetPrivateProfileString(
                string lpApplicationName,				// セクション名
                string lpKeyName,						// キー名
                string lpDefault,						// 省略時文字列
                StringBuilder lpReturnedstring,		// 取得した文字列
                int nSize,								// 取得した文字列の最大バイト数
                string lpFileName						// INIファイル名

                ) => Kernel32.Profile.GetPrivateProfileString(lpApplicationName, lpKeyName, lpDefault, lpReturnedstring, nSize, lpFileName);

            /// <summary>
            /// This char-array overload lets the caller receive several NUL-separated names in one
            /// buffer, which ReadKeysBySection then splits; the StringBuilder version is used for
            /// single values.
            /// </summary>
            internal static int GetPrivateProfileStringCharArr(
                string lpAppName,
                string lpKeyName,
                string lpDefault,
                char[] lpReturnedString,
                int nSize,
                string lpFileName
            ) => Kernel32.Profile.GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="iniFilePath">iniファイルのパス</param>
        public IniFileAccess(string iniFilePath)
        {
            // GetFullPath resolves a relative path against the current directory at construction,
            // so later directory changes do not change which file is read; an invalid path makes
            // the constructor throw.
            IniFilePath = Path.GetFullPath(iniFilePath);
        }
        #endregion

        #region publicメソッド

        /// <summary>
        /// Iniファイルを読み込む
        /// </summary>
        /// <param name="section">セクションの名前</param>
        /// <param name="keyName">キーの名前</param>
        /// <param name="defaultVal">キーがない場合の初期値</param>
        /// <returns></returns>
        public string ReadIni(string section, string keyName, string defaultVal = null)
        {
            try
            {
                if (!File.Exists(IniFilePath))
                {
                    Utils.DBGTrace("Not found INI file:" + IniFilePath, LibLog.LogW.LVL.Info);
                    // A missing file returns an empty string, not defaultVal, so callers cannot
                    // tell a missing file from an empty value.
                    return string.Empty;
                }

                StringBuilder sb = new StringBuilder(1024);
                // The builder's 1024-character capacity is passed as the size limit, and the
                // returned count is ignored; the result is whatever text the call put into sb.
                NativeMethods.GetPrivateProfileString(section, keyName, defaultVal, sb, sb.Capacity, IniFilePath);
                return sb.ToString();
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Info);
            }
            // 処理失敗時は空文字返却
            return string.Empty;
        }

        public string[] ReadKeysBySection(string section)
        {
            try
            {
                if (!File.Exists(IniFilePath))
                {
                    Utils.DBGTrace("Not found INI file:" + IniFilePath, LibLog.LogW.LVL.Info);
                    return null;
                }

                // The 10240-character buffer limits the total length of all key names in the
                // section, including the NUL after each one.
                char[] buff = new char[10240];
                // Passing a null key name asks for the section's key names instead of one value;
                // the lines below treat buff as NUL-separated names.
                int bufLen = NativeMethods.GetPrivateProfileStringCharArr(
                    section,
                    null,
                    null,
                    buff,
                    buff.Length,
                    IniFilePath
                );
                // A count of zero or less, such as for an empty or absent section, returns null
                // instead of an empty array.
                if (bufLen <= 0)
                {
                    return null;
                }

                string ret = new string(buff, 0, bufLen);
                // Example: if buff starts with "cam1\0cam2\0" and bufLen is 10, TrimEnd leaves
                // "cam1\0cam2" and Split returns ["cam1", "cam2"].
                return ret.TrimEnd('\0').Split('\0');
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Info);
            }

            return null;
        }

        #endregion
    }
}
