using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

using ElleLix.IDE.GalaxyBrowser.Common;
using ElleLix.IDE.GalaxyBrowser.Public;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Configuration;
using ElleLix.Configuration.GalaxyGraphics;
using ElleLix.Core;
using ElleLix.ConfigAssociationHelper;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Opens the galaxy browser on the page that fits the edit type, and remembers the last picked
    /// item and page between launches.
    /// </summary>
    internal class aaGalaxyBrowser
    {
        #region Methods

        /// <summary>
        /// Launches the galaxy browser for attribute selection
        /// Use <seealso cref="ElleLix.Visualization.GraphicLibrary.aaExpressionEditor"/> PopulateEditorAttributes() method
        /// to populate expression editors
        /// </summary>
        /// <param name="init">
        /// Initialization object containing all parameters necessary to launch
        /// galaxy browser correctly
        /// </param>
        /// <returns>
        /// Attribute at a specific hierarchy level since object only selection is not an
        /// option.
        /// </returns>
        internal static string ShowGalaxyBrowser(aaGalaxyBrowserInitialization init)
        {
            Guid returnView;

            IaaReturnValues selectedValues = BrowserGalaxy(init, out returnView);
            if (selectedValues == null)
            {
                // An empty string means the dialog was cancelled, failed or was not connected.
                return string.Empty;
            }

            string referenceString = GetReferencesForSingleSelect(init, selectedValues, returnView);
            // The chosen reference is returned without its default namespace prefix.
            return TagDataBaseWrapper.ResolveWithoutDefaultNamspaceReference(referenceString);
        }

        /// <summary>
        /// Launches the galaxy browser for multi-tag selection
        /// Use <seealso cref="ElleLix.Visualization.GraphicLibrary.aaExpressionEditor"/> PopulateEditorAttributes() method
        /// to populate expression editors
        /// </summary>
        /// <param name="init">
        /// Initialization object containing all parameters necessary to launch
        /// galaxy browser correctly
        /// </param>
        /// <returns>
        /// List of selected attribute reference strings.
        /// </returns>
        internal static List<string> ShowGalaxyBrowserMultiSelect(aaGalaxyBrowserInitialization init)
        {
            List<string> attribReferences = new List<string>();
            Guid returnView;

            IaaReturnValues selectedValues = BrowserGalaxy(init, out returnView);
            if (selectedValues == null)
            {
                // An empty list means the dialog was cancelled, failed or was not connected.
                return attribReferences;
            }

            attribReferences = GetReferencesForMultiSelect(init, selectedValues, returnView);
            return attribReferences;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Checks the HKEY_LOCAL_MACHINE registry whether the IsAssociation flag is set or not
        /// </summary>
        /// <returns>
        /// Returns value of IsAssociation registry flag.
        /// </returns> 
        private static bool IsAssociationEnabled()
        {
            int value = 0;
            // OpenSubKey returns null when the key is missing, which leaves the flag at 0.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ElleLix\Framework\");
            if (key != null)
            {
                // The value must be stored as a DWORD for the Int32 cast. A missing value defaults
                // to 0.
                value = (Int32)key.GetValue("IsAssociation", 0);
                key.Close();
            }

            return (value == 1) ? true : false;
        }
        /// <summary>
        /// Launches GalaxyBrowser for Attribute, Graphic or Element.
        /// </summary>
        /// <param name="init">AnimationEditor Browser initializer</param>
        /// <param name="lastSelectedPage">Last selected page</param>
        /// <returns>Returns GalaxyBrowser return object if the GalaxyBrowser is connected and dialog is returned with Ok button.</returns>
        private static IaaReturnValues BrowserGalaxy(aaGalaxyBrowserInitialization init, out Guid lastSelectedPage)
        {
            IaaReturnValues returnValue = null;
            lastSelectedPage = Guid.Empty;

            // Without a browser connection the user is told and nothing is opened. The null return
            // is treated as a cancel by both public entry points.
            if (init == null || init.GalaxyBrowser == null)
            {
                MessageBox.Show(aaGraphicEditorResource.GetString("Browser.NotConnected"));
                return returnValue;
            }

            // Retrieve last selected item if one is not already selected
            using (aaElementBrowserInitialStateManager manager = new aaElementBrowserInitialStateManager())
            {
                // InitialSelection is read before the try block, so it must not be null here. An
                // empty selection is replaced by the remembered last item.
                if (init.InitialSelection.Length == 0)
                {
                    init.InitialSelection = manager.LastSelectedItem;
                }

                // The remembered page is used only to pick the default tab in the expression path.
                // It is also handed back to the caller, which persists it again after parsing.
                lastSelectedPage = manager.LastViewedPage;
            }

            try
            {
                IBrowserInitialState browserInitialState = new BrowserInitialState();

                // For Selection of Symbol / Template Object, only symbols want to show so
                // filter out by creating a ObjectFilter.

                browserInitialState.BrowserExtensionMask = 0;
                browserInitialState.ExcludedExtensions = null;

                IObjectFilter objFilter = new ObjectFilter();

                // We don't know whether the object will be an ElleLix symbol object or a template object, so use
                // the tag name specified and both template and symbol will be displayed if their tagname matches.
                // This should not result in symbols and templates with the same name
                if (init.LaunchPoint == aaLaunchPoint.AutomationObject ||
                    init.LaunchPoint == aaLaunchPoint.TemplateObject)
                {
                    // Both templates and symbols whose tag name matches are shown.
                    objFilter.ObjectName = init.TagName;

                    //for object override
                    objFilter.DefaultDisplayScope = EDefaultDisplayScope.Instance;

                    // We don't know whether the object will be an ElleLix symbol object or a template object, so use
                    // the most generic filter. This currently will display all objects
                    if (init.IsObjectSymbol == true)
                    {
                        // An object symbol is browsed among templates, globals and built-ins.
                        // Otherwise only filtered object instances are shown.
                        objFilter.BrowseScope = EBrowseScope.TemplatesAndGlobAndBuiltIn;
                    }
                    else
                    {
                        objFilter.BrowseScope = EBrowseScope.ObjectsOnlyFiltered;
                    }
                }
                else if (init.LaunchPoint == aaLaunchPoint.VisualElementLibrary)
                {
                    // Association is off unless the registry flag is exactly 1. Off shows
                    // templates, globals and built-ins instead of filtered instances.
                    if (IsAssociationEnabled() == false)
                    {
                        objFilter.BrowseScope = EBrowseScope.TemplatesAndGlobAndBuiltIn;
                    }
                    else
                    {
                        objFilter.DefaultDisplayScope = EDefaultDisplayScope.Instance;
                        objFilter.BrowseScope = EBrowseScope.ObjectsOnlyFiltered;

                        IGalaxyConfiguration galaxyConfiguration = init.GalaxyConfiguration;

                        // The galaxy proxy is cast to IGObjectInfo only to get the galaxy name for
                        // the association helper.
                        object galaxyProxy = galaxyConfiguration.GetGalaxyProxy();
                        string galaxyName = ((IGObjectInfo)(galaxyProxy)).TagName;
                        IGObjectInfo objectInfoObject = galaxyConfiguration.GetGObjectInfoFromName(init.TagName, (ElleLix.Core.Namespace)ElleLix.Core.Namespace.User);
                        AssociationHelper associationHelper = new AssociationHelper();
                        string[] attribute = null;
                        if (associationHelper != null && objectInfoObject != null)
                        {
                            associationHelper.InitializeProxy(galaxyName);
                            // Left handles of the object named by TagName in the User namespace.
                            // They stay null when that object is not found.
                            attribute = associationHelper.GetLeftHandles(objectInfoObject.Id);
                        }
                        // The first left handle narrows the object filter to the associated
                        // object. An empty first handle leaves ObjectName unset.
                        if (attribute != null && attribute[0] != (String.Empty))
                        {
                            objFilter.ObjectName = attribute[0];
                        }
                    }
                }                
                switch (init.ExpressionEditType)
                {
                    case aaExpressionEditType.Expression:
                    case aaExpressionEditType.AttributeReference:
                        {
                            IAttributeInitializeParams galaxyParams =
                                new AttributeInitializeParams();
                            galaxyParams.InitialSelection = init.InitialSelection;

                            // This works for both expression and attribute reference
                            galaxyParams.WantMultiSelection = init.WantMultiSelection;
                            
                            // Setup Attribute Filter
                            IAttributeCustomFilter galaxyAttributeFilter =
                                new AttributeCustomFilter();
                            galaxyAttributeFilter.FilterName = String.Empty;
                            galaxyAttributeFilter.ObjectFilter = objFilter;

                            // Attribute Filter (only for Expression)
                            if (init.AttributeFilterType == aaAttributeFilterType.Expression)
                            {
                                // Only the Expression filter type restricts the page to these
                                // writable and browsable categories. Other types keep an unnamed
                                // filter with no attribute categories.
                                FilterFields writableFilter = new FilterFields();
                                writableFilter.Category = new string[] { 
                                    "Writeable_U",
                                    "Writeable_S",
                                    "Writeable_US",
                                    "Writeable_UC",
                                    "Writeable_USC",
                                    "Writeable_UC_Lockable",
                                    "Writeable_USC_Lockable",
                                    "SystemInternal_Browsable"
                                };

                                // Set name for display in browser page
                                galaxyAttributeFilter.FilterName = aaGraphicEditorResource.GetString(("Browser.WritableAttributes"));
                                galaxyAttributeFilter.AttrFilter = writableFilter;
                            }
                          

                            // Extension for Attribute/Expression Browsing
                            IBrowserExtensionInfo attributeExtension =
                                new BrowserExtensionInfo(init.GalaxyBrowser.DefaultAttributeBrowserControlGuid,
                                    galaxyParams, galaxyAttributeFilter);


                            aaElementBrowserControlInitialization aaParams =
                                new aaElementBrowserControlInitialization(
                                    init.GraphicElement,
                                    init.GraphicName,
                                    init.InitialSelection,
                                    init.CompileContext,
                                    init.ElementBrowserDisplayType,
                                    init.WantMultiSelection);

                            IBrowserExtensionInfo bbParams =
                                new BrowserExtensionInfo(TagBrowserControl.GUID,
                                    galaxyParams, null);

                            IBrowserExtensionInfo edgeParams =
                                new BrowserExtensionInfo(EdgeTagBrowserControl.GUID,
                                    galaxyParams, null);

                            IBrowserExtensionInfo elementParams =
                                new BrowserExtensionInfo(
                                    aaElementBrowserControl.GUID,
                                    aaParams, null);
                            // The element page is hosted by the browser but implemented in this
                            // assembly, so the browser is told which assembly to load it from.
                            elementParams.ExternalAssembly =
                                Assembly.GetExecutingAssembly().FullName;

                            // Add elements to expression only
                            if (init.GraphicElement != null && init.ElementBrowserDisplayType != aaElementBrowserDisplayType.None)
                            {
                                string initSelection = init.InitialSelection;

                                browserInitialState.IncludedExtensions =
                                    new IBrowserExtensionInfo[] { attributeExtension, elementParams, bbParams ,edgeParams };

                                // The flag is read from AppDomain data. "as" gives null when it is
                                // absent or not a bool, and null takes the non-edge path.
                                Nullable<Boolean> isEdge = AppDomain.CurrentDomain.GetData("isEdge") as Nullable<Boolean>;

                                if (isEdge.HasValue && isEdge.Value == true)
                                {
                                    // this for edge
                                    browserInitialState.ExcludedExtensions = new IBrowserExtensionInfo[] { attributeExtension, bbParams };
                                }
                                else
                                {
                                    // this for equipment-19
                                    browserInitialState.ExcludedExtensions = new IBrowserExtensionInfo[] { edgeParams };
                                }

                                // If there exists at least ONE property reference already selected, then
                                // make this the default page
                                if (init.GraphicElement.IsGraphicPropertyReference(init.InitialSelection, init.CompileContext))
                                {
                                    browserInitialState.DefaultExtension = aaElementBrowserControl.GUID;
                                }
                                // Check if the initial selection has INTOUCH prefix
                                else if (initSelection.ToUpperInvariant().StartsWith("INTOUCH:") || 
                                         initSelection.ToUpperInvariant().Equals("INTOUCH"))
                                {
                                    // Check for ObjectName:INTOUCH or INTOUCH:AttributeReference
                                    using (aaElementBrowserInitialStateManager manager = new aaElementBrowserInitialStateManager())
                                    {
                                        string obtainInitSelection = string.Empty;

                                        // Adding 1 turns "not found" (-1) into 0, so 0 means no
                                        // colon, as for a bare "INTOUCH". For
                                        // "INTOUCH:Tank1.Level" colonIndex is 8 and the part taken
                                        // is "Tank1.Level".
                                        int colonIndex = initSelection.IndexOf(':') + 1;
                                        if (colonIndex != 0)
                                        {
                                            // Getting the attribute reference after the colon
                                            string attributeRefStr = initSelection.Substring(colonIndex);
                                            // Last selected item, if any
                                            obtainInitSelection = manager.LastSelectedItem;
                                            if (!String.IsNullOrEmpty(obtainInitSelection))
                                            {
                                                // Getting the PACKAGE of the the object in the last selected item
                                                int indexOfDelimiter = obtainInitSelection.IndexOf('.');
                                                if (indexOfDelimiter != -1)
                                                {
                                                    // Only the text before the first '.' is kept. It is
                                                    // joined to the part after the colon: a last item
                                                    // "Pkg.Obj.Attr" with "Tank1.Level" gives
                                                    // "Pkg.Tank1.Level".
                                                    obtainInitSelection = obtainInitSelection.Substring(0, obtainInitSelection.IndexOf('.'));
                                                    // Appending the PACKAGE with the attribute reference
                                                    obtainInitSelection = obtainInitSelection + "." + attributeRefStr;
                                                    galaxyParams.InitialSelection = obtainInitSelection;
                                                }
                                            }
                                        }
                                        // Reached when there is no colon or no remembered item.
                                        // The page then opens on the remembered item as is, which
                                        // may be empty. A remembered item with no '.' leaves
                                        // obtainInitSelection non-empty, so galaxyParams keeps
                                        // init.InitialSelection.
                                        if (String.IsNullOrEmpty(obtainInitSelection))
                                        {
                                            galaxyParams.InitialSelection = manager.LastSelectedItem;
                                        }

                                    }
                                    browserInitialState.DefaultExtension = TagBrowserControl.GUID;
                                }
                                // Check if the initial selection has HMI prefix
                                else if (initSelection.ToUpperInvariant().StartsWith("HMI:") ||
                                         initSelection.ToUpperInvariant().Equals("HMI"))
                                {
                                    // Check for ObjectName:HMI or HMI:AttributeReference
                                    using (aaElementBrowserInitialStateManager manager = new aaElementBrowserInitialStateManager())
                                    {
                                        string obtainInitSelection = string.Empty;

                                        // Same parsing as the INTOUCH branch; only the default
                                        // page differs.
                                        int colonIndex = initSelection.IndexOf(':') + 1;
                                        if (colonIndex != 0)
                                        {
                                            // Getting the attribute reference after the colon
                                            string attributeRefStr = initSelection.Substring(colonIndex);
                                            // Last selected item, if any
                                            obtainInitSelection = manager.LastSelectedItem;
                                            if (!String.IsNullOrEmpty(obtainInitSelection))
                                            {
                                                // Getting the PACKAGE of the the object in the last selected item
                                                int indexOfDelimiter = obtainInitSelection.IndexOf('.');
                                                if (indexOfDelimiter != -1)
                                                {
                                                    obtainInitSelection = obtainInitSelection.Substring(0, obtainInitSelection.IndexOf('.'));
                                                    // Appending the PACKAGE with the attribute reference
                                                    obtainInitSelection = obtainInitSelection + "." + attributeRefStr;
                                                    galaxyParams.InitialSelection = obtainInitSelection;
                                                }
                                            }
                                        }
                                        if (String.IsNullOrEmpty(obtainInitSelection))
                                        {
                                            galaxyParams.InitialSelection = manager.LastSelectedItem;
                                        }

                                    }
                                    browserInitialState.DefaultExtension = EdgeTagBrowserControl.GUID;
                                }

                                // Check if the initial selection is attribute-ITV Application binding
                                else if (ITVAppWrapper.IsValidITVAppReference(init))
                                {
                                    // this for edge
                                    if (isEdge.HasValue && isEdge.Value == true)
                                    {
                                        // default page should be edge tab
                                        browserInitialState.DefaultExtension = EdgeTagBrowserControl.GUID;
                                    }
                                    else 
                                    {
                                        browserInitialState.DefaultExtension = TagBrowserControl.GUID;
                                    }
                                }

                                // Some expression already exists, set the default page to be the
                                // attribute symbol page
                                else if (init.InitialSelection != String.Empty)
                                {
                                    browserInitialState.DefaultExtension = init.GalaxyBrowser.DefaultAttributeBrowserControlGuid;
                                }
                                else if (lastSelectedPage != Guid.Empty)
                                {
                                    browserInitialState.DefaultExtension = lastSelectedPage;
                                }
                                else
                                {
                                    // to make attributes as default tab when first time dialog
                                    // comes in GDK
                                    browserInitialState.DefaultExtension = init.GalaxyBrowser.DefaultAttributeBrowserControlGuid;
                                }
                            }
                            // Remove elements page and set default page as attributeBrowser
                            else
                            {
                                // Without a graphic element, or with display type None, only the
                                // attribute page is offered. The edge page is in neither list.
                                browserInitialState.IncludedExtensions =
                                    new IBrowserExtensionInfo[]{
                                    attributeExtension};

                                browserInitialState.ExcludedExtensions =
                                    new IBrowserExtensionInfo[]{
                                    elementParams, bbParams};

                                browserInitialState.DefaultExtension =
                                    init.GalaxyBrowser.DefaultAttributeBrowserControlGuid;
                            }
                            browserInitialState.BrowserExtensionMask =
                                EBrowserExtensionMask.AttributeBrowser;
                        }
                        break;
                    case aaExpressionEditType.Element:
                        {
                            IAttributeInitializeParams galaxyParams =
                                new AttributeInitializeParams();
                            galaxyParams.InitialSelection = init.InitialSelection;

                            // This works for both expression and attribute reference
                            galaxyParams.WantMultiSelection = init.WantMultiSelection;

                            // Setup Attribute Filter
                            IAttributeCustomFilter galaxyAttributeFilter =
                                new AttributeCustomFilter();
                            galaxyAttributeFilter.FilterName = String.Empty;
                            galaxyAttributeFilter.ObjectFilter = objFilter;

                            // Extension for Attribute/Expression Browsing
                            IBrowserExtensionInfo attributeExtension =
                                new BrowserExtensionInfo(init.GalaxyBrowser.DefaultAttributeBrowserControlGuid,
                                                         galaxyParams, galaxyAttributeFilter);

                            IBrowserExtensionInfo bbParams =
                                new BrowserExtensionInfo(TagBrowserControl.GUID,
                                                         galaxyParams, galaxyAttributeFilter);

                            // The Element edit type always browses graphic elements with single
                            // selection, whatever init asks for.
                            IBrowserExtensionInfo elementParams =
                                new BrowserExtensionInfo(
                                    aaElementBrowserControl.GUID,
                                    new aaElementBrowserControlInitialization(init.GraphicElement,
                                                init.GraphicName, init.InitialSelection, init.CompileContext,
                                                                      aaElementBrowserDisplayType.GraphicElements,
                                                                      false),
                                    null);
                            elementParams.ExternalAssembly =
                                Assembly.GetExecutingAssembly().FullName;

                            // Only the element page is offered. The attribute and tag pages are
                            // built only to be excluded.
                            browserInitialState.IncludedExtensions =
                                new IBrowserExtensionInfo[] { elementParams };

                            browserInitialState.ExcludedExtensions =
                                    new IBrowserExtensionInfo[]{
                                    attributeExtension, bbParams};

                            browserInitialState.BrowserExtensionMask =
                                EBrowserExtensionMask.AttributeBrowser;

                            browserInitialState.DefaultExtension =
                                aaElementBrowserControl.GUID;
                        }
                        break;
                    case aaExpressionEditType.SymbolsOnly:
                    case aaExpressionEditType.VisualElementReference:
                    case aaExpressionEditType.Embeddable:
                        {
                            IGraphicInitializeParams galaxyParams =
                                new GraphicInitializeParams();
                            galaxyParams.InitialSelection = init.InitialSelection;
                            // Graphic, symbol and embeddable selection is always single.
                            galaxyParams.WantMultiSelection = false;

                            // Hide Embed tab for selection browser
                            if (init.LaunchPoint == aaLaunchPoint.VisualElementLibrary)
                            {
                                // The graphic hierarchy view is left out of the mask, which hides
                                // the Embed tab for this launch point.
                                galaxyParams.ViewsMask = (int)(EViewType.ObjectHierarchyView | EViewType.ObjectGraphicHierarchyView);
                                galaxyParams.DefaultView = EViewType.ObjectHierarchyView;
                            }
                            else if (init.LaunchPoint == aaLaunchPoint.TemplateObject)
                            {
                                //no template view allowed for templates
                                galaxyParams.ViewsMask = (int)(EViewType.GraphicHierarchyView | EViewType.ObjectHierarchyView | EViewType.ObjectGraphicHierarchyView);
                                galaxyParams.DefaultView = EViewType.ObjectHierarchyView;
                            }
                            else
                            {
                                galaxyParams.ViewsMask = (int)(EViewType.GraphicHierarchyView | EViewType.ObjectHierarchyView | EViewType.ObjectGraphicHierarchyView);
                                galaxyParams.DefaultView = EViewType.GraphicHierarchyView;
                            }

                            // Setup Graphic Attribute
                            IGraphicCustomFilter galaxyGraphicFilter =
                                new GraphicCustomFilter();
                            galaxyGraphicFilter.FilterName = String.Empty;
                            galaxyGraphicFilter.ObjectFilter = objFilter;
                            galaxyGraphicFilter.VEFilters = new VisualElementFilters();
                            string categoryFilter = null;
                            
                            // This list is the list of categories we want to see in the list.
                            // Otherwise leave it blank so all VEs will be shown.
                            if (init.ExpressionEditType == aaExpressionEditType.VisualElementReference)
                            {
                                // A visual element reference lists symbol instances. SymbolsOnly
                                // and Embeddable list non-galaxy graphics.
                                categoryFilter = VisualElementCategory.SymbolInstance.ToString();
                            }
                            else
                            {
                                categoryFilter = VisualElementCategory.NonGalaxyGraphic.ToString();
                            }
                            ERRORCODE eRetVal;
                            string pErrorMsg;
                            IVisualElementFilter veFilter = init.GalaxyBrowser.CreateVisualElementFilter(out eRetVal, out pErrorMsg);
                            veFilter.AddCriteria(VisualElementField.VEMetadataCategory, ComparisonType.EqualTo, categoryFilter, false);
                            if (init.ExpressionEditType == aaExpressionEditType.SymbolsOnly)
                            {
                                // SymbolsOnly adds a second criterion, so an element must match
                                // both the category and the "Symbol" template name.
                                veFilter.AddCriteria(VisualElementField.VETemplateName, ComparisonType.EqualTo, "Symbol", false);
                            }
                            galaxyGraphicFilter.VEFilters.VEFilter = veFilter;

                            
                            // Extension for Graphic Browsing
                            IBrowserExtensionInfo graphicExtension =
                                new BrowserExtensionInfo(init.GalaxyBrowser.DefaultGraphicBrowserControlGuid,
                                    galaxyParams, galaxyGraphicFilter);

                            browserInitialState.BrowserExtensionMask =
                                EBrowserExtensionMask.GraphicBrowser;

                            browserInitialState.IncludedExtensions =
                                new IBrowserExtensionInfo[]{
                                    graphicExtension};
                            browserInitialState.DefaultExtension = init.GalaxyBrowser.DefaultGraphicBrowserControlGuid;
                        }
                        break;
                }

                // Edit types not handled by the switch leave the mask as set before it. When that
                // is Undefined, no dialog is shown and null is returned.
                if (browserInitialState.BrowserExtensionMask == EBrowserExtensionMask.Undefined)
                {
                    return returnValue;
                }

                init.GalaxyBrowser.BrowseGalaxy(browserInitialState, out returnValue);
            }
            catch (Exception ex)
            {
                // Failures are logged rather than thrown. If returnValue was not assigned, callers
                // get null and treat it like a cancel.
                ElleLix.Diagnostics.Logger.LogError("ShowGalaxyBrowser: " + ex.Message);
            }
            return returnValue;
        }

        /// <summary>
        /// Parse out references for single select cases
        /// </summary>
        /// <param name="init">initializer for galaxy browser</param>
        /// <param name="selectedValues">reference string</param>
        /// <param name="lastSelectedPage">last viewed page that has to be in initializer for browser</param>
        /// <returns></returns>
        internal static string GetReferencesForSingleSelect(
            aaGalaxyBrowserInitialization init,
            IaaReturnValues selectedValues,
            Guid lastSelectedPage)
        {
            string referenceString = string.Empty;

            // Null or empty results return an empty string and leave the remembered state
            // unchanged.
            if (selectedValues != null && 
                selectedValues.ReturnValues != null && 
                selectedValues.ReturnValues.Length > 0)
            {
                string mostRecentSelectedItem = string.Empty;

                // return value can be a list of single/multiple values per page 
                // the interface still treats it as IaaReturnValues though.
                Object[] returnValues = selectedValues.ReturnValues;

                // return value list of IGraphicItemReference = Embed Tab, 
                // so this will not be used.
                if (returnValues is IGraphicItemReference[])
                {
                    // Embed-tab results keep the page the caller passed in, and only the first
                    // reference is used.
                    IGraphicItemReference[] rv = (IGraphicItemReference[])
                                          returnValues;
                    referenceString = rv[0].Reference;
                    mostRecentSelectedItem = referenceString;
                }
                // return value list of string = (Attribute Tab, Graphic Tab, Element Tab)
                else if (returnValues is string[])
                {
                    referenceString = ((string[])returnValues)[0];

                    mostRecentSelectedItem = referenceString;
                    // The page is inferred from the shape of the array, not reported by the
                    // browser. It is only persisted for the next launch.
                    lastSelectedPage = init.GalaxyBrowser.DefaultAttributeBrowserControlGuid;

                    // The string[] shape is: [0] the reference; [1] the recent item from the
                    // element page, or the tag browser marker; [2] the recent item when [1] is
                    // that marker. {"R"} keeps the attribute page, {"R","E"} the element page,
                    // {"R",marker,"T"} the tag page.
                    int noChildren = returnValues.Length;

                    if (noChildren > 1)
                    {
                        mostRecentSelectedItem = ((string[])returnValues)[1];
                        lastSelectedPage = aaElementBrowserControl.GUID;

                        // If Tag browser has supplied reference strings, the last selected
                        // item is in the third element
                        if (mostRecentSelectedItem == TagBrowserControl.TagBrowserString)
                        {
                            lastSelectedPage = TagBrowserControl.GUID;
                            if (noChildren > 2)
                            {
                                mostRecentSelectedItem = ((string[])returnValues)[2];
                            }
                        }
                    }
                }

                // Persisted for the next launch only when the browser returned values. An array of
                // another type stores an empty last item.
                using (aaElementBrowserInitialStateManager manager = new aaElementBrowserInitialStateManager())
                {
                    manager.LastSelectedItem = mostRecentSelectedItem;
                    manager.LastViewedPage = lastSelectedPage;
                }
            }

            return referenceString;
        }

        /// <summary>
        /// Parse out multiple references
        /// </summary>
        /// <param name="init">initializer for galaxy browser</param>
        /// <param name="selectedValues">reference strings</param>
        /// <param name="lastSelectedPage">last viewed page that has to be in initializer for browser</param>
        /// <returns></returns>
        internal static List<string> GetReferencesForMultiSelect(
            aaGalaxyBrowserInitialization init,
            IaaReturnValues selectedValues,
            Guid lastSelectedPage)
        {
            List<String> aggregateValues = new List<string>();
            if (selectedValues != null && 
                selectedValues.ReturnValues != null && 
                selectedValues.ReturnValues.Length > 0)
            {
                string mostRecentSelectedItem = string.Empty;

                // return value of GalaxyBrowser var GetMultiItems always has a 
                // key in the frst element to compare for subsequent element
                // inspection
                Object[] returnValues = selectedValues.ReturnValues;

                // return value list of string = (Attribute Tab, Graphic Tab, Element Tab)
                if (returnValues is string[])
                {
                    // The first string is either a page key or, for the attribute page, the first
                    // reference itself.
                    string returnKey = ((string[])returnValues)[0];
                    int noChildren = returnValues.Length;
                    // Index 0 is a key only for the element and tag cases; those also consume
                    // index 1, so copying resumes at 2. Otherwise index 0 is itself a reference
                    // and copying resumes at 1. {"TagBrowserControl","A;B;C","D"} gives [A, D] and
                    // stores C.
                    int startIdx = 1;
                    switch (returnKey)
                    {
                        case "ElementBrowserControl":
                            lastSelectedPage = aaElementBrowserControl.GUID;
                            string[] parsedValues = 
                                ((string[])returnValues)[1].Split(new char[] { ';' });
                            aggregateValues.Add(parsedValues[0]);
                            // An element-browser item is "reference;recent". "Sym.Prop;Sym" adds
                            // "Sym.Prop" and stores "Sym" as the last selected item.
                            mostRecentSelectedItem = parsedValues[1];
                            startIdx = 2;
                            break;
                        case "TagBrowserControl":
                            lastSelectedPage = TagBrowserControl.GUID;
                            string[] parsedValues1 =
                                ((string[])returnValues)[1].Split(new char[] { ';' });
                            aggregateValues.Add(parsedValues1[0]);
                            // A tag-browser item packs three ';'-separated fields: the reference,
                            // then a second field, then the item to remember. Only the first and
                            // third are used. "R;X;L" adds R and stores L.
                            mostRecentSelectedItem = parsedValues1[2];
                            startIdx = 2;
                            break;
                        default:
                            // Attribute browser does not have a name yet so cannot be sure
                            lastSelectedPage = init.GalaxyBrowser.DefaultAttributeBrowserControlGuid;
                            // since this is prepended for tag and element use cases, then 
                            // it must be an attribute
                            aggregateValues.Add(returnKey);
                            break;
                    }
            
                    for (int i = startIdx; i < noChildren; i++)
                    {
                        aggregateValues.Add(((string[])returnValues)[i]);
                    }
                }

                // Persisted even when the array is not string[]; the last item is then stored as
                // empty.
                using (aaElementBrowserInitialStateManager manager = new aaElementBrowserInitialStateManager())
                {
                    manager.LastSelectedItem = mostRecentSelectedItem;
                    manager.LastViewedPage = lastSelectedPage;
                }
            }

            return aggregateValues;
        }
        #endregion
    }
}
