/*
 * Contract for picking a project folder from a name-to-folder map.
 */
using System.Collections.Generic;

namespace ProjectBrowser
{
    using System.Windows.Forms;

    interface IProjectBrowser
    {
        string BrowseProject(Dictionary<string, string> projects);
    }
}
