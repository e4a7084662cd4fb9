/*
 * Data contract for a pen: a style, an unsigned width and a colour, with a null Color left out of
 * the output.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class PenType
	{
		[DataMember(Order = 0)]
		public PenTypeStyle Style;

		[DataMember(Order = 1)]
		public uint Width;

		[DataMember(EmitDefaultValue = false, Order = 2)]
		public ColorType Color;
	}
}
