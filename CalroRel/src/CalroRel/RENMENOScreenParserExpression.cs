namespace CalroRel
{
    /// <summary>
    /// One expression found by the parser: its id, text and context, and the range expressions
    /// the constraint parsers attach to it.
    /// </summary>
    public class RENMENOScreenParserExpression
    {
        public int Id { get; set; }
        public string Expression { get; set; }
        public string Context { get; set; }
        public int Security { get; set; }
        /// <summary>
        /// Writable unless the parser says otherwise, as CWProperty assumes.
        /// </summary>
        public bool Writable { get; set; } = true;
        public RENMENOScreenParserExpression MinExpression { get; set; }
        public RENMENOScreenParserExpression MaxExpression { get; set; }
    }
}
