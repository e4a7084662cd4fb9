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

    public class ObjectFilter : IObjectFilter
    {
        public string ObjectName { get; set; }

        public EDefaultDisplayScope DefaultDisplayScope { get; set; }

        public EBrowseScope BrowseScope { get; set; }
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

    public class AttributeInitializeParams : IAttributeInitializeParams
    {
        public string InitialSelection { get; set; } = string.Empty;

        public bool WantMultiSelection { get; set; }

        public bool IsDetailView { get; set; }
    }

    public interface IAttributeCustomFilter
    {
        string FilterName { get; set; }

        IObjectFilter ObjectFilter { get; set; }

        FilterFields AttrFilter { get; set; }
    }

    public class AttributeCustomFilter : IAttributeCustomFilter
    {
        public string FilterName { get; set; }

        public IObjectFilter ObjectFilter { get; set; }

        public FilterFields AttrFilter { get; set; }
    }

    public interface IGraphicInitializeParams
    {
        string InitialSelection { get; set; }

        bool WantMultiSelection { get; set; }

        int ViewsMask { get; set; }

        EViewType DefaultView { get; set; }
    }

    public class GraphicInitializeParams : IGraphicInitializeParams
    {
        public string InitialSelection { get; set; } = string.Empty;

        public bool WantMultiSelection { get; set; }

        public int ViewsMask { get; set; }

        public EViewType DefaultView { get; set; }
    }

    public interface IGraphicCustomFilter
    {
        string FilterName { get; set; }

        IObjectFilter ObjectFilter { get; set; }

        VisualElementFilters VEFilters { get; set; }
    }

    public class GraphicCustomFilter : IGraphicCustomFilter
    {
        public string FilterName { get; set; }

        public IObjectFilter ObjectFilter { get; set; }

        public VisualElementFilters VEFilters { get; set; }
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

        object InitializeParams { get; set; }

        object CustomFilter { get; set; }

        string ExternalAssembly { get; set; }
    }

    public class BrowserExtensionInfo : IBrowserExtensionInfo
    {
        public BrowserExtensionInfo()
        {
        }

        public BrowserExtensionInfo(Guid extensionGuid, object initializeParams, object customFilter)
        {
            ExtensionGuid = extensionGuid;
            InitializeParams = initializeParams;
            CustomFilter = customFilter;
        }

        public Guid ExtensionGuid { get; set; }

        public object InitializeParams { get; set; }

        public object CustomFilter { get; set; }

        public string ExternalAssembly { get; set; }
    }

    public interface IBrowserInitialState
    {
        EBrowserExtensionMask BrowserExtensionMask { get; set; }

        IBrowserExtensionInfo[] IncludedExtensions { get; set; }

        IBrowserExtensionInfo[] ExcludedExtensions { get; set; }

        Guid DefaultExtension { get; set; }
    }

    public class BrowserInitialState : IBrowserInitialState
    {
        public EBrowserExtensionMask BrowserExtensionMask { get; set; }

        public IBrowserExtensionInfo[] IncludedExtensions { get; set; }

        public IBrowserExtensionInfo[] ExcludedExtensions { get; set; }

        public Guid DefaultExtension { get; set; }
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

        ElleLix.Configuration.GalaxyGraphics.IVisualElementFilter CreateVisualElementFilter(out ERRORCODE errorCode, out string errorMessage);

        /// <summary>
        /// Shows the browser with the pages asked for; false, with no values, when it is left
        /// without picking.
        /// </summary>
        bool BrowseGalaxy(IBrowserInitialState initialState, out IaaReturnValues returnValues);
    }
}
