using System;

namespace xmldanet
{
	/// <summary>
	/// Called when a changed value could not be handed to its bound object; info holds the bind
	/// and the value, e the failure.
	/// </summary>
	public delegate void DataBindCallbackErrorEventHandler(object sender, DataBindInfo info, Exception e);
}
