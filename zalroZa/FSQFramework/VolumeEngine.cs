// The native half of zalroZa, written in C#. Process (the patented reader) reads the NTFS file
// table straight from the volume device, which these machines lack, so here both Process and
// ProcessSlow (the Win32 reader) walk the volume the same way: through the Win32 class.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using ZENRIVAN.Framework.Utils;
using zalroZa;
using static ZENRIVAN.Framework.Base.Enums;

namespace FSQFramework.BusinessIntelligence
{
  /// <summary>
  /// Size buckets. Result holds a GCHandle of the DataBucketCollection of the last completed walk.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 40)]
  public struct DataVolumeProcessor
  {
    public bool Cancelled;
    public ulong Records;
    public IntPtr Result;

    /// <summary>
    /// Upper bounds 1 KB, 10 KB ... 1 TB, then the largest ulong; bKeepFileNames keeps each
    /// file's full name in its bucket.
    /// </summary>
    public void Process(string sDriveLetter, string sSQLQuery, bool bKeepFileNames)
    {
      DataBucketCollection oBuckets = new DataBucketCollection();
      DataBucketObject[] arrBuckets = new DataBucketObject[11];
      ulong ulBound = 1000;
      for (int i = 0; i < arrBuckets.Length; i++, ulBound *= 10)
      {
        arrBuckets[i] = new DataBucketObject();
        arrBuckets[i].BucketSize = (i < arrBuckets.Length - 1) ? ulBound : ulong.MaxValue;
        oBuckets.Add(arrBuckets[i]);
      }
      VolumeWalker.Walk(sDriveLetter, sSQLQuery, true, ref Cancelled, ref Records,
        delegate(string sFolder, Win32.WIN32_FIND_DATA oData, long lChangeTime)
        {
          ulong ulSize = VolumeWalker.DataSize(oData);
          int i = 0;
          while (ulSize > arrBuckets[i].BucketSize)
            i++;
          arrBuckets[i].FileCount++;
          arrBuckets[i].TotalDataSize += ulSize;
          if (bKeepFileNames)
            arrBuckets[i].AddFileName(sFolder + oData.cFileName);
        }, null);
      VolumeEngine.Keep(ref Result, Cancelled ? null : oBuckets);
    }
  }

  /// <summary>
  /// File type buckets, one per extension (the text after the last dot, "" when none).
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 48)]
  public struct FileTypeVolumeProcessor
  {
    public bool Cancelled;
    public ulong Records;
    public IntPtr Result;

    public void Process(string sDriveLetter, string sSQLQuery)
    {
      FileTypeBucketCollection oBuckets = new FileTypeBucketCollection();
      Dictionary<string, FileTypeBucketObject> oByType = new Dictionary<string, FileTypeBucketObject>(StringComparer.OrdinalIgnoreCase);
      VolumeWalker.Walk(sDriveLetter, sSQLQuery, true, ref Cancelled, ref Records,
        delegate(string sFolder, Win32.WIN32_FIND_DATA oData, long lChangeTime)
        {
          int iDot = oData.cFileName.LastIndexOf('.');
          string sType = (iDot < 0) ? "" : oData.cFileName.Substring(iDot + 1);
          FileTypeBucketObject oBucket;
          if (!oByType.TryGetValue(sType, out oBucket))
          {
            oBucket = new FileTypeBucketObject();
            oBucket.FileType = sType;
            oByType.Add(sType, oBucket);
            oBuckets.Add(oBucket);
          }
          oBucket.FileCount++;
          oBucket.TotalDataSize += VolumeWalker.DataSize(oData);
        }, null);
      VolumeEngine.Keep(ref Result, Cancelled ? null : oBuckets);
    }
  }

  /// <summary>
  /// Time buckets by the age of one timestamp: up to 1 week, 1 month, 3 months, 6 months, 1 year,
  /// and older.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 40)]
  public struct TimeVolumeProcessor
  {
    public bool Cancelled;
    public ulong Records;
    public IntPtr Result;

    public void Process(string sDriveLetter, string sSQLQuery, e_BaseFileSystemFields eTimeType)
    {
      int[] arrDays = { 7, 30, 90, 180, 365 };
      long[] arrSince = new long[arrDays.Length];
      TimeBucketObject[] arrBuckets = new TimeBucketObject[arrDays.Length + 1];
      TimeBucketCollection oBuckets = new TimeBucketCollection();
      DateTime dtNow = DateTime.Now, dtTo = dtNow;
      for (int i = 0; i < arrBuckets.Length; i++)
      {
        DateTime dtFrom = (i < arrDays.Length) ? dtNow.AddDays(-arrDays[i]) : DateTime.FromFileTime(0);
        if (i < arrDays.Length)
          arrSince[i] = dtFrom.ToFileTime();
        arrBuckets[i] = new TimeBucketObject();
        arrBuckets[i].BucketDates = dtFrom.ToShortDateString() + " to " + dtTo.ToShortDateString();
        oBuckets.Add(arrBuckets[i]);
        dtTo = dtFrom;
      }
      VolumeWalker.Walk(sDriveLetter, sSQLQuery, true, ref Cancelled, ref Records,
        delegate(string sFolder, Win32.WIN32_FIND_DATA oData, long lChangeTime)
        {
          long lTime;
          switch (eTimeType)
          {
            case e_BaseFileSystemFields.CreationTime: lTime = VolumeWalker.FileTime(oData.ftCreationTime); break;
            case e_BaseFileSystemFields.LastAccessTime: lTime = VolumeWalker.FileTime(oData.ftLastAccessTime); break;
            case e_BaseFileSystemFields.ChangeTime: lTime = lChangeTime; break;
            default: lTime = VolumeWalker.FileTime(oData.ftLastWriteTime); break;
          }
          int i = 0;
          while (i < arrSince.Length && lTime < arrSince[i])
            i++;
          arrBuckets[i].FileCount++;
          arrBuckets[i].TotalDataSize += VolumeWalker.DataSize(oData);
        }, null);
      VolumeEngine.Keep(ref Result, Cancelled ? null : oBuckets);
    }
  }

  /// <summary>
  /// The folder tree, keyed "\", "\Dir", "\Dir\Sub"; allocated sizes round each file up to the
  /// volume's cluster size.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 40)]
  public struct TreeVolumeProcessor
  {
    public bool Cancelled;
    public ulong Records;
    public IntPtr Result;
    public ulong DataSize;
    public ulong AllocatedSize;

    public void Process(string sDriveLetter, string sSQLQuery, bool bRecursive)
    {
      Dictionary<string, TreeFolder> oTree = new Dictionary<string, TreeFolder>();
      uint nSectorsPerCluster, nBytesPerSector, nFreeClusters, nClusters;
      Win32.GetDiskFreeSpace(sDriveLetter.Substring(0, 1) + ":\\", out nSectorsPerCluster, out nBytesPerSector, out nFreeClusters, out nClusters);
      ulong ulCluster = (ulong)nSectorsPerCluster * nBytesPerSector;
      oTree.Add("\\", new TreeFolder());
      VolumeWalker.Walk(sDriveLetter, sSQLQuery, bRecursive, ref Cancelled, ref Records,
        delegate(string sFolder, Win32.WIN32_FIND_DATA oData, long lChangeTime)
        {
          TreeFolder oFolder = oTree[TreeFolder.Key(sFolder)];
          ulong ulSize = VolumeWalker.DataSize(oData);
          oFolder.Files.Add(oData.cFileName);
          oFolder.DataSize += ulSize;
          oFolder.AllocatedSize += (ulSize + ulCluster - 1) / ulCluster * ulCluster;
        },
        delegate(string sFolder, string sName)
        {
          oTree[TreeFolder.Key(sFolder)].ChildDirectories.Add(sName);
          oTree.Add(TreeFolder.Key(sFolder + sName + "\\"), new TreeFolder());
        });
      DataSize = AllocatedSize = 0;
      foreach (TreeFolder oFolder in oTree.Values)
      {
        DataSize += oFolder.DataSize;
        AllocatedSize += oFolder.AllocatedSize;
      }
      VolumeEngine.Keep(ref Result, Cancelled ? null : oTree);
    }
  }
}

namespace FSQFramework
{
  using FSQFramework.BusinessIntelligence;

  /// <summary>
  /// The processors' memory and the readers the wrappers call.
  /// </summary>
  public unsafe sealed class VolumeEngine
  {
    private VolumeEngine() {}

    public static void* AllocateMemory(uint nBytes)
    {
      return (void*)Marshal.AllocHGlobal((int)nBytes);
    }

    public static void FreeMemory(void* pMemory)
    {
      Marshal.FreeHGlobal((IntPtr)pMemory);
    }

    public static DataVolumeProcessor* ConstructDataVolume(DataVolumeProcessor* pMemory)
    {
      *pMemory = new DataVolumeProcessor();
      return pMemory;
    }

    public static FileTypeVolumeProcessor* ConstructFileTypeVolume(FileTypeVolumeProcessor* pMemory)
    {
      *pMemory = new FileTypeVolumeProcessor();
      return pMemory;
    }

    public static TimeVolumeProcessor* ConstructTimeVolume(TimeVolumeProcessor* pMemory)
    {
      *pMemory = new TimeVolumeProcessor();
      return pMemory;
    }

    public static TreeVolumeProcessor* ConstructTreeVolume(TreeVolumeProcessor* pMemory)
    {
      *pMemory = new TreeVolumeProcessor();
      return pMemory;
    }

    public static ulong GetDataVolumeRecords(DataVolumeProcessor* pProcessor)
    {
      return pProcessor->Records;
    }

    public static ulong GetFileTypeVolumeRecords(FileTypeVolumeProcessor* pProcessor)
    {
      return pProcessor->Records;
    }

    public static ulong GetTimeVolumeRecords(TimeVolumeProcessor* pProcessor)
    {
      return pProcessor->Records;
    }

    /// <summary>
    /// Files walked.
    /// </summary>
    public static ulong GetTreeVolumeRecords(TreeVolumeProcessor* pProcessor)
    {
      return pProcessor->Records;
    }

    public static ulong GetTreeVolumeDataSize(TreeVolumeProcessor* pProcessor)
    {
      return pProcessor->DataSize;
    }

    public static ulong GetTreeVolumeAllocatedSize(TreeVolumeProcessor* pProcessor)
    {
      return pProcessor->AllocatedSize;
    }

    public static ulong GetTreeVolumeFiles(TreeVolumeProcessor* pProcessor)
    {
      return pProcessor->Records;
    }

    /// <summary>
    /// Folders below the root.
    /// </summary>
    public static ulong GetTreeVolumeDirectories(TreeVolumeProcessor* pProcessor)
    {
      Dictionary<string, TreeFolder> oTree = (Dictionary<string, TreeFolder>)Result(pProcessor->Result);
      return (oTree == null) ? 0 : (ulong)(oTree.Count - 1);
    }

    /// <summary>
    /// Replaces the object that hResult holds (null frees it).
    /// </summary>
    internal static void Keep(ref IntPtr hResult, object oResult)
    {
      if (hResult != IntPtr.Zero)
        GCHandle.FromIntPtr(hResult).Free();
      hResult = (oResult == null) ? IntPtr.Zero : GCHandle.ToIntPtr(GCHandle.Alloc(oResult));
    }

    internal static object Result(IntPtr hResult)
    {
      return (hResult == IntPtr.Zero) ? null : GCHandle.FromIntPtr(hResult).Target;
    }
  }

  /// <summary>
  /// One folder of the tree: its child folder names, file names, own data and allocated size.
  /// </summary>
  internal class TreeFolder
  {
    public StringCollection ChildDirectories = new StringCollection();
    public StringCollection Files = new StringCollection();
    public ulong DataSize;
    public ulong AllocatedSize;

    /// <summary>
    /// "C:\Dir\Sub\" gives "\Dir\Sub"; "C:\" gives "\".
    /// </summary>
    public static string Key(string sFolder)
    {
      return (sFolder.Length == 3) ? "\\" : sFolder.Substring(2, sFolder.Length - 3);
    }
  }

  /// <summary>
  /// sFolder is the file's folder as "C:\Dir\"; lChangeTime is 0 unless the query selects CHANGE_TIME.
  /// </summary>
  internal delegate void FileFound(string sFolder, Win32.WIN32_FIND_DATA oData, long lChangeTime);
  internal delegate void FolderFound(string sFolder, string sName);

  /// <summary>
  /// Walks a volume from its root, drive letter + ":\", through FindFirstFile / FindNextFile,
  /// counting each file in ulRecords and stopping once bCancelled is set.
  /// </summary>
  internal sealed class VolumeWalker
  {
    private VolumeWalker() {}

    /// <summary>
    /// The query is "SELECT &lt;fields&gt; FROM MTF". Sizes, names and the creation, access and
    /// write times come with every entry; the change time takes a call of its own per file, so
    /// it is read only when the query selects CHANGE_TIME.
    /// </summary>
    public static void Walk(string sDriveLetter, string sSQLQuery, bool bRecursive, ref bool bCancelled, ref ulong ulRecords, FileFound oFile, FolderFound oFolder)
    {
      string sQuery = sSQLQuery.ToUpper();
      int iFrom = sQuery.IndexOf(" FROM ");
      bool bChangeTime = Array.IndexOf(sQuery.Substring(6, iFrom - 6).Replace(" ", "").Split(','), "CHANGE_TIME") >= 0;
      WalkFolder(sDriveLetter.Substring(0, 1) + ":\\", bRecursive, bChangeTime, ref bCancelled, ref ulRecords, oFile, oFolder);
    }

    private static void WalkFolder(string sFolder, bool bRecursive, bool bChangeTime, ref bool bCancelled, ref ulong ulRecords, FileFound oFile, FolderFound oFolder)
    {
      Win32.WIN32_FIND_DATA oData;
      IntPtr hFind = Win32.FindFirstFile(sFolder + "*", out oData);
      if (hFind == Win32.INVALID_HANDLE_VALUE)
        return;
      try
      {
        do
        {
          if (bCancelled)
            return;
          if ((oData.dwFileAttributes & Win32.FILE_ATTRIBUTE_DIRECTORY) == 0)
          {
            ulRecords++;
            oFile(sFolder, oData, bChangeTime ? ChangeTime(sFolder + oData.cFileName) : 0);
          }
          else if (oData.cFileName != "." && oData.cFileName != "..")
          {
            if (oFolder != null)
              oFolder(sFolder, oData.cFileName);
            if (bRecursive)
              WalkFolder(sFolder + oData.cFileName + "\\", bRecursive, bChangeTime, ref bCancelled, ref ulRecords, oFile, oFolder);
          }
        }
        while (Win32.FindNextFile(hFind, out oData));
      }
      finally
      {
        Win32.FindClose(hFind);
      }
    }

    private static long ChangeTime(string sFile)
    {
      Win32.FILE_BASIC_INFO oInfo;
      IntPtr hFile = Win32.CreateFile(sFile, Win32.GENERIC_READ, Win32.FILE_SHARE_READ | Win32.FILE_SHARE_WRITE, IntPtr.Zero,
        Win32.OPEN_EXISTING, Win32.FILE_FLAG_BACKUP_SEMANTICS, IntPtr.Zero);
      if (hFile == Win32.INVALID_HANDLE_VALUE)
        return 0;
      bool bRead = Win32.GetFileInformationByHandleEx(hFile, Win32.FileBasicInfo, out oInfo, (uint)Marshal.SizeOf(typeof(Win32.FILE_BASIC_INFO)));
      Win32.CloseHandle(hFile);
      return bRead ? oInfo.ChangeTime : 0;
    }

    public static ulong DataSize(Win32.WIN32_FIND_DATA oData)
    {
      return ((ulong)oData.nFileSizeHigh << 32) | oData.nFileSizeLow;
    }

    public static long FileTime(System.Runtime.InteropServices.ComTypes.FILETIME ftTime)
    {
      return ((long)(uint)ftTime.dwHighDateTime << 32) | (uint)ftTime.dwLowDateTime;
    }
  }
}
