namespace ElleLix.Visualization.Services.RuntimeData.TableBase
{
    /// <summary>
    /// The tables a graphic container holds.
    /// </summary>
    public enum TableType
    {
        Model_GraphicElementsTable,
        Model_ReferencesTable,
        AnimationsTable,
        ExpressionTable,
    }
}
