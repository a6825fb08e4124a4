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
		private Form m_oHost;

		[TearDown]
		public void CloseHost()
		{
			if (m_oHost != null)
			{
				m_oHost.Dispose();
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
			return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		[Test]
		public void StartWithoutLicenseKeyIsRefusedWhenTheUserDeclinesToEnterOne()
		{
			using (Dialogs oDialogs = new Dialogs(DialogResult.No))
			{
				Assert.Throws<LicenseKeyNotFoundException>(() => LicenseManager.Validate(typeof(frmMain), "FSQReports"));
				Assert.AreEqual(new[] { "License Key not found!!!: Would you like to enter it now?" }, oDialogs.Seen);
			}
		}

		[Test]
		public void RegistrationStopsOnEmptyFieldsAndClearsBothWhenARejectedKeyIsNotEnteredAgain()
		{
			LicenseRegistration oPane = ShowPane<LicenseRegistration>();
			TextBox txtCompany = Field<TextBox>(oPane, "txtCompany"), txtLicense = Field<TextBox>(oPane, "txtLicense");
			Button btAccept = Field<Button>(oPane, "btAccept");
			Queue<DialogResult> oAnswers = new Queue<DialogResult>(new[] { DialogResult.OK, DialogResult.OK, DialogResult.Yes, DialogResult.No });
			using (Dialogs oDialogs = new Dialogs(f => oAnswers.Dequeue()))
			{
				btAccept.PerformClick();
				txtCompany.Text = "Acme";
				btAccept.PerformClick();
				txtLicense.Text = "FSQR0-00000-00000-00000-00000";
				btAccept.PerformClick();
				Assert.AreEqual("Acme", oPane.PSCompanyName);
				Assert.IsFalse(oPane.Accepted);
				btAccept.PerformClick();

				string sAgain = "License Validation Error: Would you like to enter the information again?";
				Assert.AreEqual(new[] { "Incomplete fields: You must Enter a Company Name", "Incomplete fields: You must Enter a License Key", sAgain, sAgain }, oDialogs.Seen);
			}
			Assert.AreEqual("", oPane.PSCompanyName);
			Assert.AreEqual("", oPane.LicenseKey);
			Assert.IsTrue(oPane.Accepted);
		}

		[Test]
		public void ExceptionReportShowsTypeAndMessage()
		{
			ExceptionRpt oReport = new ExceptionRpt(new InvalidOperationException("Volume X:\\ is not ready"));
			oReport.LoadForm();

			StringAssert.StartsWith("System.InvalidOperationException: Volume X:\\ is not ready", Field<TextBox>(oReport, "txtDetails").Text);
			oReport.Dispose();
		}
	}
}
