namespace ASF900UtilityTool.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NOT_INSTALL_CHECK {
            get {
                return ((bool)(this["NOT_INSTALL_CHECK"]));
            }
            set {
                this["NOT_INSTALL_CHECK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0,0,0,25,0")]
        public string PROCESS_WAIT_TIME {
            get {
                return ((string)(this["PROCESS_WAIT_TIME"]));
            }
            set {
                this["PROCESS_WAIT_TIME"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950_PPS")]
        public string PPS_TASK {
            get {
                return ((string)(this["PPS_TASK"]));
            }
            set {
                this["PPS_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 check PPS")]
        public string PPS_MONITOR_TASK {
            get {
                return ((string)(this["PPS_MONITOR_TASK"]));
            }
            set {
                this["PPS_MONITOR_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950_EXT01")]
        public string EXT01_TASK {
            get {
                return ((string)(this["EXT01_TASK"]));
            }
            set {
                this["EXT01_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 check EXT01")]
        public string EXT01_MONITOR_TASK {
            get {
                return ((string)(this["EXT01_MONITOR_TASK"]));
            }
            set {
                this["EXT01_MONITOR_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 Fvcheck")]
        public string FVC_MONITOR_TASK {
            get {
                return ((string)(this["FVC_MONITOR_TASK"]));
            }
            set {
                this["FVC_MONITOR_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950_MSM")]
        public string MSM_TASK {
            get {
                return ((string)(this["MSM_TASK"]));
            }
            set {
                this["MSM_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 check MSM")]
        public string MSM_MONITOR_TASK {
            get {
                return ((string)(this["MSM_MONITOR_TASK"]));
            }
            set {
                this["MSM_MONITOR_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950_BrokerManager")]
        public string BM_TASK {
            get {
                return ((string)(this["BM_TASK"]));
            }
            set {
                this["BM_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 check BM")]
        public string BM_MONITOR_TASK {
            get {
                return ((string)(this["BM_MONITOR_TASK"]));
            }
            set {
                this["BM_MONITOR_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950_BRK01")]
        public string BRK01_TASK {
            get {
                return ((string)(this["BRK01_TASK"]));
            }
            set {
                this["BRK01_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 check BRK01")]
        public string BRK01_MONITOR_TASK {
            get {
                return ((string)(this["BRK01_MONITOR_TASK"]));
            }
            set {
                this["BRK01_MONITOR_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950_BRK03")]
        public string BRK03_TASK {
            get {
                return ((string)(this["BRK03_TASK"]));
            }
            set {
                this["BRK03_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 check BRK03")]
        public string BRK03_MONITOR_TASK {
            get {
                return ((string)(this["BRK03_MONITOR_TASK"]));
            }
            set {
                this["BRK03_MONITOR_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950_EXT06")]
        public string EXT06_TASK {
            get {
                return ((string)(this["EXT06_TASK"]));
            }
            set {
                this["EXT06_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 check EXT06")]
        public string EXT06_MONITOR_TASK {
            get {
                return ((string)(this["EXT06_MONITOR_TASK"]));
            }
            set {
                this["EXT06_MONITOR_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950_IOManager")]
        public string IOM_TASK {
            get {
                return ((string)(this["IOM_TASK"]));
            }
            set {
                this["IOM_TASK"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 check IOManager")]
        public string IOM_MONITOR_TASK {
            get {
                return ((string)(this["IOM_MONITOR_TASK"]));
            }
            set {
                this["IOM_MONITOR_TASK"] = value;
            }
        }
    }
}
