/*
 * Data contract for the multi-touch settings of a screen: a flag to use the project defaults, then
 * enable, mode, zoom limits and deceleration values. Those values are all held as strings and left
 * out while null. UseProjectDefault is the only member always written.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class MultiTouchSettingsType
	{
		[DataMember(Order = 0)]
		public bool UseProjectDefault;

		[DataMember(EmitDefaultValue = false, Order = 1)]
		public string Enable;

		[DataMember(EmitDefaultValue = false, Order = 2)]
		public string Mode;

		[DataMember(EmitDefaultValue = false, Order = 3)]
		public string MaxInnerZoom;

		[DataMember(EmitDefaultValue = false, Order = 4)]
		public string MinOuterZoom;

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public string MaxOuterZoom;

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public string Deceleration;

		[DataMember(EmitDefaultValue = false, Order = 7)]
		public string AngularDeceleration;

		[DataMember(EmitDefaultValue = false, Order = 8)]
		public string ExpansionDeceleration;
	}
}
