/*
 * Formats DateTime values as text in the fixed pattern yyyy-MM-dd HH:mm:ss, either unchanged or
 * after converting a local time to UTC. ConvertLocalToUtcDatetime converts using the machine's
 * local time zone and then passes the result to ConvertDatetimeType for formatting. Callers reach
 * both through the shared Instance.
 */
using System;
using System.Windows;

namespace ASF900Startup.Utilities.CommonUnit
{
    /// <summary>
    /// クラス―日付変換用のユーティリティ
    /// </summary>
    class DtimeConvert
    {

        /// <summary>
        /// シングルトン:インスタンス物
        /// </summary>
        private static DtimeConvert instance;

        /// <summary>
        /// シングルトン:インスタンスのアクセサロジック
        /// </summary>
        public static DtimeConvert Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created on first access and kept in the static field, so every later read
                    // returns this same object.
                    instance = new DtimeConvert();
                }
                return instance;
            }
        }

        /// <summary>
        /// ローカル日時をUTC日時の文字列に変換する
        /// </summary>
        /// <param name="dtimelocal">変換するローカル日時</param>
        /// <returns>変換された日付形式の文字列</returns>
        public string ConvertLocalToUtcDatetime(DateTime dtimelocal)
        {

            // ローカルタイムゾーンをまず取得
            TimeZoneInfo tzone = TimeZoneInfo.Local;

            // UTCに変換する
            DateTime utime = TimeZoneInfo.ConvertTimeToUtc(dtimelocal, tzone);

            // 変換後の日付形式
            string strutc = ConvertDatetimeType(utime);

            return strutc;
        }

        /// <summary>
        /// 日付形式を変換する
        /// </summary>
        /// <param name="dtimef">変換する日付形式</param>
        /// <returns>変換された日付形式の文字列</returns>
        public string ConvertDatetimeType(DateTime dtimef)
        {
            // 日本のカルチャを取得
            System.Globalization.CultureInfo targetCulture = new System.Globalization.CultureInfo("ja-JP");

            // 変換後の日付形式
            string strf = dtimef.ToString("yyyy-MM-dd HH:mm:ss", targetCulture);

            // HH gives a 24-hour clock, so 2:07:09 PM appears as 14:07:09.
            return strf;
        }
    }
}
