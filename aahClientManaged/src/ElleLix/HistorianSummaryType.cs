namespace ElleLix {

/// <summary>
///	Type of summary to be selected.
/// </summary>
internal enum HistorianSummaryType {
	StateSummary = 2,

	AnalogSummary = 1,

	/// <summary>
	/// None is zero, the default for an unset summary type.
	/// </summary>
	None = 0,
}
}
