/*
 * Runs a WPF setup wizard that checks the machine, installs a server software stack backed by
 * PostgreSQL, and then configures it. The constructor repairs a broken user config file, builds
 * the shared static tables, and reads the local network address, locale and GPU. It then runs
 * blocking prechecks: an existing install, leftover folders, and a defragmentation tool with its
 * EULA. If any check fails, the process exits. Button handlers move the user from the password
 * page to server selection, install, settings and licence pages. On the install page a
 * BackgroundWorker runs the package and database steps, then the server, scheduler and shutdown
 * registry steps. Those steps share static fields and the bProgInstallResult flag, and reach the
 * UI only through ReportProgress and Dispatcher-marshalled text writes.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Management;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Globalization;
using ASF900Startup.Utilities;
using ASF900Startup.Utilities.CommonUnit;
using ASF900Startup.Utilities.DataTableUnit;
using ASF900Startup.Utilities.KMSUnit;
using ASF900Startup.Utilities.SystemUnit;
using ASF900Startup.Utilities.FileUnit;
using System.Threading;
using System.ServiceProcess;
using ASF900Startup.SubWindows;
using System.Windows.Threading;

/* ASF950 V3 制御用  */
namespace ASF900Startup
{
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class MainWindow : Window
	{
		public static bool DBG_PAGEDSP = true;

		/// <summary>
		/// Public static so the whole wizard reads one mode. When true, the constructor makes the
		/// broker address equal the local address. It also enables the master-only database and
		/// password steps and the master scheduler task names, and it is passed into every server
		/// configuration call.
		/// </summary>
		public static bool bMasterMode = true;              // マスターモード（ローカル端末にBRK/FMのインストールを行う/FMのみのインストール/スレーブモード(FM=オペMGRのみ）) → Local(Master) or Remote(Slave) 対応
		public static bool bInstallStart = false;			// インストール中か → Local(Master)/Remote(Slave) 共通
		public static string strMPRID = string.Empty;		// MPRID
		/// <summary>
		/// The constructor overwrites this pair in getLocalServerInfo from the current culture, so
		/// it always holds the two locale strings with the primary language first; the pair is
		/// passed to installTableSet.
		/// </summary>
		public static string strLang = "en-us";				// Localeｽﾄﾘﾝｸﾞ
		public static string strLang2 = "ja-jp";			// Localeｽﾄﾘﾝｸﾞ
		/// <summary>
		/// In master mode the constructor copies the local address into these broker fields. This
		/// file sets them nowhere else, and they are passed as they are to serverFunctionGet,
		/// serverFunctionSet and serverConfigurationSet.
		/// </summary>
		public static string strBrokerIpAddress = string.Empty;			// ASF950 BRK ipaddress
		public static string strBrokerMacAddress = string.Empty;		// ASF950 BRK MACaddress
		/// <summary>
		/// Filled from the local network adapter by getLocalServerInfo. It is also used as the
		/// address PostgreSQL is told to accept and as the host the licences are loaded from.
		/// </summary>
		public static string strFaceMatchIpAddress = string.Empty;		// ASF950 FM ipaddress
		public static string strFaceMatchMacAddress = string.Empty;		// ASF950 FM MACaddress
		public static string strMacSearchStartIpAddres = string.Empty;	// ARP検索用開始IPAddress
		public static string strMacSearchEndIpAddres = string.Empty;	// ARP検索用締めIPAddress
		/// <summary>
		/// Created empty in MainDataTableInit, filled by installTableSet when the install starts,
		/// then read one row at a time by index in programInstallStart through installTableGet.
		/// </summary>
		public static DataTable installTable;
		public static DataTable brkServerInfoTable; 		//　ASF直進用サーバ情報テーブル(BRK)
		public static DataTable fmServerInfoTable; 			// ASF直進用サーバ情報テーブル(FM)
		public static DataTable cameraInfoTable;
		public static DataTable licTable;					// ASFライセンス情報テーブル
		public static DataTable licInfoTable;				// ASFライセンス情報テーブル
		public static int iGuidMode = -1;					// インストールガイドの表示状態（-1:未選択、0:初期選択、1:任意パス指定）
		/// <summary>
		/// These three strings are a hand-off buffer. doingInformationWrite sets them on the worker
		/// thread, and the parameterless overload reads them on the UI thread; the synchronous
		/// Dispatcher.Invoke keeps the next write from replacing them before they are shown.
		/// </summary>
		public static string strAutoInstallMain = string.Empty;		// プログラムインストール画面描画情報
		public static string strAutoInstallSub = string.Empty;		// プログラムインストール画面描画情報
		public static string strAutoInstallMessage = string.Empty;	// プログラムインストール画面描画情報
		/// <summary>
		/// While false, programInstallStart does not install the row whose display title is
		/// PostgreSQL and logs it as Skipped. The initial value is false.
		/// </summary>
		public static bool bPostgresInstall = false;		// postgresql のﾌﾞﾗﾝｸﾄﾞ識別(false=ﾌﾞﾗﾝｸﾄﾞ)
		/// <summary>
		/// Passed by reference to serverFunctionGet when leaving the server page, which can change
		/// it. While true, asf950Relocate leaves the batch configuration files untouched, and the
		/// value is also passed to serverFunctionSet.
		/// </summary>
		public static bool bUnregistMode = true;			// 登録モード
		public static DataTable macTable;					// MACﾘｽﾄＰＧから取得したMACﾘｽﾄ
		public static DataTable camListTable;				// ｶﾒﾗﾘｽﾄPGから取得したｶﾒﾗﾘｽﾄ
		/// <summary>
		/// posCode is read from the password page. After the database is built it is registered
		/// with a9ek.regpq under "p", and p1, p2 and p3 are registered under "b", "m" and "o". p1
		/// is registered only in master mode.
		/// </summary>
		public static string posCode = string.Empty;					// パスワードモード
		public static string p1 = string.Empty;					// パスワードモード
		public static string p2 = string.Empty;					// パスワードモード
		public static string p3 = string.Empty;					// パスワードモード
		/// <summary>
		/// Created and filled in the constructor before InitializeComponent, so GPU data exists
		/// before any page is built.
		/// </summary>
		public static Utilities.SystemUnit.GpuInfo gpuInfo;			// local machine GPU info

		/// <summary>
		/// Used in parallel with PROG_RENAME_TABLE_DST: entry i is renamed from SRC[i] to DST[i],
		/// in order. The first pair moves the current batchConfig.xml aside to the _V2 name, which
		/// frees that name for the second pair to give the _V1 file. Reordering the pairs would
		/// point the second rename at a name still in use.
		/// </summary>
		private static string[] PROG_RENAME_TABLE_SRC = {
			@"C:\ASF900\batch\conf\ext01\batchConfig.xml",
			@"C:\ASF900\batch\conf\ext01\batchConfig_V1.xml"
		};
		private static string[] PROG_RENAME_TABLE_DST = {
			@"C:\ASF900\batch\conf\ext01\batchConfig_V2.xml",
			@"C:\ASF900\batch\conf\ext01\batchConfig.xml"
		};
		/// <summary>
		/// The progress bar runs from 0 to this value. doingBarPlus scales its step count into this
		/// range, and the final report sets the bar to exactly this value.
		/// </summary>
		private const int MAX_PROGRESS_BARCNT = 10000;		// バーの最大値
		/// <summary>
		/// Used twice: as the first progress value the worker reports (10 of 10000), and as the
		/// retry count given to DeleteWait by CheckConfiguration, which allows up to 10 one-second
		/// retries.
		/// </summary>
		private const int STT_PROGRESS_BARCNT = 10;		// バーの開始値
		/// <summary>
		/// Count of completed install steps, reset to 0 in AutoInstallStart and advanced by
		/// doingBarPlus.
		/// </summary>
		private int doingBar;										// バーの進行表示
		/// <summary>
		/// Step count that maps to a full bar. AutoInstallStart sets it to 30 for both modes before
		/// the worker starts.
		/// </summary>
		private int doneLimitBar;									// マスター側の処理項目数
		/// <summary>
		/// Sizes wmsg and bWarning and bounds the constructor's check loop. Cases 0 and 1 of that
		/// loop's switch are the two checks run, so raising it adds only default no-op passes
		/// unless new cases are added.
		/// </summary>
		private static short checkNumMax = 2;				// チェック回数
		/// <summary>
		/// Reset to true when the worker starts. Any failed step sets it to false.
		/// WorkerInstall_doing reads it to decide whether the configuration, scheduler and shutdown
		/// steps run, and WorkerInstall_end reads it to decide whether the Next button appears.
		/// </summary>
		private bool bProgInstallResult = true;			// プログラムインストール結果
		/// <summary>
		/// A new worker is created for each install start. The install step methods call
		/// ReportProgress on this field, so they only work while this worker is running.
		/// </summary>
		private BackgroundWorker WorkerInstall = null;		// バックグラウンド実行インスタンス
		private string[] wmsg = new string[checkNumMax];	// 警告
		private bool[] bWarning = new bool[checkNumMax];	// 警告
		/// <summary>
		/// Holds the thread started by serverCheck and is cleared again once the wait dialog
		/// closes.
		/// </summary>
		private Thread thread = null;
		/// <summary>
		/// The modal wait dialog opened by waitDispOn and closed from the checking thread through
		/// waitDispOffByThread.
		/// </summary>
		ProcessMessageWindow MessageProc = null;        // メッセージウインドウ用

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MainWindow()
		{
			// ****************************************************************************************************
			// ****************************************************************************************************
			// configuraionファイルチェック
			// ****************************************************************************************************
			// ****************************************************************************************************
			CheckConfiguration();
			// Runs before getLocalServerInfo, so it stores the startup values of the address
			// fields (empty strings) together with the current mode.
			Utilities.CommonUnit.Utility.Instance.easyServerInfoSave(strBrokerIpAddress, strBrokerMacAddress, strFaceMatchIpAddress, strFaceMatchMacAddress, bMasterMode);
			// The shared tables must exist before any page or the install steps touch them.
			MainDataTableInit();

			LogWrite.logWrite(LogNo.Info, "*****************************************************************************************");
			LogWrite.logWrite(LogNo.Info, "[Main] ASF950 V3 Install Program start.");
			LogWrite.logWrite(LogNo.Info, "*****************************************************************************************");

			// Fills the local IP and MAC fields and picks the language pair; the broker copy below
			// depends on these values.
			getLocalServerInfo();

			if (bMasterMode) {
				strBrokerIpAddress = strFaceMatchIpAddress;
				strBrokerMacAddress = strFaceMatchMacAddress;
			}
			LogWrite.logWrite(LogNo.Info, "[Main] ASF950 server IPA: " + strFaceMatchIpAddress);
			LogWrite.logWrite(LogNo.Info, "[Main] ASF950 server MAC: " + strFaceMatchMacAddress);

			// ****************************************************************************************************
			// ****************************************************************************************************
			// GPUボード情報格納
			// ****************************************************************************************************
			// ****************************************************************************************************
			gpuInfo = new Utilities.SystemUnit.GpuInfo();
			// Reads the GPU data before InitializeComponent, so the pages that are created have it
			// available.
			gpuInfo.SetGpuInfo();

			// Builds the XAML controls. The check dialogs below are separate windows, but
			// StartPageView needs these controls.
			InitializeComponent();

			// ****************************************************************************************************
			// ****************************************************************************************************
			// インストール前に環境チェックを行う。
			// ****************************************************************************************************
			// ****************************************************************************************************
			bool bError = false;
			// Runs every check even after an earlier one fails. Each failure shows its own topmost
			// modal CheckWindow, so the user can see two dialogs before the process exits.
			for(short i = 0; i < checkNumMax; i++) {
				this.wmsg[i] = "";
				this.bWarning[i] = true;
				switch(i) {
					case 0:
						// ASF900のアンインストールを行っていないと起動させない処理
						string asfmsg = "";
						// Check 0 has two stages: first refuse if the registered service exists,
						// and only when it does not, rename leftover folders.
						bWarning[i] = CheckAsf950Uninstalled(ref asfmsg);
						if(!bWarning[i]) {
							bError = true;
							wmsg[i] = asfmsg;
							LogWrite.logWrite(LogNo.Info, "[Main] ASF950 is already installed.");
							CheckWindow chkWin = new CheckWindow(wmsg[i]);
							chkWin.Topmost = true;
							chkWin.ShowDialog();
						} else {
							// Reached only when no matching service was found. A folder that
							// cannot be renamed is also fatal.
							bWarning[i] = Asf950UninstalledRemain(ref asfmsg);
							if (!bWarning[i]) {
								bError = true;
								wmsg[i] = asfmsg;
								LogWrite.logWrite(LogNo.Info, "[Main] Folder cannot be renamed.");
								CheckWindow chkWin = new CheckWindow(wmsg[i]);
								chkWin.Topmost = true;
								chkWin.ShowDialog();
							}
						}
						break;
					case 1:
						// Defragがインストールされていないと動作できないため、警告を表示して終了（起動させない）
						string dfgmsg = "";
						// Check 1 requires the defragmentation tool to be present and its EULA to
						// be accepted.
						bWarning[i] = CheckDefragInstalled(ref dfgmsg);
						if(!bWarning[i]) {
							bError = true;
							wmsg[i] = dfgmsg;
							LogWrite.logWrite(LogNo.Info, "[Main] DefragTool is not installed.");
							CheckWindow chkWin = new CheckWindow(wmsg[i]);
							chkWin.Topmost = true;
							chkWin.ShowDialog();
						}
						break;
					default:
						break;
				}
			}
			// Exits with code 0 after all dialogs are closed, so the main window is never shown
			// when any check failed.
			if(bError) {

				System.Environment.Exit(0);
			}

			// The wizard always begins on the password page with every step marker grey.
			StartPageView();

			LogWrite.logWrite(LogNo.Info, "[Main] ASF950 GPU board page is displayed.");
		}

		// CheckConfiguration
		public static bool CheckConfiguration() {
			try {
				LogWrite.logWrite(LogNo.Info, "*****************************************************************************************");
				LogWrite.logWrite(LogNo.Info, "[Main] ASF950 V3 Install Program start precheck(config file)");
				LogWrite.logWrite(LogNo.Info, "*****************************************************************************************");
				// The returned Configuration object is discarded; only the parse and its possible
				// exception matter.
				ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
				LogWrite.logWrite(LogNo.Info, "[Main] ASF950 V3 Install Program start precheck(config file) [OK]");
				return false;
			}
			catch (ConfigurationErrorsException configErrorsEx) {
				// Filename identifies the config file that failed to parse, which is the file
				// deleted below.
				string configFileToDelete = configErrorsEx.Filename;
				if(string.IsNullOrEmpty(configFileToDelete)) {
					LogWrite.logWrite(LogNo.Info, "[Main] ASF950 V3 Install Program start precheck(config file) [NO FILE]");
					return false;
				}
				LogWrite.logWrite(LogNo.Info, "[Main] ASF950 V3 Install Program start precheck(config file) [DELETE FILE]");
				//ディスクの容量が足りなかったときのエラーを想定し削除をウォッチする
				return DeleteWait(configFileToDelete, STT_PROGRESS_BARCNT);
			}
		}
		/// <summary>
		/// Returns false at once for an empty name or a file that is not there. Each attempt
		/// deletes the file, and if it still exists, waits for a Deleted event on it. An
		/// IOException such as a locked file ends the attempt, sleeps one second and tries again.
		/// After retry failed attempts it returns false; e.g. retry 10 sleeps about 10 seconds in
		/// total.
		/// </summary>
		private static bool DeleteWait(string filename, int retry)
		{
			if (String.IsNullOrEmpty(filename) || !File.Exists(filename))
			{
				return false;
			}
			int cnt = 0;
			while (cnt < retry)
			{
				try
				{
					if (File.Exists(filename))
						File.Delete(filename);

					// The watcher is limited to the file's own folder and name. WaitForChanged
					// without a timeout blocks until a Deleted event arrives.
					using (var wt = new FileSystemWatcher(System.IO.Path.GetDirectoryName(filename), System.IO.Path.GetFileName(filename)))
					{
						// Waits only when the file is still present; without this check, a delete
						// that had already finished would leave the wait blocking for an event
						// that never comes.
						if (File.Exists(filename)) //二重チェック
							wt.WaitForChanged(WatcherChangeTypes.Deleted);
					}
					return true;
				}
				catch (IOException)
				{
				}
				Thread.Sleep(1000);
				cnt++;
			}
			return false;
		}
		// ASF900のアンインストールを行っていないと起動させない処理
		private bool CheckAsf950Uninstalled(ref string warnmsg)
		{
			//Windowsサービスにエントリーする名前
			string chkservicename = Properties.Settings.Default.INSTALL_CHECK_SERVICE;
			// Returns true only when no installed Windows service has the configured name. Any
			// exception while listing services or reading the version returns false and leaves
			// warnmsg as the caller's empty string, so the check dialog opens with no text.
			try {
				//サービスの一覧を取得する
				ServiceController[] services = ServiceController.GetServices();
				foreach (ServiceController sc in services)
				{
					// Exact, case-sensitive comparison with the configured service name.
					if (sc.ServiceName == chkservicename)
					{
						//ASF900がインストールされていた場合はエラーを返す（バージョンのインストール情報を表示する）
						string path = Properties.Settings.Default.INSTALL_VERSION_FILE;
						string vnostr = "";

						StreamReader sr = null;
						try
						{
							sr = new StreamReader(path, Encoding.UTF8);

							// Only the first line is used; Peek returns -1 on an empty file, so
							// vnostr stays empty and no version line is added. The line needs a
							// second space-separated field with at least two dot parts; e.g.
							// "Version 3.1.0" gives "3.1". A shorter line throws inside this
							// block, and the outer catch returns false with no message.
							while (sr.Peek() > 0)
							{
								string line = sr.ReadLine();
								string[] fields = line.Split(new char[] { ' ' });
								string[] versionParts = fields[1].Split(new char[] { '.' });
								vnostr = versionParts[0] + "." + versionParts[1];
								break;
							}
						}
						catch (IOException ioe)
						{
							Console.WriteLine(ioe.Message);
						}
						if (sr != null)
						{
							sr.Close();
						}

						warnmsg = Properties.Resources.dmsg00001;
						// The version line appears only when it could be parsed; the other warning
						// lines are always added.
						if(vnostr != "") {
							warnmsg += Environment.NewLine + Properties.Resources.dmsg00002 +  vnostr;
						}
						warnmsg += Environment.NewLine + Properties.Resources.dmsg00003;
						warnmsg += Environment.NewLine + Properties.Resources.dmsg00004;
						warnmsg += Environment.NewLine + Properties.Resources.dmsg00005;
						// An existing service always blocks the install, whether or not the
						// version could be read.
						return false;
					}
				}
				return true;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}
		/// <summary>
		/// Stops the programs ProcessControl manages, then renames each folder named in the
		/// comma-separated setting that exists, by adding one shared suffix. For example, C:\data
		/// becomes C:\data_ followed by the 14-digit yyyyMMddHHmmss time. Folders that do not exist
		/// are skipped. The first rename failure returns false with a warning, and folders renamed
		/// before it keep their new names.
		/// </summary>
		public bool Asf950UninstalledRemain(ref string warnmsg) {
			bool bRet = true;
			warnmsg = "";

			// 念のため全プロセスをkillする。
			ProcessControl.Instance.AllProgramStop();

			string[] folders = Properties.Settings.Default.ASF900_RENAME_FOLDER.Split(new char[] { ',' });
			// One timestamp is taken for the whole run, so every folder renamed together gets the
			// same suffix.
			string time = DateTime.Now.ToString("yyyyMMddHHmmss");
			foreach (string folder in folders) {
				if (FileUtility.Instance.DirectoryCheck(folder)) {
					string newName = folder + "_" + time;
					if(!FileUtility.Instance.DirectoryRename(folder, newName)) {
						warnmsg = Properties.Resources.dmsg00019 + System.Environment.NewLine + System.Environment.NewLine + "    " + Properties.Resources.dmsg00020;
						return false;
					}
				}
			}
			return bRet;
		}
		/// <summary>
		/// Defragがインストールされていない場合はエラーを返す
		/// </summary>
		private bool CheckDefragInstalled(ref string warnmsg)
		{
			//1. Defragがインストールされているか確認する
			//2. インストールされていなかった場合は、ダウンロードの要領を表示する。
			//3. Defragがインストールされている場合。EULA同意がされているかチェックし、同意がない場合はEULA同意を促す
			bool bRet = true;
			// The tool path comes from settings. Its parent folder is shown in the message that
			// tells the user where to put the tool.
			string path = Properties.Settings.Default.DEFRAG_PROGRAM_PATH;
			try {
				bRet = System.IO.File.Exists(path);
				string dirname = System.IO.Directory.GetParent(path).ToString();

				// When the tool is missing, the message lists the steps for getting it and names
				// the folder it must be placed in.
				if (!bRet)
				{
					warnmsg = Properties.Resources.dmsg00011;
					warnmsg += Environment.NewLine + Properties.Resources.dmsg00012;
					warnmsg += Environment.NewLine + Properties.Resources.dmsg00013;
					warnmsg += Environment.NewLine + Properties.Resources.dmsg00014 + dirname + Properties.Resources.dmsg00016;
					warnmsg += Environment.NewLine + Properties.Resources.dmsg00015;
				}
				if(bRet) {
					//EULA同意がされているかチェックし、同意がない場合はEULA同意を促す
					ProcessControl.Instance.ExtUacProcessStartWait(path);                // uac付きのプロセス起動処理
					string contigKeyPath = @"Software\Sysinternals\Contig";
					string valueName = "EulaAccepted";
					try {
						// OpenSubKey returns null when the key is missing and GetValue returns
						// null when the value is missing. The resulting exceptions, like an
						// InvalidCastException for a non-integer value, land in the catch, so only
						// an integer value of exactly 1 passes.
						Microsoft.Win32.RegistryKey contigKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(contigKeyPath);
						Object value = contigKey.GetValue(valueName);
						if ((int)value != 1)
						{
							//対象のレジストリが確認できなかった場合、
							warnmsg = Properties.Resources.dmsg00017;
							warnmsg += Environment.NewLine + Properties.Resources.dmsg00018;
							bRet = false;
						}
					}
					catch (Exception)
					{
						warnmsg = Properties.Resources.dmsg00017;
						warnmsg += Environment.NewLine + Properties.Resources.dmsg00018;
						bRet = false;
					}
				}
				// True only when the tool file exists and its EULA flag reads 1.
				return bRet;
			}
			catch (System.IO.IOException ex) {
				warnmsg = ex.Message;
				return false;
			}
		}
		// MainWindowで共通に使用するテーブルを初期化
		private void MainDataTableInit() {
			// インストール情報テーブルを作る
			installTable = new DataTable();
			// Each table is created here and handed to its helper singleton, which sets it up.
			// Both server-info tables then also receive serverInfoTableAdd.
			Utilities.SystemUnit.InstallStart.Instance.installTableRegist(installTable);

			// ASF直進用サーバ情報テーブル(BRK)を作る
			brkServerInfoTable = new DataTable();
			ServerInfoTable.Instance.serverInfoTableRegist(brkServerInfoTable);
			ServerInfoTable.Instance.serverInfoTableAdd(brkServerInfoTable);
			// ASF直進用サーバ情報テーブル(FM)を作る
			fmServerInfoTable = new DataTable();
			ServerInfoTable.Instance.serverInfoTableRegist(fmServerInfoTable);
			ServerInfoTable.Instance.serverInfoTableAdd(fmServerInfoTable);

			// ASFライセンステーブルを作る
			licTable = new DataTable();
			LicInfoTable.Instance.licTableRegist(licTable);

			// ASFライセンス情報テーブルを作る
			licInfoTable = new DataTable();
			LicInfoTable.Instance.licInfoTableRegist(licInfoTable);
		}
		// ローカル端末IPaddress,MACaddress取得
		private void getLocalServerInfo()
		{
			// If reading the network information fails, the local address fields keep their
			// earlier values, which are empty at startup.
			if (LicenseKeyManage.Instance.getNetworkInfoByPc())
			{
				strFaceMatchIpAddress = LicenseKeyManage.Instance.IPaddressInfo;
				strFaceMatchMacAddress = LicenseKeyManage.Instance.MACaddressInfo;
			}
			CultureInfo ci = Thread.CurrentThread.CurrentCulture;
			// Only the exact culture name ja-JP puts Japanese first. Every other culture gets
			// English first and Japanese second.
			if (ci.Name == "ja-JP")
			{
				strLang = "ja-jp";
				strLang2 = "en-us";
			}
			else
			{
				strLang = "en-us";
				strLang2 = "ja-jp";
			}
		}
		//========================================================================================================================
		// 自動インストールスレッド開始
		private void AutoInstallStart()
		{
			string emsg = string.Empty;
			// installTableSet fills installTable for the current mode and languages. On failure
			// the error is written to the log box and no worker starts, so the Next button that
			// InstallPageView hid stays hidden.
			if (Utilities.SystemUnit.InstallStart.Instance.installTableSet(installTable, bMasterMode, strLang, strLang2, ref emsg)) {
			}
			else
			{
				doingInformationWriteMain(Properties.Resources.stpMsg02005, string.Empty, emsg);
				return;
			}
			// 進捗状態ﾊﾞｰの進行初期化
			ucMiddlewarePage.progressBarInstall.Minimum = 0;
			ucMiddlewarePage.progressBarInstall.Maximum = MAX_PROGRESS_BARCNT;
			ucMiddlewarePage.progressBarInstall.Value = 0;

			doingBar = 0;
			// 30 steps make a full bar, so each doingBarPlus call moves it by about 333 of the
			// 10000 units.
			doneLimitBar = 30;			// MasterのとSlave共通の最大値

			// workerスレッド作成
			WorkerInstall = new BackgroundWorker();
			// Handlers must be attached before RunWorkerAsync. Because the worker is created on
			// the UI thread, ProgressChanged and RunWorkerCompleted are raised back on that
			// thread.
			WorkerInstall.DoWork += new DoWorkEventHandler(WorkerInstall_doing);				// バックグラウンド処理設定
			WorkerInstall.ProgressChanged += new ProgressChangedEventHandler(WorkerInstall_changed);	// 進捗報告処理設定
			WorkerInstall.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerInstall_end);	// 終了処理設定

			// 進捗報告を許可
			WorkerInstall.WorkerReportsProgress = true;
			// バックグラウンド実行新規起動
			WorkerInstall.RunWorkerAsync();
			return;
		}
		// プログラムインストール処理（作業スレッド）
		private void WorkerInstall_doing(object sender, DoWorkEventArgs e)
		{
			// Runs on a worker thread. All UI updates go through ReportProgress or
			// doingInformationWrite.
			LogWrite.logWrite(LogNo.Info, "[Main] Program install start.");

			// 進捗状態ﾊﾞｰの進行初期化
			WorkerInstall.ReportProgress(STT_PROGRESS_BARCNT);	// 100/MAXを設定するのと見た目は大きく変わらないため、一律10をセットする
			// Cleared at the start of every run, so a failure from an earlier run does not carry
			// over.
			bProgInstallResult = true;
			// プログラムインストール開始
			programInstallStart();
			// サーバ機能情報設定処理（ローカルサーバの機能情報（BRK、FM、EBスレ、吃水線監視、ASF審査結果配信）を設定）
			serverFunctionSet();
			// エリアリスト情報設定処理
			areaInfoSet();
			// プログラムインストールｰが終了
			if (bProgInstallResult)
			{
				// serverFunctionSet and areaInfoSet above run whatever the result. The
				// configuration file, task scheduler and shutdown registry steps below run only
				// when every earlier step succeeded.
				LogWrite.logWrite(LogNo.Info, "[Main] Program install end.");
				// サーバ構成定義情報ファイル設定処理
				serverConfigurationSet();
				// タスクスケジューラ登録確認（設定完了後に確認が必要なためここに配置）
				schedullerCheckStart();
				// OSシャットダウン監視設定を行う
				LogWrite.logWrite(LogNo.Info, "[Main] ShutdownMonitor setting start.");
				shutdownWaitTimeSet();
				shutdownNonLogonDisable();
				LogWrite.logWrite(LogNo.Info, "[Main] ShutdownMonitor setting end.");
			}
			else
			{
				LogWrite.logWrite(LogNo.Info, "[Main] Program install failed.");
			}
			// The bar is always filled to the maximum at the end, whether the install worked or
			// not; the log box and the Next button show the result.
			WorkerInstall.ReportProgress(MAX_PROGRESS_BARCNT);	// 進捗状態ﾊﾞｰの進行初期化
		}
		// プログラムインストール開始
		private void programInstallStart()
		{
			/** PG-R-043 Installのインストール処理の生成 **/
			short i = 0;
			// Walks installTable by row index through installTableGet until it returns false. When
			// a row's main title equals the configured environment title, the whole PostgreSQL
			// setup runs once before that row's own install. Each row then installs from parentdir
			// and advances the bar by one step. Most failures only clear bProgInstallResult and
			// carry on. A relocation failure or connection timeout returns at once, and a
			// password-change or database error breaks out of the loop.
			string mainTitle = string.Empty;
			string subTitle = string.Empty;
			string dispMsg = string.Empty;
			string instPath = string.Empty;
			string uninstPath = string.Empty;
			string dispTitle = string.Empty;
			string startedMsg = string.Empty;
			string redoImpMsg = string.Empty;
			string emsg = string.Empty;
			// Makes sure the database setup runs only once, even if several rows share the
			// environment title.
			bool bPgsqlInstalled = false;	// postgres が２度起動してしまう件の対応

			//今現在のディレクトリを変更する前にディレクトリパスを取得しておく
			string parentdir = FileUtility.Instance.ParentDirectoryGet();

			while (Utilities.SystemUnit.InstallStart.Instance.installTableGet(installTable, i, ref mainTitle, ref uninstPath, ref instPath, ref dispTitle, ref subTitle, ref dispMsg, ref startedMsg, ref emsg)) {
				if (mainTitle == Properties.Settings.Default.INSTALL_ENVIRONMENT && !bPgsqlInstalled) {    // batchデフォルト設定, postgresを先に起動させておく
					/** PG-R-034 ASF環境ファイルの編集/置換機能の生成 **/
					LogWrite.logWrite(LogNo.Info, "[programInstallStart] program(batchConfig.xml) relocate.");
					// The batch configuration files are relocated before PostgreSQL is touched. A
					// failure here returns and skips every remaining row.
					if(asf950Relocate(ref emsg)) {	// batchConfig.xml のリネーム/置換
					} else {
						bProgInstallResult = false;
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] program(batchConfig.xml) relocate. [NG] ... " + emsg);
						doingInformationWrite("ASF950 Server Software", "Relocation", emsg);
						return;
					}
					LogWrite.logWrite(LogNo.Info, "[programInstallStart] program(batchConfig.xml) relocate. [OK]");

					LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql.conf replace.");
					// The two copy steps build their source paths as "../" plus a setting, which
					// resolves against the process's current directory at this point.
					postgreProcConfFileCopy();
					postgreProcLibraryCopy();
					LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql.conf replace. [OK]");

					/* ローカルIPアドレスを取得してPostgreSQLより接続できるように追記*/
					/** PG-R-066 POSTGRESQLの設定値編集の生成 **/
					LogWrite.logWrite(LogNo.Info, "[programInstallStart] phbp.conf permit IP[" + strFaceMatchIpAddress + "]");
					// Appends the local address to PostgreSQL's configuration so connections from
					// that address are accepted.
					postgreConfigurationSet(strFaceMatchIpAddress);

					/** PG-R-069 POSTGRESQLの再起動機能の生成 **/
					LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql restart.");
					// The restart comes after the file copies and the appended permit, so the
					// server starts with the new configuration.
					postgreRestart();
					LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql restarted. [OK]");

					/* postgres構築設定 */
					LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql DB Structuring start");
					bool bExec = false;
					string dbMainTitle = Properties.Resources.stpMsg02030;
					string dbSubTitle = Properties.Resources.stpMsg02031;
					string tmpEmsg = "";
					// Database scripts are located relative to the application's base directory,
					// not the current directory.
					ASF900Startup.Utilities.InitRdb rdb = new Utilities.InitRdb(System.AppDomain.CurrentDomain.BaseDirectory);

					// PostgreSQLへ接続できるまで待機する
					int try_count = 0;
					// Each attempt waits 5 seconds first, so even a server that is ready right
					// away costs one 5 second pause.
					while (!bExec)
					{
						Thread.Sleep(5000);
						try_count++;
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql Connecting....[" + try_count.ToString() + "]");
						bExec = rdb.CheckConnection(out tmpEmsg);
						// Attempts are 5 s apart. After the 13th (about 65 s) fails the database
						// setup gives up and the remaining install rows are skipped.
						if (!bExec && try_count > 12)
						{
							LogWrite.logWrite(LogNo.Error, "[programInstallStart] postgresql cannnot Connect !!!");
							bProgInstallResult = false;
							doingInformationWrite(dbMainTitle, dbSubTitle, emsg + "[" + tmpEmsg + "]");
							return;
						}
						// Cleared so that a failed attempt's message is not reported by a later
						// step.
						tmpEmsg = "";
					}
					LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql Connected.[" + try_count.ToString() + "]");

					// The BRK databases are built only in master mode; slave mode builds only MM
					// and OMM. In each create or initialize pair, a failure clears the result and
					// the next step still runs, and the bar advances only on success.
					if (bMasterMode)
					{
						/* MRE Start */
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql BRK DB/role making start.");
						bExec = rdb.CreateBRK(out tmpEmsg);
						if (!bExec)
						{
							LogWrite.logWrite(LogNo.Error, "[programInstallStart] postgresql BRK DB/role making failed. [NG] ... " + tmpEmsg);
							bProgInstallResult = false;
							doingInformationWrite(dbMainTitle, dbSubTitle, emsg + "[" + tmpEmsg + "]");
						}
						else
						{
							LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql BRK DB/role making end. [OK]");
							doingInformationWrite(dbMainTitle, dbSubTitle, Properties.Resources.stpMsg02032);
							WorkerInstall.ReportProgress(doingBarPlus());		// 進捗状態表示
						}

						LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql BRK Data table Initialize start.");
						bExec = rdb.initilizeBRK(out tmpEmsg);
						if (!bExec)
						{
							LogWrite.logWrite(LogNo.Error, "[programInstallStart] postgresql BRK Data table Initialize failed. [NG] ... " + tmpEmsg);
							bProgInstallResult = false;
							doingInformationWrite(dbMainTitle, dbSubTitle, emsg + "[" + tmpEmsg + "]");
						}
						else
						{
							LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql BRK Data table Initialize end. [OK]");
							doingInformationWrite(dbMainTitle, dbSubTitle, Properties.Resources.stpMsg02033);
							WorkerInstall.ReportProgress(doingBarPlus());		// 進捗状態表示
						}
						/* MRE End */
					}

					LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql MM DB/role making start.");
					bExec = rdb.CreateMM(out tmpEmsg);
					if (!bExec)
					{
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql MM DB/role making failed. [NG] ... " + tmpEmsg);
						bProgInstallResult = false;
						doingInformationWrite(dbMainTitle, dbSubTitle, emsg + "[" + tmpEmsg + "]");
					}
					else
					{
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql MM DB/role making end. [OK]");
						doingInformationWrite(dbMainTitle, dbSubTitle, Properties.Resources.stpMsg02041);
						WorkerInstall.ReportProgress(doingBarPlus());		// 進捗状態表示
					}

					LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql MM Data table Initialize start.");
					bExec = rdb.initilizeMM(out tmpEmsg);
					if (!bExec)
					{
						bProgInstallResult = false;
						doingInformationWrite(dbMainTitle, dbSubTitle, emsg + "[" + tmpEmsg + "]");
					}
					else
					{
						doingInformationWrite(dbMainTitle, dbSubTitle, Properties.Resources.stpMsg02042);
						WorkerInstall.ReportProgress(doingBarPlus());		// 進捗状態表示
					}

					LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql OMM DB/role making start.");
					bExec = rdb.CreateOMM(out tmpEmsg);
					if (!bExec)
					{
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql OMM DB/role making failed. [NG] ... " + tmpEmsg);
						bProgInstallResult = false;
						doingInformationWrite(dbMainTitle, dbSubTitle, emsg + "[" + tmpEmsg + "]");
					}
					else
					{
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql OMM DB/role making end. [OK]");
						doingInformationWrite(dbMainTitle, dbSubTitle, Properties.Resources.stpMsg02051);
						WorkerInstall.ReportProgress(doingBarPlus());		// 進捗状態表示
					}

					LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql OMM Data table Initialize start.");
					bExec = rdb.initilizeOMM(out tmpEmsg);
					if (!bExec)
					{
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql OMM Data table Initialize failed. [NG] ... " + tmpEmsg);
						bProgInstallResult = false;
						doingInformationWrite(dbMainTitle, dbSubTitle, emsg + "[" + tmpEmsg + "]");
					}
					else
					{
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql OMM Data table Initialize end. [OK]");
						doingInformationWrite(dbMainTitle, dbSubTitle, Properties.Resources.stpMsg02052);
						WorkerInstall.ReportProgress(doingBarPlus());		// 進捗状態表示
					}

					LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql password change start.");
					// A failed password change breaks the row loop entirely, so neither this row
					// nor any later row is installed.
					bExec = rdb.ChangePswd(out tmpEmsg);
					if (!bExec)
					{
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql password change failed. [NG] ... " + tmpEmsg);
						bProgInstallResult = false;
						doingInformationWrite(dbMainTitle, dbSubTitle, emsg + "[" + tmpEmsg + "]");
						break;
					}
					else
					{
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] postgresql password change end. [OK]");	
						doingInformationWrite(dbMainTitle, dbSubTitle, Properties.Resources.stpMsg02061);
					}

					// Set before the error check, so this block cannot run again even when the
					// loop carries on.
					bPgsqlInstalled = true;     // SubPgsqlInst.psd1を処理した印を残す
					// Any earlier database step failure also ends the loop here.
					if (!bProgInstallResult)
					{
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] DB structuring error [NG]");
						break;
					}
					else
					{
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] DB structuring end [OK]");

						int bExecInt = -1;
						string strStep = string.Empty;
						// init must be called before the registrations. The calls form a chain
						// where 0 means success: "p" with posCode, "b" with p1 in master mode
						// only, "m" with p2, "o" with p3, then a generated key with "a". The first
						// nonzero result stops the chain and strStep names the step. In slave mode
						// bExecInt is still 0 from "p", so the chain goes on to "m".
						A9EKM_SME_XT01.A9EK a9ek = new A9EKM_SME_XT01.A9EK();
						a9ek.init();	// license取得に必須
						bExecInt = a9ek.regpq(posCode, "p", 2);	                // パスワード登録→p 登録
						if (bExecInt == 0)
						{
							if (bMasterMode)
							{
								bExecInt = a9ek.regpq(p1, "b", 2);                  // パスワード登録→b 登録
							}
							if (bExecInt == 0)
							{
								bExecInt = a9ek.regpq(p2, "m", 2);					    // パスワード登録→m 登録
								if (bExecInt == 0)
								{
									bExecInt = a9ek.regpq(p3, "o", 2);					// パスワード登録→o 登録
									if (bExecInt == 0)
									{
										string key = string.Empty;
										bExecInt = a9ek.mkck(2, ref key);	        // create lic key/ライセンスキーの生成
										if (bExecInt == 0)
										{
											bExecInt = a9ek.regck(key, "a", 2);
											if (bExecInt != 0)
											{
												strStep = @"step6";
											}
										}
										else
										{
											strStep = @"step5";
										}
									}
									else
									{
										strStep = @"step4";
									}
								}
								else
								{
									strStep += @"step3";
								}
							}
							else
							{
								strStep += @"step2";
							}
						}
						else
						{
							strStep += @"step1";
						}
						// Drops the reference once all registrations are done.
						a9ek = null;

						// A registration failure marks the install as failed but does not leave
						// the loop; this row's package install below still runs.
						if (bExecInt != 0)
						{
							LogWrite.logWrite(LogNo.Error, "[programInstallStart] Password set [NG] ... " + strStep);
							bProgInstallResult = false;
							doingInformationWrite(dbMainTitle, Properties.Resources.stpMsg02060, Properties.Resources.stpMsg02062);
						}
					}
				}
				// 部品インストールｰ画面に対して描画設定処理
				doingInformationWrite(dispTitle, subTitle, dispMsg);
				// The PostgreSQL row is only logged as Skipped unless bPostgresInstall is true.
				if (dispTitle == "PostgreSQL" && !bPostgresInstall) {
					doingInformationWrite(dispTitle, subTitle, "Skipped");
				} else {
					/** PG-R-037 ライブラリインストール機能の生成 **/
					LogWrite.logWrite(LogNo.Info, "[programInstallStart] " + uninstPath + " start.");

					//今現在のディレクトリを保持しておく
					string currdir = FileUtility.Instance.CurrentDirectoryGet();
					//インストールを行うファイルの配置されたディレクトリに移動しておく
					FileUtility.Instance.currentDirectorySet(parentdir);

					// The current directory is switched to parentdir around ProgramInstall so that
					// relative install paths in the row resolve from there, then restored for the
					// steps that follow.
					bool bInstalled = Utilities.SystemUnit.InstallStart.Instance.ProgramInstall(uninstPath, instPath, ref redoImpMsg);

					//ディレクトリを元に戻しておく
					FileUtility.Instance.currentDirectorySet(currdir);

					// A failed package clears the result but the loop goes on to the next row.
					if (!bInstalled)
					{
						LogWrite.logWrite(LogNo.Error, "[programInstallStart] " + uninstPath + " failed. [NG] ... " + redoImpMsg);
						bProgInstallResult = false;
						doingInformationWrite(dispTitle, subTitle, emsg + "[" + redoImpMsg + "]");
					}
					else
					{
						LogWrite.logWrite(LogNo.Info, "[programInstallStart] " + uninstPath + " end. [OK]");
						doingInformationWrite(dispTitle, subTitle, startedMsg);
					}
				}
				// Every row advances the bar by one step, even when skipped or failed.
				WorkerInstall.ReportProgress(doingBarPlus());				// 進捗状態表示
				i++;
			}
		}
		//**********************************************************************************************************
		// postgresql.conf の入れ替えメソッド作成
		//**********************************************************************************************************
		private void postgreProcConfFileCopy()
		{
			// The relative path resolves against the current directory, which programInstallStart
			// has restored before this call.
			string postgreConfFilePath = @"../" + Properties.Settings.Default.POSTGRESQL_CONF_PATH;

			Utilities.SystemUnit.InstallStart.Instance.postgreProcConfigFileCopy(postgreConfFilePath);
		}
		private void postgreProcLibraryCopy()
		{
			string postgreLibFullPath = @"../" + Properties.Settings.Default.POSTGRESQL_LIB_PATH;

			Utilities.SystemUnit.InstallStart.Instance.postgreProcLibraryCopy(postgreLibFullPath);
		}

		//**********************************************************************************************************
		// batchConfig.xml のリネーム
		//**********************************************************************************************************
		private bool asf950Relocate(ref string emsg) {
			// In unregistered mode it returns true without touching any file. Otherwise it renames
			// each pair in order and stops at the first failure with a fixed message, leaving
			// earlier renames in place. An exception gives its message and false.
			bool bRet = false;
			string src = "";
			string dst = "";

			if(bUnregistMode) {
				LogWrite.logWrite(LogNo.Info, "[programInstallStart] program(ffssLib/mddb) relocate. [skip] ... in Unregist Mode");
				bRet = true;
				return bRet;
			}

			try {
				// The loop length comes from the source array, so the destination array must have
				// at least as many entries.
				int len = PROG_RENAME_TABLE_SRC.Length;
				for (int i = 0; i < len; i++) {
					src = PROG_RENAME_TABLE_SRC[i];
					dst = PROG_RENAME_TABLE_DST[i];
					if (!FileUtility.Instance.FileRename(src, dst)) {
						emsg = "batchConfig relocation failed.";
						return bRet;
					}
				}
				bRet = true;
			} catch (Exception exc) {
				emsg = exc.Message;
			}
			return bRet;
		}

		//**********************************************************************************************************
		/** PG-R-066 POSTGRESQLの設定値編集の生成 **/
		//**********************************************************************************************************
		private void postgreConfigurationSet(string faceIp)
		{
			// Postgreの設定変更ファイルを追記
			Utilities.SystemUnit.InstallStart.Instance.postgreConfigAppend(faceIp);
		}

		//**********************************************************************************************************
		/** PG-R-069 POSTGRESQLの再起動機能の生成 **/
		//**********************************************************************************************************
		private void postgreRestart()
		{
			// Postgre再起動処理
			Utilities.SystemUnit.InstallStart.Instance.postgreRestart();
		}

		//**********************************************************************************************************
		/** PG-R-047 サーバ機能情報設定処理の生成 **/
		//**********************************************************************************************************
		private void serverFunctionSet()
		{
			// The shared fields are copied to locals and logged before the call. This step runs
			// even after a failed package install; a failure here clears the result, which then
			// skips the final configuration steps.
			bool bRet = false;
			string bIP = strBrokerIpAddress;
			string fIP = strFaceMatchIpAddress;
			bool bMaster = bMasterMode;
			bool bUnregist = bUnregistMode;
			string emsg = string.Empty;

			string hdr = "[serverFunctionSet] ";
			string dmsg = "Master[" + bMaster.ToString() + "] Unregist[" + bUnregist.ToString() + "] bIP[" + bIP + "] fIP[" + fIP + "]";

			LogWrite.logWrite(LogNo.Info, hdr + dmsg);
			string dispMsg1 = Properties.Resources.stpMsg02070;
			string dispMsg2 = Properties.Resources.stpMsg02071;
			string dispMsg3 = Properties.Resources.stpMsg02072;
			// doingInformationWrite appends rather than replaces, so the log box shows a start
			// line and then a separate result line.
			doingInformationWrite(dispMsg1, dispMsg2, dispMsg3);

			// Uses both addresses, the mode and the registration flag that serverFunctionGet may
			// have updated on the server page.
			bRet = Utilities.SystemUnit.ServerConfiguration.Instance.serverFunctionSet(bIP, fIP, bMaster, bUnregist, ref emsg);
			if (!bRet)
			{
				LogWrite.logWrite(LogNo.Error, hdr + "Failed ... " + emsg);
				bProgInstallResult = false;
				doingInformationWrite(dispMsg1, dispMsg2, emsg);
			}
			else
			{
				LogWrite.logWrite(LogNo.Info, hdr + "Completed [OK]");
				dispMsg3 = Properties.Resources.stpMsg02073;
				doingInformationWrite(dispMsg1, dispMsg2, dispMsg3);
			}
			// One progress step either way.
			WorkerInstall.ReportProgress(doingBarPlus());   // 進捗状態表示
			return;
		}
		//**********************************************************************************************************
		/** PG-R-048 エリアリスト情報設定処理の生成 **/
		//**********************************************************************************************************
		private void areaInfoSet()
		{
		}
		//**********************************************************************************************************
		/** PG-R-046 サーバ構成定義情報ファイル設定処理の生成 **/
		//**********************************************************************************************************
		private void serverConfigurationSet()
		{
			// Runs only after a fully successful install. It passes both address pairs, so the
			// broker values matter even in master mode, where they equal the local ones.
			bool bRet = false;
			string bIP = strBrokerIpAddress;
			string bMac = strBrokerMacAddress;
			string fIP = strFaceMatchIpAddress;
			string fMac = strFaceMatchMacAddress;
			bool bMaster = bMasterMode;
			string emsg = string.Empty;

			LogWrite.logWrite(LogNo.Info, "[serverConfigurationSet] start");
			string dispMsg1 = Properties.Resources.stpMsg02075;
			string dispMsg2 = Properties.Resources.stpMsg02071;
			string dispMsg3 = Properties.Resources.stpMsg02072;
			doingInformationWrite(dispMsg1, dispMsg2, dispMsg3);

			// サーバ構成定義情報ファイル設定処理
			bRet = Utilities.SystemUnit.ServerConfiguration.Instance.serverConfigurationSet(bIP, bMac, fIP, fMac, bMaster, ref emsg);
			if (!bRet)
			{
				bProgInstallResult = false;
				LogWrite.logWrite(LogNo.Info, "[serverConfigurationSet] failed [NG] ... " + emsg);
				doingInformationWrite(dispMsg1, dispMsg2, emsg);
			}
			else
			{
				LogWrite.logWrite(LogNo.Info, "[serverConfigurationSet] end [OK]");
				dispMsg3 = Properties.Resources.stpMsg02073;
				doingInformationWrite(dispMsg1, dispMsg2, dispMsg3);
			}

			WorkerInstall.ReportProgress(doingBarPlus());   // 進捗状態表示
		}

		//**********************************************************************************************************
		// サーバOSのシャットダウンの完了を待つ（動作が終了していないプロセスを終了できる設定）
		//**********************************************************************************************************
		private void shutdownWaitTimeSet()
		{
			// Sets the WaitToKillServiceTimeout value under the machine's Control key from the
			// KILL_WAIT_TIME setting. The registrySet overload used is the one matching that
			// setting's type.
			bool bRet = false;
			string emsg = string.Empty;

			string systemGrp = Properties.Resources.stpMsg02080;
			string dispMsg1 = Properties.Resources.stpMsg02071;
			string dispMsg2 = Properties.Resources.stpMsg02072;
			doingInformationWrite(systemGrp, dispMsg1, dispMsg2);

			// サーバOSのシャットダウンの完了を待つ（動作が終了していないプロセスを終了できる設定）
			bRet = registrySet(@"SYSTEM\CurrentControlSet\Control", @"WaitToKillServiceTimeout", Properties.Settings.Default.KILL_WAIT_TIME, ref emsg);
			if (!bRet) {
				bProgInstallResult = false;
				doingInformationWrite(systemGrp, dispMsg1, emsg);
			} else {
				dispMsg2 = Properties.Resources.stpMsg02073;
				doingInformationWrite(systemGrp, dispMsg1, dispMsg2);
			}
			WorkerInstall.ReportProgress(doingBarPlus());   // 進捗状態表示
		}
		//**********************************************************************************************************
		// ログオン画面でのシャットダウンを無効とする設定
		//**********************************************************************************************************
		private void shutdownNonLogonDisable()
		{
			// Writes the integer 0 to shutdownwithoutlogon under the machine policy key, which
			// turns off shutdown from the logon screen.
			bool bRet = false;
			string emsg = string.Empty;

			string systemGrp = Properties.Resources.stpMsg02081;
			string dispMsg1 = Properties.Resources.stpMsg02071;
			string dispMsg2 = Properties.Resources.stpMsg02072;
			doingInformationWrite(systemGrp, dispMsg1, dispMsg2);

			// ログオン画面でのシャットダウンを無効とする設定
			bRet = registrySet(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", @"shutdownwithoutlogon", 0, ref emsg);     //DWORD[0]
			if (!bRet) {
				bProgInstallResult = false;
				doingInformationWrite(systemGrp, dispMsg1, emsg);
			} else {
				dispMsg2 = Properties.Resources.stpMsg02073;
				doingInformationWrite(systemGrp, dispMsg1, dispMsg2);
			}
			WorkerInstall.ReportProgress(doingBarPlus());   // 進捗状態表示
		}
		//**********************************************************************************************************
		// ローカルコンピュータのレジストリキーの作成,フォルダ値の設定
		//**********************************************************************************************************
		private bool registrySet(string regKey, string valueName, string regData, ref string emsg)	// 文字列をレジストリに設定する
		{
			// CreateSubKey opens the key, or creates it if missing, with write access under
			// HKEY_LOCAL_MACHINE. Without administrator rights this throws, and the message is
			// returned with false. The finally block closes the key on both paths.
			bool bRet = false;
			Microsoft.Win32.RegistryKey subKey = null;
			try
			{
				subKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(regKey);
				subKey.SetValue(valueName, regData);
				bRet = true;
			}
			catch (Exception exc)
			{
				emsg = exc.Message;
				bRet = false;
			}
			finally
			{
				if (subKey != null)
				{
					subKey.Close();
				}
			}
			return bRet;
		}
		/// <summary>
		/// The int overload makes SetValue store a DWORD value.
		/// </summary>
		private bool registrySet(string regKey, string valueName, int regData, ref string emsg)	// 数値をレジストリに設定する
		{
			bool bRet = false;
			Microsoft.Win32.RegistryKey subKey = null;
			try {
				subKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(regKey);
				subKey.SetValue(valueName, regData);
				bRet = true;
			} catch (Exception exc) {
				emsg = exc.Message;
				bRet = false;
			}
			finally {
				if (subKey != null) {
					subKey.Close();
				}
			}
			return bRet;
		}
		//**********************************************************************************************************
		// 進捗状態ﾊﾞｰの進行
		//**********************************************************************************************************
		private int doingBarPlus()
		{
			// Multiplying before dividing keeps small steps from rounding down to 0. With
			// doneLimitBar 30, the first call gives 1*10000/30 = 333 and the 29th gives 9666.
			// Every later call is clamped to 29, so the bar waits at 9666 until the final report
			// of 10000.
			doingBar++;
			if (doingBar >= doneLimitBar)
			{
				doingBar = doneLimitBar - 1;
			}
			int barPos = doingBar * MAX_PROGRESS_BARCNT / doneLimitBar;
			return barPos;
		}
		//**********************************************************************************************************
		/** PG-R-060 schedullerのregist/enable状態を確認 **/
		//**********************************************************************************************************
		private void schedullerCheckStart()
		{
			// Convert.ToInt16 throws if the setting is not a number in the short range. Problems
			// from both checks are only logged and never change bProgInstallResult.
			string emsg = string.Empty;
			short retry = Convert.ToInt16(Properties.Settings.Default.TASK_SCH_CHECK_NUM);

			LogWrite.logWrite(LogNo.Info, "[schedullerCheckStart]  Scheduller Check start.");

			string[] registNames = Properties.Settings.Default.TASK_SCH_MASTER_REGIST_NAME.Split(',');
			// Master mode keeps the master task names; any other mode switches to the slave names.
			if (bMasterMode) {
			} else {
				registNames = Properties.Settings.Default.TASK_SCH_SLAVE_REGIST_NAME.Split(','); // Local Slave name
			}
			LogWrite.logWrite(LogNo.Info, "[schedullerCheckStart]  Scheduller Regist Check start.");
			TaskSchedulerControl.TaskRegistCheck(registNames, retry, ref emsg);
			if (emsg == string.Empty) LogWrite.logWrite(LogNo.Info, "[schedullerCheckStart]  Scheduller Regist Check end.");
			else LogWrite.logWrite(LogNo.Info, "[schedullerCheckStart]  Scheduller Regist Check end.... emsg[" + emsg + "]");

			string enableTs = Properties.Settings.Default.TASK_SCH_ENABLE_NAME;
			// The enable check is skipped when the setting is empty. Otherwise the same enable
			// list is used in both modes.
			if (enableTs != "")
			{
				string[] enableReg = Properties.Settings.Default.TASK_SCH_ENABLE_NAME.Split(',');  // Local Master Enable name
				emsg = string.Empty;
				LogWrite.logWrite(LogNo.Info, "[schedullerCheckStart]  Scheduller Enable Check start.");
				TaskSchedulerControl.TaskEnable(enableReg, retry, ref emsg);
				if (emsg == string.Empty) LogWrite.logWrite(LogNo.Info, "[schedullerCheckStart]  Scheduller Enable Check end.");
				else LogWrite.logWrite(LogNo.Info, "[schedullerCheckStart]  Scheduller Enable Check end.... emsg[" + emsg + "]");
			}

			LogWrite.logWrite(LogNo.Info, "[schedullerCheckStart]  Scheduller Check end.");
		}

		//*********************************************************
		// インストール時にバックグラウンドﾞで情報を更新するメソッド
		//=========================================================
		// インストール時の各GRPの表示情報テキストボック書き換え処理
		//*********************************************************
		private void WorkerInstall_changed(object sender, ProgressChangedEventArgs e)
		{
			// 進捗状態の設定
			ucMiddlewarePage.progressBarInstall.Value = e.ProgressPercentage;
			return;
		}
		//*********************************************************
		// バックグラウンド終了
		//*********************************************************
		private void WorkerInstall_end(object sender, RunWorkerCompletedEventArgs e)
		{
			// 正常終了
			if (bProgInstallResult && e.Error == null)
			{
				// Runs on the UI thread after WorkerInstall_doing returns, so bProgInstallResult
				// is final here. Only a fully successful install shows the Next button; on failure,
				// including an exception that ended the worker (e.Error), the wizard cannot go on.
				doingInformationWrite(Properties.Resources.stpMsg02010, string.Empty, Properties.Resources.stpMsg02011);
				// 完了で[次へ]ﾎﾞﾀﾝ表示
				Dispatcher.Invoke(new messageDelegate(nextButtonEnable));
			}
			else	// 強制終了
			{
				// The completion title is written with no Next button, so the wizard cannot go
				// further after a failure.
				doingInformationWrite(Properties.Resources.stpMsg02020, string.Empty, string.Empty);
				// 完了で[次へ]ﾎﾞﾀﾝ待機
				Dispatcher.Invoke(new messageDelegate(nextButtonDisable));
			}
		}
		// [次へ]ボタン切替えメソッド
		private void nextButtonEnable()
		{
			// Visibility and IsEnabled are both set, because InstallPageView hid and disabled the
			// button.
			ucMiddlewarePage.btnNext.Visibility = Visibility.Visible;
			ucMiddlewarePage.btnNext.IsEnabled = true;
			return;
		}
		// [次へ]ボタン切替えメソッド
		private void nextButtonDisable()
		{
			ucMiddlewarePage.btnNext.Visibility = Visibility.Hidden;
			ucMiddlewarePage.btnNext.IsEnabled = false;
		}
		//*****************************************************************
		// 開始前の初期メッセージ表示ﾒｿｯﾄ
		//*****************************************************************
		private void doingInformationWriteMain(string mainTitle, string subTitle, string msg)
		{
			// Calls the display method directly, with no Dispatcher, so it is only valid on the UI
			// thread; AutoInstallStart calls it from there.
			strAutoInstallMain = mainTitle;
			strAutoInstallSub = subTitle;
			strAutoInstallMessage = msg;
			doingInformationWrite();
		}
		//*****************************************************************
		// 各バックグラウンド開始メッセージ
		//*****************************************************************
		private void doingInformationWrite(string mainTitle, string subTitle, string msg)
		{
			// Dispatcher.Invoke is synchronous, so the worker waits until the line is appended
			// before it can overwrite the shared buffer with the next message.
			strAutoInstallMain = mainTitle;
			strAutoInstallSub = subTitle;
			strAutoInstallMessage = msg;
			Dispatcher.Invoke(new messageDelegate(doingInformationWrite));
		}
		//*****************************************************************
		// インストール時の表示情報テキストボック書き換え処理
		//*****************************************************************
		private void doingInformationWrite()
		{
			// An empty main title clears the box. Otherwise one line is appended, e.g. main "DB",
			// sub "Setup", message "OK" gives "[DB]: Setup --- OK", and the box scrolls to show
			// it.
			if (strAutoInstallMain == string.Empty)
			{
				ucMiddlewarePage.tbkDescription.Text = string.Empty;
			}
			else
			{
				ucMiddlewarePage.tbkDescription.Text += "[" + strAutoInstallMain + "]: " + strAutoInstallSub +" --- " + strAutoInstallMessage + Environment.NewLine;
				ucMiddlewarePage.tbkDescription.ScrollToEnd();
			}
		}

		//*****************************************
		// サーバチェック処理
		//*****************************************
		private bool serverCheck()
		{
			// With no adapter selected it returns false without showing any message.
			bool blRetResult = false;
			if (ucStartPage.ucServerIpSelect.cbxServerSel.SelectedIndex == -1) {
				return blRetResult;
			}

			string adapterIpAddress = ucStartPage.ucServerIpSelect.cbxServerSel.SelectedValue.ToString();
			string serverIpAddress = ucStartPage.ucServerIpEnter.txtBrokerIpa.Text;
			string emsg = string.Empty;
			bool bMasterModeForRemote = bMasterMode;

			// The array carries arguments in and results out. The check thread writes the message
			// into slot 3 and the result into slot 4.
			object[] args = new object[] { adapterIpAddress, serverIpAddress, bMasterModeForRemote, emsg, blRetResult };
			thread = new Thread(new ParameterizedThreadStart(serverCheckExe));
			// The thread starts first, then waitDispOn opens a modal dialog. ShowDialog runs a
			// nested message loop on this UI thread until the check thread closes the dialog, so
			// the results below are read only after the check has finished.
			thread.Start(args);
			waitDispOn(Properties.Resources.msg00036);		// 問い合わせ中

			emsg = (string)args[3];
			blRetResult = (bool)args[4];
			thread = null;

			if (!blRetResult)
			{
				MessageBox.Show(emsg, Properties.Resources.dmsg0030, MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
			return blRetResult;
		}
		/// <summary>
		/// Runs on the separate check thread and writes both results into the shared array before
		/// closing the dialog, so they are in place when ShowDialog returns.
		/// </summary>
		private void serverCheckExe(object args) {
			object[] argsInfo = (object[])args;
			string adapterIpAddress = (string)argsInfo[0];
			string serverIpAddress = (string)argsInfo[1];
			bool bMasterModeForRemote = (bool)argsInfo[2];
			string emsg = (string)argsInfo[3];
			bool blRetResult = false;
			if(ServerInformation.Instance.serverInformationCheck(adapterIpAddress, serverIpAddress, bMasterModeForRemote, ref emsg)) {
				blRetResult = true;
			}
			argsInfo[3] = emsg;
			argsInfo[4] = blRetResult;
			this.waitDispOffByThread();
		}
		//*****************************************
		// [ローカル]ページシーケンス
		//*****************************************
		//########################################################################################################
		// 起動初期表示
		//########################################################################################################
		private void StartPageView()
		{
			// The start state shows the main frame and the password page with all step markers
			// grey; the other pages stay hidden until the buttons move on.
			ucMainPage.Visibility = Visibility.Visible;
			step0DoingDisp();

			ucPasswordPage.Visibility = Visibility.Visible;
			ucStartPage.Visibility = Visibility.Hidden;
			ucMiddlewarePage.Visibility = Visibility.Hidden;
			ucAsf900EasyLicensePage.Visibility = Visibility.Hidden;
		}
		//########################################################################################################
		// 設定情報・設定ボタン ページシーケンス用
		//########################################################################################################
		private void step0DoingDisp()
		{
			// Gives all five step borders the inactive colours and clears the description. The
			// stepN methods below set their own border to the highlight colours and every other
			// border to these inactive ones.
			ucMainPage.borderStep1.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep1.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep2.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep2.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep3.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep3.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep4.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep4.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep5.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep5.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));

			ucMainPage.tbkDescription.Text = string.Empty;
		}
		//########################################################################################################
		// 基本設定 ページシーケンス用
		//########################################################################################################
		private void step1DoingDisp()
		{
			// Highlights step 1 and shows its description text from resources.
			ucMainPage.borderStep1.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0x11, 0x00));
			ucMainPage.borderStep1.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0xBB, 0x00));
			ucMainPage.borderStep2.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep2.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep3.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep3.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep4.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep4.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep5.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep5.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));

			ucMainPage.tbkDescription.Text = Properties.Resources.stpMsg01000;	// コンピュータとネットワークの確認　→　構成及びネットワークの確認、OS環境の事前設定
		}
		//########################################################################################################
		// インストール ページシーケンス用
		//########################################################################################################
		private void step2DoingDisp()
		{
			// Highlights step 2, shown while the install runs.
			ucMainPage.borderStep2.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0x11, 0x00));
			ucMainPage.borderStep2.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0xBB, 0x00));
			ucMainPage.borderStep1.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep1.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep3.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep3.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep4.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep4.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep5.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep5.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));

			ucMainPage.tbkDescription.Text = Properties.Resources.stpMsg02000;	// インストール中
		}
		//########################################################################################################
		// ライセンス ページシーケンス用
		//########################################################################################################
		private void step3DoingDisp()
		{
			// Highlights step 3, shown on the licence page.
			ucMainPage.borderStep3.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0x11, 0x00));
			ucMainPage.borderStep3.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0xBB, 0x00));
			ucMainPage.borderStep1.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep1.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep2.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep2.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep4.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep4.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep5.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep5.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));

			ucMainPage.tbkDescription.Text = Properties.Resources.stpMsg03000;	// ライセンス設定　→　ソフトウェアライセンスキー（正式版/試用版共通）と動作モードを入力して[ライセンス設定]/登録
		}
		//########################################################################################################
		// カメラ登録 ページシーケンス用
		//########################################################################################################
		private void step4DoingDisp()
		{
			// Highlights step 4 and clears the description; called when entering the settings
			// page.
			ucMainPage.borderStep4.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0x11, 0x00));
			ucMainPage.borderStep4.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0xBB, 0x00));
			ucMainPage.borderStep1.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep1.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep2.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep2.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep3.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep3.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep5.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep5.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));

			ucMainPage.tbkDescription.Text = string.Empty;
		}
		//########################################################################################################
		// システム設定 ページシーケンス用
		//########################################################################################################
		private void step5DoingDisp()
		{
			ucMainPage.borderStep5.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0x11, 0x00));
			ucMainPage.borderStep5.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0xBB, 0x00));
			ucMainPage.borderStep1.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep1.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep2.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep2.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep3.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep3.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));
			ucMainPage.borderStep4.BorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xFD, 0xF6, 0xF6));
			ucMainPage.borderStep4.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x80, 0x80, 0x80));

			ucMainPage.tbkDescription.Text = string.Empty;
		}
		//########################################################################################################
		// 起動ページ
		//########################################################################################################
		private void ServerSelectPageView() {
			// The install log page stays visible under the server-select page with its Next button
			// hidden and disabled, so messages from a later install are shown in it.
			ucPasswordPage.Visibility = Visibility.Hidden;
			ucStartPage.Visibility = Visibility.Visible;
			ucMiddlewarePage.Visibility = Visibility.Visible;
			ucMiddlewarePage.btnNext.Visibility = Visibility.Hidden;
			ucMiddlewarePage.btnNext.IsEnabled = false;
			ucAsf900EasyLicensePage.Visibility = Visibility.Hidden;
			ucSettingPage.Visibility = Visibility.Hidden;
			ucAdSettingPage.Visibility = Visibility.Hidden;
		}
		//########################################################################################################
		// インストールページ
		//########################################################################################################
		private void InstallPageView() {
			// Hides server selection and keeps the Next button hidden until WorkerInstall_end
			// enables it.
			ucStartPage.Visibility = Visibility.Hidden;
			ucMiddlewarePage.Visibility = Visibility.Visible;
			ucMiddlewarePage.btnNext.Visibility = Visibility.Hidden;
			ucMiddlewarePage.btnNext.IsEnabled = false;
			ucAsf900EasyLicensePage.Visibility = Visibility.Hidden;
			ucSettingPage.Visibility = Visibility.Hidden;
			ucAdSettingPage.Visibility = Visibility.Hidden;
		}
		//########################################################################################################
		// 設定ページ起動
		//########################################################################################################
		private void ASF900SettingPageView() {
			// Shows only the settings page.
			ucStartPage.Visibility = Visibility.Hidden;
			ucMiddlewarePage.Visibility = Visibility.Hidden;
			ucAsf900EasyLicensePage.Visibility = Visibility.Hidden;
			ucSettingPage.Visibility = Visibility.Visible;
			ucAdSettingPage.Visibility = Visibility.Hidden;
		}
		//########################################################################################################
		// 詳細設定ページ起動
		//########################################################################################################
		private void ASF900AdSettingPageView()
		{
			ucStartPage.Visibility = Visibility.Hidden;
			ucMiddlewarePage.Visibility = Visibility.Hidden;
			ucAsf900EasyLicensePage.Visibility = Visibility.Hidden;
			ucSettingPage.Visibility = Visibility.Hidden;
			ucAdSettingPage.Visibility = Visibility.Visible;
		}
		//########################################################################################################
		// 正式ページ起動
		//########################################################################################################
		private void ASF900EasyLicensePageView()
		{
			// Shows the licence page and puts the keyboard focus in the first registration key
			// field.
			ucStartPage.Visibility = Visibility.Hidden;
			ucMiddlewarePage.Visibility = Visibility.Hidden;
			ucAsf900EasyLicensePage.Visibility = Visibility.Visible;
			ucAsf900EasyLicensePage.ucLicenseRegist.txtRegistrationKey1.Focus();
			ucSettingPage.Visibility = Visibility.Hidden;
			ucAdSettingPage.Visibility = Visibility.Hidden;
		}
		//*****************************************
		// ASF900TRIAL[DP有り]ページ ライセンス情報表示
		//*****************************************
		private void licInfoView()
		{
			// Sums the rows of licTable by ModelName: some models add camera licences (1 or 4
			// each), others add ID licences (1000 to 150000 each), and unknown names add nothing.
			// For example, two rows worth 4 cameras and one worth 1 give 9. A row that cannot be
			// read as a string stops the sum there, and the partial totals are still shown.
			int camLic = 0;
			int idLic = 0;
			// 情報取得
			try
			{
				foreach (System.Data.DataRow data in licTable.Rows)
				{
					string key = (string)data["ModelName"];
					switch (key)
					{
						case "WV-ASF900":
						case "WV-ASF900W":
							camLic += 4;
							break;
						case "WV-ASFE901":
						case "WV-ASFE901W":
							camLic += 1;
							break;
						case "WV-ASFE904":
						case "WV-ASFE904W":
							camLic += 4;
							break;
						case "WV-ASFE9000":
						case "WV-ASFE9000W":
							idLic += 1000;
							break;
						case "WV-ASFE9001":
						case "WV-ASFE9001W":
							idLic += 1000;
							break;
						case "WV-ASFE9005":
						case "WV-ASFE9005W":
							idLic += 5000;
							break;
						case "WV-ASFE9010":
						case "WV-ASFE9010W":
							idLic += 10000;
							break;
						case "WV-ASFE9150":
						case "WV-ASFE9150W":
							idLic += 150000;
							break;
						default:
							break;
					}
				}
			}
			catch (Exception exc)
			{
				System.Console.WriteLine(exc.Message);
			}

			// 情報表示
			ucAsf900EasyLicensePage.lblCamLicense.Visibility = Visibility.Visible;
			ucAsf900EasyLicensePage.tbkCamLicense.Text = camLic.ToString();
			// The ID licence label and value are hidden when the total is 0; the camera count is
			// always shown.
			if (idLic == 0)
			{
				ucAsf900EasyLicensePage.lblIdLicense.Visibility = Visibility.Hidden;
				ucAsf900EasyLicensePage.tbkIdLicense.Text = string.Empty;
			}
			else
			{
				ucAsf900EasyLicensePage.lblIdLicense.Visibility = Visibility.Visible;
				ucAsf900EasyLicensePage.tbkIdLicense.Text = idLic.ToString();
			}
		}
		//*****************************************
		// 動作中ダイアログ
		//*****************************************
		private void waitDispOn(string msg)
		{
			// ShowDialog blocks the calling UI thread until waitDispOff closes the window.
			MessageProc = new ProcessMessageWindow(msg, false, false);
			MessageProc.ShowDialog();
		}

		//*****************************************
		// 動作中ダイアログオフ
		//*****************************************
		private void waitDispOffByThread()
		{
			try
			{
				// The dialog belongs to the UI thread, so closing it from the check thread must go
				// through the Dispatcher. Errors are only written to the console.
				Dispatcher.Invoke(new messageDelegate(waitDispOff));
			}
			catch (Exception e)
			{
				System.Console.WriteLine("waitDispOffByThread: " + e.Message);
			}
		}
		private void waitDispOff()
		{
			try
			{
				// Errors when closing, including no dialog having been opened, are written to the
				// console and ignored.
				MessageProc.Close();
			}
			catch (Exception e)
			{
				System.Console.WriteLine("waitDispOff: " + e.Message);
			}
		}
		/// <summary>
		/// Signature shared by every method passed to Dispatcher.Invoke in this window.
		/// </summary>
		private delegate void messageDelegate();
		//*****************************************
		// 初期ページイベント
		//*****************************************
		private void ucBtnPasswordNext_click(object sender, RoutedEventArgs e) {
			// The code is read before the button text is checked. When the button shows the cancel
			// text, the process exits instead of moving on.
			posCode = this.ucPasswordPage.txtPosCode.Text;

    		if((string)ucPasswordPage.btnNext.Content == Properties.Resources.msg00027) {
    			// キャンセル:
    			System.Environment.Exit(0);
    		}
    		else {
				try {
					step1DoingDisp();
					ServerSelectPageView();
				} catch (Exception exc) {
					System.Console.WriteLine(exc.Message);
				}
			}
		}
		//*****************************************
		// 起動ページイベント
		//*****************************************
		private void ucBtnStep1Next_click(object sender, RoutedEventArgs e) {
			/***************************************************** 接続先がＮＧの場合はそれ以降の処理は行わない */
			if (!serverCheck()) {
				// Stops here when no adapter is selected or the server check fails; the check has
				// already shown its own message box.
				return;
			}

			//サーバ上のインストール状態を取得してから次へ移行する
			string emsg = "";
			// May update bUnregistMode by reference, which later decides whether the batch files
			// are relocated. A failure shows the error and stays on this page.
			if(Utilities.SystemUnit.ServerConfiguration.Instance.serverFunctionGet(strBrokerIpAddress, bMasterMode, ref bUnregistMode, ref emsg)) {
				// ok
			}
			else {
				System.Windows.MessageBox.Show(Properties.Resources.stpMsg01018 + Environment.NewLine + "[" + emsg + "]");
				return;
			}

			// A server function must also be selected before the install can start.
			if (ucStartPage.ucServerFuncSelect.cmbFunc.SelectedIndex == -1)
			{
				System.Windows.MessageBox.Show(Properties.Resources.stpMsg01019);
			}
			else
			{
				step2DoingDisp();
				InstallPageView();
				// The step marker and page change first, so the install page is visible before the
				// worker starts writing to it.
				AutoInstallStart();
			}
		}
		//*****************************************
		// インストールページイベント
		//*****************************************
		private void ucBtnInstallToNext_click(object sender, RoutedEventArgs e) {
			// Marks step 4 and opens the settings page, which loads its face data.
			step4DoingDisp();
			ASF900SettingPageView();
			ucSettingPage.SettingPageFaceData();
		}

		//*****************************************
		// 設定ページイベント
		//*****************************************
		private void ucBtnSettingToNext_click(object sender, RoutedEventArgs e) {
			// Hands straight to the detailed-settings handler, so Next on the settings page goes
			// directly to the licence page.
			ucBtnAdSettingToNext_click(sender, e);
		}
		//*****************************************
		// 詳細設定ページイベント
		//*****************************************
		private void ucBtnAdSettingToNext_click(object sender, RoutedEventArgs e)
		{
			string emsg = string.Empty;
			step3DoingDisp();
			ASF900EasyLicensePageView();
			// Loads licences from the database at the local address. licInfoView then totals
			// whatever licTable holds, even if loading failed.
			LicenseManagement.Instance.licenseLoadFromDB(strFaceMatchIpAddress, ref emsg);
			licInfoView();
		}
		public void windowsLogonSet() {
		}
	}

}
