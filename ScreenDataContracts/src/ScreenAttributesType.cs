/*
 * Data contract holding the settings of one screen: description, background and shared image,
 * multi-touch settings, location, security, window chrome and style, logic blocks, tab order and
 * size. Members without EmitDefaultValue false are always written. The optional strings and nested
 * objects are left out while null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class ScreenAttributesType
	{
		[DataMember(EmitDefaultValue = false, Order = 0)]
		public string Description;

		[DataMember(Order = 1)]
		public bool EnableBackGround;

		/// <summary>
		/// BackGround and Background differ only in letter case. They are separate data members
		/// with separate elements.
		/// </summary>
		[DataMember(Order = 2)]
		public ScreenAttributesTypeBackGround BackGround;

		[DataMember(Order = 3)]
		public bool EnableSharedImage;

		[DataMember(EmitDefaultValue = false, Order = 4)]
		public string SharedImage;

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public MultiTouchSettingsType MultiTouchSettings;

		/// <summary>
		/// Order jumps from 5 to 7. Elements are still written in ascending Order, so a member
		/// given Order 6 would fall between these two.
		/// </summary>
		[DataMember(Order = 7)]
		public int LocationTop;

		[DataMember(Order = 8)]
		public int LocationLeft;

		[DataMember(Order = 9)]
		public uint Security;

		[DataMember(Order = 10)]
		public bool HideScreenInsteadOfClosingIt;

		[DataMember(Order = 11)]
		public bool KeepScreenFileInMemory;

		[DataMember(Order = 12)]
		public bool EnableTitleBar;

		[DataMember(EmitDefaultValue = false, Order = 13)]
		public string TitleBar;

		[DataMember(Order = 14)]
		public bool SystemMenu;

		[DataMember(Order = 15)]
		public bool MaximizeBox;

		[DataMember(Order = 16)]
		public bool MinimizeBox;

		[DataMember(Order = 17)]
		public ScreenAttributesTypeBorderScreen BorderScreen;

		[DataMember(Order = 18)]
		public ScreenAttributesTypeStyle Style;

		/// <summary>
		/// Each logic block is left out while null, so a stored screen may lack any of the three.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 19)]
		public ScreenLogicType LogicOnOpen;

		[DataMember(EmitDefaultValue = false, Order = 20)]
		public ScreenLogicType LogicWhileOpen;

		[DataMember(EmitDefaultValue = false, Order = 21)]
		public ScreenLogicType LogicOnClose;

		[DataMember(EmitDefaultValue = false, Order = 22)]
		public string OnWhileTrigger;

		[DataMember(EmitDefaultValue = false, Order = 23)]
		public string DontRedraw;

		[DataMember(EmitDefaultValue = false, Order = 24)]
		public string DisableCommands;

		[DataMember(Order = 25)]
		public bool RecieveFocusOnOpen;

		[DataMember(Order = 26)]
		public bool ShareTabOrder;

		[DataMember(Order = 27)]
		public int TabOrder;

		[DataMember(EmitDefaultValue = false, Order = 28)]
		public ColorExType Background;

		[DataMember(Order = 29)]
		public bool BackgroundScreen;

		/// <summary>
		/// Width and height are unsigned, while the location fields above are signed ints.
		/// </summary>
		[DataMember(Order = 30)]
		public uint SizeWidth;

		[DataMember(Order = 31)]
		public uint SizeHeight;
	}
}
