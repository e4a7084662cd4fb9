namespace ElleLix {

/// <summary>
/// Type of deadband storage used.
/// </summary>
public enum HistorianDeadbandType {
	/// <summary>
	/// No member is zero, so a default value matches no named type.
	/// </summary>
	SwingingDoor = 2,
	TimeValue = 1,

}
}
