/*
 * Paints a progress bar as one filled rectangle whose width is Value's share of the
 * Minimum..Maximum range, with a sunken 3D border drawn over it. Each property setter stores its
 * value and invalidates the control, so the next paint shows it. The range is not checked when a
 * property is set, only when painting.
 */
namespace ZENRIVAN.Framework.Controls.SmoothProgressBar
{
	#region using
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	#endregion

	/// <summary>
	/// A progress bar painted as one solid block for the share of Value between Minimum and Maximum.
	/// </summary>
	public class SmoothProgressBar : UserControl
	{
		#region Member Variables
		private int m_iMinimum = 0;
		private int m_iMaximum = 100;
		private int m_iValue = 0;
		private Color m_ProgressBarColor = Color.Blue;
		#endregion Member Variables

		public SmoothProgressBar()
		{
			// Double buffering, with all painting done in WM_PAINT, keeps each Invalidate from
			// flickering. ResizeRedraw repaints the whole bar on resize, which matters because the
			// fill width scales with ClientSize.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		#region Properties
		public int Minimum
		{
			get { return m_iMinimum; }
			set { m_iMinimum = value; Invalidate(); }
		}

		public int Maximum
		{
			get { return m_iMaximum; }
			set { m_iMaximum = value; Invalidate(); }
		}

		public int Value
		{
			get { return m_iValue; }
			set { m_iValue = value; Invalidate(); }
		}

		public Color ProgressBarColor
		{
			get { return m_ProgressBarColor; }
			set { m_ProgressBarColor = value; Invalidate(); }
		}
		#endregion Properties

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int iRange = m_iMaximum - m_iMinimum;
			if (iRange > 0)
			{
				// Value is clamped to 0..range. With Minimum 0, Maximum 100 and Value 150, iDone
				// is 100 and the fill spans the full width. An empty or reversed range draws only
				// the border.
				int iDone = Math.Max(0, Math.Min(iRange, m_iValue - m_iMinimum));
				using (SolidBrush brush = new SolidBrush(m_ProgressBarColor))
				{
					// The multiplication comes before the division, so with a width of 200, iDone
					// 25 and a range of 100 the fill is 200*25/100 = 50 pixels.
					e.Graphics.FillRectangle(brush, 0, 0, ClientSize.Width * iDone / iRange, ClientSize.Height);
				}
			}
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.SunkenOuter);
		}
	}
}
