// Stand-in for the dotnetCHARTING.WinForms chart control (third-party, served by no registry).
// Only the members FSQ Reports' ReportContainer uses; the chart keeps the series it is given and
// paints them plainly, as pie slices or horizontal bars with their names.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace dotnetCHARTING.WinForms
{
	public enum ChartType { Pie, Horizontal }

	public enum ShadingEffectMode { Effect1, Effect4 }

	public enum BoxCorner { Cut }

	public enum TitleBoxPosition { Full }

	public class Label
	{
		public string Text = "";
	}

	public class Axis
	{
		public Label Label = new Label();
	}

	public class AxisTick
	{
	}

	public class Background
	{
		public Brush Brush;
		public Color Color = Color.White;
	}

	public class TitleBox
	{
		public TitleBoxPosition Position;
		public bool Visible = true;
	}

	public class LegendEntry
	{
		public string Name;
		public int SortOrder;
		public string Value;
		public bool Visible = true;
	}

	public class LegendBox
	{
		public BoxCorner CornerBottomRight;
		public LegendEntry DefaultEntry;
		public LegendEntry HeaderEntry;
		public int Padding;
		public bool Visible = true;
	}

	public class Element
	{
		public LegendEntry LegendEntry;
		public AxisTick XAxisTick;
		public AxisTick YAxisTick;
		public string Name;
		public double YValue;
		public string ToolTip;
		public Color Color = Color.Empty;
		public int Transparency;
	}

	public class ElementCollection : CollectionBase
	{
		public void Add(Element oElement)
		{
			List.Add(oElement);
		}

		public Element this[int iIndex]
		{
			get { return (Element)List[iIndex]; }
		}
	}

	public class Series
	{
		public string Name;
		public Element DefaultElement = new Element();
		public ElementCollection Elements = new ElementCollection();
	}

	public class SeriesCollection : CollectionBase
	{
		public void Add(Series oSeries)
		{
			List.Add(oSeries);
		}

		public void Add(SeriesCollection oSeries)
		{
			foreach (Series s in oSeries)
				List.Add(s);
		}

		public Series this[int iIndex]
		{
			get { return (Series)List[iIndex]; }
		}
	}

	public class ChartArea
	{
		public Element DefaultElement = new Element();
		public LegendBox LegendBox = new LegendBox();
		public DateTime StartDateOfYear;
		public Axis XAxis = new Axis();
		public Axis YAxis = new Axis();
	}

	public class Chart : Control, ISupportInitialize
	{
		#region Members
		private Background m_oBackground = new Background();
		private Label m_oNoDataLabel = new Label();
		private TitleBox m_oTitleBox = new TitleBox();
		private Series m_oDefaultSeries = new Series();
		private SeriesCollection m_oSeries = new SeriesCollection();
		private string m_sTitle = "";

		public string Application;
		public ChartArea ChartArea = new ChartArea();
		public ChartArea VolumeArea = new ChartArea();
		public DataGrid DataGrid;
		public string DefaultCultureName;
		public Element DefaultElement = new Element();
		public bool SmartPaletteAutoSync;
		public DateTime StartDateOfYear;
		public string TempDirectory;
		public string ToolTipTemplate;
		/// <summary>
		/// Use3D, ShadingEffectMode and the legend, tooltip and background-brush settings are
		/// stored but never read when painting. dotnetCHARTING's own chart uses them to draw in 3D,
		/// with shading and a legend box.
		/// </summary>
		public bool Use3D;
		public ChartType Type;
		public ShadingEffectMode ShadingEffectMode;
		public bool Debug;
		#endregion

		public Chart()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		#region Properties
		public Background Background
		{
			get { return m_oBackground; }
		}

		public Label NoDataLabel
		{
			get { return m_oNoDataLabel; }
		}

		public TitleBox TitleBox
		{
			get { return m_oTitleBox; }
		}

		public Series DefaultSeries
		{
			get { return m_oDefaultSeries; }
		}

		public SeriesCollection SeriesCollection
		{
			get { return m_oSeries; }
		}

		public string Title
		{
			get { return m_sTitle; }
			set { m_sTitle = value; Invalidate(); }
		}
		#endregion

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			Invalidate();
		}

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(m_oBackground.Color);
			Font oFont = this.Font;
			float fLine = oFont.GetHeight(g) + 4;
			Rectangle rcArea = new Rectangle(8, 8, Width - 16, Height - 16);

			if (m_oTitleBox.Visible && m_sTitle.Length > 0)
			{
				g.DrawString(m_sTitle, oFont, Brushes.Black, rcArea.Left, rcArea.Top);
				rcArea.Y += (int)fLine + 4;
				rcArea.Height -= (int)fLine + 4;
			}

			ArrayList aElements = new ArrayList();
			double dTotal = 0, dMax = 0;
			foreach (Series s in m_oSeries)
			{
				foreach (Element el in s.Elements)
				{
					aElements.Add(el);
					dTotal += Math.Max(el.YValue, 0);
					dMax = Math.Max(dMax, el.YValue);
				}
			}
			if (aElements.Count == 0 || dTotal <= 0 || rcArea.Width < 20 || rcArea.Height < 20)
			{
				g.DrawString(m_oNoDataLabel.Text, oFont, Brushes.Black, rcArea.Left, rcArea.Top);
				return;
			}

			int iAlpha = 255 * (100 - Math.Min(Math.Max(m_oDefaultSeries.DefaultElement.Transparency, 0), 100)) / 100;
			if (Type == ChartType.Pie)
				PaintPie(g, oFont, fLine, rcArea, aElements, dTotal, iAlpha);
			else
				PaintBars(g, oFont, fLine, rcArea, aElements, dMax, iAlpha);
		}

		private void PaintPie(Graphics g, Font oFont, float fLine, Rectangle rcArea, ArrayList aElements, double dTotal, int iAlpha)
		{
			int iDiameter = Math.Min(rcArea.Width / 2, rcArea.Height);
			Rectangle rcPie = new Rectangle(rcArea.Left, rcArea.Top, iDiameter, iDiameter);
			float fStart = -90;
			float fLegendY = rcArea.Top;
			int iLegendX = rcPie.Right + 16;
			foreach (Element el in aElements)
			{
				float fSweep = (float)(360.0 * Math.Max(el.YValue, 0) / dTotal);
				using (SolidBrush oBrush = new SolidBrush(Color.FromArgb(iAlpha, ElementColor(el))))
				{
					if (fSweep > 0)
						g.FillPie(oBrush, rcPie, fStart, fSweep);
					g.FillRectangle(oBrush, iLegendX, fLegendY + 2, fLine - 6, fLine - 6);
				}
				g.DrawRectangle(Pens.Black, iLegendX, fLegendY + 2, fLine - 6, fLine - 6);
				g.DrawString(el.Name, oFont, Brushes.Black, iLegendX + fLine, fLegendY);
				fStart += fSweep;
				fLegendY += fLine;
			}
			g.DrawEllipse(Pens.Black, rcPie);
		}

		private void PaintBars(Graphics g, Font oFont, float fLine, Rectangle rcArea, ArrayList aElements, double dMax, int iAlpha)
		{
			float fNames = 0;
			foreach (Element el in aElements)
				fNames = Math.Max(fNames, g.MeasureString(el.Name, oFont).Width);
			fNames = Math.Min(fNames + 8, rcArea.Width / 2);

			g.DrawString(ChartArea.XAxis.Label.Text, oFont, Brushes.Black, rcArea.Left, rcArea.Top);
			g.DrawString(ChartArea.YAxis.Label.Text, oFont, Brushes.Black, rcArea.Left + fNames, rcArea.Top);
			float fTop = rcArea.Top + fLine;
			float fBar = Math.Max(Math.Min(fLine * 1.5f, (rcArea.Bottom - fTop) / aElements.Count), 2);
			float fWidth = rcArea.Width - fNames;
			foreach (Element el in aElements)
			{
				g.DrawString(el.Name, oFont, Brushes.Black, rcArea.Left, fTop);
				float fLength = (float)(fWidth * Math.Max(el.YValue, 0) / dMax);
				using (SolidBrush oBrush = new SolidBrush(Color.FromArgb(iAlpha, ElementColor(el))))
				{
					g.FillRectangle(oBrush, rcArea.Left + fNames, fTop + 1, fLength, fBar - 2);
				}
				g.DrawRectangle(Pens.Black, rcArea.Left + fNames, fTop + 1, fLength, fBar - 2);
				fTop += fBar;
			}
		}

		private static Color ElementColor(Element el)
		{
			return el.Color.IsEmpty ? Color.SteelBlue : el.Color;
		}
		#endregion
	}
}
