// Stand-in for Jayrock.Json.Conversion.JsonConvert (Jayrock is not served by NuGet); exports on Newtonsoft.Json.
using System.Text;

namespace Jayrock.Json.Conversion
{
    public static class JsonConvert
    {
        /// <summary>
        /// Appends the JSON text of value (its public properties and fields) to sb.
        /// </summary>
        public static void Export(object value, StringBuilder sb)
        {
            sb.Append(Newtonsoft.Json.JsonConvert.SerializeObject(value));
        }
    }
}
