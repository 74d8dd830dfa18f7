/*
 * String helpers: parsing an int with a fallback, and reading the value of a key=value line.
 */
using System;

namespace ASF950IOManager
{
    /// <summary>
    /// 共通ユーティリティクラス。
    /// </summary>
    public static class Util
    {
        #region GetInt 文字列の数値変換(デフォルト指定版)
        /// <summary>
        /// 文字列が数値型ならその数値を返し、数値型でないならデフォルト値を返します。
        /// </summary>
        /// <param name="strVal"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public static int GetInt(string strVal, int defaultVal=0)
        {
            // TryParse writes 0 on failure, so the fallback is restored afterwards. For example,
            // "12a" with a default of 5 returns 5, and null or "" also return the default.
            int retVal = defaultVal;


            if (!int.TryParse(strVal, out retVal))
                retVal = defaultVal;

            return retVal;
        }
        #endregion

        #region method GetValueByKey キー指定の値取得
        /// <summary>
        /// キー指定で設定値を取り出す
        /// </summary>
        /// <param name="key"></param>
        /// <param name="strArr"></param>
        /// <returns></returns>
        public static string GetValueByKey(string key, ref string[] strArr)
        {
            // Matches by prefix, ignoring case, and returns the text after the first '='. Key
            // "Port" therefore matches "PortNo=5" and returns "5". Lines with no '=' are skipped,
            // and no match or any exception gives "".
            string strVal = string.Empty;     // 検索結果の値

            try
            {
                foreach (string strLine in strArr)
                {
                    if (strLine.StartsWith(key, StringComparison.OrdinalIgnoreCase))
                    {
                        int iIndex = strLine.IndexOf('=');
                        if (iIndex >= 0)
                        {
                            strVal = strLine.Substring(iIndex + 1);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }

            return strVal;
        }
        #endregion
    }
}
