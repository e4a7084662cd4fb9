namespace ElleLix {

/// <summary>
/// Type of historian connection: real time (default) or event query / storage.
/// </summary>
public enum HistorianConnectionType
{
	// Connection type is for events
	Event = 1,

	// Connection type is for real time
	Default = 0, 
}
}
