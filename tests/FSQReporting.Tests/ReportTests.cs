/*
 * Runs each report type through ReportContainer on a drive V that FSQ_VOLUMES maps to a new temp
 * folder. Tests fill that folder with files of set sizes and times, then compare the grid's rows,
 * chart series, saved rows and dialog texts with expected values. MakeVolume and RemoveVolume
 * bracket every test: settings changed through SetSetting are recorded newest first and restored
 * in that order, forms opened through Open are disposed, and the environment variables, current
 * folder and temp folder are put back. Most reports are processed with both readers and must give
 * the same rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;
using FSQ_Reporting.DAL.Tables;
using FSQ_Reporting.Reports;
using ZENRIVAN.Framework.Utils;
using ConfigValues = FSQ_Reporting.ConfigValues;

namespace FSQReporting.Tests
{
	/// <summary>
	/// The reports in ReportContainer as frmMain joins it, on drive V, a folder each test makes.
	/// </summary>
	public class ReportTests
	{
		/// <summary>
		/// Set in MakeVolume and restored in RemoveVolume: the volume folder and the earlier
		/// FSQ_VOLUMES, FSQ_SHARES and current folder.
		/// </summary>
		private string m_sVolume, m_sOldVolumes, m_sOldShares, m_sOldFolder;
		/// <summary>
		/// Name, type and earlier value of each setting changed, newest first; when one name is set
		/// twice, restoring in list order writes the newer saved value first and the original last.
		/// </summary>
		private readonly List<Tuple<string, Type, object>> m_lOldSettings = new List<Tuple<string, Type, object>>();
		private readonly List<Form> m_lForms = new List<Form>();

		[SetUp]
		public void MakeVolume()
		{
			m_sVolume = Path.Combine(Path.GetTempPath(), "fsq-report-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_sVolume);
			m_sOldVolumes = Environment.GetEnvironmentVariable("FSQ_VOLUMES");
			m_sOldShares = Environment.GetEnvironmentVariable("FSQ_SHARES");
			Environment.SetEnvironmentVariable("FSQ_VOLUMES", "V=" + m_sVolume);
			// FileTypes.Config is read from the current folder, bin/ as the program runs.
			m_sOldFolder = Environment.CurrentDirectory;
			// The folder five levels above the test directory contains the bin folder that holds
			// FileTypes.Config, which the file-type report reads and the test itself loads.
			Environment.CurrentDirectory = Path.Combine(TestContext.CurrentContext.TestDirectory, "..", "..", "..", "..", "..", "bin");
			// Each report starts on V with the patented reader, empty buckets hidden and data size
			// as the indicator; every change goes through SetSetting so teardown can undo it.
			SetSetting(ConfigValues.DefaultSourceVolume, typeof(string), "V:\\");
			SetSetting(ConfigValues.DefaultFileSystemReader, typeof(string), ConfigValues.TaltetixFileSystemReader);
			SetSetting(ConfigValues.ShowEmptyBuckets, typeof(bool), false);
			SetSetting(ConfigValues.UseDataSizeAsIndicator, typeof(bool), true);
		}

		[TearDown]
		public void RemoveVolume()
		{
			m_lForms.ForEach(f => f.Dispose());
			// Restoring in list order, newest change first, leaves each setting as it was before
			// the test.
			m_lOldSettings.ForEach(o => new ConfigValues().SetValue(o.Item1, o.Item2, o.Item3));
			Environment.CurrentDirectory = m_sOldFolder;
			Environment.SetEnvironmentVariable("FSQ_VOLUMES", m_sOldVolumes);
			Environment.SetEnvironmentVariable("FSQ_SHARES", m_sOldShares);
			// Deletes the volume folder and every file the test made in it.
			Directory.Delete(m_sVolume, true);
		}

		private void SetSetting(string sName, Type tType, object oValue)
		{
			// The earlier value is read before the change and kept at the front of the list.
			m_lOldSettings.Insert(0, Tuple.Create(sName, tType, new ConfigValues().GetValue(sName)));
			new ConfigValues().SetValue(sName, tType, oValue);
		}

		private string MakeFile(string sName, int iSize)
		{
			string sPath = Path.Combine(m_sVolume, sName);
			Directory.CreateDirectory(Path.GetDirectoryName(sPath));
			// Each file holds iSize zero bytes; the reports here look only at the size.
			File.WriteAllBytes(sPath, new byte[iSize]);
			return sPath;
		}

		private static T Field<T>(object o, string sName)
		{
			return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static void Click(Form oForm, string sButton)
		{
			Field<Button>(oForm, sButton).PerformClick();
		}

		private ReportContainer Open(Type tReport)
		{
			ReportContainer oContainer = new ReportContainer();
			m_lForms.Add(oContainer);
			oContainer.SetReportType(tReport);
			oContainer.Show();
			return oContainer;
		}

		private static string[] Rows(ReportContainer oContainer)
		{
			// The grid's DataSource is the report's DataTable; each row becomes its cells joined
			// by " | ", for example "1 KBytes to 10 KBytes | 1 | 5 KBytes".
			DataTable dt = (DataTable)Field<DataGrid>(oContainer, "dtInfo").DataSource;
			return dt.Rows.Cast<DataRow>().Select(r => string.Join(" | ", r.ItemArray)).ToArray();
		}

		/// <summary>
		/// Processes with reader iReader (0 the patented reader, 1 the Win32 one) and gives the grid's rows.
		/// </summary>
		private static string[] Process(ReportContainer oContainer, int iReader)
		{
			// Index 0 is the patented reader and 1 the Win32 one, in the reader combo's order.
			Field<ComboBox>(oContainer, "ctlReaderType").SelectedIndex = iReader;
			// The click returns only once the run has ended, so the rows come from a finished run.
			Click(oContainer, "btProcess");
			return Rows(oContainer);
		}

		private void AssertBothReaders(Type tReport, params string[] arrExpected)
		{
			ReportContainer oContainer = Open(tReport);
			// The same container is processed twice, so the Win32 run must also replace the rows
			// of the first run.
			Assert.AreEqual(arrExpected, Process(oContainer, 0), tReport.Name);
			Assert.AreEqual(arrExpected, Process(oContainer, 1), tReport.Name + " Win32");
		}

		[Test]
		public void BySizeAndByFileTypeFillTheirBuckets()
		{
			MakeFile("a.txt", 10);
			MakeFile("b.PDF", 500);
			MakeFile("Dir/c.jpg", 5000);
			MakeFile("Dir/Sub/d.xyz", 20000);
			MakeFile("README", 40);
			// Sizes divide by 1000: 10, 500 and 40 bytes make 550 bytes in the first bucket, and
			// 5000 bytes shows as 5 KBytes.
			AssertBothReaders(typeof(ReportDataAllocationBySize), "0 Bytes to 1 KBytes | 3 | 550 Bytes", "1 KBytes to 10 KBytes | 1 | 5 KBytes", "10 KBytes to 100 KBytes | 1 | 20 KBytes");

			XmlDocument oConfig = new XmlDocument();
			oConfig.Load("FileTypes.Config");
			// b.PDF and a.txt count as Documents (500 + 10 = 510 bytes), so the uppercase
			// extension still matches; d.xyz and README fall in Other Files, 20000 + 40 = 20040
			// bytes shown as 20.04 KBytes.
			Dictionary<string, string> oGroups = new Dictionary<string, string> { { "Other Files", "2 | 20.04 KBytes" }, { "Documents", "2 | 510 Bytes" }, { "Images", "1 | 5 KBytes" } };
			// Rows come in this order: Other Files first, then each FileType of FileTypes.Config
			// by its displayname; groups with no files show as 0 | 0 Bytes.
			IEnumerable<string> oNames = new[] { "Other Files" }.Concat(oConfig.SelectNodes("/configuration/FileTypes/FileType").Cast<XmlElement>().Select(e => e.GetAttribute("displayname")));
			AssertBothReaders(typeof(ReportDataAllocationByFileType), oNames.Select(s => s + " | " + (oGroups.ContainsKey(s) ? oGroups[s] : "0 | 0 Bytes")).ToArray());
		}

		[Test]
		public void ByDirectoryAndByShareAddUpTheFoldersBelow()
		{
			MakeFile("r.txt", 100);
			MakeFile("Docs/a.txt", 1000);
			MakeFile("Docs/Sub/b.txt", 2000);
			MakeFile("Docs/Sub/Deep/c.txt", 3000);
			MakeFile("Music/m.mp3", 4000);
			uint nSectorsPerCluster, nBytesPerSector, nFree, nTotal;
			// The cluster size of V's drive is read so the expected allocated size can be worked
			// out as the file size rounded up to whole clusters.
			Win32.GetDiskFreeSpace("V:\\", out nSectorsPerCluster, out nBytesPerSector, out nFree, out nTotal);
			ulong ulCluster = (ulong)nSectorsPerCluster * nBytesPerSector;
			// With 4096-byte clusters, 100 bytes rounds to (100 + 4095) / 4096 * 4096 = 4096
			// bytes.
			Func<ulong, string> fnAllocated = ul => ReportContainer.BytesToHumanReadableString((ul + ulCluster - 1) / ulCluster * ulCluster);
			ReportContainer oContainer = Open(typeof(ReportDataAllocationByDirectory));

			// Columns are the folder, the files directly in it, their size, their allocated size
			// and the total for the folder and everything below it: Docs totals 1000 + 2000 + 3000
			// = 6 KBytes, and the root 10100 bytes shown as 10.1 KBytes; row order is not checked.
			CollectionAssert.AreEquivalent(new[] {
				"\\ | 1 | 100 Bytes | " + fnAllocated(100) + " | 10.1 KBytes",
				"\\Docs | 1 | 1 KBytes | " + fnAllocated(1000) + " | 6 KBytes",
				"\\Docs\\Sub | 1 | 2 KBytes | " + fnAllocated(2000) + " | 5 KBytes",
				"\\Docs\\Sub\\Deep | 1 | 3 KBytes | " + fnAllocated(3000) + " | 3 KBytes",
				"\\Music | 1 | 4 KBytes | " + fnAllocated(4000) + " | 4 KBytes" }, Process(oContainer, 0));
			// The Win32 run must give the same rows, in any order, as the patented run just shown.
			CollectionAssert.AreEquivalent(Rows(oContainer), Process(oContainer, 1));
			// Neither chart button is shown for these reports.
			Assert.IsFalse(Field<Button>(oContainer, "btPieChart").Visible || Field<Button>(oContainer, "btHorizontalChart").Visible);

			// Shares on another drive, or on a folder the volume lacks, are left out.
			Environment.SetEnvironmentVariable("FSQ_SHARES", "Docs=V:\\Docs;All=V:\\;Away=W:\\Docs;Gone=V:\\Gone;Tunes=V:\\Music");
			oContainer = Open(typeof(ReportDataAllocationByShare));
			string[] arrShares = { "Docs | 3 | 6 KBytes | V:\\Docs", "All | 5 | 10.1 KBytes | V:\\", "Tunes | 1 | 4 KBytes | V:\\Music" };
			Assert.AreEqual(arrShares, Process(oContainer, 0));
			Assert.AreEqual(arrShares, Process(oContainer, 1));
			Assert.IsFalse(Field<Button>(oContainer, "btPieChart").Visible || Field<Button>(oContainer, "btHorizontalChart").Visible);
		}

		[Test]
		public void TimeReportsBucketByTheirOwnTimestamp()
		{
			string sOld = MakeFile("Dir/old.dat", 3);
			MakeFile("new.dat", 7);
			DateTime dtNow = DateTime.Now;
			// old.dat's write time is moved back 100 days and its access time 400; new.dat keeps
			// the present for all its times.
			File.SetLastWriteTime(sOld, dtNow.AddDays(-100));
			File.SetLastAccessTime(sOld, dtNow.AddDays(-400));
			// Bucket edges in days back from now.
			int[] arrDays = { 0, 7, 30, 90, 180, 365 };
			// Bucket i runs from arrDays[i+1] days ago to arrDays[i] days ago; bucket 3, from 180
			// to 90 days ago, holds the 100-day write time, and bucket 5 runs from FILETIME zero
			// to 365 days ago, holding the 400-day access time.
			Func<int, string> fnBucket = i => (i < 5 ? dtNow.AddDays(-arrDays[i + 1]) : DateTime.FromFileTime(0)).ToShortDateString() + " to " + dtNow.AddDays(-arrDays[i]).ToShortDateString();

			// Creation and change times are this run's own (neither can be set here).
			AssertBothReaders(typeof(ReportDataAllocationByCreationTime), fnBucket(0) + " | 2 | 10 Bytes");
			AssertBothReaders(typeof(ReportDataAllocationByChangeTime), fnBucket(0) + " | 2 | 10 Bytes");
			// Only buckets holding files appear, because empty buckets are hidden.
			AssertBothReaders(typeof(ReportDataAllocationByLastWriteTime), fnBucket(0) + " | 1 | 7 Bytes", fnBucket(3) + " | 1 | 3 Bytes");
			AssertBothReaders(typeof(ReportDataAllocationByLastAccessedTime), fnBucket(0) + " | 1 | 7 Bytes", fnBucket(5) + " | 1 | 3 Bytes");
		}

		[Test]
		public void NonNtfsVolumeLocksTheWin32Reader()
		{
			// The subfolder becomes drive W, marked FAT32 by the suffix after its path in
			// FSQ_VOLUMES.
			Directory.CreateDirectory(Path.Combine(m_sVolume, "fat"));
			Environment.SetEnvironmentVariable("FSQ_VOLUMES", "V=" + m_sVolume + ";W=" + Path.Combine(m_sVolume, "fat") + ",FAT32");
			ReportContainer oContainer = Open(typeof(ReportDataAllocationBySize));
			ComboBox ctlDrives = Field<ComboBox>(oContainer, "ctlDriveLetters"), ctlReader = Field<ComboBox>(oContainer, "ctlReaderType");

			using (Dialogs oDialogs = new Dialogs(DialogResult.OK))
			{
				// Choosing W shows one notice and switches the reader to Win32 with the combo
				// disabled.
				ctlDrives.SelectedIndex = 1;
				Assert.AreEqual(new[] { "Non NTFS Volume: This volume contains a file system that can not\ntake advantage of our patented technology.\nSwitching to traditional methods." }, oDialogs.Seen);
				Assert.AreEqual(ConfigValues.Win32FileSystemReader, ctlReader.Text);
				Assert.IsFalse(ctlReader.Enabled);

				// Going back to V raises no second notice.
				ctlDrives.SelectedIndex = 0;
				Assert.AreEqual(1, oDialogs.Seen.Count);
			}
			// Back on V, the patented reader is selected again and the combo is enabled.
			Assert.AreEqual(ConfigValues.TaltetixFileSystemReader, ctlReader.Text);
			Assert.IsTrue(ctlReader.Enabled);
		}

		[Test]
		public void EmptyBucketsShowByTheSettings()
		{
			MakeFile("empty.dat", 0);
			MakeFile("c.bin", 5000);

			// With data size as the indicator, one row from 0 Bytes to 10 KBytes holds one file,
			// the 5000-byte one.
			Assert.AreEqual(new[] { "0 Bytes to 10 KBytes | 1 | 5 KBytes" }, Process(Open(typeof(ReportDataAllocationBySize)), 0));
			SetSetting(ConfigValues.UseDataSizeAsIndicator, typeof(bool), false);
			// Counting objects, the empty file appears in its own row with 0 Bytes of data.
			Assert.AreEqual(new[] { "0 Bytes to 1 KBytes | 1 | 0 Bytes", "1 KBytes to 10 KBytes | 1 | 5 KBytes" }, Process(Open(typeof(ReportDataAllocationBySize)), 0));
			SetSetting(ConfigValues.ShowEmptyBuckets, typeof(bool), true);
			string[] arrRows = Process(Open(typeof(ReportDataAllocationBySize)), 0);
			// With empty buckets shown, all eleven size buckets appear, the empty ones as 0 | 0
			// Bytes.
			Assert.AreEqual(11, arrRows.Length);
			Assert.AreEqual("10 KBytes to 100 KBytes | 0 | 0 Bytes", arrRows[2]);
		}

		private static string[] Series(ReportContainer oContainer)
		{
			dotnetCHARTING.WinForms.Chart ctlChart = Field<dotnetCHARTING.WinForms.Chart>(oContainer, "ctlChart");
			Assert.IsTrue(ctlChart.Visible);
			Assert.IsFalse(Field<DataGrid>(oContainer, "dtInfo").Visible);
			// Each series takes one grid row's name, and its first element's Y value is that row's
			// size in bytes: 1500, not 1.5 KBytes.
			return ctlChart.SeriesCollection.Cast<dotnetCHARTING.WinForms.Series>().Select(o => o.Name + " " + o.Elements[0].YValue).ToArray();
		}

		[Test]
		public void ChartsGiveOneSeriesPerRowAndExportShowsItsMessage()
		{
			MakeFile("a.txt", 10);
			MakeFile("b.txt", 1500);
			ReportContainer oContainer = Open(typeof(ReportDataAllocationBySize));
			Process(oContainer, 0);
			dotnetCHARTING.WinForms.Chart ctlChart = Field<dotnetCHARTING.WinForms.Chart>(oContainer, "ctlChart");
			string[] arrSeries = { "0 Bytes to 1 KBytes 10", "1 KBytes to 10 KBytes 1500" };

			Click(oContainer, "btPieChart");
			Assert.AreEqual(dotnetCHARTING.WinForms.ChartType.Pie, ctlChart.Type);
			// Changing the chart type keeps the same series.
			Assert.AreEqual(arrSeries, Series(oContainer));
			Click(oContainer, "btHorizontalChart");
			Assert.AreEqual(dotnetCHARTING.WinForms.ChartType.Horizontal, ctlChart.Type);
			Assert.AreEqual(arrSeries, Series(oContainer));
			Click(oContainer, "btDataGrid");
			Assert.IsTrue(Field<DataGrid>(oContainer, "dtInfo").Visible);
			Assert.IsFalse(ctlChart.Visible);

			using (Dialogs oDialogs = new Dialogs(DialogResult.OK))
			{
				Click(oContainer, "btExport");
				// Export only shows this message box.
				Assert.AreEqual(new[] { "Sorry for the inconvinience: Functionality not implemented in this version" }, oDialogs.Seen);
			}
		}

		private static List<int> SavedIds(Type tReport)
		{
			List<int> lIds = new List<int>();
			using (SavedReports oReports = new SavedReports())
			{
				oReports.Query();
				// Walks every saved report and keeps, in query order, the ids of those whose
				// stored type is the report's full type name.
				for (; !oReports.IsEoF(); oReports.MoveNext())
				{
					if (oReports.report_type == tReport.FullName)
						lIds.Add(oReports.report_id);
				}
			}
			return lIds;
		}

		/// <summary>
		/// Clicks Load and answers LoadReport with the newest report it lists when bChoose, else
		/// with Cancel; MessageBoxes with OK. Gives the Report Ids listed.
		/// </summary>
		private static List<int> Load(ReportContainer oContainer, bool bChoose, List<string> lSeen)
		{
			List<int> lListed = null;
			// The answer runs on the timer's tick while the Click below is still inside the modal
			// LoadReport, so it can read the dialog's list and act on it.
			using (Dialogs oDialogs = new Dialogs(f =>
			{
				if (!(f is LoadReport))
					return DialogResult.OK;
				// m_dtReports is the list the dialog shows; the assert in the caller checks that
				// it holds exactly the saved ids of this report type.
				DataTable dt = Field<DataTable>(f, "m_dtReports");
				lListed = dt.Rows.Cast<DataRow>().Select(r => (int)r["Report Id"]).ToList();
				if (!bChoose)
					return DialogResult.Cancel;
				// Moving the binding position selects the row with the highest id, the newest
				// save, before btLoad is clicked; returning None leaves closing to btLoad.
				f.BindingContext[dt].Position = lListed.IndexOf(lListed.Max());
				Click(f, "btLoad");
				return DialogResult.None;
			}))
			{
				Click(oContainer, "btLoad");
				lSeen.AddRange(oDialogs.Seen);
			}
			// Stays null if no LoadReport dialog was seen.
			return lListed;
		}

		[Test]
		public void SavedReportsLoadBackWithTheirRowsAndCharts()
		{
			MakeFile("a.txt", 10);
			MakeFile("Dir/b.txt", 1500);
			// Empty buckets are shown, so the size and file-type reports process and save every
			// bucket, including the empty ones.
			SetSetting(ConfigValues.ShowEmptyBuckets, typeof(bool), true);
			ReportContainer oLoaded = null;
			foreach (Type tReport in new[] { typeof(ReportDataAllocationByDirectory), typeof(ReportDataAllocationByFileType), typeof(ReportDataAllocationBySize) })
			{
				ReportContainer oContainer = Open(tReport);
				// The Win32 reader is used so that the saved reader name can be checked below.
				string[] arrRows = Process(oContainer, 1), arrSeries = null;
				if (oContainer.Report.EnableCharting)
				{
					Click(oContainer, "btPieChart");
					arrSeries = Series(oContainer);
				}
				using (Dialogs oDialogs = new Dialogs(DialogResult.OK))
				{
					Click(oContainer, "btSave");
					Assert.AreEqual(new[] { "Save Success!: The report was stored in the database" }, oDialogs.Seen);
				}
				// The highest id of this type is the save just made.
				int iId = SavedIds(tReport).Max();
				using (SavedReports oReport = new SavedReports())
				{
					oReport.Criteria = "report_id = " + iId;
					oReport.Query();
					// The saved row records the volume and the reader used.
					Assert.AreEqual("V:\\ " + ConfigValues.Win32FileSystemReader, oReport.report_sourcevolume + " " + oReport.report_filesystemreader);
				}
				List<string> lBuckets = new List<string>();
				using (SavedReportBuckets oBuckets = new SavedReportBuckets())
				{
					oBuckets.Criteria = "report_id = " + iId;
					for (oBuckets.Query(); !oBuckets.IsEoF(); oBuckets.MoveNext())
						lBuckets.Add(oBuckets.bucket_displayname + " | " + oBuckets.bucket_objectcount + " | " + oBuckets.bucket_datasize);
				}
				// Each saved bucket must match the first three columns of its grid row, in the
				// same order.
				Assert.AreEqual(arrRows.Select(s => string.Join(" | ", s.Split(new[] { " | " }, StringSplitOptions.None).Take(3))), lBuckets);

				oLoaded = Open(tReport);
				List<string> lSeen = new List<string>();
				// Load must list exactly the saved ids of this type.
				Assert.AreEqual(SavedIds(tReport), Load(oLoaded, true, lSeen));
				// The load dialog is recorded with empty text, followed by the success message.
				Assert.AreEqual(new[] { "Load a Saved Report: ", "Load Success!: The report was successfully loaded" }, lSeen, tReport.Name);
				Assert.AreEqual(arrRows, Rows(oLoaded), tReport.Name);
				// A loaded report says it came from the database and when it was created.
				Assert.AreEqual("From Database", Field<Label>(oLoaded, "lblRecords").Text);
				StringAssert.StartsWith("Created on:", Field<TextBox>(oLoaded, "txtLoaded").Text);
				// After loading, the chart buttons are shown only for reports that have a chart.
				Assert.AreEqual(arrSeries != null, Field<Button>(oLoaded, "btPieChart").Visible, tReport.Name);
				if (arrSeries != null)
				{
					Click(oLoaded, "btPieChart");
					Assert.AreEqual(arrSeries, Series(oLoaded), tReport.Name);
				}
			}

			// Closing LoadReport without a choice leaves the loaded report as it is.
			Click(oLoaded, "btDataGrid");
			// Rows of the last loaded report, shown as a grid again, for comparison after a
			// cancelled load.
			string[] arrLoaded = Rows(oLoaded);
			List<string> lClosed = new List<string>();
			Load(oLoaded, false, lClosed);
			Assert.AreEqual(new[] { "Load a Saved Report: " }, lClosed);
			// Cancelling changes neither the rows nor the label.
			Assert.AreEqual(arrLoaded, Rows(oLoaded));
			Assert.AreEqual("From Database", Field<Label>(oLoaded, "lblRecords").Text);
		}

		[Test]
		public void TwoSavesInOneSecondKeepTheirOwnRowsAndDateInAGermanCulture()
		{
			MakeFile("a.txt", 10);
			ReportContainer oFirst = Open(typeof(ReportDataAllocationBySize));
			// The first container is processed before b.txt exists, so the two saves hold
			// different rows.
			string[] arrFirst = Process(oFirst, 1);
			MakeFile("b.txt", 5000);
			ReportContainer oSecond = Open(typeof(ReportDataAllocationBySize));
			string[] arrSecond = Process(oSecond, 1);
			System.Globalization.CultureInfo oOldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// Both saves and the load run under de-DE, so the stored date and the Created on text
			// are checked against this culture's short date format.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				using (Dialogs oDialogs = new Dialogs(DialogResult.OK))
				{
					// Waits until the first 100 ms of a second so that both saves most likely fall
					// within the same second.
					while (DateTime.UtcNow.Millisecond > 100)
						System.Threading.Thread.Sleep(5);
					Click(oFirst, "btSave");
					Click(oSecond, "btSave");
					Assert.AreEqual(Enumerable.Repeat("Save Success!: The report was stored in the database", 2), oDialogs.Seen);
				}
				List<string> lSeen = new List<string>();
				ReportContainer oLoaded = Open(typeof(ReportDataAllocationBySize));
				Load(oLoaded, true, lSeen);
				// Load picks the highest id, the second save, which must show its own rows and not
				// the first save's.
				Assert.AreEqual(arrSecond, Rows(oLoaded));
				// The date part must be today's date in the de-DE short format, followed by a
				// space.
				StringAssert.StartsWith("Created on:" + DateTime.Now.ToShortDateString() + " ", Field<TextBox>(oLoaded, "txtLoaded").Text);
				using (SavedReportBuckets oBuckets = new SavedReportBuckets())
				{
					// The second-highest id is the first save, which must still hold one bucket
					// per row of its own grid.
					oBuckets.Criteria = "report_id = " + SavedIds(typeof(ReportDataAllocationBySize)).OrderByDescending(i => i).ElementAt(1);
					oBuckets.Query();
					Assert.AreEqual(arrFirst.Length, oBuckets.RecordCount);
				}
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = oOldCulture;
			}
		}

		[Test]
		public void LoadWithNothingSavedShowsAnEmptyList()
		{
			MakeFile("a.txt", 10);
			ReportContainer oContainer = Open(typeof(ReportDataAllocationByChangeTime));
			string[] arrRows = Process(oContainer, 1);
			List<string> lSeen = new List<string>();
			// The list is empty for this report type, and cancelling it leaves the processed rows
			// in place.
			Assert.AreEqual(new int[0], Load(oContainer, false, lSeen));
			Assert.AreEqual(new[] { "Load a Saved Report: " }, lSeen);
			Assert.AreEqual(arrRows, Rows(oContainer));
		}

		private void Shell(string sCommand)
		{
			// Runs the command through /bin/sh -c in the volume folder and waits for it to end;
			// the command is wrapped in double quotes, so it must not contain any.
			ProcessStartInfo oInfo = new ProcessStartInfo("/bin/sh", "-c \"" + sCommand + "\"") { UseShellExecute = false, WorkingDirectory = m_sVolume };
			using (System.Diagnostics.Process oShell = System.Diagnostics.Process.Start(oInfo))
				oShell.WaitForExit();
		}

		[Test]
		public void ContinueDuringARunLeavesItAndCancelStopsIt()
		{
			// Files 1500 folders down: each change time takes a long lookup, so the run lasts until
			// the second click lands. The shell makes and removes them quickly.
			string sDeep = string.Join("/", Enumerable.Repeat("d", 1500));
			// mkdir -p makes the 1500-level chain, then files named 1 to 8000, one per number from
			// seq, are created empty at its bottom.
			Shell("mkdir -p " + sDeep + " && cd " + sDeep + " && seq 8000 | xargs touch");
			try
			{
				ReportContainer oContainer = Open(typeof(ReportDataAllocationByChangeTime));
				// The first click is answered OK and must come back with the run still going; the
				// second is answered Cancel.
				bool bRunningAfterOk = false;
				// This timer fires during the first click's run, because that click keeps the UI
				// messages flowing; its handler stands in for the user's two further clicks.
				Timer oUser = new Timer { Interval = 1 };
				oUser.Tick += delegate
				{
					// Stopped at once so the handler runs only once.
					oUser.Stop();
					Click(oContainer, "btProcess");
					// After the OK answer, both the report and the container must still be
					// processing.
					bRunningAfterOk = oContainer.Report.IsProcessing && Field<bool>(oContainer, "m_bProcessing");
					Click(oContainer, "btProcess");
				};
				int iAsked = 0;
				// The first question is answered OK, letting the run go on, and every later one
				// Cancel.
				using (Dialogs oDialogs = new Dialogs(f => ++iAsked == 1 ? DialogResult.OK : DialogResult.Cancel))
				{
					oUser.Start();
					// This click starts the run and returns only after the run has stopped.
					Click(oContainer, "btProcess");
					oUser.Dispose();
					Assert.AreEqual(Enumerable.Repeat("Process in progress: Would you like to continue the current process?", 2), oDialogs.Seen);
				}
				Assert.IsTrue(bRunningAfterOk);
				// Fewer than all 8000 files were processed, so the run stopped part way.
				Assert.Less(oContainer.Report.ProcessedRecords, 8000);
				Assert.IsFalse(oContainer.Report.IsProcessing || Field<bool>(oContainer, "m_bProcessing"));
				// A cancelled run leaves no grid data and gives the button back its Process text.
				Assert.IsNull(Field<DataGrid>(oContainer, "dtInfo").DataSource);
				Assert.AreEqual("Process", Field<Button>(oContainer, "btProcess").Text);
			}
			finally
			{
				// Removes the whole chain from the volume folder before teardown deletes the
				// folder.
				Shell("rm -rf d");
			}
		}
	}
}
