namespace ElleLix.Visualization.GraphicLibrary.SymbolWizard
{
    /// <summary>
    /// The kind of item a wizard layer association refers to.
    /// </summary>
    public enum AssociationElementType
    {
        GraphicElement
    }
}
