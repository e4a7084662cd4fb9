/*
 * Supplies the widget SDK's JSON serialization by passing each ISerialization call to Json.NET
 * with default settings, shared through one lazily created instance.
 */
using CustomWidgetSdkCore.Contracts;
using Newtonsoft.Json;

namespace ElleLix.Client.WidgetHost
{
    public sealed class WidgetSerialization : ISerialization
    {
        private static WidgetSerialization instance;

        private static readonly object instanceLock = new object();

        public static WidgetSerialization Instance
        {
            get
            {
                if (WidgetSerialization.instance == null)
                {
                    lock (WidgetSerialization.instanceLock)
                    {
                        if (WidgetSerialization.instance == null)
                        {
                            WidgetSerialization.instance = new WidgetSerialization();
                        }
                    }
                }

                return WidgetSerialization.instance;
            }
        }

        #region ISerialization
        /// <inheritdoc />
        object ISerialization.JsonDeserializeDynamic(
            string jsonString)
        {
            // With no target type, Json.NET returns its own token objects, for example a JObject
            // for {"a":1}, rather than a dictionary.
            return JsonConvert.DeserializeObject(jsonString);
        }

        /// <inheritdoc />
        T ISerialization.JsonDeserializeObject<T>(
            string jsonString)
        {
            // These members are explicit interface implementations, so callers must go through an
            // ISerialization reference to reach them.
            return JsonConvert.DeserializeObject<T>(jsonString);
        }

        /// <inheritdoc />
        string ISerialization.JsonSerializeObject<T>(
            T sourceObj)
        {
            return JsonConvert.SerializeObject(sourceObj);
        }
        #endregion

    }
}
