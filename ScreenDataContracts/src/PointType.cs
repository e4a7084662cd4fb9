/*
 * Integer X/Y point, serialized under the contract name Point rather than PointType.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract(Name = "Point")]
	public class PointType
	{
		[DataMember(Order = 0)]
		public int X;

		[DataMember(Order = 1)]
		public int Y;
	}
}
