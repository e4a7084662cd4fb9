/*
 * Turns data-contract objects into UTF-8 JSON strings and back with DataContractJsonSerializer.
 * Each call builds its own serializer for T, so the two methods share no state.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace CalroRel.Util
{
    /// <summary>
    /// JSON text of data contracts. Text that does not read as T gives null.
    /// </summary>
    public static class JsonHelper
    {
        public static string JsonSerializer<T>(T obj)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                // ToArray copies only the bytes written, so the stream's spare buffer capacity
                // never reaches the string.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T JsonDeserialize<T>(string json) where T : class
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            try
            {
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                {
                    // A result of another type becomes null through the cast, without an
                    // exception.
                    return serializer.ReadObject(ms) as T;
                }
            }
            catch (Exception)
            {
                // Reached on any failure, including a null json, since GetBytes throws on null.
                return null;
            }
        }
    }
}
