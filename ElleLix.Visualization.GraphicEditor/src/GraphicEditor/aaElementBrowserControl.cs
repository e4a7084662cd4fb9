/*
 * Lets the user pick an element, and in the property display modes one of its graphic or custom
 * properties, then returns it as strings to the browser container hosting this page. Initialize
 * reads the container service and the aaElementBrowserControlInitialization parameters. The first
 * OnActivated fills the element tree once. Tree, list and checkbox events then reload the property
 * list and refresh the status bar, which also enables or disables the accept button. On accept,
 * each selection is turned into two references: a full hierarchical one and the shortest trailing
 * part that still resolves from the host element to the same object.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ElleLix.IDE.Extensibility;
using ElleLix.UI.CommonControls;
using ElleLix.IDE.GalaxyBrowser.Extensibility;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.CommonUI.ThemeColor;
 
namespace ElleLix.Visualization.GraphicEditor
{
   /// <summary>
   /// The plugin id here is the same string held by the static GUID field.
   /// </summary>
   [aaPlugin("787F57ED-F09F-46b1-BE99-D6958630AAF0")]
   public class aaElementBrowserControl : ElleLix.IDE.GalaxyBrowser.Extensibility.aaBaseBrowserControl
   {
      #region Public Methods
      /// <summary>
      /// Theme colors are applied right after the designer layout; OnUpdateThemeColors returns
      /// early, keeping the designer colors, when no theme provider is set.
      /// </summary>
      public aaElementBrowserControl()
      {
         InitializeComponent();
         this.OnUpdateThemeColors();
      }

      /// <summary>
      /// True when the element is a group, or when its owning container is a different object from
      /// its parent container.
      /// </summary>
      private bool SupportsRelativeMode
      {
         get { return m_initParams.Element is aaGroup || m_initParams.Element.OwningContainer != m_initParams.Element.ParentContainer; }
      }

      /// <summary>
      /// Lets the host enable or disable the show-all checkbox, which controls how many properties
      /// the list loads.
      /// </summary>
      public bool ChkBoxEnabled
      {
         get { return chkShowAll.Enabled; }
         set { chkShowAll.Enabled = value; }
      }

      /// <summary>
      /// Fills the tree, selects an element, and in the property modes preselects a list entry, all
      /// from the initial-selection string. OnActivated calls it only once, so later activations
      /// keep the user's current selection.
      /// </summary>
      private void InitializeElementList()
      {
         m_treeviewElements.Nodes.Clear();
         // The tree is rooted at the element's parent container. A symbol display container with
         // no parent is used as its own root.
         m_baseContainer = m_initParams.Element.ParentContainer;
         if (m_baseContainer == null && m_initParams.Element is aaSymbolDisplayContainerBase)
         {
            m_baseContainer = m_initParams.Element as aaGraphicContainer;
         }
         m_treeviewElements.PopulateNamespaceBrowser(m_initParams.SymbolName, m_baseContainer, m_initParams.DisplayType);

         bool hadToStripParent = false;
         aaGraphicElement elementToSelect = null;
         // The selection is first resolved with the third argument true. Only if that fails is it
         // retried with false, and a hit on the retry sets hadToStripParent, which later trims the
         // element part off the string to get the list entry name.
         if (m_initParams.InitialSelection != String.Empty)
         {
            elementToSelect = m_initParams.Element.ResolveScopedElement(m_initParams.InitialSelection,
                                                                        m_initParams.CompileContext,
                                                                        true, false);
            if (elementToSelect == null)
            {
               elementToSelect = m_initParams.Element.ResolveScopedElement(m_initParams.InitialSelection,
                                                                           m_initParams.CompileContext,
                                                                           false, false);
               if (elementToSelect != null)
               {
                  hadToStripParent = true;
               }
            }
         }

         // Selecting the outermost symbol container keeps the tree selection on a top-level symbol
         // rather than a nested part.
         if (elementToSelect != null)
         {
            // walk up to the outermost symbol container
            while (elementToSelect.ParentSymbolContainer != null)
            {
               elementToSelect = elementToSelect.ParentSymbolContainer;
            }
         }
         //check to see if the initial selection was a graphic attribute
         else if (m_initParams.DisplayType == aaElementBrowserDisplayType.GraphicProperties 
            ||    m_initParams.DisplayType == aaElementBrowserDisplayType.CustomProperties)
         {
            aaGraphicAttribute graphicAttribute = aaGraphicAttributeManager.ResolveScopedGraphicAttribute(m_initParams.Element, m_initParams.InitialSelection, false);
            if (graphicAttribute != null)
            {
               elementToSelect = graphicAttribute.GraphicElement;
            }
         }

         // The host element itself is the fallback, so the tree always gets a selection.
         if (elementToSelect == null)
         {
            elementToSelect = m_initParams.Element;
         }

         m_treeviewElements.SelectedElement = elementToSelect;

         // check for name of graphicElement containing list in InitalSelection string and determine name of selected item 
         // if specified initial selection resolved and was not given with a local name, i.e. the GraphicElement name was provided within the initialSelection string 
         String selectedItem = m_initParams.InitialSelection;
         // Without the trimming step the full InitialSelection string is used as the list entry
         // name.
         if (hadToStripParent)
         {
            // The prefix match ignores case. For example, "Rect1.FillColor" with HierarchicalName
            // "Rect1" leaves ".FillColor", and the leading period is dropped to give "FillColor".
            if (m_initParams.InitialSelection.StartsWith(elementToSelect.HierarchicalName, StringComparison.OrdinalIgnoreCase))
            {
               selectedItem = m_initParams.InitialSelection.Substring(elementToSelect.HierarchicalName.Length);
               if (selectedItem.StartsWith("."))
               {
                  selectedItem = selectedItem.Substring(1);
               }
            }
            else
            {
               // When the element name is not a prefix, the text after the last period is used:
               // "A.B.C" gives "C", and a string without periods is kept whole.
               int lastPeriod = m_initParams.InitialSelection.LastIndexOf('.');
               if (lastPeriod != -1)
               {
                  selectedItem = m_initParams.InitialSelection.Substring(lastPeriod + 1);
               }
               else
               {
                  selectedItem = m_initParams.InitialSelection;
               }
            }

         }

         // select item in the list view for graphic properites if the property is in the element that was selected
         if (m_initParams.DisplayType == aaElementBrowserDisplayType.GraphicProperties
             || m_initParams.DisplayType == aaElementBrowserDisplayType.CustomProperties)
         {
            m_listViewAttributes.SelectedProperty = selectedItem;
         }
      }

      /// <summary>
      /// Joins the tree's hierarchical name with the list's selected property using a period. For
      /// example, "Rect1" and "FillColor" give "Rect1.FillColor". An empty tree name gives just the
      /// property. In Elements mode only the tree name is returned.
      /// </summary>
      private string GetSelectedItemAsString()
      {
         string selectedValue = m_treeviewElements.SelectedHierarchicalName;

         if (m_initParams.DisplayType == aaElementBrowserDisplayType.GraphicProperties
             || m_initParams.DisplayType == aaElementBrowserDisplayType.CustomProperties)
         {
               if (selectedValue == String.Empty)
               {
                  selectedValue = m_listViewAttributes.SelectedProperty;
               }
               else
               {
                  selectedValue = selectedValue + "." + m_listViewAttributes.SelectedProperty;
               }
         }

         return selectedValue;
      }

      /// <summary>
      /// Same as the parameterless overload, but takes the text of the given selected list item. An
      /// index outside SelectedItems returns an empty string.
      /// </summary>
      private string GetSelectedItemAsString(int selectedItemIndex)
      {
         if (selectedItemIndex < 0 ||
             selectedItemIndex >= m_listViewAttributes.SelectedItems.Count)
         {
            return string.Empty;
         }

         string selectedValue = m_treeviewElements.SelectedHierarchicalName;

         if (m_initParams.DisplayType == aaElementBrowserDisplayType.GraphicProperties
             || m_initParams.DisplayType == aaElementBrowserDisplayType.CustomProperties)
         {
            if (selectedValue == String.Empty)
            {
               selectedValue = m_listViewAttributes.SelectedItems[selectedItemIndex].Text;
            }
            else
            {
               selectedValue = selectedValue + "." + m_listViewAttributes.SelectedItems[selectedItemIndex].Text;
            }
         }

         return selectedValue;
      }

      /// <summary>
      /// Returns the shortest trailing part of the indexed selection that, resolved from the host
      /// element, gives the same object that the full reference gives from the diagram. Method
      /// entries instead get the scoped element name plus the item text. Any exception inside,
      /// including one from the resolvers, yields an empty string.
      /// </summary>
      private string GetSelectedItemAsScopedString(int selectedItemIndex)
      {
         if (selectedItemIndex < 0 ||
             selectedItemIndex >= m_listViewAttributes.SelectedItems.Count)
         {
            return string.Empty;
         }

         try
         {
            string fullStringReference = GetSelectedItemAsString(selectedItemIndex);
            object namedObject = null;
            // The diagram is the element's parent container, or the element itself when it is a
            // container. If neither applies, no reference can be built.
            aaGraphicContainer diagram = m_initParams.Element.ParentContainer;
            if (diagram == null)
            {
               diagram = m_initParams.Element as aaGraphicContainer;
            }
            // With respect to this function, if the diagram is null, bail
            if (diagram == null)
            {
               return string.Empty;
            }
            // Each list item's Tag carries its aaElementBrowserListControlType, which decides how
            // GetNamedObject resolves the reference.
            aaElementBrowserListControlType type = (aaElementBrowserListControlType)m_listViewAttributes.SelectedItems[selectedItemIndex].Tag;

            //if the list contains methods, we are simply going to return the list item selected
            if (type == aaElementBrowserListControlType.GraphicMethod)
            {
               string prefilledScopeReference = GetScopedElementName(diagram, m_initParams.Element, m_treeviewElements.SelectedHierarchicalName);
               return prefilledScopeReference == String.Empty 
                    ? m_listViewAttributes.SelectedItems[selectedItemIndex].Text 
                    : prefilledScopeReference + "." + m_listViewAttributes.SelectedItems[selectedItemIndex].Text;
            }
            else
            {
               namedObject = GetNamedObject(diagram, fullStringReference, m_initParams.CompileContext, type);
               if (namedObject == null)
               {
                  return string.Empty;
               }
               // A single-segment reference is already as short as it can get, so it is returned
               // unchanged.
               if (fullStringReference != string.Empty && fullStringReference.IndexOf('.') == -1)
               {
                    return fullStringReference;
               }
               object result = null;
               string partialReference = string.Empty;
               // Segments are peeled off the right end one at a time and prepended to
               // partialReference, which is resolved from the host element each time. For
               // "Group1.Rect1.FillColor" it tries "FillColor", then "Rect1.FillColor", then
               // "Group1.Rect1.FillColor". The loop stops at the first object identical (by
               // reference) to namedObject, or when the string runs out.
               while (namedObject != result)
               {
                  if (fullStringReference == string.Empty)
                 {
                     break;
                 }
                     int lastPeriodIndex = fullStringReference.LastIndexOf('.');
                     if (lastPeriodIndex == -1)
                     {
                        if (partialReference == String.Empty)
                        {
                            partialReference = fullStringReference;
                        }
                        else
                        {
                            partialReference = fullStringReference + "." + partialReference;
                        }
                        fullStringReference = string.Empty;
                     }
                     else
                     {
                        if (partialReference == String.Empty)
                        {
                            partialReference = fullStringReference.Substring(lastPeriodIndex + 1);
                        }
                        else
                        {
                            partialReference = fullStringReference.Substring(lastPeriodIndex + 1) + "." + partialReference;
                        }
                        fullStringReference = fullStringReference.Substring(0, lastPeriodIndex);
                     }

                     result = GetNamedObject(m_initParams.Element, partialReference, m_initParams.CompileContext, type);
               }

               // The partial reference is accepted only if it resolves to the very same object.
               // Running out of segments without a match returns an empty string.
               if (result != null && namedObject == GetNamedObject(m_initParams.Element, partialReference, m_initParams.CompileContext, type))
               {
                  return partialReference;
               }
            }
         }
         catch
         {
         }
         
         return string.Empty;
      }

      /// <summary>
      /// Same trimming as the indexed overload, but it uses the list's current SelectedType and
      /// SelectedProperty. UpdateStatusBar relies on its result to decide whether accept is
      /// allowed.
      /// </summary>
      private string GetSelectedItemAsScopedString()
      {
         try
         {
            string fullStringReference = GetSelectedItemAsString();
            object namedObject = null;
            aaGraphicContainer diagram = m_initParams.Element.ParentContainer;
            if (diagram == null)
            {
               diagram = m_initParams.Element as aaGraphicContainer;
            }
            // With respect to this function, if the diagram is null, bail
            if (diagram == null)
            {
               return string.Empty;
            }
            aaElementBrowserListControlType type = m_listViewAttributes.SelectedType;

            //if the list contains methods, we are simply going to return the list item selected
            if (type == aaElementBrowserListControlType.GraphicMethod)
            {
               string prefilledScopeReference = GetScopedElementName(diagram, m_initParams.Element, m_treeviewElements.SelectedHierarchicalName);
               return prefilledScopeReference == String.Empty 
                    ? m_listViewAttributes.SelectedProperty
                    : prefilledScopeReference + "." + m_listViewAttributes.SelectedProperty;      
            }
            else //if it is not method and action, get the actual item and pare it down to the least specific part
            {
               namedObject = GetNamedObject(diagram, fullStringReference, m_initParams.CompileContext, type);
               if (namedObject == null)
               {
                  return string.Empty;	
               }
               if (fullStringReference != string.Empty && fullStringReference.IndexOf('.') == -1)
               {
                    return fullStringReference;
               }
               object result = null;
               string partialReference = string.Empty;
               while (namedObject != result)
               {
                  if (fullStringReference == string.Empty)
                 {
                     break;
                 }
                     int lastPeriodIndex = fullStringReference.LastIndexOf('.');
                     if (lastPeriodIndex == -1)
                     {
                        if (partialReference == String.Empty)
                        {
                            partialReference = fullStringReference;
                        }
                        else
                        {
                            partialReference = fullStringReference + "." + partialReference;
                        }
                        fullStringReference = string.Empty;
                     }
                     else
                     {
                        if (partialReference == String.Empty)
                        {
                            partialReference = fullStringReference.Substring(lastPeriodIndex + 1);
                        }
                        else
                        {
                            partialReference = fullStringReference.Substring(lastPeriodIndex + 1) + "." + partialReference;
                        }
                        fullStringReference = fullStringReference.Substring(0, lastPeriodIndex);
                     }

                     result = GetNamedObject(m_initParams.Element, partialReference, m_initParams.CompileContext, type);
               }

               if (result != null && namedObject == GetNamedObject(m_initParams.Element, partialReference, m_initParams.CompileContext, type))
               {
                  return partialReference;
               }
            }
         }
         catch
         {
         }
         
         return string.Empty;
      }

      /// <summary>
      /// Finds the shortest trailing part of fullStringReference that resolves from hostElement to
      /// the same element it names from parentContainer. If the reference does not resolve, or
      /// resolves to the host itself, no prefix is needed and an empty string is returned. For
      /// example, "Group1.Rect1" returns "Rect1" if the host resolves "Rect1" to that same element.
      /// </summary>
      private string GetScopedElementName(aaGraphicContainer parentContainer, aaGraphicElement hostElement, string fullStringReference)
      {
         aaGraphicElement namedElement = parentContainer.ResolveScopedElement(fullStringReference,
                                                                              m_initParams.CompileContext,
                                                                              true, false);
         if (namedElement == null || namedElement == hostElement)
         {
            return string.Empty;
         }

         string partialReference = string.Empty;
         aaGraphicElement foundElement = null;

         while (foundElement != namedElement)
         {
            if (fullStringReference == string.Empty)
            {
               break;
            }
            int lastPeriodIndex = fullStringReference.LastIndexOf('.');
            if (lastPeriodIndex == -1)
            {
               if (partialReference == String.Empty)
               {
                  partialReference = fullStringReference;
               }
               else
               {
                  partialReference = fullStringReference + "." + partialReference;
               }
               fullStringReference = string.Empty;
            }
            else
            {
               if (partialReference == String.Empty)
               {
                  partialReference = fullStringReference.Substring(lastPeriodIndex + 1);
               }
               else
               {
                  partialReference = fullStringReference.Substring(lastPeriodIndex + 1) + "." + partialReference;
               }
               fullStringReference = fullStringReference.Substring(0, lastPeriodIndex);
            }

            foundElement = hostElement.ResolveScopedElement(partialReference,
                                                            m_initParams.CompileContext,
                                                            true, false);
         }

         if (foundElement != null && namedElement == hostElement.ResolveScopedElement(partialReference,
                                                                                      m_initParams.CompileContext,
                                                                                      true, false))
         {
            return partialReference;
         }

         return string.Empty;
      }

      /// <summary>
      /// In the property modes, the list item type picks the resolver: graphic attributes, or
      /// runtime properties with the compile context. Methods always give null. In Elements mode
      /// the type is ignored and an element is resolved. A null result makes every caller return an
      /// empty string.
      /// </summary>
      private object GetNamedObject(aaGraphicElement scope, string reference, aaCompileContext compileContext, aaElementBrowserListControlType type)
      {
         object result = null;

         if (m_initParams.DisplayType == aaElementBrowserDisplayType.GraphicProperties
             || m_initParams.DisplayType == aaElementBrowserDisplayType.CustomProperties)
         {
            switch (type)
            {
               case aaElementBrowserListControlType.GraphicAttribute:
                  result = aaGraphicAttributeManager.ResolveScopedGraphicAttribute(scope,
                                                                                reference,
                                                                                false);
                  break;
               case aaElementBrowserListControlType.GraphicProperty:
                  result = ElleLix.Visualization.GraphicLibrary.CommonControls.aaRuntimePropertyManager.ResolveScopedRuntimeProperty(scope, reference, compileContext,
                                                                                  false);
                  break;
               case aaElementBrowserListControlType.GraphicMethod:
                  result = null;
                  break; // methods are not currently an import option
            }

         }
         else
         {
            result = scope.ResolveScopedElement(reference, compileContext, true, false);
         }
         

         return result;
      }
      #endregion

      #region Overridden Methods
      /// <summary>
      /// Must run before the first activation, because it sets the container service and
      /// m_initParams that every other method reads. Subscribing to ContainerAccept routes the
      /// container's accept action into OnContainerAccept.
      /// </summary>
      public override void Initialize(IaaServiceProvider site)
      {
         base.Initialize(site);

         m_IBrowserContainer = (IaaBrowserContainer)site.GetService(typeof(IaaBrowserContainer));
         m_IBrowserContainer.ContainerAccept += new OnAcceptEventHandler(OnContainerAccept);

         m_initParams = m_InitialParameters as aaElementBrowserControlInitialization;
         if (m_initParams != null)
         {
            if (m_initParams.DisplayType == aaElementBrowserDisplayType.Elements)
            {
               // In Elements mode there is no property list, so the right panel is collapsed and
               // the tree fills the control.
               m_splitContainer.Panel2Collapsed = true;
            }
           
         }
         // Uses a different background for the label panel than the default provided by BaseBrowserControl
         m_panelLeftTitle.BackgroundStyle = IDEBackgroundStyle.SimpleGradient;
         m_panelRightTitle.BackgroundStyle = IDEBackgroundStyle.SimpleGradient;

         m_pictureBox.Image = aaGraphicEditorResource.GetLocaleIndependentImage("absolute_16x16.png");

         // The list is sorted ascending by its first column.
         m_listViewAttributes.Sort(0, SortOrder.Ascending);

         // With multi-selection on, OnContainerAccept returns one entry per selected list item.
         m_listViewAttributes.MultiSelect = m_initParams.WantMultiSelection;
      }

      public override void Uninitialize()
      {
         base.Uninitialize();

         // Disposing the parameters clears their element reference.
         m_initParams.Dispose();
         m_initParams = null;
      }

      /// <summary>
      /// The container's accept-button state is saved here because UpdateStatusBar overwrites it
      /// while this page is active; OnDeActivated restores it.
      /// </summary>
      public override void OnActivated()
      {
         if (m_IBrowserContainer != null)
         {
            m_OkButtonState = m_IBrowserContainer.AcceptEnabled;
         }

         base.OnActivated();
         if (m_listInitialized == false)
         {
            InitializeElementList();
            m_listInitialized = true;
         }

         UpdateStatusBar();
      }
      public override void OnDeActivated()
      {
         if (m_IBrowserContainer != null)
         {
            m_IBrowserContainer.AcceptEnabled = m_OkButtonState;
         }

         base.OnDeActivated();
      }

      /// <summary>
      /// results[0] is the scoped reference and results[1] the full one. With multi-selection, the
      /// array is replaced by a marker string, then "scoped;full" for the current selection, then
      /// one scoped string for each further selected item. For example, three selected items give
      /// four entries.
      /// </summary>
      private void OnContainerAccept(object sender, EventArgs e)
      {
         string[] results = new string[2];

         results[0] = this.GetSelectedItemAsScopedString();
         results[1] = this.GetSelectedItemAsString();
         
         
         if (m_initParams.WantMultiSelection)
         {
            List<string> tempResult = new List<string>();
            tempResult.Add("ElementBrowserControl");
            tempResult.Add(results[0] + ";" + results[1]);

            int numElements = m_listViewAttributes.SelectedItems.Count;
            for (int i = 1; i < numElements; i++) // 0 handled above
            {
               string scopedString = GetSelectedItemAsScopedString(i);
               tempResult.Add(scopedString);
            }

            results = tempResult.ToArray();
         }

         m_ReturnValues = results;
         // Setting the dialog result to OK reports to the container that a choice was made.
         m_IBrowserContainer.ContainerDialogResult = DialogResult.OK;
      }

      protected override void OnUpdateThemeColors()
      {
         if (ThemeColor.ThemeColorProvider == null)
         {
            return;
         }

         // The provider is told about the theme change before any color is read, so GetColor
         // returns colors for the current theme.
         ThemeColor.ThemeColorProvider.OnThemeChanged();

         this.BackgroundColor1 = ThemeColor.GetColor(EUserInterfacePart.PartFigureCornerBackground);
         this.BackgroundColor2 = ThemeColor.GetColor(EUserInterfacePart.PartFigureCornerBackgroundEnd);
         
         m_splitContainer.BackColor = ThemeColor.GetColor(EUserInterfacePart.PartFigureCornerBackground);

         m_panelLeftTitle.BackColor1 = ThemeColor.GetColor(EUserInterfacePart.PanelBorderGeneral);
         m_panelLeftTitle.BackColor2 = ThemeColor.GetColor(EUserInterfacePart.PanelBorderGeneralEnd);

         m_panelRightTitle.BackColor1 = ThemeColor.GetColor(EUserInterfacePart.PanelBorderGeneral);
         m_panelRightTitle.BackColor2 = ThemeColor.GetColor(EUserInterfacePart.PanelBorderGeneralEnd);

         panel1.BackgroundStyle = IDEBackgroundStyle.Border;
         panel1.BackColor1 = ThemeColor.GetColor(EUserInterfacePart.MalcolmBoarder);
         panel1.BackColor2 = ThemeColor.GetColor(EUserInterfacePart.MalcolmBoarder);
         this.chkShowAll.BackColor = System.Drawing.Color.Transparent;
         this.chkShowAll.FlatStyle = FlatStyle.Flat;

         // The custom border panels are refreshed so they repaint with the new colors straight
         // away.
         m_panelLeftTitle.Refresh();
         m_panelRightTitle.Refresh();
         panel1.Refresh();
      }
      #endregion

      #region Event Handlers
      /// <summary>
      /// The right title shows the symbol name when the tree root is selected, and the node name
      /// otherwise. The last argument is true when the show-all checkbox is unchecked, so checking
      /// it loads the unfiltered list.
      /// </summary>
      private void m_treeviewElements_AfterSelect(object sender, TreeViewEventArgs e)
      {
         if (m_treeviewElements.SelectedElement == m_baseContainer)
         {
            m_labelRightTitle.Text = m_initParams.SymbolName;
         }
         else
         {
            m_labelRightTitle.Text = m_treeviewElements.SelectedName;
         }

         m_listViewAttributes.LoadGraphicProperties(
            m_treeviewElements.SelectedElement,
            m_initParams.DisplayType,
            m_initParams.CompileContext, this.chkShowAll.Checked ? false : true);
         // Update the status bar
         UpdateStatusBar();
      }

      /// <summary>
      /// Double-clicking the tree accepts only in Elements mode, where the tree selection is the
      /// whole result; in the other modes a list entry must be picked.
      /// </summary>
      private void m_treeviewElements_DoubleClick(object sender, EventArgs e)
      {
         if (m_initParams.DisplayType == aaElementBrowserDisplayType.Elements)
         {
            this.OnContainerAccept(this, null);	
         }
      }

      private void m_listViewAttributes_SelectedIndexChanged(object sender, EventArgs e)
      {
         UpdateStatusBar();
      }


      /// <summary>
      /// Double-clicking a list entry accepts the current selection right away.
      /// </summary>
      private void m_listViewAttributes_DoubleClick(object sender, EventArgs e)
      {
         this.OnContainerAccept(this, null);
      }
      #endregion

      #region Utility Methods
      /// <summary>
      /// Fills three status panes: element count, property count (property modes only, otherwise
      /// blank), and the scoped reference of the current selection. The format strings are loaded
      /// from resources on first use and then cached in the fields.
      /// </summary>
      private void UpdateStatusBar()
      {
         IaaStatusbar statusbar = (IaaStatusbar)m_site.GetService(typeof(IaaStatusbar));
         string statusText = string.Empty;

         if (m_statusBarFormatString1 == null)
         {
            m_statusBarFormatString1 = aaGraphicEditorResource.GetString("ElementBrowserControl.StatusPanel1Text");
         }
         if (m_statusBarFormatString2 == null)
         {
            m_statusBarFormatString2 = aaGraphicEditorResource.GetString("ElementBrowserControl.StatusPanel2Text");
         }
         statusText = String.Format(m_statusBarFormatString1, m_treeviewElements.ElementCount);
         statusbar.Panels["defaultpane"].Text = statusText;
         statusbar.Panels["defaultpane"].TooltipText = statusText;

         if (m_initParams.DisplayType == aaElementBrowserDisplayType.GraphicProperties
            || m_initParams.DisplayType == aaElementBrowserDisplayType.CustomProperties) 
         {
            statusText = String.Format(m_statusBarFormatString2, m_listViewAttributes.PropertyCount);
         }
         else   
         {
            statusText = string.Empty;
         }
         statusbar.Panels["statuspane1"].Text = statusText;
         statusbar.Panels["statuspane1"].TooltipText = statusText;

         statusText = GetSelectedItemAsScopedString();
         statusbar.Panels["statuspane2"].Text = statusText;
         statusbar.Panels["statuspane2"].TooltipText = statusText;
         // Accept is enabled only when the selection reduces to a non-empty scoped reference, so
         // unresolvable choices cannot be accepted.
         m_IBrowserContainer.AcceptEnabled = (statusText != string.Empty);
         
      }
      #endregion

      /// <summary>
      /// Reloads the list for the selected element with the same inverted flag as AfterSelect.
      /// </summary>
      private void chkShowAll_CheckedChanged(object sender, EventArgs e)
      {
         m_listViewAttributes.LoadGraphicProperties(
             m_treeviewElements.SelectedElement,
             m_initParams.DisplayType,
             m_initParams.CompileContext, this.chkShowAll.Checked ? false : true);
      }

      

      #region Private Members
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Designer-built layout: the tree and title panel sit in the fixed left panel of the split
      /// container, and the list, checkbox panel and right title sit on the right. Layout is
      /// suspended until all children are added and resources applied.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaElementBrowserControl));
         this.m_labelLeftTitle = new ElleLix.UI.CommonControls.IDELabel();
         this.m_panelLeftTitle = new ElleLix.UI.CommonControls.IDECustomBorderPanel();
         this.m_pictureBox = new System.Windows.Forms.PictureBox();
         this.m_treeviewElements = new ElleLix.Visualization.GraphicEditor.aaElementBrowserTreeControl(this.components);
         this.m_splitContainer = new System.Windows.Forms.SplitContainer();
         this.panel2 = new System.Windows.Forms.Panel();
         this.m_listViewAttributes = new ElleLix.Visualization.GraphicEditor.aaElementBrowserListControl();
         this.panel1 = new ElleLix.UI.CommonControls.IDECustomBorderPanel();
         this.chkShowAll = new System.Windows.Forms.CheckBox();
         this.m_panelRightTitle = new ElleLix.UI.CommonControls.IDECustomBorderPanel();
         this.m_labelRightTitle = new ElleLix.UI.CommonControls.IDELabel();
         this.m_panelLeftTitle.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
         this.m_splitContainer.Panel1.SuspendLayout();
         this.m_splitContainer.Panel2.SuspendLayout();
         this.m_splitContainer.SuspendLayout();
         this.panel2.SuspendLayout();
         this.panel1.SuspendLayout();
         this.m_panelRightTitle.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_labelLeftTitle
         // 
         resources.ApplyResources(this.m_labelLeftTitle, "m_labelLeftTitle");
         this.m_labelLeftTitle.AutoEllipsis = true;
         this.m_labelLeftTitle.BackColor = System.Drawing.Color.Transparent;
         this.m_labelLeftTitle.Name = "m_labelLeftTitle";
         // 
         // m_panelLeftTitle
         // 
         this.m_panelLeftTitle.BackgroundStyle = ElleLix.UI.CommonControls.IDEBackgroundStyle.Flat;
         this.m_panelLeftTitle.Controls.Add(this.m_pictureBox);
         this.m_panelLeftTitle.Controls.Add(this.m_labelLeftTitle);
         resources.ApplyResources(this.m_panelLeftTitle, "m_panelLeftTitle");
         this.m_panelLeftTitle.Name = "m_panelLeftTitle";
         // 
         // m_pictureBox
         // 
         this.m_pictureBox.BackColor = System.Drawing.Color.Transparent;
         resources.ApplyResources(this.m_pictureBox, "m_pictureBox");
         this.m_pictureBox.Name = "m_pictureBox";
         this.m_pictureBox.TabStop = false;
         // 
         // m_treeviewElements
         // 
         resources.ApplyResources(this.m_treeviewElements, "m_treeviewElements");
         this.m_treeviewElements.HideSelection = false;
         this.m_treeviewElements.Name = "m_treeviewElements";
         this.m_treeviewElements.SelectedElement = null;
         this.m_treeviewElements.DoubleClick += new System.EventHandler(this.m_treeviewElements_DoubleClick);
         this.m_treeviewElements.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeviewElements_AfterSelect);
         // 
         // m_splitContainer
         // 
         resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
         this.m_splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
         this.m_splitContainer.Name = "m_splitContainer";
         // 
         // m_splitContainer.Panel1
         // 
         this.m_splitContainer.Panel1.Controls.Add(this.m_panelLeftTitle);
         this.m_splitContainer.Panel1.Controls.Add(this.m_treeviewElements);
         // 
         // m_splitContainer.Panel2
         // 
         this.m_splitContainer.Panel2.Controls.Add(this.panel2);
         this.m_splitContainer.Panel2.Controls.Add(this.panel1);
         this.m_splitContainer.Panel2.Controls.Add(this.m_panelRightTitle);
         // 
         // panel2
         // 
         this.panel2.Controls.Add(this.m_listViewAttributes);
         resources.ApplyResources(this.panel2, "panel2");
         this.panel2.Name = "panel2";
         // 
         // m_listViewAttributes
         // 
         resources.ApplyResources(this.m_listViewAttributes, "m_listViewAttributes");
         this.m_listViewAttributes.HideSelection = false;
         this.m_listViewAttributes.ItemEdit = false;
         this.m_listViewAttributes.MultiSelect = false;
         this.m_listViewAttributes.Name = "m_listViewAttributes";
         this.m_listViewAttributes.Sorting = System.Windows.Forms.SortOrder.Ascending;
         this.m_listViewAttributes.UseCompatibleStateImageBehavior = false;
         this.m_listViewAttributes.View = System.Windows.Forms.View.Details;
         this.m_listViewAttributes.DoubleClick += new System.EventHandler(this.m_listViewAttributes_DoubleClick);
         this.m_listViewAttributes.SelectedIndexChanged += new System.EventHandler(this.m_listViewAttributes_SelectedIndexChanged);
         // 
         // panel1
         // 
         this.panel1.BackgroundStyle = ElleLix.UI.CommonControls.IDEBackgroundStyle.Flat;
         this.panel1.Controls.Add(this.chkShowAll);
         resources.ApplyResources(this.panel1, "panel1");
         this.panel1.Name = "panel1";
         // 
         // chkShowAll
         // 
         resources.ApplyResources(this.chkShowAll, "chkShowAll");
         this.chkShowAll.Name = "chkShowAll";
         this.chkShowAll.UseVisualStyleBackColor = true;
         this.chkShowAll.CheckedChanged += new System.EventHandler(this.chkShowAll_CheckedChanged);
         // 
         // m_panelRightTitle
         // 
         this.m_panelRightTitle.BackgroundStyle = ElleLix.UI.CommonControls.IDEBackgroundStyle.Flat;
         this.m_panelRightTitle.Controls.Add(this.m_labelRightTitle);
         resources.ApplyResources(this.m_panelRightTitle, "m_panelRightTitle");
         this.m_panelRightTitle.Name = "m_panelRightTitle";
         // 
         // m_labelRightTitle
         // 
         resources.ApplyResources(this.m_labelRightTitle, "m_labelRightTitle");
         this.m_labelRightTitle.AutoEllipsis = true;
         this.m_labelRightTitle.BackColor = System.Drawing.Color.Transparent;
         this.m_labelRightTitle.Name = "m_labelRightTitle";
         // 
         // aaElementBrowserControl
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.Controls.Add(this.m_splitContainer);
         this.Name = "aaElementBrowserControl";
         this.m_panelLeftTitle.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
         this.m_splitContainer.Panel1.ResumeLayout(false);
         this.m_splitContainer.Panel2.ResumeLayout(false);
         this.m_splitContainer.ResumeLayout(false);
         this.panel2.ResumeLayout(false);
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.m_panelRightTitle.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      /// <summary>
      /// Same value as the aaPlugin attribute on this class.
      /// </summary>
      public static System.Guid GUID = new System.Guid("787F57ED-F09F-46b1-BE99-D6958630AAF0");

      /// <summary>
      /// Browser container service from Initialize; it is used for accept events, the accept-button
      /// state and the dialog result.
      /// </summary>
      private IaaBrowserContainer m_IBrowserContainer;
      /// <summary>
      /// Set in Initialize from the base class's initial parameters, and cleared in Uninitialize.
      /// </summary>
      private aaElementBrowserControlInitialization m_initParams;
      /// <summary>
      /// Root of the tree. AfterSelect compares against it to show the symbol name in the title.
      /// </summary>
      private aaGraphicContainer m_baseContainer = null;

      /// <summary>
      /// Flag used to determine if the list of available elements has
      /// been initialized.  This only needs to occur once and should
      /// be done on the first activation of this control.
      /// </summary>
      private bool m_listInitialized = false;
      /// <summary>
      /// This string is used to create the formatted string to display
      /// in the first pane of the status bar.  It can be formated with
      /// one string place holder.  The "{0}" will be the number of
      /// elements found.
      /// </summary>
      private string m_statusBarFormatString1 = null;
      /// <summary>
      /// This string is used to create the formatted string to display
      /// in the second pane of the status bar.  It can be formated with
      /// one string place holder.  The "{0}" will be the number of
      /// Graphic or Custom properties found.
      /// </summary>
      private string m_statusBarFormatString2 = null;

      /// <summary>
      /// Accept-button state saved in OnActivated and restored in OnDeActivated.
      /// </summary>
      private bool m_OkButtonState;

      private System.ComponentModel.IContainer components;
      private ElleLix.UI.CommonControls.IDELabel m_labelLeftTitle;
      private ElleLix.UI.CommonControls.IDECustomBorderPanel m_panelLeftTitle;
      private aaElementBrowserTreeControl m_treeviewElements;
      private PictureBox m_pictureBox;
      private SplitContainer m_splitContainer;
      private IDECustomBorderPanel m_panelRightTitle;
      private ElleLix.UI.CommonControls.IDELabel m_labelRightTitle;
      private aaElementBrowserListControl m_listViewAttributes;
      #endregion

      private Panel panel2;
      private IDECustomBorderPanel panel1;
      private CheckBox chkShowAll;
   }
}
