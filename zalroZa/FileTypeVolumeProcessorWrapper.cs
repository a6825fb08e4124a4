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
      // Takes 48 bytes where the other wrappers take 40; if cloning throws, finally deletes the
      // buffer.
      FileTypeVolumeProcessor* pMemory = (FileTypeVolumeProcessor*)Module1.AllocateMemory(48u);
      bool bConstructed = false;
      try
      {
        m_oProcessor = (pMemory != null) ? Module1.CloneFileTypeVolume(pMemory) : null;
        bConstructed = true;
      }
      finally
      {
        if (!bConstructed)
          Module1.delete(pMemory);
      }
    }

  public void Cancel() 
  {
    // A null processor from a failed allocation makes cancelling a no-op.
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
  return Module1.GetFileTypeVolumeSize(m_oProcessor);
        return (ulong)0;
      }
  }
    
    protected virtual void Dispose(bool bAnulate)
    {
      ReleaseProcessor();
    }
    
    /// <summary>
    /// Release exceptions are swallowed; finalization is suppressed on both paths.
    /// </summary>
    public void Dispose()
    {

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
