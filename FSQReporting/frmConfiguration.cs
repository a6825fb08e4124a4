/*
 * A Windows Forms dialog that loads stored application settings into its controls when it is
 * built, and writes them back when Apply is clicked. The constructor reads each setting from a new
 * ConfigValues object, fills the volume list and sets the checkboxes and radio buttons, then
 * disables Apply. Every change handler re-enables Apply, so the button is live only after a user
 * edit. The grooming age is stored as a day count and mapped to and from five radio buttons by
 * SetGroomValue and GetGroomValue.
 */
using System;
using System.Drawing;
using ZENRIVAN.Framework.Controls;
using System.Windows.Forms;

namespace FSQ_Reporting
{
	/// <summary>
	/// Summary description for frmConfiguration.
	/// </summary>
	public class frmConfiguration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btApply;
		private System.Windows.Forms.TabPage tabPage_ApplicationSettings;
		private System.Windows.Forms.GroupBox grpDefaults;
		private System.Windows.Forms.ComboBox ctlDriveLetters;
		private System.Windows.Forms.CheckBox chkCheckUpgrades;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton radTraditional;
		private System.Windows.Forms.RadioButton radPatented;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox grpProcessing;
		private System.Windows.Forms.RadioButton radUseObjectCount;
		private System.Windows.Forms.RadioButton radUseDataSize;
		private System.Windows.Forms.CheckBox chkShowEmptyBuckets;
		private System.Windows.Forms.TabPage tabPage_ReportManagement;
		private System.Windows.Forms.TabControl ctlTab;
		private System.Windows.Forms.GroupBox groupBoxGrooming;
		private System.Windows.Forms.RadioButton rad_1Month;
		private System.Windows.Forms.RadioButton rad_1Week;
		private System.Windows.Forms.CheckBox chkGroom;
		private System.Windows.Forms.RadioButton rad_3Months;
		private System.Windows.Forms.RadioButton rad_6Months;
		private System.Windows.Forms.RadioButton rad_1Year;
		private System.ComponentModel.Container components = null;

		public frmConfiguration()
		{
			InitializeComponent();

			//
			// Get our initial values...
			//
			ConfigValues cvals = new ConfigValues();
			//
			// populate our control with all available
			// drive letters. we'll use a helper class
			// to get these...
			//
			ctlDriveLetters.Items.Clear();
			System.Collections.Specialized.StringCollection oVolumes = ZENRIVAN.Framework.Utils.DriveLetters.GetVolumes();

			foreach (string s in oVolumes)
			{
				ctlDriveLetters.Items.Add(s);
			}
			// Falls back to the first volume; this needs at least one entry, since index 0 on an
			// empty list throws ArgumentOutOfRangeException.
			ctlDriveLetters.SelectedIndex = 0;

			//
			// now..see what the default one is, and select it in the control...
			//
			string sDefVol = cvals.GetStringValue(ConfigValues.DefaultSourceVolume);
			// FindString does a case-insensitive prefix match and returns -1 when nothing matches,
			// so an unmatched stored volume keeps the first entry selected.
			int iVolIndex = ctlDriveLetters.FindString(sDefVol);
			if (iVolIndex != -1)
			{
				ctlDriveLetters.SelectedIndex = iVolIndex;
			}


			//
			// now get the rest this mother...
			//
			bool bSEB = cvals.GetBooleanValue(ConfigValues.ShowEmptyBuckets);
			// Setting the opposite value first makes sure Checked really changes, so
			// CheckedChanged fires and the handler enables or disables the size/count radios and
			// loads them from config.
			chkShowEmptyBuckets.Checked = (!bSEB);
			chkShowEmptyBuckets.Checked = bSEB;
	
			//
			// Default File System reader...
			//
			sDefVol = cvals.GetStringValue(ConfigValues.DefaultFileSystemReader);

			// Any stored reader value other than the Taltetix constant selects the traditional
			// reader.
			if (sDefVol == ConfigValues.TaltetixFileSystemReader)
			{
				radPatented.Checked = true;
				radTraditional.Checked = false;
			}
			else
			{
				radPatented.Checked = false;
				radTraditional.Checked = true;
			}

			//
			// Check upgrades at startup...
			//
			bool bchk = cvals.GetBooleanValue(ConfigValues.CheckUpgrades);
			this.chkCheckUpgrades.Checked = !bchk;
			this.chkCheckUpgrades.Checked = bchk;

			//
			// Groom reports...
			//
			bchk = cvals.GetBooleanValue(ConfigValues.GroomReports);
			// Forcing the change runs chkGroom_CheckedChanged, which enables or disables the
			// interval radios and clears them, so SetGroomValue must come after this.
			this.chkGroom.Checked = !bchk;
			this.chkGroom.Checked = bchk;

			//
			// get the groom interval...
			//
			int iGrm = cvals.GetInt32Value(ConfigValues.GroomReportsValue);
			SetGroomValue(iGrm);

			// The forced toggles above fired handlers that enabled Apply; disabling it last leaves
			// the dialog showing no pending changes.
			this.btApply.Enabled = false;
		}
		/// <summary>
		/// Grooming ages in days; these exact numbers are stored and matched, e.g. 90 maps to
		/// rad_3Months.
		/// </summary>
		private const int ONE_WEEK   =   7;
		private const int ONE_MONTH  =  30;
		private const int THREE_MONTH = 90;
		private const int SIX_MONTH  = 180;
		private const int ONE_YEAR   = 365;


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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btApply = new System.Windows.Forms.Button();
			this.tabPage_ApplicationSettings = new System.Windows.Forms.TabPage();
			this.grpDefaults = new System.Windows.Forms.GroupBox();
			this.ctlDriveLetters = new System.Windows.Forms.ComboBox();
			this.chkCheckUpgrades = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.radTraditional = new System.Windows.Forms.RadioButton();
			this.radPatented = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.grpProcessing = new System.Windows.Forms.GroupBox();
			this.radUseObjectCount = new System.Windows.Forms.RadioButton();
			this.radUseDataSize = new System.Windows.Forms.RadioButton();
			this.chkShowEmptyBuckets = new System.Windows.Forms.CheckBox();
			this.tabPage_ReportManagement = new System.Windows.Forms.TabPage();
			this.ctlTab = new System.Windows.Forms.TabControl();
			this.groupBoxGrooming = new System.Windows.Forms.GroupBox();
			this.rad_1Month = new System.Windows.Forms.RadioButton();
			this.rad_1Week = new System.Windows.Forms.RadioButton();
			this.chkGroom = new System.Windows.Forms.CheckBox();
			this.rad_3Months = new System.Windows.Forms.RadioButton();
			this.rad_6Months = new System.Windows.Forms.RadioButton();
			this.rad_1Year = new System.Windows.Forms.RadioButton();
			this.tabPage_ApplicationSettings.SuspendLayout();
			this.grpDefaults.SuspendLayout();
			this.grpProcessing.SuspendLayout();
			this.tabPage_ReportManagement.SuspendLayout();
			this.ctlTab.SuspendLayout();
			this.groupBoxGrooming.SuspendLayout();
			this.SuspendLayout();
			// 
			// btApply
			// 
			this.btApply.Location = new System.Drawing.Point(280, 384);
			this.btApply.Name = "btApply";
			this.btApply.Size = new System.Drawing.Size(112, 23);
			this.btApply.TabIndex = 1;
			this.btApply.Text = "Apply Changes";
			this.btApply.Click += new System.EventHandler(this.btApply_Click);
			// 
			// tabPage_ApplicationSettings
			// 
			this.tabPage_ApplicationSettings.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.tabPage_ApplicationSettings.Controls.Add(this.grpDefaults);
			this.tabPage_ApplicationSettings.Controls.Add(this.grpProcessing);
			this.tabPage_ApplicationSettings.Location = new System.Drawing.Point(4, 22);
			this.tabPage_ApplicationSettings.Name = "tabPage_ApplicationSettings";
			this.tabPage_ApplicationSettings.Size = new System.Drawing.Size(392, 350);
			this.tabPage_ApplicationSettings.TabIndex = 0;
			this.tabPage_ApplicationSettings.Text = "Application Settings";
			// 
			// grpDefaults
			// 
			this.grpDefaults.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.grpDefaults.Controls.Add(this.ctlDriveLetters);
			this.grpDefaults.Controls.Add(this.chkCheckUpgrades);
			this.grpDefaults.Controls.Add(this.label2);
			this.grpDefaults.Controls.Add(this.radTraditional);
			this.grpDefaults.Controls.Add(this.radPatented);
			this.grpDefaults.Controls.Add(this.label1);
			this.grpDefaults.Location = new System.Drawing.Point(8, 136);
			this.grpDefaults.Name = "grpDefaults";
			this.grpDefaults.Size = new System.Drawing.Size(376, 208);
			this.grpDefaults.TabIndex = 2;
			this.grpDefaults.TabStop = false;
			this.grpDefaults.Text = "Application Defaults";
			// 
			// ctlDriveLetters
			// 
			this.ctlDriveLetters.ItemHeight = 13;
			this.ctlDriveLetters.Location = new System.Drawing.Point(80, 120);
			this.ctlDriveLetters.Name = "ctlDriveLetters";
			this.ctlDriveLetters.Size = new System.Drawing.Size(232, 21);
			this.ctlDriveLetters.TabIndex = 6;
			this.ctlDriveLetters.SelectedIndexChanged += new System.EventHandler(this.ctlDriveLetters_SelectedIndexChanged);
			// 
			// chkCheckUpgrades
			// 
			this.chkCheckUpgrades.Location = new System.Drawing.Point(16, 168);
			this.chkCheckUpgrades.Name = "chkCheckUpgrades";
			this.chkCheckUpgrades.Size = new System.Drawing.Size(208, 24);
			this.chkCheckUpgrades.TabIndex = 5;
			this.chkCheckUpgrades.Text = "Check Upgrades at Startup";
			this.chkCheckUpgrades.CheckedChanged += new System.EventHandler(this.chkCheckUpgrades_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 120);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Volume:";
			// 
			// radTraditional
			// 
			this.radTraditional.Location = new System.Drawing.Point(56, 80);
			this.radTraditional.Name = "radTraditional";
			this.radTraditional.Size = new System.Drawing.Size(256, 24);
			this.radTraditional.TabIndex = 2;
			this.radTraditional.Text = "Win32 w/kernel cache (traditional)";
			this.radTraditional.CheckedChanged += new System.EventHandler(this.radTraditional_CheckedChanged);
			// 
			// radPatented
			// 
			this.radPatented.Location = new System.Drawing.Point(56, 48);
			this.radPatented.Name = "radPatented";
			this.radPatented.Size = new System.Drawing.Size(256, 24);
			this.radPatented.TabIndex = 1;
			this.radPatented.Text = "Taltetix Software Patented Technology";
			this.radPatented.CheckedChanged += new System.EventHandler(this.radPatented_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Default File System Reader:";
			// 
			// grpProcessing
			// 
			this.grpProcessing.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.grpProcessing.Controls.Add(this.radUseObjectCount);
			this.grpProcessing.Controls.Add(this.radUseDataSize);
			this.grpProcessing.Controls.Add(this.chkShowEmptyBuckets);
			this.grpProcessing.Location = new System.Drawing.Point(8, 8);
			this.grpProcessing.Name = "grpProcessing";
			this.grpProcessing.Size = new System.Drawing.Size(376, 120);
			this.grpProcessing.TabIndex = 1;
			this.grpProcessing.TabStop = false;
			this.grpProcessing.Text = "Report Processing";
			// 
			// radUseObjectCount
			// 
			this.radUseObjectCount.Location = new System.Drawing.Point(40, 88);
			this.radUseObjectCount.Name = "radUseObjectCount";
			this.radUseObjectCount.Size = new System.Drawing.Size(272, 24);
			this.radUseObjectCount.TabIndex = 2;
			this.radUseObjectCount.Text = "Use object count";
			this.radUseObjectCount.CheckedChanged += new System.EventHandler(this.radUseObjectCount_CheckedChanged);
			// 
			// radUseDataSize
			// 
			this.radUseDataSize.Location = new System.Drawing.Point(40, 56);
			this.radUseDataSize.Name = "radUseDataSize";
			this.radUseDataSize.Size = new System.Drawing.Size(272, 24);
			this.radUseDataSize.TabIndex = 1;
			this.radUseDataSize.Text = "Use Data size";
			this.radUseDataSize.CheckedChanged += new System.EventHandler(this.radUseDataSize_CheckedChanged);
			// 
			// chkShowEmptyBuckets
			// 
			this.chkShowEmptyBuckets.Location = new System.Drawing.Point(16, 24);
			this.chkShowEmptyBuckets.Name = "chkShowEmptyBuckets";
			this.chkShowEmptyBuckets.Size = new System.Drawing.Size(296, 24);
			this.chkShowEmptyBuckets.TabIndex = 0;
			this.chkShowEmptyBuckets.Text = "Show Empty Categories/Buckets.";
			this.chkShowEmptyBuckets.CheckedChanged += new System.EventHandler(this.chkShowEmptyBuckets_CheckedChanged);
			// 
			// tabPage_ReportManagement
			// 
			this.tabPage_ReportManagement.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.tabPage_ReportManagement.Controls.Add(this.groupBoxGrooming);
			this.tabPage_ReportManagement.Location = new System.Drawing.Point(4, 22);
			this.tabPage_ReportManagement.Name = "tabPage_ReportManagement";
			this.tabPage_ReportManagement.Size = new System.Drawing.Size(392, 350);
			this.tabPage_ReportManagement.TabIndex = 1;
			this.tabPage_ReportManagement.Text = "Report Management";
			// 
			// ctlTab
			// 
			this.ctlTab.Controls.Add(this.tabPage_ApplicationSettings);
			this.ctlTab.Controls.Add(this.tabPage_ReportManagement);
			this.ctlTab.ItemSize = new System.Drawing.Size(105, 18);
			this.ctlTab.Location = new System.Drawing.Point(0, 0);
			this.ctlTab.Name = "ctlTab";
			this.ctlTab.SelectedIndex = 0;
			this.ctlTab.Size = new System.Drawing.Size(400, 376);
			this.ctlTab.TabIndex = 0;
			// 
			// groupBoxGrooming
			// 
			this.groupBoxGrooming.Controls.Add(this.rad_1Year);
			this.groupBoxGrooming.Controls.Add(this.rad_6Months);
			this.groupBoxGrooming.Controls.Add(this.rad_3Months);
			this.groupBoxGrooming.Controls.Add(this.rad_1Month);
			this.groupBoxGrooming.Controls.Add(this.rad_1Week);
			this.groupBoxGrooming.Controls.Add(this.chkGroom);
			this.groupBoxGrooming.Location = new System.Drawing.Point(8, 8);
			this.groupBoxGrooming.Name = "groupBoxGrooming";
			this.groupBoxGrooming.Size = new System.Drawing.Size(376, 224);
			this.groupBoxGrooming.TabIndex = 0;
			this.groupBoxGrooming.TabStop = false;
			this.groupBoxGrooming.Text = "Report Grooming";
			// 
			// rad_1Month
			// 
			this.rad_1Month.Location = new System.Drawing.Point(40, 152);
			this.rad_1Month.Name = "rad_1Month";
			this.rad_1Month.Size = new System.Drawing.Size(272, 24);
			this.rad_1Month.TabIndex = 5;
			this.rad_1Month.Text = "Older than 1 month";
			this.rad_1Month.CheckedChanged += new System.EventHandler(this.rad_1Month_CheckedChanged);
			// 
			// rad_1Week
			// 
			this.rad_1Week.Location = new System.Drawing.Point(40, 184);
			this.rad_1Week.Name = "rad_1Week";
			this.rad_1Week.Size = new System.Drawing.Size(272, 24);
			this.rad_1Week.TabIndex = 4;
			this.rad_1Week.Text = "Older than 1 week";
			this.rad_1Week.CheckedChanged += new System.EventHandler(this.rad_1Week_CheckedChanged);
			// 
			// chkGroom
			// 
			this.chkGroom.Location = new System.Drawing.Point(16, 24);
			this.chkGroom.Name = "chkGroom";
			this.chkGroom.Size = new System.Drawing.Size(296, 24);
			this.chkGroom.TabIndex = 3;
			this.chkGroom.Text = "Groom Reports";
			this.chkGroom.CheckedChanged += new System.EventHandler(this.chkGroom_CheckedChanged);
			// 
			// rad_3Months
			// 
			this.rad_3Months.Location = new System.Drawing.Point(40, 120);
			this.rad_3Months.Name = "rad_3Months";
			this.rad_3Months.Size = new System.Drawing.Size(272, 24);
			this.rad_3Months.TabIndex = 6;
			this.rad_3Months.Text = "Older than 3 months";
			this.rad_3Months.CheckedChanged += new System.EventHandler(this.rad_3Months_CheckedChanged);
			// 
			// rad_6Months
			// 
			this.rad_6Months.Location = new System.Drawing.Point(40, 88);
			this.rad_6Months.Name = "rad_6Months";
			this.rad_6Months.Size = new System.Drawing.Size(272, 24);
			this.rad_6Months.TabIndex = 7;
			this.rad_6Months.Text = "Older than 6 months";
			this.rad_6Months.CheckedChanged += new System.EventHandler(this.rad_6Months_CheckedChanged);
			// 
			// rad_1Year
			// 
			this.rad_1Year.Location = new System.Drawing.Point(40, 56);
			this.rad_1Year.Name = "rad_1Year";
			this.rad_1Year.Size = new System.Drawing.Size(272, 24);
			this.rad_1Year.TabIndex = 8;
			this.rad_1Year.Text = "Older than 1 year";
			this.rad_1Year.CheckedChanged += new System.EventHandler(this.rad_1Year_CheckedChanged);
			// 
			// frmConfiguration
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.ClientSize = new System.Drawing.Size(400, 414);
			this.Controls.Add(this.btApply);
			this.Controls.Add(this.ctlTab);
			this.Name = "frmConfiguration";
			this.Text = "Application Configuration";
			this.tabPage_ApplicationSettings.ResumeLayout(false);
			this.grpDefaults.ResumeLayout(false);
			this.grpProcessing.ResumeLayout(false);
			this.tabPage_ReportManagement.ResumeLayout(false);
			this.ctlTab.ResumeLayout(false);
			this.groupBoxGrooming.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Showing empty buckets disables the size/count choice; clearing it re-enables the choice
		/// and reloads it from stored config rather than from the previous screen state.
		/// </summary>
		private void chkShowEmptyBuckets_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;

			if (chkShowEmptyBuckets.Checked) 
			{
				radUseDataSize.Enabled = false;
				radUseObjectCount.Enabled = false;
			}
			else
			{
				radUseDataSize.Enabled = true;
				radUseObjectCount.Enabled = true;
				ConfigValues cvals = new ConfigValues();
				bool bCheck = cvals.GetBooleanValue(ConfigValues.UseDataSizeAsIndicator);
				radUseDataSize.Checked = bCheck;
				radUseObjectCount.Checked = (!bCheck);
			}
		}

		private void btApply_Click(object sender, System.EventArgs e)
		{
			// Holds the form's monitor while all seven settings are written.
			lock (this)
			{
				ConfigValues cvals = new ConfigValues();

				cvals.SetValue(ConfigValues.ShowEmptyBuckets, typeof(System.Boolean), chkShowEmptyBuckets.Checked);
				cvals.SetValue(ConfigValues.UseDataSizeAsIndicator, typeof(System.Boolean), radUseDataSize.Checked);
				// Saves one of two reader constants, chosen only by radPatented.
				cvals.SetValue(ConfigValues.DefaultFileSystemReader, typeof(System.String), ((radPatented.Checked == true) ? ConfigValues.TaltetixFileSystemReader : ConfigValues.Win32FileSystemReader));
				// Saves the combo's displayed text as the volume string.
				cvals.SetValue(ConfigValues.DefaultSourceVolume, typeof(System.String), ctlDriveLetters.Text);
				cvals.SetValue(ConfigValues.CheckUpgrades, typeof(System.Boolean), chkCheckUpgrades.Checked);
				cvals.SetValue(ConfigValues.GroomReports, typeof(System.Boolean), chkGroom.Checked);
				// Saves 0 when no interval radio is checked, for example after grooming was just
				// toggled.
				cvals.SetValue(ConfigValues.GroomReportsValue, typeof(System.Int32), GetGroomValue());
				this.btApply.Enabled = false;
			}
		}

		private void radUseDataSize_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;
		}

		private void radUseObjectCount_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;
		}

		private void radPatented_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;
		}

		private void radTraditional_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;
		}

		private void ctlDriveLetters_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;

		}

		private void chkCheckUpgrades_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;		
		}

		/// <summary>
		/// Toggling grooming in either direction clears the interval, so the user must pick one
		/// again or GetGroomValue will yield 0.
		/// </summary>
		private void chkGroom_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;

			this.rad_1Year.Enabled = chkGroom.Checked;
			this.rad_6Months.Enabled = chkGroom.Checked;
			this.rad_3Months.Enabled = chkGroom.Checked;
			this.rad_1Month.Enabled = chkGroom.Checked;
			this.rad_1Week.Enabled = chkGroom.Checked;

			this.rad_1Year.Checked   = false;
			this.rad_6Months.Checked = false;
			this.rad_3Months.Checked = false;
			this.rad_1Month.Checked  = false;
			this.rad_1Week.Checked   = false;
		}

		/// <summary>
		/// Checks the radio whose day count equals iVal; a value matching none, e.g. 0 or 60,
		/// leaves every interval radio unchecked.
		/// </summary>
		void SetGroomValue(int iVal)
		{
			if (iVal == ONE_YEAR)
			{
				this.rad_1Year.Checked = true;
				return;
			}
			if (iVal == SIX_MONTH)
			{
				this.rad_6Months.Checked = true;
				return;
			}
			if (iVal == THREE_MONTH)
			{
				this.rad_3Months.Checked = true;
				return;
			}
			if (iVal == ONE_MONTH)
			{
				this.rad_1Month.Checked = true;
				return;
			}
			if (iVal ==ONE_WEEK )
			{
				this.rad_1Week.Checked = true;
				return;
			}

			//
			// Must not be set right...turn them all off...
			//
			this.rad_1Year.Checked   = false;
			this.rad_6Months.Checked = false;
			this.rad_3Months.Checked = false;
			this.rad_1Month.Checked  = false;
			this.rad_1Week.Checked   = false;
		}

		/// <summary>
		/// Tests from longest to shortest age; the radios share one group box and exclude each
		/// other, so at most one is normally checked. With none checked it returns 0, e.g. 0 is
		/// saved when grooming is turned off.
		/// </summary>
		int GetGroomValue()
		{
			if (this.rad_1Year.Checked) 
			{
				return ONE_YEAR;
			}
			if (this.rad_6Months.Checked)
			{
				return SIX_MONTH;
			}
			if (this.rad_3Months.Checked)
			{
				return THREE_MONTH;
			}
			if (this.rad_1Month.Checked)
			{
				return ONE_MONTH;
			}
			if (this.rad_1Week.Checked)
			{
				return ONE_WEEK;
			}

			//
			// Shouldn't be here...
			//
			return 0;
		}

		/// <summary>
		/// Like the other interval handlers, this only marks changes as pending.
		/// </summary>
		private void rad_1Year_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;
		}

		private void rad_6Months_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;
		}

		private void rad_3Months_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;
		}

		private void rad_1Month_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;
		}

		private void rad_1Week_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btApply.Enabled = true;
		}
	}
}
