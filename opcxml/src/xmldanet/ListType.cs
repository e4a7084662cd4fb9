using System;

namespace xmldanet
{
	/// <summary>
	/// The request an item list of a definition file is for; an Undefined list serves every kind.
	/// </summary>
	public enum ListType
	{
		Undefined,
		Read,
		Write,
		Subscription,
	}
}
