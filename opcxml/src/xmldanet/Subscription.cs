/*
 * Keeps the last known value, quality, timestamp and result code of one bound item and refreshes
 * them through synchronous server calls. Write and Read each send a one-item request for
 * UserSubscription.ItemID through the owner's xdaSrv. They copy the first reply item into the
 * shared fields while holding the mutex, then return the first reported error, or E_FAIL for any
 * exception. Remove takes this object out of the owner's subscription list.
 */
using System;
using System.Xml;
using System.Threading;
using opcxml;
using xmldanet.xmlda;

namespace xmldanet
{
   internal class Subscription
   {
      /// <summary>
      /// Must be set before Write or Read is called, because its ItemID is read while the request
      /// is built, before the error handling starts.
      /// </summary>
      internal DataBindSubscription UserSubscription;

      /// <summary>
      /// Synchronisation 
      /// </summary>
      Mutex mtx;

      /// <summary>
      /// parent
      /// </summary>
      XmlDaDataBind parent;

      /// <summary>
      /// Value of the Item
      /// </summary>
      internal object Value;

      /// <summary>
      /// Quality of Value (Good, Quality).
      /// </summary>
      internal xmlda.OPCQuality Quality;

      /// <summary>
      /// Value-Timestamp (24.01.2008 12:57:24)
      /// </summary>
      internal System.DateTime Timestamp;

      /// <summary>
      /// Error while reading/writing
      /// </summary>
      internal XmlQualifiedName Error;

      /// <summary>
      /// locks the value properties
      /// </summary>
      internal void Lock()
      {
         // A Mutex belongs to the thread that acquired it, so Unlock must run on that same thread;
         // a thread may enter Lock again, and each entry needs its own Unlock.
         mtx.WaitOne();
      }

      /// <summary>
      /// unlocks the value properties - sync with Lock() !!!
      /// </summary>
      internal void Unlock()
      {
         mtx.ReleaseMutex();
      }

      internal Subscription(XmlDaDataBind owner)
      {
         parent = owner;
         mtx = new Mutex();
      }

      internal OPCError Write(object val)
      {
         OPCError err = null;
         RequestOptions reqOpt = new RequestOptions();
         WriteRequestItemList reqItemList = new WriteRequestItemList();
         reqItemList.Items = new ItemValue[1];
         reqItemList.Items[0] = new ItemValue();
         reqItemList.Items[0].ItemName = UserSubscription.ItemID;
         reqItemList.Items[0].Value = val;
         ReplyItemList retItemList = null;
         OPCError[] retErrorList;
         try
         {
            // The call is synchronous, so both output lists are filled on return; only their first
            // entries matter because one item was sent.
            parent.xdaSrv.Write(reqOpt, reqItemList, true, out retItemList, out retErrorList);

            //The "sync" VALUES ARRIVE
            Lock();
            try
            {
            // If no reply list came back, this access throws and the catch reports E_FAIL.
            Value = retItemList.Items[0].Value;
            Quality = retItemList.Items[0].Quality;
            if (retItemList.Items[0].TimestampSpecified)
            {
               Timestamp = retItemList.Items[0].Timestamp;
            }
            else
            {
               // If the reply carries no timestamp, the local time at which the reply is processed
               // is stored instead.
               Timestamp = System.DateTime.Now;
            }
            Error = retItemList.Items[0].ResultID;
            }
            finally
            {
               Unlock();
            }

            if (retErrorList != null)
            {
               err = retErrorList[0];
            }
         }
         catch (Exception ex)
         {
            // Any failure, whether in the server call or while reading the reply, becomes E_FAIL,
            // with the exception message as its text.
            err = OpcErrorCode.GetOPCError(OpcErrorCode.E_FAIL, null);
            err.Text = ex.Message;
         }
         return err;
      }

      internal OPCError Read(int maxAge, out ItemValue val)
      {
         OPCError err = null;
         val = null;
         //READ
         RequestOptions reqOpt = new RequestOptions();
         ReadRequestItemList reqItemList = new ReadRequestItemList();
         // MaxAgeSpecified must be true for MaxAge to be serialized, otherwise the age limit is
         // not sent.
         reqItemList.MaxAge = maxAge;
         reqItemList.MaxAgeSpecified = true;
         reqItemList.Items = new ReadRequestItem[1];
         reqItemList.Items[0] = new ReadRequestItem();
         reqItemList.Items[0].ItemName = UserSubscription.ItemID;
         ReplyItemList retItemList = null;
         OPCError[] retErrorList;
         try
         {
            parent.xdaSrv.Read(reqOpt, reqItemList, out retItemList, out retErrorList);
            // The caller gets the whole reply item; if the server call itself throws, val stays
            // null.
            val = retItemList.Items[0];

            //The "sync" VALUES ARRIVE
            Lock();
            Value = val.Value;
            Quality = val.Quality;
            if (val.TimestampSpecified)
            {
               Timestamp = val.Timestamp;
            }
            else
            {
               Timestamp = System.DateTime.Now;
            }
            Error = val.ResultID;
            Unlock();

            if (retErrorList != null)
            {
               err = retErrorList[0];
            }
         }
         catch (Exception ex)
         {
            err = OpcErrorCode.GetOPCError(OpcErrorCode.E_FAIL, null);
            err.Text = ex.Message;
         }
         return err;
      }

      /// <summary>
      /// Always returns 0.
      /// </summary>
      internal int Remove()
      {
         parent.subscriptions.Remove(this);
         return 0;
      }
   }
}
