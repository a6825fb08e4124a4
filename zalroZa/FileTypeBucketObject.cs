/*
 * Holds the totals for one file type: the type string, how many files had it and their summed data
 * size.
 */
using System;


namespace zalroZa 
{
  public class FileTypeBucketObject : IDisposable 
  {
    /// <summary>
    /// The constructor does not set this, so FileType is null until it is assigned.
    /// </summary>
    protected string m_FileType;
    protected ulong m_FileCount;
    protected ulong m_TotalDataSize;

    public FileTypeBucketObject()
    {
      m_FileCount = 0;
      m_TotalDataSize = 0;
    }
    
    public string FileType
      {
        get 
        {
          return m_FileType;
        }
        set
        {
          m_FileType = value;
        }
      }

    public ulong FileCount
      {
        get 
        {
          return m_FileCount;
        }
        set
        {
          m_FileCount = value;
        }
      }

    public ulong TotalDataSize
      {
        get 
        {
          return m_TotalDataSize;
        }
        set
        {
          m_TotalDataSize = value;
        }
      }


    /// <summary>
    /// Nothing is freed when bDisposing is true; when it is false this only suppresses
    /// finalization, which Dispose() also does after calling with true.
    /// </summary>
    protected virtual void Dispose(bool bDisposing)
    {
      if (bDisposing == true)
      {
      }
      else
      {
        GC.SuppressFinalize(this);
      }
    }
    
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
  
}
