namespace ElleLix.Scripting
{
	/// <summary>
	///  Type of a script runtime MxValue, as GetMxValueDataType in ScriptRuntime.dll gives it.
	/// </summary>
	public enum DataType
	{
		Boolean,
		Int32,
		Float,
		Double,
		Time,
		ElapsedTime,
		MxStatus,
		QualityStatus,
		String,
		Undefined
	}
}
