namespace ZENRIVAN.Framework.Controls.OutlookBar
{
	#region using
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	#endregion

	/// <summary>
	/// A bar of the OutlookBar: a header with its caption and, while it is the active bar, its items.
	/// </summary>
	public class Bar
	{
		private string m_Caption;
		private ItemsCollection m_Items = new ItemsCollection();
		private int m_FirstVisibleIndex = 0;
		private Rectangle m_BarRect = Rectangle.Empty;
		private Rectangle m_BarClientRect = Rectangle.Empty;

		public Bar(string caption)
		{
			m_Caption = caption;
		}

		public string Caption
		{
			get { return m_Caption; }
		}

		[Editor(typeof(ItemsCollectionEditor), typeof(UITypeEditor))]
		public ItemsCollection Items
		{
			get { return m_Items; }
		}

		/// <summary>
		/// The first item shown at the top of the bar's client area; the scroll buttons move it.
		/// </summary>
		public int FirstVisibleIndex
		{
			get { return m_FirstVisibleIndex; }
			internal set { m_FirstVisibleIndex = value; }
		}

		/// <summary>
		/// The header, as last laid out.
		/// </summary>
		public Rectangle BarRect
		{
			get { return m_BarRect; }
		}

		/// <summary>
		/// The area below the header that shows the items; empty unless the bar is active.
		/// </summary>
		public Rectangle BarClientRect
		{
			get { return m_BarClientRect; }
		}

		internal void SetRects(Rectangle barRect, Rectangle barClientRect)
		{
			m_BarRect = barRect;
			m_BarClientRect = barClientRect;
		}
	}
}
