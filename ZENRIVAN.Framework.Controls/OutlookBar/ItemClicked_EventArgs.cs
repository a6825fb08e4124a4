namespace ZENRIVAN.Framework.Controls.OutlookBar
{
	#region using
	using System;
	#endregion

	/// <summary>
	/// Event data for ItemClicked: the item that was clicked.
	/// </summary>
	public class ItemClicked_EventArgs : EventArgs
	{
		private Item m_Item;

		public ItemClicked_EventArgs(Item item)
		{
			m_Item = item;
		}

		public Item Item
		{
			get { return m_Item; }
		}
	}
}
