namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Raised by a truth table column when the check box of a row changes.
    /// </summary>
    public delegate void TruthTableBoolChangedEventHandler(object sender, TruthTableBoolChangedEventArgs e);
}
