/*
 * Expires subscriptions whose pings stopped. A background thread waits briefly for
 * StaticData.SubscriptonHandler. Then, once per second and under the client list lock, it
 * decrements every list's PingCtr and removes each list whose counter reached zero. When a removal
 * leaves no lists, it sets the shared handler to null and exits, which also ends the supervisor
 * thread's loop.
 */
using System.Collections;
using System.Threading;


namespace opcxml
{
	/// <summary>
	/// A class that runs as a dedicated thread and handles timeout (missing pings) for subscriptions.
	/// </summary>
	internal class SubscrPingThread
	{
		internal SubscrPingThread()
		{
			ThreadStart piTS = new ThreadStart(PingThread);
			Thread pThread = new Thread(piTS);
			pThread.Name = "Ping Handler";
			pThread.Start();
		}	

		internal void PingThread()
		{
			int startcntr = 10;
			while ( StaticData.SubscriptonHandler == null )
			{
				startcntr -= 1;
				if ( startcntr < 0 )
					return;
				Thread.Sleep(50);
			}

			Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;
			while (true)
			{
				if ( StaticData.SubscriptonHandler == null )
					return;
				Thread.Sleep( 1000 );
				if ( StaticData.SubscriptonHandler == null )
					return;
				ClientItemListCollection oLists = StaticData.SubscriptonHandler.ClientItemLists;
				IEnumerator pEnum;
				SubsItemListArr pList;
				try
				{	
					oLists.Lock();
					pEnum = oLists.GetEnumerator();
					while ( pEnum.MoveNext() )
					{
						pList = (SubsItemListArr)pEnum.Current;
						// Example: a list at 3 is removed on the third pass unless its counter is
						// raised in between.
						pList.PingCtr--;
					}
					pEnum.Reset();
					while ( pEnum.MoveNext() )
					{
						pList = (SubsItemListArr)pEnum.Current;
						if ( pList != null )
						{
							if ( pList.PingCtr == 0 )
							{
								StaticData.SubscriptonHandler.RemoveSubscription( pList );
								// Removal changes the collection, so enumeration restarts from the
								// first list.
								pEnum = oLists.GetEnumerator();
							}
							// This check runs only while visiting a list, so a collection that is
							// already empty when the pass starts does not clear the handler.
							if ( oLists.Count == 0 )
							{
								StaticData.SubscriptonHandler = null;
								return;
							}
						}
					}
				}
				finally
				{
					// Releases the lock also on the return path above.
					oLists.UnLock();
				}
			}
		}
	}
}
