// Stand-in for the IDE's galaxy browser, which is not part of this repository: a dialog over the galaxy proxy stand-in's repository.
namespace ElleLix.IDE.GalaxyBrowser.Public
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using ElleLix.Configuration.GalaxyGraphics;
    using ElleLix.Core;
    using ElleLix.IDE.Extensibility;
    using ElleLix.IDE.GalaxyBrowser.Common;
    using ElleLix.IDE.GalaxyBrowser.Extensibility;
    using GalaxyProxy;

    /// <summary>
    /// The IDE's pages for the tags of a view application and of an edge device (not offered by
    /// this browser).
    /// </summary>
    public static class TagBrowserControl
    {
        public static readonly Guid GUID = new Guid("2C7E9A54-4D5B-4E51-9F05-0D3C6B1A7E01");

        public const string TagBrowserString = "TagBrowserControl";
    }

    public static class EdgeTagBrowserControl
    {
        public static readonly Guid GUID = new Guid("2C7E9A54-4D5B-4E51-9F05-0D3C6B1A7E02");
    }

    /// <summary>
    /// References as the tag database writes them.
    /// </summary>
    public static class TagDataBaseWrapper
    {
        /// <summary>
        /// The namespace references of the galaxy are in by default ("Galaxy" in "Galaxy:Tank1.Level").
        /// </summary>
        public static string DefaultNamespace { get; set; } = string.Empty;

        /// <summary>
        /// The reference without the default namespace before it.
        /// </summary>
        public static string ResolveWithoutDefaultNamspaceReference(string reference)
        {
            string prefix = DefaultNamespace + ":";
            return DefaultNamespace.Length > 0 && reference.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? reference.Substring(prefix.Length) : reference;
        }
    }

    /// <summary>
    /// The galaxy browser over a repository of the galaxy proxy stand-in: an attributes page
    /// (the objects and their attributes), a graphics page (the visual elements), an objects page
    /// and the pages plugged in from other assemblies.
    /// </summary>
    public class GalaxyBrowser : IGalaxyBrowser
    {
        public static readonly Guid AttributeBrowserGuid = new Guid("2C7E9A54-4D5B-4E51-9F05-0D3C6B1A7E03");

        public static readonly Guid GraphicBrowserGuid = new Guid("2C7E9A54-4D5B-4E51-9F05-0D3C6B1A7E04");

        public static readonly Guid GObjectBrowserGuid = new Guid("2C7E9A54-4D5B-4E51-9F05-0D3C6B1A7E05");

        public GalaxyBrowser(GalaxyRepository repository)
        {
            Repository = repository;
        }

        public GalaxyRepository Repository { get; private set; }

        public Guid DefaultAttributeBrowserControlGuid
        {
            get { return AttributeBrowserGuid; }
        }

        public Guid DefaultGraphicBrowserControlGuid
        {
            get { return GraphicBrowserGuid; }
        }

        public Guid DefaultGObjectBrowserControlGuid
        {
            get { return GObjectBrowserGuid; }
        }

        public IVisualElementFilter CreateVisualElementFilter(out ERRORCODE errorCode, out string errorMessage)
        {
            errorCode = ERRORCODE.ERRORCODE_SUCCESS;
            errorMessage = string.Empty;
            return new VisualElementFilter();
        }

        public bool BrowseGalaxy(IBrowserInitialState initialState, out IaaReturnValues returnValues)
        {
            using (GalaxyBrowserDialog dialog = new GalaxyBrowserDialog(this, initialState))
            {
                returnValues = dialog.ShowDialog() == DialogResult.OK ? dialog.Result : null;
                return returnValues != null;
            }
        }
    }

    /// <summary>
    /// The browser's window: a tab for each page asked for, OK and Cancel, a status bar.
    /// </summary>
    public class GalaxyBrowserDialog : Form, IaaBrowserContainer, IaaServiceProvider, IaaStatusbar
    {
        private class BrowserReturnValues : IaaReturnValues
        {
            public object[] ReturnValues { get; set; }
        }

        private class GraphicItemReference : IGraphicItemReference
        {
            public string Reference { get; set; }

            public string VisualElementType { get; set; }
        }

        private class GObjectReference : IGObjectReference
        {
            public string Reference { get; set; }
        }

        private readonly GalaxyBrowser m_browser;
        private readonly TabControl m_tabs = new TabControl();
        private readonly Button m_ok = new Button();
        private readonly Button m_cancel = new Button();
        private readonly StatusStrip m_statusStrip = new StatusStrip();
        private aaBaseBrowserControl m_activePage;

        public event OnAcceptEventHandler ContainerAccept;

        public GalaxyBrowserDialog(GalaxyBrowser browser, IBrowserInitialState initialState)
        {
            m_browser = browser;
            Text = "Galaxy Browser";
            ClientSize = new Size(640, 460);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            m_tabs.Name = "m_tabs";
            m_tabs.SetBounds(8, 8, 624, 384);
            m_tabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_ok.Name = "m_ok";
            m_ok.Text = "OK";
            m_ok.SetBounds(476, 400, 75, 24);
            m_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_ok.Click += OnOK;
            m_cancel.Name = "m_cancel";
            m_cancel.Text = "Cancel";
            m_cancel.DialogResult = DialogResult.Cancel;
            m_cancel.SetBounds(557, 400, 75, 24);
            m_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            foreach (string pane in new[] { "defaultpane", "statuspane1", "statuspane2" })
                m_statusStrip.Items.Add(new ToolStripStatusLabel { Name = pane });
            Controls.AddRange(new Control[] { m_tabs, m_ok, m_cancel, m_statusStrip });
            AcceptButton = m_ok;
            CancelButton = m_cancel;

            List<IBrowserExtensionInfo> excluded = (initialState.ExcludedExtensions ?? new IBrowserExtensionInfo[0]).ToList();
            foreach (IBrowserExtensionInfo extension in initialState.IncludedExtensions ?? new IBrowserExtensionInfo[0])
            {
                if (excluded.Exists(e => e.ExtensionGuid == extension.ExtensionGuid))
                    continue;
                Control page = CreatePage(extension);
                if (page == null)
                    continue;
                TabPage tab = new TabPage(page.Text) { Name = extension.ExtensionGuid.ToString(), Tag = page };
                page.Dock = DockStyle.Fill;
                tab.Controls.Add(page);
                m_tabs.TabPages.Add(tab);
                if (extension.ExtensionGuid == initialState.DefaultExtension)
                    m_tabs.SelectedTab = tab;
            }
            m_tabs.SelectedIndexChanged += (sender, e) => ActivateSelectedPage();
        }

        /// <summary>
        /// What OK returned.
        /// </summary>
        public IaaReturnValues Result { get; private set; }

        public bool AcceptEnabled
        {
            get { return m_ok.Enabled; }
            set { m_ok.Enabled = value; }
        }

        public DialogResult ContainerDialogResult { get; set; }

        public aaStatusbarPanels Panels
        {
            get { return new aaStatusbarPanels(m_statusStrip); }
        }

        public IaaServices Services
        {
            get { return null; }
        }

        public void UnregisterService(Type serviceType)
        {
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IaaBrowserContainer) || serviceType == typeof(IaaStatusbar) ? this : null;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ActivateSelectedPage();
        }

        private void ActivateSelectedPage()
        {
            if (m_activePage != null)
                m_activePage.OnDeActivated();
            m_activePage = m_tabs.SelectedTab != null ? m_tabs.SelectedTab.Tag as aaBaseBrowserControl : null;
            AcceptEnabled = true;
            if (m_activePage != null)
                m_activePage.OnActivated();
        }

        /// <summary>
        /// The page of an extension: the attributes or graphics page, or the page plugged in from
        /// its assembly; null for a page this browser does not have.
        /// </summary>
        private Control CreatePage(IBrowserExtensionInfo extension)
        {
            if (extension.ExtensionGuid == GalaxyBrowser.AttributeBrowserGuid)
                return CreateAttributePage(extension);
            if (extension.ExtensionGuid == GalaxyBrowser.GraphicBrowserGuid)
                return CreateGraphicPage(extension);
            if (extension.ExtensionGuid == GalaxyBrowser.GObjectBrowserGuid)
                return CreateObjectPage(extension);
            if (string.IsNullOrEmpty(extension.ExternalAssembly))
                return null;
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == extension.ExternalAssembly)
                                ?? Assembly.Load(extension.ExternalAssembly);
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Types built on libraries this process lacks (WPF under Mono) are left out.
                types = ex.Types.Where(t => t != null).ToArray();
            }
            Type pageType = types.FirstOrDefault(t => t.GetCustomAttributes(typeof(aaPluginAttribute), false)
                                .Cast<aaPluginAttribute>().Any(p => p.Guid == extension.ExtensionGuid));
            if (pageType == null)
                return null;
            aaBaseBrowserControl plugin = (aaBaseBrowserControl)Activator.CreateInstance(pageType);
            plugin.m_InitialParameters = extension.InitializeParam;
            plugin.Initialize(this);
            return plugin;
        }

        /// <summary>
        /// The objects of the galaxy (or the filter's object) with their attributes; the initial
        /// selection marked.
        /// </summary>
        private Control CreateAttributePage(IBrowserExtensionInfo extension)
        {
            IAttributeInitializeParams parameters = extension.InitializeParam as IAttributeInitializeParams;
            IAttributeCustomFilter filter = extension.Filter as IAttributeCustomFilter;
            string objectName = filter != null && filter.ObjectFilter != null ? filter.ObjectFilter.ObjectName : null;
            TreeView tree = new TreeView { Name = "m_attributeTree", Text = "Attributes", HideSelection = false };
            foreach (GalaxyObject galaxyObject in m_browser.Repository.Objects)
            {
                if (!string.IsNullOrEmpty(objectName) && filter.ObjectFilter.BrowseScope == EBrowseScope.ObjectsOnlyFiltered
                    && !string.Equals(objectName, galaxyObject.TagName, StringComparison.OrdinalIgnoreCase))
                    continue;
                TreeNode objectNode = tree.Nodes.Add(galaxyObject.TagName, galaxyObject.TagName);
                foreach (string attribute in galaxyObject.AttributeNames)
                {
                    TreeNode attributeNode = objectNode.Nodes.Add(attribute, attribute);
                    attributeNode.Tag = galaxyObject.TagName + "." + attribute;
                    if (parameters != null && string.Equals(parameters.InitialSelection, (string)attributeNode.Tag, StringComparison.OrdinalIgnoreCase))
                        tree.SelectedNode = attributeNode;
                }
            }
            tree.ExpandAll();
            return tree;
        }

        /// <summary>
        /// The visual elements of the galaxy.
        /// </summary>
        private Control CreateGraphicPage(IBrowserExtensionInfo extension)
        {
            ListBox list = new ListBox { Name = "m_graphicList", Text = "Graphics" };
            foreach (VisualElement element in m_browser.Repository.VisualElements)
                list.Items.Add(element.FullName);
            return list;
        }

        /// <summary>
        /// The objects of the galaxy, the initial selection marked.
        /// </summary>
        private Control CreateObjectPage(IBrowserExtensionInfo extension)
        {
            IGObjectInitializeParams parameters = extension.InitializeParam as IGObjectInitializeParams;
            ListBox list = new ListBox { Name = "m_objectList", Text = "Objects" };
            foreach (GalaxyObject galaxyObject in m_browser.Repository.Objects)
                list.Items.Add(galaxyObject.TagName);
            if (parameters != null && !string.IsNullOrEmpty(parameters.InitialSelection))
                list.SelectedItem = parameters.InitialSelection;
            return list;
        }

        private void OnOK(object sender, EventArgs e)
        {
            Control page = m_tabs.SelectedTab != null ? (Control)m_tabs.SelectedTab.Tag : null;
            TreeView tree = page as TreeView;
            ListBox list = page as ListBox;
            if (tree != null && tree.SelectedNode != null && tree.SelectedNode.Tag != null)
                Result = new BrowserReturnValues { ReturnValues = new string[] { (string)tree.SelectedNode.Tag } };
            else if (tree != null && tree.SelectedNode != null)
                Result = new BrowserReturnValues { ReturnValues = new string[] { tree.SelectedNode.Text } };
            else if (list != null && list.SelectedItem != null && list.Name == "m_objectList")
                Result = new BrowserReturnValues { ReturnValues = new IGObjectReference[] { new GObjectReference { Reference = (string)list.SelectedItem } } };
            else if (list != null && list.SelectedItem != null)
                Result = new BrowserReturnValues { ReturnValues = new IGraphicItemReference[] { new GraphicItemReference { Reference = (string)list.SelectedItem, VisualElementType = "Symbol" } } };
            else if (page is aaBaseBrowserControl && ContainerAccept != null)
            {
                ContainerDialogResult = DialogResult.None;
                ContainerAccept(this, EventArgs.Empty);
                if (ContainerDialogResult == DialogResult.OK)
                    Result = new BrowserReturnValues { ReturnValues = ((aaBaseBrowserControl)page).m_ReturnValues };
            }
            if (Result != null)
                DialogResult = DialogResult.OK;
        }
    }
}
