/*
 * Event arguments carrying one arbitrary payload object, set once through the constructor.
 */
using System;

namespace CustomWidgetLib
{
	public class BrowserCallbackEventArgs : EventArgs
	{
		public object CallbackData
		{
			get; private set;
		}

		public BrowserCallbackEventArgs(object data)
		{
			this.CallbackData = data;
		}
	}
}
