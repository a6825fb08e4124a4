/*
 * Keeps a list of DataBucketObject entries on top of CollectionBase, with typed Add, IndexOf,
 * Insert, Remove and Contains calls that pass straight to its inner List.
 */
using System;
using System.Collections;


namespace zalroZa 
{
  public class DataBucketCollection : CollectionBase 
  {
    public virtual Object this[int index] 
    {
      get 
      {
        // The setter takes any Object, so reading back an entry of another type throws
        // InvalidCastException at this cast.
        return (DataBucketObject)List[index];
      }
      set 
      {
        List[index] = value;
      }
    }
  
    public int Add(DataBucketObject o) 
    {
      return List.Add(o);
    }

    public int IndexOf(DataBucketObject value) 
    {
      return List.IndexOf(value);
    }

    public void Insert(int index, DataBucketObject value) 
    {
      List.Insert(index, value);
    }

    public void Remove(DataBucketObject value) 
    {
      List.Remove(value);
    }
  
    public bool Contains(DataBucketObject value) 
    {      
      return List.Contains(value);
    }
  }
}
