using System;
using System.Configuration;
using System.Windows.Forms;

using static ZENRIVAN.Framework.Base.Enums;

namespace ZENRIVAN.Framework.Utils
{
    /// <summary>
    /// Application values: the product's name and version, set by the program when it starts, and
    /// the settings of the program's config file (appSettings).
    /// </summary>
    public sealed class AppConfig
    {
        private AppConfig() {}

        private static string m_ProductName = string.Empty;
        private static string m_ProductVersion = string.Empty;

        public static string ProductName
        {
            get { return m_ProductName; }
            set { m_ProductName = value; }
        }

        public static string ProductVersion
        {
            get { return m_ProductVersion; }
            set { m_ProductVersion = value; }
        }

        /// <summary>
        /// The company named in the program's assembly information.
        /// </summary>
        public static string ProductCompany
        {
            get { return Application.CompanyName; }
        }

        /// <summary>
        /// Null when the config file holds no key.
        /// </summary>
        public static string LicenseKey
        {
            get { return GetSetting("LicenseKey"); }
        }

        /// <summary>
        /// Null when the config file holds no company name.
        /// </summary>
        public static string CompanyName
        {
            get { return GetSetting("CompanyName"); }
        }

        public static e_DbType DatabaseType
        {
            get { return (e_DbType)Enum.Parse(typeof(e_DbType), GetSetting("DatabaseType"), true); }
        }

        public static string ConnectionString
        {
            get { return GetSetting("ConnectionString"); }
        }

        private static string GetSetting(string sName)
        {
            return ConfigurationManager.AppSettings[sName];
        }
    }
}
