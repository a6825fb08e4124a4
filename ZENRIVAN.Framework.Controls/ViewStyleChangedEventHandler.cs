namespace ZENRIVAN.Framework.Controls
{
    #region using
	using System.Windows.Forms;
    #endregion

    /// <summary>
    /// Represents the method that will handle the events.
    /// </summary>
    public delegate void ViewStyleChangedEventHandler(object sender, ViewStyle_EventArgs e);
}
