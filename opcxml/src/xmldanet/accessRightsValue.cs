/*
 * Supplies the fixed access-right words through read-only static properties, each backed by a
 * private static string field.
 */
using System;

namespace xmldanet {
	/// <summary>
	/// Summary description for AccessRightsValue.
	/// </summary>
	public class AccessRightsValue {
		/// <summary>
		/// These fields are not readonly, but only the getters below expose them, so outside code
		/// cannot reassign them.
		/// </summary>
		private static String _unknown = "unknown";
		private static String _readable = "readable";
		private static String _writable = "writable";
		private static String _readWritable = "readWritable";

		public static String unknown {
			get {return _unknown;}
		}


		public static String readable {
			get {return _readable;}
		}


		public static String writable {
			get {return _writable;}
		}


		public static String readWritable {
			get {return _readWritable;}
		}
	}
}
