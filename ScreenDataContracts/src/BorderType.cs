/*
 * Data contract for a border: a style, a signed integer width and a colour, written in that order,
 * with a null Color left out of the output.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class BorderType
	{
		[DataMember(Order = 0)]
		public BorderTypeStyle Style;

		[DataMember(Order = 1)]
		public int Width;

		[DataMember(EmitDefaultValue = false, Order = 2)]
		public ColorType Color;
	}
}
