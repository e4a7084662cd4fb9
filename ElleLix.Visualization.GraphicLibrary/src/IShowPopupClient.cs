namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Windows.Forms;

    /// <summary>
    /// The one who opens the popup window a host is asked to show, owned by the given window.
    /// </summary>
    public interface IShowPopupClient
    {
        void ShowPopup(IWin32Window owner, aaShowPopupInfo popupInfo);
    }
}
