/*
 * Keeps UpdItem references in a growable array where a removed item leaves a null slot that later
 * adds fill again, so an item's index stays the same while it is present. cnt counts occupied
 * slots apart from the array length, and the enumerator walks the array skipping nulls. Add,
 * Remove and the in-place branch of Clear lock on the collection instance; the other members do
 * not.
 */
using System;

namespace opcxml
{
  // Do the book keeping of the items belonging to an OPC group
    internal class UpdItemCollection
  {
    protected int cnt=0;

    protected int SizeInc=50;
    protected UpdItem[] data = new UpdItem[50];

    internal int Count
    {
      get {return cnt;}
    }

    internal int Length
    {
      get {return data.Length;}
    }

    internal void Clear () 
    {
      // An array grown past the initial 50 slots is replaced by a fresh 50-slot one; otherwise its
      // slots are nulled in place so the same array is reused.
      if (data.Length > SizeInc)
      {
        data = new UpdItem[SizeInc];
        cnt = 0;
      }
      else
      {
        lock (this)
        {
          for(int i = 0; i < data.Length; i++)
            data[i] = null;
          cnt = 0;
        }
      }
    }

    internal int Add (UpdItem item)
    {
      lock (this)
      {
        int nCurSize = data.Length;
        // Reuses the first null slot, so the returned index can be lower than Count; e.g. after
        // removing index 3 of 10 items, the next Add returns 3.
        for (int i=0; i< nCurSize; i++)
        {
          if (data[i] == null)
          {
            data[i]=item;
            cnt++;
            return(i);
          }
        }

        // Array is full
        // Enlarge the item array
        UpdItem[] tmp = new UpdItem[nCurSize+SizeInc];

        data.CopyTo(tmp,0);
        tmp[nCurSize]=item;
        cnt++;
        data=tmp;
        return(nCurSize);
      }
    }

    internal void Remove (UpdItem item)
    {
      lock (this)
      {
        for (int i=0; i< data.Length; i++)
        {
          if (data[i] == item)
          {
            data[i] = null;
            cnt--;
            return;
          }
        }
      }
    }

    internal void RemoveAt (int index)
    {
      // Decrements cnt only when the slot was occupied, so calling it twice on one index counts
      // once.
      if (data[index] != null)
      {
        data[index] = null;
        cnt--;
      }
    }

    internal UpdItem Item (int Index)
    {
      return data[Index];
    }

    internal int Index(UpdItem item)
    {
      for (int i=0; i< data.Length; i++)
      {
        if (data[i] == item)
        {
          return i;
        }
      }
      // -1 means no slot holds the item.
      return -1;
    }

    internal System.Collections.IEnumerator GetEnumerator ()
    {
      return new UpdItemListEnumerator (data);
    }
  }

  // Client item enumerator
    internal class UpdItemListEnumerator : System.Collections.IEnumerator
  {
    private UpdItem[] items;
    private int pos = -1;

    /// <summary>
    /// Keeps the array reference it is given, so if Add later replaces the collection's array when
    /// growing, this enumerator still walks the old one.
    /// </summary>
    internal UpdItemListEnumerator (UpdItem[] data)
    {
      lock (this)
      {
        items =  data;
      }
    }

    // The current client property in the list.
    public object Current
    {
      get
      {
          return(items[pos]);
      }
    }

    // Reset the internal iterator.
    public void Reset ()
    {
      pos=-1;
    }

    // Step the internal iterator to the next client in the list.
    public bool MoveNext ()
    {
      pos++;
      if (pos >= items.Length)
      {
        return false;
      }
      // Skips empty slots left by Remove, so Current only yields occupied entries.
      while(items[pos]==null)
      {
        pos++;
        if (pos >= items.Length)
        {
          return false;
        }
      }
      return(true);
    }
  }
}
