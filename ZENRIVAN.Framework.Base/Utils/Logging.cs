/*
 * Appends timestamped lines to Log.txt in the program's base directory. Each public method builds
 * its text and hands it to Write with a level of ERROR or WARN. The text can first be taken as a
 * localized format from ResourceHandler and filled with replacements.
 */
using System;
using System.IO;

using ZENRIVAN.Framework.Localization;

namespace ZENRIVAN.Framework.Utils
{
    /// <summary>
    /// Writes warnings and exceptions to a plain text log beside the program.
    /// </summary>
    public sealed class Logging
    {
        private Logging() {}

        private static readonly object ms_Lock = new object();

        public static string LogFileName
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log.txt"); }
        }

        public static void LogException(Exception ex)
        {
            Write("ERROR", ex.ToString());
        }

        public static void LogException(string sMessage, Exception ex, string[] arrReplacements)
        {
            // This three-argument form always treats sMessage as a Logging resource key.
            LogException(sMessage, ex, arrReplacements, true);
        }

        /// <summary>
        /// When localizing, sMessage is a resource key of the Logging table whose text is a format
        /// filled with arrReplacements.
        /// </summary>
        public static void LogException(string sMessage, Exception ex, string[] arrReplacements, bool bUseResourceManager)
        {
            Write("ERROR", Format(sMessage, arrReplacements, bUseResourceManager) + Environment.NewLine + ex.ToString());
        }

        public static void LogWarnMessage(string sMessage, string[] arrReplacements)
        {
            Write("WARN", Format(sMessage, arrReplacements, true));
        }

        private static string Format(string sMessage, string[] arrReplacements, bool bUseResourceManager)
        {
            string sText = bUseResourceManager ? ResourceHandler.GetLoggingLocalizedString(sMessage) : sMessage;
            // With null replacements the text is used as it is, so braces in it are not read as
            // placeholders. Otherwise the array fills {0}, {1} and so on, in order.
            return arrReplacements == null ? sText : String.Format(sText, arrReplacements);
        }

        private static void Write(string sLevel, string sText)
        {
            // The lock stops writers in this process from appending at the same time.
            // AppendAllText creates the file when it does not exist yet.
            lock (ms_Lock)
            {
                File.AppendAllText(LogFileName, String.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, sLevel, sText, Environment.NewLine));
            }
        }
    }
}
