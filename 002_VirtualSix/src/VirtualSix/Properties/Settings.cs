/*
 * Each property reads and writes a boxed value through ApplicationSettingsBase's string indexer,
 * under a key that must match the property's own name. When no stored value exists, the base class
 * converts the DefaultSettingValue string to the property's type. All callers share one instance
 * reached through Default.
 */
using System.Configuration;

namespace VirtualSix.Properties
{
    /// <summary>
    /// The program's user settings: the main window's and the touchscreens' places, the most recent
    /// console and show files, the panel layout and whether the last run ended normally. They are
    /// stored per user; Save writes them.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that its values are accessed under a lock when
        /// several threads use it; every caller gets this one wrapper.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Returns the same object on every call, so a value set through it is seen by every later
        /// read in the process.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Left, top, width and height each default to -1; the indexer converts the string "-1" to
        /// a double the first time it is read.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double ApplicationLeft
        {
            // The getter unboxes with a direct cast, so a stored value of any other type would
            // throw InvalidCastException here on read.
            get { return (double)this["ApplicationLeft"]; }
            set { this["ApplicationLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double ApplicationTop
        {
            get { return (double)this["ApplicationTop"]; }
            set { this["ApplicationTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double ApplicationWidth
        {
            get { return (double)this["ApplicationWidth"]; }
            set { this["ApplicationWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public double ApplicationHeight
        {
            get { return (double)this["ApplicationHeight"]; }
            set { this["ApplicationHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ApplicationWindowState
        {
            get { return (int)this["ApplicationWindowState"]; }
            set { this["ApplicationWindowState"] = value; }
        }

        /// <summary>
        /// A single recent console slot, kept as an int, beside nine recent file paths in MRUFile1
        /// to MRUFile9.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int MRUConsole1
        {
            get { return (int)this["MRUConsole1"]; }
            set { this["MRUConsole1"] = value; }
        }

        /// <summary>
        /// The file slots are separate properties rather than a list, so adding a tenth needs a new
        /// property with its own matching key string.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string MRUFile1
        {
            get { return (string)this["MRUFile1"]; }
            set { this["MRUFile1"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string MRUFile2
        {
            get { return (string)this["MRUFile2"]; }
            set { this["MRUFile2"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string MRUFile3
        {
            get { return (string)this["MRUFile3"]; }
            set { this["MRUFile3"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string MRUFile4
        {
            get { return (string)this["MRUFile4"]; }
            set { this["MRUFile4"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string MRUFile5
        {
            get { return (string)this["MRUFile5"]; }
            set { this["MRUFile5"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string MRUFile6
        {
            get { return (string)this["MRUFile6"]; }
            set { this["MRUFile6"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string MRUFile7
        {
            get { return (string)this["MRUFile7"]; }
            set { this["MRUFile7"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string MRUFile8
        {
            get { return (string)this["MRUFile8"]; }
            set { this["MRUFile8"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string MRUFile9
        {
            get { return (string)this["MRUFile9"]; }
            set { this["MRUFile9"] = value; }
        }

        /// <summary>
        /// With no stored value this reads false, so a first run looks the same as a run after one
        /// that did not end normally.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool NormalExit
        {
            get { return (bool)this["NormalExit"]; }
            set { this["NormalExit"] = value; }
        }

        /// <summary>
        /// A single string setting; the layout is saved and restored as whatever text the caller
        /// puts here.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PanelLayout
        {
            get { return (string)this["PanelLayout"]; }
            set { this["PanelLayout"] = value; }
        }

        /// <summary>
        /// The touchscreen's left and top default to 100, unlike the main window's -1 defaults.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("100")]
        public double TouchscreenLeft
        {
            get { return (double)this["TouchscreenLeft"]; }
            set { this["TouchscreenLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("100")]
        public double TouchscreenTop
        {
            get { return (double)this["TouchscreenTop"]; }
            set { this["TouchscreenTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int TouchscreenWindowState
        {
            get { return (int)this["TouchscreenWindowState"]; }
            set { this["TouchscreenWindowState"] = value; }
        }

        /// <summary>
        /// A second set of touchscreen values under their own keys, with the same defaults as
        /// TouchscreenLeft, TouchscreenTop and TouchscreenWindowState, so changing one set leaves
        /// the other as it was.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("100")]
        public double ZenleLixTouchscreenLeft
        {
            get { return (double)this["ZenleLixTouchscreenLeft"]; }
            set { this["ZenleLixTouchscreenLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("100")]
        public double ZenleLixTouchscreenTop
        {
            get { return (double)this["ZenleLixTouchscreenTop"]; }
            set { this["ZenleLixTouchscreenTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int ZenleLixTouchscreenWindowState
        {
            get { return (int)this["ZenleLixTouchscreenWindowState"]; }
            set { this["ZenleLixTouchscreenWindowState"] = value; }
        }
    }
}
