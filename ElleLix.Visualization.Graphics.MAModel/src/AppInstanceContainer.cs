using System.Collections;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using ElleLix.Visualization.Graphics.Common;
using ElleLix.Visualization.Graphics.MACommon;
using ElleLix.Visualization.Graphics.MAInTouchSupport;
using ElleLix.Visualization.Graphics.MASupportLibraries;

namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// Container for layouts and screens.
    /// </summary>
    public class AppInstanceContainer : ContainerBase, IMAContainer
    {
        /// <summary>
        /// Load the screen or layout resource.
        /// </summary>
        /// <param name="instance">Instance name.</param>
        /// <param name="symbol">Full url to screen or layout resource.</param>
        /// <param name="owningObject">OwningObject</param>
        /// <param name="customProperties">Custom properties.</param>
        public override void Load(string instance, string symbol, string owningObject, Collection<CustomPropertyData> customProperties)
        {
            // Only logs; nothing is loaded here. instance and symbol may be null.
            MADiagnostics.LogTrace("[ScreenContainer] Loading screen/layout with instance name: " + (instance ?? "NULL") + " symbol name: " + (symbol ?? "NULL"));
        }

        /// <summary>
        /// Called by object proxy to start loading of data.
        /// </summary>
        public override void Start()
        {
            MADiagnostics.LogTrace("[ScreenContainer] Starting screen/layout.");
        }

        /// <summary>
        /// Stop anything running e.g. animation.
        /// OnVBForm_Shutdown of a layout or a screen
        /// called the root's unload ScreenShutdown script.
        /// </summary>
        /// <returns>True if the container has been stopped. False if not.</returns>
        public override bool Stop()
        {
            MADiagnostics.LogTrace("[ScreenContainer] Stopping screen/layout.");

            // Always reports stopped, since this container runs nothing.
            return true;
        }

        /// <summary>
        /// Get Navigation action node by name
        /// </summary>
        /// <param name="name">The name of node to get</param>
        /// <returns>the Navigation node in XML format</returns>
        public override string GetNavigationNode(string name)
        {
            // The name goes straight to NavigationHelper, and its result is returned unchanged.
            return NavigationHelper.GetNavigationActions(name);
        }

        /// <summary>
        /// Gets table of credential names for display object to get name/value pairs.
        /// </summary>
        /// <param name="keyList">List of credential name that is given by graphic code.</param>
        /// <returns>Return a ArrayList of string.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public override ArrayList GetCredentials(ArrayList keyList)
        {
            // keyList must be non-null. Each entry is fixed text followed by the key, not an
            // encoded credential, with one entry per key in the same order.
            ArrayList retList = new ArrayList();
            for (int i = 0; i < keyList.Count; i++)
            {
                retList.Add(@"Base 64 value string for credential : " + keyList[i]);
            }

            return retList;
        }
    }
}
