namespace ZENRIVAN.Framework.Controls.OutlookBar
{
    #region using
	using System.Windows.Forms;
    #endregion

    /// <summary>
    /// Represents the method that will handle the events.
    /// </summary>
    public delegate void ItemClickedEventHandler(object sender, ItemClicked_EventArgs e);
}
