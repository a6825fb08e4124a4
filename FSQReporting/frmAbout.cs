using System;
using System.Drawing;
using System.Windows.Forms;

namespace FSQ_Reporting
{
	/// <summary>
	/// The About pane: the About control with the product, its version and company, and the licence.
	/// Derives straight from Form, as frmMain's ChangeRightPane requires.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private ZENRIVAN.Framework.Controls.About.About ctlAbout;
		private System.ComponentModel.Container components = null;

		public frmAbout()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.ctlAbout = new ZENRIVAN.Framework.Controls.About.About();
			this.SuspendLayout();
			// 
			// ctlAbout
			// 
			this.ctlAbout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctlAbout.Name = "ctlAbout";
			this.ctlAbout.TabIndex = 0;
			// 
			// frmAbout
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.ClientSize = new System.Drawing.Size(664, 582);
			this.Controls.Add(this.ctlAbout);
			this.Name = "frmAbout";
			this.Text = "About";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
