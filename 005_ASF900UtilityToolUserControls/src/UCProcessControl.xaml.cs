/*
 * Shows the state of up to ten Windows services and starts or stops either one selected service or
 * all of them in a configured order. On construction, procNameSet reads the service names, the
 * display mode and the start and stop orders from a text file. The PPS license step may then
 * enable PPS, and procStatusSet fills each row's status label through ServiceController. A Start
 * or Stop click copies selProc into iDoProcess, passes the order array to a worker thread and
 * blocks on a modal wait dialog. The worker walks the order, starting or stopping services and
 * their scheduled monitor tasks, and refreshes the rows through the Dispatcher. It then closes the
 * dialog through the Dispatcher, which lets the click handler continue.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using ASF900UtilityTool.Utility;
using System.ServiceProcess;
using ASF900UtilityTool.Utility.ProcessUnit;
using System.Diagnostics;
using System.Windows.Threading;
using System.Threading;
using ASF900Startup.SubWindows;
using System.IO;
using ASF900UtilityTool.Utility.DataBaseUnit;

namespace ASF900UtilityTool.UserControls
{
    /// <summary>
    /// UCProcessControl.xaml の相互作用ロジック
    /// </summary>
    public partial class UCProcessControl : UserControl
    {
        #region コンストラクタ
        /// <summary>
        /// Setup order matters here. Names and the display mode must be loaded before any
        /// visibility is set. The PPS license step must run before procStatusSet so that row 9
        /// already reflects the PPS enable state.
        /// </summary>
        public UCProcessControl()
        {
            // Must come first, because every later step writes to the XAML-defined radio buttons
            // and labels.
            this.InitializeComponent();

            // プロセス名の設定
            procNameSet();

            // procStatusSet below runs later and hides further rows from the service state; it
            // shows a row's radio button only in individual display.
            if (bIndCtrl)
            {
                rbtnProcessDisp(true);
                lblProcessDisp(false);
            }
            else
            {
                rbtnProcessDisp(false);
                lblProcessDisp(true);
            }
            //ライセンスチェックと設定
            getLicenseInfoForPPS();

            // プロセス状態の設定
            procStatusSet();

            //ロード時にスタートボタンをフォーカス
            btnProcStart.Focus();
        }
        #endregion


        #region フィールド
        //ファイル定義
        private const string FACE_PROC_FILE_PATH = @"./";              //プロセスファイルパス
        /// <summary>
        /// The path is relative, so it is resolved against the process's current working directory,
        /// not the executable's folder.
        /// </summary>
        private const string FACE_PROC_FILE_NAME = @"faceProcname.txt";//プロセスファイル名

        //プロセス表示制御判定ファイル項目
        private const string PROC_IND_CTRL = @"ProcIndCtrl";

        // プロセス名ファイル項目
        private const string PROG1_NAME = @"Prog1Name";            //プロセス1名
        /// <summary>
        /// Each key is matched with its trailing "=", as in "Proc1Name=". "Proc10Name=" cannot
        /// match "Proc1Name=" because the sixth characters differ ('0' against 'N').
        /// </summary>
        private const string PROC1_NAME = @"Proc1Name";            //プロセス1名
        private const string PROC2_NAME = @"Proc2Name";            //プロセス2名
        private const string PROC3_NAME = @"Proc3Name";            //プロセス3名
        private const string PROC4_NAME = @"Proc4Name";            //プロセス4名
        private const string PROC5_NAME = @"Proc5Name";            //プロセス5名
        private const string PROC6_NAME = @"Proc6Name";            //プロセス6名
        private const string PROC7_NAME = @"Proc7Name";            //プロセス7名
        private const string PROC8_NAME = @"Proc8Name";            //プロセス8名
        private const string PROC9_NAME = @"Proc9Name";            //プロセス9名
        private const string PROC10_NAME = @"Proc10Name";          //プロセス10名
        //プロセス起動シーケンス項目
        private const string PROC_STARTSEQ_CTRL = @"ProcStartSeq";
        //プロセス停止シーケンス項目
        private const string PROC_STOPSEQ_CTRL = @"ProcStopSeq";
        //プロセスシーケンス終了項目
        private const string PROC_SEQEND_CTRL = @"END";

        //プロセス選択
        private const int SEL_PROC_ALL = 0;     //全プロセス
        private const int SEL_PROC1 = 1;        //プロセス1
        private const int SEL_PROC2 = 2;        //プロセス2
        private const int SEL_PROC3 = 3;        //プロセス3
        private const int SEL_PROC4 = 4;        //プロセス4
        private const int SEL_PROC5 = 5;        //プロセス5
        private const int SEL_PROC6 = 6;        //プロセス6
        private const int SEL_PROC7 = 7;        //プロセス7
        private const int SEL_PROC8 = 8;        //プロセス8
        private const int SEL_PROC9 = 9;        //プロセス9
        private const int SEL_PROC10 = 10;      //プロセス10

        /// <summary>
        /// Set only from the file. In individual mode, a row's radio button is visible when that
        /// row's service status can be read.
        /// </summary>
        private bool bIndCtrl = false;		    //プロセス表示制御(true:個別 false:一括)

        /// <summary>
        /// Copied from selProc on the UI thread before a worker starts. The worker then overwrites
        /// it with each process number it handles, so after a run it holds the last number handled.
        /// </summary>
        private int iDoProcess = -1;			//処理中プロセス番号
        /// <summary>
        /// The default names stay in place for any key the file lacks, or if the file cannot be
        /// read. Each entry is passed to ServiceController as a service name.
        /// </summary>
        private string[] strProcName = new string[]{ "Process1","Process2","Process3","Process4","Process5","Process6","Process7","Process8","Process9","Process10" }; //プロセス名
        /// <summary>
        /// Holds 1-based process numbers, visited left to right. It is replaced only when the
        /// file's start block holds exactly ten numbers.
        /// </summary>
        private short[] iStartSeq = new short[] { 1,2,3,4,5,6,7,8,9,10};		//起動順序
        /// <summary>
        /// By default, processes are stopped in the reverse of the start order. The file can
        /// replace this only with a complete block of ten numbers.
        /// </summary>
        private short[] iStopSeq = new short[] { 10,9,8,7,6,5,4,3,2,1};			//停止順序

        /// <summary>
        /// Written only by the radio button Checked handlers. It starts as all processes, so a
        /// Start or Stop click with nothing else picked handles all ten.
        /// </summary>
        private int selProc = SEL_PROC_ALL;

        //プロセス状態
        private const int KIND_STARTING = 1;    //稼動中
        private const int KIND_STOPPING = 0;    //停止中

        /// <summary>
        /// A shared ref target. Each procNStatusSet call overwrites it through
        /// processStatusMessageGet before copying it into its label, so its value only means
        /// something right after that call.
        /// </summary>
        private string msg = Properties.Resources.msg9200;
        /// <summary>
        /// Shown in row 9 when its service status is readable but PPS is disabled.
        /// </summary>
        private string notmsg = Properties.Resources.msg9200;//PPS無効の場合に使用
        private string runmsg = Properties.Resources.msg9202;
        private string stopmsg = Properties.Resources.msg9204;

        /// <summary>
        /// Read once at construction. Only row 10 uses it, to decide whether that row is hidden
        /// when its service status cannot be read.
        /// </summary>
        private bool chkInstall = Properties.Settings.Default.NOT_INSTALL_CHECK;

        //最大プロセス数
        private const short MAX_PROCESS_NUM = 10;//10プロセス

        Thread thread = null;  //スレッド
        /// <summary>
        /// Created and shown on the UI thread by waitDispOn, and closed by waitDispOff, which the
        /// worker reaches through the Dispatcher.
        /// </summary>
        ProcessMessageWindow MessageProc = null;//操作中メッセージ表示

        private const string WAIT_MSG = "Please Wait";

        /// <summary>
        /// Lets the worker hand parameterless lambdas to Dispatcher.Invoke, because only the UI
        /// thread may touch the controls.
        /// </summary>
        private delegate void messageDelegate();

        #endregion

        #region プロセス制御関連のノード・メソッド

        //==================================================
        //処理概要:プロセス個別ボタンの表示属性を設定する
        //引数    :status      プロセス表示形式（個別表示/一括表示）
        //戻り値  :なし
        //==================================================
        private void rbtnProcessDisp(bool status)
        {
            // Sets only the starting visibility. Each procNStatusSet call later overrides it for
            // its own row, based on whether that service's status could be read.
            if (status)//個別表示
            {
                rbtnProc1.Visibility = System.Windows.Visibility.Visible;
                rbtnProc2.Visibility = System.Windows.Visibility.Visible;
                rbtnProc3.Visibility = System.Windows.Visibility.Visible;
                rbtnProc4.Visibility = System.Windows.Visibility.Visible;
                rbtnProc5.Visibility = System.Windows.Visibility.Visible;
                rbtnProc6.Visibility = System.Windows.Visibility.Visible;
                rbtnProc7.Visibility = System.Windows.Visibility.Visible;
                rbtnProc8.Visibility = System.Windows.Visibility.Visible;
                rbtnProc9.Visibility = System.Windows.Visibility.Visible;
                rbtnProc10.Visibility = System.Windows.Visibility.Visible;
            }
            else//一括表示
            {
                rbtnProc1.Visibility = System.Windows.Visibility.Hidden;
                rbtnProc2.Visibility = System.Windows.Visibility.Hidden;
                rbtnProc3.Visibility = System.Windows.Visibility.Hidden;
                rbtnProc4.Visibility = System.Windows.Visibility.Hidden;
                rbtnProc5.Visibility = System.Windows.Visibility.Hidden;
                rbtnProc6.Visibility = System.Windows.Visibility.Hidden;
                rbtnProc7.Visibility = System.Windows.Visibility.Hidden;
                rbtnProc8.Visibility = System.Windows.Visibility.Hidden;
                rbtnProc9.Visibility = System.Windows.Visibility.Hidden;
                rbtnProc10.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        //==================================================
        //処理概要: プロセス個別ステータス表示属性を設定する
        //引数    : status      ステータス表示形式（個別表示/一括表示）
        //戻り値  : なし
        //==================================================
        private void lblProcessDisp(bool status)
        {
        }

        //==================================================
        //処理概要: 引用符消去処理
        //引数    : buf      文字列
        //戻り値  : 引用符消去文字列
        //==================================================
        private string ProcQuoteDelBuf(string buf)
        {
            return Utility.Utility.Instance.quoteDelBuf(buf);
        }

        //==================================================
        //処理概要:プロセス名の読込とプロセス名ボタンの名称設定を行う
        //引数    :なし
        //戻り値  :なし
        //==================================================
        private void procNameSet()
        {
            // Reads line by line as a small state machine. In state 0 it takes key=value lines. A
            // start or stop heading switches it to state 1 or 2, where each line is a number, and
            // an END line returns it to state 0. For example, "ProcStartSeq", then ten numbers,
            // then "END" replaces iStartSeq.
            StreamReader sr = null;
            string P_buf;

            // Parser state: 0 means keys, 1 means start-order numbers, 2 means stop-order numbers.
            short sts = 0;
            // These are scratch buffers, so a short or broken order block cannot partly overwrite
            // the defaults in iStartSeq and iStopSeq.
            short[] startSeq = new short[MAX_PROCESS_NUM];
            short[] stopSeq = new short[MAX_PROCESS_NUM];
            short startSeqCount = 0;
            short stopSeqCount = 0;
            short cnt = 0;

            try
            {
                //ファイル読込
                sr = new System.IO.StreamReader(FACE_PROC_FILE_PATH + FACE_PROC_FILE_NAME, System.Text.Encoding.UTF8);

                // Peek returns -1 at end of stream, so the loop reads until the file is exhausted.
                while (sr.Peek() >= 0)
                {

                    //1行読込
                    string buf = sr.ReadLine();

                    if (buf == null)
                    {
                        continue;
                    }

                    switch (sts)
                    {
                        case 0://プロセス表示制御・プロセス名読込

                            // The display-mode key is tested first. The key checks form an else-if
                            // chain, so each line sets at most one setting.
                            if (buf.StartsWith(PROC_IND_CTRL + "="))//プロセス表示制御読込
                            {
                                if (Utility.Utility.Instance.quoteDelBuf(buf.Substring(PROC_IND_CTRL.Length + 1)) == "1")
                                {
                                    this.bIndCtrl = true;
                                }
                                else
                                {
                                    this.bIndCtrl = false;
                                }
                            }
                            else if (buf.StartsWith(PROC1_NAME + "="))//プロセス名読込
                            {
                                // The text after "Proc1Name=" is passed through quoteDelBuf and
                                // becomes the service name for process 1. A repeated key keeps the
                                // last value read.
                                strProcName[0] = Utility.Utility.Instance.quoteDelBuf(buf.Substring(PROC1_NAME.Length + 1));
                            }
                            else if (buf.StartsWith(PROC2_NAME + "="))
                            {
                                strProcName[1] = Utility.Utility.Instance.quoteDelBuf(buf.Substring(PROC2_NAME.Length + 1));
                            }
                            else if (buf.StartsWith(PROC3_NAME + "="))
                            {
                                strProcName[2] = Utility.Utility.Instance.quoteDelBuf(buf.Substring(PROC3_NAME.Length + 1));
                            }
                            else if (buf.StartsWith(PROC4_NAME + "="))
                            {
                                strProcName[3] = Utility.Utility.Instance.quoteDelBuf(buf.Substring(PROC4_NAME.Length + 1));
                            }
                            else if (buf.StartsWith(PROC5_NAME + "="))
                            {
                                strProcName[4] = Utility.Utility.Instance.quoteDelBuf(buf.Substring(PROC5_NAME.Length + 1));
                            }
                            else if (buf.StartsWith(PROC6_NAME + "="))
                            {
                                strProcName[5] = Utility.Utility.Instance.quoteDelBuf(buf.Substring(PROC6_NAME.Length + 1));
                            }
                            else if (buf.StartsWith(PROC7_NAME + "="))
                            {
                                strProcName[6] = Utility.Utility.Instance.quoteDelBuf(buf.Substring(PROC7_NAME.Length + 1));
                            }
                            else if (buf.StartsWith(PROC8_NAME + "="))
                            {
                                strProcName[7] = Utility.Utility.Instance.quoteDelBuf(buf.Substring(PROC8_NAME.Length + 1));
                            }
                            else if (buf.StartsWith(PROC9_NAME + "="))
                            {
                                strProcName[8] = Utility.Utility.Instance.quoteDelBuf(buf.Substring(PROC9_NAME.Length + 1));
                            }
                            else if (buf.StartsWith(PROC10_NAME + "="))
                            {
                                strProcName[9] = Utility.Utility.Instance.quoteDelBuf(buf.Substring(PROC10_NAME.Length + 1));
                            }
                            else if (buf.StartsWith(PROC_STARTSEQ_CTRL))
                            {
                                sts = 1;   //起動シーケンスデータ取得
                            }
                            else if (buf.StartsWith(PROC_STOPSEQ_CTRL))
                            {
                                sts = 2;   //停止シーケンスデータ取得
                            }
                            break;

                        case 1://起動シーケンス取得
                            // END is checked before any number is parsed, so the closing line
                            // itself is never converted.
                            if (buf.StartsWith(PROC_SEQEND_CTRL))
                            {
                                // The block is used only if it has exactly ten numbers. For
                                // example, nine numbers followed by END leave the default
                                // iStartSeq untouched, though the parser still returns to state 0.
                                if (startSeqCount == MAX_PROCESS_NUM)
                                {
                                    //起動順序が設定分であれば設定
                                    cnt = 0;
                                    foreach (short procNo in startSeq)
                                    {
                                        iStartSeq[cnt] = procNo;
                                        cnt++;
                                    }
                                }
                                sts = 0;
                            }
                            else
                            {
                                P_buf = Utility.Utility.Instance.quoteDelBuf(buf);
                                // An 11th number overflows startSeq, and a non-numeric line makes
                                // Convert throw. Either way the catch ends all reading, and lines
                                // after that point are ignored.
                                startSeq[startSeqCount] = Convert.ToInt16(P_buf);
                                startSeqCount++;
                            }
                            break;

                        case 2://停止シーケンス取得
                            // Works like the start block: END closes it, and the numbers are
                            // copied into iStopSeq only if there are exactly ten.
                            if (buf.StartsWith(PROC_SEQEND_CTRL))
                            {
                                // A stop block with fewer than ten numbers is dropped at END, so
                                // the default stop order {10..1} stays in use.
                                if (stopSeqCount == MAX_PROCESS_NUM)
                                {
                                    //停止順序が設定分であれば設定
                                    cnt = 0;
                                    foreach (short procNo in stopSeq)
                                    {
                                        iStopSeq[cnt] = procNo;
                                        cnt++;
                                    }
                                }
                                sts = 0;
                            }
                            else
                            {
                                P_buf = Utility.Utility.Instance.quoteDelBuf(buf);
                                stopSeq[stopSeqCount] = Convert.ToInt16(P_buf);
                                stopSeqCount++;
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure stops reading but keeps what was already stored. A missing file
                // leaves every default, and an error partway keeps the names and mode read before
                // it.
                Console.WriteLine("procNameSet:" + e.Message);
            }
            finally
            {
                // This runs whether or not reading failed, so the button captions always match
                // strProcName, whether those names are defaults or came from the file.
                if (sr != null)
                {
                    sr.Close();
                }
                
                //プロセス名ボタンに名称取得
                this.rbtnProc1.Content = strProcName[0];
                this.rbtnProc2.Content = strProcName[1];
                this.rbtnProc3.Content = strProcName[2];
                this.rbtnProc4.Content = strProcName[3];
                this.rbtnProc5.Content = strProcName[4];
                this.rbtnProc6.Content = strProcName[5];
                this.rbtnProc7.Content = strProcName[6];
                this.rbtnProc8.Content = strProcName[7];
                this.rbtnProc9.Content = strProcName[8];
                this.rbtnProc10.Content = strProcName[9];
            }
        }

#region プロセス制御
        //==================================================
        //処理概要:プロセス状態の設定
        //引数    :なし
        //戻り値  :なし
        //==================================================
        public void procStatusSet()
        {
            //プロセスステータスの取得・設定

            proc1StatusSet();
            // The rows are refreshed from 1 to 10, one after another, through the shared msg
            // field. Worker threads reach this method only through Dispatcher.Invoke, so these
            // writes stay on the UI thread.
            proc2StatusSet();
            proc3StatusSet();
            proc4StatusSet();
            proc5StatusSet();
            proc6StatusSet();
            proc7StatusSet();
            proc8StatusSet();
            proc9StatusSet();
            proc10StatusSet();
        }


        //=================================================
        //処理概要:プロセス1ステータスの設定
        //=================================================
        private void proc1StatusSet()
        {

            // The label always gets the message, even when it is then hidden. A readable status
            // shows the label, with the radio button shown only in individual mode. An unreadable
            // status hides both.
            bool ChkProc;
            ChkProc = processStatusMessageGet(strProcName[0], ref msg);
            this.lblProc1Status.Content = msg;
            if (ChkProc)
            {
                this.lblProc1Status.Visibility = System.Windows.Visibility.Visible;
                // This overrides what rbtnProcessDisp set in the constructor, so in individual
                // mode a row whose service is missing loses its radio button.
                this.rbtnProc1.Visibility = bIndCtrl ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
            else
            {
                this.lblProc1Status.Visibility = System.Windows.Visibility.Hidden;
                this.rbtnProc1.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        //=================================================
        //処理概要:プロセス2ステータスの設定
        //=================================================
        private void proc2StatusSet()
        {

            bool ChkProc;
            ChkProc = processStatusMessageGet(strProcName[1], ref msg);
            this.lblProc2Status.Content = msg;
            if (ChkProc)
            {
                this.lblProc2Status.Visibility = System.Windows.Visibility.Visible;
                this.rbtnProc2.Visibility = bIndCtrl ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
            else
            {
                this.lblProc2Status.Visibility = System.Windows.Visibility.Hidden;
                this.rbtnProc2.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        //=================================================
        //処理概要:プロセス3ステータスの設定
        //=================================================
        private void proc3StatusSet()
        {

            bool ChkProc;
            ChkProc = processStatusMessageGet(strProcName[2], ref msg);
            this.lblProc3Status.Content = msg;
            if (ChkProc)
            {
                this.lblProc3Status.Visibility = System.Windows.Visibility.Visible;
                this.rbtnProc3.Visibility = bIndCtrl ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
            else
            {
                this.lblProc3Status.Visibility = System.Windows.Visibility.Hidden;
                this.rbtnProc3.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        //=================================================
        //処理概要:プロセス4ステータスの設定
        //=================================================
        private void proc4StatusSet()
        {
            
            bool ChkProc;
            ChkProc = processStatusMessageGet(strProcName[3], ref msg);
            this.lblProc4Status.Content = msg;
            if (ChkProc)
            {
                this.lblProc4Status.Visibility = System.Windows.Visibility.Visible;
                this.rbtnProc4.Visibility = bIndCtrl ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
            else
            {
                this.lblProc4Status.Visibility = System.Windows.Visibility.Hidden;
                this.rbtnProc4.Visibility = System.Windows.Visibility.Hidden;
            }   
        }
        //=================================================
        //処理概要:プロセス5ステータスの設定
        //=================================================
        private void proc5StatusSet()
        {

            bool ChkProc;
            ChkProc = processStatusMessageGet(strProcName[4], ref msg);
            this.lblProc5Status.Content = msg;
            if (ChkProc)
            {
                this.lblProc5Status.Visibility = System.Windows.Visibility.Visible;
                this.rbtnProc5.Visibility = bIndCtrl ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
            else
            {
                this.lblProc5Status.Visibility = System.Windows.Visibility.Hidden;
                this.rbtnProc5.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        //=================================================
        //処理概要:プロセス6ステータスの設定
        //=================================================
        private void proc6StatusSet()
        {
            
            bool ChkProc;
            ChkProc = processStatusMessageGet(strProcName[5], ref msg);
            this.lblProc6Status.Content = msg;
            if (ChkProc)
            {
                this.lblProc6Status.Visibility = System.Windows.Visibility.Visible;
                this.rbtnProc6.Visibility = bIndCtrl ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
            else
            {
                this.lblProc6Status.Visibility = System.Windows.Visibility.Hidden;
                this.rbtnProc6.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        //=================================================
        //処理概要:プロセス7ステータスの設定
        //=================================================
        private void proc7StatusSet()
        {

            bool ChkProc;
            ChkProc = processStatusMessageGet(strProcName[6], ref msg);
            this.lblProc7Status.Content = msg;
            if (ChkProc)
            {
                this.lblProc7Status.Visibility = System.Windows.Visibility.Visible;
                this.rbtnProc7.Visibility = bIndCtrl ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
            else
            {
                this.lblProc7Status.Visibility = System.Windows.Visibility.Hidden;
                this.rbtnProc7.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        //=================================================
        //処理概要:プロセス8ステータスの設定
        //=================================================
        private void proc8StatusSet()
        {
            
            bool ChkProc;
            ChkProc = processStatusMessageGet(strProcName[7], ref msg);
            this.lblProc8Status.Content = msg;
            if (ChkProc)
            {
                this.lblProc8Status.Visibility = System.Windows.Visibility.Visible;
                this.rbtnProc8.Visibility = bIndCtrl ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
            else
            {
                this.lblProc8Status.Visibility = System.Windows.Visibility.Hidden;
                this.rbtnProc8.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        //=================================================
        //処理概要:プロセス9ステータスの設定
        //=================================================
        private void proc9StatusSet()
        {
            bool ChkProc;
            ChkProc = processStatusMessageGet(strProcName[8], ref msg);

            this.lblProc9Status.Content = msg;
            if (ChkProc)
            {
                // Row 9 also needs PPS to be enabled. With a readable status but PPS disabled, the
                // row is hidden and its label text is swapped for notmsg.
                if (Utility.ServiceControl.Instance.PpsEnableCheck())
                {
                    //PPSが有効なら表示
                    this.lblProc9Status.Visibility = System.Windows.Visibility.Visible;
                    this.rbtnProc9.Visibility = bIndCtrl ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                }
                else
                {
                    // The text is changed even though the label is hidden on the next line, so the
                    // label holds notmsg if something later makes it visible.
                    this.lblProc9Status.Content = this.notmsg;
                    this.lblProc9Status.Visibility = System.Windows.Visibility.Hidden;
                    this.rbtnProc9.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            else
            {
                this.lblProc9Status.Visibility = System.Windows.Visibility.Hidden;
                this.rbtnProc9.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        //=================================================
        //処理概要:プロセス10ステータスの設定
        //=================================================
        private void proc10StatusSet()
        {
            
            bool ChkProc;
            ChkProc = processStatusMessageGet(strProcName[9], ref msg);
            
            //ステータスの表示はかならず行う
            this.lblProc10Status.Content = msg;
            // Unlike rows 1 to 9, row 10 is hidden only when the status is unreadable and
            // chkInstall is true. If chkInstall is false, it keeps whatever visibility it already
            // had, such as the radio button made visible by rbtnProcessDisp.
            if (!ChkProc)
            {
                if (this.chkInstall)
                {
                    //インストールチェック有効時のみ非表示
                    this.lblProc10Status.Visibility = System.Windows.Visibility.Hidden;
                    this.rbtnProc10.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            else
            {
                this.lblProc10Status.Visibility = System.Windows.Visibility.Visible;
                this.rbtnProc10.Visibility = bIndCtrl ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
        }
        #endregion

        //==================================================
        //処理概要:プロセスステータスの取得
        //引数    :procname--プロセス名
        //        : stsmsg--プロセスステータスメッセージ
        //戻り値  :bool型（true-状態を取得できた false-取得できない）
        //==================================================
        private bool processStatusMessageGet(string procname, ref string stsmsg)
        {
            // The return value reports whether a status was read. The seven checks cover every
            // ServiceControllerStatus value, so false comes only from an exception. An example is
            // reading Status for a name with no installed service, which throws
            // InvalidOperationException.
            bool chk = false;
            ServiceController sctl = null;

            // Set before the try block, so when the status cannot be read the caller still gets
            // this message.
            stsmsg = Properties.Resources.msg9200;

            try
            {
                sctl = new ServiceController(procname);

                if (sctl.Status == ServiceControllerStatus.StartPending)
                {
                    stsmsg = Properties.Resources.msg9201;
                    chk = true;
                }
                else if (sctl.Status == ServiceControllerStatus.Running)
                {
                    stsmsg = Properties.Resources.msg9202;
                    chk = true;
                }
                else if (sctl.Status == ServiceControllerStatus.StopPending)
                {
                    stsmsg = Properties.Resources.msg9203;
                    chk = true;
                }
                else if (sctl.Status == ServiceControllerStatus.Stopped)
                {
                    stsmsg = Properties.Resources.msg9204;
                    chk = true;
                }
                else if (sctl.Status == ServiceControllerStatus.PausePending)
                {
                    stsmsg = Properties.Resources.msg9205;
                    chk = true;
                }
                else if (sctl.Status == ServiceControllerStatus.Paused)
                {
                    stsmsg = Properties.Resources.msg9206;
                    chk = true;
                }
                // A separate if, not part of the else-if chain. Only one status can match, so the
                // outcome is the same.
                if (sctl.Status == ServiceControllerStatus.ContinuePending)
                {
                    stsmsg = Properties.Resources.msg9207;
                    chk = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("processStatusMessageGet: " + e.Message);
            }
            finally
            {
                if (sctl != null)
                {
                    // The controller holds a handle to the service manager, so it is disposed on
                    // every path, including after an exception.
                    sctl.Dispose();
                }
            }

            return chk;
        }

        //==================================================
        //処理概要:プロセス停止チェック
        //引数    :procname--プロセス名
        //戻り値  :int型（1：起動 0：停止 -1：その他）
        //==================================================
        private int processStartCheck(string procname)
        {
            // Returns -1 for any state other than Stopped or Running, and also when the status
            // query throws, for example because no such service exists.
            int chk = -1;

            try
            {
                ServiceController sctl = new ServiceController(procname);

                if (sctl.Status == ServiceControllerStatus.Stopped)
                {
                    chk = 0;//停止
                }
                else if (sctl.Status == ServiceControllerStatus.Running)
                {
                    chk = 1;//起動
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("processStartCheck: " + e.Message);
            }

            return chk;
        }

        private void processBtnDisable()
        {
            this.btnProcStart.IsEnabled = false;
            this.btnProcStop.IsEnabled = false;
        }

        private void processBtnEnable()
        {
            this.btnProcStart.IsEnabled = true;
            this.btnProcStop.IsEnabled = true;
        }

        private void startBtnFocus()
        {
            this.btnProcStart.Focus();
        }

        /// <summary>
        /// Only rereads the service states. Names and orders stay as they were loaded at
        /// construction.
        /// </summary>
        private void btnProcRefresh_Click(object sender, RoutedEventArgs e)
        {
            procStatusSet();
        }

        private void btnProcStart_Click(object sender, RoutedEventArgs e)
        {

            // The buttons stay disabled for the whole run, because StartProcSub returns only after
            // the worker closes the modal wait dialog.
            processBtnDisable();

            StartProcSub();

            processBtnEnable();

            this.btnProcStart.Focus();
        }

        private void btnProcStop_Click(object sender, RoutedEventArgs e)
        {
            // Stop follows the same disable, run and re-enable path, and focus returns to Start
            // afterwards.
            processBtnDisable();
            StopProcSub();

            processBtnEnable();

            this.btnProcStart.Focus();
        }

        private void btnProcCheck_Click(object sender, RoutedEventArgs e)
        {
        }

        private void rbtnAllProc_Checked(object sender, RoutedEventArgs e)
        {
            // Choosing the all-processes option sends the worker through all ten entries of the
            // order array.
            selProc = SEL_PROC_ALL;
        }

        private void rbtnProc1_Checked(object sender, RoutedEventArgs e)
        {
            // The value is the 1-based process number. The worker looks it up inside the order
            // array, not by position.
            selProc = SEL_PROC1;
        }

        private void rbtnproc2_Checked(object sender, RoutedEventArgs e)
        {
            selProc = SEL_PROC2;
        }

        private void rbtnProc3_Checked(object sender, RoutedEventArgs e)
        {
            selProc = SEL_PROC3;
        }

        private void rbtnProc4_Checked(object sender, RoutedEventArgs e)
        {
            selProc = SEL_PROC4;
        }

        private void rbtnProc5_Checked(object sender, RoutedEventArgs e)
        {
            selProc = SEL_PROC5;
        }

        private void rbtnProc6_Checked(object sender, RoutedEventArgs e)
        {
            selProc = SEL_PROC6;
        }

        private void rbtnProc7_Checked(object sender, RoutedEventArgs e)
        {
            selProc = SEL_PROC7;
        }

        private void rbtnProc8_Checked(object sender, RoutedEventArgs e)
        {
            selProc = SEL_PROC8;
        }

        private void rbtnProc9_Checked(object sender, RoutedEventArgs e)
        {
            selProc = SEL_PROC9;
        }

        private void rbtnProc10_Checked(object sender, RoutedEventArgs e)
        {
            selProc = SEL_PROC10;
        }

        /// <summary>
        /// Runs again on Loaded, so the rows reflect service state at display time as well as at
        /// construction.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            procStatusSet();
        }

        //=============================================================================
        // 処理概要: プロセス開始制御
        // 機　能  : 引数プロセスを起動できるかをチェック
        //            1:起動待ち 0:起動済 2:起動可 3:停止待ち(何もしない）
        // 引　数  : procname --public変数iStartSeqで指定したプロセス名
        // 戻り値  : 起動ならtrue(起動するとき、起動済み) 未起動の状態でない場合、もしくは起動をやめるときにfalse
        //=============================================================================
        private bool processStart(string procname)
        {
            // This runs on the worker thread. It returns true when the caller may go on to the
            // next process: already running, skipped because PPS is disabled, or started within
            // the wait time. It returns false to end the sequence.
            bool chk = true;
            ServiceController sctl = null;

            try
            {
                int pret = processStartReqCheck(procname);

                // A result of -1 comes only from the PPS check in processStartReqCheck. Such a
                // process is skipped, and the sequence goes on.
                if (pret == -1)//処理を行わなかった場合は、下記処理を行わない
                {
                    return chk;
                }

                if (pret == 0)
                {
                    //起動済
                    return chk;
                }
                else
                {

                    // Result 3 means StopPending or PausePending. A warning is shown and false is
                    // returned, so StartProcExe does not try later processes.
                    if (pret == 3)
                    {
                        System.Windows.MessageBox.Show("Process Start failed !!" + Environment.NewLine + procname + ": " + pret.ToString(), Properties.Resources.dmsg0030, MessageBoxButton.OK, MessageBoxImage.Warning);

                        chk = false;
                        return chk;
                    }
                    sctl = new ServiceController(procname);

                    //  プロセスの起動完了まで，設定時間待つ
                    string[] waitTimeParts = Properties.Settings.Default.PROCESS_WAIT_TIME.Split(',');   // カンマで分割して配列に格納する
                    // PROCESS_WAIT_TIME must hold five comma-separated integers for days, hours,
                    // minutes, seconds and milliseconds. For example, "0,0,1,30,0" waits 90
                    // seconds. With fewer than five parts the indexing throws, and the general
                    // catch reports an error and returns false.
                    TimeSpan waittime = new TimeSpan(Convert.ToInt32(waitTimeParts[0]), Convert.ToInt32(waitTimeParts[1]), Convert.ToInt32(waitTimeParts[2]), Convert.ToInt32(waitTimeParts[3]), Convert.ToInt32(waitTimeParts[4]));

                    //起動
                    switch (pret)
                    {
                        // StartPending or ContinuePending: the service is already on its way to
                        // Running, so the code only waits and does not call Start.
                        case 1:  //起動待ち


                            Console.WriteLine("Wait up to " + procname + " starting...");
                            sctl.WaitForStatus(ServiceControllerStatus.Running, waittime);
                            // 処理を終了
                            Console.WriteLine(procname + " started !");
                            break;

                        // Stopped or Paused: the code calls Start, then waits for Running. The
                        // wait call throws if the time runs out before the service reaches
                        // Running.
                        case 2:  //起動可
                            sctl.Start();
                            Console.WriteLine("Wait up to " + procname + " starting...");
                            sctl.WaitForStatus(ServiceControllerStatus.Running, waittime);
                            // 処理を終了
                            Console.WriteLine(procname + " started !");
                            break;
                    }
                }
            }
            catch (System.ServiceProcess.TimeoutException ex)
            {
                Console.WriteLine("processStart(" + procname + "): " + ex.Message);
                MessageBox.Show("Process Start failed !!" + Environment.NewLine + procname + ": " + ex.Message, Properties.Resources.dmsg0030, MessageBoxButton.OK, MessageBoxImage.Warning);

                chk = false;
            }
            catch (Exception e)
            {
                Console.WriteLine("processStart(" + procname + "): " + e.Message);
                MessageBox.Show("Process Start Error !!" + Environment.NewLine + procname + ": " + e.Message, "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);

                chk = false;
            }
            finally
            {
                if (sctl != null)
                {
                    sctl.Dispose();
                }
            }

            return chk;
        }

        //=============================================================================
        // 処理概要: プロセス停止制御
        // 機　能  : 引数プロセスを停止できるかをチェック
        //            1:停止待ち 0:停止済 2:停止可 3:起動待ち(何もしない）
        // 引　数  : procname --public変数iStopSeqで指定したプロセス名
        // 戻り値  : 停止ならtrue(停止するとき、停止済み) 停止できない場合にfalse
        //=============================================================================
        private bool processStop(string procname)
        {
            // This mirrors processStart. It returns true for already stopped, skipped because PPS
            // is disabled, or stopped in time, and false to end the stop sequence.
            bool chk = true;
            ServiceController sctl = null;

            try
            {
                int pret = processStopReqCheck(procname);

                if (pret == -1)//処理を行わなかった場合は、下記処理を行わない
                {
                    return chk;
                }

                if (pret == 0)
                {
                    //停止済
                    return chk;
                }
                else
                {

                    // Result 3 means StartPending, PausePending or ContinuePending. The stop
                    // attempt is abandoned, and the remaining processes in the stop order are not
                    // handled.
                    if (pret == 3)
                    {
                        System.Windows.MessageBox.Show("Process Stop failed !!" + Environment.NewLine + procname + ": " + pret.ToString(), Properties.Resources.dmsg0030, MessageBoxButton.OK, MessageBoxImage.Warning);

                        chk = false;
                        return chk;
                    }
                    sctl = new ServiceController(procname);

                    //  プロセスの停止完了まで，設定時間待つ
                    string[] waitTimeParts = Properties.Settings.Default.PROCESS_WAIT_TIME.Split(',');   // カンマで分割して配列に格納する
                    // Uses the same five-field PROCESS_WAIT_TIME setting as starting, so one
                    // setting controls both wait limits.
                    TimeSpan waittime = new TimeSpan(Convert.ToInt32(waitTimeParts[0]), Convert.ToInt32(waitTimeParts[1]), Convert.ToInt32(waitTimeParts[2]), Convert.ToInt32(waitTimeParts[3]), Convert.ToInt32(waitTimeParts[4]));

                    //停止
                    switch (pret)
                    {
                        // StopPending: the service is already stopping, so the code only waits for
                        // Stopped.
                        case 1:  //停止待ち

                            Console.WriteLine("Wait up to " + procname + " stop...");
                            sctl.WaitForStatus(ServiceControllerStatus.Stopped, waittime);
                            Console.WriteLine(procname + " stopped !");
                            break;

                        case 2:  //停止可

                            // Running or Paused: the code asks the service to stop, then waits up
                            // to the configured time for Stopped.
                            sctl.Stop();

                            Console.WriteLine("Wait up to " + procname + " stop...");
                            sctl.WaitForStatus(ServiceControllerStatus.Stopped, waittime);
                            Console.WriteLine(procname + " stopped !");
                            break;
                    }
                }
            }
            catch (System.ServiceProcess.TimeoutException ex)
            {
                Console.WriteLine("processStop(" + procname + "): " + ex.Message);
                MessageBox.Show("Process Stop failed !!" + Environment.NewLine + procname + ": " + ex.Message, Properties.Resources.dmsg0030, MessageBoxButton.OK, MessageBoxImage.Warning);

                chk = false;
            }
            catch (Exception e)
            {
                Console.WriteLine("processStop(" + procname + "): " + e.Message);
                MessageBox.Show("Process Stop Error !!" + Environment.NewLine + procname + ": " + e.Message, "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);

                chk = false;
            }
            finally
            {
                if (sctl != null)
                {
                    sctl.Dispose();
                }
            }

            return chk;
        }

        //=============================================================================
        // 処理概要: プロセス起動可否チェック
        // 機　能  : 引数プロセスを起動できるかをチェック
        //            1:起動待ち 0:起動済 2:起動可 3:停止待ち(何もしない）
        // 引　数  : procname --public変数iStartSeqで指定したプロセス名
        // 戻り値  : 状態
        //=============================================================================
        private int processStartReqCheck(string procname)
        {
            // Maps the service's current status to an action code: 0 already running, 1 wait, 2
            // start, 3 refuse. -1 means PPS is disabled and the service was not queried.
            int chk = -1;
            ServiceController sctl = null;

            // The PPS service is recognised by name equality with the PPS_TASK setting. When PPS
            // is disabled, it is skipped without touching the service manager.
            if (Properties.Settings.Default.PPS_TASK == procname && !Utility.ServiceControl.Instance.PpsEnableCheck())
            {
                return chk;//PPSが無効

            }

            try
            {
                sctl = new ServiceController(procname);

                if (sctl.Status == ServiceControllerStatus.StartPending)
                {
                    chk = 1;
                }
                else if (sctl.Status == ServiceControllerStatus.Running)
                {
                    chk = 0;
                }
                else if (sctl.Status == ServiceControllerStatus.StopPending)
                {
                    chk = 3;
                }
                else if (sctl.Status == ServiceControllerStatus.Stopped)
                {
                    chk = 2;
                }
                else if (sctl.Status == ServiceControllerStatus.PausePending)
                {
                    chk = 3;
                }
                else if (sctl.Status == ServiceControllerStatus.Paused)
                {
                    chk = 2;
                }
                // ContinuePending means the service is resuming toward Running, so the code waits
                // instead of calling Start.
                if (sctl.Status == ServiceControllerStatus.ContinuePending)
                {
                    chk = 1;
                }
                Console.WriteLine("processStartReqCheck: " + chk.ToString());
            }
            catch (Exception e)
            {
                // On any exception, such as a missing service, the result is 0 ("already
                // running"). processStart then returns true, and the sequence moves on instead of
                // stopping.
                chk = 0;
                Console.WriteLine("processStartReqCheck: " + e.Message);
            }
            finally
            {
                if (sctl != null)
                {
                    sctl.Dispose();
                }
            }

            return chk;
        }

        //=============================================================================
        // 処理概要: プロセス停止可否チェック
        // 機　能  : 引数プロセスを停止できるかをチェック
        //            1:停止待ち 0:停止済 2:停止可 3:起動待ち(何もしない）
        // 引　数  : procname --public変数iStopSeqで指定したプロセス名
        // 戻り値  : 状態
        //=============================================================================
        private int processStopReqCheck(string procname)
        {
            // The stop-side mapping is: 0 already stopped, 1 wait, 2 stop, 3 refuse, -1 PPS
            // skipped. Running and Paused both lead to a Stop call.
            int chk = -1;
            ServiceController sctl = null;

            // Uses the same PPS name test as processStartReqCheck, so a disabled PPS service is
            // neither started nor stopped from here.
            if (Properties.Settings.Default.PPS_TASK == procname && !Utility.ServiceControl.Instance.PpsEnableCheck())
            {
                return chk;//PPSが無効

            }

            try
            {
                sctl = new ServiceController(procname);

                if (sctl.Status == ServiceControllerStatus.StartPending)
                {
                    chk = 3;
                }
                else if (sctl.Status == ServiceControllerStatus.Running)
                {
                    chk = 2;
                }
                else if (sctl.Status == ServiceControllerStatus.StopPending)
                {
                    chk = 1;
                }
                else if (sctl.Status == ServiceControllerStatus.Stopped)
                {
                    chk = 0;
                }
                else if (sctl.Status == ServiceControllerStatus.PausePending)
                {
                    chk = 3;
                }
                else if (sctl.Status == ServiceControllerStatus.Paused)
                {
                    chk = 2;
                }
                if (sctl.Status == ServiceControllerStatus.ContinuePending)
                {
                    // ContinuePending gets 3 here, so the stop is refused while the service
                    // resumes. On the start side the same state means "wait".
                    chk = 3;
                }
                Console.WriteLine("processStopReqCheck: " + chk.ToString());
            }
            catch (Exception e)
            {
                // On any exception the result is 0 ("already stopped"). processStop then returns
                // true, and the stop sequence continues with the next process.
                chk = 0;
                Console.WriteLine("processStopReqCheck: " + e.Message);
            }
            finally
            {
                if (sctl != null)
                {
                    sctl.Dispose();
                }
            }

            return chk;
        }




        //=================================================
        //処理概要:プロセス制御(スレッド)
        //=================================================
        private void StartProcSub()
        {

            //選択されたプロセスを記録
            iDoProcess = selProc;

            //引数作成
            object[] args = new object[] { iStartSeq };


            // ParameterizedThreadStart takes one object, so the order array is wrapped in an
            // object[] and unwrapped by StartProcExe. The worker reads the field's own array.
            thread = new Thread(new ParameterizedThreadStart(StartProcExe));
            thread.Start(args);


            // ShowDialog blocks this UI-thread call. Its nested message loop still runs the
            // worker's Dispatcher.Invoke requests, including the final one that closes the dialog
            // and lets this method continue.
            waitDispOn(WAIT_MSG);//操作中ダイアログ表示
            // When the dialog closes, the worker has finished its loop and made its last call, so
            // the reference is no longer needed.
            thread = null;

        }
        
        //=================================================
        //処理概要:プロセス制御(スレッド)
        //=================================================
        private void StopProcSub()
        {

            //選択されたプロセスを記録
            iDoProcess = selProc;

            //引数作成
            object[] args = new object[] { iStopSeq };


            // Stopping uses the same hand-off as starting, but with the stop order and StopProcExe
            // as the thread body.
            thread = new Thread(new ParameterizedThreadStart(StopProcExe));
            thread.Start(args);


            // Blocks until StopProcExe closes the dialog through the Dispatcher, as it does after
            // its loop ends.
            waitDispOn(WAIT_MSG);//操作中ダイアログ表示
            thread = null;

        }

        //=================================================
        //処理概要:プロセス開始
        //=================================================
        private void StartProcExe(object args)
        {
            //引数を配列に分割
            short[] seq = (short[])((object[])args)[0];

            //プロセス設定
            int pr_ctrl_num;            //プロセス処理数
            // Holds the outcome of the latest processStart call. A false value ends the loop after
            // that process's monitor tasks and the status refresh.
            bool result = true;
            //=============================================
            //スケジュールタスク有効処理
            //=============================================
            //ESPC実行監視
            string escp_mon_task = Properties.Settings.Default.EXT01_MONITOR_TASK;
            string escp_task = Properties.Settings.Default.EXT01_TASK;
            //MSM監視
            string msm_mon_task = Properties.Settings.Default.MSM_MONITOR_TASK;
            string msm_task = Properties.Settings.Default.MSM_TASK;
            //BM監視
            string bm_mon_task = Properties.Settings.Default.BM_MONITOR_TASK;
            string bm_task = Properties.Settings.Default.BM_TASK;
            //DMP監視
            string dmp_mon_task = Properties.Settings.Default.FVC_MONITOR_TASK;
            //BROKER監視
            string brk01_mon_task = Properties.Settings.Default.BRK01_MONITOR_TASK;
            string brk03_mon_task = Properties.Settings.Default.BRK03_MONITOR_TASK;
            string brk06_mon_task = Properties.Settings.Default.EXT06_MONITOR_TASK;
            //PPS監視
            string pps_mon_task = Properties.Settings.Default.PPS_MONITOR_TASK;
            //IOMサーバー監視
            string iom_mon_task = Properties.Settings.Default.IOM_MONITOR_TASK;
            //プロセス名
            //BROKER名称
            string brk01_task = Properties.Settings.Default.BRK01_TASK;
            string brk03_task = Properties.Settings.Default.BRK03_TASK;
            string brk06_task = Properties.Settings.Default.EXT06_TASK;
            //PPS名称
            string pps_task = Properties.Settings.Default.PPS_TASK;
            //IOMサーバー名称
            string iom_task = Properties.Settings.Default.IOM_TASK;

            // Used both for the position search and as the loop's first 1-based position. In all
            // mode it stays 1, so the loop covers positions 1 to 10.
            int num = 1;

            //プロセス個別・一括プロセス設定
            if (iDoProcess == SEL_PROC_ALL)
            {
                pr_ctrl_num = MAX_PROCESS_NUM;//１０プロセス
            }
            else
            {
                // For a single selection, the selected process number is looked up in the sequence
                // array. Its 1-based position becomes both the start and the end of the loop, so
                // exactly one process is handled. For example, with the default start order
                // {1..10} and Process3 selected, num = 3 and seq[2] = 3. If the number is not in the
                // array, num ends at 11 and pr_ctrl_num stays 0, so the loop does nothing.
                pr_ctrl_num = SEL_PROC_ALL;
                foreach (short procNo in seq)
                {
                    if (iDoProcess == procNo)
                    {
                        pr_ctrl_num = num;//プロセス決定
                        break;
                    }
                    num++;
                }
            }

            // The loop covers 1-based positions num to pr_ctrl_num in the order array. In single
            // mode both bounds are equal, so it makes one pass.
            while (num <= pr_ctrl_num)
            {
                //プロセス起動
                iDoProcess = seq[num - 1];
                // The order entry is a 1-based process number, mapped to its service name. For
                // example, seq[0] = 1 gives strProcName[0], "Process1" by default.
                result = processStart(strProcName[iDoProcess - 1]);

                //スケジュールタスクを有効にする
                string procname;
                procname = strProcName[iDoProcess - 1];
                // These checks compare the service name against settings values. They run after
                // the start attempt, whatever its result, so monitor tasks are enabled even for a
                // process that failed to start.
                if (procname == escp_task)
                {
                    SchTaskControl.Instance.ScheduleStart(escp_mon_task);
                    SchTaskControl.Instance.ScheduleStart(dmp_mon_task);
                }
                // These are separate ifs, so a name equal to several of these settings enables
                // each matching monitor task.
                if (procname == msm_task)
                {
                    SchTaskControl.Instance.ScheduleStart(msm_mon_task);
                }
                if (procname == bm_task)
                {
                    SchTaskControl.Instance.ScheduleStart(bm_mon_task);
                }
                //BK1/BK3/BK6起動によるスケジュールタスク有効
                string monTask;
                monTask = "";
                // An else-if chain, so only the first matching setting picks the one monitor task
                // enabled for this process.
                if (procname == brk01_task)
                {
                    monTask = brk01_mon_task;
                }
                else if (procname == brk03_task)
                {
                    monTask = brk03_mon_task;
                }
                else if (procname == brk06_task)
                {
                    monTask = brk06_mon_task;
                }
                //PPS
                else if (procname == pps_task)
                {
                    monTask = pps_mon_task;
                }
                //IOMサーバー
                else if (procname == iom_task)
                {
                    monTask = iom_mon_task;
                }
                // An empty monTask means the process has no broker, PPS or IOM monitor task.
                if (monTask != "")
                {
                    SchTaskControl.Instance.ScheduleStart(monTask);
                }
                // Invoke is synchronous, so the worker waits until all ten rows are refreshed on
                // the UI thread before going to the next process.
                this.Dispatcher.Invoke(
                            new messageDelegate(
                                () => { procStatusSet(); }));

                // After a failure, the processes later in the order are not attempted, and the
                // loop ends with the dialog being closed.
                if (result == false)
                {
                    break;
                }
                num++;
            }

            // Reached both when the loop finishes and when it breaks early. Without it, the modal
            // dialog stays open and the click handler never returns.
            waitDispOffByThread();

        }

        //=================================================
        //処理概要:プロセス停止
        //=================================================
        private void StopProcExe(object args)
        {
            //引数を配列に分割
            short[] seq = (short[])((object[])args)[0];

            //プロセス設定
            int pr_ctrl_num;            //プロセス処理数
            bool result = true;

            //=============================================
            //スケジュールタスク無効処理
            //=============================================
            //ESPC実行監視
            string escp_mon_task = Properties.Settings.Default.EXT01_MONITOR_TASK;
            string escp_task = Properties.Settings.Default.EXT01_TASK;
            //MSM監視
            string msm_mon_task = Properties.Settings.Default.MSM_MONITOR_TASK;
            string msm_task = Properties.Settings.Default.MSM_TASK;
            //BM監視
            string bm_mon_task = Properties.Settings.Default.BM_MONITOR_TASK;
            string bm_task = Properties.Settings.Default.BM_TASK;
            //DMP監視
            string dmp_mon_task = Properties.Settings.Default.FVC_MONITOR_TASK;
            //BROKER監視
            string brk01_mon_task = Properties.Settings.Default.BRK01_MONITOR_TASK;
            string brk03_mon_task = Properties.Settings.Default.BRK03_MONITOR_TASK;
            string brk06_mon_task = Properties.Settings.Default.EXT06_MONITOR_TASK;
            //PPS監視
            string pps_mon_task = Properties.Settings.Default.PPS_MONITOR_TASK;
            //IOMサーバー監視
            string iom_mon_task = Properties.Settings.Default.IOM_MONITOR_TASK;
            //プロセス名
            //BROKER名称
            string brk01_task = Properties.Settings.Default.BRK01_TASK;
            string brk03_task = Properties.Settings.Default.BRK03_TASK;
            string brk06_task = Properties.Settings.Default.EXT06_TASK;
            //PPS名称
            string pps_task = Properties.Settings.Default.PPS_TASK;
            //IOMサーバー名称
            string iom_task = Properties.Settings.Default.IOM_TASK;
            // Has the same role as in StartProcExe: it is the search counter and also the first
            // position processed.
            int num = 1;


            //プロセス個別・一括プロセス設定
            if (iDoProcess == SEL_PROC_ALL)
            {
                pr_ctrl_num = MAX_PROCESS_NUM;//１０プロセス
            }
            else
            {
                // This uses the same lookup as for starting, but on the stop order. With the
                // default {10..1} and Process3 selected, num = 8 and seq[7] = 3.
                pr_ctrl_num = SEL_PROC_ALL;
                foreach (short procNo in seq)
                {
                    if (iDoProcess == procNo)
                    {
                        pr_ctrl_num = num;//プロセス決定
                        break;
                    }
                    num++;
                }
            }

            // Walks the stop order. For each process, its monitor tasks are disabled before the
            // service itself is stopped, the reverse of the start path.
            while (num <= pr_ctrl_num)
            {
                //プロセス停止
                iDoProcess = seq[num - 1];

                //スケジュールタスクを無効にする
                string procname;
                procname = strProcName[iDoProcess - 1];

                // Stopping the monitor tasks first means they are disabled even if the following
                // stop attempt fails or times out.
                if (procname == escp_task)
                {
                    SchTaskControl.Instance.ScheduleStop(escp_mon_task);
                    SchTaskControl.Instance.ScheduleStop(dmp_mon_task);
                }
                if (procname == msm_task)
                {
                    SchTaskControl.Instance.ScheduleStop(msm_mon_task);
                }
                if (procname == bm_task)
                {
                    SchTaskControl.Instance.ScheduleStop(bm_mon_task);
                }
                //BK1/BK3/BK6停止によるスケジュールタスク無効
                string monTask;
                monTask = "";
                if (procname == brk01_task)
                {
                    monTask = brk01_mon_task;
                }
                else if (procname == brk03_task)
                {
                    monTask = brk03_mon_task;
                }
                else if (procname == brk06_task)
                {
                    monTask = brk06_mon_task;
                }
                //PPS
                else if (procname == pps_task)
                {
                    monTask = pps_mon_task;
                }
                //IOMサーバー
                else if (procname == iom_task)
                {
                    monTask = iom_mon_task;
                }
                if (monTask != "")
                {
                    SchTaskControl.Instance.ScheduleStop(monTask);
                }

                // Only now is the service stopped. A false result ends the stop sequence after the
                // status refresh below.
                result = processStop(strProcName[iDoProcess - 1]);
                // Refreshes every row on the UI thread after each process, so the labels follow
                // the sequence as it runs.
                this.Dispatcher.Invoke(
                            new messageDelegate(
                                () => { procStatusSet(); }));

                if (result == false)
                {
                    break;
                }
                num++;
            }
            // Closes the wait dialog in all cases, including an early break, so that StopProcSub
            // can return and the buttons are enabled again.
            waitDispOffByThread();


        }

        //==================================================
        //処理概要:プロセス操作中ダイアログ表示
        //引数    :msg  表示メッセージ
        //戻り値  :なし
        //==================================================
        private void waitDispOn(string msg)
        {
            // Runs on the UI thread. A new window is created for each run and kept in MessageProc
            // so that waitDispOff can close it.
            MessageProc = new ProcessMessageWindow(msg, false, false);
            // Modal. It does not return until waitDispOff closes the window.
            MessageProc.ShowDialog();

        }
        //==================================================
        //処理概要:プロセス操作中ダイアログ非表示
        //引数    :なし
        //戻り値  :なし
        //==================================================
        private void waitDispOffByThread()
        {
            // メインスレッド以外は、直接コントロールを制御できないので、Dispatcherを使います
            try
            {
                // Invoke blocks the worker until the close has run on the UI thread. A failure is
                // logged instead of escaping, since the worker thread has nothing to catch it.
                this.Dispatcher.Invoke(
                            new messageDelegate(
                                () => { waitDispOff(); }));
            }
            catch (Exception e)
            {
                Console.WriteLine("waitDispOffByThread: " + e.Message);
            }

        }
        private void waitDispOff()
        {
            try
            {
                // Closing ends the ShowDialog call in waitDispOn. Any failure is logged and
                // ignored, so the worker's last step cannot crash the UI thread.
                MessageProc.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("waitDispOff: " + e.Message);
            }

        }

        //ライセンスチェック
        private void getLicenseInfoForPPS()
        {
            // This only turns PPS on when the license allows it. Nothing in this method turns it
            // off, so an unlicensed system keeps whatever PPS state it already had.
            if (DBLicenseInfo.Instance.IsEnablePPSLicense())
            {
                //EnableならPPSの無効を解除
                Utility.ServiceControl.Instance.PpsEnableSet();
            }
        }
        #endregion
    }
}
