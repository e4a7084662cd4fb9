namespace ElleLix {

/// <summary>
/// Aggregation types that are applicable to ReadRawByCycleCount and ReadSummary.
/// </summary>
public enum HistorianAggregationType
{
	/// <summary>
	/// Values are sent as numbers; keep each one fixed, whatever the order.
	/// </summary>
	PercentContained = 9,

	AverageContained = 8,

	TotalContained = 7,

	MaxContained = 6,

	MinContained = 5,

	Total = 3,

	Average = 2,

	Maximum = 1,

	Minimum = 0,

	Percent = 4,

}
}
