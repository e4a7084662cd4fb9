/*
 * Object that holds a nested list of ObjectBase children, so a symbol can contain other objects,
 * including further symbols.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class SymbolType : ObjectBase
	{
		[DataMember(Order = 0)]
		public List<ObjectBase> ObjectsList = new List<ObjectBase>();
	}
}
