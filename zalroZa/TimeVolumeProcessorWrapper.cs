/*
 * Wraps a native TimeVolumeProcessor that VolumeEngine builds in a 40-byte buffer, together with a
 * stored e_BaseFileSystemFields value that is LastWriteTime unless TimeType sets another. Cancel
 * sets the processor's flag for the Cancelled property to read. RecordsProcessed fetches the
 * running count from VolumeEngine, and Dispose hands the processor to ReleaseProcessor.
 */
namespace zalroZa 
{
  using System;
  using System.Runtime.InteropServices;
  using FSQFramework;
  using FSQFramework.BusinessIntelligence;
  using static ZENRIVAN.Framework.Base.Enums;

  public unsafe partial class TimeVolumeProcessorWrapper : IDisposable
  {
    protected TimeVolumeProcessor* m_oProcessor;
    protected e_BaseFileSystemFields m_eTimeType;
    public TimeVolumeProcessorWrapper()
    {
      // A null allocation leaves m_oProcessor null; if construction throws, the buffer is deleted in
      // finally.
      TimeVolumeProcessor* pMemory = (TimeVolumeProcessor*)VolumeEngine.AllocateMemory(40u);
      bool bConstructed = false;
      try
      {
        m_oProcessor = (pMemory != null) ? VolumeEngine.ConstructTimeVolume(pMemory) : null;
        bConstructed = true;
      }
      finally
      {
        if (!bConstructed)
          VolumeEngine.FreeMemory(pMemory);
      }
      // This runs after the try block, so the default applies even when the allocation returned
      // null.
      m_eTimeType = e_BaseFileSystemFields.LastWriteTime;
    }

    public int TimeType 
    {	
      [param:In]
    set
    {
      // The property is write-only. Any int is cast to the enum without a range check, so a value
      // outside its members is stored as it is.
      m_eTimeType = (e_BaseFileSystemFields) value;
    }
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

  public ulong RecordsProcessed 
    {
  get 
      {
  if (m_oProcessor != null)
  return VolumeEngine.GetTimeVolumeRecords(m_oProcessor);
        return 0;
      }
  }
    
    protected virtual void Dispose(bool bDisposing)
    {
      ReleaseProcessor();
    }
    
    public void Dispose()
    {

      // Exceptions from releasing are swallowed, and finalization is suppressed on both paths.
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
