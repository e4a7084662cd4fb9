using System;
using System.Xml;

namespace xmldanet.xmlda
{
	/// <summary>
	/// The gateway's GetStatus, as the delegate an asynchronous call runs.
	/// </summary>
	internal delegate ReplyBase aGetStatus(string LocaleID, string ClientRequestHandle, out ServerStatus Status);

	/// <summary>
	/// Runs the gateway's GetStatus asynchronously. The returned result carries the aGetStatus
	/// delegate as its AsyncState, whose EndInvoke gives the reply.
	/// </summary>
	internal class AsyncGetStatus
	{
		private opcxml.daGateway gateway;

		internal AsyncGetStatus(opcxml.daGateway gateway)
		{
			this.gateway = gateway;
		}

		internal IAsyncResult beginGetStatus(string LocaleID, string ClientRequestHandle, AsyncCallback callback, object asyncState)
		{
			aGetStatus call = new aGetStatus(gateway.GetStatus);
			ServerStatus Status;
			return call.BeginInvoke(LocaleID, ClientRequestHandle, out Status, callback, call);
		}
	}
}
