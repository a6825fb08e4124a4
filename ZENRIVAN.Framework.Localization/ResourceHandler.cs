using System;
using System.Globalization;
using System.Resources;
using System.Threading;

namespace ZENRIVAN.Framework.Localization
{
    /// <summary>
    /// Provides localized strings from the assembly's resource tables.
    /// </summary>
    public abstract class ResourceHandler
    {
        /// <summary>
        /// The private constructor and abstract modifier together prevent instantiation; only the
        /// static members are used.
        /// </summary>
        private ResourceHandler()
        {

        }

        /// <summary>
        /// Returns logging-level string localized based on the Culture Info's language
        /// </summary>
        /// <param name="sInputString">String to localize</param>
        /// <returns>Localized String</returns>
        public static String GetLoggingLocalizedString(String sInputString)
        {
            // A new ResourceManager is built on every call; the base name must match the embedded
            // resource name exactly or lookups throw MissingManifestResourceException.
            ResourceManager oRM = new ResourceManager("ZENRIVAN.Framework.Localization.Logging.Resources", System.Reflection.Assembly.GetExecutingAssembly());
            return _LocalizeString(oRM, sInputString);
        }

        /// <summary>
        /// Returns Client-level string localized based on the Culture Info's language
        /// </summary>
        /// <param name="sInputString">String to localize</param>
        /// <returns>Localized String</returns>
        public static String GetClientLocalizedString(String sInputString)
        {
            ResourceManager oRM = new ResourceManager("ZENRIVAN.Framework.Localization.Client.Resources", System.Reflection.Assembly.GetExecutingAssembly());
            return _LocalizeString(oRM, sInputString);
        }

        /// <summary>
        /// Returns Localized string
        /// </summary>
        /// <param name="sInputString">String to localize</param>
        /// <returns>Localized string</returns>
        public static String GetLocalizedString(String sInputString)
        {
            ResourceManager oRM = new ResourceManager("ZENRIVAN.Framework.Localization.General.Resources", System.Reflection.Assembly.GetExecutingAssembly());
            return _LocalizeString(oRM, sInputString);
        }

        /// <summary>
        /// Returns Localized string
        /// </summary>
        /// <param name="sInputString">String to localize</param>
        /// <returns>Localized string</returns>
        private static String _LocalizeString(ResourceManager oRM, String sInputString)
        {
            // grab the current culture and pass it into the GetString
            CultureInfo oCulture = Thread.CurrentThread.CurrentCulture;

            // key names may differ in case - ignore case on lookup
            oRM.IgnoreCase = true;
            // Lookup follows CurrentCulture rather than CurrentUICulture, so it falls back through
            // parent cultures to the neutral resources.
            String sReturnString = oRM.GetString(sInputString, oCulture);

            if (sReturnString == null)
            {
                // When the key has no entry, the message is built from this format resource with
                // the requested key as argument {0}; it is looked up in the same table and culture
                // as the missed key.
                sReturnString = String.Format(oRM.GetString("SID_StringNotLocalized_FORMAT", oCulture), sInputString);
            }
            return sReturnString;
        }
    }
}
