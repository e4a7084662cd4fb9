using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class FontType
	{
		[DataMember(Order = 0)]
		public string Name;

		[DataMember(Order = 1)]
		public FontStyle Style;

		[DataMember(Order = 2)]
		public byte GdiCharSet;

		[DataMember(Order = 3)]
		public int SizeInPoints;

		[DataMember(Order = 4)]
		public ColorType FontColor;

		/// <summary>
		/// Not a data member, so the Font object is rebuilt from the fields above after loading.
		/// </summary>
		public Font Font;

		/// <summary>
		/// Copies the live Font into the saved fields before writing; with no Font the existing
		/// fields are written unchanged.
		/// </summary>
		[OnSerializing]
		private void OnSerializing(StreamingContext c)
		{
			if (Font == null)
			{
				return;
			}
			Name = Font.Name;
			Style = Font.Style;
			GdiCharSet = Font.GdiCharSet;
			// Sizes are rounded to whole points, so 10.5 is saved as 11 (away from even only by
			// Math.Round's banker's rule: 10.5 becomes 10, 11.5 becomes 12).
			SizeInPoints = System.Convert.ToInt32(System.Math.Round((double) Font.SizeInPoints));
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext c)
		{
			// Runs after every load; with no size the Font stays null (a missing Name gets the
			// default family). The size is in points to match how it was saved.
			if (SizeInPoints <= 0)
			{
				return;
			}
			Font = new Font(Name, (float) SizeInPoints, Style, GraphicsUnit.Point, GdiCharSet);
		}
	}
}
