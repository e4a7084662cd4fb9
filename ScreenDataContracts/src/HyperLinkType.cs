/*
 * Data contract for a hyperlink animation: a URL, a Disable string and an ESign flag, written
 * after the AnimationBase members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class HyperLinkType : AnimationBase
	{
		[DataMember(EmitDefaultValue = false, Order = 0)]
		public string URL;

		[DataMember(EmitDefaultValue = false, Order = 1)]
		public string Disable;

		/// <summary>
		/// A false value is not written and reads back as false.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 2)]
		public bool ESign;
	}
}
