/*
 * Adds nothing to SymbolType; its own contract name lets a group be stored and read back as a
 * group rather than a plain symbol.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class GroupType : SymbolType
	{
	}
}
