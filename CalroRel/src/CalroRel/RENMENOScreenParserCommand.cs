namespace CalroRel
{
    /// <summary>
    /// One command found by the parser, with the code it runs.
    /// </summary>
    public class RENMENOScreenParserCommand
    {
        public int Id { get; set; }
        public uint Security { get; set; }
        public string Context { get; set; }
        public string Command { get; set; }
    }
}
