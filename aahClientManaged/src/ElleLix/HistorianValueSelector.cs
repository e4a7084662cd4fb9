namespace ElleLix {

/// <summary>
/// Value to be selected in a retrieval operation.
/// </summary>
public enum HistorianValueSelector
{
	// Average value over interval
	Average = 8,

	// Maximum value in interval
	Maximum = 7,

	// Minimum value in interval
	Minimum = 6,

	// Standard deviation over interval
	StdDev = 5,

	// Integral over interval (value * time)
	Integral = 4,

	// Last value in interval
	Last = 3,

	// Automatically select value: first for TWA and WC, last otherwise
	Auto = 1,

	// First value in interval
	First = 2,
}
}
