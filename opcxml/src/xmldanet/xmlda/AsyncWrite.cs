using System;
using System.Xml;

namespace xmldanet.xmlda
{
	/// <summary>
	/// The gateway's Write, as the delegate an asynchronous call runs.
	/// </summary>
	internal delegate ReplyBase aWrite(RequestOptions Options, WriteRequestItemList ItemList, bool ReturnValuesOnReply, out ReplyItemList RItemList, out OPCError[] Errors);

	/// <summary>
	/// Runs the gateway's Write asynchronously. The returned result carries the aWrite
	/// delegate as its AsyncState, whose EndInvoke gives the reply.
	/// </summary>
	internal class AsyncWrite
	{
		private opcxml.daGateway gateway;

		internal AsyncWrite(opcxml.daGateway gateway)
		{
			this.gateway = gateway;
		}

		internal IAsyncResult beginWrite(RequestOptions Options, WriteRequestItemList ItemList, bool ReturnValuesOnReply, AsyncCallback callback, object asyncState)
		{
			aWrite call = new aWrite(gateway.Write);
			ReplyItemList RItemList;
			OPCError[] Errors;
			return call.BeginInvoke(Options, ItemList, ReturnValuesOnReply, out RItemList, out Errors, callback, call);
		}
	}
}
