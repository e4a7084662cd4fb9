namespace ElleLix {

/// <summary>
/// Data retrieval modes.
/// </summary>
public enum HistorianRetrievalMode
{

	/// <summary>
	/// Retrieval Mode: Counter
	/// </summary>
	Counter = 10,

	/// <summary>
	/// Retrieval Mode: Delta
	/// </summary>
	Delta = 1,

	/// <summary>
	/// Retrieval Mode: Cyclic
	/// </summary>
	Cyclic = 0,

	/// <summary>
	/// Retrieval Mode: RoundTrip
	/// </summary>
	RoundTrip = 12,

	/// <summary>
	/// Retrieval Mode: Change (Value/State)
	/// </summary>
	ValueState = 11,

	/// <summary>
	/// Retrieval Mode: Slope
	/// </summary>
	Slope = 9,

	/// <summary>
	/// Retrieval Mode: Integral
	/// </summary>
	Integral = 8,

	/// <summary>
	/// Retrieval Mode: Maximum with Time
	/// </summary>
	MaximumWithTime = 7,

	/// <summary>
	/// Retrieval Mode: Minimum with Time
	/// </summary>
	MinimumWithTime = 6,

	/// <summary>
	/// Retrieval Mode: Time Weighted Average
	/// </summary>
	TimeWeightedAverage = 5,

	/// <summary>
	/// Retrieval Mode: Best Fit
	/// </summary>
	BestFit = 4,

	/// <summary>
	/// Retrieval Mode: Interpolated
	/// </summary>
	Interpolated = 3,

	/// <summary>
	/// Retrieval Mode: Full (all raw data)
	/// </summary>
	Full = 2,
}
}
