/*
 * Supplies the three engineering-unit type words as read-only static properties, each returning
 * its matching private static string field unchanged.
 */
using System;

namespace xmldanet {
	/// <summary>
	/// Summary description for euTypeValue.
	/// </summary>
	public class euTypeValue {
		private static String _noEnum = "noEnum";
		private static String _analog = "analog";
		private static String _enumerated = "enumerated";

		public static String noEnum {
			get {return _noEnum;}
		}


		public static String analog {
			get {return _analog;}
		}


		public static String enumerated {
			get {return _enumerated;}
		}
	}
}
