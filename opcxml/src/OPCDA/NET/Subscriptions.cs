/*
 * Holds the subscription list that several clients may touch at once, guarding each add, remove,
 * indexed read and search with one Mutex so only one thread reads or changes the list at a time.
 * Lookups scan the list in order and return the first Subscription matching a client handle, a
 * string ID, or an object/property/index triple, or null when none matches. Each method takes the
 * lock on entry and releases it on every return path shown, so callers never hold it between
 * calls.
 */
using System;
using System.Threading;
using System.Collections;

namespace OPCDA.NET
{
    // A collection of mutexed Subscriptions items
    // we may receive calls from several Clients simultaneously
    internal class Subscriptions: System.Collections.CollectionBase
    {
        /// <summary>
        /// A Mutex is owned by the thread that waited on it, so ReleaseMutex must run on that same
        /// thread.
        /// </summary>
        private Mutex mtx;

        internal Subscriptions()
        {
            mtx = new Mutex();
        }

        private void Lock()
        {
            mtx.WaitOne();
        }

        private void Unlock()
        {
            mtx.ReleaseMutex();
        }

        internal void Add(Subscription sItem)
        {
            Lock();
            List.Add(sItem as Object);
            Unlock();
        }

        internal void Remove(Subscription sItem)
        {
            Lock();
            List.Remove(sItem as Object);
            Unlock();
        }

        internal Subscription Item(int Index)
        {
            Subscription rv;
            Lock();
            try
            {
                // An out-of-range Index throws, and the finally still releases the mutex before
                // the exception leaves.
                rv = List[Index] as Subscription;
            }
            finally
            {
                Unlock();
            }
            return rv;
        }


        internal Subscription FindHandle(int hnd)
        {
            Lock();
            for(int i=0; i<Count; i++)
            {
                Subscription item = List[i] as Subscription;
                // The first match wins, so if two subscriptions share a handle the one added
                // earlier is returned.
                if(item.clientHandle == hnd)
                {
                    Unlock();
                    return item;
                }
            }
            Unlock();
            return null;

        }


        internal Subscription FindID(string ID)
        {
            Lock();
            for(int i=0; i<Count; i++)
            {
                Subscription item = List[i] as Subscription;
                // Only subscriptions whose control is exactly a string can match, and the string
                // comparison is ordinal and case-sensitive.
                if(item.control.GetType() == typeof(string) && ((string)item.control).Equals(ID))
                {
                    Unlock();
                    return item;
                }
            }
            Unlock();
            return null;
        }

        internal Subscription FindObject(object obj, string pid, int idx)
        {
            Lock();
            for(int i=0; i<Count; i++)
            {
                Subscription item = List[i] as Subscription;
                // All three fields must match, so one control bound to two properties or indexes
                // yields separate subscriptions.
                if(item.control == obj && item.controlProperty == pid && item.controlIndex == idx)
                {
                    Unlock();
                    return item;
                }
            }
            Unlock();
            return null;
        }

        //when this function returns true, the component must be taken out of service. it is no longer refreshing its subscriptions!
        internal bool hasOnlyASPsubscriptions()
        {
            // An empty list returns false without taking the lock, so a component with no
            // subscriptions is not treated as ASP-only.
            if(Count == 0) return false;
            Lock();
            for(int i=0; i<Count; i++)
            {
                Subscription item = List[i] as Subscription;
                // Any non-string control ends the scan with false, so true needs every entry to be
                // string-controlled: two string IDs and one object give false.
                if(item.control.GetType() != typeof(string))
                {
                    Unlock();
                    return false;
                }
            }

            //at this point it means that all subscriptions come from aspx ... time to take the component out of service!
            Unlock();
            return true;
        }
    }
}
