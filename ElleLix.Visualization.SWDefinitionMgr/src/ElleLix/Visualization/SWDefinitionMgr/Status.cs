namespace ElleLix.Visualization.SWDefinitionMgr
{
    /// <summary>
    /// Class that keeps track of the whether there is an error condition when we evaluated boolean expression. 
    /// This will also keep the token that cause an error.
    /// </summary>
    public class Status
    {
        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        public bool IsValid { get; internal set; }

        /// <summary>
        /// Gets the unexpected token.
        /// </summary>
        public Token UnexpectedToken { get; internal set; }
    }
}
