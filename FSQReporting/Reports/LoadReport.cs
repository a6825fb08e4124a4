/*
 * A modal picker for saved reports: the caller hands it a DataTable through SetDataTable, shows
 * it, and after it closes reads GetReportId. Load takes the grid's current row and closes with OK,
 * while Cancel or closing the window leaves the id at -1.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace FSQ_Reporting.Reports
{
	/// <summary>
	/// Lists the saved reports given to SetDataTable; GetReportId gives the "Report Id" of the row
	/// chosen with Load, or -1 when the dialog is closed without a choice.
	/// </summary>
	public class LoadReport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dtReports;
		private System.Windows.Forms.Button btLoad;
		private System.Windows.Forms.Button btCancel;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Kept beside the grid's DataSource so btLoad_Click can look up the binding for the same
		/// table.
		/// </summary>
		private DataTable m_dtReports = null;
		private int m_iReportId = -1;

		public LoadReport()
		{
			InitializeComponent();
		}

		public void SetDataTable( DataTable dt )
		{
			m_dtReports = dt;
			dtReports.DataSource = dt;
		}

		public int GetReportId()
		{
			return m_iReportId;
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
			this.dtReports = new System.Windows.Forms.DataGrid();
			this.btLoad = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dtReports)).BeginInit();
			this.SuspendLayout();
			// 
			// dtReports
			// 
			this.dtReports.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dtReports.DataMember = "";
			this.dtReports.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dtReports.Location = new System.Drawing.Point(8, 8);
			this.dtReports.Name = "dtReports";
			this.dtReports.ReadOnly = true;
			this.dtReports.Size = new System.Drawing.Size(416, 216);
			this.dtReports.TabIndex = 2;
			// 
			// btLoad
			// 
			this.btLoad.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btLoad.BackColor = System.Drawing.Color.White;
			this.btLoad.Location = new System.Drawing.Point(216, 232);
			this.btLoad.Name = "btLoad";
			this.btLoad.Size = new System.Drawing.Size(96, 24);
			this.btLoad.TabIndex = 0;
			this.btLoad.Text = "Load";
			this.btLoad.Click += new System.EventHandler(this.btLoad_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btCancel.BackColor = System.Drawing.Color.White;
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(328, 232);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(96, 24);
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			// 
			// LoadReport
			// 
			this.AcceptButton = this.btLoad;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(432, 264);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btLoad);
			this.Controls.Add(this.dtReports);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "LoadReport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Load a Saved Report";
			((System.ComponentModel.ISupportInitialize)(this.dtReports)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void btLoad_Click(object sender, System.EventArgs e)
		{
			// The grid's current row is the choice; with no rows there is none.
			if( m_dtReports == null || m_dtReports.Rows.Count == 0 )
				return;
			// The grid is bound to this table, so the form's CurrencyManager for it tracks the
			// selected row. The "Report Id" column must hold int values, because unboxing to int
			// needs that exact type.
			CurrencyManager cm = (CurrencyManager)this.BindingContext[m_dtReports];
			m_iReportId = (int)((DataRowView)cm.Current)["Report Id"];
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
