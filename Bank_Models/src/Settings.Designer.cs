namespace Bank_Models {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Integrated Security=SSPI;Persist Security Info=False;User ID=appuser;Initial Catalog=" +
            "BankVerrichtingen;Data Source=dbserver.example\\SERVER2017")]
        public string CN {
            get {
                return ((string)(this["CN"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Integrated Security=SSPI;Persist Security Info=False;User ID=appuser;Initial Catalog=R" +
            "ek_Eigenaar;Data Source=dbserver.example\\SERVER2017")]
        public string CNPH {
            get {
                return ((string)(this["CNPH"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Integrated Security=SSPI;Persist Security Info=False;User ID=appuser;Initial Catalog=R" +
            "ek_TryOut;Data Source=dbserver.example\\SERVER2017")]
        public string CNTryOut {
            get {
                return ((string)(this["CNTryOut"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Integrated Security=SSPI;Persist Security Info=False;User ID=appuser;Initial Catalog=R" +
            "ek_Test;Data Source=dbserver.example\\SERVER2017")]
        public string CNTest {
            get {
                return ((string)(this["CNTest"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CNGast {
            get {
                return ((string)(this["CNGast"]));
            }
        }
    }
}
