using System.Configuration;

namespace JumboTimer.Properties
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.6.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        // The open timers' attributes, collected by MainWindow.CollateTimers; not a stored setting.
        public global::System.Collections.Generic.List<TimerAttribs> timerAttribsList { get; set; } = new global::System.Collections.Generic.List<TimerAttribs>();
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int refreshPeriod {
            get {
                return ((int)(this["refreshPeriod"]));
            }
            set {
                this["refreshPeriod"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int fadeInterval {
            get {
                return ((int)(this["fadeInterval"]));
            }
            set {
                this["fadeInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double m_horizontalFontScale {
            get {
                return ((double)(this["m_horizontalFontScale"]));
            }
            set {
                this["m_horizontalFontScale"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double m_verticalFontScale {
            get {
                return ((double)(this["m_verticalFontScale"]));
            }
            set {
                this["m_verticalFontScale"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF000000")]
        public global::System.Windows.Media.Color DefaultBackgroundColor {
            get {
                return ((global::System.Windows.Media.Color)(this["DefaultBackgroundColor"]));
            }
            set {
                this["DefaultBackgroundColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF2F4F4F")]
        public global::System.Windows.Media.Color DefaultBorderColor {
            get {
                return ((global::System.Windows.Media.Color)(this["DefaultBorderColor"]));
            }
            set {
                this["DefaultBorderColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF2F4F4F")]
        public global::System.Windows.Media.Color DefaultTitleColor {
            get {
                return ((global::System.Windows.Media.Color)(this["DefaultTitleColor"]));
            }
            set {
                this["DefaultTitleColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF00C000")]
        public global::System.Windows.Media.Color DefaultDigitsColor {
            get {
                return ((global::System.Windows.Media.Color)(this["DefaultDigitsColor"]));
            }
            set {
                this["DefaultDigitsColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF1C2A1C")]
        public global::System.Windows.Media.Color DefaultInactiveSegmentsColor {
            get {
                return ((global::System.Windows.Media.Color)(this["DefaultInactiveSegmentsColor"]));
            }
            set {
                this["DefaultInactiveSegmentsColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Dark")]
        public string DefaultColorName {
            get {
                return ((string)(this["DefaultColorName"]));
            }
            set {
                this["DefaultColorName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Microsoft Sans Serif, 8.25pt")]
        public global::System.Drawing.Font DefaultFont {
            get {
                return ((global::System.Drawing.Font)(this["DefaultFont"]));
            }
            set {
                this["DefaultFont"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>alarm.wav</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection BundledWAVs {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["BundledWAVs"]));
            }
            set {
                this["BundledWAVs"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime whenWindowsLastSaved {
            get {
                return ((global::System.DateTime)(this["whenWindowsLastSaved"]));
            }
            set {
                this["whenWindowsLastSaved"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string lastAudioDir {
            get {
                return ((string)(this["lastAudioDir"]));
            }
            set {
                this["lastAudioDir"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool HideIcons {
            get {
                return ((bool)(this["HideIcons"]));
            }
            set {
                this["HideIcons"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool HideTimersOnExit {
            get {
                return ((bool)(this["HideTimersOnExit"]));
            }
            set {
                this["HideTimersOnExit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool GlobalHotkeys {
            get {
                return ((bool)(this["GlobalHotkeys"]));
            }
            set {
                this["GlobalHotkeys"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool hk1Enabled {
            get {
                return ((bool)(this["hk1Enabled"]));
            }
            set {
                this["hk1Enabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("121")]
        public int hk1Key {
            get {
                return ((int)(this["hk1Key"]));
            }
            set {
                this["hk1Key"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int hk1Modifiers {
            get {
                return ((int)(this["hk1Modifiers"]));
            }
            set {
                this["hk1Modifiers"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool hk2Enabled {
            get {
                return ((bool)(this["hk2Enabled"]));
            }
            set {
                this["hk2Enabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("122")]
        public int hk2Key {
            get {
                return ((int)(this["hk2Key"]));
            }
            set {
                this["hk2Key"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int hk2Modifiers {
            get {
                return ((int)(this["hk2Modifiers"]));
            }
            set {
                this["hk2Modifiers"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool hk3Enabled {
            get {
                return ((bool)(this["hk3Enabled"]));
            }
            set {
                this["hk3Enabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("123")]
        public int hk3Key {
            get {
                return ((int)(this["hk3Key"]));
            }
            set {
                this["hk3Key"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int hk3Modifiers {
            get {
                return ((int)(this["hk3Modifiers"]));
            }
            set {
                this["hk3Modifiers"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowOpenPopups {
            get {
                return ((bool)(this["ShowOpenPopups"]));
            }
            set {
                this["ShowOpenPopups"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ClosedPopup {
            get {
                return ((bool)(this["ClosedPopup"]));
            }
            set {
                this["ClosedPopup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100,100")]
        public global::System.Windows.Point DefaultAlarmPoint {
            get {
                return ((global::System.Windows.Point)(this["DefaultAlarmPoint"]));
            }
            set {
                this["DefaultAlarmPoint"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TrialActivated {
            get {
                return ((bool)(this["TrialActivated"]));
            }
            set {
                this["TrialActivated"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FrustrateTrial {
            get {
                return ((bool)(this["FrustrateTrial"]));
            }
            set {
                this["FrustrateTrial"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PRO {
            get {
                return ((bool)(this["PRO"]));
            }
            set {
                this["PRO"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int trf_countRuns {
            get {
                return ((int)(this["trf_countRuns"]));
            }
            set {
                this["trf_countRuns"] = value;
            }
        }
    }
}
