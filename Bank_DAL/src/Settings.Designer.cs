namespace Bank_DAL {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.10.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Integrated Security=SSPI;Persist Security Info=False;User ID=AppUser;Initial Ca" +
            "talog=BankVerrichtingen;Data Source=dbhost.example\\SERVER2017")]
        public string CN {
            get {
                return ((string)(this["CN"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Integrated Security=SSPI;Persist Security Info=False;User ID=AppUser;Initial Ca" +
            "talog=Rek_TryOut;Data Source=dbhost.example\\SERVER2017")]
        public string CNTryOut {
            get {
                return ((string)(this["CNTryOut"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Integrated Security=SSPI;Persist Security Info=False;User ID=AppUser;Initial Ca" +
            "talog=Rek_Test;Data Source=dbhost.example\\SERVER2017")]
        public string CNTest {
            get {
                return ((string)(this["CNTest"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=dbserver.example,1434;Initial Catalog=RekenBoekhouding;Persist Security" +
            " Info=True;User ID=SA;Password=<password>;Pooling=true")]
        public string CNGast {
            get {
                return ((string)(this["CNGast"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Integrated Security=SSPI;Persist Security Info=False;User ID=AppUser;Initial Ca" +
            "talog=Rek_PH;Data Source=dbhost.example\\SERVER2017")]
        public string CNPH {
            get {
                return ((string)(this["CNPH"]));
            }
        }
    }
}
