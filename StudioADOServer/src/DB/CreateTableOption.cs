#region Using Directives
#endregion

namespace Studio.ADOServer.DB
{
	/// <summary>
	/// Summary description for StCreateTableOptions.
	/// </summary>
	enum CreateTableOption 
	{
		/// <summary>
		/// Distinct bit values, so both options combined give 3.
		/// </summary>
		CreatePK=1,
		AddColumns=2
	};
}
