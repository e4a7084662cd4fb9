/*
 * Holds an owner's Subscription objects in a list guarded by one mutex and looks them up by list
 * position, by a string bound object, or by the combination of object, property and element index.
 * Add and Remove set isChanged, which nothing here clears, so other code can tell that the set has
 * changed. Each lookup returns the first match or null.
 */
using System;
using System.Collections;
using System.Threading;

namespace xmldanet
{
   internal class Subscriptions : CollectionBase
   {
      Mutex mtx;

      internal Subscriptions()
      {
      mtx = new Mutex();
      }

      internal void Lock()
      {
         mtx.WaitOne();
      }

      internal void Unlock()
      {
         mtx.ReleaseMutex();
      }

      internal bool isChanged;

      internal void Add(Subscription sItem)
      {
         Lock();
         isChanged = true;
         this.List.Add(sItem);
         Unlock();
      }

      internal void Remove(Subscription sItem)
      {
         Lock();
         isChanged = true;
         this.List.Remove(sItem);
         Unlock();
      }

      internal Subscription Item(int Index)
      {
         Lock();
         Subscription sItem = (Subscription)List[Index];
         Unlock();
         return sItem;
      }

      /// <summary>
      /// Reads without taking the lock, and an index outside 0..Count-1 throws instead of returning
      /// null.
      /// </summary>
      internal Subscription FindHandle(int hnd)
      {
         //here we assume that the handle equals the position in the List
         return (Subscription)List[hnd];
      }

      internal Subscription FindID(string ID)
      {
         Lock();
         for (int i = 0; i < Count; i++)
         {
            Subscription sItem = (Subscription)List[i];
            // Only subscriptions bound to a string are compared with ID, using ordinal,
            // case-sensitive equality; bound objects of any other type are skipped.
            if ((sItem.UserSubscription.Object != null) && 
               (sItem.UserSubscription.Object.GetType() == typeof(string)) &&
               ((string)sItem.UserSubscription.Object).Equals(ID))
            {
               Unlock();
               return sItem;
            }
         }
         Unlock();
         return null;
      }

      internal Subscription FindObject(object obj, string pid, int idx)
      {
         Lock();
         for (int i = 0; i < Count; i++)
         {
            Subscription sItem = (Subscription)List[i];
            DataBindSubscription us = sItem.UserSubscription;
            // Object is compared by reference, because == on object operands does not call an
            // overridden Equals, while PropertyName uses string value equality.
            if (
               (us.Object == obj) && 
               (us.PropertyName == pid) &&
               (us.ElementIndex == idx)
               )
            {
               Unlock();
               return sItem;
            }
         }
         Unlock();
         return null;
      }

      internal bool hasOnlyASPsubscriptions()
      {
         // An empty list returns false, so true means at least one subscription exists and every
         // one is bound to a string.
         if (this.Count == 0) return false;
         Lock();
         for (int i = 0; i < Count; i++)
         {
            Subscription sItem = (Subscription)List[i];
            DataBindSubscription us = sItem.UserSubscription;
            if (
               (us.Object.GetType() != typeof(string))
               )
            {
               Unlock();
               return false;
            }
         }
         Unlock();
         return true;
      }
   }
}
