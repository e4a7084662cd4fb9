using System;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The IT view application the element browser works in: a reference is bound to it when its
    /// first part names the view application the browser last worked in ("App.Tag").
    /// </summary>
    public static class ITVAppWrapper
    {
        public static bool IsValidITVAppReference(aaGalaxyBrowserInitialization init)
        {
            string reference = init.InitialSelection ?? string.Empty;
            using (aaElementBrowserInitialStateManager manager = new aaElementBrowserInitialStateManager())
            {
                string application = manager.LastSelectedITVApp;
                return application.Length > 0 && reference.StartsWith(application + ".", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
