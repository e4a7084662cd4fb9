namespace CustomWidgetSdkCore.Contracts
{
    /// <summary>
    /// Contracts interface for Widget SDK serialization class.
    /// </summary>
    public interface ISerialization
    {
        /// <summary>
        /// Json the serialize.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceObj">The source object.</param>
        /// <returns></returns>
        string JsonSerializeObject<T>(T sourceObj);

        /// <summary>
        /// Json the deserialize.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonString">The json string.</param>
        /// <returns></returns>
        T JsonDeserializeObject<T>(string jsonString);

        /// <summary>
        /// Json the deserialize.
        /// </summary>
        /// <param name="jsonString">The json string.</param>
        /// <returns></returns>
        object JsonDeserializeDynamic(string jsonString);
    }
}
