/*
 * Makes a new temporary folder for each test and names it as drive V through the FSQ_VOLUMES
 * environment variable, then drives each volume wrapper over "V:\" and checks what it reports.
 * Each test builds files of known sizes with MakeFile, runs one Process or ProcessSlow, reads the
 * result back (GetBuckets, GetFolderInfo or RecordsProcessed) and then disposes the wrapper.
 * Teardown restores the variable and deletes the folder with everything in it.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using NUnit.Framework;
using ZENRIVAN.Framework.Utils;
using zalroZa;
using static ZENRIVAN.Framework.Base.Enums;

namespace FSQReporting.Tests
{
	/// <summary>
	/// The volume engine on drive V, a folder each test makes, through the win32 stand-in.
	/// </summary>
	public class VolumeEngineTests
	{
		/// <summary>
		/// Unique for each test because of the GUID, so no two tests ever share files.
		/// </summary>
		private string m_sVolume;
		/// <summary>
		/// May be null if the variable was unset; setting null back in teardown then removes it
		/// again.
		/// </summary>
		private string m_sOldVolumes;

		[SetUp]
		public void MakeVolume()
		{
			m_sVolume = Path.Combine(Path.GetTempPath(), "fsq-volume-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_sVolume);
			m_sOldVolumes = Environment.GetEnvironmentVariable("FSQ_VOLUMES");
			Environment.SetEnvironmentVariable("FSQ_VOLUMES", "V=" + m_sVolume);
		}

		[TearDown]
		public void RemoveVolume()
		{
			Environment.SetEnvironmentVariable("FSQ_VOLUMES", m_sOldVolumes);
			Directory.Delete(m_sVolume, true);
		}

		/// <summary>
		/// Writes iSize zero bytes, so each file's data size is exactly iSize. Names may hold '/'
		/// and MakeFile creates the folders they need.
		/// </summary>
		private string MakeFile(string sName, int iSize)
		{
			string sPath = Path.Combine(m_sVolume, sName);
			Directory.CreateDirectory(Path.GetDirectoryName(sPath));
			File.WriteAllBytes(sPath, new byte[iSize]);
			return sPath;
		}

		[Test]
		public void SizeBucketsCountAndTotalEachFile()
		{
			MakeFile("a.txt", 10);
			MakeFile("b.txt", 500);
			MakeFile("Dir/c.bin", 5000);
			MakeFile("Dir/Sub/d.bin", 20000);
			DataVolumeProcessorWrapper oVolume = new DataVolumeProcessorWrapper();
			oVolume.ProcessSlow("V:\\", "SELECT DATA_SIZE FROM MTF", true);
			DataBucketCollection oBuckets;
			oVolume.GetBuckets(out oBuckets);

			// Four files; the Dir and Sub folders are walked but not counted.
			Assert.AreEqual(4, oVolume.RecordsProcessed);
			DataBucketObject[] arrBuckets = oBuckets.Cast<DataBucketObject>().ToArray();
			Assert.AreEqual(new ulong[] { 1000, 10000, 100000 }, arrBuckets.Take(3).Select(o => o.BucketSize).ToArray());
			Assert.AreEqual(ulong.MaxValue, arrBuckets.Last().BucketSize);
			// Trace of the bounds 1000, 10000, 100000: 10 and 500 fall in bucket 0 (510 bytes),
			// 5000 in bucket 1, 20000 in bucket 2, and bucket 3 stays empty.
			Assert.AreEqual(new ulong[] { 2, 1, 1, 0 }, arrBuckets.Take(4).Select(o => o.FileCount).ToArray());
			Assert.AreEqual(new ulong[] { 510, 5000, 20000, 0 }, arrBuckets.Take(4).Select(o => o.TotalDataSize).ToArray());
			// Equivalent rather than equal, because the order in which the walk finds entries is
			// not fixed.
			CollectionAssert.AreEquivalent(new[] { "V:\\a.txt", "V:\\b.txt" }, arrBuckets[0].FileNames);
			CollectionAssert.AreEqual(new[] { "V:\\Dir\\Sub\\d.bin" }, arrBuckets[2].FileNames);

			// The indexer replaces the bucket at its index.
			oBuckets[0] = arrBuckets[2];
			// The count is unchanged, so setting the indexer replaced a bucket and did not insert
			// one.
			Assert.AreEqual(arrBuckets.Length, oBuckets.Count);
			Assert.AreSame(arrBuckets[2], oBuckets[0]);
			oVolume.Dispose();
		}

		[Test]
		public void FileTypeBucketPerExtensionAndOneForNone()
		{
			MakeFile("a.txt", 10);
			MakeFile("Dir/b.txt", 20);
			MakeFile("Dir/c.tar.gz", 30);
			MakeFile("README", 40);
			FileTypeVolumeProcessorWrapper oVolume = new FileTypeVolumeProcessorWrapper();
			oVolume.Process("V:\\", "SELECT DATA_SIZE, FILE_NAME FROM MTF");
			FileTypeBucketCollection oBuckets;
			oVolume.GetBuckets(out oBuckets);

			// Extension is the text after the last dot, so c.tar.gz counts as "gz", and README
			// forms the "" bucket with its 40 bytes.
			CollectionAssert.AreEquivalent(new[] { "txt 2 30", "gz 1 30", " 1 40" },
				oBuckets.Cast<FileTypeBucketObject>().Select(o => o.FileType + " " + o.FileCount + " " + o.TotalDataSize));
			object oLast = oBuckets[2];
			oBuckets[0] = oLast;
			Assert.AreEqual(3, oBuckets.Count);
			Assert.AreSame(oLast, oBuckets[0]);
			oVolume.Dispose();
		}

		[Test]
		public void TimeBucketsByTheTimestampTimeTypeNames()
		{
			string sFile = MakeFile("t.dat", 7);
			DateTime dtNow = DateTime.Now;
			// With this write time (100 days old) the file falls between the 90- and 180-day
			// bounds, bucket 3; the access time (400 days old) is past 365 days, bucket 5.
			File.SetLastWriteTime(sFile, dtNow.AddDays(-100));
			File.SetLastAccessTime(sFile, dtNow.AddDays(-400));

			// Creation and change are this run's own (neither can be set here): the newest bucket.
			foreach (var oCase in new[] { (e_BaseFileSystemFields.CreationTime, "CREATION_TIME", 0), (e_BaseFileSystemFields.LastAccessTime, "LAST_ACCESS_TIME", 5), (e_BaseFileSystemFields.LastWriteTime, "LAST_WRITE_TIME", 3), (e_BaseFileSystemFields.ChangeTime, "CHANGE_TIME", 0) })
			{
				TimeVolumeProcessorWrapper oVolume = new TimeVolumeProcessorWrapper();
				// Set before Process, since that value picks which timestamp each file is bucketed
				// by.
				oVolume.TimeType = (int)oCase.Item1;
				// The query must name CHANGE_TIME for the change case, because otherwise the
				// walker passes 0 and the file would land in the oldest bucket.
				oVolume.Process("V:\\", "SELECT DATA_SIZE, " + oCase.Item2 + " FROM MTF");
				TimeBucketCollection oBuckets;
				oVolume.GetBuckets(out oBuckets);

				// Five day bounds plus one bucket for anything older.
				Assert.AreEqual(6, oBuckets.Count);
				Assert.AreEqual(oCase.Item3, oBuckets.Cast<TimeBucketObject>().ToList().FindIndex(o => o.FileCount == 1 && o.TotalDataSize == 7), oCase.Item2);
				Assert.AreEqual(dtNow.AddDays(-180).ToShortDateString() + " to " + dtNow.AddDays(-90).ToShortDateString(), oBuckets.get_Item(3).BucketDates);
				oVolume.Dispose();
			}
		}

		[Test]
		public void FolderInfoGivesChildrenFilesAndSizes()
		{
			MakeFile("r.txt", 100);
			MakeFile("Dir/a.bin", 5000);
			MakeFile("Dir/b.bin", 1);
			Directory.CreateDirectory(Path.Combine(m_sVolume, "Dir", "Sub"));
			uint nSectorsPerCluster, nBytesPerSector, nFree, nTotal;
			// Same call the tree walk makes, so the expected allocations use the same cluster
			// size.
			Win32.GetDiskFreeSpace("V:\\", out nSectorsPerCluster, out nBytesPerSector, out nFree, out nTotal);
			ulong ulCluster = (ulong)nSectorsPerCluster * nBytesPerSector;
			TreeVolumeProcessorWrapper oVolume = new TreeVolumeProcessorWrapper();
			oVolume.ProcessSlow("V:\\", "SELECT DATA_SIZE, DIRECTORY_NAME FROM MTF", true);

			Assert.AreEqual(3, oVolume.RecordsProcessed);
			StringCollection oChildren = null, oFiles = null;
			ValueType oDataSize = 0, oAllocated = 0;
			oVolume.GetFolderInfo("\\", ref oChildren, ref oFiles, ref oDataSize, ref oAllocated);
			CollectionAssert.AreEqual(new[] { "Dir" }, oChildren);
			CollectionAssert.AreEqual(new[] { "r.txt" }, oFiles);
			// Root figures cover only r.txt; files in Dir are not added up into the root.
			Assert.AreEqual(100, Convert.ToUInt64(oDataSize));
			Assert.AreEqual(ulCluster, Convert.ToUInt64(oAllocated));
			oVolume.GetFolderInfo("\\Dir", ref oChildren, ref oFiles, ref oDataSize, ref oAllocated);
			CollectionAssert.AreEqual(new[] { "Sub" }, oChildren);
			CollectionAssert.AreEquivalent(new[] { "a.bin", "b.bin" }, oFiles);
			Assert.AreEqual(5001, Convert.ToUInt64(oDataSize));
			// Rounded up to whole clusters per file; with 4096-byte clusters, 5000 takes 8192, and
			// b.bin's 1 byte takes 4096, giving 12288.
			Assert.AreEqual((5000 + ulCluster - 1) / ulCluster * ulCluster + ulCluster, Convert.ToUInt64(oAllocated));
			oVolume.GetFolderInfo("\\Dir\\Sub", ref oChildren, ref oFiles, ref oDataSize, ref oAllocated);
			// Sub exists only as an empty folder, so it has an entry with nothing in it.
			Assert.AreEqual(0, oChildren.Count + oFiles.Count);
			Assert.AreEqual(0, Convert.ToUInt64(oAllocated));
			oVolume.Dispose();
		}

		[Test]
		public void CancelledWalkYieldsNoBuckets()
		{
			MakeFile("a.txt", 10);
			DataVolumeProcessorWrapper oVolume = new DataVolumeProcessorWrapper();
			// Cancelling first makes the walk stop before its first entry, so the result is stored
			// as null.
			oVolume.Cancel();
			oVolume.Process("V:\\", "SELECT DATA_SIZE FROM MTF", false);
			DataBucketCollection oBuckets;
			oVolume.GetBuckets(out oBuckets);

			Assert.IsTrue(oVolume.Cancelled);
			Assert.IsNull(oBuckets);
			Assert.AreEqual(0, oVolume.RecordsProcessed);
			oVolume.Dispose();
		}
	}
}
