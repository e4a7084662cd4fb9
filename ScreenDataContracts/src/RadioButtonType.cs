/*
 * Adds nothing to CheckRadioBase; its own contract name marks stored radio buttons as such.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class RadioButtonType : CheckRadioBase
	{
	}
}
