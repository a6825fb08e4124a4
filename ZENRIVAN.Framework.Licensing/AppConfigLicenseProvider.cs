using System;
using System.ComponentModel;
using System.Windows.Forms;

using ZENRIVAN.Framework.Utils;
using ZENRIVAN.Framework.Base.Exceptions.Licensing;

namespace ZENRIVAN.Framework.Licensing
{
	/// <summary>
	/// License provider that reads the license from the application's configuration file.
	/// </summary>
	public class AppConfigLicenseProvider : LicenseProvider
	{
		public AppConfigLicenseProvider()
		{

		}

		/// <summary>
		/// Returns the normal (not designtime) license.
		/// </summary>
		/// <remarks>If the license does not exist and an exception is about to be thrown, lets the user enter
		/// the license info.</remarks>
		public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext context, Type type, object oInfo, bool allowExceptions)
		{
			DialogResult eDialogResult;
			
			try
			{
				// Only a missing key offers registration. A missing company name or a failed
				// validation propagates to the caller unchanged.
				return new RuntimeAppConfigLicense(type, oInfo);
			}
			catch(LicenseKeyNotFoundException)
			{
				//Product is running in an unlicensed, uninitialized state
				eDialogResult = MessageBox.Show("Would you like to enter it now?", "License Key not found!!!",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				// Answering No rethrows the original exception, so the caller sees the same
				// failure as if no prompt had been shown.
				if(eDialogResult == DialogResult.No)
					throw;

				// Lets the user register; an unlicensed (null) instance is returned.
				return LicenseRegister(context, type, oInfo);
			}
		}

		/// <summary>
		/// Ask the user to enter LicenseKey and CompanyName to be saved in the application's configuration file.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="type"></param>
		/// <param name="oInfo"></param>
		/// <returns></returns>
		public License LicenseRegister(LicenseContext context, Type type, object oInfo)
		{
			LicenseRegistration frmRegistration = new LicenseRegistration();
			DialogResult sgResult;

			frmRegistration.PSProductName = (string) oInfo;
			// TopMost and Activate make the dialog show above other windows.
			frmRegistration.TopMost = true;
			frmRegistration.Activate();
			frmRegistration.ShowDialog();

			// Both values are read before Dispose, while the form still holds them.
			string sLicenseKey = frmRegistration.LicenseKey;
			string sCompanyName = frmRegistration.PSCompanyName;
			frmRegistration.Dispose();

			AppConfigEditor appConfig = new AppConfigEditor(e_ConfigFileType.App);

			// An empty key writes nothing to the configuration file.
			if(sLicenseKey != "")
			{
				appConfig.SetValue("LicenseKey", sLicenseKey);
				appConfig.SetValue("CompanyName", sCompanyName);

				sgResult = MessageBox.Show("You can now run the application", "License Key Information set",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			else //Close the application
			{
				sgResult = MessageBox.Show("We will exit the application now", "License Key not set",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}

			// Null is returned in both branches, so this request stays unlicensed even after a key
			// is saved.
			return null;

		}

	}
}
