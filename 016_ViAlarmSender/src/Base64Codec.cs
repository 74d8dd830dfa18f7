/*
 * Converts text to and from Base64 through its UTF-8 bytes, returning success as a bool and
 * handing the result back through a ref string instead of throwing.
 */
using System;

namespace ViAlarmSender
{
    /// <summary>
    /// コーデック
    /// </summary>
    public class Base64Codec
    {
        /// <summary>
        /// Base64エンコード処理
        /// </summary>
        /// <param name="data">　対象データ　</param>
        /// <param name="encdata">　変換データ　</param>
        /// <returns>true=成功/false=失敗</returns>
        public bool EncodeBase64Text(string data, ref string encdata)
        {
            bool ret = false;
            // The output is cleared first, so on any failure the caller gets an empty string
            // together with false.
            encdata = string.Empty;

            try
            {
                byte[] buffer = new byte[data.Length];
                buffer = System.Text.Encoding.UTF8.GetBytes(data);
                // Example: "abc" gives the bytes 61 62 63 and encodes to "YWJj"; a null data
                // throws inside the try, so the method prints the message and returns false.
                encdata = Convert.ToBase64String(buffer);
                ret = true;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(@"EncodeBase64Text: " + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// Base64デコード処理
        /// </summary>
        /// <param name="encdata">　対象データ　</param>
        /// <param name="data">　変換データ　</param>
        /// <returns>true=成功/false=失敗</returns>
        public bool DecodeBase64Text(string encdata, ref string data)
        {
            bool ret = false;
            data = string.Empty;

            try
            {
                // FromBase64String throws FormatException on malformed input, such as a length
                // that is not a multiple of four; the catch prints the message and leaves data
                // empty.
                byte[] buffer = Convert.FromBase64String(encdata);
                data = System.Text.Encoding.UTF8.GetString(buffer);
                ret = true;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(@"DecodeBase64Text: " + ex.Message);
            }
            return ret;
        }
    }
}
