/*
 * A typed list of a bar's items. Each Add builds the Item and returns it; the two-argument form
 * gives it a null Tag.
 */
namespace ZENRIVAN.Framework.Controls.OutlookBar
{
	#region using
	using System.Collections;
	#endregion

	public class ItemsCollection : CollectionBase
	{
		public Item this[int index]
		{
			get { return (Item)List[index]; }
		}

		public Item Add(string caption, int imageIndex)
		{
			return Add(caption, imageIndex, null);
		}

		public Item Add(string caption, int imageIndex, object tag)
		{
			Item item = new Item(caption, imageIndex, tag);
			List.Add(item);
			return item;
		}
	}
}
