namespace ZENRIVAN.Framework.Controls.OutlookBar
{
	#region using
	using System.Drawing;
	#endregion

	/// <summary>
	/// An item of a Bar: caption, image index into the OutlookBar's ImageList and a user Tag.
	/// </summary>
	public class Item
	{
		private string m_Caption;
		private int m_ImageIndex;
		private object m_Tag;
		private Rectangle m_Bounds = Rectangle.Empty;

		public Item(string caption, int imageIndex, object tag)
		{
			m_Caption = caption;
			m_ImageIndex = imageIndex;
			m_Tag = tag;
		}

		public string Caption
		{
			get { return m_Caption; }
		}

		public int ImageIndex
		{
			get { return m_ImageIndex; }
		}

		public object Tag
		{
			get { return m_Tag; }
		}

		/// <summary>
		/// Where the OutlookBar last laid the item out; empty while it is not shown.
		/// </summary>
		public Rectangle Bounds
		{
			get { return m_Bounds; }
		}

		internal void SetBounds(Rectangle bounds)
		{
			m_Bounds = bounds;
		}
	}
}
