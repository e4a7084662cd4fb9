using System;

namespace xmldanet
{
	/// <summary>
	/// A data bind target that is a callback: it gets each changed value of its bind in info.
	/// </summary>
	public delegate void DataBindEventHandler(object sender, DataBindInfo info);
}
