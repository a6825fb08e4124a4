/*
 * Holds the totals for one data bucket: its size, how many files fell in it, their summed data
 * size, and the names of those files.
 */
using System;
using System.Collections.Specialized;


namespace zalroZa 
{
  public class DataBucketObject : IDisposable 
  {
    /// <summary>
    /// The constructor does not set this, so BucketSize stays 0 until it is assigned.
    /// </summary>
    protected ulong m_BucketSize;
    protected ulong m_FileCount;
    protected ulong m_TotalDataSize;
    protected System.Collections.Specialized.StringCollection m_FileNames; 

    public DataBucketObject()
    {
      m_FileCount = 0;
      m_TotalDataSize = 0;
      m_FileNames = new StringCollection();
    }
    
    public ulong BucketSize 
      {
        get 
        {
          return m_BucketSize;
        }
        set
        {
          m_BucketSize = value;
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
    /// Has only a getter, so callers add names through this collection or through AddFileName, and
    /// both reach the collection made in the constructor.
    /// </summary>
    public System.Collections.Specialized.StringCollection FileNames
      {
        get 
        {
          return m_FileNames;
        }
      }

      public void AddFileName(String s)
      {
        m_FileNames.Add(s);
      }


    /// <summary>
    /// When bDisposing is true nothing is released; when it is false this only suppresses
    /// finalization, and Dispose() suppresses it again after its call.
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
