/*
 * One name/value pair of a linked symbol, serialized under the contract name Property.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract(Name = "Property")]
	public class LinkedSymbolTypeProperty
	{
		[DataMember(Order = 0)]
		public string Name;

		[DataMember(Order = 1)]
		public string Value;
	}
}
