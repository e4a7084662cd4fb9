/*
 * Filters the items of an XML-DA read, write or subscribe request into compact arrays for the OPC
 * DA calls, then maps each compact result back to its place in the reply. A list method walks the
 * request items. It fills in a missing ItemPath (and MaxAge for reads) from the list. For each
 * accepted item a HasItemAccess helper appends a copy at position ItemCount and records the
 * request position in XmlItemIndex. After the items are added to a group, a Handle...AddItemReply
 * method stores the server handles and add errors by compact index. HandleReadReply,
 * HandleSubscrReadReply or HandleWriteReply then merges these with ReadResult or the write results
 * into reply.Items[XmlItemIndex[i]]. ItemCount, XmlItemIndex, srvHnd and errAddGrp are shared
 * between these calls, so the list method must run first, then the add-reply handler, then the
 * read or write reply handler.
 */
using System;
using System.Xml;
using OpcXmlDa;
using System.Security.Principal;
using xmldanet.xmlda;
using OPCDA.NET;
using OPC;
using ItemValue = xmldanet.xmlda.ItemValue;

namespace opcxml
{
  internal class OpcRequestList
  {
    // use of list for access domain evaluation
    private enum eListUse : int
    {
      READ = 1,
      WRITE,
      SUBSCRIBE
    };

    // Item lists for DA Opc Calls
    internal ReadRequestItem[] OpcItemListR = null;
    /// <summary>
    /// Compact write items, in the same order as WriteValues and the other Write arrays below.
    /// </summary>
    internal ItemValue[] OpcItemListW = null;
    internal SubscribeRequestItem[] OpcItemListS = null;

    // Values used in DA Write
    internal object[] WriteValues;
    /// <summary>
    /// Each Spec flag tells whether the request carried a quality or a timestamp for that slot;
    /// where a flag is false, the matching entry keeps its default value.
    /// </summary>
    internal OPCDA.OPCQuality[] WriteQualities = null;
    internal bool[] WriteQualitiesSpec = null;
    internal DateTime[] WriteTimestamps = null;
    internal bool[] WriteTimestampsSpec = null;

    // result of an Opc Read
    internal OPCItemState[] ReadResult;

    // result of Item Add
    internal int[] srvHnd;
    /// <summary>
    /// Both arrays are indexed by compact position and filled by the add-reply handlers; a nonzero
    /// errAddGrp entry sets the matching srvHnd entry to -1.
    /// </summary>
    internal int[] errAddGrp;

    // local variables
    int ItemCount;                        // number of valid requests
    /// <summary>
    /// Maps each compact index to the item's position in the request and reply lists; e.g. if write
    /// item 0 is rejected for its path, items 1 and 2 get compact indexes 0 and 1 and XmlItemIndex
    /// becomes {1, 2}.
    /// </summary>
    int[] XmlItemIndex;

    // functions
    internal int OpcReadRequestList(ReadRequestItemList rql, RequestOptions Options,
      ref ReplyItemList repl, ref OPCError[] Errors)
    {
      // Returns the number of accepted items; repl.Items must have at least as many entries as
      // rql.Items, because rejected items are reported at the same position j.
      int ItemHitCount = 0;					// number of valid requests
      int NotSupportedCount = 0;
      int rlt = rql.Items.Length;
      OpcItemListR = new ReadRequestItem[rlt];
      XmlItemIndex = new int[rlt];			// build table between XmlItems and OpcDaItems
      int j = 0;
      char access, access1 = 'r';
      foreach (ReadRequestItem ri in rql.Items)
      {
        // An item inherits the list-level MaxAge only when it did not specify one itself.
        if (!ri.MaxAgeSpecified && rql.MaxAgeSpecified) { ri.MaxAgeSpecified = rql.MaxAgeSpecified; ri.MaxAge = rql.MaxAge; }
        if (ri.ItemPath == null) ri.ItemPath = rql.ItemPath;
        String itemp = ri.ItemPath;
        // Null path and name are normalised to empty strings, so the access check and the stored
        // copies never see null.
        if (itemp == null) itemp = "";
        if (ri.ItemName == null) ri.ItemName = "";
        // The helper appends the item at slot ItemCount when access is granted; "access = access1"
        // passes the read access character 'r'.
        if (HasItemAccessR(itemp, ri.ItemName, ri.ClientItemHandle, ri.ReqType, ri.MaxAgeSpecified,
          ri.MaxAge, access = access1, j)) ItemHitCount++;
        else
        {
          // A rejected item gets the fixed not-supported code in its own reply slot, and the same
          // code is added once to Errors below.
          repl.Items[j].ResultID = OpcErrorCode.GetErrorID(-1073479674);
          NotSupportedCount++;
        }
        j++;
      }
      // Sized to the compact count; the caller's OPC read is expected to fill it before
      // HandleReadReply runs.
      ReadResult = new OPCItemState[ItemCount];

      // if not all items / properties had a hit, add a corresponding fault answer
      if (NotSupportedCount > 0)
        OpcErrorCode.AddToErrorList(Errors, -1073479674, Options.LocaleID);
      // Accepted items are stored from slot ItemCount upward, so when ItemCount started at zero
      // the first ItemHitCount entries are exactly the accepted ones and the tail can be cut off.
      if (ItemHitCount != rlt)
      {
        // resize arrays
        ReadRequestItem[] resized = new ReadRequestItem[ItemHitCount];
        for (j = 0; j < ItemHitCount; j++)
          resized[j] = OpcItemListR[j];
        OpcItemListR = resized;
      }

      return ItemHitCount;
    }


    internal int OpcWriteRequestList(WriteRequestItemList rql, RequestOptions Options,
      ref ReplyItemList repl, ref OPCError[] Errors, String rLID)
    {
      // Unlike reads and subscriptions, a write item is rejected before the access check if it has
      // any ItemPath, including one inherited from the list, or an empty name. Each rejection adds
      // its own error through AddErrorID using rLID.
      int ItemHitCount = 0;					// number of valid requests
      int NotSupportedCount = 0;
      int rlt = rql.Items.Length;
      OpcItemListW = new ItemValue[rlt];
      WriteValues = new object[rlt];
      WriteQualities = new OPCDA.OPCQuality[rlt];
      WriteQualitiesSpec = new bool[rlt];
      WriteTimestamps = new DateTime[rlt];
      WriteTimestampsSpec = new bool[rlt];
      XmlItemIndex = new int[rlt];			// build table between XmlItems and OpcDaItems
      int j = 0;
      char access, access1 = 'w';
      foreach (ItemValue ri in rql.Items)
      {
        if (ri.ItemPath == null) ri.ItemPath = rql.ItemPath;
        string itemp = ri.ItemPath;
        if (itemp == null) itemp = "";
        if (ri.ItemName == null) ri.ItemName = "";
        if (itemp != "")
        {
          repl.Items[j].ResultID = OpcErrorCode.AddErrorID(-1073479670, ref Errors, rLID);
          NotSupportedCount++;
        }
        else if (ri.ItemName == "")
        {
          repl.Items[j].ResultID = OpcErrorCode.AddErrorID(-1073479672, ref Errors, rLID);
          NotSupportedCount++;
        }
        else
        {
          bool readOnly = false;
          // HasItemAccessW has already incremented ItemCount, so ItemCount - 1 is this item's
          // compact slot; value, quality and timestamp are stored there, parallel to OpcItemListW.
          if (HasItemAccessW(itemp, ri.ItemName, ri.ClientItemHandle, ri.ValueTypeQualifier, access = access1, j))
          {
            { ItemHitCount++; WriteValues[ItemCount - 1] = rql.Items[j].Value; if (rql.Items[j].Quality != null) { WriteQualities[ItemCount - 1] = SubsHlp.ConvertQuality(rql.Items[j].Quality); WriteQualitiesSpec[ItemCount - 1] = true; } WriteTimestamps[ItemCount - 1] = rql.Items[j].Timestamp; WriteTimestampsSpec[ItemCount - 1] = rql.Items[j].TimestampSpecified; }
          }
          else
          {
            // E_READONLY is reported only when readOnly is true; otherwise the item gets the
            // not-supported code.
            if (readOnly) repl.Items[j].ResultID = OpcErrorCode.AddErrorID("E_READONLY", ref Errors, rLID);
            else repl.Items[j].ResultID = OpcErrorCode.AddErrorID(-1073479674, ref Errors, rLID);
            NotSupportedCount++;
          }
        }
        j++;
      }

      // Only OpcItemListW is trimmed; the Write value, quality and timestamp arrays keep length
      // rlt, with accepted entries at the front.
      if (ItemHitCount != rlt)
      {
        // resize arrays
        ItemValue[] resized = new ItemValue[ItemHitCount];
        for (j = 0; j < ItemHitCount; j++)
          resized[j] = OpcItemListW[j];
        OpcItemListW = resized;
      }

      return ItemHitCount;
    }


    internal int OpcSubscribeRequestList(SubscribeRequestItemList rql, RequestOptions Options,
      ref SubscribeReplyItemList repl, ref OPCError[] Errors)
    {
      // Returns the number of accepted items, following the same filtering as the read list except
      // for MaxAge.
      int ItemHitCount = 0;					// number of valid requests
      int NotSupportedCount = 0;
      int rlt = rql.Items.Length;
      OpcItemListS = new SubscribeRequestItem[rlt];
      XmlItemIndex = new int[rlt];			// build table between XmlItems and OpcDaItems
      int j = 0;
      char access, access1 = 'r';
      foreach (SubscribeRequestItem ri in rql.Items)
      {
        if (ri.ItemPath == null) ri.ItemPath = rql.ItemPath;
        string itemp = ri.ItemPath;
        if (itemp == null) itemp = "";
        if (ri.ItemName == null) ri.ItemName = "";
        // Items whose reply already carries a ResultID are skipped: they are neither accepted nor
        // counted as not supported, but they still make ItemHitCount differ from rlt.
        if (repl.Items[j].ItemValue.ResultID == null)
        {
          if (HasItemAccessS(itemp, ri.ItemName, ri.ClientItemHandle, ri.ReqType, access = access1, j))
            ItemHitCount++;
          else
          {
            repl.Items[j].ItemValue.ResultID = OpcErrorCode.GetErrorID(-1073479674);
            NotSupportedCount++;
          }
        }
        j++;
      }
      // Also used for subscriptions; HandleSubscrReadReply reads it by compact index.
      ReadResult = new OPCItemState[ItemCount];

      // if not all items / properties had a hit, add a corresponding fault answer
      if (NotSupportedCount > 0)
        OpcErrorCode.AddToErrorList(Errors, -1073479674, Options.LocaleID);
      if (ItemHitCount != rlt)
      {
        // resize arrays
        SubscribeRequestItem[] resized = new SubscribeRequestItem[ItemHitCount];
        for (j = 0; j < ItemHitCount; j++)
          resized[j] = OpcItemListS[j];
        OpcItemListS = resized;
      }

      return ItemHitCount;
    }

    /// <summary>
    /// Returns true for every item; the path, name and access character are not examined, so each
    /// HasItemAccess helper accepts and appends every item passed to it.
    /// </summary>
    internal bool ItemAccessAllowed(string ItemPath, string ItemName, char access)
    {
      return true;
    }


    /// <summary>
    /// Requires OpcItemListR and XmlItemIndex to have room at index ItemCount; on success it copies
    /// the request fields and advances ItemCount by one.
    /// </summary>
    private bool HasItemAccessR(string ItemPath, string ItemName, string ClientHandle,
      XmlQualifiedName ReqType, bool maxAgeSpec, int maxAge, char access, int idxI)
    {
      bool res = ItemAccessAllowed(ItemPath, ItemName, access);
      if (res)
      {
        OpcItemListR[ItemCount] = new ReadRequestItem();
        OpcItemListR[ItemCount].ItemName = ItemName;
        if (ItemPath == null) OpcItemListR[ItemCount].ItemPath = "";
        else OpcItemListR[ItemCount].ItemPath = ItemPath;
        OpcItemListR[ItemCount].ClientItemHandle = ClientHandle;
        OpcItemListR[ItemCount].ReqType = ReqType;
        OpcItemListR[ItemCount].MaxAgeSpecified = maxAgeSpec;
        OpcItemListR[ItemCount].MaxAge = maxAge;
        // This pairing of compact slot and request position is what every Handle method later uses
        // to address the reply.
        XmlItemIndex[ItemCount] = idxI;                                  // table between XmlItems and OpcDaItems
        ItemCount++;
      }
      return res;
    }


    /// <summary>
    /// Write variant: the request's ReqType is stored as the item's ValueTypeQualifier.
    /// </summary>
    private bool HasItemAccessW(string ItemPath, string ItemName, string ClientHandle,
      XmlQualifiedName ReqType, char access, int idxI)
    {
      bool res = ItemAccessAllowed(ItemPath, ItemName, access);
      if (res)
      {
        OpcItemListW[ItemCount] = new ItemValue();
        OpcItemListW[ItemCount].ItemName = ItemName;
        if (ItemPath == null) OpcItemListW[ItemCount].ItemPath = "";
        else OpcItemListW[ItemCount].ItemPath = ItemPath;
        OpcItemListW[ItemCount].ClientItemHandle = ClientHandle;
        OpcItemListW[ItemCount].ValueTypeQualifier = ReqType;
        XmlItemIndex[ItemCount] = idxI;                                  // table between XmlItems and OpcDaItems
        ItemCount++;
      }
      return res;
    }


    /// <summary>
    /// Subscribe variant of the same append-and-record step.
    /// </summary>
    private bool HasItemAccessS(string ItemPath, string ItemName, string ClientHandle,
      XmlQualifiedName ReqType, char access, int idxI)
    {
      bool res = ItemAccessAllowed(ItemPath, ItemName, access);
      if (res)
      {
        OpcItemListS[ItemCount] = new SubscribeRequestItem();
        OpcItemListS[ItemCount].ItemName = ItemName;
        if (ItemPath == null) OpcItemListS[ItemCount].ItemPath = "";
        else OpcItemListS[ItemCount].ItemPath = ItemPath;
        OpcItemListS[ItemCount].ClientItemHandle = ClientHandle;
        OpcItemListS[ItemCount].ReqType = ReqType;
        XmlItemIndex[ItemCount] = idxI;										// table between XmlItems and OpcItems
        ItemCount++;
      }
      return res;
    }


    //Result handling functions

    internal void HandleReadAddItemReply(ItemRWGroup[] itemInf, RequestOptions Options,
      ref ReplyItemList reply, ref OPCError[] Errors)
    {
      // map result from group add items back to proper item due to access domain filtering
      srvHnd = new int[ItemCount];
      // itemInf must be in compact order with at least ItemCount entries, i.e. one per accepted
      // read item.
      errAddGrp = new int[ItemCount];
      for (int i = 0; i < ItemCount; i++)
      {
        int j = XmlItemIndex[i];
        // Name and path are echoed into the reply only when the options ask for them.
        if (Options.ReturnItemName) reply.Items[j].ItemName = OpcItemListR[i].ItemName;
        if (Options.ReturnItemPath) reply.Items[j].ItemPath = OpcItemListR[i].ItemPath;
        srvHnd[i] = itemInf[i].serverHandle;
        errAddGrp[i] = itemInf[i].rtc;
        // A nonzero add result marks the handle as -1 and reports the code; otherwise the server's
        // canonical type, converted with ToString, becomes the reply's qualified type name.
        if (errAddGrp[i] != 0)
        {
          srvHnd[i] = -1;
          reply.Items[j].ResultID = OpcErrorCode.GetErrorID(errAddGrp[i]);
          OpcErrorCode.AddToErrorList(Errors, errAddGrp[i], Options.LocaleID);
        }
        else reply.Items[j].ValueTypeQualifier = new XmlQualifiedName(itemInf[i].canonicalType.ToString());
      }
    }


    /// <summary>
    /// Mirrors HandleReadAddItemReply for the compact write items.
    /// </summary>
    internal void HandleWriteAddItemReply(ItemRWGroup[] idef, RequestOptions Options,
      ref ReplyItemList reply, ref OPCError[] Errors)
    {
      // map result from group add items back to proper item due to access domain filtering
      srvHnd = new int[ItemCount];
      errAddGrp = new int[ItemCount];
      for (int i = 0; i < ItemCount; i++)
      {
        int j = XmlItemIndex[i];
        if (Options.ReturnItemName) reply.Items[j].ItemName = OpcItemListW[i].ItemName;
        if (Options.ReturnItemPath) reply.Items[j].ItemPath = OpcItemListW[i].ItemPath;
        srvHnd[i] = idef[i].serverHandle;
        errAddGrp[i] = idef[i].rtc;
        if (errAddGrp[i] != 0)
        {
          srvHnd[i] = -1;
          reply.Items[j].ResultID = OpcErrorCode.GetErrorID(errAddGrp[i]);
          OpcErrorCode.AddToErrorList(Errors, errAddGrp[i], Options.LocaleID);
        }
        else reply.Items[j].ValueTypeQualifier = new XmlQualifiedName(idef[i].canonicalType.ToString());
      }
    }


    /// <summary>
    /// Unlike the read and write versions, the canonical type is written into the reply even for
    /// items whose add failed.
    /// </summary>
    internal void HandleSubscrItemReply(OPCItemResult[] rslt, RequestOptions Options,
      ref SubscribeReplyItemList reply, ref OPCError[] Errors)
    {
      // map result from group add items back to proper item due to access domain filtering
      srvHnd = new int[ItemCount];
      errAddGrp = new int[ItemCount];

      for (int i = 0; i < ItemCount; i++)
      {
        int j = XmlItemIndex[i];
        if (Options.ReturnItemName) reply.Items[j].ItemValue.ItemName = OpcItemListS[i].ItemName;
        if (Options.ReturnItemPath) reply.Items[j].ItemValue.ItemPath = OpcItemListS[i].ItemPath;

        // convert type to Xml QualifiedName
        reply.Items[j].ItemValue.ValueTypeQualifier = new XmlQualifiedName(rslt[i].CanonicalDataType.ToString());

        srvHnd[i] = rslt[i].HandleServer;
        errAddGrp[i] = rslt[i].Error;
        if (rslt[i].Error != 0)
        {
          srvHnd[i] = -1;
          reply.Items[j].ItemValue.ResultID = OpcErrorCode.GetErrorID(rslt[i].Error);
          OpcErrorCode.AddToErrorList(Errors, rslt[i].Error, Options.LocaleID);
        }
      }
    }


    /// <summary>
    /// Needs errAddGrp from HandleReadAddItemReply and ReadResult filled by the OPC read, both
    /// indexed by compact position.
    /// </summary>
    internal void HandleReadReply(RequestOptions Options, ref ReplyItemList reply,
      ref OPCError[] Errors)
    {
      for (int i = 0; i < ItemCount; i++)
      {
        int j = XmlItemIndex[i];
        int rtcRead = ReadResult[i].Error;
        // Replies that already hold a ResultID, such as those set by the add-reply handler, are
        // left untouched.
        if (reply.Items[j].ResultID == null)
        {
          // A failed add takes precedence over the read result for the same item.
          if (HRESULTS.Failed(errAddGrp[i])) rtcRead = errAddGrp[i];
          if (HRESULTS.Failed(rtcRead))
          {
            reply.Items[j].ResultID = OpcErrorCode.GetErrorID(rtcRead);
            OpcErrorCode.AddToErrorList(Errors, rtcRead, Options.LocaleID);
          }
          else
          {
            // A nonzero code that HRESULTS.Failed does not treat as failure is still reported, but
            // the value, quality and timestamp are returned as well.
            if (rtcRead != 0)
            {
              reply.Items[j].ResultID = OpcErrorCode.GetErrorID(rtcRead);
              OpcErrorCode.AddToErrorList(Errors, rtcRead, Options.LocaleID);
            }

            reply.Items[j].Value = ReadResult[i].DataValue;
            SubsHlp.HndQuality(ReadResult[i].Quality, ref reply.Items[j]);

            if (Options.ReturnItemTime)
            {
              // The OPC timestamp is a Windows file time; FromFileTime converts it to a local
              // DateTime.
              reply.Items[j].Timestamp = System.DateTime.FromFileTime(ReadResult[i].TimeStamp);
              reply.Items[j].TimestampSpecified = true;
            }
          }
        }
      }
    }


    /// <summary>
    /// Same merge as HandleReadReply for subscription replies, except that quality is not set here.
    /// </summary>
    internal void HandleSubscrReadReply(RequestOptions Options, ref SubscribeReplyItemList reply,
      ref OPCError[] Errors)
    {
      for (int i = 0; i < ItemCount; i++)
      {
        int j = XmlItemIndex[i];
        int rtcRead = ReadResult[i].Error;
        if (reply.Items[j].ItemValue.ResultID == null)
        {
          if (HRESULTS.Failed(errAddGrp[i])) rtcRead = errAddGrp[i];

          if (HRESULTS.Failed(rtcRead))
          {
            reply.Items[j].ItemValue.ResultID = OpcErrorCode.GetErrorID(rtcRead);
            OpcErrorCode.AddToErrorList(Errors, rtcRead, Options.LocaleID);
          }
          else
          {
            if (rtcRead != 0)
            {
              reply.Items[j].ItemValue.ResultID = OpcErrorCode.GetErrorID(rtcRead);
              OpcErrorCode.AddToErrorList(Errors, rtcRead, Options.LocaleID);
            }

            reply.Items[j].ItemValue.Value = ReadResult[i].DataValue;

            if (Options.ReturnItemTime)
            {
              reply.Items[j].ItemValue.Timestamp = System.DateTime.FromFileTime(ReadResult[i].TimeStamp);
              reply.Items[j].ItemValue.TimestampSpecified = true;
            }
          }
        }
      }
    }


    /// <summary>
    /// wResult holds one write result per compact index, in the same order as OpcItemListW.
    /// </summary>
    internal void HandleWriteReply(int[] wResult, RequestOptions Options, ref ReplyItemList reply,
      ref OPCError[] Errors)
    {
      for (int i = 0; i < ItemCount; i++)
      {
        int j = XmlItemIndex[i];
        int rtcWrite = wResult[i];

        if (reply.Items[j].ResultID == null)
        {
          if (HRESULTS.Failed(errAddGrp[i])) rtcWrite = errAddGrp[i];
          // For writes, any nonzero code, failing or not, is reported as the item's result.
          if (rtcWrite != 0)
          {
            reply.Items[j].ResultID = OpcErrorCode.GetErrorID(rtcWrite);
            OpcErrorCode.AddToErrorList(Errors, rtcWrite, Options.LocaleID);
          }
          else if (Options.ReturnItemTime)
          {
            reply.Items[j].TimestampSpecified = true;
            // A write carries no value time, so the reply is stamped with the current local time.
            reply.Items[j].Timestamp = DateTime.Now;
          }
        }
        // Any accepted item that ends with a ResultID, whether set here or earlier, gets its
        // echoed value cleared.
        if (reply.Items[j].ResultID != null) reply.Items[j].Value = null;
      }
    }
  }


}
