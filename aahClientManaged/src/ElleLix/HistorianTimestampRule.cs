namespace ElleLix {

/// <summary>
/// Timestamp evaluation rule for retrieval calls.
/// </summary>
public enum HistorianTimestampRule
{
	// Timestamps are evaluated at the end of period
	End = 1,

	// None, used for ReadRawByCycleCount only
	None = 2,

	// Timestamps are evaluated at the start of the period
	Start = 0,
}
}
