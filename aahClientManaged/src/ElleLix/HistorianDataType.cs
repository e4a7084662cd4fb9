namespace ElleLix {

/// <summary>
/// Type of data in historian (internal type).
/// </summary>
public enum HistorianDataType
{
	// Type EVENT
	Event = 10,

	// Type DOUBLE
	Double = 7,

	// Type BYTESTRING
	DoubleByteString = 9,

	// Type BYTE
	SingleByteString = 8,

	// Type FLOAT
	Float = 6,

	// Type UINT4
	UInt4 = 5,

	// Type INT4
	Int4 = 4,

	// Type UINT2
	UInt2 = 3,

	// Type INT2
	Int2 = 2,

	// Type INT1
	Int1 = 0,

}
}
