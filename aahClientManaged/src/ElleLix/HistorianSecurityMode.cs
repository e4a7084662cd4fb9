namespace ElleLix {

/// <summary>
/// Communication security modes.
/// </summary>
public enum HistorianSecurityMode
{
	Disabled = 1,

	TransportWindows = 2,

	/// <summary>
	/// None is zero and the default; Disabled is a separate value, 1.
	/// </summary>
	None = 0,
}
}
