/*
 * Hosts the framework's WinForms controls in a real Form, paints them once, then drives them
 * through protected mouse handlers called by reflection and reads private fields. The OutlookBar
 * tests click items, headers and scroll buttons. The Frame test checks that the bar sits on the
 * left and the embedded form fills the rest. The About test runs in a separate AppDomain. Show
 * creates the host form and the TearDown disposes it after each test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using ZENRIVAN.Framework.Base.Exceptions.Licensing;
using ZENRIVAN.Framework.Controls.About;
using ZENRIVAN.Framework.Controls.Frame;
using ZENRIVAN.Framework.Controls.OutlookBar;
using ZENRIVAN.Framework.Licensing;
using ZENRIVAN.Framework.Utils;

namespace FSQReporting.Tests
{
	public class ControlsTests
	{
		/// <summary>
		/// Set by Show and disposed in CloseHost; each test calls Show at most once.
		/// </summary>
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
		/// Shows the control in a form of the given client size and paints it once.
		/// </summary>
		private T Show<T>(T oControl, int iWidth, int iHeight) where T : Control
		{
			m_oHost = new Form();
			m_oHost.ClientSize = new Size(iWidth, iHeight);
			oControl.Dock = DockStyle.Fill;
			m_oHost.Controls.Add(oControl);
			m_oHost.Show();
			// Refresh forces an immediate paint. The tests read rectangles such as item Bounds and
			// BarRect right after it, and refresh again after the active bar changes.
			oControl.Refresh();
			return oControl;
		}

		private static void ClickAt(Control oControl, Rectangle oWhere)
		{
			// Clicks the centre of the rectangle, so Bounds (10, 40, 100, 20) gives the point (60,
			// 50). OnMouseDown and OnMouseUp are protected, so they are invoked by reflection
			// instead of through real input.
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, oWhere.X + oWhere.Width / 2, oWhere.Y + oWhere.Height / 2, 0);
			foreach (string sName in new[] { "OnMouseDown", "OnMouseUp" })
			{
				typeof(Control).GetMethod(sName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oControl, new object[] { e });
			}
		}

		private static OutlookBar NewBar(int iItems)
		{
			OutlookBar oBar = new OutlookBar();
			Bar oReports = oBar.Bars.Add("Reports");
			for (int i = 0; i < iItems; i++)
			{
				oReports.Items.Add("Report " + i, i, "tag " + i);
			}
			oBar.Bars.Add("Configuration").Items.Add("Settings", 0, typeof(Form));
			return oBar;
		}

		[Test]
		public void OutlookBarItemClickRaisesItemClickedWithItsTag()
		{
			OutlookBar oBar = Show(NewBar(3), 120, 400);
			ItemClicked_EventArgs oArgs = null;
			oBar.ItemClicked += (s, e) => oArgs = e;

			Item oItem = oBar.ActiveBar.Items[1];
			ClickAt(oBar, oItem.Bounds);

			Assert.AreSame(oItem, oArgs.Item);
			Assert.AreEqual("tag 1", oArgs.Item.Tag);
		}

		[Test]
		public void OutlookBarHeaderClickMakesThatBarActive()
		{
			OutlookBar oBar = Show(NewBar(3), 120, 400);
			Bar oConfiguration = oBar.Bars[1];

			ClickAt(oBar, oConfiguration.BarRect);

			Assert.AreSame(oConfiguration, oBar.ActiveBar);
			oBar.Refresh();
			Assert.That(oConfiguration.BarClientRect.Contains(oConfiguration.Items[0].Bounds.Location));
		}

		[Test]
		public void OutlookBarScrollButtonsMoveFirstVisibleIndex()
		{
			// Eight items in a control 200 pixels tall overflow the visible area, so only the down
			// button shows at first. Each click moves FirstVisibleIndex by one.
			OutlookBar oBar = Show(NewBar(8), 120, 200);
			Assert.IsTrue(oBar.IsDownScrollBtnVisible);
			Assert.IsFalse(oBar.IsUpScrollBtnVisible);

			ClickAt(oBar, oBar.DownScrollBtnRect);
			Assert.AreEqual(1, oBar.ActiveBar.FirstVisibleIndex);
			Assert.IsTrue(oBar.IsUpScrollBtnVisible);

			ClickAt(oBar, oBar.UpScrollBtnRect);
			Assert.AreEqual(0, oBar.ActiveBar.FirstVisibleIndex);
		}

		[Test]
		public void FrameShowsBarOnTheLeftAndFormOnTheRight()
		{
			Frame oFrame = Show(new Frame(), 600, 400);
			oFrame.ControlPaneWitdh = 120;
			OutlookBar oBar = NewBar(2);
			Form oPane = new Form();
			oFrame.Frame_BarControl = oBar;
			oFrame.Frame_Form = oPane;

			Assert.AreSame(oPane, oFrame.Frame_Form);
			Assert.IsFalse(oPane.TopLevel);
			Assert.IsTrue(oPane.Visible);
			Rectangle oBarRect = oFrame.RectangleToClient(oBar.RectangleToScreen(oBar.ClientRectangle));
			Rectangle oPaneRect = oFrame.RectangleToClient(oPane.RectangleToScreen(oPane.ClientRectangle));
			Assert.AreEqual(new Rectangle(0, 0, 120, 400), oBarRect);
			// The bar's Right is 120, which is exclusive, so this requires the pane to start at x
			// 120 or later.
			Assert.Greater(oPaneRect.Left, oBarRect.Right - 1);
			Assert.AreEqual(600, oPaneRect.Right);
		}

		/// <summary>
		/// Mono caches appSettings once read, so the About runs in its own domain whose config file
		/// is a new one of this run; AppConfigEditor puts the licence key and company into it.
		/// </summary>
		[Test]
		public void AboutShowsProductCompanyAndLicence()
		{
			const string sKey = "ACME0-00000-00005-00000-00000";
			// Validating the key in this domain is expected to throw before the About in the other
			// domain is expected to report it as registered.
			Assert.Throws<InvalidProductNameException>(() => KeyManagement.ValidateLicense(sKey, "FSQReports", "Acme"));
			string sDir = Path.Combine(Path.GetTempPath(), "fsq-about-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sDir);
			AppDomainSetup oSetup = new AppDomainSetup();
			oSetup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			oSetup.ConfigurationFile = Path.Combine(sDir, "app.config");
			File.WriteAllText(oSetup.ConfigurationFile, "<configuration />");
			AppDomain oDomain = AppDomain.CreateDomain("About", null, oSetup);
			try
			{
				AboutInDomain oAbout = (AboutInDomain)oDomain.CreateInstanceAndUnwrap(typeof(AboutInDomain).Assembly.FullName, typeof(AboutInDomain).FullName);
				string[] asText = oAbout.Show(sKey, "Acme");

				// The company label is compared with AppConfig.ProductCompany read inside the same
				// domain, so its text is not fixed here.
				Assert.AreEqual(new[] { "FSQReports 1.0", oAbout.ProductCompany, "Acme", sKey, "Registered, Seats Licensed: 5" }, asText);
			}
			finally
			{
				AppDomain.Unload(oDomain);
				Directory.Delete(sDir, true);
			}
		}

		public class AboutInDomain : MarshalByRefObject
		{
			public string ProductCompany
			{
				get { return AppConfig.ProductCompany; }
			}

			public string[] Show(string sKey, string sCompany)
			{
				AppConfigEditor oEditor = new AppConfigEditor(e_ConfigFileType.App);
				oEditor.SetValue("LicenseKey", sKey);
				oEditor.SetValue("CompanyName", sCompany);
				// These are set before About is constructed, and the expected title "FSQReports
				// 1.0" is built from them.
				AppConfig.ProductName = "FSQReports";
				AppConfig.ProductVersion = "1.0";
				About oAbout = new About();
				return new[] { "lblTitle", "lblCompanyName", "txtCompanyName", "txtLicenseKey", "txtLicenseType" }.Select(s => TextOf(oAbout, s)).ToArray();
			}
		}

		private static string TextOf(Control oControl, string sField)
		{
			// Reads a private instance field by name. A misspelt name makes GetField return null,
			// and the call then throws NullReferenceException.
			return ((Control)oControl.GetType().GetField(sField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oControl)).Text;
		}
	}
}
