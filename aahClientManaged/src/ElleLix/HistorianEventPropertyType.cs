namespace ElleLix {

/// <summary>
/// Types of event property values.
/// </summary>
internal enum HistorianEventPropertyType
{
	String = 16,

	Hex = 11,

	Duration = 8,

	Double = 7,

	// SDK version of DeviceDateTime
	DateTime = 5,

	Date = 4,

	Byte = 3,

	Boolean = 2,

	UnsignedShort = 21,
	
	UnsignedLong = 20,
	
	UnsignedInt = 19,
	
	UnsignedByte = 18,
	
	Short = 15,
	
	Long = 14,
	
	Integer = 13,
	
	Int = 12,

	/// <summary>
	/// Values run 1 to 21 in no order; none is zero, so default is unnamed.
	/// </summary>
	Blob = 1,

	// SDK version of DeviceTime
	Time = 17,

	Guid = 10,

	Decimal = 6,

	Float = 9,
}
}
