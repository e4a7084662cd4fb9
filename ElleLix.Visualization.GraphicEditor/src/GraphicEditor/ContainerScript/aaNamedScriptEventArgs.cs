using System;
using System.Collections;

namespace ElleLix.Visualization.GraphicEditor.ContainerScript
{
    /// <summary>
    /// What happened to a container's named scripts.
    /// </summary>
    public enum NSAction
    {
        NamedScriptsSave
    }

    /// <summary>
    /// The named scripts of a container after the script editor changed them, and what it did.
    /// </summary>
    public class aaNamedScriptEventArgs : EventArgs
    {
        public aaNamedScriptEventArgs(SortedList namedScripts, NSAction action)
        {
            NamedScripts = namedScripts;
            Action = action;
        }

        public SortedList NamedScripts { get; private set; }

        public NSAction Action { get; private set; }
    }
}
