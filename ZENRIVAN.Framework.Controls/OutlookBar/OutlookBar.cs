/*
 * Draws and drives a stack of bars. LayoutBars computes every header, item and scroll-button
 * rectangle from the current size and the active bar, and it runs at the start of each paint and
 * each mouse event. The rectangles stored on Bar and Item therefore reflect the state at the
 * latest of those events. Mouse down handles scrolling at once, and mouse up either switches the
 * active bar or raises ItemClicked.
 */
namespace ZENRIVAN.Framework.Controls.OutlookBar
{
	#region using
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	#endregion

	/// <summary>
	/// A navigation bar in the Outlook style: bar headers stacked above and below the active bar,
	/// whose items show as an image with the caption under it. Clicks are resolved through HitInfo.
	/// </summary>
	public class OutlookBar : Control
	{
		#region Member Variables
		private const int c_iBarHeight = 24;
		private const int c_iScrollBtnSize = 16;

		private BarsCollection m_Bars = new BarsCollection();
		private int m_iActiveBar = 0;
		private ImageList m_ImageList = null;
		private Rectangle m_UpScrollBtnRect = Rectangle.Empty;
		private Rectangle m_DownScrollBtnRect = Rectangle.Empty;
		private bool m_bUpScrollBtnVisible = false;
		private bool m_bDownScrollBtnVisible = false;
		private HitInfo m_MouseDownHit = null;
		#endregion Member Variables

		public event ItemClickedEventHandler ItemClicked;

		#region Constructors
		public OutlookBar()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = SystemColors.ControlDark;
		}
		#endregion Constructors

		#region Properties
		public BarsCollection Bars
		{
			get { return m_Bars; }
		}

		/// <summary>
		/// The bar whose items are shown; the first bar until another header is clicked.
		/// </summary>
		public Bar ActiveBar
		{
			// Null while the collection is empty or the index is past its end.
			get { return m_iActiveBar < m_Bars.Count ? m_Bars[m_iActiveBar] : null; }
		}

		public ImageList ImageList
		{
			get { return m_ImageList; }
			set { m_ImageList = value; Invalidate(); }
		}

		public bool IsUpScrollBtnVisible
		{
			get { return m_bUpScrollBtnVisible; }
		}

		public bool IsDownScrollBtnVisible
		{
			get { return m_bDownScrollBtnVisible; }
		}

		public Rectangle UpScrollBtnRect
		{
			get { return m_UpScrollBtnRect; }
		}

		public Rectangle DownScrollBtnRect
		{
			get { return m_DownScrollBtnRect; }
		}
		#endregion Properties

		#region Layout
		private int ItemHeight
		{
			// Image height, or 32 without an ImageList, plus the font height and 12 pixels of
			// padding. With a 13-pixel font and no list, that is 32 + 13 + 12 = 57.
			get { return (m_ImageList != null ? m_ImageList.ImageSize.Height : 32) + Font.Height + 12; }
		}

		/// <summary>
		/// Places the headers of the bars up to the active one at the top and the rest at the
		/// bottom, the active bar's visible items between them, and the scroll buttons when needed.
		/// </summary>
		private void LayoutBars()
		{
			int iCount = m_Bars.Count;
			m_bUpScrollBtnVisible = false;
			m_bDownScrollBtnVisible = false;
			for (int i = 0; i < iCount; i++)
			{
				Bar bar = m_Bars[i];
				// Headers up to the active one stack from the top, and later ones stack from the
				// bottom. With 3 bars, the active index 1 and a height of 300, the tops are 0, 24
				// and 276.
				int iTop = i <= m_iActiveBar ? i * c_iBarHeight : Height - (iCount - i) * c_iBarHeight;
				Rectangle client = Rectangle.Empty;
				if (i == m_iActiveBar)
				{
					// The client area takes the height that all headers leave. In that example it
					// is 300 - 3 * 24 = 228 pixels, from top 48 to 276. Math.Max holds it at 0
					// when the control is shorter than its headers.
					client = new Rectangle(0, iTop + c_iBarHeight, Width, Math.Max(0, Height - iCount * c_iBarHeight));
				}
				bar.SetRects(new Rectangle(0, iTop, Width, c_iBarHeight), client);

				int iItemTop = client.Top + 4;
				for (int j = 0; j < bar.Items.Count; j++)
				{
					// Items of inactive bars, and items scrolled above the top, get empty bounds
					// so their old rectangles do not linger.
					if (i != m_iActiveBar || j < bar.FirstVisibleIndex)
					{
						bar.Items[j].SetBounds(Rectangle.Empty);
						continue;
					}
					bar.Items[j].SetBounds(new Rectangle(client.Left, iItemTop, client.Width, ItemHeight));
					iItemTop += ItemHeight;
				}
				if (i == m_iActiveBar)
				{
					m_bUpScrollBtnVisible = bar.FirstVisibleIndex > 0;
					// Items are also placed past the client bottom, and painting clips them. Four
					// 57-pixel items starting at 52 end at 280, which is past 276, so the down
					// button shows.
					m_bDownScrollBtnVisible = iItemTop > client.Bottom;
					m_UpScrollBtnRect = new Rectangle(client.Right - c_iScrollBtnSize - 4, client.Top + 4, c_iScrollBtnSize, c_iScrollBtnSize);
					m_DownScrollBtnRect = new Rectangle(client.Right - c_iScrollBtnSize - 4, client.Bottom - c_iScrollBtnSize - 4, c_iScrollBtnSize, c_iScrollBtnSize);
				}
			}
		}
		#endregion Layout

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			LayoutBars();
			Graphics g = e.Graphics;
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			for (int i = 0; i < m_Bars.Count; i++)
			{
				Bar bar = m_Bars[i];
				ControlPaint.DrawButton(g, bar.BarRect, ButtonState.Normal);
				g.DrawString(bar.Caption, Font, SystemBrushes.ControlText, bar.BarRect, format);
			}

			Bar active = ActiveBar;
			if (active != null)
			{
				// Clipping stops items that run past the client area from drawing over the lower
				// headers.
				g.SetClip(active.BarClientRect);
				for (int i = active.FirstVisibleIndex; i < active.Items.Count; i++)
				{
					Item item = active.Items[i];
					Rectangle r = item.Bounds;
					if (m_ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < m_ImageList.Images.Count)
					{
						// Centres the image across the item. With a width of 120 and a 32-pixel
						// image, it is drawn at Left + 44.
						m_ImageList.Draw(g, r.Left + (r.Width - m_ImageList.ImageSize.Width) / 2, r.Top + 4, item.ImageIndex);
					}
					Rectangle captionRect = new Rectangle(r.Left, r.Bottom - Font.Height - 6, r.Width, Font.Height + 2);
					g.DrawString(item.Caption, Font, Brushes.White, captionRect, format);
				}
				if (m_bUpScrollBtnVisible)
					ControlPaint.DrawScrollButton(g, m_UpScrollBtnRect, ScrollButton.Up, ButtonState.Normal);
				if (m_bDownScrollBtnVisible)
					ControlPaint.DrawScrollButton(g, m_DownScrollBtnRect, ScrollButton.Down, ButtonState.Normal);
				g.ResetClip();
			}
			format.Dispose();
		}
		#endregion Painting

		#region Mouse
		/// <summary>
		/// A scroll button acts when pressed; a header or an item when the button is released over
		/// the same object it was pressed on.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// LayoutBars runs first so the hit is taken against rectangles that match the current
			// size and scroll position.
			LayoutBars();
			m_MouseDownHit = new HitInfo(new Point(e.X, e.Y), this);
			if (m_MouseDownHit.HittedObject == HittedObject.UpScrollButton)
			{
				// Moving FirstVisibleIndex changes which item LayoutBars places at the top on the
				// next paint.
				ActiveBar.FirstVisibleIndex--;
				Invalidate();
			}
			else if (m_MouseDownHit.HittedObject == HittedObject.DownScrollButton)
			{
				ActiveBar.FirstVisibleIndex++;
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			LayoutBars();
			HitInfo hit = new HitInfo(new Point(e.X, e.Y), this);
			if (!hit.Compare(m_MouseDownHit))
				return;

			if (hit.HittedObject == HittedObject.Bar)
			{
				// Switching bars keeps each bar's own FirstVisibleIndex, so a bar comes back
				// scrolled where it was.
				m_iActiveBar = m_Bars.IndexOf(hit.HittedBar);
				Invalidate();
			}
			else if (hit.HittedObject == HittedObject.Item && ItemClicked != null)
			{
				ItemClicked(this, new ItemClicked_EventArgs(hit.HittedItem));
			}
		}
		#endregion Mouse
	}
}
