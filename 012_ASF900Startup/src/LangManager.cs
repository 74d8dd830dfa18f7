/*
 * Loads a comma-separated UTF-8 message table for the startup tool and looks up message text by
 * numeric code. The first successful initialisation scans the Language folder under the current
 * directory and reads only each file's header line, recording its path and language. It then loads
 * the chosen file's code and message rows into two parallel lists; later initialisations reuse the
 * file list and just clear the loaded rows. Failures come back as false plus the static
 * LangErrorCode, and LangCheck switches Read(string) between header-only and full loading.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Microsoft.VisualBasic.FileIO;

namespace ASF900Startup
{

    class LangManager
    {
        private const string LANG_FILE_PATH = @"./Language/";
        private const string LANG_FILE_EXTENTION = ".LANG";

        private const string LANG_FILEPATH = "Language";
        private const string LANG_IDENTIFY = "StartupTool Language File";
        private const string LANG_STR_ENG = "English";
        private const string LANG_STR_JPN = "日本語";

        /// <summary>
        /// Base name of the file used whenever English is requested; Read(int) matches it against
        /// full scanned paths, so an English file under any other name is never chosen.
        /// </summary>
        private const string LANG_STR_DEFAULT = "ASF950StartupTool_English";

        public const int LANG_ENG = 0;
        public const int LANG_JPN = 1;
        /// <summary>
        /// Equal to LANG_ENG, so every English request in Read(int) goes through the default file
        /// name rather than the recorded language type.
        /// </summary>
        public const int LANG_DEFAULT = 0;

        public const int LANG_ERR_NONE = 0;
        public const int LANG_ERR_NOTFOUND = 1;
        public const int LANG_ERR_MISSMATCH = 2;
        public const int LANG_ERR_READERR = 3;

        //シングルトン
        private static LangManager instance = null;
        public LangManager()
        {
            try
            {
                // Read(int) builds the default path from this same string, so that path has the
                // same form as the names Directory.GetFiles returns for this folder.
                LangFilePath = Path.Combine(Directory.GetCurrentDirectory(), LANG_FILE_PATH);
                LangFileName = new List<string>();
                LangFileType = new List<int>();
                LangFileErr = new List<int>();
                CodeNo = new List<Int64>();
                Message = new List<string>();
            }
            catch
            {
            }
        }

        /// <summary>
        /// このクラスのインスタンスを取得する。
        /// </summary>
        /// <returns>唯一のLangManager インスタンス。</returns>
        public static LangManager Instance
        {
            get
            {
                // 唯一のインスタンス未生成の場合
                if (instance == null)
                {
                    // インスタンスを生成する。
                    instance = new LangManager();
                }

                // 生成したインスタンスを返す。
                return instance;
            }
        }

        /// <summary>
        /// Any value other than LANG_JPN falls back to English instead of failing.
        /// </summary>
        public bool InitLangFileSelect(int lang)
        {
            int no = -1;

            if (lang == LANG_JPN)
            {
                no = LANG_JPN;
            }
            else//それ以外は英語
            {
                no = LANG_ENG;
            }

            return InitLangFile(no);
        }

        /// <summary>
        /// The file list is filled only while it is still empty, so files added to the folder after
        /// a successful scan are not seen. Returns false with LangErrorCode set when no file is
        /// found or the selected one fails to load.
        /// </summary>
        public bool InitLangFile(int no)
        {
            //ランゲージファイル名取得
            if (LangFileName.Count == 0)
            {
                if (!GetLangFileName())
                {
                    LangErrorCode = LANG_ERR_NOTFOUND;
                    return false;
                }
            }
            else
            {
                // Without this clear, a second load would append to the previous language's rows,
                // and GetMessage would keep returning the older text because it takes the first
                // match.
                DeleteLangData();
            }

            //指定のランゲージファイル読み込み
            if (!Read(no)) return false;
            return true;

        }
        private void DeleteLangData()
        {
            //初期化
            Identify = "";
            FileLang = "";
            CodeNo.Clear();
            Message.Clear();
        }
        /// <summary>
        /// Adds to LangFileName, LangFileType and LangFileErr together so that one index describes
        /// one file in all three lists; Read(int) relies on that alignment.
        /// </summary>
        private bool GetLangFileName()
        {
            string[] fileInfos;
            try
            {
                fileInfos = Directory.GetFiles(LangFilePath, "*" + LANG_FILE_EXTENTION);
            }
            catch (Exception)
            {
                return false;
            }

            // Makes Read(string) stop after the header line, so only Identify and FileLang are set
            // and no message rows are added during the scan.
            LangCheck = true;
            int fileresult;
            foreach (string fName in fileInfos)
            {
                fileresult = LANG_ERR_NONE;
                //ファイル内容チェックして登録
                if (Read(fName))
                {
                    //ヘッダーチェック
                    if (String.Compare(Identify, LANG_IDENTIFY) != 0)
                    {
                        // A file with a wrong identifier is dropped without any change to
                        // LangErrorCode.
                        continue;
                    }
                    if (String.Compare(FileLang, LANG_STR_JPN) == 0)
                    {
                        LangFileType.Add(LANG_JPN);
                    }
                    else if (String.Compare(FileLang, LANG_STR_ENG) == 0)
                    {
                        LangFileType.Add(LANG_ENG);
                    }
                    else//想定外の文字入力
                    {
                        // An unrecognised language name is registered as English.
                        LangFileType.Add(LANG_ENG);
                    }
                    LangFileErr.Add(fileresult);
                    //ファイル名登録
                    LangFileName.Add(fName);
                }
                else
                {
                    // Only records the error: scanning goes on, and if another file is accepted
                    // the method still returns true with this code left set.
                    LangErrorCode = LANG_ERR_READERR;
                }
            }

            // Reset so that the load which follows reads whole files.
            LangCheck = false;

            //ファイルが見つからない
            if (LangFileName.Count == 0)
            {
                LangErrorCode = LANG_ERR_NOTFOUND;
                return false;
            }
            return true;
        }

        //ファイル読み込み。
        private bool Read(int pos)
        {
            //パス取得
            int source = -1;
            string defaultname = LangFilePath + LANG_STR_DEFAULT + LANG_FILE_EXTENTION;

            for (int i = 0; i < LangFileName.Count; i++)
            {
                // English is chosen by full path, ignoring case. Any other language takes the
                // first scanned file whose recorded type matches.
                if (pos == LANG_DEFAULT)
                {
                    // 大文字小文字区別不
                    if (String.Compare(defaultname, LangFileName[i], true) == 0)
                    {
                        source = i;
                        break;
                    }
                }
                else
                {
                    if (pos == LangFileType[i])
                    {
                        source = i;
                        break;
                    }
                }
            }

            if (source == -1)
            {
                LangErrorCode = LANG_ERR_NOTFOUND;
                return false;
            }
            // Reports the error stored for that file at scan time instead of reading it.
            if (LangFileErr[source] != LANG_ERR_NONE)
            {
                LangErrorCode = LangFileErr[source];
                return false;
            }
            return Read(LangFileName[source]);
        }

        /// <summary>
        /// LANGファイルをReadLineで読み込み
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool ReadSplit(string name)
        {
            try
            {
                using (StreamReader sr = new StreamReader(name, Encoding.GetEncoding("UTF-8")))
                {
                    string data = "";
                    Int64 lineno = 1;

                    while ((data = sr.ReadLine()) != null)
                    {
                        //文字列中の改行を置換え(正規表現無し方式)
                        data = data.Replace("\r\n", "");
                        // Turns the literal backslash-r-backslash-n sequence in the file into a
                        // real line break.
                        data = data.Replace(@"\r\n", "\r\n");
                        //ダブルクォーテーションを除外
                        data = data.Replace("\"", "");

                        //配列へ
                        string[] datas = data.Split(',');

                        if (lineno == 1)
                        {
                            Identify = datas[0];
                            FileLang = datas[1];
                            if (LangCheck == true)
                            {
                                break;
                            }
                        }
                        else if (lineno == 2)
                        {
                            //読み飛ばし
                        }
                        else
                        {
                            // A non-numeric code or a missing field throws and makes the method
                            // return false, but rows added before that stay in the lists.
                            CodeNo.Add(Int64.Parse(datas[0]));
                            Message.Add(datas[1]);
                        }
                        lineno++;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// LANGファイルをTextFieldParserで読み込み
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool Read(string name)
        {
            try
            {
                // TextFieldParser handles the quoting, so a quoted field containing commas arrives
                // as one field without its quotes.
                using (TextFieldParser parser = new TextFieldParser(name, Encoding.GetEncoding("UTF-8")))
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(",");

                    Int64 lineno = 1;
                    string message = "";

                    while (!(parser.EndOfData))
                    {
                        //Data取得
                        string[] datas = parser.ReadFields();


                        // The header must have at least two fields. Otherwise the index throws,
                        // and the scan counts the file as a read error.
                        if (lineno == 1)
                        {
                            Identify = datas[0];
                            FileLang = datas[1];
                            if (LangCheck == true)
                            {
                                break;
                            }
                        }
                        //エラー行
                        else if (lineno == 2)
                        {
                            //読み飛ばし
                        }
                        //データ行
                        else
                        {
                            //例外で途中、カンマがきた場合は結合
                            message = datas[1];
                            // Rejoins surplus fields with a comma and a space. For example, fields
                            // "100", "Error" and "retry" give "Error, retry", even when the file
                            // had no space after the comma.
                            for (int no = datas.Length, i = 1; i + 1 < no; i++)
                            {
                                message += ", " + datas[i + 1];
                            }
                            //変換
                            message = message.Replace(@"\r\n", "\r\n");
                            // A parse failure here returns false and leaves any earlier rows
                            // loaded.
                            CodeNo.Add(Int64.Parse(datas[0]));
                            Message.Add(message);
                        }
                        lineno++;
                    }

                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public string GetMessage(Int64 codeno)
        {
            string str;
            return GetMessage(codeno, out str);
        }
        /// <summary>
        /// Linear search that returns the first row with the code, so with duplicate codes the
        /// earlier row wins. When the code is absent, both the result and message are empty
        /// strings.
        /// </summary>
        private string GetMessage(Int64 codeno, out string message)
        {
            message = "";
            for (int i = 0; i < CodeNo.Count; i++)
            {
                if (codeno == CodeNo[i])
                {
                    message = Message[i];
                    return Message[i];
                }
            }
            return "";
        }

        /// <summary>
        /// Static and never reset on success, so it can still hold a code from an earlier failure
        /// after a later call returns true.
        /// </summary>
        public static int LangErrorCode = LANG_ERR_NONE;

        private string LangFilePath;
        private bool LangCheck;

        List<string> LangFileName;
        List<int> LangFileType;
        List<int> LangFileErr;

        /// <summary>
        /// Hold the header of the most recently read file, which after a scan is the last file
        /// examined.
        /// </summary>
        private string Identify;
        private string FileLang;
        /// <summary>
        /// Parallel to Message: one index gives a code and its text.
        /// </summary>
        List<Int64> CodeNo;
        List<string> Message;
    }
}
