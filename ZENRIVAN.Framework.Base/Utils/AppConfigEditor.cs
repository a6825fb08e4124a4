using System;
using System.Configuration;

namespace ZENRIVAN.Framework.Utils
{
    /// <summary>
    /// Writes settings into the appSettings of a config file.
    /// </summary>
    public class AppConfigEditor
    {
        private e_ConfigFileType m_eFileType;

        public AppConfigEditor(e_ConfigFileType eFileType)
        {
            m_eFileType = eFileType;
        }

        /// <summary>
        /// Adds the key, or replaces its value, and saves the file.
        /// </summary>
        public void SetValue(string sKey, string sValue)
        {
            ExeConfigurationFileMap oMap = new ExeConfigurationFileMap();
            oMap.ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            Configuration oConfig = ConfigurationManager.OpenMappedExeConfiguration(oMap, ConfigurationUserLevel.None);

            if (oConfig.AppSettings.Settings[sKey] == null)
            {
                oConfig.AppSettings.Settings.Add(sKey, sValue);
            }
            else
            {
                oConfig.AppSettings.Settings[sKey].Value = sValue;
            }
            oConfig.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
