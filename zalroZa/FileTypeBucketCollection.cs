/*
 * Keeps a list of FileTypeBucketObject entries on top of CollectionBase, and each typed list call
 * forwards to the inner List.
 */
using System;
using System.Collections;


namespace zalroZa 
{
  public class FileTypeBucketCollection : CollectionBase 
  {
    public virtual Object this[int index] 
    {
      get 
      {
        return (FileTypeBucketObject)List[index];
      }
      set 
      {
        // Stores any Object, but the getter's cast throws InvalidCastException if the entry is not
        // a FileTypeBucketObject.
        List[index] = value;
      }
    }
  
    public int Add(FileTypeBucketObject o) 
    {
      return List.Add(o);
    }

    public int IndexOf(FileTypeBucketObject value) 
    {
      return List.IndexOf(value);
    }

    public void Insert(int index, FileTypeBucketObject value) 
    {
      List.Insert(index, value);
    }

    public void Remove(FileTypeBucketObject value) 
    {
      List.Remove(value);
    }
  
    public bool Contains(FileTypeBucketObject value) 
    {      
      return List.Contains(value);
    }
  }
}
