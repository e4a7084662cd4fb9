/*
 * Data contract for an object linked to a named source symbol, carrying name/value property
 * overrides and a flag to use the linked size.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class LinkedSymbolType : ObjectBase
	{
		/// <summary>
		/// Always written; a null list becomes a nil element and reads back as null.
		/// </summary>
		[DataMember(Order = 0)]
		public List<LinkedSymbolTypeProperty> Properties;

		[DataMember(Order = 1)]
		public string SourceSymbolName;

		[DataMember(EmitDefaultValue = false, Order = 2)]
		public bool UseLinkedSize;
	}
}
