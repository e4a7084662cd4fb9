namespace ElleLix {

/// <summary>
/// Type of tag (data type) in Historian.
/// </summary>
public enum HistorianTagType
{

	/// <summary>
	/// Data type BYTESTRING in Historian
	/// </summary>
	String = 3,

	/// <summary>
	/// Data type DOUBLE in Historian
	/// </summary>
	Analog = 1,

	/// <summary>
	/// Data type INT2 in Historian
	/// </summary>
	Discrete = 2
}
}
