namespace ElleLix.Scripting
{
	/// <summary>
	///  Status code carried by an MxValue of type DataType.MxStatus.
	/// </summary>
	public enum MxStatus
	{
	}
}
