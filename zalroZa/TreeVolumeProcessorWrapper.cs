/*
 * Wraps a native TreeVolumeProcessor that VolumeEngine builds in a 40-byte buffer, and reads its
 * results back through VolumeEngine: records processed, total data size, allocated size, file
 * count and directory count. Process forwards to a three-argument overload. Cancel sets the
 * processor's flag, which Cancelled reads back, and Dispose releases the processor through
 * ReleaseProcessor.
 */
namespace zalroZa
{
  using System;
using System.Runtime.InteropServices;
using FSQFramework;
using FSQFramework.BusinessIntelligence;


  public unsafe partial class TreeVolumeProcessorWrapper : IDisposable
  {
    protected TreeVolumeProcessor* m_oProcessor;
    public TreeVolumeProcessorWrapper()
    {
      // If construction throws, the finally block deletes this buffer so it does not leak.
      TreeVolumeProcessor* pMemory = (TreeVolumeProcessor*)VolumeEngine.AllocateMemory(40u);
      bool bConstructed = false;
      try
      {
        // A null allocation leaves m_oProcessor null. RecordsProcessed, Cancel and Cancelled check
        // for that and return 0, do nothing or return false.
        m_oProcessor = (pMemory != null) ? VolumeEngine.ConstructTreeVolume(pMemory) : null;
        bConstructed = true;
      }
      finally
      {
        if (!bConstructed)
          VolumeEngine.FreeMemory(pMemory);
      }
    }

    public ulong RecordsProcessed 
    {
      get 
      {
        if (m_oProcessor != null)
        {
          return VolumeEngine.GetTreeVolumeRecords(m_oProcessor);
        }
        return 0;
      }
    }

    public ulong TotalDataSize 
    {
      get 
      {
        // Unlike RecordsProcessed, this getter and the next three pass m_oProcessor to
        // VolumeEngine without a null check.
        return VolumeEngine.GetTreeVolumeDataSize(m_oProcessor);
      }
    }
    public ulong TotalAllocatedSize 
    {
      get 
      {
        return VolumeEngine.GetTreeVolumeAllocatedSize(m_oProcessor);
      }
    }

    public ulong TotalFiles 
    {
      get 
      {
        return VolumeEngine.GetTreeVolumeFiles(m_oProcessor);
      }
    }

    public ulong TotalDirectories 
    {
      get 
      {
        return VolumeEngine.GetTreeVolumeDirectories(m_oProcessor);
      }
    }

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

  protected virtual void Dispose(bool bDisposing)
    {
    ReleaseProcessor();
    }

  public void Dispose()
    {
    // Any exception from releasing is caught here, so Dispose never throws, and finalization is
    // suppressed either way.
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
