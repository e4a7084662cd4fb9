/*
 * Backs ISerialization with JsonConvert's default settings. The members are explicit interface
 * implementations, so they can be called only through an ISerialization reference.
 */
using CustomWidgetSdkCore.Contracts;
using Newtonsoft.Json;

namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// Default widget serialization library.
    /// </summary>
    public sealed class WidgetSerialization : ISerialization
    {
        /// <summary>
        /// With no target type given, JsonConvert returns Json.NET token objects such as JObject,
        /// which callers then read through dynamic binding.
        /// </summary>
        dynamic ISerialization.JsonDeserializeDynamic(string jsonString)
        {
            return JsonConvert.DeserializeObject(jsonString);
        }

        T ISerialization.JsonDeserializeObject<T>(string jsonString)
        {
            return JsonConvert.DeserializeObject<T>(jsonString);
        }

        string ISerialization.JsonSerializeObject<T>(T sourceObj)
        {
            return JsonConvert.SerializeObject(sourceObj);
        }
    }
}
