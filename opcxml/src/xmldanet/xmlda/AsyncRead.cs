using System;
using System.Xml;

namespace xmldanet.xmlda
{
	/// <summary>
	/// The gateway's Read, as the delegate an asynchronous call runs.
	/// </summary>
	internal delegate ReplyBase aRead(RequestOptions Options, ReadRequestItemList ItemList, out ReplyItemList RItemList, out OPCError[] Errors);

	/// <summary>
	/// Runs the gateway's Read asynchronously. The returned result carries the aRead
	/// delegate as its AsyncState, whose EndInvoke gives the reply.
	/// </summary>
	internal class AsyncRead
	{
		private opcxml.daGateway gateway;

		internal AsyncRead(opcxml.daGateway gateway)
		{
			this.gateway = gateway;
		}

		internal IAsyncResult beginRead(RequestOptions Options, ReadRequestItemList ItemList, AsyncCallback callback, object asyncState)
		{
			aRead call = new aRead(gateway.Read);
			ReplyItemList RItemList;
			OPCError[] Errors;
			return call.BeginInvoke(Options, ItemList, out RItemList, out Errors, callback, call);
		}
	}
}
