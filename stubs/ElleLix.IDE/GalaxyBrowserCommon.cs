// Stand-in for the IDE's galaxy browser, which is not part of this repository: what a browsing is asked for and what it returns.
namespace ElleLix.IDE.GalaxyBrowser.Common
{
    using System;
    using ElleLix.Core;

    /// <summary>
    /// Which pages the browser offers: those listed as included.
    /// </summary>
    [Flags]
    public enum EBrowserExtensionMask
    {
        BEM_NONE = 0,
        Undefined = 0,
        AttributeBrowser = 1,
        GraphicBrowser = 2,
        BEM_INCLUDED_EXTENSIONS = 4,
        BROWSER_EXTENSION_INCLUDED = 4,
        EBrowserExtensionMask_General = 8
    }

    /// <summary>
    /// Which objects an attribute page lists: those of the galaxy, or the filter's object alone
    /// (with what it contains).
    /// </summary>
    public enum EBrowseScope
    {
        BROWSE_LOCAL_GALAXY,
        EBrowseScope_OnlyLocal,
        TemplatesAndGlobAndBuiltIn,
        ObjectsOnlyFiltered,
        SELF_AND_HIERARCHY
    }

    public enum EDefaultDisplayScope
    {
        All,
        Instance
    }

    [Flags]
    public enum EViewType
    {
        GraphicHierarchyView = 1,
        ObjectHierarchyView = 2,
        ObjectGraphicHierarchyView = 4
    }

    public interface IObjectFilter
    {
        string ObjectName { get; set; }

        EDefaultDisplayScope DefaultDisplayScope { get; set; }

        EBrowseScope BrowseScope { get; set; }
    }

    /// <summary>
    /// The attribute categories an attribute page lists; null for all.
    /// </summary>
    public class FilterFields
    {
        public string[] Category { get; set; }
    }

    public interface IAttributeInitializeParams
    {
        string InitialSelection { get; set; }

        bool WantMultiSelection { get; set; }

        bool IsDetailView { get; set; }
    }

    public interface IAttributeCustomFilter
    {
        string FilterName { get; set; }

        IObjectFilter ObjectFilter { get; set; }

        FilterFields AttrFilter { get; set; }
    }

    public interface IGraphicInitializeParams
    {
        string InitialSelection { get; set; }

        bool WantMultiSelection { get; set; }

        int ViewsMask { get; set; }

        EViewType DefaultView { get; set; }
    }

    public interface IGraphicCustomFilter
    {
        string FilterName { get; set; }

        IObjectFilter ObjectFilter { get; set; }

        VisualElementFilters VEFilters { get; set; }
    }

    public class VisualElementFilters
    {
        public ElleLix.Configuration.GalaxyGraphics.IVisualElementFilter VEFilter { get; set; }
    }

    /// <summary>
    /// A page of the browser: its ID, what it starts with and filters by, and the assembly it
    /// comes from when the browser does not have it.
    /// </summary>
    public interface IBrowserExtensionInfo
    {
        Guid ExtensionGuid { get; set; }

        object InitializeParam { get; set; }

        object Filter { get; set; }

        string ExternalAssembly { get; set; }
    }

    public interface IBrowserInitialState
    {
        EBrowserExtensionMask BrowserExtensionMask { get; set; }

        IBrowserExtensionInfo[] IncludedExtensions { get; set; }

        IBrowserExtensionInfo[] ExcludedExtensions { get; set; }

        Guid DefaultExtension { get; set; }
    }

    /// <summary>
    /// What the browser returns: the references picked (strings, or graphic or object references).
    /// </summary>
    public interface IaaReturnValues
    {
        object[] ReturnValues { get; }
    }

    /// <summary>
    /// A visual element picked on the graphics page.
    /// </summary>
    public interface IGraphicItemReference
    {
        string Reference { get; }

        string VisualElementType { get; }
    }

    /// <summary>
    /// What the objects page starts with.
    /// </summary>
    public interface IGObjectInitializeParams
    {
        string InitialSelection { get; set; }

        bool WantMultiSelection { get; set; }
    }

    /// <summary>
    /// Which objects the objects page lists.
    /// </summary>
    public interface IGObjectCustomFilter
    {
        IObjectFilter ObjectFilter { get; set; }
    }

    /// <summary>
    /// An object picked.
    /// </summary>
    public interface IGObjectReference
    {
        string Reference { get; }
    }

    /// <summary>
    /// The IDE's galaxy browser.
    /// </summary>
    public interface IGalaxyBrowser
    {
        Guid DefaultAttributeBrowserControlGuid { get; }

        Guid DefaultGraphicBrowserControlGuid { get; }

        Guid DefaultGObjectBrowserControlGuid { get; }

        ElleLix.Configuration.GalaxyGraphics.IVisualElementFilter CreateVisualElementFilter(out ERRORCODE errorCode, out string errorMessage);

        /// <summary>
        /// Shows the browser with the pages asked for; false, with no values, when it is left
        /// without picking.
        /// </summary>
        bool BrowseGalaxy(IBrowserInitialState initialState, out IaaReturnValues returnValues);
    }
}
