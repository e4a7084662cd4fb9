namespace ElleLix {
/// <summary>
/// An option enabling the ability to execute SQL with limited parsing capabilities at the historian
/// </summary>
public enum HistorianSqlExecuteOption
{
	ExecuteRecordDirect = 3,

	ExecuteScalar = 2,

	ExecuteNonQuery = 1,

	/// <summary>
	/// ExecuteRecord is zero, the default option.
	/// </summary>
	ExecuteRecord = 0,
}
}
