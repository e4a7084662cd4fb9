namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Raised by a truth table's named style column when another named style is chosen for a row.
    /// </summary>
    public delegate void TruthTableNamedStyleChangedEventHandler(object sender, TruthTableNamedStyleChangedEventArgs e);
}
