/*
 * Rectangle given by its four signed integer edges, written in the order left, top, right, bottom.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class PositionType
	{
		[DataMember(Order = 0)]
		public int left;

		[DataMember(Order = 1)]
		public int top;

		[DataMember(Order = 2)]
		public int right;

		[DataMember(Order = 3)]
		public int bottom;
	}
}
