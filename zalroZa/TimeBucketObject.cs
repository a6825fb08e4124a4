/*
 * Holds the totals for one time bucket: a string describing its dates, the number of files in it
 * and their summed data size.
 */
using System;


namespace zalroZa 
{
  public class TimeBucketObject : IDisposable 
  {
    protected string m_BucketDates;
    protected ulong m_FileCount;
    protected ulong m_TotalDataSize;

    public TimeBucketObject()
    {
      // Starts as an empty string rather than null.
      m_BucketDates = "";
      m_FileCount = 0;
      m_TotalDataSize = 0;
    }
    
    public string BucketDates
      {
        get 
        {
          return m_BucketDates;
        }
        set
        {
          m_BucketDates = value;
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
    /// When bDisposing is true nothing is released; when it is false this only suppresses
    /// finalization, which Dispose() repeats after its call with true.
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
