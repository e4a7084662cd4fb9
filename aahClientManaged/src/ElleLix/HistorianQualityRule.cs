namespace ElleLix {

/// <summary>
/// Quality evaluation rules for retrieval calls.
/// </summary>
public enum HistorianQualityRule
{
	None = 2,

	Optimistic = 3,

	Good = 1,

	/// <summary>
	/// Extended is zero, so it is the default rule.
	/// </summary>
	Extended = 0,
}
}
