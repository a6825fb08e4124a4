namespace ZENRIVAN.Framework.Utils
{
    /// <summary>
    /// The config file that AppConfigEditor writes.
    /// </summary>
    public enum e_ConfigFileType
    {
        /// <summary>The running program's own config file.</summary>
        App = 0
    }
}
