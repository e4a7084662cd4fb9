using System;

namespace Studio.ADOServer
{
	/// <summary>
	/// Type codes of the values exchanged with the clients.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// indicates that the variable type is Boolean or a nulled boolean
		/// </summary>
		public const Byte TYPE_BOOL = 0;
		/// <summary>
		/// indicates that the variable type is integer (64 bits) or a nulled integer (64 bits)
		/// </summary>
		public const Byte TYPE_INTEGER = 1;
		/// <summary>
		/// indicates that the variable type is double or a nulled double
		/// </summary>
		public const Byte TYPE_REAL = 2;
		/// <summary>
		/// indicates that the variable type is string or a nulled string
		/// </summary>
		public const Byte TYPE_STRING = 3;
		/// <summary>
		/// indicates that the variable type is a class (not supported) or a nulled class
		/// </summary>
		public const Byte TYPE_CLASS = 4;
		/// <summary>
		/// indicates that the variable type is a date or a nulled date
		/// </summary>
		public const Byte TYPE_TIMESTAMP = 5;
		/// <summary>
		/// Code for a null value. These codes equal StDBType's numbers, where 4 has no member since
		/// classes are not supported.
		/// </summary>
		public const Byte TYPE_NULL = 6;
	} // Constants ///
}
