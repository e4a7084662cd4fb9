namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Told when a popup window that showed a symbol closes.
    /// </summary>
    public interface IPopupStatusCallback
    {
        void OnPopupClosed(aaShowPopupInfo popupInfo);
    }
}
