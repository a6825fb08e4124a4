namespace zalroZa
{
  using System;
using System.Runtime.InteropServices;
using FSQFramework;
using FSQFramework.BusinessIntelligence;


  public unsafe partial class TreeVolumeProcessorWrapper : IDisposable
  {
    /// <summary>
    /// Null when native allocation returned null; RecordsProcessed, Cancel and Cancelled then
    /// report zero or false or do nothing.
    /// </summary>
    protected TreeVolumeProcessor* m_oProcessor;
    public TreeVolumeProcessorWrapper()
    {
      // If cloning throws, the finally block deletes this buffer so it does not leak.
      TreeVolumeProcessor* pMemory = (TreeVolumeProcessor*)Module1.AllocateMemory(40u);
      bool bConstructed = false;
      try
      {
        m_oProcessor = (pMemory != null) ? Module1.CloneTreeVolume(pMemory) : null;
        bConstructed = true;
      }
      finally
      {
        if (!bConstructed)
          Module1.delete(pMemory);
      }
    }

    public ulong RecordsProcessed 
    {
      get 
      {
        if (m_oProcessor != null)
        {
          return Module1.GetTreeVolumeNodes(m_oProcessor);
        }
        return 0;
      }
    }

    public ulong TotalDataSize 
    {
      get 
      {
        return Module1.GetTreeVolumeSize(m_oProcessor);
      }
    }
    public ulong TotalAllocatedSize 
    {
      get 
      {
        return Module1.GetTreeVolumeCount(m_oProcessor);
      }
    }

    public ulong TotalFiles 
    {
      get 
      {
        return Module1.GetTreeVolumeDepth(m_oProcessor);
      }
    }

    public ulong TotalDirectories 
    {
      get 
      {
        return Module1.GetTreeVolumeLeaves(m_oProcessor);
      }
    }

    /// <summary>
    /// Forwards with false as the third argument.
    /// </summary>
    public void Process([In]string sDriveLetter, [In]string sSQLQuery)
    {
      this.Process(sDriveLetter, sSQLQuery, false);
    }

    public void Cancel() 
    {
    if (m_oProcessor != null)
      m_oProcessor->Cancelled = true;
    }

  public bool Cancelled 
    {
      get 
      {
      if (m_oProcessor != null)
        return m_oProcessor->Cancelled;
      else
        return false;
      }
    }

  /// <summary>
  /// The flag is ignored; the processor is released on every call.
  /// </summary>
  protected virtual void Dispose(bool bAnulate)
    {
    ReleaseProcessor();
    }

  /// <summary>
  /// Never throws: any exception from release is swallowed, and finalization is suppressed either
  /// way.
  /// </summary>
  public void Dispose()
    {
    try
      {
      Dispose(true);
      GC.SuppressFinalize(this);
      }
    catch(Exception)
      {
      GC.SuppressFinalize(this);
      }
    }
  }
}
