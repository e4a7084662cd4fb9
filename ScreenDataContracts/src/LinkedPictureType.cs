/*
 * Data contract for a picture object that points to an image file by path, with optional
 * transparency given as a mode, a code string and a tracker point.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class LinkedPictureType : ObjectBase
	{
		[DataMember(Order = 0)]
		public string PicturePath;

		/// <summary>
		/// Omitted when it equals the enum's zero value, so a missing element reads back as that
		/// value.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 1)]
		public LinkedPictureTypeTransparentColor TransparentColor;

		[DataMember(EmitDefaultValue = false, Order = 2)]
		public string TransparentColorCode;

		[DataMember(EmitDefaultValue = false, Order = 3)]
		public PointType TransparentColorTrackerPoint;
	}
}
