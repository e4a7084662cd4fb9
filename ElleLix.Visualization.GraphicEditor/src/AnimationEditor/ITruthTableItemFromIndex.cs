namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Gives the columns of a truth table grid the row item behind a row.
    /// </summary>
    public interface ITruthTableItemFromIndex
    {
        aaTruthTableItem GetTruthTableItemFromIndex(int index);

        int GetNumberOfRows();
    }
}
