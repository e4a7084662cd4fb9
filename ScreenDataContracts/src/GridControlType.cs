/*
 * Data contract for a grid control on a screen, extending ObjectBase, whose members are written
 * before these because the serializer writes base members first. Colours here are single uint
 * values rather than ColorType objects. Members marked EmitDefaultValue false are left out of the
 * output while null or zero.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class GridControlType : ObjectBase
	{
		[DataMember(Order = 0)]
		public int DataSourceType;

		[DataMember(EmitDefaultValue = false, Order = 1)]
		public string Disable;

		[DataMember(Order = 2)]
		public int Security;

		[DataMember(EmitDefaultValue = false, Order = 3)]
		public string Reload;

		[DataMember(EmitDefaultValue = false, Order = 4)]
		public string RowNumber;

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public string NumberOfRows;

		[DataMember(Order = 6)]
		public uint HighlightColor;

		[DataMember(Order = 7)]
		public uint TextColor;

		[DataMember(Order = 8)]
		public uint OddLinesColor;

		[DataMember(Order = 9)]
		public uint EvenLinesColor;

		[DataMember(Order = 10)]
		public int ShowIDColumn;

		[DataMember(Order = 11)]
		public int AllowSorting;

		/// <summary>
		/// A zero size is not written and reads back as zero.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 12)]
		public int SelectedValuesSize;

		/// <summary>
		/// These auto-properties take part in the contract just like the fields, and each is
		/// omitted while null.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 13)]
		public SelectedValues SelectedValues { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 14)]
		public Columns Columns { get; set; }

		[DataMember(EmitDefaultValue = false, Order = 15)]
		public DataBases DataBases { get; set; }
	}
}
