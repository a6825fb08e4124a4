/*
 * Shows a dialog that collects a company name and a license key and checks them with
 * KeyManagement.ValidateLicense against the product name set through PSProductName. Accept closes
 * the form on success. On failure the user can retry, or give up, which blanks both fields and
 * closes. AppConfigLicenseProvider.LicenseRegister reads LicenseKey and PSCompanyName after
 * ShowDialog returns, and treats an empty key as not registered. The two links start explorer.exe
 * with the stored web or mailto target.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters;
using System.Diagnostics;

using ZENRIVAN.Framework.Base;
using ZENRIVAN.Framework.Base.Exceptions.Licensing;

namespace ZENRIVAN.Framework.Licensing
{
	/// <summary>
	/// Summary description for LicenseRegistration.
	/// </summary>
	public class LicenseRegistration : System.Windows.Forms.Form
	{

		private System.Windows.Forms.LinkLabel lnkWebsite;
		private System.Windows.Forms.LinkLabel lnkEmail;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label4;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Passed to ValidateLicense, whose product check takes its first four characters, so an
		/// empty name throws there and lands in the retry prompt.
		/// </summary>
		private string m_ProductName;
		private System.Windows.Forms.Button btAccept;
		private System.Windows.Forms.Label lblLicense;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.TextBox txtCompany;
		private System.Windows.Forms.TextBox txtLicense;

		/// <summary>
		/// Set true both on success and on giving up, so it alone does not mean the license is
		/// valid.
		/// </summary>
		private bool m_bAccepted;

		public LicenseRegistration()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_ProductName = string.Empty;
			// Add any constructor code after InitializeComponent call
			lnkWebsite.Links[0].LinkData = @"http://www.bluefinsoft.example";
			lnkEmail.Links[0].LinkData = @"contactus@bluefinsoft.example";
		}



		/// <summary>
		/// Write-only; it must be set before the dialog is shown, because validation reads it on
		/// Accept.
		/// </summary>
		public string PSProductName
		{
			set { m_ProductName = value;}
		}

		/// <summary>
		/// Property read-only.
		/// </summary>
		public bool Accepted
		{
			get {return m_bAccepted;}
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
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lnkWebsite = new System.Windows.Forms.LinkLabel();
			this.lnkEmail = new System.Windows.Forms.LinkLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.btAccept = new System.Windows.Forms.Button();
			this.lblLicense = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.txtCompany = new System.Windows.Forms.TextBox();
			this.txtLicense = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lnkWebsite
			// 
			this.lnkWebsite.Location = new System.Drawing.Point(264, 8);
			this.lnkWebsite.Name = "lnkWebsite";
			this.lnkWebsite.Size = new System.Drawing.Size(152, 23);
			this.lnkWebsite.TabIndex = 1;
			this.lnkWebsite.TabStop = true;
			this.lnkWebsite.Tag = "";
			this.lnkWebsite.Text = "www.bluefinsoft.example";
			this.lnkWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWebsite_LinkClicked);
			// 
			// lnkEmail
			// 
			this.lnkEmail.Location = new System.Drawing.Point(8, 32);
			this.lnkEmail.Name = "lnkEmail";
			this.lnkEmail.Size = new System.Drawing.Size(184, 23);
			this.lnkEmail.TabIndex = 2;
			this.lnkEmail.TabStop = true;
			this.lnkEmail.Tag = "contactus@bluefinsoft.example";
			this.lnkEmail.Text = "contactus@bluefinsoft.example";
			this.lnkEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkEmail_LinkClicked);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(256, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "To obtain a license key please visit our website at";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(416, 8);
			this.label2.Name = "label2";
			this.label2.TabIndex = 4;
			this.label2.Text = "or send an email to";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(192, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(280, 23);
			this.label3.TabIndex = 5;
			this.label3.Text = "and a customer service representative will contact you.";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lnkEmail);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.lnkWebsite);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Location = new System.Drawing.Point(0, 192);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(520, 56);
			this.panel1.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.Navy;
			this.label4.Location = new System.Drawing.Point(8, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(504, 40);
			this.label4.TabIndex = 7;
			this.label4.Text = "Please Enter the information provided to you by Bluefin Software during your pr" +
				"oduct registration process";
			// 
			// btAccept
			// 
			this.btAccept.BackColor = System.Drawing.Color.Lime;
			this.btAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btAccept.Location = new System.Drawing.Point(376, 160);
			this.btAccept.Name = "btAccept";
			this.btAccept.Size = new System.Drawing.Size(136, 23);
			this.btAccept.TabIndex = 8;
			this.btAccept.Text = "Register!";
			this.btAccept.Click += new System.EventHandler(this.btAccept_Click);
			// 
			// lblLicense
			// 
			this.lblLicense.Location = new System.Drawing.Point(8, 112);
			this.lblLicense.Name = "lblLicense";
			this.lblLicense.Size = new System.Drawing.Size(96, 23);
			this.lblLicense.TabIndex = 9;
			this.lblLicense.Text = "License Key:";
			// 
			// lblCompany
			// 
			this.lblCompany.Location = new System.Drawing.Point(8, 64);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(96, 23);
			this.lblCompany.TabIndex = 10;
			this.lblCompany.Text = "Company Name:";
			// 
			// txtCompany
			// 
			this.txtCompany.Location = new System.Drawing.Point(104, 64);
			this.txtCompany.Name = "txtCompany";
			this.txtCompany.Size = new System.Drawing.Size(408, 20);
			this.txtCompany.TabIndex = 11;
			this.txtCompany.Text = "";
			// 
			// txtLicense
			// 
			this.txtLicense.Location = new System.Drawing.Point(104, 104);
			this.txtLicense.Name = "txtLicense";
			this.txtLicense.Size = new System.Drawing.Size(408, 20);
			this.txtLicense.TabIndex = 12;
			this.txtLicense.Text = "";
			// 
			// LicenseRegistration
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 246);
			this.Controls.Add(this.txtLicense);
			this.Controls.Add(this.txtCompany);
			this.Controls.Add(this.lblCompany);
			this.Controls.Add(this.lblLicense);
			this.Controls.Add(this.btAccept);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.panel1);
			this.Name = "LicenseRegistration";
			this.Text = "Product License Registration";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void lnkWebsite_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string sUrl = (string) e.Link.LinkData;
			try
			{
				string browserName = Environment.ExpandEnvironmentVariables(@"%SystemRoot%") + @"\explorer.exe";

				ProcessStartInfo p = new ProcessStartInfo(browserName, sUrl);
				Process.Start(p);

				// The provider shows this form TopMost, so it is lowered to let the launched
				// window come to the front.
				TopMost = false;

			}
			catch(Exception)
			{
				// If launching fails, the address is still given to the user in the message text.
				MessageBox.Show( "Please visit our website at: "+ sUrl, @"Unable to launch web browser",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}

		}

		private void lnkEmail_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string sEmail = (string) e.Link.LinkData;
			try
			{
				string sExplorerPath = Environment.ExpandEnvironmentVariables(@"%SystemRoot%") + @"\explorer.exe";
				ProcessStartInfo sEmailProgram = new ProcessStartInfo(sExplorerPath, @"mailto:" + sEmail);
				Process.Start(sEmailProgram);
				TopMost = false;

			}
			catch(Exception)
			{
				MessageBox.Show( "Please send us an email to : "+ sEmail, @"Unable to launch email application",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}

		}

		/// <summary>
		/// Read by LicenseRegister after the dialog closes but before it is disposed.
		/// </summary>
		public string LicenseKey
		{
			get{return txtLicense.Text;}
		}

		public string PSCompanyName
		{
			get{return txtCompany.Text;}
		}

		private void btAccept_Click(object sender, System.EventArgs e)
		{
			// An empty field returns without closing, so the user stays in the dialog.
			if(txtCompany.Text == "")
			{
				MessageBox.Show("You must Enter a Company Name", "Incomplete fields", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				return;
			}

			if(txtLicense.Text == "")
			{
				MessageBox.Show("You must Enter a License Key", "Incomplete fields", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				return;
			}

			try
			{
				// Throws on a product prefix mismatch, a company hash mismatch or an expired demo
				// key, and also on a key too short to slice; every one of these reaches the catch
				// below.
				KeyManagement.ValidateLicense(txtLicense.Text, m_ProductName, txtCompany.Text);
				//Close form
				m_bAccepted = true;
				Close();

			}
			catch(Exception)
			{
				DialogResult sgResult = MessageBox.Show("Would you like to enter the information again?",
					"License Validation Error", MessageBoxButtons.YesNo, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
				if(sgResult == DialogResult.Yes) 
				{                  
					// Returning keeps the form open with the entered text intact for editing.
					return;
				}
				else // Set the license invalid and close the window.
				{
					// The blanked key is the signal LicenseRegister checks to skip saving anything
					// to the config file.
					txtCompany.Text = "";
					txtLicense.Text = "";
					m_bAccepted = true;
					Close();
				}
			}
		}

	}
}
