/*
 * Holds per-item subscription state and a mutex-guarded collection of subscription item lists that
 * are looked up by handle. UpdItem keeps the latest ItemValue for an item, updated by ChangeValue
 * under a Monitor lock on the item, with an optional ring buffer for the previous value.
 * SubsItemListArr ties one SubsItemList of UpdItems to client and subscription handles and a ping
 * countdown. ClientItemListCollection runs each add, remove, lookup and handle search under one
 * Mutex, and FindHandle reloads the ping counter of the entry it returns.
 */
using System;
using System.Collections;
using System.Threading;
using System.Xml;

using OpcXmlDa;
using xmldanet.xmlda;
using OPCDA.NET;
using System.Security.Principal;
using ItemValue = xmldanet.xmlda.ItemValue;

namespace opcxml
{
  //UpdItem Records

  internal class UpdItem
  {
    internal System.Xml.XmlQualifiedName ReqType;
    internal double Deadband = 0;               // default no change
    internal bool DeadbandSpecified = false;
    internal int EffSamplingrate = 0;
    internal bool EnableBuffering = false;
    internal SubsOpcGroup OwnerGroup;						// Entries in General List View
    internal int OwnerGroupIndex;					// Entry/Index in Item List View -> List of items requested to a group, needed for group cancel
    internal OPCDA.NET.OPCItemResult OpcItem = null;
    /// <summary>
    /// Set by ChangeValue; true means Value already holds at least one update.
    /// </summary>
    internal bool changed = false;
    internal ItemValue Value;
    internal RingBuffer BufferValues;

    /// <summary>
    /// Value must be non-null. When buffering is on and an earlier update exists, the current Value
    /// is handed to BufferValues.writeOver before its fields are overwritten.
    /// </summary>
    internal void ChangeValue(OPCItemState iVal)
    {
      bool lockWasTaken = false;
      UpdItem mon = this;
      try
      {
        // The lockWasTaken overload ensures Monitor.Exit runs only if Enter actually acquired the
        // lock.
        System.Threading.Monitor.Enter(mon, ref lockWasTaken);
        if (EnableBuffering && changed) BufferValues.writeOver(Value);
        Value.Value = iVal.DataValue;
        Value.Timestamp = DateTime.FromFileTime(iVal.TimeStamp);
        Value.TimestampSpecified = true;
        SubsHlp.HndQuality(iVal.Quality, ref Value);
        // A zero error clears any earlier ResultID, so a recovered item stops reporting its old
        // error.
        if (iVal.Error == 0)
          Value.ResultID = null;
        else
          Value.ResultID = OpcErrorCode.GetErrorID(iVal.Error);
        changed = true;
      }
      finally
      {
        if (lockWasTaken) System.Threading.Monitor.Exit(mon);
      }
    }

    /// <summary>
    /// Copies every field by plain assignment into an existing instance; no new objects are
    /// created.
    /// </summary>
    internal void Clone(UpdItem to)
    {
      to.ReqType = ReqType;
      to.Deadband = Deadband;
      to.DeadbandSpecified = DeadbandSpecified;
      to.EffSamplingrate = EffSamplingrate;
      to.EnableBuffering = EnableBuffering;
      to.OwnerGroup = OwnerGroup;
      to.OwnerGroupIndex = OwnerGroupIndex;
      to.OpcItem = OpcItem;
      to.changed = changed;
      to.Value = Value;
      to.BufferValues = BufferValues;
    }
  }

  // UpdItem Array to keep all items together with servers deadband per request
  // this is needed due to handling of items over resetlist ***
  internal class SubsItemList
  {
    internal UpdItem[] ItemDef;
  }


  // SubsItemList with handle and list of items (life cycle)
  internal class SubsItemListArr
  {
    internal string ClientRequestHandle;
    internal string SubscriptionHandle;
    internal int ClientPingRate;
    internal int PingCtr = 0;
    internal SubsItemList ItemLists;
  }

  internal class ClientItemListCollection : System.Collections.CollectionBase
  {
    /// <summary>
    /// Lock and UnLock must be paired; the Mutex is reentrant for its owning thread but needs one
    /// release per wait.
    /// </summary>
    internal void Lock() { mtx.WaitOne(); }
    internal void UnLock() { mtx.ReleaseMutex(); }

    internal void Add(SubsItemListArr aSubsILArr)
    {
      try
      {
        Lock();
        List.Add(aSubsILArr);
      }
      finally { UnLock(); }
    }

    internal void Remove(SubsItemListArr aSubsILArr)
    {
      try
      {
        Lock();
        List.Remove(aSubsILArr);
      }
      finally { UnLock(); }
    }

    internal SubsItemListArr Item(int Index)
    {
      try
      {
        Lock();
        return (SubsItemListArr)this.List[Index];
      }
      finally { UnLock(); }
    }

    internal int Index(SubsItemListArr item)
    {
      try
      {
        Lock();
        return List.IndexOf(item);
      }
      finally { UnLock(); }
    }

    /// <summary>
    /// A linear scan under the lock. It stops at the first null entry, and each entry checked
    /// before a match must have a non-null SubscriptionHandle for Equals to be called on it.
    /// </summary>
    internal SubsItemListArr FindHandle(string sHnd)
    {
      try
      {
        Lock();
        IEnumerator et = GetEnumerator();
        SubsItemListArr aILArr = null;
        while (et.MoveNext())
        {
          aILArr = (SubsItemListArr)et.Current;
          if (aILArr == null) break;
          if (aILArr.SubscriptionHandle.Equals(sHnd))
          {
            // reload ping counter
            aILArr.PingCtr = aILArr.ClientPingRate / 1000;
            if (aILArr.PingCtr < 2) aILArr.PingCtr = 2;
            return aILArr;
          }
        }
      }
      finally { UnLock(); }
      return null;
    }

    /// <summary>
    /// One Mutex per collection instance guards every access to the inner list.
    /// </summary>
    private System.Threading.Mutex mtx = new System.Threading.Mutex();
  }
}
