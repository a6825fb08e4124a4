/*
 * Drives the program's forms as its main window would, with no user present. Panes are hosted in a
 * Frame on one shown Form that lasts for a test; private controls are reached by reflection; and
 * Dialogs answers the modal boxes the code raises while recording their caption and text. Settings
 * changed in the database are put back in finally blocks. The About check runs in a separate
 * AppDomain with its own config file, so its licence settings apply only there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using ZENRIVAN.Framework.Base.Exceptions.Licensing;
using ZENRIVAN.Framework.Controls.Frame;
using ZENRIVAN.Framework.Licensing;
using ZENRIVAN.Framework.Utils;
using FSQ_Reporting;

namespace FSQReporting.Tests
{
	/// <summary>
	/// The program's start, its Licensing, Settings and About panes, and its exception report.
	/// </summary>
	public class ProgramTests
	{
		/// <summary>
		/// Host form for the panes; built on the first ShowPane call and disposed after every test
		/// by CloseHost.
		/// </summary>
		private Form m_oHost;

		[TearDown]
		public void CloseHost()
		{
			if (m_oHost != null)
			{
				m_oHost.Dispose();
				// Cleared so the next test's ShowPane builds a new host.
				m_oHost = null;
			}
		}

		/// <summary>
		/// Makes the pane as frmMain's ChangeRightPane does and puts it in a shown Frame.
		/// </summary>
		private T ShowPane<T>() where T : Form, new()
		{
			if (m_oHost == null)
			{
				m_oHost = new Form();
				m_oHost.ClientSize = new System.Drawing.Size(800, 600);
				m_oHost.Controls.Add(new Frame { Dock = DockStyle.Fill });
				m_oHost.Show();
			}
			T oPane = new T();
			((Frame)m_oHost.Controls[0]).Frame_Form = oPane;
			return oPane;
		}

		private static T Field<T>(object o, string sName)
		{
			// Reads a private instance field by name; a wrong name makes GetField return null, and
			// the call then throws NullReferenceException.
			return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		[Test]
		public void StartWithoutLicenseKeyIsRefusedWhenTheUserDeclinesToEnterOne()
		{
			// Every dialog is answered No, so the offer to enter a key is declined and validation
			// ends in LicenseKeyNotFoundException.
			using (Dialogs oDialogs = new Dialogs(DialogResult.No))
			{
				Assert.Throws<LicenseKeyNotFoundException>(() => LicenseManager.Validate(typeof(frmMain), "FSQReports"));
				// Exactly one dialog appears, the offer to enter the key.
				Assert.AreEqual(new[] { "License Key not found!!!: Would you like to enter it now?" }, oDialogs.Seen);
			}
		}

		[Test]
		public void RegistrationStopsOnEmptyFieldsAndClearsBothWhenARejectedKeyIsNotEnteredAgain()
		{
			LicenseRegistration oPane = ShowPane<LicenseRegistration>();
			TextBox txtCompany = Field<TextBox>(oPane, "txtCompany"), txtLicense = Field<TextBox>(oPane, "txtLicense");
			Button btAccept = Field<Button>(oPane, "btAccept");
			// One answer per expected dialog, in order: OK to each of the two missing-field
			// messages, Yes to retry after the first rejected key, and No after the second; a
			// fifth dialog would make Dequeue throw on the empty queue.
			Queue<DialogResult> oAnswers = new Queue<DialogResult>(new[] { DialogResult.OK, DialogResult.OK, DialogResult.Yes, DialogResult.No });
			using (Dialogs oDialogs = new Dialogs(f => oAnswers.Dequeue()))
			{
				// Both fields are empty, and the company message comes first.
				btAccept.PerformClick();
				txtCompany.Text = "Acme";
				btAccept.PerformClick();
				txtLicense.Text = "FSQR0-00000-00000-00000-00000";
				// A complete key that validation rejects; answering Yes keeps the entered company,
				// as the next assert shows.
				btAccept.PerformClick();
				Assert.AreEqual("Acme", oPane.PSCompanyName);
				Assert.IsFalse(oPane.Accepted);
				// The second rejection is answered No, after which, per the asserts past the using
				// block, both fields are empty and Accepted is true.
				btAccept.PerformClick();

				string sAgain = "License Validation Error: Would you like to enter the information again?";
				Assert.AreEqual(new[] { "Incomplete fields: You must Enter a Company Name", "Incomplete fields: You must Enter a License Key", sAgain, sAgain }, oDialogs.Seen);
			}
			Assert.AreEqual("", oPane.PSCompanyName);
			Assert.AreEqual("", oPane.LicenseKey);
			Assert.IsTrue(oPane.Accepted);
		}

		/// <summary>
		/// Drives C and D are folders of this run; every value changed is put back at the end.
		/// </summary>
		[Test]
		public void SettingsShowStoredValuesAndApplyStoresTheChanges()
		{
			// A unique temp folder keeps repeated runs from sharing drive folders.
			string sDir = Path.Combine(Path.GetTempPath(), "fsq-settings-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(sDir, "c"));
			Directory.CreateDirectory(Path.Combine(sDir, "d"));
			string sOldVolumes = Environment.GetEnvironmentVariable("FSQ_VOLUMES");
			// FSQ_VOLUMES maps drive letters to folders as Letter=path pairs separated by ';', so
			// the pane lists exactly C:\ and D:\.
			Environment.SetEnvironmentVariable("FSQ_VOLUMES", "C=" + Path.Combine(sDir, "c") + ";D=" + Path.Combine(sDir, "d"));
			string[] asBooleans = { ConfigValues.ShowEmptyBuckets, ConfigValues.UseDataSizeAsIndicator, ConfigValues.CheckUpgrades, ConfigValues.GroomReports };
			ConfigValues oValues = new ConfigValues();
			// The current values are kept so the finally block can restore them.
			bool[] abOld = asBooleans.Select(s => oValues.GetBooleanValue(s)).ToArray();
			string sOldReader = oValues.GetStringValue(ConfigValues.DefaultFileSystemReader), sOldVolume = oValues.GetStringValue(ConfigValues.DefaultSourceVolume);
			int iOldGroom = oValues.GetInt32Value(ConfigValues.GroomReportsValue);
			try
			{
				oValues.SetValue(ConfigValues.ShowEmptyBuckets, typeof(bool), true);
				oValues.SetValue(ConfigValues.UseDataSizeAsIndicator, typeof(bool), false);
				oValues.SetValue(ConfigValues.CheckUpgrades, typeof(bool), false);
				oValues.SetValue(ConfigValues.GroomReports, typeof(bool), true);
				oValues.SetValue(ConfigValues.DefaultFileSystemReader, typeof(string), ConfigValues.Win32FileSystemReader);
				// Known values are stored before the pane opens, so each control can be matched to
				// one of them: D:\ in the combo, the Win32 reader as radTraditional, 90 days as
				// rad_3Months.
				oValues.SetValue(ConfigValues.DefaultSourceVolume, typeof(string), @"D:\");
				oValues.SetValue(ConfigValues.GroomReportsValue, typeof(int), 90);

				frmConfiguration oPane = ShowPane<frmConfiguration>();
				ComboBox ctlDriveLetters = Field<ComboBox>(oPane, "ctlDriveLetters");
				Assert.AreEqual(new[] { @"C:\", @"D:\" }, ctlDriveLetters.Items.Cast<string>().ToArray());
				Assert.AreEqual(@"D:\", ctlDriveLetters.Text);
				Assert.IsTrue(Field<RadioButton>(oPane, "radTraditional").Checked);
				Assert.IsTrue(Field<CheckBox>(oPane, "chkShowEmptyBuckets").Checked);
				// radUseObjectCount is disabled while chkShowEmptyBuckets is checked.
				Assert.IsFalse(Field<RadioButton>(oPane, "radUseObjectCount").Enabled);
				Assert.IsFalse(Field<CheckBox>(oPane, "chkCheckUpgrades").Checked);
				Assert.IsTrue(Field<CheckBox>(oPane, "chkGroom").Checked);
				Assert.IsTrue(Field<RadioButton>(oPane, "rad_3Months").Checked);
				// Apply starts disabled because nothing has changed since the pane loaded.
				Assert.IsFalse(Field<Button>(oPane, "btApply").Enabled);

				ctlDriveLetters.SelectedIndex = 0;
				Field<RadioButton>(oPane, "radPatented").Checked = true;
				Field<CheckBox>(oPane, "chkShowEmptyBuckets").Checked = false;
				// Unchecking empty buckets enables the indicator choice, which then shows object
				// count as checked.
				Assert.IsTrue(Field<RadioButton>(oPane, "radUseObjectCount").Checked);
				Field<RadioButton>(oPane, "radUseDataSize").Checked = true;
				Field<CheckBox>(oPane, "chkCheckUpgrades").Checked = true;
				Field<RadioButton>(oPane, "rad_1Week").Checked = true;
				// Apply stores every change and disables itself again.
				Field<Button>(oPane, "btApply").PerformClick();

				Assert.IsFalse(Field<Button>(oPane, "btApply").Enabled);
				// A new pane reads everything back from the database, so each checked control
				// proves a value was stored, down to rad_1Week for the groom period.
				oPane = ShowPane<frmConfiguration>();
				Assert.AreEqual(@"C:\", Field<ComboBox>(oPane, "ctlDriveLetters").Text);
				Assert.IsTrue(Field<RadioButton>(oPane, "radPatented").Checked);
				Assert.IsFalse(Field<CheckBox>(oPane, "chkShowEmptyBuckets").Checked);
				Assert.IsTrue(Field<RadioButton>(oPane, "radUseDataSize").Checked);
				Assert.IsTrue(Field<CheckBox>(oPane, "chkCheckUpgrades").Checked);
				Assert.IsTrue(Field<CheckBox>(oPane, "chkGroom").Checked);
				Assert.IsTrue(Field<RadioButton>(oPane, "rad_1Week").Checked);
			}
			finally
			{
				// Restores every changed setting, the environment variable and the temp folder
				// even when an assert failed.
				for (int i = 0; i < asBooleans.Length; i++)
				{
					oValues.SetValue(asBooleans[i], typeof(bool), abOld[i]);
				}
				oValues.SetValue(ConfigValues.DefaultFileSystemReader, typeof(string), sOldReader);
				oValues.SetValue(ConfigValues.DefaultSourceVolume, typeof(string), sOldVolume);
				oValues.SetValue(ConfigValues.GroomReportsValue, typeof(int), iOldGroom);
				Environment.SetEnvironmentVariable("FSQ_VOLUMES", sOldVolumes);
				Directory.Delete(sDir, true);
			}
		}

		/// <summary>
		/// The About pane exists only behind a licence, so it runs in its own domain whose config holds
		/// a key ValidateLicense rejects. The program starts there first (refused), which makes
		/// FSQReporting.exe the domain's entry assembly, as Application.* read it in the program.
		/// </summary>
		[Test]
		public void AboutShowsProductVersionAndCompany()
		{
			string sConfig = Path.GetTempFileName();
			// The config holds a key that validation refuses on product name, so the program
			// started in the domain stops at the licensing error asserted below.
			File.WriteAllText(sConfig, "<configuration><appSettings><add key=\"LicenseKey\" value=\"ACME0-00000-00005-00000-00000\" /><add key=\"CompanyName\" value=\"Acme\" /></appSettings></configuration>");
			AppDomainSetup oSetup = new AppDomainSetup();
			// The new domain loads assemblies from the test folder, so AboutInDomain and the
			// program resolve there.
			oSetup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			oSetup.ConfigurationFile = sConfig;
			AppDomain oDomain = AppDomain.CreateDomain("About", null, oSetup);
			try
			{
				// AboutInDomain derives from MarshalByRefObject, so this is a proxy and both calls
				// below run inside the new domain.
				AboutInDomain oAbout = (AboutInDomain)oDomain.CreateInstanceAndUnwrap(typeof(AboutInDomain).Assembly.FullName, typeof(AboutInDomain).FullName);
				CollectionAssert.Contains(oAbout.Start(typeof(frmMain).Assembly.Location), "Licensing Error: The product name does not match the license type.");
				// The title joins product name and version as Show set them; the second label is
				// the company name.
				Assert.AreEqual(new[] { "FSQ Reports 1.0.0.0", "ZENRIVAN" }, oAbout.Show());
			}
			finally
			{
				// Unloading the domain discards everything the program set up there.
				AppDomain.Unload(oDomain);
				File.Delete(sConfig);
			}
		}

		/// <summary>
		/// Runs inside the About domain; Start must be called before Show so that the program is
		/// the domain's entry assembly.
		/// </summary>
		public class AboutInDomain : MarshalByRefObject
		{
			public string[] Start(string sProgram)
			{
				using (Dialogs oDialogs = new Dialogs(DialogResult.OK))
				{
					// Runs the program's entry point; the licensing error is answered OK, and the
					// call returns with the dialog texts recorded.
					AppDomain.CurrentDomain.ExecuteAssembly(sProgram);
					return oDialogs.Seen.ToArray();
				}
			}

			public string[] Show()
			{
				// AppConfig is filled from Application's product values before frmAbout is built,
				// because frmAbout reads them.
				AppConfig.ProductName = Application.ProductName.Trim();
				AppConfig.ProductVersion = Application.ProductVersion.Trim();
				// The labels sit on the form's first control, not on the form itself.
				Control ctlAbout = new frmAbout().Controls[0];
				return new[] { Field<Label>(ctlAbout, "lblTitle").Text, Field<Label>(ctlAbout, "lblCompanyName").Text };
			}
		}

		[Test]
		public void ExceptionReportShowsTypeAndMessage()
		{
			ExceptionRpt oReport = new ExceptionRpt(new InvalidOperationException("Volume X:\\ is not ready"));
			// LoadForm fills the details box; the form is never shown.
			oReport.LoadForm();

			// The details begin with the exception's type name and message, the way
			// Exception.ToString formats them.
			StringAssert.StartsWith("System.InvalidOperationException: Volume X:\\ is not ready", Field<TextBox>(oReport, "txtDetails").Text);
			oReport.Dispose();
		}
	}
}
