namespace ZENRIVAN.Framework.Controls.OutlookBar
{
	/// <summary>
	/// Specifies styles when displaying the items' content.
	/// </summary>
	
	public enum ItemsStyle
	{
		/// <summary>
		/// Shows all the item's content.
		/// </summary>
		FullSelect = 1,

		/// <summary>
		/// Shows only the item's image.
		/// </summary>
		IconSelect = 2,
		
		/// <summary>
		/// Verifica ItemsStyle e decide qual ItemsSelection padr?o usar.
		/// </summary>
		UseDefault = 7
	}
}
