namespace ZENRIVAN.Framework.Controls.Frame
{
	#region using
	using System.Drawing;
	using System.Windows.Forms;
	#endregion

	/// <summary>
	/// The application frame: a left pane holding the bar control, a splitter, and on the right a
	/// top pane over the pane that shows the current form.
	/// </summary>
	public class Frame : UserControl
	{
		#region Member Variables
		private Panel m_pnlLeft = new Panel();
		private Splitter m_Splitter = new Splitter();
		private Panel m_pnlRight = new Panel();
		private Panel m_pnlTop = new Panel();
		private Panel m_pnlForm = new Panel();
		private Form m_Form = null;
		#endregion Member Variables

		#region Constructors
		public Frame()
		{
			m_pnlLeft.Dock = DockStyle.Left;
			m_Splitter.Dock = DockStyle.Left;
			m_pnlRight.Dock = DockStyle.Fill;
			m_pnlTop.Dock = DockStyle.Top;
			m_pnlForm.Dock = DockStyle.Fill;
			m_pnlRight.Controls.Add(m_pnlForm);
			m_pnlRight.Controls.Add(m_pnlTop);
			Controls.Add(m_pnlRight);
			Controls.Add(m_Splitter);
			Controls.Add(m_pnlLeft);
		}
		#endregion Constructors

		#region Properties
		public int ControlPaneWitdh
		{
			get { return m_pnlLeft.Width; }
			set { m_pnlLeft.Width = value; }
		}

		public Color SplitterColor
		{
			get { return m_Splitter.BackColor; }
			set { m_Splitter.BackColor = value; }
		}

		public int SplitterMinExtra
		{
			get { return m_Splitter.MinExtra; }
			set { m_Splitter.MinExtra = value; }
		}

		public int SplitterMinSize
		{
			get { return m_Splitter.MinSize; }
			set { m_Splitter.MinSize = value; }
		}

		public int TopPaneHeight
		{
			get { return m_pnlTop.Height; }
			set { m_pnlTop.Height = value; }
		}

		public Color TopPaneBkColor
		{
			get { return m_pnlTop.BackColor; }
			set { m_pnlTop.BackColor = value; }
		}

		/// <summary>
		/// The control shown in the left pane, filling it.
		/// </summary>
		public Control Frame_BarControl
		{
			set
			{
				m_pnlLeft.Controls.Clear();
				value.Dock = DockStyle.Fill;
				m_pnlLeft.Controls.Add(value);
			}
		}

		/// <summary>
		/// The form shown in the right pane, borderless and filling it; the previous one is only
		/// taken out, the caller disposes it.
		/// </summary>
		public Form Frame_Form
		{
			get { return m_Form; }
			set
			{
				m_pnlForm.Controls.Clear();
				m_Form = value;
				if (m_Form == null)
					return;
				m_Form.TopLevel = false;
				m_Form.FormBorderStyle = FormBorderStyle.None;
				m_Form.Dock = DockStyle.Fill;
				m_pnlForm.Controls.Add(m_Form);
				m_Form.Show();
			}
		}
		#endregion Properties
	}
}
