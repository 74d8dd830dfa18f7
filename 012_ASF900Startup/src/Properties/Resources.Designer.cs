namespace ASF900Startup.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder というクラスを 
    // ResGen または Visual Studio のようなツールを使用して自動生成されました。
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
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを
        ///   返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ASF900Startup.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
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
        ///   {0}: BaseTokenが設定されていません。ファイルを確認してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00001 {
            get {
                return ResourceManager.GetString("dmsg00001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 保存方法の指定が不適正です。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00002 {
            get {
                return ResourceManager.GetString("dmsg00002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 環境設定が正しくありません。ファイルを確認してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00003 {
            get {
                return ResourceManager.GetString("dmsg00003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 必須項目が未入力です。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00004 {
            get {
                return ResourceManager.GetString("dmsg00004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 半角数値以外が入力されています。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00005 {
            get {
                return ResourceManager.GetString("dmsg00005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: レスポンスの取得に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00011 {
            get {
                return ResourceManager.GetString("dmsg00011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Base64デコードに失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00012 {
            get {
                return ResourceManager.GetString("dmsg00012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: JSONデコードに失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00013 {
            get {
                return ResourceManager.GetString("dmsg00013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 処理に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00014 {
            get {
                return ResourceManager.GetString("dmsg00014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: aaaに失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00015 {
            get {
                return ResourceManager.GetString("dmsg00015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 連結エラー。メッセージIDが不正です。
        ///処理通番：{2}、搬送対象ID：{1}　 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00016 {
            get {
                return ResourceManager.GetString("dmsg00016", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 搬送対象が見つかりません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00017 {
            get {
                return ResourceManager.GetString("dmsg00017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 搬送対象が見つからないため回送できません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00018 {
            get {
                return ResourceManager.GetString("dmsg00018", resourceCulture);
            }
        }

        /// <summary>
        ///   {0}出荷棚が見つからないため入荷できません。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00019 {
            get {
                return ResourceManager.GetString("dmsg00019", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}一時待機可能棚が見つからないため入荷できません。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg00020 {
            get {
                return ResourceManager.GetString("dmsg00020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   同時処理が01回を超える場合は、例外エラー を含め 01回超えでエラーログしき値を出力する。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0010 {
            get {
                return ResourceManager.GetString("dmsg0010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   statusが2(例外状態)を連続で受信したとき(限界処理) エラーログしきい値(回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0020 {
            get {
                return ResourceManager.GetString("dmsg0020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   statusが3回続けて1(処理中）になる場合は エラーログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0030 {
            get {
                return ResourceManager.GetString("dmsg0030", resourceCulture);
            }
        }
        
        /// <summary>
        ///   sicsTimerで待機している場合 エラー ログしきい値（時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0040 {
            get {
                return ResourceManager.GetString("dmsg0040", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留数 エラー ログしきい値（数量）、情報 ログしきい値（数量 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0101 {
            get {
                return ResourceManager.GetString("dmsg0101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   棚非活性中滞留数 エラー ログしきい値（数量）、情報 ログしきい値（数量 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0102 {
            get {
                return ResourceManager.GetString("dmsg0102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留数 エラー ログしきい値（数量）、情報 ログしきい値（数量 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0105 {
            get {
                return ResourceManager.GetString("dmsg0105", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留数 エラー ログしきい値（数量）、情報 ログしきい値（数量 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0201 {
            get {
                return ResourceManager.GetString("dmsg0201", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エラー回数 エラー　ログしきい値（回数）、情報　ログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0202 {
            get {
                return ResourceManager.GetString("dmsg0202", resourceCulture);
            }
        }
        
        /// <summary>
        ///   1(進行中）状態が続く間隔 情報 ログしきい値（時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0203 {
            get {
                return ResourceManager.GetString("dmsg0203", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理開始から終了の時間 情報 ログしきい値（時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0204 {
            get {
                return ResourceManager.GetString("dmsg0204", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エラー回数 エラー　ログしきい値（回数）、情報　ログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0205 {
            get {
                return ResourceManager.GetString("dmsg0205", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ソートコンベアに滞留 エラー ログしきい値（数量）、情報 ログしきい値（数量 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0301 {
            get {
                return ResourceManager.GetString("dmsg0301", resourceCulture);
            }
        }
        
        /// <summary>
        ///   State変更処理検出回数	 エラー ログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0302 {
            get {
                return ResourceManager.GetString("dmsg0302", resourceCulture);
            }
        }
        
        /// <summary>
        ///   State処理確認の時間 情報 ログしきい値（時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0303 {
            get {
                return ResourceManager.GetString("dmsg0303", resourceCulture);
            }
        }
        
        /// <summary>
        ///   State処理の時間 情報 ログしきい値（時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0304 {
            get {
                return ResourceManager.GetString("dmsg0304", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留数 エラー ログしきい値（数量）、情報 ログしきい値（数量 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0401 {
            get {
                return ResourceManager.GetString("dmsg0401", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留時間 情報 ログしきい値（時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0402 {
            get {
                return ResourceManager.GetString("dmsg0402", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留時間 エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg0501 {
            get {
                return ResourceManager.GetString("dmsg0501", resourceCulture);
            }
        }
        
        /// <summary>
        ///   非活性から活性に変化したときに特定のデバイスの状態を閉塞にしたい。F2から活性にする時に、該当のＦ２以降のデバイスを止めたい 閉塞状態ユーザマニュアル に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg1002 {
            get {
                return ResourceManager.GetString("dmsg1002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   機器状態で異常が連続で指定回数を超えたとき エラー ログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg2002 {
            get {
                return ResourceManager.GetString("dmsg2002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   障害が発生してから指定した時間以上続いている キャンセル・復旧を促す ログしきい値（時間） 障害に関しては多段アンドンで対応する。実運用では、帳票のみ使用するのでログしきい値は一旦ダミーを入れておく に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg2003 {
            get {
                return ResourceManager.GetString("dmsg2003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全PLC障害の記録化 情報ログしきい値 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3001 {
            get {
                return ResourceManager.GetString("dmsg3001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   I/O障害発生の記録化 ログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3002 {
            get {
                return ResourceManager.GetString("dmsg3002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   同じ予兆が指定回数続いたとき（デバイスごと） ログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3003 {
            get {
                return ResourceManager.GetString("dmsg3003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留数 エラー ログしきい値（数量）、情報 ログしきい値（数量 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3203 {
            get {
                return ResourceManager.GetString("dmsg3203", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エラー回数 エラー　ログしきい値（回数）、情報　ログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3204 {
            get {
                return ResourceManager.GetString("dmsg3204", resourceCulture);
            }
        }
        
        /// <summary>
        ///   1(進行中）状態が続く間隔 情報 ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3205 {
            get {
                return ResourceManager.GetString("dmsg3205", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理開始から終了の時間 情報 ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3206 {
            get {
                return ResourceManager.GetString("dmsg3206", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エラー回数 エラー　ログしきい値（回数）、情報　ログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3207 {
            get {
                return ResourceManager.GetString("dmsg3207", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームがデバイスに投入完了後アームが原点に帰るまでのタイムアウトをエラーの滞留と認識する。 エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3208 {
            get {
                return ResourceManager.GetString("dmsg3208", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームがデバイスから払出開始前のタイムアウトをエラーの滞留と認識する エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3209 {
            get {
                return ResourceManager.GetString("dmsg3209", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームが払出完了後→アームが原点に帰るまでのタイムアウトをエラーの滞留と認識する エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3210 {
            get {
                return ResourceManager.GetString("dmsg3210", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームが一時棚へ投入開始前のタイムアウトをエラー滞留 エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3211 {
            get {
                return ResourceManager.GetString("dmsg3211", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームが一時棚への投入開始終了のタイムアウトをエラー滞留 エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3212 {
            get {
                return ResourceManager.GetString("dmsg3212", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォーク後退完了、冷却ユニット上昇完了、フォーク前進位置までのインターバル到達までのタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3217 {
            get {
                return ResourceManager.GetString("dmsg3217", resourceCulture);
            }
        }
        
        /// <summary>
        ///   冷却ユニット上昇開始、フォーク、前進位置設定開始までのインターバルタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3218 {
            get {
                return ResourceManager.GetString("dmsg3218", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォーク投入開始、冷却ユニット下降開始までのインターバルタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg3219 {
            get {
                return ResourceManager.GetString("dmsg3219", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留数 エラー ログしきい値（数量）、情報 ログしきい値（数量 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4001 {
            get {
                return ResourceManager.GetString("dmsg4001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エラー回数 エラー　ログしきい値（回数）、情報　ログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4202 {
            get {
                return ResourceManager.GetString("dmsg4202", resourceCulture);
            }
        }
        
        /// <summary>
        ///   1(進行中）状態が続く間隔 情報 ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4203 {
            get {
                return ResourceManager.GetString("dmsg4203", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理開始から終了の時間 情報 ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4204 {
            get {
                return ResourceManager.GetString("dmsg4204", resourceCulture);
            }
        }
        
        /// <summary>
        ///   エラー回数 エラー　ログしきい値（回数）、情報　ログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4205 {
            get {
                return ResourceManager.GetString("dmsg4205", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームがデバイスに投入開始後入力完了待ちシーケンスを抜けるまでのタイムアウトをエラーの滞留と認識する エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4206 {
            get {
                return ResourceManager.GetString("dmsg4206", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームがデバイスに投入開始後投入完了待ちシーケンスを抜けるまでのタイムアウトをエラーの滞留と認識する エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4207 {
            get {
                return ResourceManager.GetString("dmsg4207", resourceCulture);
            }
        }
        
        /// <summary>
        ///   デバイスに投入開始後アームが待機位置へ帰るまでのタイムアウトをエラーの滞留と認識する エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4208 {
            get {
                return ResourceManager.GetString("dmsg4208", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームがデバイスから払出開始前のタイムアウトをエラーの滞留と認識する エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4209 {
            get {
                return ResourceManager.GetString("dmsg4209", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームがデバイスから払出完了までのタイムアウトをエラーの滞留と認識する エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4210 {
            get {
                return ResourceManager.GetString("dmsg4210", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームがデバイスからの払出完了後→アームが原点に帰るまでのタイムアウトをエラー滞留 エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4211 {
            get {
                return ResourceManager.GetString("dmsg4211", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームが一時棚へ投入完了後帰寄位置に到達するまでのタイムアウトをエラーの滞留と認識する エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4212 {
            get {
                return ResourceManager.GetString("dmsg4212", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォーク、冷却ユニット検査用フォーク進出切り替え機投入完了待機位置設定までのインターバルタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4213 {
            get {
                return ResourceManager.GetString("dmsg4213", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォーク、冷却ユニット検査用フォーク進出完了切り替え機側引き渡し待機位置までのインターバルタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4214 {
            get {
                return ResourceManager.GetString("dmsg4214", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォーク、冷却ユニット検査用フォーク下降開始切り替え機投入開始までのインターバルタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4215 {
            get {
                return ResourceManager.GetString("dmsg4215", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アームが一時棚へ投入完了後フォーク及びフォーク冷却ユニット検査用フォーク進出待機位置到達するまでのタイムアウトをエラーの滞留と認識する エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4216 {
            get {
                return ResourceManager.GetString("dmsg4216", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ↓アームが一時棚への投入開始前のタイムアウトをエラー滞留 エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4217 {
            get {
                return ResourceManager.GetString("dmsg4217", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ↓アームが一時棚への投入開始終了のタイムアウトをエラー滞留 エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4218 {
            get {
                return ResourceManager.GetString("dmsg4218", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォーク後退完了、冷却ユニット上昇完了、↑↑フォーク前進位置までのインターバルタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4219 {
            get {
                return ResourceManager.GetString("dmsg4219", resourceCulture);
            }
        }
        
        /// <summary>
        ///   冷却ユニット上昇開始、フォーク、前進位置設定開始までのインターバルタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4220 {
            get {
                return ResourceManager.GetString("dmsg4220", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォーク投入開始、冷却ユニット下降開始までのインターバルタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4221 {
            get {
                return ResourceManager.GetString("dmsg4221", resourceCulture);
            }
        }
        
        /// <summary>
        ///   冷却ユニット上昇完了、フォーク、検査用フォーク前進位置までのインターバルタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4222 {
            get {
                return ResourceManager.GetString("dmsg4222", resourceCulture);
            }
        }
        
        /// <summary>
        ///   冷却ユニット上昇開始、検査用フォーク前進位置設定開始までのインターバルタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4223 {
            get {
                return ResourceManager.GetString("dmsg4223", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォーク投入開始、冷却ユニット下降開始までのインターバルタイムアウトをエラー滞留とする エラー ログしきい値（時間） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4224 {
            get {
                return ResourceManager.GetString("dmsg4224", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留数 エラー ログしきい値（数量）、情報 ログしきい値（数量 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4227 {
            get {
                return ResourceManager.GetString("dmsg4227", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留数 エラー ログしきい値（数量）、情報 ログしきい値（数量 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg4228 {
            get {
                return ResourceManager.GetString("dmsg4228", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留数 エラー ログしきい値（数量）、情報 ログしきい値（数量 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg5002 {
            get {
                return ResourceManager.GetString("dmsg5002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留時間 エラー ログしきい値（時間）、情報 ログしきい値（時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg5005 {
            get {
                return ResourceManager.GetString("dmsg5005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保管滞留数 エラー ログしきい値（回数） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg6002 {
            get {
                return ResourceManager.GetString("dmsg6002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   滞留時間 エラー ログしきい値（時間）、情報 ログしきい値（時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string dmsg6003 {
            get {
                return ResourceManager.GetString("dmsg6003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理を終了します に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00000 {
            get {
                return ResourceManager.GetString("msg00000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: DB 取得件数が 0 件です。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00001 {
            get {
                return ResourceManager.GetString("msg00001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: DB 取得部署名が空です に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00002 {
            get {
                return ResourceManager.GetString("msg00002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: DB 取得IPアドレスが空です に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00003 {
            get {
                return ResourceManager.GetString("msg00003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: DB 取得port/ログレベルが空です に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00004 {
            get {
                return ResourceManager.GetString("msg00004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 設備接続を開始します に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00005 {
            get {
                return ResourceManager.GetString("msg00005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 設備接続がありません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00006 {
            get {
                return ResourceManager.GetString("msg00006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: イベント取得ソケットを開始します に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00007 {
            get {
                return ResourceManager.GetString("msg00007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: メッセージ受信ソケットを開始します に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00008 {
            get {
                return ResourceManager.GetString("msg00008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ソケットを切断しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00009 {
            get {
                return ResourceManager.GetString("msg00009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 要求元IPアドレスが不適正です に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00010 {
            get {
                return ResourceManager.GetString("msg00010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: レスポンスを返却しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00011 {
            get {
                return ResourceManager.GetString("msg00011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 処理を開始します に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00012 {
            get {
                return ResourceManager.GetString("msg00012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 処理を終了しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00013 {
            get {
                return ResourceManager.GetString("msg00013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 受信したMessageId：{1}は対応していません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00014 {
            get {
                return ResourceManager.GetString("msg00014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 接続を開始しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00015 {
            get {
                return ResourceManager.GetString("msg00015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 接続を再試行します に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00016 {
            get {
                return ResourceManager.GetString("msg00016", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: DB 取得結果が配列の要素数を超えています に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00017 {
            get {
                return ResourceManager.GetString("msg00017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 受信したアドレス：{1}は対応していません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00018 {
            get {
                return ResourceManager.GetString("msg00018", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 禁止された文字列：{1}を検知しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00019 {
            get {
                return ResourceManager.GetString("msg00019", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}、予期できない例外が発生しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00020 {
            get {
                return ResourceManager.GetString("msg00020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 引数は配列ではありません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00021 {
            get {
                return ResourceManager.GetString("msg00021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 処理が中断／終了されているため、終了しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00022 {
            get {
                return ResourceManager.GetString("msg00022", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 処理を開始しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00023 {
            get {
                return ResourceManager.GetString("msg00023", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: サービス詳細情報を取得しました。  {1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00024 {
            get {
                return ResourceManager.GetString("msg00024", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Event取得ソケットを開始しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00025 {
            get {
                return ResourceManager.GetString("msg00025", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Command受信ソケットを開始しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00026 {
            get {
                return ResourceManager.GetString("msg00026", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 処理を終了しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00027 {
            get {
                return ResourceManager.GetString("msg00027", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 処理を開始します。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00028 {
            get {
                return ResourceManager.GetString("msg00028", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 処理を中断しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00029 {
            get {
                return ResourceManager.GetString("msg00029", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 不正な処理結果中断要求を受けました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00030 {
            get {
                return ResourceManager.GetString("msg00030", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 受信したMessageId：{1}は対応していません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00031 {
            get {
                return ResourceManager.GetString("msg00031", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: メッセージ受信ソケット切断に成功しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00032 {
            get {
                return ResourceManager.GetString("msg00032", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 開始済みのループ処理を中断しました。   {1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00033 {
            get {
                return ResourceManager.GetString("msg00033", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: メッセージIDが適正でないため処理を破棄しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00034 {
            get {
                return ResourceManager.GetString("msg00034", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 戸先コード数：{1}が適正でないため処理を破棄しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00035 {
            get {
                return ResourceManager.GetString("msg00035", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: コード：{1}が適正でないため処理を破棄しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00036 {
            get {
                return ResourceManager.GetString("msg00036", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 送信先IPアドレスが不適正です に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00037 {
            get {
                return ResourceManager.GetString("msg00037", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 要求元IPアドレスが不適正です に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00038 {
            get {
                return ResourceManager.GetString("msg00038", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Json変換エラーが発生しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00039 {
            get {
                return ResourceManager.GetString("msg00039", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 例外が発生したため処理を終了します。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00040 {
            get {
                return ResourceManager.GetString("msg00040", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 要求元IPアドレスが不適正です。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00041 {
            get {
                return ResourceManager.GetString("msg00041", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: DB 処理結果0件はありません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00042 {
            get {
                return ResourceManager.GetString("msg00042", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: DB 処理で例外発生しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00043 {
            get {
                return ResourceManager.GetString("msg00043", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: DB 処理結果2件以上はありません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00044 {
            get {
                return ResourceManager.GetString("msg00044", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: DB 処理結果が文字列型で変換できません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00045 {
            get {
                return ResourceManager.GetString("msg00045", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ※対象の不良コードテーブル等当該プロセスに必要テーブルが存在しません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00046 {
            get {
                return ResourceManager.GetString("msg00046", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 処理開始からループしきい値(回数）以上かかった に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00047 {
            get {
                return ResourceManager.GetString("msg00047", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 接続が正常に切断されました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00048 {
            get {
                return ResourceManager.GetString("msg00048", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アプリケーションをシャットダウンします。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00049 {
            get {
                return ResourceManager.GetString("msg00049", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:対象はありません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00050 {
            get {
                return ResourceManager.GetString("msg00050", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:処理実行対象の搬送時刻情報出力verがNULLのためログ出力しない。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00051 {
            get {
                return ResourceManager.GetString("msg00051", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:取得対象なし。処理は実行しません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00052 {
            get {
                return ResourceManager.GetString("msg00052", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:PLC障害テーブルを登録しました  発生日時：{2} 。処理通番：{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00070 {
            get {
                return ResourceManager.GetString("msg00070", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:PLC障害テーブルを登録しました 発生日時：{2}。搬送対象ID：{3}。保管番号：{4}。処理通番：{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00071 {
            get {
                return ResourceManager.GetString("msg00071", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:PLC障害テーブルを更新しました 復旧日時：{2}。処理通番：{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00072 {
            get {
                return ResourceManager.GetString("msg00072", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:PLC障害テーブルを更新しました  復旧日時：{2}。搬送対象ID：{3}。保管番号：{4}。処理通番：{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00073 {
            get {
                return ResourceManager.GetString("msg00073", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:検査機障害テーブルを登録しました  発生日時：{2} 。処理通番：{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00074 {
            get {
                return ResourceManager.GetString("msg00074", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:検査機障害テーブルを登録しました 発生日時：{2}。搬送対象ID：{3}。保管番号：{4}。処理通番：{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00075 {
            get {
                return ResourceManager.GetString("msg00075", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:検査機障害テーブルを更新しました 復旧日時：{2}。処理通番：{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00076 {
            get {
                return ResourceManager.GetString("msg00076", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:検査機障害テーブルを更新しました  復旧日時：{2}。搬送対象ID：{3}。保管番号：{4}。処理通番：{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00077 {
            get {
                return ResourceManager.GetString("msg00077", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 部署名が空なので出力しない に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00080 {
            get {
                return ResourceManager.GetString("msg00080", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: DB 処理結果が空 取得できませんでした。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00081 {
            get {
                return ResourceManager.GetString("msg00081", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ログファイルパスが空なので、出力しません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00091 {
            get {
                return ResourceManager.GetString("msg00091", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0、処理対象がないため、処理しない に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00092 {
            get {
                return ResourceManager.GetString("msg00092", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0、処理結果は想定外 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00093 {
            get {
                return ResourceManager.GetString("msg00093", resourceCulture);
            }
        }

        /// <summary>
        ///   指示情報書き込みエラー(MCで不良パレット検知、ソートCVにてバーコードリード時)処理通番：{0}、搬送対象ID：{1}　へのを検索します。
        /// </summary>
        public static string msg00094 {
            get {
                return ResourceManager.GetString("msg00094", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 送信失敗 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00095 {
            get {
                return ResourceManager.GetString("msg00095", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 対象なし に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00096 {
            get {
                return ResourceManager.GetString("msg00096", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 不良コードが不正 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00097 {
            get {
                return ResourceManager.GetString("msg00097", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 出荷棚不正(宛先違い) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00098 {
            get {
                return ResourceManager.GetString("msg00098", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 宛先無し に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00099 {
            get {
                return ResourceManager.GetString("msg00099", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 出荷コードが不正 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00100 {
            get {
                return ResourceManager.GetString("msg00100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 一時棚が設定無し に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00101 {
            get {
                return ResourceManager.GetString("msg00101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:指示なしキュー出力バージョンNULLなので出力しません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00102_ {
            get {
                return ResourceManager.GetString("msg00102_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}加工機JOB割り当て前エラー検出 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00103_ {
            get {
                return ResourceManager.GetString("msg00103_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}フォーク投入エラー検出 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00104_ {
            get {
                return ResourceManager.GetString("msg00104_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}加工機JOB実行指示後エラー検出 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00105_ {
            get {
                return ResourceManager.GetString("msg00105_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 入荷棚が設定されていません。先行してマスタ情報を送信してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00111 {
            get {
                return ResourceManager.GetString("msg00111", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 宛先コードが設定されていません。先行してマスタ情報を送信してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00112 {
            get {
                return ResourceManager.GetString("msg00112", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 不良コードが設定されていません。先行してマスタ情報を送信してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00113 {
            get {
                return ResourceManager.GetString("msg00113", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 出荷棚が設定されていません。先行してマスタ情報を送信してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00114 {
            get {
                return ResourceManager.GetString("msg00114", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ElasticSearch接続先URI取得に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00200 {
            get {
                return ResourceManager.GetString("msg00200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ElasticSearchの接続に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00210 {
            get {
                return ResourceManager.GetString("msg00210", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: indexアクセスに失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00211 {
            get {
                return ResourceManager.GetString("msg00211", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: indexに接続失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00212 {
            get {
                return ResourceManager.GetString("msg00212", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ElasticSearchからのレスポンスが不正です。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00213 {
            get {
                return ResourceManager.GetString("msg00213", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: indexにアクセスが失敗したため、mappingを入れ、accessを可能にしている に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00214 {
            get {
                return ResourceManager.GetString("msg00214", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Pingコマンドリクエストが失敗しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00220 {
            get {
                return ResourceManager.GetString("msg00220", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Queryコマンドリクエストが失敗しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00230 {
            get {
                return ResourceManager.GetString("msg00230", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 定周期送信の実施中の項目が最大数を超えました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00240 {
            get {
                return ResourceManager.GetString("msg00240", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: シャットダウンのフラグによる終了 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00241 {
            get {
                return ResourceManager.GetString("msg00241", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 計算式の不備 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00242 {
            get {
                return ResourceManager.GetString("msg00242", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 項目番号に合致したレコードがデータベースに見つからない に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00243 {
            get {
                return ResourceManager.GetString("msg00243", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 時間の可変値の不備 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00244 {
            get {
                return ResourceManager.GetString("msg00244", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 同時に実行可能な同じ処理が複数立ち上がっている に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00245 {
            get {
                return ResourceManager.GetString("msg00245", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 対象の正常処理結果情報(通過ログ)データはありません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00900 {
            get {
                return ResourceManager.GetString("msg00900", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 対象の親項目がありません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg00901 {
            get {
                return ResourceManager.GetString("msg00901", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC場間搬送 滞留している搬送対象または未送信の正常処理結果情報(通過ログ)データがありません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg01000 {
            get {
                return ResourceManager.GetString("msg01000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 場間搬送 入荷滞留数量(実測)送信のパラメータを構築しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg01001_ {
            get {
                return ResourceManager.GetString("msg01001_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC場間搬送 入荷滞留数量(実測) データ送信完了(JSON変換) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg01002_ {
            get {
                return ResourceManager.GetString("msg01002_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 場間搬送 出荷滞留数量(実測)送信のパラメータを構築しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg01003_ {
            get {
                return ResourceManager.GetString("msg01003_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC場間搬送 出荷滞留数量(実測) データ送信完了(JSON変換) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg01004_ {
            get {
                return ResourceManager.GetString("msg01004_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC場間搬送 入荷滞留数量(実測) データ送信完了（HTTPレスポンス200以外） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg01100_ {
            get {
                return ResourceManager.GetString("msg01100_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC場間搬送 出荷滞留数量(実測) データ送信完了（HTTPレスポンス200以外） に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg01200_ {
            get {
                return ResourceManager.GetString("msg01200_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC場間搬送 滞留搬の閾値を超えた場合は送信しないため一時保留 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg01300_ {
            get {
                return ResourceManager.GetString("msg01300_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC場間搬送 滞留搬の閾値を超えた場合は送信しないため一時保留 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg01400_ {
            get {
                return ResourceManager.GetString("msg01400_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC応用 滞留搬送の監視で無効な位置にいることを検知しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg02000 {
            get {
                return ResourceManager.GetString("msg02000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 前回のChecker起動時点よりも前から滞留している搬送対象が「処理中」だったため、状態を「異常終了」に更新しメールを送信しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg02001 {
            get {
                return ResourceManager.GetString("msg02001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 前回のChecker起動時点よりも前から滞留している搬送対象が「処理終了後、送信待ち」だったため、状態は「送信待ち」のままでメールを送信しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg02002 {
            get {
                return ResourceManager.GetString("msg02002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 処理対象は存在しません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg02003 {
            get {
                return ResourceManager.GetString("msg02003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 初期起動時点で存在していた滞留中の搬送対象を含めました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg02004 {
            get {
                return ResourceManager.GetString("msg02004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Checker搬送監視 リトライの閾値を超えた場合は、送信しないため一時保留 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg02100 {
            get {
                return ResourceManager.GetString("msg02100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Checker搬送監視　送信失敗 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg02101 {
            get {
                return ResourceManager.GetString("msg02101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Checker搬送監視　送信成功 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg02102 {
            get {
                return ResourceManager.GetString("msg02102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 処理対象は存在しません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg02103 {
            get {
                return ResourceManager.GetString("msg02103", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC滞留解析の監視 滞留している搬送対象が ０　件 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg03000 {
            get {
                return ResourceManager.GetString("msg03000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ０件なので処理をしない に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg03001 {
            get {
                return ResourceManager.GetString("msg03001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC　滞留解析 解析レコード件数残し件数のため、そのまま終了 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg03002 {
            get {
                return ResourceManager.GetString("msg03002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC　滞留解析 リトライの閾値を超えた場合は、送信しないため一時保留 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg03100 {
            get {
                return ResourceManager.GetString("msg03100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC滞留解析 送信失敗 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg03101 {
            get {
                return ResourceManager.GetString("msg03101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ツール起動監視監視で対象なしはスキップして処理終了 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04000 {
            get {
                return ResourceManager.GetString("msg04000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 出荷棚番が不正、先行して出荷棚マスタ情報を送信してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04001 {
            get {
                return ResourceManager.GetString("msg04001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 対象の実行中処理結果情報(出荷棚待機ログ)データはありません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04002 {
            get {
                return ResourceManager.GetString("msg04002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 対象の搬送隊情報がありません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04003 {
            get {
                return ResourceManager.GetString("msg04003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCツール起動監視の滞留搬送確認 対象の非活性滞留搬送対象がありません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04004 {
            get {
                return ResourceManager.GetString("msg04004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCツール起動監視のDB接続死活監視アプリケーションログの確認 DB接続エラーあります に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04005 {
            get {
                return ResourceManager.GetString("msg04005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCツール起動監視のプロセスの死活監視 監視プロセス名 が無い、起動できません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04006 {
            get {
                return ResourceManager.GetString("msg04006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCツール起動監視監視で滞留搬送を検知しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04007 {
            get {
                return ResourceManager.GetString("msg04007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCツール起動監視監視でDB接続不可エラーがあった場合は、メール送信を実施しています に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04008 {
            get {
                return ResourceManager.GetString("msg04008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCツール起動監視監視で{1}が起動していない場合は、メール送信を実施しています。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04009 {
            get {
                return ResourceManager.GetString("msg04009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ToolCheckerで　「EXE管理」での監視対象は 死活監視 の判定を行っている に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04010 {
            get {
                return ResourceManager.GetString("msg04010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ToolCheckerで　「生存監視管理ファイル」での監視対象は 生存監視  の判定を行っている に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04011 {
            get {
                return ResourceManager.GetString("msg04011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCツール起動監視の終了 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04012 {
            get {
                return ResourceManager.GetString("msg04012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCタスク規制中だったため、Checker側で搬送対象を「処理中」のままで停止させています。タスク規制解除後は、StateCheckup側で「処理中」監視にて「処理終了後、送信待ち」に戻されます に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04013 {
            get {
                return ResourceManager.GetString("msg04013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC送信待ち監視の監視 監視対象になっているツールはメッセージングなので &lt;メッセージ通信 AGC搬送対象登録 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04014 {
            get {
                return ResourceManager.GetString("msg04014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 送信待ちの監視は搬送対象登録を実行中の可能性 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04015 {
            get {
                return ResourceManager.GetString("msg04015", resourceCulture);
            }
        }

        /// <summary>
        ///   {0}: AGCツール起動監視のアプリケーションログ確認 通信エラーあります に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04017 {
            get {
                return ResourceManager.GetString("msg04017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCツール起動監視の終了　日次保管ステータス更新中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04018 {
            get {
                return ResourceManager.GetString("msg04018", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC　lockFileMoveServiceが停止中のため、処理終了　次回のタイミングでも続く場合はMKRに問い合わせのこと に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04019 {
            get {
                return ResourceManager.GetString("msg04019", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:ロックファイル移動サービス稼働中のためこのチェックをスキップ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04020 {
            get {
                return ResourceManager.GetString("msg04020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:ロックファイル移動サービス起動 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04021 {
            get {
                return ResourceManager.GetString("msg04021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}:入力電文の登録エラーのため処理対象なし に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04022 {
            get {
                return ResourceManager.GetString("msg04022", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 非活性棚が設定無し に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04100 {
            get {
                return ResourceManager.GetString("msg04100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 滞留棚が設定無し に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04101 {
            get {
                return ResourceManager.GetString("msg04101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 不良パレット棚が、非活性以外に設定されています に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04102 {
            get {
                return ResourceManager.GetString("msg04102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: SendするBodyがないので、送信処理をしない に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04103 {
            get {
                return ResourceManager.GetString("msg04103", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCから取得した滞留搬送対象の SendするBodyがないので、送信処理をしない に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04104 {
            get {
                return ResourceManager.GetString("msg04104", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCから取得した滞留搬送対象の データが1件もないため送信処理をしない に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04105 {
            get {
                return ResourceManager.GetString("msg04105", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: SendするBodyがないので、送信処理をしない に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04106 {
            get {
                return ResourceManager.GetString("msg04106", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC滞留監視 滞留している搬送対象が ０　件 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04107 {
            get {
                return ResourceManager.GetString("msg04107", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCタスクの規制中断してます。 処理は行いません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04200 {
            get {
                return ResourceManager.GetString("msg04200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼動状態管理掲示板の要求元サーバから作業終了時間が空のため 登録更新できないので、「処理中の場合 あり を返却します。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04201 {
            get {
                return ResourceManager.GetString("msg04201", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼働状態が投入機投入中の場合 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04202 {
            get {
                return ResourceManager.GetString("msg04202", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼働状態が取出機払出中の場合 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04203 {
            get {
                return ResourceManager.GetString("msg04203", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼働状態が老化処理中の場合 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04204 {
            get {
                return ResourceManager.GetString("msg04204", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC仕掛調整 一致するデータがあります。(現在の滞留数＋追加数＋近日稼働数)＞仕掛上限値 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04300 {
            get {
                return ResourceManager.GetString("msg04300", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC仕掛調整 一致するデータがあります。(現在の滞留数)＞仕掛下限値 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04301 {
            get {
                return ResourceManager.GetString("msg04301", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC仕掛調整 一致するデータがあります。(現在の滞留数＋追加数＋近日稼働数)＞仕掛上限値 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04302 {
            get {
                return ResourceManager.GetString("msg04302", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC仕掛調整 一致するデータがあります。(現在の滞留数)＞仕掛下限値 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04303 {
            get {
                return ResourceManager.GetString("msg04303", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼動状態管理掲示板の要求元サーバから作業終了時間が空のため 登録更新できないので、「処理中の場合 あり」を返却します。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04400 {
            get {
                return ResourceManager.GetString("msg04400", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼働状態が投入機投入中の場合 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04401 {
            get {
                return ResourceManager.GetString("msg04401", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼働状態が取出機払出中の場合 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04402 {
            get {
                return ResourceManager.GetString("msg04402", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼働状態が試験機試験中の場合 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04403 {
            get {
                return ResourceManager.GetString("msg04403", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼働状態が老化処理中の場合 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04404 {
            get {
                return ResourceManager.GetString("msg04404", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼動状態管理掲示板取得 機器コード に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04405 {
            get {
                return ResourceManager.GetString("msg04405", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼動状態管理掲示板取得 実行状態 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04406 {
            get {
                return ResourceManager.GetString("msg04406", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼動状態管理掲示板取得 搬送対象ID に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04407 {
            get {
                return ResourceManager.GetString("msg04407", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼動状態管理掲示板取得 ベースロット番号 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04408 {
            get {
                return ResourceManager.GetString("msg04408", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼動状態管理掲示板取得 品種コード に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04409 {
            get {
                return ResourceManager.GetString("msg04409", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼動状態管理掲示板取得 作業開始時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04410 {
            get {
                return ResourceManager.GetString("msg04410", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 稼動状態管理掲示板取得 作業終了時間 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04411 {
            get {
                return ResourceManager.GetString("msg04411", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCポップ整列順通告掲示板 追加処理：更新対象データがないので新規登録する に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04490 {
            get {
                return ResourceManager.GetString("msg04490", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCポップ整列順通告掲示板 変更処理：更新対象データがないので新規登録する に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04491 {
            get {
                return ResourceManager.GetString("msg04491", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCポップ整列順通告掲示板 ポップ人員配置掲示板から取得したデータに対してポップ実績掲示板情報が存在しないので、滞留数にBaseTokenの数を加算 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04500 {
            get {
                return ResourceManager.GetString("msg04500", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 更新前の滞留数：{1}＋ポップ整列搬送登録配布管理ファイル)枚合計：{2}={2＋1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04501 {
            get {
                return ResourceManager.GetString("msg04501", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCポップ整列順通告掲示板 ポップ人員配置掲示板から取得したデータに対してポップ実績掲示板情報が存在ごととに に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04502 {
            get {
                return ResourceManager.GetString("msg04502", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ポップ実績掲示板の完了数：{1}＝＝ ポップ人員配置掲示板の投入paの場合は、滞留数、仕掛数に{2}を加算 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04503 {
            get {
                return ResourceManager.GetString("msg04503", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ポップ実績掲示板の完了数：{1}!＝0 -＝ ポップ人員配置掲示板の投入paの場合は、滞留数 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04504 {
            get {
                return ResourceManager.GetString("msg04504", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 更新前の滞留数：{1}＋ポップ整列搬送登録配布管理ファイル)1 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04505 {
            get {
                return ResourceManager.GetString("msg04505", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: ポップ人員配置掲示板の投入poの場合は、滞留数、仕掛数に{1}を加算 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04506 {
            get {
                return ResourceManager.GetString("msg04506", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCポップ整列順通告掲示板 変更処理：滞留数＋「追加数」の場合は、滞留数、仕掛数に{1}を加算 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04507 {
            get {
                return ResourceManager.GetString("msg04507", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCポップ整列順通告掲示板 変更処理：上記以外の場合の場合は、滞留数のみ{1}を加算 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04508 {
            get {
                return ResourceManager.GetString("msg04508", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCタスク規制掲示板取得  行先工程区分：{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04600 {
            get {
                return ResourceManager.GetString("msg04600", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCタスク規制掲示板取得 発生時間：{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04601 {
            get {
                return ResourceManager.GetString("msg04601", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCタスク規制掲示板取得 解除時間：{1} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04602 {
            get {
                return ResourceManager.GetString("msg04602", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCタスク規制掲示板の要求元は規制対象。AGCに送信しない。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04603 {
            get {
                return ResourceManager.GetString("msg04603", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGCタスク規制掲示板の宛先は規制対象。AGCに送信しない。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04604 {
            get {
                return ResourceManager.GetString("msg04604", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC 割正作業完了する時の滞留数改定（マイナスチェック）でマイナスになるので、現在の滞留数を0に更新 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04700 {
            get {
                return ResourceManager.GetString("msg04700", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC向割修正受口返却取消の改定するとき、ゼロ点上昇トラブルで工程以外に 登録されたとき （マイナスチェック）したら、現在の滞留数 を0に更新 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04705 {
            get {
                return ResourceManager.GetString("msg04705", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC向割修正仕掛調整 工程受口  改定。仕掛下限値＞滞留数 になったら、不足している数分で納品月　1次指示を作成 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04723 {
            get {
                return ResourceManager.GetString("msg04723", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC向割修正仕掛調整 工程受口  改定。仕掛下限値＞仕掛数 になったら、不足している数分で納品月　1次指示を作成 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04724 {
            get {
                return ResourceManager.GetString("msg04724", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: AGC納品予定数改定　一致するデータがあります。(現在の滞留数＋納品予定搬送登録配布管理ファイル＋テイクイン積付指示配布管理ファイル)-(出荷計画配布管理ファイルの個数/100→個数）___ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg04800 {
            get {
                return ResourceManager.GetString("msg04800", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: PLCパフォーマンスウォッチ監視が起動しました。PLCパフォーマンスウォッチ実行.exeが起動していません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg3011 {
            get {
                return ResourceManager.GetString("msg3011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: PLCパフォーマンスウォッチ監視が起動しました。PLCパフォーマンスウォッチ実行.exeが起動しています。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msg3012 {
            get {
                return ResourceManager.GetString("msg3012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: 前回実行時刻以降のＰＬＣ障害およびＩ／Ｏ障害テーブルの更新対象が0件でした に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string msm00071 {
            get {
                return ResourceManager.GetString("msm00071", resourceCulture);
            }
        }

        /// <summary>
        ///   ASF研磨paservice546が起動しました。ASF研磨paservice546が起動していません。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg00010 {
            get {
                return ResourceManager.GetString("stpMsg00010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨paservice546が起動しました。ASF研磨paservice546が起動しています。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg00011 {
            get {
                return ResourceManager.GetString("stpMsg00011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}おおよそ1回実施が監視間隔続いています。{1}が動作してない可能性があります。かつ{2}が起動していません。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg00020 {
            get {
                return ResourceManager.GetString("stpMsg00020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}おおよそ1回実施が監視間隔続いています。{1}起動していますに類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg00021 {
            get {
                return ResourceManager.GetString("stpMsg00021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}起動可能時間外です。 時刻：{1} が許可可能時間外です。許可可能時間は{2}から{3}の範囲できていします。{4}.exeは起動作業を実施しないがプロセスが動作している場合は停止しますに類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg00030 {
            get {
                return ResourceManager.GetString("stpMsg00030", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}起動可能時間内です。 時刻：{1} が許可可能時間内です。許可可能時間は{2}から{3}の範囲できていします。{4}.exeの起動作業を実施します。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg00031 {
            get {
                return ResourceManager.GetString("stpMsg00031", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}日付外なので監視処理をスキップします。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg00040 {
            get {
                return ResourceManager.GetString("stpMsg00040", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}日付内の時は監視処理を実施しますへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg00041 {
            get {
                return ResourceManager.GetString("stpMsg00041", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}アプリケーション実際の日付と取得した日付が外なので監視処理をスキップします。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg00050 {
            get {
                return ResourceManager.GetString("stpMsg00050", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}アプリケーション実際の日付と取得した日付外なので監視処理をスキップします。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg00051 {
            get {
                return ResourceManager.GetString("stpMsg00051", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ASF研磨Oracle接続tmp00000が動いています。起動はスキップします。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01000 {
            get {
                return ResourceManager.GetString("stpMsg01000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨CSV生成cvsGeneratorMotimochi32803.backup00001が動いています。起動はスキップします。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01010 {
            get {
                return ResourceManager.GetString("stpMsg01010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleservice.exeが動いていません。屑磨きoracle.exe起動実施しますへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01011 {
            get {
                return ResourceManager.GetString("stpMsg01011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleservice.exeへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01012 {
            get {
                return ResourceManager.GetString("stpMsg01012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスscpExe.exeが0以下のためプロセスが停止している原因を調査実施しますへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01013 {
            get {
                return ResourceManager.GetString("stpMsg01013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスscpExe.exeが0以下のためプロセスが停止している原因を再度実施してください。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01014 {
            get {
                return ResourceManager.GetString("stpMsg01014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}：ASF研磨CSV生成cvsGeneratorMotimochi32803.backup00001への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01015 {
            get {
                return ResourceManager.GetString("stpMsg01015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}：ASF研磨OracleDB接続プロセスoracle.exe　Oracle.DB32にへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01016 {
            get {
                return ResourceManager.GetString("stpMsg01016", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}：ASF研磨OracleDB接続プロセスoracleHandler.exe　Oracle.DB31にへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01017 {
            get {
                return ResourceManager.GetString("stpMsg01017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}：ASF研磨OracleDB接続プロセスtmp00000.exe　Oracle.exe.config31にへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01018 {
            get {
                return ResourceManager.GetString("stpMsg01018", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}：ASF研磨CSV生成cvsGeneratorMotimochi32803.backup00001停止したへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01019 {
            get {
                return ResourceManager.GetString("stpMsg01019", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}：ASF研磨OracleDB接続プロセスoracleHandler.exe　Oracle.DB31にへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01020 {
            get {
                return ResourceManager.GetString("stpMsg01020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}：ASF研磨OracleDB接続プロセスtmp00000.exe　Oracle.exe.config31停止したへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01021 {
            get {
                return ResourceManager.GetString("stpMsg01021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}生存確認監視起動時に設定できていない場合は、実行中または起動中に手動で設定した場合は筆頭に上げます。適宜カウントアップすると良い詳しいカウンターについては詳細設計書参照への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg01022 {
            get {
                return ResourceManager.GetString("stpMsg01022", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleHandler.exeが動いていません。起動はスキップしますへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02000 {
            get {
                return ResourceManager.GetString("stpMsg02000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨オラハン/oracle33の死活確認を開始します。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02005 {
            get {
                return ResourceManager.GetString("stpMsg02005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleHandler.exeが動根底生存確認一回めへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02010 {
            get {
                return ResourceManager.GetString("stpMsg02010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続sicsServerHandler.exeが動根底生存確認一回めへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02011 {
            get {
                return ResourceManager.GetString("stpMsg02011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleHandler.exeとsicsServerHandler.exeが起動しました。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02020 {
            get {
                return ResourceManager.GetString("stpMsg02020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleHandlerが動根底生存確認2回への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02030 {
            get {
                return ResourceManager.GetString("stpMsg02030", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleHandlerとoracle.exeが起動しています。起動はスキップし時刻計測目始めますへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02031 {
            get {
                return ResourceManager.GetString("stpMsg02031", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exeとsicsServerHandler.exeが起動しています。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02032 {
            get {
                return ResourceManager.GetString("stpMsg02032", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exeoracleHandler.exeが動根底生存確認3回への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02033 {
            get {
                return ResourceManager.GetString("stpMsg02033", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスsicsServerHandler.exeが動根底生存確認2回への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02041 {
            get {
                return ResourceManager.GetString("stpMsg02041", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスsicsServerHandler.exeが動いていません。起動はスキップし時刻計測目始めます。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02042 {
            get {
                return ResourceManager.GetString("stpMsg02042", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスsicsServerHandler.exeが動根底生存確認3回への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02051 {
            get {
                return ResourceManager.GetString("stpMsg02051", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスsicsServerHandler.exeが動いていません。監視終了し時刻計測目始めます。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02052 {
            get {
                return ResourceManager.GetString("stpMsg02052", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exeが動根底生存確認一回めへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02060 {
            get {
                return ResourceManager.GetString("stpMsg02060", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exeが動いていません。起動はスキップし時刻計測目始めます。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02061 {
            get {
                return ResourceManager.GetString("stpMsg02061", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exeが動根底生存確認2回への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02062 {
            get {
                return ResourceManager.GetString("stpMsg02062", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exe　oracleHandler.exe内の生存確認処理に不具合がないので確認処理を使用する場合は実施しないへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02070 {
            get {
                return ResourceManager.GetString("stpMsg02070", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exeが動根底生存確認3回への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02071 {
            get {
                return ResourceManager.GetString("stpMsg02071", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exeが動いていません。監視終了し時刻計測目始めます。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02072 {
            get {
                return ResourceManager.GetString("stpMsg02072", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exeが動いています,oracle.exeが起動していません。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02073 {
            get {
                return ResourceManager.GetString("stpMsg02073", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exeが動いていません。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02075 {
            get {
                return ResourceManager.GetString("stpMsg02075", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exeHandler.exeのログ日時が監視時間以前が処理中であると仮定し処理を実施します。個別確認をすると良いへの類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02080 {
            get {
                return ResourceManager.GetString("stpMsg02080", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスoracleService.exe監視間隔使用と不具合ありを扱います。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg02081 {
            get {
                return ResourceManager.GetString("stpMsg02081", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}クライアント接続を開始します。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg03000 {
            get {
                return ResourceManager.GetString("stpMsg03000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}：ASF研磨CSV生成cvsGeneratorMotimochi32803.backup00001引数：{1}への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg03010 {
            get {
                return ResourceManager.GetString("stpMsg03010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}：ASF研磨OracleDB接続プロセスoracle.exe　Oracle.DB32引数：{1}への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg03011 {
            get {
                return ResourceManager.GetString("stpMsg03011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}：ASF研磨OracleDB接続プロセスoracleHandler.exe　Oracle.DB31引数：{1}への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg03012 {
            get {
                return ResourceManager.GetString("stpMsg03012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスtmp00000.exe　Oracle.exe.config31引数：{1}への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg03013 {
            get {
                return ResourceManager.GetString("stpMsg03013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}ASF研磨OracleDB接続プロセスtmp00000.exeが動いています。への類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string stpMsg03014 {
            get {
                return ResourceManager.GetString("stpMsg03014", resourceCulture);
            }
        }
    }
}
