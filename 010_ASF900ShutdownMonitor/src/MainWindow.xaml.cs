/*
 * Shows a window with Shutdown and Restart buttons. After a Yes/No prompt, they stop a configured
 * set of scheduled tasks, programs and Windows services, then run shutdown.exe. The same stop
 * sequence in asf900Stop runs when Windows raises SessionEnding for anything other than a logoff.
 * In that case the handler holds the end, stops everything before returning, lets the end go
 * ahead, and arms a 30-minute timer that forces a shutdown if the machine is still running. The
 * sequence disables named scheduler tasks, kills named processes, stops the listed services in
 * order and then the PostgreSQL service, reading names and counts from Properties.Settings with
 * built-in defaults where a read is guarded. Button work runs on the UI thread with sleeps, so the
 * window does not respond while it runs.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using ASF900Startup;
using log4net;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using TaskScheduler;
using Timer = System.Windows.Forms.Timer;

namespace ASF900ShutdownMonitor
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Fallback timer armed by SystemEvents_SessionEnding; it stays null until the first
        /// session-ending event that is not a logoff.
        /// </summary>
        private Timer wTimer = null;
        #region ログ設定
        /// <summary>
        /// One log4net logger for the class, named after MainWindow through reflection on the
        /// static initializer's declaring type.
        /// </summary>
        static ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        //確認メッセージ
        private static string shutdownMessage = "";
        /// <summary>
        /// Both prompts are static and are filled by the constructor, so the click handlers show
        /// whatever the most recently built window loaded.
        /// </summary>
        private static string restartMessage = "";

        /*====================================================================*/
        /*                                                                    */
        /* 機 能 名  : メインウィンドウのコンストラクタ                      */
        /*                                                                    */
        /*--------------------------------------------------------------------*/
        /* 戻 り 値 : なし                                                    */
        /*====================================================================*/
        public MainWindow()
        {
            // Must run first, because the lines below write to controls that InitializeComponent
            // creates.
            InitializeComponent();
            logger.Info("ASF950ShutdownMonitor 起動");

            #region 言語リソース取得
            // LANG_JPN is used only for the exact culture ja-JP; every other culture gets LANG_ENG.
            int cltype = LangManager.LANG_ENG;
            // If reading the culture or loading the language file throws, the load is tried once
            // more in the catch with the cltype reached so far.
            try
            {
                if (System.Globalization.CultureInfo.CurrentCulture.Name == "ja-JP")
                {
                    cltype = LangManager.LANG_JPN;
                }
                LangManager.Instance.InitLangFileSelect(cltype);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.Message);
                LangManager.Instance.InitLangFileSelect(cltype);
            }

            //ウィンドウタイトル
            tbkStatus.Content = LangManager.Instance.GetMessage(10010001);
            // The numbers are LangManager message IDs. Each prompt below joins two of them with a
            // line break.
            btnShutdown.Content = LangManager.Instance.GetMessage(10010002);
            btnRestart.Content = LangManager.Instance.GetMessage(10010003);

            //確認メッセージ
            shutdownMessage = LangManager.Instance.GetMessage(20010001) + System.Environment.NewLine + LangManager.Instance.GetMessage(20010002);
            restartMessage = LangManager.Instance.GetMessage(20010011) + System.Environment.NewLine + LangManager.Instance.GetMessage(20010012);
            #endregion

            //shutdown動作検知
            SystemEvents.SessionEnding += SystemEvents_SessionEnding;
        }

        //シャットダウン動作検知時の処理
        private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            // Holds the session end while the stop sequence runs. The handler returns only after
            // asf900Stop has finished, and e.Cancel is cleared again before that.
            e.Cancel = true; //シャットダウン一時中断

            //検知理由
            SessionEndReasons sReason = e.Reason;
            logger.Info("シャットダウン動作検出しました[ " + sReason.ToString() + " ]");

            // A logoff ends only the user session, so services and tasks are left running and the
            // end is allowed at once.
            if (sReason == SessionEndReasons.Logoff)
            {
                logger.Info("ログオフなのでサービスは止めないで終了します");
                e.Cancel = false; //シャットダウン実行許可
                return;
            }

            //サービスとプロセスを止める
            asf900Stop();

            logger.Info("シャットダウン動作許可します");
            e.Cancel = false; //シャットダウン実行許可

            //シャットダウン時に終了できなかった時の備え
            // A timer from an earlier session-ending event is replaced, not left running beside it.
            if (wTimer != null)
            {
                wTimer.Dispose();
            }
            // A Windows Forms timer raises Tick through the message loop of the thread that
            // created it. It stays enabled after firing, so Tick repeats every 30 minutes for as
            // long as the process lives.
            wTimer = new System.Windows.Forms.Timer();
            wTimer.Enabled = true;
            wTimer.Interval = 1800000; // 30分
            wTimer.Tick += new EventHandler(wTimer_Tick);
        }

        //シャットダウン時に終了できなかった時の備え
        private void wTimer_Tick(object sender, EventArgs e)
        {
            // Sends the shutdown command retryCountGet() times, one second apart. For example, a
            // count of 5 means five shutdown.exe runs over about 5 seconds. A count of zero or
            // less sends none.
            logger.Info("シャットダウン開始されませんでしたので強制的にシャットダウンします。");
            short cnt = retryCountGet();
            for (short rci = cnt; rci > 0; rci--)
            {
                logger.Info("強制シャットダウン開始します[" + rci.ToString() + "]");
                shutdownFunc("s");
                System.Threading.Thread.Sleep(1000);
            }
        }

        //サービスの停止とプロセスの終了がすべて完了するまで戻ってこない
        private void asf900ServiceStopWait()
        {
            logger.Info("サービスを停止します");
            tbkdisp.Text = "Stop ASF950 service...";

            // Built-in service list and check values, used only when the settings read below
            // throws before replacing them.
            string svnames = "ASF950_EXT01,ASF950_EXT06,ASF950_PPS,ASF950_MSM,ASF950_BRK01,ASF950_BRK03,ASF950_BrokerManager,ASF950_Redis,ASF950_httpd";
            string svlogchk = "ASF950_PPS,ASF950_MSM";
            string waittime = "0,0,25,0,0";
            string chkinterval = "60000";
            string chklevel = "0";

            string[] svs = svnames.Split(',');
            string[] logchk = svlogchk.Split(',');

            // Settings are read one by one, so if a later read throws, the values already read
            // stay in use even though the catch logs them as the initial ones.
            try
            {
                //実行するサービス
                svnames = Properties.Settings.Default.ASF900_SERVICE_NAME;
                logger.Info("停止するサービス--->" + svnames);
                svs = svnames.Split(',');
                //ログ監視するサービス
                svlogchk = Properties.Settings.Default.ASF900_LOGCHECK_SVC;
                logger.Info("ログ監視するサービス--->" + svlogchk);
                logchk = svlogchk.Split(',');
                //ログ監視タイムアウト時間(HH:MM:SS:MS:0(固定))
                waittime = Properties.Settings.Default.PROCESS_WAIT_TIME;
                logger.Info("ログ監視タイムアウト時間--->" + waittime);
                //ログ監視間隔
                chkinterval = Properties.Settings.Default.PROCESS_CHECK_INTERVAL;
                logger.Info("ログ監視インターバル--->" + chkinterval);
                //ログ監視レベル
                chklevel = Properties.Settings.Default.LOG_CHECK_LEVEL;
                logger.Info("ログ監視レベル--->" + chklevel);
            }
            catch (System.Exception)
            {
                logger.Info("停止するサービス[初期]--->" + svnames);
                logger.Info("ログ監視するサービス[初期]--->" + svlogchk);
                logger.Info("ログ監視タイムアウト時間[初期]--->" + waittime);
                logger.Info("ログ監視インターバル[初期]--->" + chkinterval);
                logger.Info("ログ監視レベル[初期]--->" + chklevel);
            }


            // Services are stopped one at a time in list order. A failure or exception on one is
            // logged and the loop moves on to the next.
            asf900ServiceStop svstop = new asf900ServiceStop();

            foreach (string v in svs)
            {
                logger.Info(v + "サービスを停止します");
                //画面表示
                tbkdisp.Text = "Stop ASF950 service" + v + "...";
                System.Threading.Thread.Sleep(1);
                try
                {
                    string retMessage = string.Empty;
                    // The interval, wait time and level are passed as the raw setting strings.
                    // Success or failure comes back as the bool, with details in retMessage.
                    if (svstop.ServiceStop(v, chkinterval, waittime, chklevel, out retMessage))
                    {
                        logger.Info(v + "サービスを停止しました");
                    }
                    else
                    {
                        logger.Info(v + "サービスの停止に失敗しました: " + retMessage);
                    }
                }
                catch (System.Exception e)
                {
                    logger.Info(v + "サービスの停止に失敗しました: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Stops the single PostgreSQL service named in settings. Interval, wait time and level are
        /// always the fixed values below.
        /// </summary>
        private void postgreSQLStopWait()
        {
            logger.Info("サービスを停止します");
            tbkdisp.Text = "Stop PostgreSQL service...";

            string svname = "postgresql-x64-10";
            string waittime = "0,0,25,0,0";
            string chkinterval = "60000";
            string chklevel = "0";

            //サービス名
            svname = Properties.Settings.Default.POSTGRESQL_SERVICE_NAME;
            // This settings read is not guarded, so if it throws, the exception reaches
            // asf900Stop, which logs it and returns false.
            logger.Info("停止するサービス--->" + svname);

            asf900ServiceStop svstop = new asf900ServiceStop();
            try
            {
                string retMessage = string.Empty;
                if (svstop.OtherServiceStop(svname, chkinterval, waittime, chklevel, out retMessage))
                {
                    logger.Info(svname + "サービスを停止しました");
                }
                else
                {
                    logger.Info(svname + "サービスの停止に失敗しました: " + retMessage);
                }
            }
            catch (System.Exception e)
            {
                logger.Info(svname + "サービスの停止に失敗しました: " + e.Message);
            }

        }

        //タスクスケジュールの中で、特定のタスク登録
        private bool taskScheduleCheck(out string emsg)
        {
            // Returns true only when every named task that is found ends up disabled. emsg
            // collects a "name[NG]" entry for each task that stayed enabled, plus any exception
            // text.
            bool blret = false;
            string szteskname = string.Empty;
            //戻りメッセージはそのまま表示した方がいい
            emsg = string.Empty;
            //リトライ回数
            short rty_cnt = 3;
            //リトライインターバル(ミリ秒)
            short rty_int = 50;

            try
            {
                string rtyval = Properties.Settings.Default.TASK_SCH_CHECK_NUM;
                // Settings default "5"; the fixed 3 applies only if the read or Int16 conversion
                // throws. A value of zero or less skips the disable check, so no task is reported
                // as NG.
                rty_cnt = System.Convert.ToInt16(rtyval);
                logger.Info("タスクスケジューラリトライ回数 [ " + rtyval + " ] ");
            }
            catch (System.Exception)
            {
                logger.Info("タスクスケジューラリトライ回数読出し失敗(3固定になります)");
            }
            try
            {
                tbkdisp.Text = "Control Task scheduller...";

                // Uses the Task Scheduler COM API. Connect with Type.Missing attaches to the local
                // machine as the current user.
                TaskScheduler.TaskSchedulerClass ts = new TaskScheduler.TaskSchedulerClass();
                ts.Connect(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);

                ITaskFolder taskFolder = null;
                taskFolder = ts.GetFolder(""); //ルートフォルダ

                IRegisteredTaskCollection tc = null;

                //停止対象のタスクスケジューラ名
                string szTaskName = "ASF950 Fvcheck,ASF950 check EXT01,ASF950 check MSM,ASF950 check BM,ASF950 check Shutdown";
                try
                {
                    szTaskName = Properties.Settings.Default.TASK_SCH_DISABLE_NAME;
                    logger.Info("無効にするタスクスケジューラ ---> " + szTaskName);
                }
                catch (System.Exception)
                {
                    logger.Info("無効にするタスクスケジューラ(固定) ---> " + szTaskName);
                }
                // Names must match task names in the root folder exactly. Names with no matching
                // task are skipped without any entry in emsg.
                string[] tasknames = szTaskName.Split(',');
                try
                {
                    foreach (string tname in tasknames)
                    {
                        short sca = rty_cnt; //カウンタ
                        // The task collection is fetched again for every name. Only the collection
                        // held at the end is released in the finally block.
                        tc = taskFolder.GetTasks(0);
                        foreach (IRegisteredTask task in tc)
                        {
                            //実行中であれば止める
                            szteskname = task.Name;
                            if (szteskname == tname)
                            {
                                bool enabled = task.Enabled;
                                logger.Info(szteskname + "[" + enabled.ToString() + "] : 停止します");
                                // Stops any running instance before the task is disabled.
                                task.Stop(0); //引数は仕様変更したので任意の値で
                                logger.Info(szteskname + "[" + enabled.ToString() + "] : 停止しました");

                                //Disableにする
                                logger.Info(szteskname + "[" + enabled.ToString() + "] : Disableにします");
                                task.Enabled = false;
                                // Polls up to rty_cnt times, 50 ms apart. With a count of 5, the
                                // wait lasts at most about 250 ms before the task is recorded as
                                // NG.
                                while (sca > 0)
                                {
                                    System.Threading.Thread.Sleep(rty_int);
                                    sca--;
                                    enabled = task.Enabled;
                                    if (enabled == false)
                                    {
                                        logger.Info(szteskname + "[" + enabled.ToString() + "] : Disableにしました");
                                        break;
                                    }
                                    else
                                    {
                                        logger.Info(szteskname + " : リトライします");
                                    }
                                    // Reached after the last poll still found the task enabled:
                                    // sca has just dropped to 0, so the failure is recorded and
                                    // the while condition ends the loop.
                                    if (sca <= 0)
                                    {
                                        logger.Info(szteskname + "[" + enabled.ToString() + "] : Disable失敗しました");
                                        emsg = emsg + szteskname + "[NG]";
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (tc != null)
                    {
                        Marshal.ReleaseComObject(tc);
                    }
                }
                if (emsg == string.Empty)
                {
                    blret = true;
                }
            }
            catch (System.Exception e)
            {
                // Any COM or scheduler exception leaves blret false and appends its message after
                // the entries already gathered.
                emsg = emsg + @"--- " + e.Message;
            }
            return blret;
        }

        //タスクで起動するプログラム終了
        private bool taskScheduleProgramStop()
        {
            // Kills every process whose name is listed in settings, repeating until a pass finds
            // none. Returns true if the processes are gone, false if they outlive the passes.
            bool blret = false;
            //リトライ回数
            short rty_cnt = 5;
            //リトライインターバル(ミリ秒)
            short rty_int = 1000;

            try
            {
                string rtyval = Properties.Settings.Default.TASK_SCH_CHECK_NUM;
                rty_cnt = System.Convert.ToInt16(rtyval);
                logger.Info("プログラム強制停止リトライ回数 [ " + rtyval + " ] ");
            }
            catch (System.Exception)
            {
                logger.Info("プログラム強制停止リトライ回数読出し失敗(5固定になります)");
            }
            //強制停止対象のタスクスケジューラ名
            string szProcessName = "ASFCheckFv";
            try
            {
                szProcessName = Properties.Settings.Default.TASK_SCH_STOP_PROGRAM;
                logger.Info("強制停止する実行プログラム ---> " + szProcessName);
            }
            catch (System.Exception)
            {
                logger.Info("強制停止する実行プログラム(固定) ---> " + szProcessName);
            }
            string[] pnames = szProcessName.Split(',');

            //回数のセット
            rty_cnt++;
            while (rty_cnt > 0)
            {
                blret = false;
                short sendcount = 0;
                foreach (string pname in pnames)
                {
                    // Names are process names without ".exe". sendcount counts names that still
                    // had processes, not the processes themselves. Kill does not wait for the
                    // exit, so the next pass rechecks after the sleep. A process that has already
                    // exited or refuses the kill is logged and rechecked on the next pass too.
                    Process[] ps = Process.GetProcessesByName(pname);
                    if (ps.Length == 0)
                    {
                        continue;
                    }
                    foreach (Process p in ps)
                    {
                        logger.Info("強制停止します ---> " + pname + "[" + p.Id.ToString() + "]");
                        try
                        {
                            p.Kill();
                        }
                        catch (System.Exception e)
                        {
                            logger.Info("強制停止できませんでした ---> " + pname + "[" + p.Id.ToString() + "]: " + e.Message);
                        }
                    }
                    sendcount++;
                }
                // True is returned only from a pass that found no process for any listed name, so
                // one found on the final pass leaves the result false.
                if (sendcount == 0)
                {
                    blret = true;
                    break;
                }

                rty_cnt--;
                System.Threading.Thread.Sleep(rty_int);
            }

            return blret;
        }

        //サービスとPrecessを止める
        private bool asf900Stop()
        {
            // The steps run in a fixed order: disable scheduler tasks, kill their programs, stop
            // the listed services, then PostgreSQL. The results of the first three are not
            // checked, so false comes only from an exception that escapes a step.
            bool blret = false;
            try
            {
                //タスクスケジューラチェック
                string msg;
                // The failure text in msg is not used further. Failures show up only in the log.
                taskScheduleCheck(out msg);

                //タスクスケジューラ内で実行中のプログラムの停止
                taskScheduleProgramStop();

                //サービスを停止する
                asf900ServiceStopWait();

                //postgreSQLを停止する
                postgreSQLStopWait();

                blret = true;
            }
            catch (System.Exception e)
            {
                logger.Info(e.Message);
            }
            return blret;
        }

        //シャットダウン処理
        private void asf900Shutdown()
        {
            // Stop results are not checked, so the shutdown is issued even if some stops failed.
            asf900Stop();

            logger.Info("シャットダウン開始します");
            tbkdisp.Text = "Shutdown starting...";
            // Unsubscribing first keeps the shutdown started here from running
            // SystemEvents_SessionEnding, which would repeat the whole stop sequence and arm the
            // fallback timer.
            SystemEvents.SessionEnding -= SystemEvents_SessionEnding;

            short cnt = retryCountGet();
            // Issues the shutdown command retryCountGet() times, one second apart, in case an
            // earlier request did not take effect.
            for (short rci = cnt; rci>0; rci--)
            {
                shutdownFunc("s");
                System.Threading.Thread.Sleep(1000);
                logger.Info("リトライ開始します[" + rci.ToString() + "]");
            }

        }

        //リスタート処理
        private void asf900Restart()
        {
            // Same sequence as asf900Shutdown but with mode "r". The handler is detached before
            // restarting for the same reason.
            asf900Stop();

            logger.Info("リスタート開始します");
            tbkdisp.Text = "Restart starting...";
            SystemEvents.SessionEnding -= SystemEvents_SessionEnding;

            short cnt = retryCountGet();
            for (short rci = cnt; rci > 0; rci--)
            {
                shutdownFunc("r");
                System.Threading.Thread.Sleep(1000);
                logger.Info("リトライ開始します[" + rci.ToString() + "]");
            }
        }

        //リトライカウンタの読み出し
        private short retryCountGet()
        {
            // Falls back to 3 when the setting is missing or is not a whole number within the
            // Int16 range. The settings default is "5".
            short cnt = 3;
            try
            {
                string rtyval = Properties.Settings.Default.TASK_SCH_CHECK_NUM;
                cnt = System.Convert.ToInt16(rtyval);
            }
            catch (System.Exception)
            {
                //3固定
            }
            return cnt;
        }

        //シャットダウン
        private void shutdownFunc(string mode)
        {
            //シャットダウン
            ProcessStartInfo shutdowninfo = new ProcessStartInfo();
            // Process.Start does not wait for shutdown.exe. Each call only schedules the shutdown
            // or restart one second later.
            shutdowninfo.FileName = "shutdown.exe"; //シャットダウン実行ファイル
            if (mode == "s")
            {
                shutdowninfo.Arguments = "-s -t 1";  //シャットダウン引数(1秒後にシャットダウン)
            }
            else if (mode == "r")
            {
                shutdowninfo.Arguments = "-r -t 1";  //リスタート引数(1秒後にリスタート)
            }
            else
            {
                // Any mode other than "s" or "r" starts no process at all.
                return;
            }

            shutdowninfo.CreateNoWindow = true;
            Process.Start(shutdowninfo);
        }

        //UACで実行する処理
        public static bool ExtUacProcessStartWait(string fname)
        {
            bool bl = false;
            try
            {
                // The RunAs verb asks Windows for elevation through the shell. If starting fails,
                // for example because the prompt is declined, the exception is logged and false is
                // returned.
                Process proc = new Process
                {
                    StartInfo =
                    {
                        FileName = fname,
                        Verb = "RunAs"
                    }
                };
                proc.Start();
                // Blocks the caller until the started program exits. True means the program ran,
                // not that it succeeded.
                proc.WaitForExit();
                proc.Close();
                bl = true;
            }
            catch (System.Exception e)
            {
                logger.Info("ExtUacProcessStartWait: " + e.Message);
            }
            return bl;
        }

        //アプリ自身で実行する処理
        private bool ExtProcessStartWait(string fname)
        {
            bool bl = false;
            try
            {
                // Blocks until the program exits. An exception while starting, including a null
                // return from Process.Start, is logged and gives false.
                Process.Start(fname).WaitForExit();
                bl = true;
            }
            catch (System.Exception e)
            {
                logger.Info("ExtProcessStartWait: " + e.Message);
            }
            return bl;
        }

        //ボタンの非表示
        private void btnHidden()
        {
            btnShutdown.Visibility = Visibility.Hidden;
            btnRestart.Visibility = Visibility.Hidden;
        }

        //ボタンの表示
        private void btnVisible()
        {
            btnShutdown.Visibility = Visibility.Visible;
            btnRestart.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Any result other than No proceeds, and with Yes/No buttons that means Yes. The stop and
        /// shutdown then run on the UI thread.
        /// </summary>
        private void btnShutdown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                logger.Info("Shutdownボタンクリック");

                MessageBoxResult result = System.Windows.MessageBox.Show(shutdownMessage, "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.No)
                {
                    logger.Info("Shutdown Cancelled.");
                    return;
                }

                asf900Shutdown();
            }
            catch (System.Exception ek)
            {
                // Exceptions from the prompt or the shutdown sequence are only logged, and the
                // window stays open.
                logger.Info("Shutdownボタン: " + ek.Message);
            }
        }

        private void btnRestart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                logger.Info("Restartボタンクリック");

                // Same flow as the Shutdown button, but it ends with a restart request instead of
                // a shutdown.
                MessageBoxResult result = System.Windows.MessageBox.Show(restartMessage, "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.No)
                {
                    logger.Info("Restart Cancelled.");
                    return;
                }

                asf900Restart();

            }
            catch (System.Exception ek)
            {
                logger.Info("Restartボタン: " + ek.Message);
            }

        }
    }
}
