namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    /// <summary>
    /// The editor of a static list, told by an item holder when the item's value text is edited.
    /// </summary>
    public interface IListItemEditor
    {
        void OnValueStringEdited(aaListItemHolder holder);
    }
}
