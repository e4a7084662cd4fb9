/*
 * Adds nothing to LineType; its own contract name keeps open polygons distinct when stored and
 * read back.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace ScreenDataContracts
{
	[DataContract]
	public class OpenPolygonType : LineType
	{
	}
}
