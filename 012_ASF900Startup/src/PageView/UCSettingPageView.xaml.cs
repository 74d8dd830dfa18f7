/*
 * Applies start-up settings to two line-based batch XML config files and to GPU records in two
 * PostgreSQL databases. SettingPageFaceData drives the work. It reads retention days and counts
 * from the ext02 file, gets the local UTC offset in hours and asks MainWindow.gpuInfo whether this
 * is a minimal product. For a minimal product it rewrites the ext02 retention and time values and
 * the ext01 per-task limits; otherwise it rewrites only the time difference. Each rewrite backs up
 * the file, streams it into configTemp.xml with value lines replaced, then copies that file back
 * over the original.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using Npgsql;

using ASF900Startup.Utilities;
using ASF900Startup.Utilities.SystemUnit;
using ASF900Startup.Utilities.FileUnit;
using ASF900Startup.Utilities.DataBaseUnit;
using ASF900Startup.Properties;

namespace ASF900Startup.PageView
{
    public partial class UCSettingPageView : UserControl
    {
        #region 顔照合保存期間・時差設定情報　定数

        // バッチ設定ファイル(パス名)
        private const string CONF_FILE_NAME = @"C:/ASF900/batch/conf/ext02/batchConfig.xml";

        // パラメタ：保管日数
        private const string PRM_RETENTION_DAYS = "faceMdDataRelatedInfoRetentionPeriod";

        // パラメタ：保管件数
        private const string PRM_RETENTION_COUNT = "faceMdDataRelatedInfoRetentionNumberr";

        // パラメタ：　時差
        private const string PRM_TIME_DIFFERENCE = "timeDifference";

        // パラメタ：　アラーム履歴保管日数
        private const string PRM_ALARM_RETENTION_DAYS = "rtAlarmHistoryRetentionPeriod";

        // パラメタ：　年齢層性別数保管日数
        private const string PRM_STATISTICAL_RETENTION_DAYS = "ageAndSexStatisticalInfoRetentionPeriod";


        // バッチ設定ファイル(パス名)
        private const string CONF_FILE_NAME2 = @"C:/ASF900/batch/conf/ext01/batchConfig.xml";

        // パラメタ：1タスク当たりの処理画像数
        private const string PRM_EXT01_KEY1 = "numberOfImagesPerTask";

        // パラメタ：1タスク当たりの特徴量生成処理件数
        private const string PRM_EXT01_KEY2 = "faceFeatureGenerateTheNumberOfPerTask";

        // パラメタ：マスク検知処理用最大タスク数
        private const string PRM_EXT01_KEY3 = "faceMaskDetectTheNumberOfPerTask";

        // パラメタ：　1タスク当たりの未登録検知処理件数
        private const string PRM_EXT01_KEY4 = "unregistDetectTheNumberOfPerTask";

        // パラメタ：最大照合数
        private const string PRM_EXT01_KEY5 = "maxNumOfFaceAuth";
        #endregion
        
        /// <summary>
        /// ConfigFileRead fills the first two fields from the ext02 file, and SettingPageFaceData
        /// clears all three and passes them on. They hold the raw text between the value tags, not
        /// parsed numbers.
        /// </summary>
        String retentionDays = "";
        String retentionCounts = "";
        String timeDifference = "";

        /// <summary>
        /// 「次へ」ボタンのイベント通知用バブリングイベントの定義
        /// </summary>
        public static readonly RoutedEvent SettingToNextEvent =
            EventManager.RegisterRoutedEvent("SettingToNext", RoutingStrategy.Bubble,
                                                typeof(RoutedEventHandler), typeof(UCSettingPageView));
        // バブルイベントハンドラ 
        public event RoutedEventHandler SettingToNext
        {
            add { AddHandler(SettingToNextEvent, value); }
            remove { RemoveHandler(SettingToNextEvent, value); }
        }

        public UCSettingPageView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Order matters here. ConfigFileRead must run before FaceRetentionDataSet, because for a
        /// minimal product the days read back are written again unchanged while the count is
        /// replaced from settings.
        /// </summary>
        public void SettingPageFaceData()
        {
            retentionDays = "";
            retentionCounts = "";
            timeDifference = "";
            // 保管日数、保管件数、時差を取得
            ConfigFileRead(CONF_FILE_NAME);
            // This is the whole-hour part of the local UTC offset: +09:00 gives "9" and -03:30
            // gives "-3". A zero offset gives "0", and both write paths store that as the quoted
            // text '0', which is the only zero form TimeDifferenceConvertToIndex accepts.
            timeDifference = FaceTimeDifferenceDataGet();
            string gpuModel = "";
            string gpuDbModel = "";
            string uuid = "0";

            // Minimalフラグチェック
            bool minimal = MainWindow.gpuInfo.CheckMinimalProduct(ref gpuModel);
            if (minimal)
            {
                // 保管件数
                retentionCounts = Settings.Default.MINIMAL_PRODUCT_FACEDATA;
                // バッチConfigファイル作成
                FaceRetentionDataSet(retentionDays, retentionCounts, timeDifference == "0" ? "'0'" : timeDifference);
                // 最大処理数
                FaceMaxProcDataSet(Settings.Default.MINIMAL_PRODUCT_PROCDATA);
                uuid = "1";
            }
            else
            {
                // For a full product the retention values and the ext01 limits stay as they are;
                // only the time difference line is rewritten.
                FaceTimeDifferenceDataSet(CONF_FILE_NAME, timeDifference);
            }

            // The BRK database is updated only in master mode, but the OMM database is always
            // tried. Each update runs only if its connection opens, and the second call overwrites
            // gpuDbModel.
            if (MainWindow.bMasterMode)
            {
                NpgsqlConnection brkNpgsqlCon = null;
                if (DbConnect.Instance.ConnectPostgre(MainWindow.strBrokerIpAddress, "BRK", ref brkNpgsqlCon))
                {
                    DbParameterInfo.Instance.GpuInfoUpdate(brkNpgsqlCon, gpuModel, uuid, ref gpuDbModel);
                    brkNpgsqlCon.Close();
                }
            }
            
            NpgsqlConnection ommNpgsqlCon = null;
            if (DbConnect.Instance.ConnectPostgre(MainWindow.strFaceMatchIpAddress, "OMM", ref ommNpgsqlCon))
            {
                DbParameterInfo.Instance.GpuInfoUpdate(ommNpgsqlCon, gpuModel, uuid, ref gpuDbModel);
                ommNpgsqlCon.Close();
            }

        }
        
        /// <summary>
        /// 時差
        /// </summary>
        /// <param name="diffTime"></param>
        /// <returns> -1：非該当文字   0：-13 ~ 13：'0' ~ 25：+12 </returns>
        private int TimeDifferenceConvertToIndex(String diffTime)
        {
            // Maps a time-difference string to a list position. "-13" through "12" give 0 through
            // 25 in order, with zero written as the quoted '0' giving 13. For example, "-5" gives
            // 8 and "9" gives 22. Any other text, including an unquoted "0", gives -1.
            int index = -1;

            switch (diffTime)
            {
                case "-13":
                    index = 0;
                    break;

                case "-12":
                    index = 1;
                    break;

                case "-11":
                    index = 2;
                    break;

                case "-10":
                    index = 3;
                    break;

                case "-9":
                    index = 4;
                    break;

                case "-8":
                    index = 5;
                    break;

                case "-7":
                    index = 6;
                    break;

                case "-6":
                    index = 7;
                    break;

                case "-5":
                    index = 8;
                    break;

                case "-4":
                    index = 9;
                    break;

                case "-3":
                    index = 10;
                    break;

                case "-2":
                    index = 11;
                    break;

                case "-1":
                    index = 12;
                    break;

                case "'0'":
                    index = 13;
                    break;

                case "1":
                    index = 14;
                    break;

                case "2":
                    index = 15;
                    break;

                case "3":
                    index = 16;
                    break;

                case "4":
                    index = 17;
                    break;

                case "5":
                    index = 18;
                    break;

                case "6":
                    index = 19;
                    break;

                case "7":
                    index = 20;
                    break;

                case "8":
                    index = 21;
                    break;

                case "9":
                    index = 22;
                    break;

                case "10":
                    index = 23;
                    break;

                case "11":
                    index = 24;
                    break;

                case "12":
                    index = 25;
                    break;
            }

            return index;
        }

        #region Config:faceMdDataRelatedInfoRetentionPeriod 読み込み
        /// <summary>
        /// faceMdDataRelatedInfoRetentionPeriod
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns> 処理結果：true：正常     false：異常 </returns>
        private bool ConfigFileRead(String filePath)
        {
            // Looks for a line containing a key name and takes the value from the next line, in
            // the form <value>X</value>. Splitting on '<' and '>' puts X at index 2: "
            // <value>30</value>" splits into "  ", "value", "30", "/value", "". Returns true as
            // soon as both fields are non-empty, and false at end of file or on any exception. A
            // key whose next line lacks <value> is skipped, and that next line is not tested for
            // the other key.
            Boolean ret = false;

            String tagText = "";
            char[] splitWord = { '<', '>' };

            System.IO.StreamReader cReader = null;

            try
            {
                //ファイル読込色
                cReader = new System.IO.StreamReader(filePath);

                while ((tagText = cReader.ReadLine()) != null)
                {
                    if (tagText.Contains(PRM_RETENTION_DAYS))
                    {
                        Console.WriteLine(tagText);
                        if ((tagText = cReader.ReadLine()) != null)
                        {
                            if (tagText.Contains("<value>"))
                            {
                                String[] wordBuf = tagText.Split(splitWord);
                                retentionDays = wordBuf[2];
                                Console.WriteLine("retentiioinDays[" + retentionDays + "]");
                           }
                        }
                    }
                    else if (tagText.Contains(PRM_RETENTION_COUNT))
                    {
                        Console.WriteLine(tagText);
                        if ((tagText = cReader.ReadLine()) != null)
                        {
                            if (tagText.Contains("<value>"))
                            {
                                String[] wordBuf = tagText.Split(splitWord);
                                retentionCounts = wordBuf[2];
                                Console.WriteLine("retentionCounts[" + retentionCounts + "]");
                            }
                        }
                    }

                    if (retentionDays != "" && retentionCounts != "")
                    {
                        ret = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                ret = false;
            }
            finally
            {
                if (cReader != null)
                {
                    cReader.Close();
                }
            }

            return ret;
        }
        /// <summary>
        /// ファイルバックアップ作成
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>処理結果：true：正常     false：異常 </returns>
        private bool ConfigFileBackup(String filePath)
        {
            // Copies the file to the same path plus a suffix of an underscore and 16 digits of
            // local time down to hundredths of a second. File.Copy runs without overwrite, so a
            // second backup within the same hundredth throws, returns false, and the caller then
            // skips its rewrite.
            Boolean ret = false;

            // 日付取得
            System.DateTime nowDate = DateTime.Now;

            // Any copy failure, such as a missing source file, is caught here, logged, and turned
            // into a false result.
            try
            {
                // 日付形式　例_2013012219280000 16桁
                String sysDate = nowDate.ToString("_yyyyMMddHHmmssff");

                //バックアップファイル(パス付き)
                String backupFilePath = filePath + sysDate;
                System.IO.File.Copy(filePath, backupFilePath);

                //バックアップファイル作成の処理結果(成功)
                ret = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// 顔照合保存日数・件数 更新
        /// </summary>
        /// <param name="days"></param>
        /// <param name="counts"></param>
        /// <param name="dtime"></param>
        /// <returns>処理結果：true：正常     false：異常 </returns>
        private bool FaceRetentionDataSet(string days, string counts, string dtime)
        {
            // All three ext02 keys are written in one pass through ConfigFileDataSet. A false
            // result means the backup, the temp file or the final copy failed.
            Dictionary<string, string> parms = new Dictionary<string, string>();
            parms.Add(PRM_RETENTION_DAYS, days);
            parms.Add(PRM_RETENTION_COUNT, counts);
            parms.Add(PRM_TIME_DIFFERENCE, dtime);

            return ConfigFileDataSet(parms, CONF_FILE_NAME);
        }

        private bool FaceMaxProcDataSet(string maxProcNum)
        {
            // The same processing count goes to four ext01 keys, while the maximum face
            // authentication count comes separately from settings.
            Dictionary<string, string> parms = new Dictionary<string, string>();
            parms.Add(PRM_EXT01_KEY1, maxProcNum);
            parms.Add(PRM_EXT01_KEY2, maxProcNum);
            parms.Add(PRM_EXT01_KEY3, maxProcNum);
            parms.Add(PRM_EXT01_KEY4, maxProcNum);
            parms.Add(PRM_EXT01_KEY5, Settings.Default.MINIMAL_MAX_FACEAUTH);

            return ConfigFileDataSet(parms, CONF_FILE_NAME2);
        }
        
        private bool ConfigFileDataSet(Dictionary<string, string> parms, String filePath)
        {
            // Returns true only if the backup was made, the whole file was streamed into
            // configTemp.xml in the same folder without an exception, and that temp file was
            // copied back over the original. Keys that never appear leave every line copied
            // unchanged.
            Boolean ret = false;

            if (ConfigFileBackup(filePath))
            {
                String line = "";
                char[] splitWord = { '<', '>' };
                bool tempWritten = false;
                String tmpPath = "";

                System.IO.StreamReader cReader = null;
                System.IO.StreamWriter cWriter = null;

                try
                {
                    //ファイル読込色
                    cReader = new System.IO.StreamReader(filePath);

                    //ファイル書込色
                    tmpPath = FileUtility.Instance.dirNameGet(filePath) + "/configTemp.xml";
                    cWriter = new System.IO.StreamWriter(tmpPath, false);

                    
                    while ((line = cReader.ReadLine()) != null)
                    {
                        bool setFlag = true;
                        bool writeFlag = false;
                        
                        // Keys are tried in dictionary order and matched as substrings, so the
                        // first key found in the line wins. Once its value line is handled the
                        // loop breaks, and that value line is never tested as a key line.
                        foreach (KeyValuePair<string, string> parm in parms)
                        {
                            String key = parm.Key;
                            String value = parm.Value;

                            if (line.Contains(key))
                            {
                                writeFlag = true;
                                cWriter.WriteLine(line);

                                // The value is expected on the line right after the key line. If
                                // that line lacks a <value> tag, it is copied unchanged and no
                                // value is replaced.
                                if ((line = cReader.ReadLine()) != null)
                                {
                                    if (line.Contains("<value>"))
                                    {
                                        String[] wordBuf = line.Split(splitWord);
                                        String oldValue = wordBuf[2];
                                        wordBuf[2] = value;

                                        // Rebuilds the tag from the split parts. For example, "
                                        // <value>30</value>" with value 100 becomes "
                                        // <value>100</value>", keeping the indent.
                                        line = wordBuf[0] + "<" + wordBuf[1] + ">" + wordBuf[2] + "<" + wordBuf[3] + ">";
                                        cWriter.WriteLine(line);
                                        Console.WriteLine(key + "[" + oldValue + " ---> " + value + "]");
                                        setFlag = false;
                                    }
                                    else
                                    {
                                        cWriter.WriteLine(line);
                                        setFlag = false;
                                    }
                                }

                            }

                            if (!setFlag)
                            {
                                break;
                            }
                        }

                        // Lines that matched no key are copied as they are; a matched key's two
                        // lines were already written inside the loop.
                        if (setFlag && !writeFlag)
                        {
                            cWriter.WriteLine(line);
                        }
                    }

                    // 成功
                    tempWritten = true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                finally
                {
                    if (cReader != null)
                    {
                        cReader.Close();
                    }

                    if (cWriter != null)
                    {
                        cWriter.Close();
                    }

                    // The original is replaced only after the read loop finished and both streams
                    // were closed. An error during the line copy therefore leaves the original
                    // file untouched, with its backup beside it.
                    if (tempWritten)
                    {
                        try
                        {
                            // 書き込みが成功なので元ファイルを入れ替える
                            System.IO.File.Copy(tmpPath, filePath, true);
                            ret = true;
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                    }
                }
            }

            return ret;
        }

        #region Config:faceMdDataRelatedInfoRetentionPeriod 設定

        /// <summary>
        /// 時差取得
        /// </summary>
        /// <returns>-12～+12</returns>
        private string FaceTimeDifferenceDataGet()
        {

            //現在の日時をローカル時間を取得
            DateTime now = System.DateTime.Now;

            //デフォルトでは現在のローカル時間からタイムゾーンを作成します
            DateTimeOffset ofs = new DateTimeOffset(now);

            //時差を時間単位で取得
            return ofs.Offset.Hours.ToString();
        }

        /// <summary>
        /// 時差更新
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="dtime"></param>
        /// <returns>処理結果：true：正常     false：異常 </returns>
        private bool FaceTimeDifferenceDataSet(String filePath, String dtime)
        {
            // Uses the same backup, temp-file and copy-back sequence as ConfigFileDataSet, but for
            // the timeDifference key alone. The original is replaced only if at least one value
            // line was rewritten, so a file without that key returns false after the backup.
            Boolean ret = false;

            if (ConfigFileBackup(filePath))
            {
                String line = "";
                char[] splitWord = { '<', '>' };
                bool valueRewritten = false;
                bool tempWritten = false;
                String tmpPath = "";

                System.IO.StreamReader cReader = null;
                System.IO.StreamWriter cWriter = null;

                try
                {
                    //ファイル読込色
                    cReader = new System.IO.StreamReader(filePath);

                    //ファイル書込色
                    tmpPath = FileUtility.Instance.dirNameGet(filePath) + "/configTemp.xml";
                    cWriter = new System.IO.StreamWriter(tmpPath, false);

                    while ((line = cReader.ReadLine()) != null)
                    {
                        if (line.Contains(PRM_TIME_DIFFERENCE))
                        {
                            cWriter.WriteLine(line);
                            if ((line = cReader.ReadLine()) != null)
                            {
                                if (line.Contains("<value>"))
                                {
                                    String[] wordBuf = line.Split(splitWord);
                                    // Zero is stored as the quoted '0'; other offsets, such as
                                    // "-5", are written as they are.
                                    if (dtime == "0")
                                    {
                                        dtime = "'0'";
                                    }
                                    wordBuf[2] = dtime;

                                    line = wordBuf[0] + "<" + wordBuf[1] + ">" + wordBuf[2] + "<" + wordBuf[3] + ">";
                                    cWriter.WriteLine(line);
                                    valueRewritten = true;
                                    Console.WriteLine("timeDifference[" + timeDifference + " ---> " + dtime + "]");
                                }
                                else
                                {
                                    // A line without a value element is copied as is, as in
                                    // ConfigFileDataSet.
                                    cWriter.WriteLine(line);
                                }
                            }

                        }
                        else
                        {
                            cWriter.WriteLine(line);
                        }
                    }

                    if (valueRewritten)
                    {
                        tempWritten = true;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                finally
                {
                    if (cReader != null)
                    {
                        cReader.Close();
                    }

                    if (cWriter != null)
                    {
                        cWriter.Close();
                    }

                    if (tempWritten)
                    {
                        try
                        {
                            // 書き込みが成功なので元ファイルを入れ替える
                            System.IO.File.Copy(tmpPath, filePath, true);
                            ret = true;
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                    }
                }
            }

            return ret;
        }
        #endregion
        
        /// <summary>
        /// 次へボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Raises the bubbling SettingToNext event so that handlers on ancestor elements can
            // react to the Next click; this method does nothing else.
            RoutedEventArgs e2 = new RoutedEventArgs( UCSettingPageView.SettingToNextEvent );
            this.RaiseEvent( e2 );
        }

    }
}
