/*
 * Command-line tool that reads an alarm XML from a local file or a Redis key, embeds the
 * referenced images as Base64, and POSTs the result to a VMS host with Basic authentication. Main
 * takes seven arguments and picks the source by whether the seventh has a file extension. It
 * builds the body through MakePostStr, deletes the source, then sends the request. The static
 * xmlIf and xmlPath fields are shared with endProc, which removes a source that is still present
 * after an error. Clearing xmlPath after a successful delete keeps endProc from deleting it a
 * second time.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using TeamDev.Redis;
using ViAlarmSender.Properties;

namespace ViAlarmSender
{
    public class Program
    {
        private const string VMS_SSL_OFF = "0";
        private const string VMS_SSL_ON = "1";
        private const int XML_IF_FILE = 0;
        private const int XML_IF_REDIS = 1;
        // VMS-IP
        private static string vms_host = "";
        // VMSポート
        private static string vms_port = "";
        // SSL
        private static string ssl = "";
        // VMSユーザ
        private static string vms_user = "";
        // VMSパスワード
        private static string vms_pw = "";
        // 暗号キー番号
        private static string keyno = "";
        // XMLファイルのパス
        private static string xmlPath = "";
        /// <summary>
        /// Tells endProc whether to delete a file or a Redis key; Main sets it from the extension
        /// of xmlPath.
        /// </summary>
        private static int xmlIf = XML_IF_FILE;
        // アラームXMLを払い出すRedis (ASF950Monitoring、ASFCheckFvと同じサーバーとDB)
        private static string redisIP = "127.0.0.1";
        private static int redisPort = 6379;
        private static string redisDbIndex = "4";
        /// <summary>
        ///  StringWriterクラスのEncodingプロパティをオーバーライドして、
        ///  UTF-8エンコーディングを返すようにする。
        /// </summary>
        public sealed class Utf8StringWriter : StringWriter
        {
            /// <summary>
            /// XmlSerializer takes the XML declaration's encoding from the writer, so this makes it
            /// write utf-8 instead of StringWriter's utf-16, matching the charset in the request
            /// header.
            /// </summary>
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }

        /// <summary>
        /// With fewer than seven arguments the process ends without touching the XML or contacting
        /// the VMS.
        /// </summary>
        public static void Main(string[] args)
        {
            // コマンド引数チェック
            if (args.Length < 7) return;

            // 引数のセット
            vms_host = args[0];
            vms_port = args[1];
            ssl = args[2];
            vms_user = args[3];
            vms_pw = args[4];
            keyno = args[5];
            xmlPath = args[6];

            // 暗号キー作成
            Codec codec = new Codec();
            codec.init();

            // XMLの受け渡しパターンの確認 ファイルであればXMLファイルのパス、REDISのキーであれば拡張子無し
            xmlIf = XML_IF_FILE; // ファイル
            string extension = System.IO.Path.GetExtension(xmlPath);
            // Example: "alarm.xml" has the extension ".xml" and is read as ./alarm.xml, while
            // "alarm_123" has none and is treated as a Redis key.
            if (extension == "")
            {
                // ファイルでないのでRedisから払い出しとする
                xmlIf = XML_IF_REDIS;
            }

            // VIS-PORT　数値チェック
            int vms_port_No = 1818;
            // TryParse overwrites the 1818 start value even when it fails, so a non-numeric port
            // ends through endProc, which also removes the source XML.
            if (!int.TryParse(vms_port, out vms_port_No))
            {
                // 異常時終了処理
                endProc();
                // プロセス終了
                return;
            }

            // sslチェック
            string scheme = @"http";
            // Any value other than "1" keeps plain http.
            if (ssl == VMS_SSL_ON)
            {
                scheme = @"https";
            }

            // 復号化 ユーザ
            vms_user = codec.DecryptData(vms_user, keyno);

            // 復号化 パスワード
            vms_pw = codec.DecryptData(vms_pw, keyno);

            // Any failure in reading, deleting, building or sending is caught below; the catch
            // prints the message and calls endProc, which deletes the source only if xmlPath has
            // not yet been cleared.
            try
            {
                // VMSへポストする文字列
                string postStr = @"";

                // URLエンコーディング
                UriBuilder builder;

                if (xmlIf == XML_IF_FILE)
                {
                    // The read uses a "./" prefix while File.Delete below uses xmlPath as given;
                    // both resolve against the working directory.
                    string xmlFilePath = @"./" + xmlPath;

                    // ファイル展開 ファイルのパラメタ変更
                    using (var filereader = new System.IO.StreamReader(xmlFilePath))
                    {
                        postStr = MakePostStr(filereader, codec);
                    }

                    // 元XMLファイル削除
                    File.Delete(xmlPath);

                    // xmlPathには空文字をセットしておく
                    xmlPath = "";
                }
                else
                {
                    // Redisのキーから払い出し キーのパラメタ変更
                    using (var redisreader = new StringReader(RedisXml(xmlPath, false)))
                    {
                        // The key is read here and deleted over a second connection only after the
                        // body is built, so a parse failure leaves the key for endProc to remove.
                        postStr = MakePostStr(redisreader, codec);
                    }

                    // 元XMLのキー削除
                    RedisXml(xmlPath, true);

                    // xmlPathには空文字をセットしておく
                    xmlPath = "";
                }

                // The URI is built from the scheme, host, parsed port and the
                // VI_ENHANCED_ALARM_CMD path from application settings.
                builder = new UriBuilder(scheme,
                      vms_host, vms_port_No, Settings.Default.VI_ENHANCED_ALARM_CMD);

                // WebRequestオブジェクトの作成
                HttpWebRequest request = WebRequest.CreateHttp(builder.Uri);

                // ヘッダ情報の設定
                request.Method = "POST";
                request.ContentType = "application/xml; charset=UTF-8";
                request.KeepAlive = false;

                // POSTデータをUTF-8のバイト列へ変換する
                byte[] buf = System.Text.Encoding.UTF8.GetBytes(postStr);
                // ContentLength must be the UTF-8 byte count, not postStr.Length, because a
                // multibyte character takes more than one byte.
                request.ContentLength = buf.Length;

                // BASIC 認証の情報をセット
                request.Credentials = new NetworkCredential(vms_user, vms_pw);

                // POST送信する文字列をストリームに書き込む
                using (Stream requestStream = request.GetRequestStream())
                {
                    // GetResponse below throws WebException for a non-success HTTP status, so the
                    // catch treats that like any other failure.
                    requestStream.Write(buf, 0, buf.Length);
                }

                // レスポンスの取得
                using (var response = (HttpWebResponse)request.GetResponse())
                {

                    // 設定処理なし
                }
            }
            catch (Exception e)
            {
                // VMSへのリクエスト失敗 異常終了
                System.Console.WriteLine(e.Message);

                // 異常時終了処理 （XMLファイルの削除）
                endProc();

                // プロセス終了
                return;
            }

        }

        /// <summary>
        /// アラームXMLの画像をBASE64で埋め込み、ポストする文字列を作る
        /// </summary>
        private static string MakePostStr(TextReader reader, Codec codec)
        {
            // VIAlarmModelへ格納
            var serialize = new XmlSerializer(typeof(VIAlarmModel));
            // Deserialize expects an Alarm root element; malformed XML throws
            // InvalidOperationException up to the catch in Main.
            VIAlarmModel viAlarmModel = (VIAlarmModel)serialize.Deserialize(reader);

            // Image1URL Image2URL ファイルパス退避
            string Image1URL = viAlarmModel.Image1URL;
            string Image2URL = viAlarmModel.Image2URL;

            // Image1URL Image2URL にnullセット
            viAlarmModel.Image1URL = null;
            // XmlSerializer leaves null string properties out, so the serialized body carries no
            // path elements, only the Data elements for the images.
            viAlarmModel.Image2URL = null;

            // 状態通知を復号する
            string AlertName = codec.DecryptPostgresData(viAlarmModel.AlertName, Image2URL);
            viAlarmModel.AlertName = AlertName;

            // 画像ファイルより、BASE64暗号化を行う
            if (Image1URL != null)
                viAlarmModel.Image1Data = codec.ConvertBase64EncryptedFile(Image1URL);

            // A null path leaves the matching Data element out; a path to a missing file throws
            // and stops the send.
            if (Image2URL != null)
                viAlarmModel.Image2Data = codec.ConvertBase64EncryptedFile(Image2URL);

            // XMLモデルを文字列へ出力
            var stringWriter = new Utf8StringWriter();

            // XMLモデルを文字列へ出力
            var serialize2 = new XmlSerializer(typeof(VIAlarmModel));
            serialize2.Serialize(stringWriter, viAlarmModel);
            // The returned text starts with an XML declaration naming utf-8.
            return stringWriter.ToString();
        }

        /// <summary>
        /// RedisのキーのアラームXMLを取得する、delがtrueならキーを削除する
        /// </summary>
        private static string RedisXml(string key, bool del)
        {
            RedisDataAccessProvider redis = new RedisDataAccessProvider();
            try
            {
                redis.Configuration.Host = redisIP;
                redis.Configuration.Port = redisPort;
                redis.Connect();
                // SELECT must come before GET or DEL so that the command acts on database
                // redisDbIndex rather than the connection's default.
                redis.WaitComplete(redis.SendCommand(RedisCommand.SELECT, redisDbIndex));
                if (del)
                {
                    redis.WaitComplete(redis.SendCommand(RedisCommand.DEL, key));
                    // Callers ignore the return value of a delete.
                    return null;
                }
                return redis.Strings[key].Get();
            }
            finally
            {
                // The finally closes the connection on both return paths and when Connect or a
                // command throws.
                redis.Close();
            }
        }

        /// <summary>
        /// 途中で終了する処理を集めたもの
        /// </summary>
        private static void endProc()
        {
            // XMLファイルが残っていればファイル削除
            // xmlパスが空でないか確認

            if (xmlIf == XML_IF_FILE)
            {
                if (xmlPath != "")
                {
                    // Uses the same "./" prefix as the read in Main.
                    File.Delete(@"./" + xmlPath);
                    xmlPath = "";
                }
            }
            else if (xmlPath != "")
            {
                // Redisのキーが残っていればキー削除
                try
                {
                    // Errors while removing the key are swallowed so that cleanup cannot hide the
                    // earlier failure; xmlPath is cleared either way.
                    RedisXml(xmlPath, true);
                }
                catch (Exception)
                {
                }
                xmlPath = "";
            }
        }
    }
}
