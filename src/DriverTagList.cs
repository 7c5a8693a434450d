/*
 * Keeps tags sorted by key through the supplied comparer, while a second list remembers the order
 * in which values were added. GetByIndex walks key order and GetByArrayIndex walks insertion
 * order, and each override keeps both lists in step.
 */
using System.Collections;
namespace BradeVel.Drivers.ROC_ETIP
{
  public class DriverTagList : SortedList
  {
    private ArrayList m_ArrayList;

    public DriverTagList(IComparer comparer)
      : base(comparer)
    {
      m_ArrayList = new ArrayList();
    }

    public override object this[object key]
    {
      get
      {
        return base[key];
      }
    }

    public override void Add(object key, object value)
    {
      base.Add(key, value);
      m_ArrayList.Add(value);
    }

    public override void Remove(object key)
    {
      if(ContainsKey(key))
      {
          object remObj = this[key];
          m_ArrayList.Remove(remObj);
          base.Remove(key);
      }
    }

    public override void RemoveAt(int index)
    {
      object remObj = GetByIndex(index);
      m_ArrayList.Remove(remObj);
      base.RemoveAt(index);
    }

    public override void Clear()
    {
      base.Clear();
      m_ArrayList.Clear();
    }

    /// <summary>
    /// Re-keys an entry without moving its value in insertion order: with order A, B, C, editing
    /// B's key puts the new value back at position 1. A newkey held by a different entry throws
    /// before anything changes.
    /// </summary>
    public void Edit(object oldkey, object newkey, object value)
    {
      if(ContainsKey(oldkey))
      {
        int index = m_ArrayList.IndexOf(base[oldkey]);
        if(ContainsKey(newkey) && IndexOfKey(newkey) != IndexOfKey(oldkey))
        {
          throw new System.ArgumentException("The key is already in the list.", "newkey");
        }
        Remove(oldkey);
        base.Add(newkey, value);
        m_ArrayList.Insert(index, value);
      }
    }

    public object GetByArrayIndex(int index)
    {
      return m_ArrayList[index];
    }
  }
}
