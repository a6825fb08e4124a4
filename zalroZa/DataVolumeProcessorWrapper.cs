/*
 * Holds a pointer to a native DataVolumeProcessor that VolumeEngine builds in a 40-byte buffer,
 * and offers run, cancel and progress calls on it. Process and ProcessSlow forward to
 * three-argument overloads. Cancel sets a flag on the processor, and the Cancelled property reads
 * that flag back. RecordsProcessed asks VolumeEngine for the count so far, and Dispose releases
 * the processor through ReleaseProcessor.
 */
namespace zalroZa 
{
  using System;
  using System.Runtime.InteropServices;
  using FSQFramework;
  using FSQFramework.BusinessIntelligence;

  public unsafe partial class DataVolumeProcessorWrapper : IDisposable
  {
    protected DataVolumeProcessor* m_oProcessor;

    public DataVolumeProcessorWrapper()
    {
      // If construction throws, the finally block deletes the 40-byte buffer before the exception
      // leaves the constructor.
      DataVolumeProcessor* pMemory = (DataVolumeProcessor*)VolumeEngine.AllocateMemory(40u);
      bool bConstructed = false;
      try
      {
        // A null allocation leaves m_oProcessor null, and the guarded members below then fall
        // back: Cancel does nothing, Cancelled returns false and RecordsProcessed returns 0.
        m_oProcessor = (pMemory != null) ? VolumeEngine.ConstructDataVolume(pMemory) : null;
        bConstructed = true;
      }
      finally
      {
        if (!bConstructed)
          VolumeEngine.FreeMemory(pMemory);
      }
    }

    public void Process([In]string sDriveLetter, [In]string sSQLQuery)
    {
        this.Process(sDriveLetter, sSQLQuery, false);
    }

    public int ProcessSlow([In]String sDriveLetter, [In]String sSQLQuery)
    {
      return this.ProcessSlow(sDriveLetter, sSQLQuery, false);
    }

    public void Cancel()
    {
      if (m_oProcessor != null)
      {
        m_oProcessor->Cancelled = true;
      }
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

    public ulong RecordsProcessed 
    {
      get 
      {
        if (m_oProcessor != null)
          return VolumeEngine.GetDataVolumeRecords(m_oProcessor);
        return 0;
      }
    }
    
    protected virtual void Dispose(bool bDisposing)
    {
      ReleaseProcessor();
    }
    
    public void Dispose()
    {

      // Any exception from ReleaseProcessor is swallowed, and finalization is suppressed on both
      // paths.
      try
      {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
      catch(Exception ee)
      {
        GC.SuppressFinalize(this);
      }
      }
  }
}
