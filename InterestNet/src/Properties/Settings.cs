namespace InterestNet.Properties {

    // Hosts of the LAP service that IRSGetData.call_lap falls back to, for server code 0 and 1.
    // Both point at this machine unless InterestNet.exe.config names other hosts.
    internal sealed partial class Settings {

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string LapHostDev {
            get {
                return ((string)(this["LapHostDev"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string LapHostProd {
            get {
                return ((string)(this["LapHostProd"]));
            }
        }
    }
}
