namespace ElleLix {

	/// <summary>
	/// Storage type of tags.
	/// </summary>
public enum HistorianStorageType
{
	Forced = 3,

	Delta = 2,

	Cyclic = 1,

	/// <summary>
	/// NotStored is zero, so it is the default for an unset field.
	/// </summary>
	NotStored = 0,
}
}
