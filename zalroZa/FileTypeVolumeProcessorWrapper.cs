/*
 * Wraps a native FileTypeVolumeProcessor that VolumeEngine builds in a 48-byte buffer, and offers
 * cancel, progress and dispose calls on it. Cancel sets the processor's Cancelled flag, the
 * Cancelled property reads it back, and RecordsProcessed asks VolumeEngine for the running count.
 */
namespace zalroZa 
{
using System;
  using FSQFramework;
  using FSQFramework.BusinessIntelligence;

  public unsafe partial class FileTypeVolumeProcessorWrapper : IDisposable
  {
    protected FileTypeVolumeProcessor* m_oProcessor;
    public FileTypeVolumeProcessorWrapper()
    {
      // Takes 48 bytes where the other wrappers take 40; if construction throws, finally deletes the
      // buffer.
      FileTypeVolumeProcessor* pMemory = (FileTypeVolumeProcessor*)VolumeEngine.AllocateMemory(48u);
      bool bConstructed = false;
      try
      {
        // If AllocateMemory returns null, m_oProcessor stays null, so Cancel does nothing,
        // Cancelled returns false and RecordsProcessed returns 0.
        m_oProcessor = (pMemory != null) ? VolumeEngine.ConstructFileTypeVolume(pMemory) : null;
        bConstructed = true;
      }
      finally
      {
        if (!bConstructed)
          VolumeEngine.FreeMemory(pMemory);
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
  return VolumeEngine.GetFileTypeVolumeRecords(m_oProcessor);
        return 0;
      }
  }
    
    protected virtual void Dispose(bool bDisposing)
    {
      ReleaseProcessor();
    }
    
    public void Dispose()
    {

      // An exception thrown while releasing is caught, so Dispose does not throw, and finalization
      // is suppressed either way.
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
