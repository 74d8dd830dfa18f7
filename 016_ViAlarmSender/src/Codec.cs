/*
 * Provides the encoding and decoding steps used while building the alarm post. It reads a whole
 * file and returns its bytes as Base64 text. Both decrypt methods hand back their input string
 * unchanged and do not use their second argument. init resets the two key fields to empty strings.
 */
using System;
using System.IO;

namespace ViAlarmSender
{
    /// <summary>
    /// 符号化復号クラス
    /// </summary>
   public class Codec
    {

        string encencKey = "";
        string encKey = "";

        /// <summary>
        /// Base64符号化
        /// </summary>
        /// <param name="imgPath"></param>
        /// <returns></returns>
        public string ConvertBase64EncryptedFile(string imgPath)
        {
            // 符号化結果
            string base64Text = "";

            // ファイルオープン
            using (var fs = new System.IO.FileStream(imgPath, FileMode.Open, System.IO.FileAccess.Read))
            {
                // ファイル長取得
                byte[] buf = new byte[fs.Length];

                // ファイル読み込み
                fs.Read(buf, 0, buf.Length);

                // Base64に符号化
                base64Text = Convert.ToBase64String(buf);
            }

            // An empty file yields an empty string; a missing path throws out of the method
            // because nothing here catches it.
            return base64Text;
        }

        /// <summary>
        /// 復号化処理
        /// </summary>
        /// <param name="inData"></param>
        /// <returns></returns>
        public string DecryptData(string inData, string kind)
        {
            string outData = "";

            // The kind argument is not consulted, so the result is always inData itself, and null
            // in gives null out.
            outData = inData;

            return outData;
        }

        /// <summary>
        /// 復号化処理
        /// </summary>
        /// <param name="inData"></param>
        /// <returns></returns>
        public string DecryptPostgresData(string inData, string imgPath)
        {
            // The image path is not read; AlertName passes through as it was deserialized.
            string outData = inData;

            return outData;
        }

        /// <summary>
        /// 暗号キー初期化
        /// </summary>
        public void init()
        {
            string encKey = "";
            string encencKey = "";

            // The locals have the same names as the fields, so this. is needed to assign the
            // fields.
            this.encencKey = encencKey;
            this.encKey = encKey;
        }
    }
}
