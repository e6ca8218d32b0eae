/*
 * Declares the view layer's application-scoped settings and hands them out through one shared
 * instance. Each property reads its key through the base class's indexer and casts the value to
 * string. Numbers, colors, alignments and paddings are therefore all kept as text, and whoever
 * reads them must parse them. When the config file has no entry for a key, the text of its
 * DefaultSettingValue attribute is returned instead.
 */
using System.Configuration;

namespace vfd.Properties
{
    /// <summary>
    /// The application's settings; every key the views read is declared here (an undeclared key
    /// throws, which SettingService.HasKey relies on). Values come from the application's config
    /// file, the defaults below apply where it has none.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so the one object every caller shares can be read from
        /// more than one thread.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Application-scoped and without a setter, so the value can't be changed or saved at run
        /// time. It changes only by editing the config file.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("assets")]
        public string DefaultAssets
        {
            get { return (string)this["DefaultAssets"]; }
        }

        /// <summary>
        /// Kept as text like every other key, so a caller must parse it to an int before using it
        /// as a locale id.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("1033")]
        public string DefaultLCID
        {
            get { return (string)this["DefaultLCID"]; }
        }

        /// <summary>
        /// The default 0 is the value Program.Main treats as no override: only a forced locale
        /// above zero replaces the current one.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("0")]
        public string ForceLCID
        {
            get { return (string)this["ForceLCID"]; }
        }

        /// <summary>
        /// Must name a page class. The default is the hub page's type name, the same kind of string
        /// ShowPage receives.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("frm010_Main")]
        public string FirstPage
        {
            get { return (string)this["FirstPage"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("MiddleCenter")]
        public string ButtonTextAlign
        {
            get { return (string)this["ButtonTextAlign"]; }
        }

        /// <summary>
        /// Four comma-separated numbers in one string. Their parsing and order are left to the
        /// reader of the setting.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("0,0,0,0")]
        public string ButtonTextPadding
        {
            get { return (string)this["ButtonTextPadding"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("255,255,255,255")]
        public string ButtonTextColor
        {
            get { return (string)this["ButtonTextColor"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("255,0,0,0")]
        public string ICONButtonTextColor
        {
            get { return (string)this["ICONButtonTextColor"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("animation")]
        public string DefaultAnimationPath
        {
            get { return (string)this["DefaultAnimationPath"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("2")]
        public string BorderWidth
        {
            get { return (string)this["BorderWidth"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("255,0,139,188")]
        public string BorderColor
        {
            get { return (string)this["BorderColor"]; }
        }

        /// <summary>
        /// A count kept as text. Nothing here checks that it parses as a number.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("2000")]
        public string frm000_Splash_time
        {
            get { return (string)this["frm000_Splash_time"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("1.0.0")]
        public string frm000_Splash_verion
        {
            get { return (string)this["frm000_Splash_verion"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("255,64,64,64")]
        public string BackgroundColor
        {
            get { return (string)this["BackgroundColor"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("help.chm")]
        public string HelpFilename
        {
            get { return (string)this["HelpFilename"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("0")]
        public string DebugMode
        {
            get { return (string)this["DebugMode"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("0")]
        public string frm020_Configuration_EnableWizard
        {
            get { return (string)this["frm020_Configuration_EnableWizard"]; }
        }

        /// <summary>
        /// Stored as "10". The search limit only takes effect once a caller converts it to an int.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("10")]
        public string frm060_Parameters_MaxSearchRecord
        {
            get { return (string)this["frm060_Parameters_MaxSearchRecord"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("0.6")]
        public string frm070_DriveStatusFaultHistory_FaultHistory_ValuePositionPercent
        {
            get { return (string)this["frm070_DriveStatusFaultHistory_FaultHistory_ValuePositionPercent"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("0.6")]
        public string frm070_DriveStatusFaultHistory_FaultTrace_ValuePositionPercent
        {
            get { return (string)this["frm070_DriveStatusFaultHistory_FaultTrace_ValuePositionPercent"]; }
        }
    }
}
