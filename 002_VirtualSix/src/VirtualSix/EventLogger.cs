/*
 * Reports product details read from the running assembly's attributes and builds version strings
 * for named components. Every member is static and the constructor is private, so callers use the
 * class without creating it. Each attribute getter returns an empty string when its attribute is
 * absent. GetCompVersion uses the assembly version for VirtualSi and fixed numbers for the other
 * components.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using VCommon;

namespace VirtualSix
{
    /// <summary>
    /// This class publishes useful information about the
    /// currently running assembly
    /// </summary>
    public sealed class EventLogger
    {
        #region Private Fields

        // constant string of pre-release tag
        private const string VersionPrerelease = " (pre-release)";
        private const string RegistryTagWinHCA = "WinHCA";
        private const string RegistryTagZenleLixMixerDLL = "ZenleLixMixerDLL";
        private const string RegistryTagBeta = "Beta";
        private const string RegistryTagPub = "Pub";
        /// <summary>
        /// The placeholders take major, minor and build in that order, so 4, 2 and 2 give "4.2
        /// Build 2".
        /// </summary>
        private const string StringFormatVersion = "{0}.{1} Build {2}";
        #endregion


        #region Constructor/Destructor

        /// <summary>
        /// Private, so no instance can be created from outside the class.
        /// </summary>
        private EventLogger()
        {
        }

        #endregion


        #region Assembly Attribute Accessors

        public static string AssemblyCompany
        {
            get
            {
                // GetExecutingAssembly is the assembly that contains this class, and passing false
                // means attributes inherited from elsewhere are not searched.
                object[] attributes =
                    Assembly.GetExecutingAssembly().
                               GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return string.Empty;
                }
                // Only the first matching attribute is read, even if more than one is present.
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        public static string AssemblyTitle
        {
            get
            {
                object[] attributes =
                    Assembly.GetExecutingAssembly().
                              GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length == 0)
                {
                    return string.Empty;
                }
                return ((AssemblyTitleAttribute)attributes[0]).Title;
            }
        }
        public static string AssemblyProduct
        {
            get
            {
                object[] attributes =
                    Assembly.GetExecutingAssembly().
                              GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return string.Empty;
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }
        public static string AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        #endregion Assembly Attribute Accessors

        #region Registry information
        /// <summary>
        /// Get a formatted version string
        /// </summary>
        public static string GetCompVersion(EComponent componentType)
        {
            string str = string.Empty;
            // If componentType matches no case, these defaults are never formatted and the method
            // returns the empty string.
            int major = 1, minor = 1, build = 1;

            switch(componentType)
            {
                case EComponent.VirtualSi:
                    major = Assembly.GetExecutingAssembly().GetName().Version.Major;
                    minor = Assembly.GetExecutingAssembly().GetName().Version.Minor;
                    // For VirtualSi the result is the dotted four-part assembly version, not the
                    // StringFormatVersion layout used by the other cases.
                    str = AssemblyVersion;
                    break;
                    
                case EComponent.WinHca:
                    major = 4;
                    minor = 2;
                    build = 2;
                    // With major 4, minor 2 and build 2 this gives "4.2 Build 2". The values are
                    // small integers, so the current culture adds no group separators.
                    str = string.Format(System.Globalization.CultureInfo.CurrentCulture, StringFormatVersion, major, minor, build);
                    break;

                case EComponent.ZenleLixMixerDLL:
                    major = 2;
                    minor = 0;
                    build = 3;
                    // With major 2, minor 0 and build 3 this gives "2.0 Build 3".
                    str = string.Format(System.Globalization.CultureInfo.CurrentCulture, StringFormatVersion, major, minor, build);
                    break;
            }
            return str;
        }
     
        #endregion Registry information
        #region Event Logging

        public static void Log(string logText)
        {
        }

        private static bool CreateEventLogSource()
        {
            return true;
        }

        private static void GetEvents()
        {
        }
        #endregion Event Logging
    }
}
