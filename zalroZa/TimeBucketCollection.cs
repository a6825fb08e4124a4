/*
 * Keeps a list of TimeBucketObject entries on top of CollectionBase, with an Item accessor named
 * by DefaultMemberAttribute and typed list calls that forward to the inner List.
 */
using System;
using System.Collections;
using System.Reflection;


namespace zalroZa 
{
  [DefaultMemberAttribute("Item")]
  public class TimeBucketCollection : CollectionBase 
  {
    public TimeBucketObject get_Item(int index) 
    {
      return (TimeBucketObject)List[index];
    }

    /// <summary>
    /// Takes no index: the value is appended to the end, as with Add, but its position is not
    /// returned.
    /// </summary>
    public void set_Item(TimeBucketObject value) 
    {
        List.Add(value);
    }
  
    public int Add(TimeBucketObject value) 
    {
      return List.Add(value);
    }

    public int IndexOf(TimeBucketObject value) 
    {
      return List.IndexOf(value);
    }

    public void Insert(int index, TimeBucketObject value) 
    {
      List.Insert(index, value);
    }

    public void Remove(TimeBucketObject value) 
    {
      List.Remove(value);
    }
  
    public bool Contains(TimeBucketObject value) 
    {      
      return List.Contains(value);
    }
  }
}
