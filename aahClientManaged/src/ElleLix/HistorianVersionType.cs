namespace ElleLix {

/// <summary>
/// Selection method for value retrievals.
/// </summary>
public enum HistorianVersionType
{
	Latest = 1,

	/// <summary>
	/// Original is zero and therefore the default value.
	/// </summary>
	Original = 0,
}
}
