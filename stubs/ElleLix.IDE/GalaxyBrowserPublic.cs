// Stand-in for the IDE's galaxy browser, which is not part of this repository: the settings a browser page is opened with.
namespace ElleLix.IDE.GalaxyBrowser.Public
{
    using System;
    using ElleLix.IDE.GalaxyBrowser.Common;

    public class ObjectFilter : IObjectFilter
    {
        public string ObjectName { get; set; }

        public EDefaultDisplayScope DefaultDisplayScope { get; set; }

        public EBrowseScope BrowseScope { get; set; }
    }

    public class AttributeInitializeParams : IAttributeInitializeParams
    {
        public string InitialSelection { get; set; } = string.Empty;

        public bool WantMultiSelection { get; set; }

        public bool IsDetailView { get; set; }
    }

    public class AttributeCustomFilter : IAttributeCustomFilter
    {
        public string FilterName { get; set; }

        public IObjectFilter ObjectFilter { get; set; }

        public FilterFields AttrFilter { get; set; }
    }

    public class GraphicInitializeParams : IGraphicInitializeParams
    {
        public string InitialSelection { get; set; } = string.Empty;

        public bool WantMultiSelection { get; set; }

        public int ViewsMask { get; set; }

        public EViewType DefaultView { get; set; }
    }

    public class GraphicCustomFilter : IGraphicCustomFilter
    {
        public string FilterName { get; set; }

        public IObjectFilter ObjectFilter { get; set; }

        public VisualElementFilters VEFilters { get; set; }
    }

    public class BrowserExtensionInfo : IBrowserExtensionInfo
    {
        public BrowserExtensionInfo()
        {
        }

        public BrowserExtensionInfo(Guid extensionGuid, object initializeParams, object customFilter)
        {
            ExtensionGuid = extensionGuid;
            InitializeParam = initializeParams;
            Filter = customFilter;
        }

        public Guid ExtensionGuid { get; set; }

        public object InitializeParam { get; set; }

        public object Filter { get; set; }

        public string ExternalAssembly { get; set; }
    }

    public class BrowserInitialState : IBrowserInitialState
    {
        public BrowserInitialState()
        {
        }

        public BrowserInitialState(EBrowserExtensionMask mask, IBrowserExtensionInfo[] included, IBrowserExtensionInfo[] excluded, Guid defaultExtension)
        {
            BrowserExtensionMask = mask;
            IncludedExtensions = included;
            ExcludedExtensions = excluded;
            DefaultExtension = defaultExtension;
        }

        public EBrowserExtensionMask BrowserExtensionMask { get; set; }

        public IBrowserExtensionInfo[] IncludedExtensions { get; set; }

        public IBrowserExtensionInfo[] ExcludedExtensions { get; set; }

        public Guid DefaultExtension { get; set; }
    }

    public class GObjectInitializeParams : IGObjectInitializeParams
    {
        public string InitialSelection { get; set; } = string.Empty;

        public bool WantMultiSelection { get; set; }
    }

    public class GObjectCustomFilter : IGObjectCustomFilter
    {
        public IObjectFilter ObjectFilter { get; set; }
    }
}
