namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Script error info
    /// </summary>
    #region aaScriptErrorInfo
    public class aaScriptErrorInfo
    {
        /// <summary>
        /// Line Number
        /// </summary>
        public int Line;
        /// <summary>
        /// Column Number
        /// </summary>
        public int Column;
    }
    #endregion
}
