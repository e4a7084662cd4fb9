namespace CsvFile
{
    /// <summary>
    /// Specifies how empty lines are to be interpreted.
    /// </summary>
    internal enum EmptyLineBehavior
    {
        /// <summary>
        /// Empty lines are interpreted as a line with zero columns.
        /// </summary>
        NoColumns,
        /// <summary>
        /// Empty lines are interpreted as a line with a single empty column.
        /// </summary>
        EmptyColumn,
        /// <summary>
        /// Empty lines are skipped over as though they did not exist.
        /// </summary>
        Ignore,
        /// <summary>
        /// An empty lines is interpreted as the end of the input file.
        /// </summary>
        EndOfFile,
    };
}
