/*
 * Data contract for an RGB colour held as three unsigned channels; only the r, g and b fields are
 * serialized.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class ColorType
	{
		[DataMember(Order = 0)]
		public uint r;

		[DataMember(Order = 1)]
		public uint g;

		[DataMember(Order = 2)]
		public uint b;

		/// <summary>
		/// Red, Green and Blue read and write those same fields, so they add nothing to the stored
		/// form and enforce no channel range.
		/// </summary>
		public uint Red
		{
			get { return r; }
			set { r = value; }
		}

		public uint Green
		{
			get { return g; }
			set { g = value; }
		}

		public uint Blue
		{
			get { return b; }
			set { b = value; }
		}
	}
}
