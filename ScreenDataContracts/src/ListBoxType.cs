/*
 * Data contract for a list box object: a value type, the MessageType entries it shows, tag and
 * enable expressions held as strings, navigation and selection flags, and highlight and text
 * colours. Every member after Messages is optional. Null strings and colours and false flags are
 * left out of the output, so a stored list box stays short when defaults apply.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class ListBoxType : ObjectBase
	{
		[DataMember(Order = 0)]
		public ListBoxTypeValueType ValueType;

		/// <summary>
		/// Not optional: a null list is written as a nil element and reads back as null.
		/// </summary>
		[DataMember(Order = 1)]
		public List<MessageType> Messages;

		[DataMember(EmitDefaultValue = false, Order = 2)]
		public string UserEnable;

		[DataMember(EmitDefaultValue = false, Order = 3)]
		public string ControlEnable;

		[DataMember(EmitDefaultValue = false, Order = 4)]
		public string ReadSearchTag;

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public string WriteTag;

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public bool NavigationScrollbarRow;

		[DataMember(EmitDefaultValue = false, Order = 7)]
		public bool NavigationScrollbarPage;

		[DataMember(EmitDefaultValue = false, Order = 8)]
		public bool NavigationScrollbarStartEnd;

		[DataMember(EmitDefaultValue = false, Order = 9)]
		public bool NavigationScrollbarListWrap;

		[DataMember(EmitDefaultValue = false, Order = 10)]
		public bool RequireEnterforSelection;

		[DataMember(EmitDefaultValue = false, Order = 11)]
		public bool ESign;

		/// <summary>
		/// Colours here are ColorType objects, unlike the single uint colours of GridControlType.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 12)]
		public ColorType HighLight;

		[DataMember(EmitDefaultValue = false, Order = 13)]
		public ColorType Text;
	}
}
