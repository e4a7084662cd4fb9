namespace ElleLix.Scripting
{
	/// <summary>
	///  Quality carried by an MxValue of type DataType.QualityStatus.
	/// </summary>
	public enum DataQuality
	{
	}
}
