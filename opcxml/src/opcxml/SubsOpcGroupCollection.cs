using System;
using System.Threading;

namespace opcxml
{
  // What I need in the Subscription is
  // the OPC group and the client update items.
    internal class SubsOpcGroup
  {
    // Tell the subscription thread, whether the interface callback
    // notification ist enabled or disabled.
    // Initial, this flag is disabled. It is enabled, when a
    // DataChangeCallback is established by SubscriptionBufferEnable 
    // service, which means a client is polling the interface service 
    // SubscriptionPolledRefresh.
    internal Boolean DataChangeEnabled;

    /// <summary>
    /// The gateway that owns this group.
    /// </summary>
    internal daGateway        gWay;

    internal OPCDA.NET.OpcGroup  OpcGrp;

    internal int SamplingRate;

    internal double Deadband;

    /// <summary>
    /// Client update items served by this group.
    /// </summary>
    internal UpdItemCollection Items;
  }


  // Lista de sentinelas de OPC
    internal class SubsOpcGroupCollection
  {
    /// <summary>
    /// Same slot scheme as UpdItemCollection: removed entries leave null gaps and their indexes are
    /// reused by Add.
    /// </summary>
    protected int cnt=0;

    protected int SizeInc=10;
    protected SubsOpcGroup[] data = new SubsOpcGroup[10];

    /// <summary>
    /// Lock and Unlock take a mutex, so every Lock must be matched by Unlock on the same thread.
    /// </summary>
    internal void Lock()
    {
      mtx.WaitOne();
    }

    internal void Unlock()
    {
      mtx.ReleaseMutex();
    }

    internal int Count
    {
      get {return cnt;}
    }

    internal int Length
    {
      get {return data.Length;}
    }

    /// <summary>
    /// Each return path releases the mutex first, so the lock is never held after the call.
    /// </summary>
    internal int Add (SubsOpcGroup item)
    {
      Lock();
      int nCurSize = data.Length;
      for (int i=0; i< nCurSize; i++)
      {
        if (data[i] == null)
        {
          data[i]=item;
          cnt++;
          Unlock();
          return(i);
        }
      }

      // Array is full
      // Enlarge the item array
      SubsOpcGroup[] tmp = new SubsOpcGroup[nCurSize+SizeInc];

      data.CopyTo(tmp,0);
      tmp[nCurSize]=item;
      cnt++;
      data=tmp;
      Unlock();
      return(nCurSize);
    }

    internal void Remove (SubsOpcGroup item)
    {
      Lock();
      for (int i=0; i< data.Length; i++)
      {
        if (data[i] == item)
        {
          data[i] = null;
          cnt--;
          Unlock();
          return;
        }
      }
      Unlock();
    }

    /// <summary>
    /// Unlike Remove, this does not take the mutex; the caller has to hold it when other threads
    /// may change the collection.
    /// </summary>
    internal void RemoveAt (int index)
    {
      if (data[index] != null)
      {
        data[index] = null;
        cnt--;
      }
    }

    internal SubsOpcGroup Item (int Index)
    {
      return data[Index];
    }

    internal int Index(SubsOpcGroup item)
    {
      for (int i=0; i< data.Length; i++)
      {
        if (data[i] == item)
        {
          return i;
        }
      }
      return -1;
    }

    /// <summary>
    /// The enumerator walks the array as it was at this call; groups added after a grow are not
    /// seen.
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator ()
    {
      return new SubsOpcGroupEnumerator (data);
    }

    // KEeps multi user calls apart.
    Mutex mtx = new Mutex();
  }

  public class SubsOpcGroupEnumerator : System.Collections.IEnumerator
  {
    private SubsOpcGroup[] items;
    private int pos = -1;

    internal SubsOpcGroupEnumerator (SubsOpcGroup[] data)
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
      // Null slots are skipped, so Current only ever returns a stored group.
      pos++;
      if (pos >= items.Length)
      {
        return false;
      }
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
