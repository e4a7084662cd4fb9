/*
 * Data contract for a fill that may blend two colours: a gradient style, a start Color and an End
 * colour, each colour left out of the output while null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class ColorExType
	{
		[DataMember(Order = 0)]
		public ColorGradientStyle Style;

		[DataMember(EmitDefaultValue = false, Order = 1)]
		public ColorType Color;

		[DataMember(EmitDefaultValue = false, Order = 2)]
		public ColorType End;
	}
}
