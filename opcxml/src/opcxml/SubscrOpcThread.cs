/*
 * Supervises the OPC server connection on a background thread and rebuilds the subscription groups
 * after the connection fails. The constructor captures the caller's Windows identity and starts
 * OpcThread. OpcThread waits briefly for StaticData.SubscriptonHandler, then every two seconds
 * asks each group's server for its status. A good status refreshes the handler's OpcServerState. A
 * failed one marks the state commFault, flags all item qualities bad, tears down the group and
 * server, reconnects and calls RestoreGroups to re-create the groups and items. The loop ends once
 * the shared handler becomes null.
 */
using System;
using System.Collections;
using System.Threading;


namespace opcxml
{
	/// <summary>
	/// A class that runs as a dedicated thread, supervises the OPC server connection
	/// and restores the subscription groups after a connection loss
	/// </summary>
	internal class SubscrOpcThread
	{
		/// <summary>
		/// Gateway whose Parent supplies the WaitAfterAddItems delay used by RestoreGroups.
		/// </summary>
		private daGateway OwnerGWay = null;
		/// <summary>
		/// Identity of the constructing thread, impersonated by the supervisor thread and again by
		/// the caller after the thread is started.
		/// </summary>
		private System.Security.Principal.WindowsIdentity UserIdentity = null;

		internal SubscrOpcThread( daGateway ownerGWay)
		{
			OwnerGWay = ownerGWay;
			ThreadStart piTS = new ThreadStart(OpcThread);
			Thread pThread = new Thread(piTS);
			pThread.Name = "OPC Server Supervisor";
            UserIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();
            // The calling thread drops impersonation while the new thread is started and resumes
            // the captured identity right after, so Start runs under the process identity.
            RevertToSelf();
			pThread.Start();
			UserIdentity.Impersonate();
		}

		[System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint="RevertToSelf", CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]
		public static extern bool RevertToSelf();


		internal void OpcThread()
		{
			// Waits for the handler through at most ten 50 ms sleeps (about 500 ms): the counter
			// goes 9 down to 0 with a sleep each time, and the thread exits when it reaches -1.
			int startcntr = 10;
			while ( StaticData.SubscriptonHandler == null )
			{
				startcntr -= 1;
				if ( startcntr < 0 )
					return;
				Thread.Sleep(50);
			}

			UserIdentity.Impersonate();
			Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;
			while (true)
			{
				if ( StaticData.SubscriptonHandler == null )
					return;
				try
				{
					// Length is read on every iteration and the whole loop runs again on every
					// pass, so groups added or removed between checks are picked up.
					for (int i=0; i < StaticData.SubscriptonHandler.UpdOpcGroups.Length; i++)
					{
						SubsOpcGroup pGrp = StaticData.SubscriptonHandler.UpdOpcGroups.Item(i);
						if ( pGrp != null )
						{
							OPCDA.SERVERSTATUS pSrvState = null;
							int hr = 0;

							try
							{
								// An exception from an unreachable server is turned into E_FAIL so
								// it takes the reconnect path below instead of escaping.
								hr = pGrp.gWay.Srv.GetStatus(out pSrvState);
							}
							catch 
							{
								// E_FAIL
								hr = OpcErrorCode.E_FAIL;
							}
							if ( OPC.HRESULTS.Succeeded(hr) )
							{
								pGrp.gWay.ConnectwithAutoRelease();
								StaticData.SubscriptonHandler.OpcServerState = OXConvert.CvtServerState(pSrvState.eServerState);
							}
							else
							{
								StaticData.SubscriptonHandler.OpcServerState = xmldanet.xmlda.serverState.commFault;
								StaticData.SubscriptonHandler.SetAllQualitiesBad( xmldanet.xmlda.qualityBits.badNotConnected );
								
								// Each teardown call is wrapped on its own so one failing call
								// does not skip the next.
								try{ pGrp.OpcGrp.Remove(true); }	catch{}
								try{ pGrp.gWay.Srv.Disconnect(); }	catch{}

								pGrp.gWay.Srv = null;
	
								Thread.Sleep(1000);
								try
								{
									pGrp.gWay.ConnectwithAutoRelease();
									// RestoreGroups re-creates every group in the collection on
									// its gateway's server, not only pGrp.
									RestoreGroups();

									// Re-estabilish Server State
									hr = pGrp.gWay.Srv.GetStatus(out pSrvState);
									if ( OPC.HRESULTS.Failed(hr) )
										StaticData.SubscriptonHandler.OpcServerState = xmldanet.xmlda.serverState.commFault;
									else
										StaticData.SubscriptonHandler.OpcServerState = OXConvert.CvtServerState( pSrvState.eServerState );
								}
								catch ( System.Exception )
								{
									try{ pGrp.OpcGrp.Remove(true); }	catch {}
									try{ pGrp.gWay.Srv.Disconnect(); }	catch {}
									pGrp.gWay.Srv = null;
									// Reconnecting failed: the group is torn down again and the
									// for loop is left, so the next attempt comes after the 2
									// second wait.
									break;
								}
							}
						}
					}
				}
				catch
				{
				}

				if ( StaticData.SubscriptonHandler == null )
					return;
				// wait 2 seconds for next check
				Thread.Sleep( 2000 );
			}
		}

		/// <summary>
		/// Re-creates each group with its sampling rate and deadband, wires DataChanged to the
		/// handler, advises the callback and adds all its items; the group's index in its
		/// collection is passed to AddGroup and each item's index becomes its client handle. Any
		/// exception propagates to the reconnect catch in OpcThread.
		/// </summary>
		private void RestoreGroups()
		{
			SubsOpcGroupCollection oGrps = StaticData.SubscriptonHandler.UpdOpcGroups;
			IEnumerator pGrpEnum = oGrps.GetEnumerator();
			while ( pGrpEnum.MoveNext() )
			{
				SubsOpcGroup pGrp = (SubsOpcGroup)pGrpEnum.Current;
				float fcTemp = (float)pGrp.Deadband;
				pGrp.OpcGrp = pGrp.gWay.Srv.AddGroup("", false, pGrp.SamplingRate, ref fcTemp, 0, oGrps.Index(pGrp));
				pGrp.OpcGrp.DataChanged += new OPCDA.NET.DataChangeEventHandler( StaticData.SubscriptonHandler.DataChangeHandler );				
				pGrp.DataChangeEnabled = true;
				pGrp.OpcGrp.AdviseIOPCDataCallback();

				UpdItemCollection oItems = pGrp.Items;
				IEnumerator pItemEnum = oItems.GetEnumerator();
				UpdItem pItem;
				OPCDA.NET.OPCItemDef [] pItemDefs = new OPCDA.NET.OPCItemDef[oItems.Count];
				int ii = 0;
				while ( pItemEnum.MoveNext() )
				{
					pItem = (UpdItem)pItemEnum.Current;
					pItemDefs[ii] = new OPCDA.NET.OPCItemDef();
					pItemDefs[ii].AccessPath = pItem.Value.ItemPath;
					pItemDefs[ii].Active = true;
					pItemDefs[ii].HandleClient = oItems.Index(pItem);
					pItemDefs[ii].ItemID = pItem.Value.ItemName;
					pItemDefs[ii].RequestedDataType = OXConvert.CvtDataType(pItem.ReqType);
					ii ++;
				}
				OPCDA.NET.OPCItemResult [] pItemRes;
				int hr = pGrp.OpcGrp.AddItems( pItemDefs, out pItemRes);
				if ( OwnerGWay.Parent.WaitAfterAddItems != 0 )
					Thread.Sleep( OwnerGWay.Parent.WaitAfterAddItems ); 
				if ( OPC.HRESULTS.Succeeded(hr) )
				{
					// Results are assigned in the same enumeration order used to build pItemDefs,
					// so pItemRes[ii] belongs to the ii-th item.
					pItemEnum.Reset();
					ii = 0;
					while ( pItemEnum.MoveNext() )
					{
						pItem = (UpdItem)pItemEnum.Current;
						pItem.OpcItem = pItemRes[ii];
						ii ++;
					}
				}
				// The group is activated only after its items have been added.
				pGrp.OpcGrp.Active = true;
			}
		}

	}
}
