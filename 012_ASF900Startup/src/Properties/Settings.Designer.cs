namespace ASF900Startup.Properties {
    // The wizard's settings, read from the <applicationSettings> of ASF900Startup.exe.config.
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950_EXT01")]
        public string INSTALL_CHECK_SERVICE {
            get {
                return ((string)(this["INSTALL_CHECK_SERVICE"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\ASF900\\version.txt")]
        public string INSTALL_VERSION_FILE {
            get {
                return ((string)(this["INSTALL_VERSION_FILE"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\ASF900\\batch,C:\\ASF900\\tool")]
        public string ASF900_RENAME_FOLDER {
            get {
                return ((string)(this["ASF900_RENAME_FOLDER"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\ASF900\\Contig\\Contig.exe")]
        public string DEFRAG_PROGRAM_PATH {
            get {
                return ((string)(this["DEFRAG_PROGRAM_PATH"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 Environment")]
        public string INSTALL_ENVIRONMENT {
            get {
                return ((string)(this["INSTALL_ENVIRONMENT"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PostgreSQL/postgresql.conf")]
        public string POSTGRESQL_CONF_PATH {
            get {
                return ((string)(this["POSTGRESQL_CONF_PATH"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PostgreSQL/lib")]
        public string POSTGRESQL_LIB_PATH {
            get {
                return ((string)(this["POSTGRESQL_LIB_PATH"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60000")]
        public string KILL_WAIT_TIME {
            get {
                return ((string)(this["KILL_WAIT_TIME"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public string TASK_SCH_CHECK_NUM {
            get {
                return ((string)(this["TASK_SCH_CHECK_NUM"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 Fvcheck,ASF950 check EXT01,ASF950 check MSM,ASF950 check BM,ASF950 check Shutdown")]
        public string TASK_SCH_MASTER_REGIST_NAME {
            get {
                return ((string)(this["TASK_SCH_MASTER_REGIST_NAME"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 check EXT01,ASF950 check Shutdown")]
        public string TASK_SCH_SLAVE_REGIST_NAME {
            get {
                return ((string)(this["TASK_SCH_SLAVE_REGIST_NAME"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASF950 check Shutdown")]
        public string TASK_SCH_ENABLE_NAME {
            get {
                return ((string)(this["TASK_SCH_ENABLE_NAME"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100000")]
        public string MINIMAL_PRODUCT_FACEDATA {
            get {
                return ((string)(this["MINIMAL_PRODUCT_FACEDATA"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string MINIMAL_PRODUCT_PROCDATA {
            get {
                return ((string)(this["MINIMAL_PRODUCT_PROCDATA"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("45")]
        public string MINIMAL_MAX_FACEAUTH {
            get {
                return ((string)(this["MINIMAL_MAX_FACEAUTH"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BRK_FM_HTTPS {
            get {
                return ((bool)(this["BRK_FM_HTTPS"]));
            }
        }
    }
}
