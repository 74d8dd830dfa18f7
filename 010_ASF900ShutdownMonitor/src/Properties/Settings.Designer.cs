namespace ASF900ShutdownMonitor.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950_PPS,ASF950_MSM")]
        public string ASF900_LOGCHECK_SVC {
            get {
                return ((string)(this["ASF900_LOGCHECK_SVC"]));
            }
            set {
                this["ASF900_LOGCHECK_SVC"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0,0,25,0,0")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("60000")]
        public string PROCESS_CHECK_INTERVAL {
            get {
                return ((string)(this["PROCESS_CHECK_INTERVAL"]));
            }
            set {
                this["PROCESS_CHECK_INTERVAL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MDDB close done.")]
        public string LOG_STOP_CHAR1 {
            get {
                return ((string)(this["LOG_STOP_CHAR1"]));
            }
            set {
                this["LOG_STOP_CHAR1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("metaStrageManager shutdown prosess done.")]
        public string LOG_STOP_CHAR2 {
            get {
                return ((string)(this["LOG_STOP_CHAR2"]));
            }
            set {
                this["LOG_STOP_CHAR2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950_EXT01,ASF950_EXT06,ASF950_IOManager,ASF950_PPS,ASF950_MSM,ASF950_BRK01," +
            "ASF950_BRK03,ASF950_BrokerManager,ASF950_Redis,ASF950_httpd")]
        public string ASF900_SERVICE_NAME {
            get {
                return ((string)(this["ASF900_SERVICE_NAME"]));
            }
            set {
                this["ASF900_SERVICE_NAME"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string LOG_CHECK_LEVEL {
            get {
                return ((string)(this["LOG_CHECK_LEVEL"]));
            }
            set {
                this["LOG_CHECK_LEVEL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public string TASK_SCH_CHECK_NUM {
            get {
                return ((string)(this["TASK_SCH_CHECK_NUM"]));
            }
            set {
                this["TASK_SCH_CHECK_NUM"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 Fvcheck,ASF950 check EXT01,ASF950 check MSM,ASF950 check BM,ASF950 check " +
            "Shutdown,ASF950 check BRK01,ASF950 check BRK03,ASF950 check EXT06,ASF950 check IO" +
            "Manager,ASF950 check PPS")]
        public string TASK_SCH_DISABLE_NAME {
            get {
                return ((string)(this["TASK_SCH_DISABLE_NAME"]));
            }
            set {
                this["TASK_SCH_DISABLE_NAME"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASFCheckFv")]
        public string TASK_SCH_STOP_PROGRAM {
            get {
                return ((string)(this["TASK_SCH_STOP_PROGRAM"]));
            }
            set {
                this["TASK_SCH_STOP_PROGRAM"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("postgresql-x64-10")]
        public string POSTGRESQL_SERVICE_NAME {
            get {
                return ((string)(this["POSTGRESQL_SERVICE_NAME"]));
            }
            set {
                this["POSTGRESQL_SERVICE_NAME"] = value;
            }
        }
    }
}
