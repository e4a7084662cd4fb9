namespace ElleLix.Scripting
{
	/// <summary>
	///  Options of the script syntax that a host sets before scripts are parsed: zero-based arrays,
	///  array members of external references, and external references left unparsed.
	/// </summary>
	public static class ScriptOptions
	{
		public static bool AllowZeroIndexArray { get; set; }

		public static bool AllowExternalArrayMember { get; set; }

		public static bool ExternalReferenceArrayNotParsed { get; set; }
	}
}
