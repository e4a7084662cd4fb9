/*
 * Data contract for a block of screen logic: an enable flag and a list of built-in command lines,
 * with the list left out while null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class ScreenLogicType
	{
		[DataMember(Order = 0)]
		public bool Enable;

		[DataMember(EmitDefaultValue = false, Order = 1)]
		public List<BuiltInCommandLineType> BuiltInScript;
	}
}
