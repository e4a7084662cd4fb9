namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Windows.Forms;

    /// <summary>
    /// A popup window that can be kept in the popup cache: shown again (from the cache or not),
    /// hidden back into the cache, or deleted.
    /// </summary>
    public interface IPopupSymbol
    {
        string PopupSymbolUniqueId { get; }

        void ShowPopupSymbol(bool bShowFromCache, IWin32Window owningWindow);

        void HidePopupSymbol();

        void DeletePopupSymbol();
    }
}
