using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace ZENRIVAN.Framework.Controls.About
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
	public class About : System.Windows.Forms.UserControl
	{
		#region Member Variables
		
		#region UI Variables
		private System.Windows.Forms.PictureBox ctlCompanyLogoPicture;
		private System.Windows.Forms.GroupBox grpLicensing;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.TextBox txtWarning;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblCopyrightYear;
		private System.Windows.Forms.Label lblCompanyName;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtCompanyName;
		private System.Windows.Forms.Label lblKey;
		private System.Windows.Forms.TextBox txtLicenseKey;
		private System.Windows.Forms.TextBox txtLicenseType;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion UI Variables
	
		/// <summary>
		/// Defaults to false, so the parameterless constructor shows the configured company, key
		/// and license type.
		/// </summary>
		private bool m_bClientAbout;
		#endregion Member Variables

		#region Constructors
		public About()
		{
			Init();
		}
		public About(bool bClient)
		{
			// Must be set before Init, which reads the flag once; changing it afterwards would not
			// change the text already shown.
			m_bClientAbout = bClient;
			Init();
		}

		private void Init()
		{
			// Must come first, because the labels and text boxes assigned below are null until the
			// designer code creates them.
			InitializeComponent();
			lblCompanyName.Text = Utils.AppConfig.ProductCompany;
			lblTitle.Text = Utils.AppConfig.ProductName + " " + Utils.AppConfig.ProductVersion;
			// Read from the local clock on each construction, so the shown year follows the
			// current date.
			SetCopyrightYear(System.DateTime.Now.Year.ToString());
			if(m_bClientAbout)
			{
				txtCompanyName.Text = "Client Licensing not required";
				txtLicenseKey.Text = "Client Licensing not required";
				// When this check is false, txtLicenseType keeps the text it was given from the
				// resources in InitializeComponent.
				if(Licensing.KeyManagement.IsLicenseClient(Utils.AppConfig.LicenseKey))
				{
					txtLicenseType.Text = "Licensing information is Server enabled";
				}
				else
				{
					txtLicenseKey.Text = "Client Licensing not required";
				}
			}
			else
			{
				txtCompanyName.Text = Utils.AppConfig.CompanyName;
				txtLicenseKey.Text = Utils.AppConfig.LicenseKey;
				// Trial keys show an expiry date in the current culture's short date format; any
				// other key shows the value from GetFeaturesFromLicense.
				if(Licensing.KeyManagement.IsLicenseDemo(Utils.AppConfig.LicenseKey))
				{
					txtLicenseType.Text = "Trial Version, Expires on " + Licensing.KeyManagement.GetExpirationDateFromLicense(Utils.AppConfig.LicenseKey).ToShortDateString();
				}
				else
				{
					txtLicenseType.Text = "Registered, Seats Licensed: " + Licensing.KeyManagement.GetFeaturesFromLicense(Utils.AppConfig.LicenseKey).ToString();
				}
			}
		}
		#endregion Constructors

		#region Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released when disposing is true; the base call runs in
			// both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion Dispose
	

		#region InitializeComponent

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(About));
			this.ctlCompanyLogoPicture = new System.Windows.Forms.PictureBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.grpLicensing = new System.Windows.Forms.GroupBox();
			this.txtLicenseType = new System.Windows.Forms.TextBox();
			this.txtLicenseKey = new System.Windows.Forms.TextBox();
			this.lblKey = new System.Windows.Forms.Label();
			this.txtCompanyName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.txtWarning = new System.Windows.Forms.TextBox();
			this.lblCopyrightYear = new System.Windows.Forms.Label();
			this.lblCompanyName = new System.Windows.Forms.Label();
			this.grpLicensing.SuspendLayout();
			this.SuspendLayout();
			// 
			// ctlCompanyLogoPicture
			// 
			this.ctlCompanyLogoPicture.AccessibleDescription = ((string)(resources.GetObject("ctlCompanyLogoPicture.AccessibleDescription")));
			this.ctlCompanyLogoPicture.AccessibleName = ((string)(resources.GetObject("ctlCompanyLogoPicture.AccessibleName")));
			this.ctlCompanyLogoPicture.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ctlCompanyLogoPicture.Anchor")));
			this.ctlCompanyLogoPicture.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.ctlCompanyLogoPicture.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctlCompanyLogoPicture.BackgroundImage")));
			this.ctlCompanyLogoPicture.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ctlCompanyLogoPicture.Dock")));
			this.ctlCompanyLogoPicture.Enabled = ((bool)(resources.GetObject("ctlCompanyLogoPicture.Enabled")));
			this.ctlCompanyLogoPicture.Font = ((System.Drawing.Font)(resources.GetObject("ctlCompanyLogoPicture.Font")));
			this.ctlCompanyLogoPicture.Image = ((System.Drawing.Image)(resources.GetObject("ctlCompanyLogoPicture.Image")));
			this.ctlCompanyLogoPicture.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ctlCompanyLogoPicture.ImeMode")));
			this.ctlCompanyLogoPicture.Location = ((System.Drawing.Point)(resources.GetObject("ctlCompanyLogoPicture.Location")));
			this.ctlCompanyLogoPicture.Name = "ctlCompanyLogoPicture";
			this.ctlCompanyLogoPicture.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ctlCompanyLogoPicture.RightToLeft")));
			this.ctlCompanyLogoPicture.Size = ((System.Drawing.Size)(resources.GetObject("ctlCompanyLogoPicture.Size")));
			this.ctlCompanyLogoPicture.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("ctlCompanyLogoPicture.SizeMode")));
			this.ctlCompanyLogoPicture.TabIndex = ((int)(resources.GetObject("ctlCompanyLogoPicture.TabIndex")));
			this.ctlCompanyLogoPicture.TabStop = false;
			this.ctlCompanyLogoPicture.Text = resources.GetString("ctlCompanyLogoPicture.Text");
			this.ctlCompanyLogoPicture.Visible = ((bool)(resources.GetObject("ctlCompanyLogoPicture.Visible")));
			// 
			// lblTitle
			// 
			this.lblTitle.AccessibleDescription = ((string)(resources.GetObject("lblTitle.AccessibleDescription")));
			this.lblTitle.AccessibleName = ((string)(resources.GetObject("lblTitle.AccessibleName")));
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTitle.Anchor")));
			this.lblTitle.AutoSize = ((bool)(resources.GetObject("lblTitle.AutoSize")));
			this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.lblTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTitle.Dock")));
			this.lblTitle.Enabled = ((bool)(resources.GetObject("lblTitle.Enabled")));
			this.lblTitle.Font = ((System.Drawing.Font)(resources.GetObject("lblTitle.Font")));
			this.lblTitle.Image = ((System.Drawing.Image)(resources.GetObject("lblTitle.Image")));
			this.lblTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTitle.ImageAlign")));
			this.lblTitle.ImageIndex = ((int)(resources.GetObject("lblTitle.ImageIndex")));
			this.lblTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTitle.ImeMode")));
			this.lblTitle.Location = ((System.Drawing.Point)(resources.GetObject("lblTitle.Location")));
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTitle.RightToLeft")));
			this.lblTitle.Size = ((System.Drawing.Size)(resources.GetObject("lblTitle.Size")));
			this.lblTitle.TabIndex = ((int)(resources.GetObject("lblTitle.TabIndex")));
			this.lblTitle.Text = resources.GetString("lblTitle.Text");
			this.lblTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTitle.TextAlign")));
			this.lblTitle.Visible = ((bool)(resources.GetObject("lblTitle.Visible")));
			// 
			// grpLicensing
			// 
			this.grpLicensing.AccessibleDescription = ((string)(resources.GetObject("grpLicensing.AccessibleDescription")));
			this.grpLicensing.AccessibleName = ((string)(resources.GetObject("grpLicensing.AccessibleName")));
			this.grpLicensing.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpLicensing.Anchor")));
			this.grpLicensing.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.grpLicensing.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpLicensing.BackgroundImage")));
			this.grpLicensing.Controls.Add(this.txtLicenseType);
			this.grpLicensing.Controls.Add(this.txtLicenseKey);
			this.grpLicensing.Controls.Add(this.lblKey);
			this.grpLicensing.Controls.Add(this.txtCompanyName);
			this.grpLicensing.Controls.Add(this.label1);
			this.grpLicensing.Controls.Add(this.lblCompany);
			this.grpLicensing.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpLicensing.Dock")));
			this.grpLicensing.Enabled = ((bool)(resources.GetObject("grpLicensing.Enabled")));
			this.grpLicensing.Font = ((System.Drawing.Font)(resources.GetObject("grpLicensing.Font")));
			this.grpLicensing.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpLicensing.ImeMode")));
			this.grpLicensing.Location = ((System.Drawing.Point)(resources.GetObject("grpLicensing.Location")));
			this.grpLicensing.Name = "grpLicensing";
			this.grpLicensing.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpLicensing.RightToLeft")));
			this.grpLicensing.Size = ((System.Drawing.Size)(resources.GetObject("grpLicensing.Size")));
			this.grpLicensing.TabIndex = ((int)(resources.GetObject("grpLicensing.TabIndex")));
			this.grpLicensing.TabStop = false;
			this.grpLicensing.Text = resources.GetString("grpLicensing.Text");
			this.grpLicensing.Visible = ((bool)(resources.GetObject("grpLicensing.Visible")));
			// 
			// txtLicenseType
			// 
			this.txtLicenseType.AccessibleDescription = ((string)(resources.GetObject("txtLicenseType.AccessibleDescription")));
			this.txtLicenseType.AccessibleName = ((string)(resources.GetObject("txtLicenseType.AccessibleName")));
			this.txtLicenseType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtLicenseType.Anchor")));
			this.txtLicenseType.AutoSize = ((bool)(resources.GetObject("txtLicenseType.AutoSize")));
			this.txtLicenseType.BackColor = System.Drawing.Color.White;
			this.txtLicenseType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtLicenseType.BackgroundImage")));
			this.txtLicenseType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtLicenseType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtLicenseType.Dock")));
			this.txtLicenseType.Enabled = ((bool)(resources.GetObject("txtLicenseType.Enabled")));
			this.txtLicenseType.Font = ((System.Drawing.Font)(resources.GetObject("txtLicenseType.Font")));
			this.txtLicenseType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtLicenseType.ImeMode")));
			this.txtLicenseType.Location = ((System.Drawing.Point)(resources.GetObject("txtLicenseType.Location")));
			this.txtLicenseType.MaxLength = ((int)(resources.GetObject("txtLicenseType.MaxLength")));
			this.txtLicenseType.Multiline = ((bool)(resources.GetObject("txtLicenseType.Multiline")));
			this.txtLicenseType.Name = "txtLicenseType";
			this.txtLicenseType.PasswordChar = ((char)(resources.GetObject("txtLicenseType.PasswordChar")));
			this.txtLicenseType.ReadOnly = true;
			this.txtLicenseType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtLicenseType.RightToLeft")));
			this.txtLicenseType.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtLicenseType.ScrollBars")));
			this.txtLicenseType.Size = ((System.Drawing.Size)(resources.GetObject("txtLicenseType.Size")));
			this.txtLicenseType.TabIndex = ((int)(resources.GetObject("txtLicenseType.TabIndex")));
			this.txtLicenseType.Text = resources.GetString("txtLicenseType.Text");
			this.txtLicenseType.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtLicenseType.TextAlign")));
			this.txtLicenseType.Visible = ((bool)(resources.GetObject("txtLicenseType.Visible")));
			this.txtLicenseType.WordWrap = ((bool)(resources.GetObject("txtLicenseType.WordWrap")));
			// 
			// txtLicenseKey
			// 
			this.txtLicenseKey.AccessibleDescription = ((string)(resources.GetObject("txtLicenseKey.AccessibleDescription")));
			this.txtLicenseKey.AccessibleName = ((string)(resources.GetObject("txtLicenseKey.AccessibleName")));
			this.txtLicenseKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtLicenseKey.Anchor")));
			this.txtLicenseKey.AutoSize = ((bool)(resources.GetObject("txtLicenseKey.AutoSize")));
			this.txtLicenseKey.BackColor = System.Drawing.Color.White;
			this.txtLicenseKey.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtLicenseKey.BackgroundImage")));
			this.txtLicenseKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtLicenseKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtLicenseKey.Dock")));
			this.txtLicenseKey.Enabled = ((bool)(resources.GetObject("txtLicenseKey.Enabled")));
			this.txtLicenseKey.Font = ((System.Drawing.Font)(resources.GetObject("txtLicenseKey.Font")));
			this.txtLicenseKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtLicenseKey.ImeMode")));
			this.txtLicenseKey.Location = ((System.Drawing.Point)(resources.GetObject("txtLicenseKey.Location")));
			this.txtLicenseKey.MaxLength = ((int)(resources.GetObject("txtLicenseKey.MaxLength")));
			this.txtLicenseKey.Multiline = ((bool)(resources.GetObject("txtLicenseKey.Multiline")));
			this.txtLicenseKey.Name = "txtLicenseKey";
			this.txtLicenseKey.PasswordChar = ((char)(resources.GetObject("txtLicenseKey.PasswordChar")));
			this.txtLicenseKey.ReadOnly = true;
			this.txtLicenseKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtLicenseKey.RightToLeft")));
			this.txtLicenseKey.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtLicenseKey.ScrollBars")));
			this.txtLicenseKey.Size = ((System.Drawing.Size)(resources.GetObject("txtLicenseKey.Size")));
			this.txtLicenseKey.TabIndex = ((int)(resources.GetObject("txtLicenseKey.TabIndex")));
			this.txtLicenseKey.Text = resources.GetString("txtLicenseKey.Text");
			this.txtLicenseKey.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtLicenseKey.TextAlign")));
			this.txtLicenseKey.Visible = ((bool)(resources.GetObject("txtLicenseKey.Visible")));
			this.txtLicenseKey.WordWrap = ((bool)(resources.GetObject("txtLicenseKey.WordWrap")));
			// 
			// lblKey
			// 
			this.lblKey.AccessibleDescription = ((string)(resources.GetObject("lblKey.AccessibleDescription")));
			this.lblKey.AccessibleName = ((string)(resources.GetObject("lblKey.AccessibleName")));
			this.lblKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblKey.Anchor")));
			this.lblKey.AutoSize = ((bool)(resources.GetObject("lblKey.AutoSize")));
			this.lblKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblKey.Dock")));
			this.lblKey.Enabled = ((bool)(resources.GetObject("lblKey.Enabled")));
			this.lblKey.Font = ((System.Drawing.Font)(resources.GetObject("lblKey.Font")));
			this.lblKey.Image = ((System.Drawing.Image)(resources.GetObject("lblKey.Image")));
			this.lblKey.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblKey.ImageAlign")));
			this.lblKey.ImageIndex = ((int)(resources.GetObject("lblKey.ImageIndex")));
			this.lblKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblKey.ImeMode")));
			this.lblKey.Location = ((System.Drawing.Point)(resources.GetObject("lblKey.Location")));
			this.lblKey.Name = "lblKey";
			this.lblKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblKey.RightToLeft")));
			this.lblKey.Size = ((System.Drawing.Size)(resources.GetObject("lblKey.Size")));
			this.lblKey.TabIndex = ((int)(resources.GetObject("lblKey.TabIndex")));
			this.lblKey.Text = resources.GetString("lblKey.Text");
			this.lblKey.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblKey.TextAlign")));
			this.lblKey.Visible = ((bool)(resources.GetObject("lblKey.Visible")));
			// 
			// txtCompanyName
			// 
			this.txtCompanyName.AccessibleDescription = ((string)(resources.GetObject("txtCompanyName.AccessibleDescription")));
			this.txtCompanyName.AccessibleName = ((string)(resources.GetObject("txtCompanyName.AccessibleName")));
			this.txtCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtCompanyName.Anchor")));
			this.txtCompanyName.AutoSize = ((bool)(resources.GetObject("txtCompanyName.AutoSize")));
			this.txtCompanyName.BackColor = System.Drawing.Color.White;
			this.txtCompanyName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtCompanyName.BackgroundImage")));
			this.txtCompanyName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCompanyName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtCompanyName.Dock")));
			this.txtCompanyName.Enabled = ((bool)(resources.GetObject("txtCompanyName.Enabled")));
			this.txtCompanyName.Font = ((System.Drawing.Font)(resources.GetObject("txtCompanyName.Font")));
			this.txtCompanyName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtCompanyName.ImeMode")));
			this.txtCompanyName.Location = ((System.Drawing.Point)(resources.GetObject("txtCompanyName.Location")));
			this.txtCompanyName.MaxLength = ((int)(resources.GetObject("txtCompanyName.MaxLength")));
			this.txtCompanyName.Multiline = ((bool)(resources.GetObject("txtCompanyName.Multiline")));
			this.txtCompanyName.Name = "txtCompanyName";
			this.txtCompanyName.PasswordChar = ((char)(resources.GetObject("txtCompanyName.PasswordChar")));
			this.txtCompanyName.ReadOnly = true;
			this.txtCompanyName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtCompanyName.RightToLeft")));
			this.txtCompanyName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtCompanyName.ScrollBars")));
			this.txtCompanyName.Size = ((System.Drawing.Size)(resources.GetObject("txtCompanyName.Size")));
			this.txtCompanyName.TabIndex = ((int)(resources.GetObject("txtCompanyName.TabIndex")));
			this.txtCompanyName.Text = resources.GetString("txtCompanyName.Text");
			this.txtCompanyName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtCompanyName.TextAlign")));
			this.txtCompanyName.Visible = ((bool)(resources.GetObject("txtCompanyName.Visible")));
			this.txtCompanyName.WordWrap = ((bool)(resources.GetObject("txtCompanyName.WordWrap")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = ((string)(resources.GetObject("label1.AccessibleDescription")));
			this.label1.AccessibleName = ((string)(resources.GetObject("label1.AccessibleName")));
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// lblCompany
			// 
			this.lblCompany.AccessibleDescription = ((string)(resources.GetObject("lblCompany.AccessibleDescription")));
			this.lblCompany.AccessibleName = ((string)(resources.GetObject("lblCompany.AccessibleName")));
			this.lblCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCompany.Anchor")));
			this.lblCompany.AutoSize = ((bool)(resources.GetObject("lblCompany.AutoSize")));
			this.lblCompany.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCompany.Dock")));
			this.lblCompany.Enabled = ((bool)(resources.GetObject("lblCompany.Enabled")));
			this.lblCompany.Font = ((System.Drawing.Font)(resources.GetObject("lblCompany.Font")));
			this.lblCompany.Image = ((System.Drawing.Image)(resources.GetObject("lblCompany.Image")));
			this.lblCompany.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCompany.ImageAlign")));
			this.lblCompany.ImageIndex = ((int)(resources.GetObject("lblCompany.ImageIndex")));
			this.lblCompany.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCompany.ImeMode")));
			this.lblCompany.Location = ((System.Drawing.Point)(resources.GetObject("lblCompany.Location")));
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCompany.RightToLeft")));
			this.lblCompany.Size = ((System.Drawing.Size)(resources.GetObject("lblCompany.Size")));
			this.lblCompany.TabIndex = ((int)(resources.GetObject("lblCompany.TabIndex")));
			this.lblCompany.Text = resources.GetString("lblCompany.Text");
			this.lblCompany.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCompany.TextAlign")));
			this.lblCompany.Visible = ((bool)(resources.GetObject("lblCompany.Visible")));
			// 
			// lblCopyright
			// 
			this.lblCopyright.AccessibleDescription = ((string)(resources.GetObject("lblCopyright.AccessibleDescription")));
			this.lblCopyright.AccessibleName = ((string)(resources.GetObject("lblCopyright.AccessibleName")));
			this.lblCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCopyright.Anchor")));
			this.lblCopyright.AutoSize = ((bool)(resources.GetObject("lblCopyright.AutoSize")));
			this.lblCopyright.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.lblCopyright.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCopyright.Dock")));
			this.lblCopyright.Enabled = ((bool)(resources.GetObject("lblCopyright.Enabled")));
			this.lblCopyright.Font = ((System.Drawing.Font)(resources.GetObject("lblCopyright.Font")));
			this.lblCopyright.Image = ((System.Drawing.Image)(resources.GetObject("lblCopyright.Image")));
			this.lblCopyright.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCopyright.ImageAlign")));
			this.lblCopyright.ImageIndex = ((int)(resources.GetObject("lblCopyright.ImageIndex")));
			this.lblCopyright.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCopyright.ImeMode")));
			this.lblCopyright.Location = ((System.Drawing.Point)(resources.GetObject("lblCopyright.Location")));
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCopyright.RightToLeft")));
			this.lblCopyright.Size = ((System.Drawing.Size)(resources.GetObject("lblCopyright.Size")));
			this.lblCopyright.TabIndex = ((int)(resources.GetObject("lblCopyright.TabIndex")));
			this.lblCopyright.Text = resources.GetString("lblCopyright.Text");
			this.lblCopyright.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCopyright.TextAlign")));
			this.lblCopyright.Visible = ((bool)(resources.GetObject("lblCopyright.Visible")));
			// 
			// txtWarning
			// 
			this.txtWarning.AccessibleDescription = ((string)(resources.GetObject("txtWarning.AccessibleDescription")));
			this.txtWarning.AccessibleName = ((string)(resources.GetObject("txtWarning.AccessibleName")));
			this.txtWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtWarning.Anchor")));
			this.txtWarning.AutoSize = ((bool)(resources.GetObject("txtWarning.AutoSize")));
			this.txtWarning.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.txtWarning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtWarning.BackgroundImage")));
			this.txtWarning.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWarning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtWarning.Dock")));
			this.txtWarning.Enabled = ((bool)(resources.GetObject("txtWarning.Enabled")));
			this.txtWarning.Font = ((System.Drawing.Font)(resources.GetObject("txtWarning.Font")));
			this.txtWarning.ForeColor = System.Drawing.Color.Yellow;
			this.txtWarning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtWarning.ImeMode")));
			this.txtWarning.Location = ((System.Drawing.Point)(resources.GetObject("txtWarning.Location")));
			this.txtWarning.MaxLength = ((int)(resources.GetObject("txtWarning.MaxLength")));
			this.txtWarning.Multiline = ((bool)(resources.GetObject("txtWarning.Multiline")));
			this.txtWarning.Name = "txtWarning";
			this.txtWarning.PasswordChar = ((char)(resources.GetObject("txtWarning.PasswordChar")));
			this.txtWarning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtWarning.RightToLeft")));
			this.txtWarning.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtWarning.ScrollBars")));
			this.txtWarning.Size = ((System.Drawing.Size)(resources.GetObject("txtWarning.Size")));
			this.txtWarning.TabIndex = ((int)(resources.GetObject("txtWarning.TabIndex")));
			this.txtWarning.Text = resources.GetString("txtWarning.Text");
			this.txtWarning.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtWarning.TextAlign")));
			this.txtWarning.Visible = ((bool)(resources.GetObject("txtWarning.Visible")));
			this.txtWarning.WordWrap = ((bool)(resources.GetObject("txtWarning.WordWrap")));
			// 
			// lblCopyrightYear
			// 
			this.lblCopyrightYear.AccessibleDescription = ((string)(resources.GetObject("lblCopyrightYear.AccessibleDescription")));
			this.lblCopyrightYear.AccessibleName = ((string)(resources.GetObject("lblCopyrightYear.AccessibleName")));
			this.lblCopyrightYear.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCopyrightYear.Anchor")));
			this.lblCopyrightYear.AutoSize = ((bool)(resources.GetObject("lblCopyrightYear.AutoSize")));
			this.lblCopyrightYear.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.lblCopyrightYear.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCopyrightYear.Dock")));
			this.lblCopyrightYear.Enabled = ((bool)(resources.GetObject("lblCopyrightYear.Enabled")));
			this.lblCopyrightYear.Font = ((System.Drawing.Font)(resources.GetObject("lblCopyrightYear.Font")));
			this.lblCopyrightYear.Image = ((System.Drawing.Image)(resources.GetObject("lblCopyrightYear.Image")));
			this.lblCopyrightYear.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCopyrightYear.ImageAlign")));
			this.lblCopyrightYear.ImageIndex = ((int)(resources.GetObject("lblCopyrightYear.ImageIndex")));
			this.lblCopyrightYear.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCopyrightYear.ImeMode")));
			this.lblCopyrightYear.Location = ((System.Drawing.Point)(resources.GetObject("lblCopyrightYear.Location")));
			this.lblCopyrightYear.Name = "lblCopyrightYear";
			this.lblCopyrightYear.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCopyrightYear.RightToLeft")));
			this.lblCopyrightYear.Size = ((System.Drawing.Size)(resources.GetObject("lblCopyrightYear.Size")));
			this.lblCopyrightYear.TabIndex = ((int)(resources.GetObject("lblCopyrightYear.TabIndex")));
			this.lblCopyrightYear.Text = resources.GetString("lblCopyrightYear.Text");
			this.lblCopyrightYear.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCopyrightYear.TextAlign")));
			this.lblCopyrightYear.Visible = ((bool)(resources.GetObject("lblCopyrightYear.Visible")));
			// 
			// lblCompanyName
			// 
			this.lblCompanyName.AccessibleDescription = ((string)(resources.GetObject("lblCompanyName.AccessibleDescription")));
			this.lblCompanyName.AccessibleName = ((string)(resources.GetObject("lblCompanyName.AccessibleName")));
			this.lblCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCompanyName.Anchor")));
			this.lblCompanyName.AutoSize = ((bool)(resources.GetObject("lblCompanyName.AutoSize")));
			this.lblCompanyName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.lblCompanyName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCompanyName.Dock")));
			this.lblCompanyName.Enabled = ((bool)(resources.GetObject("lblCompanyName.Enabled")));
			this.lblCompanyName.Font = ((System.Drawing.Font)(resources.GetObject("lblCompanyName.Font")));
			this.lblCompanyName.Image = ((System.Drawing.Image)(resources.GetObject("lblCompanyName.Image")));
			this.lblCompanyName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCompanyName.ImageAlign")));
			this.lblCompanyName.ImageIndex = ((int)(resources.GetObject("lblCompanyName.ImageIndex")));
			this.lblCompanyName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCompanyName.ImeMode")));
			this.lblCompanyName.Location = ((System.Drawing.Point)(resources.GetObject("lblCompanyName.Location")));
			this.lblCompanyName.Name = "lblCompanyName";
			this.lblCompanyName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCompanyName.RightToLeft")));
			this.lblCompanyName.Size = ((System.Drawing.Size)(resources.GetObject("lblCompanyName.Size")));
			this.lblCompanyName.TabIndex = ((int)(resources.GetObject("lblCompanyName.TabIndex")));
			this.lblCompanyName.Text = resources.GetString("lblCompanyName.Text");
			this.lblCompanyName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCompanyName.TextAlign")));
			this.lblCompanyName.Visible = ((bool)(resources.GetObject("lblCompanyName.Visible")));
			// 
			// About
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lblCompanyName);
			this.Controls.Add(this.lblCopyrightYear);
			this.Controls.Add(this.txtWarning);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.grpLicensing);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.ctlCompanyLogoPicture);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "About";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.grpLicensing.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion InitializeComponent

		#region Private Methods

		/// <summary>
		/// Public, so a caller can replace the year that Init sets from the clock.
		/// </summary>
		public void SetCopyrightYear(string sYear)
		{
			lblCopyrightYear.Text = sYear;
		}
		#endregion Private Methods

		#region Event Handlers

		private void btCheckUpdates_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Feature not implemented");
		}

		#endregion Event Handlers
}
}
