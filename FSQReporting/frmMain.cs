/*
 * The main window of a Windows Forms reporting application. It swaps a form into the right pane of
 * a split frame, chosen from an Outlook-style bar or from the menus. Main either starts msiexec
 * for an upgrade when a /u=path argument is present, or runs this form. The constructor validates
 * the license, sets the application config values, builds the designer controls, fills the bar and
 * checks the platform, in that order. Every navigation path ends in ChangeRightPane, which wraps
 * report types in a fresh ReportContainer and creates plain Form subclasses by reflection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using System.Configuration;
using System.IO;
using System.Xml.XPath;
using FSQ_Reporting.Reports;
using ZENRIVAN.Framework.Controls.Frame;
using ZENRIVAN.Framework.Controls.OutlookBar;
using ZENRIVAN.Framework.Base;
//Licensing
using ZENRIVAN.Framework.Licensing;
using ZENRIVAN.Framework.Utils;
using FSQ_Reporting;


namespace FSQ_Reporting
{
    /// <summary>
    /// LicenseManager.Validate in the constructor uses this provider to check frmMain.
    /// </summary>
    [LicenseProvider(typeof(ZENRIVAN.Framework.Licensing.AppConfigLicenseProvider))]
    public class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the license returned by validation so Dispose can release it; it stays null if
        /// validation throws.
        /// </summary>
        private License m_License = null;

        private Frame ctlFrame;
        private OutlookBar m_ctlOutLookBar;
        private ImageList imageList;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ReportContainer m_oReportContainer;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuItem_Settins;
        private System.Windows.Forms.MenuItem menuItem_Licensing;
        private System.Windows.Forms.MenuItem menuItem_Exit;
        private System.Windows.Forms.MenuItem menuItem_Help;
        private System.Windows.Forms.MenuItem menuItem_About;
        private System.Windows.Forms.MenuItem menuItem_FileMenu;
        private System.Windows.Forms.MenuItem menuItem_SpaceReportsMenu;
        private System.Windows.Forms.MenuItem menuItem_FileSize;
        private System.Windows.Forms.MenuItem menuItem_Directory;
        private System.Windows.Forms.MenuItem menuItem_FileType;
        private System.Windows.Forms.MenuItem menuItem_Share;
        private System.Windows.Forms.MenuItem menuItem_AgeReportsMenu;
        private System.Windows.Forms.MenuItem menuItem_menuItem_CreationDate;
        private System.Windows.Forms.MenuItem menuItem_LastAccess;
        private System.Windows.Forms.MenuItem menuItem_LastWrite;
        private System.Windows.Forms.MenuItem menuItem_ChangeTime;
        private System.Windows.Forms.MenuItem menuItem_HelpMenu;
        private System.Windows.Forms.MenuItem menuItem1;
        private ConfigValues m_oValues;

        #region Constructors
        public frmMain()
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                m_License = LicenseManager.Validate(typeof(frmMain), ((Enums.e_ProductNames)Enums.e_ProductNames.FSQReports).ToString());
                m_oReportContainer = new ReportContainer();
                // Application values are set before the designer code runs, and InitializeBar runs
                // after it because the bar needs imageList and ctlFrame, which InitializeComponent
                // creates.
                this.InitializeApplicationValues();
                InitializeComponent();
                this.InitializeBar();

                // Runs last, so an unsupported platform throws only after the UI objects exist;
                // the exception leaves the constructor uncaught and reaches Main's catch.
                ValidatePlatform();
            }
            catch (ZENRIVAN.Framework.Base.Exceptions.Licensing.LicensingBaseException ex)
            {
                // The message is shown here, then the exception is rethrown so Main's handler also
                // reports it and the form is never run.
                MessageBox.Show(ex.Message, "Licensing Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw ex;
            }
        }
        private void InitializeApplicationValues()
        {
            //Establish Product name and Version
            AppConfig.ProductName = Application.ProductName.Trim();
            // Both values come from the assembly's attributes and are trimmed before other code
            // reads them through AppConfig.
            AppConfig.ProductVersion = Application.ProductVersion.Trim();
            this.m_oValues = new ConfigValues();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed resources, the designer container and the license, are released only on an
            // explicit Dispose, not from a finalizer.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
                // Setting the field to null after disposing keeps a second Dispose call from
                // releasing the license again.
                if (this.m_License != null)
                {
                    this.m_License.Dispose();
                    this.m_License = null;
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
            this.ctlFrame = new ZENRIVAN.Framework.Controls.Frame.Frame();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItem_FileMenu = new System.Windows.Forms.MenuItem();
            this.menuItem_Settins = new System.Windows.Forms.MenuItem();
            this.menuItem_Licensing = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem_Exit = new System.Windows.Forms.MenuItem();
            this.menuItem_SpaceReportsMenu = new System.Windows.Forms.MenuItem();
            this.menuItem_FileSize = new System.Windows.Forms.MenuItem();
            this.menuItem_Directory = new System.Windows.Forms.MenuItem();
            this.menuItem_FileType = new System.Windows.Forms.MenuItem();
            this.menuItem_Share = new System.Windows.Forms.MenuItem();
            this.menuItem_AgeReportsMenu = new System.Windows.Forms.MenuItem();
            this.menuItem_menuItem_CreationDate = new System.Windows.Forms.MenuItem();
            this.menuItem_LastAccess = new System.Windows.Forms.MenuItem();
            this.menuItem_LastWrite = new System.Windows.Forms.MenuItem();
            this.menuItem_ChangeTime = new System.Windows.Forms.MenuItem();
            this.menuItem_HelpMenu = new System.Windows.Forms.MenuItem();
            this.menuItem_Help = new System.Windows.Forms.MenuItem();
            this.menuItem_About = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // ctlFrame
            // 
            this.ctlFrame.AccessibleDescription = ((string)(resources.GetObject("ctlFrame.AccessibleDescription")));
            this.ctlFrame.AccessibleName = ((string)(resources.GetObject("ctlFrame.AccessibleName")));
            this.ctlFrame.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ctlFrame.Anchor")));
            this.ctlFrame.AutoScroll = ((bool)(resources.GetObject("ctlFrame.AutoScroll")));
            this.ctlFrame.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ctlFrame.AutoScrollMargin")));
            this.ctlFrame.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ctlFrame.AutoScrollMinSize")));
            this.ctlFrame.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
            this.ctlFrame.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctlFrame.BackgroundImage")));
            this.ctlFrame.ControlPaneWitdh = 120;
            this.ctlFrame.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ctlFrame.Dock")));
            this.ctlFrame.Enabled = ((bool)(resources.GetObject("ctlFrame.Enabled")));
            this.ctlFrame.Font = ((System.Drawing.Font)(resources.GetObject("ctlFrame.Font")));
            this.ctlFrame.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ctlFrame.ImeMode")));
            this.ctlFrame.Location = ((System.Drawing.Point)(resources.GetObject("ctlFrame.Location")));
            this.ctlFrame.Name = "ctlFrame";
            this.ctlFrame.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ctlFrame.RightToLeft")));
            this.ctlFrame.Size = ((System.Drawing.Size)(resources.GetObject("ctlFrame.Size")));
            this.ctlFrame.SplitterColor = System.Drawing.SystemColors.Control;
            this.ctlFrame.SplitterMinExtra = 0;
            this.ctlFrame.SplitterMinSize = 0;
            this.ctlFrame.TabIndex = ((int)(resources.GetObject("ctlFrame.TabIndex")));
            this.ctlFrame.TopPaneBkColor = System.Drawing.SystemColors.Control;
            this.ctlFrame.TopPaneHeight = 25;
            this.ctlFrame.Visible = ((bool)(resources.GetObject("ctlFrame.Visible")));
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList.ImageSize")));
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                    this.menuItem_FileMenu,
                    this.menuItem_SpaceReportsMenu,
                    this.menuItem_AgeReportsMenu,
                    this.menuItem_HelpMenu});
            this.mainMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mainMenu.RightToLeft")));
            // 
            // menuItem_FileMenu
            // 
            this.menuItem_FileMenu.Enabled = ((bool)(resources.GetObject("menuItem_FileMenu.Enabled")));
            this.menuItem_FileMenu.Index = 0;
            this.menuItem_FileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                    this.menuItem_Settins,
                    this.menuItem_Licensing,
                    this.menuItem1,
                    this.menuItem_Exit});
            this.menuItem_FileMenu.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_FileMenu.Shortcut")));
            this.menuItem_FileMenu.ShowShortcut = ((bool)(resources.GetObject("menuItem_FileMenu.ShowShortcut")));
            this.menuItem_FileMenu.Text = resources.GetString("menuItem_FileMenu.Text");
            this.menuItem_FileMenu.Visible = ((bool)(resources.GetObject("menuItem_FileMenu.Visible")));
            // 
            // menuItem_Settins
            // 
            this.menuItem_Settins.Enabled = ((bool)(resources.GetObject("menuItem_Settins.Enabled")));
            this.menuItem_Settins.Index = 0;
            this.menuItem_Settins.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_Settins.Shortcut")));
            this.menuItem_Settins.ShowShortcut = ((bool)(resources.GetObject("menuItem_Settins.ShowShortcut")));
            this.menuItem_Settins.Text = resources.GetString("menuItem_Settins.Text");
            this.menuItem_Settins.Visible = ((bool)(resources.GetObject("menuItem_Settins.Visible")));
            this.menuItem_Settins.Click += new System.EventHandler(this.menuItem_Settins_Click);
            // 
            // menuItem_Licensing
            // 
            this.menuItem_Licensing.Enabled = ((bool)(resources.GetObject("menuItem_Licensing.Enabled")));
            this.menuItem_Licensing.Index = 1;
            this.menuItem_Licensing.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_Licensing.Shortcut")));
            this.menuItem_Licensing.ShowShortcut = ((bool)(resources.GetObject("menuItem_Licensing.ShowShortcut")));
            this.menuItem_Licensing.Text = resources.GetString("menuItem_Licensing.Text");
            this.menuItem_Licensing.Visible = ((bool)(resources.GetObject("menuItem_Licensing.Visible")));
            this.menuItem_Licensing.Click += new System.EventHandler(this.menuItem_Licensing_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
            this.menuItem1.Index = 2;
            this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
            this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
            this.menuItem1.Text = resources.GetString("menuItem1.Text");
            this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
            // 
            // menuItem_Exit
            // 
            this.menuItem_Exit.DefaultItem = true;
            this.menuItem_Exit.Enabled = ((bool)(resources.GetObject("menuItem_Exit.Enabled")));
            this.menuItem_Exit.Index = 3;
            this.menuItem_Exit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_Exit.Shortcut")));
            this.menuItem_Exit.ShowShortcut = ((bool)(resources.GetObject("menuItem_Exit.ShowShortcut")));
            this.menuItem_Exit.Text = resources.GetString("menuItem_Exit.Text");
            this.menuItem_Exit.Visible = ((bool)(resources.GetObject("menuItem_Exit.Visible")));
            this.menuItem_Exit.Click += new System.EventHandler(this.menuItem_Exit_Click);
            // 
            // menuItem_SpaceReportsMenu
            // 
            this.menuItem_SpaceReportsMenu.Enabled = ((bool)(resources.GetObject("menuItem_SpaceReportsMenu.Enabled")));
            this.menuItem_SpaceReportsMenu.Index = 1;
            this.menuItem_SpaceReportsMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                    this.menuItem_FileSize,
                    this.menuItem_Directory,
                    this.menuItem_FileType,
                    this.menuItem_Share});
            this.menuItem_SpaceReportsMenu.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_SpaceReportsMenu.Shortcut")));
            this.menuItem_SpaceReportsMenu.ShowShortcut = ((bool)(resources.GetObject("menuItem_SpaceReportsMenu.ShowShortcut")));
            this.menuItem_SpaceReportsMenu.Text = resources.GetString("menuItem_SpaceReportsMenu.Text");
            this.menuItem_SpaceReportsMenu.Visible = ((bool)(resources.GetObject("menuItem_SpaceReportsMenu.Visible")));
            // 
            // menuItem_FileSize
            // 
            this.menuItem_FileSize.Enabled = ((bool)(resources.GetObject("menuItem_FileSize.Enabled")));
            this.menuItem_FileSize.Index = 0;
            this.menuItem_FileSize.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_FileSize.Shortcut")));
            this.menuItem_FileSize.ShowShortcut = ((bool)(resources.GetObject("menuItem_FileSize.ShowShortcut")));
            this.menuItem_FileSize.Text = resources.GetString("menuItem_FileSize.Text");
            this.menuItem_FileSize.Visible = ((bool)(resources.GetObject("menuItem_FileSize.Visible")));
            this.menuItem_FileSize.Click += new System.EventHandler(this.menuItem_FileSize_Click);
            // 
            // menuItem_Directory
            // 
            this.menuItem_Directory.Enabled = ((bool)(resources.GetObject("menuItem_Directory.Enabled")));
            this.menuItem_Directory.Index = 1;
            this.menuItem_Directory.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_Directory.Shortcut")));
            this.menuItem_Directory.ShowShortcut = ((bool)(resources.GetObject("menuItem_Directory.ShowShortcut")));
            this.menuItem_Directory.Text = resources.GetString("menuItem_Directory.Text");
            this.menuItem_Directory.Visible = ((bool)(resources.GetObject("menuItem_Directory.Visible")));
            this.menuItem_Directory.Click += new System.EventHandler(this.menuItem_Directory_Click);
            // 
            // menuItem_FileType
            // 
            this.menuItem_FileType.Enabled = ((bool)(resources.GetObject("menuItem_FileType.Enabled")));
            this.menuItem_FileType.Index = 2;
            this.menuItem_FileType.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_FileType.Shortcut")));
            this.menuItem_FileType.ShowShortcut = ((bool)(resources.GetObject("menuItem_FileType.ShowShortcut")));
            this.menuItem_FileType.Text = resources.GetString("menuItem_FileType.Text");
            this.menuItem_FileType.Visible = ((bool)(resources.GetObject("menuItem_FileType.Visible")));
            this.menuItem_FileType.Click += new System.EventHandler(this.menuItem_FileType_Click);
            // 
            // menuItem_Share
            // 
            this.menuItem_Share.Enabled = ((bool)(resources.GetObject("menuItem_Share.Enabled")));
            this.menuItem_Share.Index = 3;
            this.menuItem_Share.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_Share.Shortcut")));
            this.menuItem_Share.ShowShortcut = ((bool)(resources.GetObject("menuItem_Share.ShowShortcut")));
            this.menuItem_Share.Text = resources.GetString("menuItem_Share.Text");
            this.menuItem_Share.Visible = ((bool)(resources.GetObject("menuItem_Share.Visible")));
            this.menuItem_Share.Click += new System.EventHandler(this.menuItem_Share_Click);
            // 
            // menuItem_AgeReportsMenu
            // 
            this.menuItem_AgeReportsMenu.Enabled = ((bool)(resources.GetObject("menuItem_AgeReportsMenu.Enabled")));
            this.menuItem_AgeReportsMenu.Index = 2;
            this.menuItem_AgeReportsMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                    this.menuItem_menuItem_CreationDate,
                    this.menuItem_LastAccess,
                    this.menuItem_LastWrite,
                    this.menuItem_ChangeTime});
            this.menuItem_AgeReportsMenu.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_AgeReportsMenu.Shortcut")));
            this.menuItem_AgeReportsMenu.ShowShortcut = ((bool)(resources.GetObject("menuItem_AgeReportsMenu.ShowShortcut")));
            this.menuItem_AgeReportsMenu.Text = resources.GetString("menuItem_AgeReportsMenu.Text");
            this.menuItem_AgeReportsMenu.Visible = ((bool)(resources.GetObject("menuItem_AgeReportsMenu.Visible")));
            // 
            // menuItem_menuItem_CreationDate
            // 
            this.menuItem_menuItem_CreationDate.Enabled = ((bool)(resources.GetObject("menuItem_menuItem_CreationDate.Enabled")));
            this.menuItem_menuItem_CreationDate.Index = 0;
            this.menuItem_menuItem_CreationDate.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_menuItem_CreationDate.Shortcut")));
            this.menuItem_menuItem_CreationDate.ShowShortcut = ((bool)(resources.GetObject("menuItem_menuItem_CreationDate.ShowShortcut")));
            this.menuItem_menuItem_CreationDate.Text = resources.GetString("menuItem_menuItem_CreationDate.Text");
            this.menuItem_menuItem_CreationDate.Visible = ((bool)(resources.GetObject("menuItem_menuItem_CreationDate.Visible")));
            this.menuItem_menuItem_CreationDate.Click += new System.EventHandler(this.menuItem_menuItem_CreationDate_Click);
            // 
            // menuItem_LastAccess
            // 
            this.menuItem_LastAccess.Enabled = ((bool)(resources.GetObject("menuItem_LastAccess.Enabled")));
            this.menuItem_LastAccess.Index = 1;
            this.menuItem_LastAccess.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_LastAccess.Shortcut")));
            this.menuItem_LastAccess.ShowShortcut = ((bool)(resources.GetObject("menuItem_LastAccess.ShowShortcut")));
            this.menuItem_LastAccess.Text = resources.GetString("menuItem_LastAccess.Text");
            this.menuItem_LastAccess.Visible = ((bool)(resources.GetObject("menuItem_LastAccess.Visible")));
            this.menuItem_LastAccess.Click += new System.EventHandler(this.menuItem_LastAccess_Click);
            // 
            // menuItem_LastWrite
            // 
            this.menuItem_LastWrite.Enabled = ((bool)(resources.GetObject("menuItem_LastWrite.Enabled")));
            this.menuItem_LastWrite.Index = 2;
            this.menuItem_LastWrite.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_LastWrite.Shortcut")));
            this.menuItem_LastWrite.ShowShortcut = ((bool)(resources.GetObject("menuItem_LastWrite.ShowShortcut")));
            this.menuItem_LastWrite.Text = resources.GetString("menuItem_LastWrite.Text");
            this.menuItem_LastWrite.Visible = ((bool)(resources.GetObject("menuItem_LastWrite.Visible")));
            this.menuItem_LastWrite.Click += new System.EventHandler(this.menuItem_LastWrite_Click);
            // 
            // menuItem_ChangeTime
            // 
            this.menuItem_ChangeTime.Enabled = ((bool)(resources.GetObject("menuItem_ChangeTime.Enabled")));
            this.menuItem_ChangeTime.Index = 3;
            this.menuItem_ChangeTime.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_ChangeTime.Shortcut")));
            this.menuItem_ChangeTime.ShowShortcut = ((bool)(resources.GetObject("menuItem_ChangeTime.ShowShortcut")));
            this.menuItem_ChangeTime.Text = resources.GetString("menuItem_ChangeTime.Text");
            this.menuItem_ChangeTime.Visible = ((bool)(resources.GetObject("menuItem_ChangeTime.Visible")));
            this.menuItem_ChangeTime.Click += new System.EventHandler(this.menuItem_ChangeTime_Click);
            // 
            // menuItem_HelpMenu
            // 
            this.menuItem_HelpMenu.Enabled = ((bool)(resources.GetObject("menuItem_HelpMenu.Enabled")));
            this.menuItem_HelpMenu.Index = 3;
            this.menuItem_HelpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                    this.menuItem_Help,
                    this.menuItem_About});
            this.menuItem_HelpMenu.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_HelpMenu.Shortcut")));
            this.menuItem_HelpMenu.ShowShortcut = ((bool)(resources.GetObject("menuItem_HelpMenu.ShowShortcut")));
            this.menuItem_HelpMenu.Text = resources.GetString("menuItem_HelpMenu.Text");
            this.menuItem_HelpMenu.Visible = ((bool)(resources.GetObject("menuItem_HelpMenu.Visible")));
            // 
            // menuItem_Help
            // 
            this.menuItem_Help.Enabled = ((bool)(resources.GetObject("menuItem_Help.Enabled")));
            this.menuItem_Help.Index = 0;
            this.menuItem_Help.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_Help.Shortcut")));
            this.menuItem_Help.ShowShortcut = ((bool)(resources.GetObject("menuItem_Help.ShowShortcut")));
            this.menuItem_Help.Text = resources.GetString("menuItem_Help.Text");
            this.menuItem_Help.Visible = ((bool)(resources.GetObject("menuItem_Help.Visible")));
            this.menuItem_Help.Click += new System.EventHandler(this.menuItem_Help_Click);
            // 
            // menuItem_About
            // 
            this.menuItem_About.Enabled = ((bool)(resources.GetObject("menuItem_About.Enabled")));
            this.menuItem_About.Index = 1;
            this.menuItem_About.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem_About.Shortcut")));
            this.menuItem_About.ShowShortcut = ((bool)(resources.GetObject("menuItem_About.ShowShortcut")));
            this.menuItem_About.Text = resources.GetString("menuItem_About.Text");
            this.menuItem_About.Visible = ((bool)(resources.GetObject("menuItem_About.Visible")));
            this.menuItem_About.Click += new System.EventHandler(this.menuItem_About_Click);
            // 
            // frmMain
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.ctlFrame);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.Menu = this.mainMenu;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "frmMain";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #region Startup/Main/Exit

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() 
        {
            try
            {
                
                #region External Upgrade?
                // Decides whether the form runs at all: when an upgrade is started, the process
                // only launches the installer and exits.
                bool bExternalUpgrade = false;
                string[] args = System.Environment.GetCommandLineArgs();

                // GetCommandLineArgs includes the executable path as its first element; it simply
                // fails the /u match.
                foreach (string item in args)
                {
                    // For "/U=setup.msi", the text before '=' lowercases to "/u", and the text
                    // after it becomes the package path.
                    if (item.Split('=')[0].ToLower() == "/u")
                    {
                        bExternalUpgrade = true;
                        string MSI_Path = item.Split('=')[1];

                        //launch upgrade here.
                        string folder = Environment.GetFolderPath(Environment.SpecialFolder.System);

                        // Any quotes are stripped from the path, and the whole path is wrapped in
                        // one pair so a path with spaces reaches msiexec's /i option as one
                        // argument; msiexec is taken from the system folder.
                        ProcessStartInfo l_oProcessStartinfo = new ProcessStartInfo(folder + "\\msiexec.exe", "/i \"" + MSI_Path.Replace("\"", "") + "\"");
                        l_oProcessStartinfo.UseShellExecute = true;
                        Process.Start(l_oProcessStartinfo);

                        // Only the first /u argument is acted on.
                        break;
                    }
                }
                #endregion

                if (!bExternalUpgrade)
                {   
                    Application.Run(new frmMain());
                }
            }
            catch(Exception ex)
            {
                //Here we have to handle all of the unknown exceptions
                ExceptionRpt l_oException = new ExceptionRpt(ex);
                // Every exception that escapes startup or the message loop ends here, including
                // the licensing and platform errors rethrown by the constructor, and is shown in a
                // report dialog.
                l_oException.LoadForm();
                l_oException.ShowDialog();
                
            }
            finally
            {
                // Runs on both the normal and the failure path, so the application exits after the
                // form closes or after the error dialog.
                Application.Exit();
                Application.DoEvents();
            }
        }

        private void frmMain_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Each bar item carries the Type to show in its Tag, set by InitializeBar.
        /// </summary>
        private void Event_OutlookBar_ItemClicked(object sender, ItemClicked_EventArgs e)
        {
            // An item added without a Type only raises a warning and leaves the current pane as it
            // is.
            if (e.Item.Tag == null)
            {
                MessageBox.Show("The selected menu item [" + e.Item.Caption + "], does not have an action associated with it",
                            "Warning: Functionality not implemented",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                
                return;
            }

            // The Tag is the Type passed as the third argument of Items.Add.
            Type oControlType = (Type)e.Item.Tag;
            this.ChangeRightPane(oControlType);
        }

        private void ChangeRightPane(Type oControlType)
        {
            // Layout is suspended while the pane is swapped; each exit path, including the early
            // return, resumes it.
            this.SuspendLayout();
            //We need to check if the Control passed its of a Type [ReportsContainer]
            //if it is, we need to check if its created and if a Report is running
            //and Cancel it if so
            if (typeof(IReportObject).IsAssignableFrom(oControlType))
            {
                if (this.ctlFrame.Frame_Form != null)
                {
                    // The check applies only when the current pane is a ReportContainer; any other
                    // form is replaced without asking.
                    if (typeof(ReportContainer).IsAssignableFrom(this.ctlFrame.Frame_Form.GetType()))
                    {
                        ReportContainer l_oReportContainer = (ReportContainer)this.ctlFrame.Frame_Form;
                        if (l_oReportContainer.Report.IsProcessing)
                        {
                            //If User Confirms to cancel the report in progress, then cancel it
                            DialogResult l_oResult = MessageBox.Show("There is currently a report running, do you want to cancel it?",
                                                                                                                "Warning: Report in process!",
                                                                                                                MessageBoxButtons.OKCancel,
                                                                                                                MessageBoxIcon.Warning,
                                                                                                                MessageBoxDefaultButton.Button1);
                            // Cancel keeps both the running report and the current pane unchanged.
                            if (l_oResult == DialogResult.Cancel)
                            {
                                this.ResumeLayout();
                                return;
                            }
                            else
                            {
                                //Cancel the Report
                                l_oReportContainer.Report.Cancel();
                                // The pane is replaced only after the report reports that it has
                                // stopped; IsProcessing is checked once per second.
                                while (l_oReportContainer.Report.IsProcessing)
                                {
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                        }
                    }
                }

                // Each selection builds a new container configured for the chosen report type; no
                // existing container is reused.
                ReportContainer oReportContainer = new ReportContainer();
                oReportContainer.SetReportType(oControlType);
                this.ctlFrame.Frame_Form = oReportContainer;
            }
            else
            {
                // Only types whose direct base is Form are shown; a deeper subclass or any other
                // type leaves the pane unchanged.
                if (oControlType.BaseType == typeof(Form))
                {
                    //Then it's a form, just change the pane
                    Form oControl = (Form)oControlType.InvokeMember( null,
                                                                                             System.Reflection.BindingFlags.DeclaredOnly | 
                                                                                             System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | 
                                                                                             System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.CreateInstance,
                                                                                             null,
                                                                                             null,
                                                                                             null);

                    // The previous pane is disposed and closed before the new form is assigned.
                    if (this.ctlFrame.Frame_Form != null)
                    {
                        this.ctlFrame.Frame_Form.Dispose();
                        this.ctlFrame.Frame_Form.Close();
                        this.ctlFrame.Frame_Form = null;
                    }
                    this.ctlFrame.Frame_Form = oControl;
                }
            }
            this.ResumeLayout();
        }
        #endregion

        #region Application Exit and System Initialization
        /// <summary>
        /// Image indexes 0 to 10 refer to images in imageList, which the designer code loads, and
        /// each item's Type becomes its Tag for the click handler.
        /// </summary>
        private void InitializeBar()
        {
            //Creates the Outlook bar control
            this.m_ctlOutLookBar = new OutlookBar();
            this.m_ctlOutLookBar.ImageList = this.imageList;
            this.m_ctlOutLookBar.ItemClicked += new ItemClickedEventHandler(this.Event_OutlookBar_ItemClicked);

            //Creates the Bars 
            Bar l_oSpaceReports = this.m_ctlOutLookBar.Bars.Add("Space Allocation Reports ");
            l_oSpaceReports.Items.Add("By File Size", 0, typeof(ReportDataAllocationBySize));
            l_oSpaceReports.Items.Add("By File Type", 1, typeof(ReportDataAllocationByFileType));
            l_oSpaceReports.Items.Add("By Directory", 2, typeof(ReportDataAllocationByDirectory));
            l_oSpaceReports.Items.Add("By Share", 3, typeof(ReportDataAllocationByShare));

            Bar l_oAgeReports = this.m_ctlOutLookBar.Bars.Add("Age Distribution Reports ");
            l_oAgeReports .Items.Add("By Creation date", 4, typeof(ReportDataAllocationByCreationTime));
            l_oAgeReports.Items.Add("By Last Accessed date", 5, typeof(ReportDataAllocationByLastAccessedTime));
            l_oAgeReports.Items.Add("By Last Write Time", 6, typeof(ReportDataAllocationByLastWriteTime));
            l_oAgeReports.Items.Add("By Change Time", 7, typeof(ReportDataAllocationByChangeTime));

            Bar l_oConfiguration = this.m_ctlOutLookBar.Bars.Add("Application Configuration");
            l_oConfiguration.Items.Add("Settings", 8, typeof(frmConfiguration));
            l_oConfiguration.Items.Add("About", 9, typeof(frmAbout));

            // The License Key item is added only when the stored key is a demo key.
            if (KeyManagement.IsLicenseDemo(AppConfig.LicenseKey))
            {
                l_oConfiguration.Items.Add("License Key", 10, typeof(ZENRIVAN.Framework.Licensing.LicenseRegistration));
            }

            //Add OutlookBar control to the frame control
            this.ctlFrame.Frame_BarControl = this.m_ctlOutLookBar;
            // The About form is the first pane shown.
            this.ctlFrame.Frame_Form = new frmAbout();
        }
        #endregion

        #region OS Platform Validation
        /// <summary>
        /// Only Win32NT platforms pass. Any other platform gets a message box and a
        /// NotSupportedException, which propagates out of the constructor.
        /// </summary>
        private static void ValidatePlatform()
        {
            OperatingSystem os = Environment.OSVersion;

            if (os.Platform == PlatformID.Win32NT)
                return;
            else
            {
                MessageBox.Show("This application does not support this operating system", "Unsupported Operating System Version");
                throw new System.NotSupportedException("Unsupported Operating System");

            }
        }
        #endregion

        /// <summary>
        /// Menu handlers go through ChangeRightPane just as bar items do, so the same report-cancel
        /// prompt applies.
        /// </summary>
        private void menuItem_About_Click(object sender, System.EventArgs e)
        {
            this.ChangeRightPane(typeof(FSQ_Reporting.frmAbout));
        }

        private void menuItem_Help_Click(object sender, System.EventArgs e)
        {
            // The help file is expected next to the executable and is opened through the shell,
            // which uses the file's association.
            string l_strPath = Path.GetDirectoryName(Application.ExecutablePath);
            string l_strHelpFile = Path.Combine(l_strPath, "FSQReports.hlp");
            ProcessStartInfo l_oStartInfo = new ProcessStartInfo(l_strHelpFile);

            Process.Start(l_oStartInfo);
        }

        private void menuItem_Settins_Click(object sender, System.EventArgs e)
        {
            this.ChangeRightPane(typeof(FSQ_Reporting.frmConfiguration));
        }

        private void menuItem_Licensing_Click(object sender, System.EventArgs e)
        {
            // Unlike the bar item, this menu entry does not depend on a demo key; the form appears
            // only if ChangeRightPane accepts its type.
            this.ChangeRightPane(typeof(ZENRIVAN.Framework.Licensing.LicenseRegistration));
        }

        private void menuItem_Exit_Click(object sender, System.EventArgs e)
        {
            // Closing the application this way ends Application.Run in Main, whose finally block
            // then calls Exit again.
            Application.Exit();
            Application.DoEvents();
        }

        private void menuItem_FileSize_Click(object sender, System.EventArgs e)
        {
            // The report menu items map to the same Types as the matching bar items.
            this.ChangeRightPane(typeof(FSQ_Reporting.Reports.ReportDataAllocationBySize));
        }

        private void menuItem_Directory_Click(object sender, System.EventArgs e)
        {
            this.ChangeRightPane(typeof(ReportDataAllocationByDirectory));
        }

        private void menuItem_FileType_Click(object sender, System.EventArgs e)
        {
            this.ChangeRightPane(typeof(ReportDataAllocationByFileType));
        }

        private void menuItem_Share_Click(object sender, System.EventArgs e)
        {
            this.ChangeRightPane(typeof(ReportDataAllocationByShare));
        }

        private void menuItem_menuItem_CreationDate_Click(object sender, System.EventArgs e)
        {
            this.ChangeRightPane(typeof(ReportDataAllocationByCreationTime));
        }

        private void menuItem_LastAccess_Click(object sender, System.EventArgs e)
        {
            this.ChangeRightPane(typeof(ReportDataAllocationByLastAccessedTime));
        }

        private void menuItem_LastWrite_Click(object sender, System.EventArgs e)
        {
            this.ChangeRightPane(typeof(ReportDataAllocationByLastWriteTime));
        }
        private void menuItem_ChangeTime_Click(object sender, System.EventArgs e)
        {
            this.ChangeRightPane(typeof(ReportDataAllocationByChangeTime));
        }
    }
}
