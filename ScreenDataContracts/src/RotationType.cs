/*
 * Data contract for a rotation animation driven by a tag expression over a range, turning from
 * Start to End about a reference point offset along X and Y.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class RotationType : AnimationBase
	{
		/// <summary>
		/// The expression and range bounds are strings left out while null. The float angles,
		/// reference, offsets and direction flag are always written.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 0)]
		public string TagExpression;

		[DataMember(EmitDefaultValue = false, Order = 1)]
		public string RangeMinimum;

		[DataMember(EmitDefaultValue = false, Order = 2)]
		public string RangeMaximum;

		[DataMember(Order = 3)]
		public float Start;

		[DataMember(Order = 4)]
		public float End;

		[DataMember(Order = 5)]
		public RotationTypeReference Reference;

		[DataMember(Order = 6)]
		public string OffSetXAxis;

		[DataMember(Order = 7)]
		public string OffSetYAxis;

		[DataMember(Order = 8)]
		public bool CounterClockwise;
	}
}
