/*
 * Data contract for one list box entry: a state, the text shown, its value, and optional colours,
 * blink flags, a graphic file and a transparent colour. Message and Value are always written. The
 * other members are omitted while null or false.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class MessageType
	{
		[DataMember(EmitDefaultValue = false, Order = 0)]
		public string State;

		[DataMember(Order = 1)]
		public string Message;

		[DataMember(Order = 2)]
		public string Value;

		[DataMember(EmitDefaultValue = false, Order = 3)]
		public ColorType TextForeground;

		[DataMember(EmitDefaultValue = false, Order = 4)]
		public ColorType TextBackground;

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public bool TextBlink;

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public ColorType RectangleForeground;

		[DataMember(EmitDefaultValue = false, Order = 7)]
		public ColorType RectangleBackground;

		[DataMember(EmitDefaultValue = false, Order = 8)]
		public bool RectangleBlink;

		[DataMember(EmitDefaultValue = false, Order = 9)]
		public string GraphicFile;

		/// <summary>
		/// The transparent colour and its EnableTransparent switch are stored apart, and each is
		/// left out while null or false.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 10)]
		public ColorType Transparent;

		[DataMember(EmitDefaultValue = false, Order = 11)]
		public bool EnableTransparent;
	}
}
