namespace ASF950IOManager.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して、自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ASF950IOManager.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての resource lookup 操作の
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   [ERRLOG_EXCEPTION]{0}] 例外エラーが発生しました。=&gt;&lt;{1}&gt; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string ERRLOG_EXCEPTION {
            get {
                return ResourceManager.GetString("ERRLOG_EXCEPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_ALMLISTEN_001]{0}] AlmListenスレッド開始 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_ALMLISTEN_001 {
            get {
                return ResourceManager.GetString("LOG_ALMLISTEN_001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_ALMLISTEN_002]{0}] AlmListenスレッド終了 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_ALMLISTEN_002 {
            get {
                return ResourceManager.GetString("LOG_ALMLISTEN_002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_ALMLISTEN_003]{0}] AlmListenスレッド キュー追加,Count={1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_ALMLISTEN_003 {
            get {
                return ResourceManager.GetString("LOG_ALMLISTEN_003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_ALMLISTEN_004]{0}] AlmListenスレッド キュー読み込み,ContCode={1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_ALMLISTEN_004 {
            get {
                return ResourceManager.GetString("LOG_ALMLISTEN_004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_ALMLISTEN_005]{0}] AlmListenスレッド アラーム受信=&gt; ADDR_MODE:{1},RDCARD_NO:{2},FACE_ALM:{3} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_ALMLISTEN_005 {
            get {
                return ResourceManager.GetString("LOG_ALMLISTEN_005", resourceCulture);
            }
        }
        
        public static string LOG_DBACC_001 {
            get {
                return ResourceManager.GetString("LOG_DBACC_001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_001]{0}] MainProcスタート ={1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_001 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_002]{0}] MainProcスレッド開始 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_002 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_003]{0}] MainProcスレッド終了 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_003 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_004]{0}] MainProcスレッド キュー追加,Count={1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_004 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_005]{0}] MainProcスレッド キュー読み込み,ContCode={1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_005 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_006]{0}] MainProcスレッド 顔認証アラーム-&gt;ADDR:{1},Card:{2},Code:{3} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_006 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_007]{0}] MainProcスレッド DO書込み,idx={1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_007 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_008]{0}] MainProcスレッド sts={1},data={2} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_008 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_009]{0}] MainProcスレッド DO書込み実行,idx={1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_009 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_010]{0}] MainProcスレッド DOデバイスIxDoor1-&gt;sts={1},data={2} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_010 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_011]{0}] MainProcスレッド DOデバイスIxDoor2-&gt;sts={1},data={2} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_011 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_012]{0}] MainProcスレッド DOデバイスIxDoor3-&gt;sts={1},data={2} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_012 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_013]{0}] MainProcスレッド DOデバイスIxDoor4-&gt;sts={1},data={2} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_013 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_014]{0}] MainProcスレッド DOデバイスIxLamp-&gt;sts={1},data={2} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_014 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_015]{0}] MainProcスレッド DO書込み完了,idx={1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_015 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_016]{0}] MainProcスレッド ログ出力 LEVEL:{1},SYBOL:{2},MSG:{3} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_016 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_016", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_017]{0}] MainProcスレッド DB登録要求を受けました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_017 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_018]{0}] MainProcスレッド Modbus受信応答データ受信 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_018 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_018", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_019]{0}] MainProcスレッド Modbus接続切断=&gt;接続再要求 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_019 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_019", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MAINPROC_020]{0}] MainProcスレッド 存在しない制御コード の検索？  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MAINPROC_020 {
            get {
                return ResourceManager.GetString("LOG_MAINPROC_020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_001]{0}] ModbusCスレッド清掃開始 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_001 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_002]{0}] ModbusCスレッド清掃終了 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_002 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_003]{0}] ModbusCスレッド未応答送信Req再送,reqId={1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_003 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_004]{0}] ModbusCスレッド未応答送信Req応答なし! に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_004 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_005]{0}] ModbusCスレッド Modbus接続データリセット! に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_005 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_006]{0}] ModbusCスレッド 存在しないMBTCPポート! 指定ポートNo:{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_006 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_007]{0}] ModbusCスレッド キャッシュからMBTCP再接続! 指定ポートNo:{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_007 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_008]{0}] ModbusCスレッド MBTCP再接続試行(待機あり) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_008 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_009]{0}] ModbusCスレッド 送信-&gt;ModbusTcp接続確認 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_009 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_010]{0}] ModbusCスレッド ModbusTcpアクティベート確認 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_010 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_011]{0}] ModbusCスレッド ModbusTcp再接続！ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_011 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_012]{0}] ModbusCスレッド ModbusTcp再接続失敗！ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_012 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_013]{0}] ModbusCスレッド ModbusTcp再接続試行 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_013 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_014]{0}] ModbusCスレッド ModbusTcp応答確認失敗 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_014 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_MODBUSC_015]{0}] ModbusCスレッド Modbus応答 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_MODBUSC_015 {
            get {
                return ResourceManager.GetString("LOG_MODBUSC_015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_SERVICEMAIN_001]{0}] ASF950IOManagerスタート に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_SERVICEMAIN_001 {
            get {
                return ResourceManager.GetString("LOG_SERVICEMAIN_001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_SERVICEMAIN_002]{0}] ASF950IOManagerストップ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_SERVICEMAIN_002 {
            get {
                return ResourceManager.GetString("LOG_SERVICEMAIN_002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_SERVICEMAIN_003]{0}] ASF950IOManager_Exception_OnStart!! に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_SERVICEMAIN_003 {
            get {
                return ResourceManager.GetString("LOG_SERVICEMAIN_003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [LOG_SERVICEMAIN_004]{0}] ASF950IOManager_Exception_OnStop!! に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string LOG_SERVICEMAIN_004 {
            get {
                return ResourceManager.GetString("LOG_SERVICEMAIN_004", resourceCulture);
            }
        }
        
        public static string LOG_SETTINGS_001 {
            get {
                return ResourceManager.GetString("LOG_SETTINGS_001", resourceCulture);
            }
        }
    }
}
