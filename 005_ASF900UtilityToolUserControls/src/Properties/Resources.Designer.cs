namespace ASF900UtilityTool.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ASF900UtilityTool.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Unknown に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg9200 {
            get {
                return ResourceManager.GetString("msg9200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Starting に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg9201 {
            get {
                return ResourceManager.GetString("msg9201", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Running に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg9202 {
            get {
                return ResourceManager.GetString("msg9202", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Stopping に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg9203 {
            get {
                return ResourceManager.GetString("msg9203", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Stopped に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg9204 {
            get {
                return ResourceManager.GetString("msg9204", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pausing に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg9205 {
            get {
                return ResourceManager.GetString("msg9205", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Paused に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg9206 {
            get {
                return ResourceManager.GetString("msg9206", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Resuming に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string msg9207 {
            get {
                return ResourceManager.GetString("msg9207", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Warning に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string dmsg0030 {
            get {
                return ResourceManager.GetString("dmsg0030", resourceCulture);
            }
        }
    }
}
