// The wrappers' halves that call the engine in VolumeEngine.cs.
namespace zalroZa
{
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Runtime.InteropServices;
  using FSQFramework;
  using FSQFramework.BusinessIntelligence;

  public unsafe partial class DataVolumeProcessorWrapper
  {
    public void Process([In]string sDriveLetter, [In]string sSQLQuery, [In]bool bKeepFileNames)
    {
      m_oProcessor->Process(sDriveLetter, sSQLQuery, bKeepFileNames);
    }

    /// <summary>
    /// Returns 0 when the walk finished, 1 when it was cancelled.
    /// </summary>
    public int ProcessSlow([In]string sDriveLetter, [In]string sSQLQuery, [In]bool bKeepFileNames)
    {
      // Runs the same walk as Process; only this overload reports afterwards whether it was
      // cancelled.
      m_oProcessor->Process(sDriveLetter, sSQLQuery, bKeepFileNames);
      return m_oProcessor->Cancelled ? 1 : 0;
    }

    /// <summary>
    /// Null before a walk and after a cancelled one.
    /// </summary>
    public void GetBuckets(out DataBucketCollection oBuckets)
    {
      // Null while no handle is held; otherwise the collection that the last completed walk
      // stored.
      oBuckets = (DataBucketCollection)VolumeEngine.Result(m_oProcessor->Result);
    }

    private void ReleaseProcessor()
    {
      if (m_oProcessor != null)
      {
        // Frees the GCHandle before the memory that holds it; otherwise nothing could free it
        // afterwards and it would keep the collection alive.
        VolumeEngine.Keep(ref m_oProcessor->Result, null);
        VolumeEngine.FreeMemory(m_oProcessor);
        // Cleared so a second release does nothing.
        m_oProcessor = null;
      }
    }
  }

  public unsafe partial class FileTypeVolumeProcessorWrapper
  {
    public void Process([In]string sDriveLetter, [In]string sSQLQuery)
    {
      m_oProcessor->Process(sDriveLetter, sSQLQuery);
    }

    public void ProcessSlow([In]string sDriveLetter, [In]string sSQLQuery)
    {
      m_oProcessor->Process(sDriveLetter, sSQLQuery);
    }

    public void GetBuckets(out FileTypeBucketCollection oBuckets)
    {
      oBuckets = (FileTypeBucketCollection)VolumeEngine.Result(m_oProcessor->Result);
    }

    private void ReleaseProcessor()
    {
      if (m_oProcessor != null)
      {
        VolumeEngine.Keep(ref m_oProcessor->Result, null);
        VolumeEngine.FreeMemory(m_oProcessor);
        m_oProcessor = null;
      }
    }
  }

  public unsafe partial class TimeVolumeProcessorWrapper
  {
    public void Process([In]string sDriveLetter, [In]string sSQLQuery)
    {
      // The time type kept on the wrapper is passed on each call, so it must be chosen before the
      // walk.
      m_oProcessor->Process(sDriveLetter, sSQLQuery, m_eTimeType);
    }

    public void ProcessSlow([In]string sDriveLetter, [In]string sSQLQuery)
    {
      m_oProcessor->Process(sDriveLetter, sSQLQuery, m_eTimeType);
    }

    public void GetBuckets(out TimeBucketCollection oBuckets)
    {
      oBuckets = (TimeBucketCollection)VolumeEngine.Result(m_oProcessor->Result);
    }

    private void ReleaseProcessor()
    {
      if (m_oProcessor != null)
      {
        VolumeEngine.Keep(ref m_oProcessor->Result, null);
        VolumeEngine.FreeMemory(m_oProcessor);
        m_oProcessor = null;
      }
    }
  }

  public unsafe partial class TreeVolumeProcessorWrapper
  {
    /// <summary>
    /// bRecursive walks the subfolders too.
    /// </summary>
    public void Process([In]string sDriveLetter, [In]string sSQLQuery, [In]bool bRecursive)
    {
      // With bRecursive false only the root's files are counted, though its direct folders are
      // still recorded as children.
      m_oProcessor->Process(sDriveLetter, sSQLQuery, bRecursive);
    }

    public void ProcessSlow([In]string sDriveLetter, [In]string sSQLQuery, [In]bool bRecursive)
    {
      m_oProcessor->Process(sDriveLetter, sSQLQuery, bRecursive);
    }

    /// <summary>
    /// One folder of the last walk, keyed "\", "\Dir", "\Dir\Sub": its child folder names, its
    /// file names, its own data size and its allocated size.
    /// </summary>
    public void GetFolderInfo(string sFolder, ref StringCollection oChildDirectories, ref StringCollection oFiles, ref ValueType oDataSize, ref ValueType oAllocatedSize)
    {
      // Keys have no drive letter and no trailing backslash; a key that was not walked throws, and
      // a cancelled walk leaves no tree to look in.
      TreeFolder oFolder = ((Dictionary<string, TreeFolder>)VolumeEngine.Result(m_oProcessor->Result))[sFolder];
      oChildDirectories = oFolder.ChildDirectories;
      oFiles = oFolder.Files;
      // The ulong sizes are boxed into the ValueType refs; callers read them back with
      // Convert.ToUInt64.
      oDataSize = oFolder.DataSize;
      oAllocatedSize = oFolder.AllocatedSize;
    }

    private void ReleaseProcessor()
    {
      if (m_oProcessor != null)
      {
        VolumeEngine.Keep(ref m_oProcessor->Result, null);
        VolumeEngine.FreeMemory(m_oProcessor);
        m_oProcessor = null;
      }
    }
  }
}
