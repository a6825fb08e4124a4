/*
 * Hosts one report object in a window: the user picks a volume and a file-system reader, and Run
 * hands the report to a thread-pool worker. The UI thread then polls the worker's record count
 * until a static flag clears, and shows the result table in a grid or as a pie or horizontal
 * chart. Results can be stored as a report row plus bucket rows and read back later. SetReportType
 * must run first, since it creates m_oReport, which every later step uses. m_bProcessing guards
 * re-entry from the Run button, and m_dtChart feeds the charts. Two static helpers convert byte
 * counts to and from text such as "1.5 KBytes".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Specialized;

using System.Diagnostics;
using System.Text;
using System.IO;

using ZENRIVAN.Framework.Utils;
using ZENRIVAN.Framework.Licensing;
using FSQ_Reporting.DAL.StoredProcedures;
using FSQ_Reporting.DAL.Tables;

namespace FSQ_Reporting.Reports
{
    public class ReportContainer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblReportTile;
		private System.Windows.Forms.Panel pnlSettings;
		private System.Windows.Forms.Panel pnlResults;
		private System.Windows.Forms.Label lblRecords;
		private System.Windows.Forms.Label lblTimeElapsed;
		private System.Windows.Forms.Button btProcess;
		private System.Windows.Forms.DataGrid dtInfo;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.ComboBox ctlDriveLetters;
		private System.Windows.Forms.Label lblVolume;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle;
		private System.Windows.Forms.TextBox txtEvents;
		private System.Windows.Forms.ComboBox ctlReaderType;
		private System.Windows.Forms.Label lblReaderType;
		/// <summary>
		/// Chart rows (name, size, file count) from the last run or load; AddSeriesInfo reads it,
		/// and the chart buttons are only enabled after it is assigned.
		/// </summary>
		private System.Data.DataTable m_dtChart;
		private System.Windows.Forms.Button btDataGrid;
		private System.Windows.Forms.Button btPieChart;
		private System.Windows.Forms.Button btHorizontalChart;
		private dotnetCHARTING.WinForms.Chart ctlChart;

		private IReportObject m_oReport;
		/// <summary>
		/// True only while the constructor runs, so ctlDriveLetters_SelectedIndexChanged ignores
		/// the selection changes PopulateControls makes.
		/// </summary>
		private bool m_bLoading = false;
		private System.Windows.Forms.Button btLoad;
		private System.Windows.Forms.Button btSave;
		private System.Windows.Forms.Button btExport;
		/// <summary>
		/// True from StartProcessing until EndProcessing or a Cancel; a second click on the Run
		/// button during the polling loop sees it and asks whether to cancel.
		/// </summary>
		private bool m_bProcessing = false;
		/// <summary>
		/// Start of the current run; UpdateCounters measures elapsed time from it.
		/// </summary>
		private DateTime m_dStart = DateTime.Now;

		private ZENRIVAN.Framework.Controls.SmoothProgressBar.SmoothProgressBar ctlProgress;
		private System.Windows.Forms.TextBox txtLoaded;
		/// <summary>
		/// Set by TaskProcess, TaskProcessSlow and btProcess_Click, and cleared by the worker when
		/// its Process call returns; the UI polling loop waits on it.
		/// </summary>
		private static bool m_bStarted = false;
		/// <summary>
		/// Shared idle text for txtEvents, restored after resets, runs and chart drawing.
		/// </summary>
		private static string ms_WaitingForUserInput = "Waiting for User Input.";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// The report created by SetReportType; null until then.
        /// </summary>
        public IReportObject Report
        {
            get { return m_oReport; }
        }

		public ReportContainer()
		{
			// Raised before InitializeComponent and PopulateControls so that selection events
			// fired while the combo boxes are filled do no volume checks.
			m_bLoading = true;
	
			InitializeComponent();
			
			// Sized to the whole form and anchored on all sides, so the panel grows and shrinks
			// with the window.
			pnlMain.Size = this.Size;
			pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			
			dtInfo.ReadOnly = true;

			PopulateControls();

			btDataGrid.PerformClick();

			ctlChart.Application = "DOTNETCHARTING_LICENSE_KEY";
			m_bLoading = false;
		}

		

		/// <summary>
		/// Fills the volume and reader combo boxes from the machine and the config values, and sets
		/// the starting state of the buttons: only Load is enabled, and the chart buttons are
		/// hidden.
		/// </summary>
		private void PopulateControls()
		{
			ConfigValues oConfig = new ConfigValues();

			// Set up the File System Reader Types

			ctlReaderType.Visible = true;
            ctlReaderType.Enabled = true;	

			lblReaderType.Visible = true;
			lblReaderType.Enabled = true;
			
			// Get the available drive letter volumes from the Computer
			// Place them in the ctlDriveLetters combo box control
			

			ctlDriveLetters.Items.Clear();
			// Each entry is later cut to its first character as the drive letter passed to the
			// report.
			StringCollection oVolumes = DriveLetters.GetVolumes();
			foreach( string sLetter in oVolumes )
			{
				ctlDriveLetters.Items.Add( sLetter );
			}
			// Index 0 assumes GetVolumes returned at least one volume; an empty list raises an
			// exception here.
			ctlDriveLetters.SelectedIndex = 0;

			// Find out the default drive letter form the config.cfg file and
			// set it as the default active volume in the combo box control
			string sDefaultDriveLetter = (string)oConfig.GetValue( ConfigValues.DefaultSourceVolume );

			// FindString matches by prefix and returns -1 when nothing matches, so an unknown
			// default leaves the first volume selected.
			int iPos = ctlDriveLetters.FindString( sDefaultDriveLetter );
			if( iPos != -1 )
				ctlDriveLetters.SelectedIndex = iPos;


			// Setup the combo box control to allow us to decide between the
			// Patented FileSystemReader and the Win32FileSystemReader

			ctlReaderType.Items.Clear();
			// The order matters: btProcess_Click runs TaskProcess for index 0 and TaskProcessSlow
			// for any other index.
			ctlReaderType.Items.Add( ConfigValues.TaltetixFileSystemReader );
			ctlReaderType.Items.Add( ConfigValues.Win32FileSystemReader );
			ctlReaderType.SelectedIndex = 0;

			// Set the default FileSystem reader type to be the one specified on the 
			// config.cfg file
			SetReaderDefault();


			// Setup the defaults for showing the results
			
			ShowCharting( false );
			ShowDataGrid( true );

			EnablePresentationTypeButtons( false );

			this.btSave.Enabled = false;
			this.btExport.Enabled = false;
			this.btLoad.Enabled = true;
			// txtLoaded sits at the same place as the progress bar; only a load shows it, and the
			// progress bar is brought to the front by default.
			this.txtLoaded.Visible = false;
            this.txtLoaded.Enabled = false;
			this.txtLoaded.ReadOnly = true;
			this.ctlProgress.BringToFront();
			
		}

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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportContainer));
            this.lblReportTile = new System.Windows.Forms.Label();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.lblReaderType = new System.Windows.Forms.Label();
            this.ctlReaderType = new System.Windows.Forms.ComboBox();
            this.lblVolume = new System.Windows.Forms.Label();
            this.ctlDriveLetters = new System.Windows.Forms.ComboBox();
            this.pnlResults = new System.Windows.Forms.Panel();
            this.txtLoaded = new System.Windows.Forms.TextBox();
            this.ctlProgress = new ZENRIVAN.Framework.Controls.SmoothProgressBar.SmoothProgressBar();
            this.btExport = new System.Windows.Forms.Button();
            this.btSave = new System.Windows.Forms.Button();
            this.btLoad = new System.Windows.Forms.Button();
            this.lblRecords = new System.Windows.Forms.Label();
            this.lblTimeElapsed = new System.Windows.Forms.Label();
            this.btProcess = new System.Windows.Forms.Button();
            this.dtInfo = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.ctlChart = new dotnetCHARTING.WinForms.Chart();
            this.btHorizontalChart = new System.Windows.Forms.Button();
            this.btPieChart = new System.Windows.Forms.Button();
            this.btDataGrid = new System.Windows.Forms.Button();
            this.txtEvents = new System.Windows.Forms.TextBox();
            this.pnlSettings.SuspendLayout();
            this.pnlResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtInfo)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlChart)).BeginInit();
            this.SuspendLayout();
            // 
            // lblReportTile
            // 
            this.lblReportTile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.lblReportTile.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReportTile.Location = new System.Drawing.Point(8, 8);
            this.lblReportTile.Name = "lblReportTile";
            this.lblReportTile.Size = new System.Drawing.Size(640, 24);
            this.lblReportTile.TabIndex = 12;
            this.lblReportTile.Text = "REPORT_TITLE";
            // 
            // pnlSettings
            // 
            this.pnlSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.pnlSettings.Controls.Add(this.lblReaderType);
            this.pnlSettings.Controls.Add(this.ctlReaderType);
            this.pnlSettings.Controls.Add(this.lblVolume);
            this.pnlSettings.Controls.Add(this.ctlDriveLetters);
            this.pnlSettings.Location = new System.Drawing.Point(8, 40);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new System.Drawing.Size(648, 24);
            this.pnlSettings.TabIndex = 11;
            // 
            // lblReaderType
            // 
            this.lblReaderType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReaderType.Location = new System.Drawing.Point(272, 0);
            this.lblReaderType.Name = "lblReaderType";
            this.lblReaderType.Size = new System.Drawing.Size(136, 16);
            this.lblReaderType.TabIndex = 3;
            this.lblReaderType.Text = "File System Reader:";
            this.lblReaderType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ctlReaderType
            // 
            this.ctlReaderType.Location = new System.Drawing.Point(416, 0);
            this.ctlReaderType.Name = "ctlReaderType";
            this.ctlReaderType.Size = new System.Drawing.Size(224, 21);
            this.ctlReaderType.TabIndex = 2;
            // 
            // lblVolume
            // 
            this.lblVolume.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVolume.Location = new System.Drawing.Point(16, 0);
            this.lblVolume.Name = "lblVolume";
            this.lblVolume.Size = new System.Drawing.Size(64, 16);
            this.lblVolume.TabIndex = 1;
            this.lblVolume.Text = "Volume:";
            this.lblVolume.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ctlDriveLetters
            // 
            this.ctlDriveLetters.Location = new System.Drawing.Point(88, 0);
            this.ctlDriveLetters.Name = "ctlDriveLetters";
            this.ctlDriveLetters.Size = new System.Drawing.Size(128, 21);
            this.ctlDriveLetters.TabIndex = 0;
            this.ctlDriveLetters.SelectedIndexChanged += new System.EventHandler(this.ctlDriveLetters_SelectedIndexChanged);
            // 
            // pnlResults
            // 
            this.pnlResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlResults.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.pnlResults.Controls.Add(this.txtLoaded);
            this.pnlResults.Controls.Add(this.ctlProgress);
            this.pnlResults.Controls.Add(this.btExport);
            this.pnlResults.Controls.Add(this.btSave);
            this.pnlResults.Controls.Add(this.btLoad);
            this.pnlResults.Controls.Add(this.lblRecords);
            this.pnlResults.Controls.Add(this.lblTimeElapsed);
            this.pnlResults.Controls.Add(this.btProcess);
            this.pnlResults.Location = new System.Drawing.Point(8, 64);
            this.pnlResults.Name = "pnlResults";
            this.pnlResults.Size = new System.Drawing.Size(648, 72);
            this.pnlResults.TabIndex = 10;
            // 
            // txtLoaded
            // 
            this.txtLoaded.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.txtLoaded.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLoaded.Location = new System.Drawing.Point(8, 40);
            this.txtLoaded.Name = "txtLoaded";
            this.txtLoaded.Size = new System.Drawing.Size(264, 24);
            this.txtLoaded.TabIndex = 9;
            this.txtLoaded.Text = "";
            // 
            // ctlProgress
            // 
            this.ctlProgress.Location = new System.Drawing.Point(8, 40);
            this.ctlProgress.Maximum = 100;
            this.ctlProgress.Minimum = 0;
            this.ctlProgress.Name = "ctlProgress";
            this.ctlProgress.ProgressBarColor = System.Drawing.Color.Blue;
            this.ctlProgress.Size = new System.Drawing.Size(264, 24);
            this.ctlProgress.TabIndex = 8;
            this.ctlProgress.Value = 0;
            // 
            // btExport
            // 
            this.btExport.BackColor = System.Drawing.Color.White;
            this.btExport.Image = ((System.Drawing.Image)(resources.GetObject("btExport.Image")));
            this.btExport.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btExport.Location = new System.Drawing.Point(496, 8);
            this.btExport.Name = "btExport";
            this.btExport.Size = new System.Drawing.Size(128, 24);
            this.btExport.TabIndex = 7;
            this.btExport.Text = "Export";
            this.btExport.Click += new System.EventHandler(this.btExport_Click);
            // 
            // btSave
            // 
            this.btSave.BackColor = System.Drawing.Color.White;
            this.btSave.Image = ((System.Drawing.Image)(resources.GetObject("btSave.Image")));
            this.btSave.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btSave.Location = new System.Drawing.Point(336, 8);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(128, 24);
            this.btSave.TabIndex = 6;
            this.btSave.Text = "Save";
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btLoad
            // 
            this.btLoad.BackColor = System.Drawing.Color.White;
            this.btLoad.Image = ((System.Drawing.Image)(resources.GetObject("btLoad.Image")));
            this.btLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btLoad.Location = new System.Drawing.Point(176, 8);
            this.btLoad.Name = "btLoad";
            this.btLoad.Size = new System.Drawing.Size(128, 24);
            this.btLoad.TabIndex = 5;
            this.btLoad.Text = "Load";
            this.btLoad.Click += new System.EventHandler(this.btLoad_Click);
            // 
            // lblRecords
            // 
            this.lblRecords.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRecords.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecords.Location = new System.Drawing.Point(280, 40);
            this.lblRecords.Name = "lblRecords";
            this.lblRecords.Size = new System.Drawing.Size(176, 24);
            this.lblRecords.TabIndex = 3;
            this.lblRecords.Text = "Records: 0";
            this.lblRecords.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTimeElapsed
            // 
            this.lblTimeElapsed.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTimeElapsed.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeElapsed.Location = new System.Drawing.Point(464, 40);
            this.lblTimeElapsed.Name = "lblTimeElapsed";
            this.lblTimeElapsed.Size = new System.Drawing.Size(176, 24);
            this.lblTimeElapsed.TabIndex = 2;
            this.lblTimeElapsed.Text = "Time: 0.000 secs";
            this.lblTimeElapsed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btProcess
            // 
            this.btProcess.BackColor = System.Drawing.Color.White;
            this.btProcess.Image = ((System.Drawing.Image)(resources.GetObject("btProcess.Image")));
            this.btProcess.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btProcess.Location = new System.Drawing.Point(16, 8);
            this.btProcess.Name = "btProcess";
            this.btProcess.Size = new System.Drawing.Size(128, 24);
            this.btProcess.TabIndex = 0;
            this.btProcess.Text = "Run";
            this.btProcess.Click += new System.EventHandler(this.btProcess_Click);
            // 
            // dtInfo
            // 
            this.dtInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.dtInfo.DataMember = "";
            this.dtInfo.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dtInfo.Location = new System.Drawing.Point(8, 136);
            this.dtInfo.Name = "dtInfo";
            this.dtInfo.ReadOnly = true;
            this.dtInfo.Size = new System.Drawing.Size(648, 384);
            this.dtInfo.TabIndex = 9;
            this.dtInfo.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
                                                                                                this.dataGridTableStyle});
            // 
            // dataGridTableStyle
            // 
            this.dataGridTableStyle.DataGrid = this.dtInfo;
            this.dataGridTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle.MappingName = "";
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.pnlMain.Controls.Add(this.ctlChart);
            this.pnlMain.Controls.Add(this.btHorizontalChart);
            this.pnlMain.Controls.Add(this.btPieChart);
            this.pnlMain.Controls.Add(this.btDataGrid);
            this.pnlMain.Controls.Add(this.txtEvents);
            this.pnlMain.Controls.Add(this.lblReportTile);
            this.pnlMain.Controls.Add(this.pnlSettings);
            this.pnlMain.Controls.Add(this.pnlResults);
            this.pnlMain.Controls.Add(this.dtInfo);
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(680, 688);
            this.pnlMain.TabIndex = 0;
            // 
            // ctlChart
            // 
            this.ctlChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlChart.Application = "";
            this.ctlChart.Background.Brush = null;
            this.ctlChart.Background.Color = System.Drawing.Color.White;
            dotnetCHARTING.WinForms.ChartArea chartArea1 = new dotnetCHARTING.WinForms.ChartArea();
            dotnetCHARTING.WinForms.Element element1 = new dotnetCHARTING.WinForms.Element();
            dotnetCHARTING.WinForms.LegendEntry legendEntry1 = new dotnetCHARTING.WinForms.LegendEntry();
            element1.LegendEntry = legendEntry1;
            element1.XAxisTick = null;
            element1.YAxisTick = null;
            chartArea1.DefaultElement = element1;
            dotnetCHARTING.WinForms.LegendBox legendBox1 = new dotnetCHARTING.WinForms.LegendBox();
            dotnetCHARTING.WinForms.LegendEntry legendEntry2 = new dotnetCHARTING.WinForms.LegendEntry();
            legendBox1.CornerBottomRight = dotnetCHARTING.WinForms.BoxCorner.Cut;
            legendBox1.DefaultEntry = legendEntry2;
            dotnetCHARTING.WinForms.LegendEntry legendEntry3 = new dotnetCHARTING.WinForms.LegendEntry();
            legendEntry3.Name = "Name";
            legendEntry3.SortOrder = -1;
            legendEntry3.Value = "Value";
            legendEntry3.Visible = false;
            legendBox1.HeaderEntry = legendEntry3;
            legendBox1.Padding = 4;
            legendBox1.Visible = true;
            chartArea1.LegendBox = legendBox1;
            chartArea1.StartDateOfYear = new System.DateTime(0);
            this.ctlChart.ChartArea = chartArea1;
            this.ctlChart.DataGrid = null;
            this.ctlChart.DefaultCultureName = "";
            dotnetCHARTING.WinForms.Element element2 = new dotnetCHARTING.WinForms.Element();
            dotnetCHARTING.WinForms.LegendEntry legendEntry4 = new dotnetCHARTING.WinForms.LegendEntry();
            element2.LegendEntry = legendEntry4;
            element2.XAxisTick = null;
            element2.YAxisTick = null;
            this.ctlChart.DefaultElement = element2;
            this.ctlChart.Location = new System.Drawing.Point(8, 136);
            this.ctlChart.Name = "ctlChart";
            this.ctlChart.NoDataLabel.Text = "No Data";
            this.ctlChart.Size = new System.Drawing.Size(648, 384);
            this.ctlChart.SmartPaletteAutoSync = false;
            this.ctlChart.StartDateOfYear = new System.DateTime(0);
            this.ctlChart.TabIndex = 17;
            this.ctlChart.TempDirectory = "C:\\DOCUME~1\\devuser\\LOCALS~1\\Temp\\";
            this.ctlChart.TitleBox.Position = dotnetCHARTING.WinForms.TitleBoxPosition.Full;
            this.ctlChart.TitleBox.Visible = true;
            this.ctlChart.ToolTipTemplate = "";
            dotnetCHARTING.WinForms.ChartArea chartArea2 = new dotnetCHARTING.WinForms.ChartArea();
            dotnetCHARTING.WinForms.Element element3 = new dotnetCHARTING.WinForms.Element();
            dotnetCHARTING.WinForms.LegendEntry legendEntry5 = new dotnetCHARTING.WinForms.LegendEntry();
            element3.LegendEntry = legendEntry5;
            element3.XAxisTick = null;
            element3.YAxisTick = null;
            chartArea2.DefaultElement = element3;
            chartArea2.LegendBox = null;
            chartArea2.StartDateOfYear = new System.DateTime(0);
            this.ctlChart.VolumeArea = chartArea2;
            // 
            // btHorizontalChart
            // 
            this.btHorizontalChart.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.btHorizontalChart.Image = ((System.Drawing.Image)(resources.GetObject("btHorizontalChart.Image")));
            this.btHorizontalChart.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btHorizontalChart.Location = new System.Drawing.Point(272, 560);
            this.btHorizontalChart.Name = "btHorizontalChart";
            this.btHorizontalChart.Size = new System.Drawing.Size(120, 23);
            this.btHorizontalChart.TabIndex = 16;
            this.btHorizontalChart.Text = "Horizontal Chart";
            this.btHorizontalChart.Click += new System.EventHandler(this.btHorizontalChart_Click);
            // 
            // btPieChart
            // 
            this.btPieChart.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.btPieChart.Image = ((System.Drawing.Image)(resources.GetObject("btPieChart.Image")));
            this.btPieChart.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btPieChart.Location = new System.Drawing.Point(144, 560);
            this.btPieChart.Name = "btPieChart";
            this.btPieChart.Size = new System.Drawing.Size(120, 23);
            this.btPieChart.TabIndex = 15;
            this.btPieChart.Text = "Pie Chart";
            this.btPieChart.Click += new System.EventHandler(this.btPieChart_Click);
            // 
            // btDataGrid
            // 
            this.btDataGrid.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.btDataGrid.Image = ((System.Drawing.Image)(resources.GetObject("btDataGrid.Image")));
            this.btDataGrid.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btDataGrid.Location = new System.Drawing.Point(16, 560);
            this.btDataGrid.Name = "btDataGrid";
            this.btDataGrid.Size = new System.Drawing.Size(120, 23);
            this.btDataGrid.TabIndex = 14;
            this.btDataGrid.Text = "Data Grid";
            this.btDataGrid.Click += new System.EventHandler(this.btDataGrid_Click);
            // 
            // txtEvents
            // 
            this.txtEvents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEvents.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEvents.Location = new System.Drawing.Point(8, 528);
            this.txtEvents.Name = "txtEvents";
            this.txtEvents.Size = new System.Drawing.Size(648, 20);
            this.txtEvents.TabIndex = 13;
            this.txtEvents.Text = "";
            // 
            // ReportContainer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(664, 582);
            this.Controls.Add(this.pnlMain);
            this.Name = "ReportContainer";
            this.Text = "ReportContainer";
            this.pnlSettings.ResumeLayout(false);
            this.pnlResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtInfo)).EndInit();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlChart)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Must be called before Run, Load or Save, since those use m_oReport without a null
		/// check.
		/// </summary>
		public void SetReportType( Type oReportType )
		{
			// Clears the grid, counters and progress bar left by a previous report before the new
			// one is built.
			ResetProcessing();

			// With CreateInstance and a null member name, InvokeMember calls the type's
			// parameterless constructor, public or not; a type that is not an IReportObject fails
			// on the cast.
			m_oReport = (IReportObject)oReportType.InvokeMember(null,
				System.Reflection.BindingFlags.DeclaredOnly |
				System.Reflection.BindingFlags.Public | 
				System.Reflection.BindingFlags.NonPublic | 
				System.Reflection.BindingFlags.Instance | 
				System.Reflection.BindingFlags.CreateInstance, 
				null,null,null );

			SetReportTitle( m_oReport.ReportTitle );

            dtInfo.DataSource = new DataTable();
            ShowCharting( false );
            ShowDataGrid( true );
            EnableChartingButtons( false );

            // The current license key is checked against the new report; when it fails, Run is
            // disabled and the report can still be loaded from the database.
            if( m_oReport.RequiresFullOrDemoLicense( AppConfig.LicenseKey ) )
            {
                btProcess.Enabled = false;
                MessageBox.Show( "This report can not be run with this license type.\nPlease acquire a Full license key in order to run it", "Incorrect License Type", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
            }
		}

       /// <summary>
       /// Shows or hides the three presentation buttons together; EnablePresentationTypeButtons has
       /// the same effect.
       /// </summary>
       private void EnableChartingButtons(bool bEnable)
		{
			btDataGrid.Enabled = bEnable;
			btHorizontalChart.Enabled = bEnable;
			btPieChart.Enabled = bEnable;

			btDataGrid.Visible = bEnable;
			btHorizontalChart.Visible = bEnable;
			btPieChart.Visible = bEnable;
		}

        /// <summary>
        /// Scales by powers of 1000 and picks the unit from the range. For example, 1500 gives 1.5
        /// and "1.5 KBytes", and 1234567 gives 1.234567, printed with three decimals as "1.235
        /// MBytes". Values under 1000 keep the "Bytes" unit, as in "512 Bytes".
        /// </summary>
        public static string BytesToHumanReadableString(ulong ulVal)
        {
            decimal dCount = 0;
            string  sText=  "Bytes";

            if (ulVal < 1000)
                dCount = ulVal;
            if (ulVal >= 1000 && ulVal < 1000000)
            {
                // Dividing by a decimal literal keeps the fraction; integer division would drop
                // it.
                dCount = ulVal / 1000M;
                sText = "KBytes";
            }
            else if (ulVal >= 1000000 && ulVal < 1000000000)
            {
                dCount = ulVal / 1000000M;
                sText = "MBytes";
            }
            else if (ulVal >= 1000000000 && ulVal < 1000000000000)
            {
                dCount = ulVal / 1000000000M;
                sText = "GBytes";
            }
            else if (ulVal >= 1000000000000 && ulVal < 1000000000000000)
            {
                dCount = ulVal / 1000000000000M;
                sText = "TBytes";
            }
            else if (ulVal >= 1000000000000000 && ulVal < 1000000000000000000)
            {
                dCount = ulVal / 1000000000000000M;
                sText = "PBytes";
            }
            else if (ulVal >= 1000000000000000000)
            {
                dCount = ulVal / 1000000000000000000M;
                sText = "HBytes";
            }
            // The "#,###.###" pattern prints nothing for zero, so zero is returned as a fixed "0
            // Bytes".
            if (dCount == 0)
                return ("0 Bytes");
            return (String.Format("{0:#,###.###} {1}", dCount, sText));
        }

        /// <summary>
        /// Inverse of BytesToHumanReadableString: the unit is replaced by the number of zeros it
        /// stands for, and the digits are then joined. Only three decimals survive the first
        /// conversion, so "1.235 MBytes" comes back as 1235000, not 1234567. "No Data" is also the
        /// chart's empty label text.
        /// </summary>
        public static ulong HumanReadableStringToBytes(string sVal)
        {
            if (sVal == "No Data" || sVal == "0 Bytes")
                return 0;

            // Prefixed units are tested before the bare "Bytes", since every unit name contains
            // "Bytes".
            if (sVal.IndexOf("HBytes") != -1)
                sVal = (sVal.Replace("HBytes", "") + "000000000000000000");
            else
                if (sVal.IndexOf("PBytes") != -1)
                    sVal = (sVal.Replace("PBytes", "") + "000000000000000");
                else
                    if (sVal.IndexOf("TBytes") != -1)
                    sVal = (sVal.Replace("TBytes", "") + "000000000000");
                else
                    if (sVal.IndexOf("GBytes") != -1)
                    sVal = (sVal.Replace("GBytes", "") + "000000000");
                else
                    if (sVal.IndexOf("MBytes") != -1)
                    sVal = (sVal.Replace("MBytes", "") + "000000");
                else
                    if (sVal.IndexOf("KBytes") != -1)
                    sVal = (sVal.Replace("KBytes", "") + "000");
                else
                    sVal = (sVal.Replace("Bytes", ""));

            // Each decimal digit, as in "1.5 KBytes", takes the place of one appended zero.
            if (sVal.IndexOf(".") != -1)
                sVal = sVal.Substring(0, sVal.Length - (sVal.IndexOf(" ") - sVal.IndexOf(".") - 1));
            // Traced for "1.5 KBytes": the unit becomes "1.5 000", one trailing zero is cut to
            // give "1.5 00", and removing spaces, dots and commas leaves "1500". The trim needs
            // the space between number and unit.
            sVal = sVal.Replace(" ", "").Replace(".", "").Replace(",", "");
            sVal = sVal.Trim();

            // Any leftover non-digit raises a format error, and a value past the ulong range
            // raises an overflow error.
            return Convert.ToUInt64(sVal, 10);
        }

		/// <summary>
		/// ResetProcessing must come first, because it sets the button text to "Process" and
		/// m_bProcessing to false, and both are overwritten just after.
		/// </summary>
		private void StartProcessing()
		{
			ResetProcessing();

			btProcess.Text = "Cancel";
			m_bProcessing = true;		
			m_dStart = DateTime.Now;

			this.txtLoaded.Visible = false;
			this.txtLoaded.Enabled = false;
			this.txtLoaded.Text = "";

            ctlProgress.Visible = true;
            ctlProgress.Enabled = true;
            ctlProgress.BringToFront();

            dtInfo.DataSource = new DataTable();
            ShowCharting( false );
            ShowDataGrid( true );
            EnableChartingButtons( false );

            // Load, Save, Export and the volume and reader choices stay locked during the run, so
            // the report's parameters and results cannot change under it.
            this.btLoad.Enabled = false;
			this.btSave.Enabled = false;
			this.btExport.Enabled = false;

            ctlDriveLetters.Enabled = false;
            ctlReaderType.Enabled = false;

            Cursor = Cursors.AppStarting;
            Refresh();
        }

		private void ResetProcessing()
		{
			// Unbinds the grid; callers that want an empty grid shown bind a new DataTable
			// afterwards.
			dtInfo.DataSource = null;
            ctlProgress.Maximum = 100;
            ctlProgress.Minimum = 0;
            ctlProgress.Value = 0;
            ctlProgress.ForeColor = Color.Blue;

			btProcess.Text = "Process";
			
			txtEvents.Text = ms_WaitingForUserInput;
			
			lblTimeElapsed.Text = "Time: 0.000 secs";
			lblRecords.Text = String.Format( "Records: {0}", 0 );
			
			m_bProcessing = false;

            this.Cursor = Cursors.Default;
            this.Refresh();
		}


		/// <summary>
		/// Restores the controls after a run. A success sets the progress bar to full and enables
		/// Save, Export and, if the report allows charting, the chart buttons. A failure turns the
		/// bar red at 0 and keeps Save and Export disabled.
		/// </summary>
		private void EndProcessing(bool bSuccess)
		{
			// Only the UI thread calls this, and a monitor can be re-entered by the thread that
			// holds it, so this does not block the nested click handler.
			lock(this)
			{
				btProcess.Text = "Process";

				if( bSuccess )
				{
					EnablePresentationTypeButtons( m_oReport.EnableCharting );
					ctlProgress.Value = 100;

					this.btSave.Enabled = true;
					this.btExport.Enabled = true;
				}
				else
				{
					ctlProgress.Value = 0;
					ctlProgress.ForeColor = Color.Red;

					this.btSave.Enabled = false;
					this.btExport.Enabled = false;
				}

				this.btLoad.Enabled = true;

				txtEvents.Text = ms_WaitingForUserInput;
				
				m_bProcessing = false;

				ShowCharting( false );
				ShowDataGrid( true );

                ctlDriveLetters.Enabled = true;
                ctlReaderType.Enabled = true;

				Cursor = Cursors.Arrow;
				this.Refresh();
            }
		}

		/// <summary>
		/// Called about every 250 ms by the polling loop and once more at the end.
		/// </summary>
		public void UpdateCounters(UInt64 lRecordsProcessed)
		{
			TimeSpan ts = DateTime.Now - m_dStart;

			// Whole seconds are summed from hours, minutes and seconds. For example, 1 min 5.25 s
			// prints "Time: 65.250 secs.".
			lblTimeElapsed.Text = String.Format( "Time: {0:0}.{1:000} secs.", ((ts.Hours*3600)+(ts.Minutes*60)+(ts.Seconds)), ts.Milliseconds );			
			lblRecords.Text = String.Format( "Records: {0:#,####}", lRecordsProcessed );
			// The bar is an activity sweep, not a percentage: it steps once per call and wraps to
			// 0 at Maximum (100), so one sweep takes about 25 s at the loop's pace.
			ctlProgress.Value += 1;
			if( ctlProgress.Value == ctlProgress.Maximum )
				ctlProgress.Value = 0;

            this.Refresh();
        }

        private void SetReportTitle( string sTitle )
		{
			lblReportTile.Text = sTitle;
		}

		/// <summary>
		/// Runs on a thread-pool thread. m_bStarted is static, so every ReportContainer shares it,
		/// and it is the only signal the UI thread polls for the end of the run.
		/// </summary>
		public static void TaskProcess(object o)
		{
			m_bStarted = true;
			IReportObject oTool = (IReportObject) o;
			oTool.Process();
			m_bStarted = false;
		}

        /// <summary>
        /// Same as TaskProcess but calls ProcessSlow; it is used when the second reader type is
        /// selected.
        /// </summary>
        public static void TaskProcessSlow(object o)
        {
            m_bStarted = true;
            IReportObject oTool = (IReportObject)o;
            oTool.ProcessSlow();
            m_bStarted = false;
        }


		/// <summary>
		/// Clicked again while a run polls, this handler runs nested inside the first call through
		/// Application.DoEvents. Cancel asks the report to stop, and this nested call's finally
		/// block restores the controls as a failure. The outer call keeps polling until the worker
		/// returns, then ends with its own result.
		/// </summary>
		private void btProcess_Click(object sender, System.EventArgs e)
		{
			bool bSuccess = false;
			bool bContinue = false;
			try
			{
				lock(this)
				{
					if( m_bProcessing )
					{
						// DefaultDesktopOnly shows the box on the default desktop, not as a child
						// of this form.
						DialogResult iRes = MessageBox.Show( "Would you like to continue the current process?", "Process in progress", 
							MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly );
						if( iRes == DialogResult.Cancel )
						{
							m_oReport.Cancel();
							m_bProcessing = false;
							return;
						}
						// OK lets the current run go on: the outer call ends it, so this one
						// neither starts a run nor ends the current one.
						bContinue = true;
						return;
					}
				}

				StartProcessing();

				txtEvents.Text = "Processing Volume " + ctlDriveLetters.Text;
                Refresh();

				// Only the first character of the volume text is passed, so "C:\" becomes "C".
				m_oReport.SetParameters( ctlDriveLetters.Text.Substring(0,1), "" ); 
				WaitCallback runTool = null;
				if( ctlReaderType.SelectedIndex == 0 )
				{
					runTool = new WaitCallback( TaskProcess ); 
				}
				else
				{
					runTool = new WaitCallback( TaskProcessSlow ); 
				}

				// Set before the run starts rather than awaited: a short run could start and end
				// between two polls, and the wait for its start never ended.
				m_bStarted = true;
				// The same report object goes to the worker as its state, and the loop below reads
				// its ProcessedRecords while the worker runs.
				ThreadPool.QueueUserWorkItem( runTool, m_oReport );

				// now wait until no more to process

				while( m_bStarted )
				{
					UpdateCounters( m_oReport.ProcessedRecords );
		
					Thread.Sleep(250);
					// DoEvents keeps the form painting and lets a second Run click reach this
					// handler during the wait.
					Application.DoEvents();
				}
				txtEvents.Text = "Sorting retrieved data from volume " + ctlDriveLetters.Text;
				// A null table leaves bSuccess false, so the run ends in the failure state even
				// though no exception was raised.
				DataTable dTable = m_oReport.GetDataTableResult();

				dtInfo.DataSource = dTable;
				if( dTable != null )
				{
					bSuccess = true;
					for( int i=0; i < dTable.Columns.Count; i++ )
					{
						AutoSizeCol( dtInfo, i );
					}
				txtEvents.Text = "Creating chart information...";

				}
				// Chart data is taken whether or not the table was null.
				m_dtChart = m_oReport.GetChartInfo();
				UpdateCounters( m_oReport.ProcessedRecords );

				// A full collection after a run frees the large intermediate data before the user
				// continues.
				GC.Collect(GC.MaxGeneration);
				GC.WaitForPendingFinalizers();
			}
			catch( System.Exception exProcess )
			{
				// Any exception from the report ends in the failure state, and is logged; the
				// finally block always restores the controls.
				bSuccess = false;
				Logging.LogException( exProcess );
			}
			finally
			{
				if( !bContinue )
					EndProcessing( bSuccess );
			}
		}

        /// <summary>
        /// Sets a column's width to its widest text, header caption included, plus 20 pixels. For
        /// example, a widest cell of 83.4 px gives (int)83.4 + 20 = 103. Each call measures every
        /// row, so sizing all columns costs rows times columns measurements.
        /// </summary>
        private void AutoSizeCol(System.Windows.Forms.DataGrid dataGrid, int col)
        {
            if (col >= 0)
            {
                System.Data.DataTable oData = (System.Data.DataTable)dataGrid.DataSource;
                // A missing or empty table leaves the column at its current width.
                if (oData == null || oData.Rows.Count == 0)
                    return;

                // The grid makes the column styles of an empty table style only as the style is
                // added (Mono: not on a later binding), so it is added again to get them.
                if (dataGridTableStyle.GridColumnStyles.Count == 0)
                {
                    dataGrid.TableStyles.Remove(dataGridTableStyle);
                    dataGrid.TableStyles.Add(dataGridTableStyle);
                }

                float fMaxWidth;
                using (Graphics g = Graphics.FromHwnd(dataGrid.Handle))
                using (StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic))
                {
                    // calculate max width using the column header caption
                    fMaxWidth = g.MeasureString(oData.Columns[col].Caption, dataGrid.Font, 500, stringFormat).Width;
                    SizeF size;
                    for (int i = 0; i < oData.Rows.Count; i++)
                    {
                        // Text is read through the grid indexer, so it is what the grid displays,
                        // measured with a layout width of 500.
                        size = g.MeasureString(dataGrid[i, col].ToString(), dataGrid.Font, 500, stringFormat);
                        if (size.Width > fMaxWidth)
                            fMaxWidth = size.Width;
                    }
                }

                // TableStyles[0] is dataGridTableStyle, the only style added to this grid.
                dataGrid.TableStyles[0].GridColumnStyles[col].Width = (int)fMaxWidth + 20;
            }
        }


		private void btDataGrid_Click(object sender, System.EventArgs e)
		{
			ShowCharting( false );
			ShowDataGrid( true );
			dtInfo.BringToFront();
		}

		private void btPieChart_Click(object sender, System.EventArgs e)
		{
			// Chart settings are set before AddSeriesInfo, which rebuilds the series and shows the
			// chart.
			ctlChart.Use3D = true;
			ctlChart.Type = dotnetCHARTING.WinForms.ChartType.Pie;
			ctlChart.ShadingEffectMode = dotnetCHARTING.WinForms.ShadingEffectMode.Effect1;
			ctlChart.DefaultSeries.DefaultElement.Transparency = 20;

			AddSeriesInfo();
		}

		private void btHorizontalChart_Click(object sender, System.EventArgs e)
		{
			ctlChart.Use3D = false;
			ctlChart.Type = dotnetCHARTING.WinForms.ChartType.Horizontal;
			ctlChart.ShadingEffectMode = dotnetCHARTING.WinForms.ShadingEffectMode.Effect4;
			ctlChart.DefaultSeries.DefaultElement.Transparency = 0;

			AddSeriesInfo();
		}

		/// <summary>
		/// Builds one series per chart row, each with a single element, so every bucket gets its
		/// own legend entry and color. Column 0 is the name, column 1 the byte size and column 2
		/// the file count. Every chart click clears and rebuilds the series from m_dtChart.
		/// </summary>
		private void AddSeriesInfo()
		{
			txtEvents.Text = "Preparing graphics....";
			this.Refresh();

			this.SuspendLayout();

			ctlChart.SeriesCollection.Clear();
			ctlChart.Title = "Distribution per Size (Aggregated when applicable)";
			ctlChart.ChartArea.XAxis.Label.Text = "Buckets";
			ctlChart.ChartArea.YAxis.Label.Text = "Bytes";

			// Replaces the temp folder set in the designer with the current user's TEMP folder.
			ctlChart.TempDirectory = Environment.GetEnvironmentVariable("TEMP");
			ctlChart.Debug = false;

			dotnetCHARTING.WinForms.SeriesCollection seriesCollection = new dotnetCHARTING.WinForms.SeriesCollection();

			int iColor = 0;

			foreach( DataRow dr in m_dtChart.Rows )
			{
				dotnetCHARTING.WinForms.Series series = new dotnetCHARTING.WinForms.Series();
				dotnetCHARTING.WinForms.Element element = new dotnetCHARTING.WinForms.Element();
				element.Name = (string)dr[0];
				element.YValue = Convert.ToDouble(dr[1]);
				// The tooltip shows the size as text, for example "Docs:  Data Size [1.5 KBytes]
				// File Count [3]".
				element.ToolTip = (string)dr[0] + ":  Data Size [" + BytesToHumanReadableString( Convert.ToUInt64(dr[1]) ) + "] File Count [" + dr[2].ToString() + "]";
				element.Color = GetColor(ref iColor);
				series.Name = (string)dr[0];
				series.Elements.Clear();
				series.Elements.Add( element );
				seriesCollection.Add(series);
			}
			ctlChart.SeriesCollection.Add(seriesCollection);
			
			// Grid and chart occupy the same rectangle, so exactly one of them is shown at a time.
			ShowDataGrid( false );
			ShowCharting( true );
			ctlChart.BringToFront();
			this.ResumeLayout();
			
			txtEvents.Text = ms_WaitingForUserInput;
			this.Refresh();
		}

		/// <summary>
		/// The counter is incremented before the switch and wraps at 10. Starting from 0, the first
		/// row gets case 1; cases 9 and 0 both fall to the default, so every cycle of ten rows ends
		/// with two Beige entries.
		/// </summary>
		private Color GetColor(ref int iColor)
		{
			iColor ++;
			if( iColor >= 10 )
				iColor = 0;
			switch( iColor )
			{
				case 1: return( Color.FromArgb(49,255,49) );
				case 2: return( Color.FromArgb(255,255,0) );
				case 3: return( Color.FromArgb(255,99,49) );
				case 4: return( Color.FromArgb(0,156,255) );
				case 5: return( Color.Black );
				case 6: return( Color.White );
				case 7: return( Color.Pink );
				case 8: return( Color.Purple );
				default:
					return( Color.Beige );
			}
		}

		private void ShowDataGrid(bool bEnable)
		{
			dtInfo.Visible = bEnable;
			dtInfo.Enabled = bEnable;
		}

		private void ShowCharting(bool bEnable)
		{
			ctlChart.Visible = bEnable;
			ctlChart.Enabled = bEnable;
		}

		private void EnablePresentationTypeButtons(bool bEnable)
		{
			btDataGrid.Visible = bEnable;
			btDataGrid.Enabled = bEnable;

			btPieChart.Visible = bEnable;
			btPieChart.Enabled = bEnable;

			btHorizontalChart.Visible = bEnable;
			btHorizontalChart.Enabled = bEnable;
		}

		/// <summary>
		/// Lists the saved reports of the current report type, lets the user pick one in
		/// LoadReport, and rebuilds the grid and chart data from its bucket rows; no processing
		/// runs.
		/// </summary>
		private void btLoad_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataTable dt = new DataTable();
				dt.Columns.Add( "Report Id", typeof(int));
				dt.Columns.Add( "Creation Date", typeof(string));
				dt.Columns.Add( "Source Volume", typeof(string));
				dt.Rows.Clear();

				using( SavedReports reports = new SavedReports() )
				{
					// Matches on the type's full name, the same string btSave_Click stores as
					// report_type.
					reports.Criteria = String.Format( "{0}= '{1}'", "report_type", m_oReport.GetType().ToString() );
					reports.Query();
					while( !reports.IsEoF() )
					{
						dt.Rows.Add( new Object[] { reports.report_id, reports.report_creationdate, reports.report_sourcevolume } );
						reports.MoveNext();
					}
				}
				LoadReport lr = new LoadReport();
				lr.SetDataTable( dt );
				lr.ShowDialog();
				int iId = lr.GetReportId();
				// -1 means the dialog closed without a chosen report.
				if( iId == -1 )
					return;

				using( SavedReports report = new SavedReports() )
				{
					report.Criteria = string.Format( "{0}= {1}", "report_id", iId );
					report.Query();
					if( !report.IsEoF() )
					{
						int iPos = ctlReaderType.FindString( report.report_filesystemreader );
						if( iPos != -1 )
							ctlReaderType.SelectedIndex = iPos;

						// If this changes the selection, SelectedIndexChanged runs, and it may
						// reset the reader chosen just above to the config default or to the Win32
						// reader.
						iPos = ctlDriveLetters.FindString( report.report_sourcevolume );
						if( iPos != -1 )
							ctlDriveLetters.SelectedIndex = iPos;
					}

					// Load result set
					ArrayList all = new ArrayList();
					using( SavedReportBuckets buckets = new SavedReportBuckets() )
					{
						buckets.Criteria = string.Format( "{0}= {1}", "report_id", iId );
						buckets.Query();
						while( !buckets.IsEoF() )
						{
							// Column order is name, size, object count, aggregated size and
							// aggregated count; the report object interprets this order in both
							// setters.
							object [] ao = new object[]
								{
									buckets.bucket_displayname,
									buckets.bucket_datasize,
									buckets.bucket_objectcount,
									buckets.bucket_aggregateddatasize,
									buckets.bucket_aggregatedobjectcount
								};
							all.Add( ao );
							buckets.MoveNext();
						}
					}
					m_oReport.SetDataTableResult( all );
					m_oReport.SetChartInfo( all );

					DataTable dTable = m_oReport.GetDataTableResult();

					dtInfo.DataSource = m_oReport.GetDataTableResult();
					if( dTable != null )
					{
						for( int i=0; i < dTable.Columns.Count; i++ )
						{
							AutoSizeCol( dtInfo, i );
						}
						txtEvents.Text = "Creating chart information...";

					}
					m_dtChart = m_oReport.GetChartInfo();
					UpdateCounters( m_oReport.ProcessedRecords );

					GC.Collect(GC.MaxGeneration);
					GC.WaitForPendingFinalizers();

					// txtLoaded replaces the progress bar in the same place, and the two counter
					// labels are reused to show the source.
					this.txtLoaded.Visible = true;
					this.txtLoaded.Enabled = true;
					ctlProgress.Visible = false;
					this.txtLoaded.BringToFront();
					// Saves store UTC time, so the date is converted back to local time for
					// display.
					this.txtLoaded.Text = "Created on:" + report.report_creationdate.ToLocalTime().ToString();
					lblRecords.Text = "From Database";
					lblTimeElapsed.Text = "Volume: " + report.report_sourcevolume;

					EnableChartingButtons( m_oReport.EnableCharting );
					this.btExport.Enabled = true;
				}
				MessageBox.Show( "The report was successfully loaded", "Load Success!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1 );
			}
			catch( System.Exception exDB )
			{
				MessageBox.Show( "The following error was encountered: " + exDB.Message, "Error loading the report!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1 );
				Logging.LogException( exDB );
			}
		}

		/// <summary>
		/// Inserts one report row, reads back its id, then inserts one bucket row for each grid row
		/// under that id.
		/// </summary>
		private void btSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				int iReportId = 0;
				

				// Save a report in the database, save its result as well
				string sReportType = m_oReport.GetType().ToString();
				// UTC is stored; btLoad_Click converts it back to local time.
				DateTime dTime = DateTime.UtcNow;

				string sSourceVolume = ctlDriveLetters.Text;
				string sFileReader = ctlReaderType.Text;
				// The sortable form ("s") reads the same in every culture and database language.
				bool bSuccess = sp_Insert_SavedReports.Execute( sReportType, dTime.ToString( "s" ), sSourceVolume, sFileReader );
				if( !bSuccess )
				{
					MessageBox.Show( "The most common cause of this error is another process\n" +
						"has opened the database for read only access", 
						"Error inserting report report in the database!!!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
					return;
				}
				// The insert does not hand back the new id, so the row is found again by the same
				// creation-time string and report type. Both must be built from the same
				// dTime.ToString( "s" ) value to match; of two saves in the same second the newest
				// is this one.
				using( SavedReports report = new SavedReports() )
				{
					// The time string is wrapped in # signs to be compared as a date literal, and
					// the descending id order puts the newest match first.
					report.Criteria = string.Format( "{0}= #{1}# AND {2}= '{3}'",
						"report_creationdate", dTime.ToString( "s" ), 
						"report_type", sReportType );
					report.OrderBy = "report_id DESC";
					report.Query();
					if( report.IsEoF() )
					{ 
						MessageBox.Show( "The most common cause of this error is another process accessed the\n"+
							"database and removed the record from behind this application",
							"Report Record Not Found!!!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
						return;					
					}
					else
						iReportId = report.report_id;
				}
				if( dtInfo.DataSource != null )
				{
					foreach( DataRow dr in ((DataTable)dtInfo.DataSource).Rows )
					{
						// Grid column order is name, object count, size, then the optional
						// aggregated size and aggregated object count; missing aggregated columns
						// are saved as "0".
						string sName = Convert.ToString( dr[0] );
						string sObjs = Convert.ToString( dr[1] );
						string sSize = Convert.ToString( dr[2] );

						string sAggObjs = "0";
						string sAggSize = "0";
						if( dr.ItemArray.Length > 3 )
						{
							sAggSize = Convert.ToString( dr[3] );
							if( dr.ItemArray.Length > 4 )
								sAggObjs = Convert.ToString( dr[4] );
						}
	
						sp_Insert_SavedReportBuckets.Execute( iReportId, sName, 0, sSize, sObjs, sAggSize, sAggObjs );
					}
				}

				MessageBox.Show( "The report was stored in the database", "Save Success!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1 );
				// Save stays disabled until the next successful run, so one result is not stored
				// twice.
				btSave.Enabled = false;
			}
			catch( System.Exception exDB )
			{
				MessageBox.Show( "The following error was encountered: " + exDB.Message, "Error saving the report!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1 );
				Logging.LogException( exDB );
			}
		}

		private void btExport_Click(object sender, System.EventArgs e)
		{
			// Export is enabled after a run or load, but the click only shows this message.
			MessageBox.Show( "Functionality not implemented in this version", "Sorry for the inconvinience" );
		}

		/// <summary>
		/// Checks the chosen volume's file system. For a non-NTFS volume, the Win32 reader is
		/// forced and the reader box is locked; otherwise the config default is restored and the
		/// box unlocked.
		/// </summary>
		private void ctlDriveLetters_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( m_bLoading )
				return;
			uint dwSerial = 0;
			uint dwMaxLength = 0;
			uint dwFileFlags = 0;
			StringBuilder sVolumeName = new StringBuilder(256);
			StringBuilder sFileSystemName = new StringBuilder(256);

			Win32.GetVolumeInformation( ctlDriveLetters.Text,
				sVolumeName, (uint)sVolumeName.Capacity, 
				ref dwSerial, ref dwMaxLength, ref dwFileFlags,
				sFileSystemName, (uint)sFileSystemName.Capacity );
			// The call's return value is not checked; a file system name that is not written stays
			// empty and counts as non-NTFS.
			if( sFileSystemName.ToString() != "NTFS" )
			{
				MessageBox.Show( "This volume contains a file system that can not\n" +
					"take advantage of our patented technology.\n" +
					"Switching to traditional methods.", 
					"Non NTFS Volume", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );

				ctlReaderType.SelectedIndex = ctlReaderType.FindString( ConfigValues.Win32FileSystemReader );
				ctlReaderType.Enabled = false;
				return;
			}

			SetReaderDefault();
		}

		/// <summary>
		/// Selects the config's default reader if FindString finds it by prefix, otherwise keeps
		/// the current choice, and always re-enables the reader box.
		/// </summary>
		private void SetReaderDefault()
		{
			ConfigValues oConfig = new ConfigValues();
			// Find out the default source reader type from the config.cfg file and
			// set it as the default active reader type in the combo box control
			string sDefaultFileSystemReader = (string)oConfig.GetValue( ConfigValues.DefaultFileSystemReader );

			int iPos = ctlReaderType.FindString( sDefaultFileSystemReader );
			if( iPos != -1 )
				ctlReaderType.SelectedIndex = iPos;

			ctlReaderType.Enabled = true;
		}
	}
}
