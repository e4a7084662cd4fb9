/*
 * Root data contract of a stored screen: its script text, its attributes and the list of objects
 * placed on it. ObjectsList is typed as ObjectBase, so every concrete type that may sit in it has
 * to be known to the serializer for writing and reading. Known types given on the root contract
 * apply to the whole graph, including the nested lists of SymbolType objects.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	/// <summary>
	/// Serializing a screen that holds an ObjectBase-derived type not listed here fails, because
	/// the serializer will not write an unknown type in place of its declared base.
	/// </summary>
	[KnownType(typeof(EllipseType))]
	[KnownType(typeof(BuiltInCommandLineType))]
	[KnownType(typeof(FontStyle))]
	[KnownType(typeof(CommandEventType))]
	[KnownType(typeof(KeyType))]
	[KnownType(typeof(GridControlType))]
	[DataContract]
	[KnownType(typeof(LineType))]
	[KnownType(typeof(ClosedPolygonType))]
	[KnownType(typeof(OpenPolygonType))]
	[KnownType(typeof(RectangleType))]
	[KnownType(typeof(RoundedRectangleType))]
	[KnownType(typeof(TextType))]
	[KnownType(typeof(TextBoxType))]
	[KnownType(typeof(ComboBoxType))]
	[KnownType(typeof(LinkedSymbolType))]
	[KnownType(typeof(ButtonTypeButtonStyle))]
	[KnownType(typeof(ButtonType))]
	[KnownType(typeof(CheckBoxType))]
	[KnownType(typeof(RadioButtonType))]
	[KnownType(typeof(LinkedPictureType))]
	[KnownType(typeof(GroupType))]
	[KnownType(typeof(SymbolType))]
	[KnownType(typeof(AnimationPositionType))]
	[KnownType(typeof(HyperLinkType))]
	[KnownType(typeof(ResizeType))]
	[KnownType(typeof(TextDataLinkType))]
	[KnownType(typeof(BargraphType))]
	[KnownType(typeof(RotationType))]
	[KnownType(typeof(ColorLimitType))]
	[KnownType(typeof(AnimationColorType))]
	[KnownType(typeof(CommandType))]
	[KnownType(typeof(CustomWidgetType))]
	[KnownType(typeof(CustomExpressionType))]
	[KnownType(typeof(CustomCommandType))]
	[KnownType(typeof(Font))]
	[KnownType(typeof(GraphicsUnit))]
	[KnownType(typeof(TrendControlType))]
	public class Screen
	{
		[DataMember(Order = 0)]
		public string VBScript;

		/// <summary>
		/// The serializer builds objects without running field initializers. On load, these members
		/// hold only what the stored data gives, which can be null.
		/// </summary>
		[DataMember(Order = 1)]
		public ScreenAttributesType Attributes = new ScreenAttributesType();

		[DataMember(Order = 2)]
		public List<ObjectBase> ObjectsList = new List<ObjectBase>();
	}
}
