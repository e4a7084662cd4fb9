/*
 * Edits the window settings of a show-symbol animation (caption, title, modal mode, start
 * position, size, stretching and shortcut) and copies them between the animation and the page's
 * controls. Initialize fills the combos and hooks Load. The Load handler fetches or creates the
 * page preferences kept in the graphic element's shared ambient data. LoadData fills the controls
 * while m_loadingAnimation mutes every change handler, then rebuilds the dependent combos;
 * SaveData writes the controls back. The three combos form a chain: the window start decides which
 * relative-to entries are offered, the relative-to selection decides which size entries are
 * offered, and UpdateEnabledState then enables or shows the controls that depend on them.
 */
using System;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
   /// <summary>
   /// Animation editor page for the show symbol animation.
   /// </summary>
   public partial class aaShowSymbolControl : aaBinaryControl
   {
      /// <summary>
      /// Default constructor
      /// </summary>
      public aaShowSymbolControl()
      {
         InitializeComponent();
          // Replaces the VisualElementReference edit type that InitializeComponent assigns, so the
          // main expression accepts symbols only; it must follow InitializeComponent or the
          // designer value would stand.
          m_expressionEdit.ExpressionEditType = aaExpressionEditType.SymbolsOnly;
         m_shortcutControl.Initialize();
      }

      /// <summary>
      /// Virtual method called when the page is created to initialize it
      /// </summary>
      /// <param name="animationEditor"></param>
      /// <param name="animation"></param>
      public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
      {
         base.Initialize(animationEditor, animation);
         m_expressionEdit.Initialize(animationEditor, animation);
         // The title expression edit is paired with the static text button, whose enabled state
         // UpdateEnabledState later keeps in step with it.
         m_titleExpressionControl.Initialize(animationEditor, animation, m_titleExpressionStaticButton);
         // The combo setters only select among existing items, so the combos must be filled here
         // before any value is assigned to them.
         InitializeControls();
         // The preferences are read when the control is first loaded, not here, so
         // m_ShowSymbolPagePreference stays null until the Load event has run.
         Load += new EventHandler(aaShowSymbolControl_Load);
      }

      /// <summary>
      /// Grab the page preferences persisted in the shared ambient data
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void aaShowSymbolControl_Load(object sender, EventArgs e)
      {
         // If no preferences object exists yet, a new one is stored in the shared ambient data, so
         // SaveVariables and a later LoadData work on that same instance.
         if (m_animation != null)
         {
            m_GraphicElement = m_animation.GraphicElement;
            if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
            {
               m_ShowSymbolPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.ShowSymbolPreferences) as aaShowSymbolPagePreferences;
               if (m_ShowSymbolPagePreference == null)
               {
                  m_ShowSymbolPagePreference = new aaShowSymbolPagePreferences();
                  if (m_ShowSymbolPagePreference != null)
                  {
                     m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ShowSymbolPreferences, m_ShowSymbolPagePreference);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Virtual method to load the persisted data.
      /// </summary>
      public override void LoadData()
      {
         aaShowSymbolAnimation animation = m_animation as aaShowSymbolAnimation;
         if (animation == null)
         {
            return;
         }

         // Suppresses every change handler while controls are filled; without it the caption
         // handlers would write half-loaded values back into the animation and the combo handlers
         // would rebuild lists in mid-load.
         m_loadingAnimation = true;

         m_expressionEdit.LoadData(animation.SymbolExpression);
         m_checkShowCaption.Checked = animation.HasCaption;
         m_titleExpressionControl.LoadData(animation.TitleText);
         m_checkUseSymbolNameForWindowTitle.Checked = animation.UseSymbolNameForTitleText;
         m_radioModal.Checked = animation.Modal;
         m_radioModeless.Checked = !m_radioModal.Checked;
         m_checkHasCloseButton.Checked = animation.CloseButton;
         m_checkAllowResize.Checked = animation.AllowResize;
         SelectedWindowStart = animation.StartLocation;
         SelectedRelativeTo = animation.RelativeTo;
         // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside the
         // control's Minimum and Maximum; the designer sets the maximum to 10000 for offsets and
         // sizes and 1000 for the percentage.
         m_editRelativeToX.Value = animation.RelativeToX;
         m_editRelativeToY.Value = animation.RelativeToY;
         SelectedWindowSize = animation.StartSize;
         m_editStartSizePercentage.Value = (decimal)animation.StartSizePercentage;
         m_editWindowStartHeight.Value = animation.StartSizeHeight;
         m_editWindowStartWidth.Value = animation.StartSizeWidth;
         m_checkStretchSymbol.Checked = animation.StretchSymbol;
         m_checkStretchWidth.Checked = animation.StretchWidth;
         m_checkStretchHeight.Checked = animation.StretchHeight;
         m_shortcutControl.ShortcutKey = animation.ShortcutKey;

         m_loadingAnimation = false;

         if (m_expressionEdit.m_expression != null)
         {
            m_expressionEdit.m_expression.UseAnimationCompile = true;
         }

         // Because the handlers were muted during loading, the dependent lists, stretch captions
         // and enabled states are rebuilt here once every value is in place, in chain order.
         UpdateWindowRelativeToCombo(SelectedWindowStart);
         UpdateWindowSizeCombo(animation.RelativeTo);
         UpdateStretchRadioButtons(animation.RelativeTo);
         UpdateEnabledState();

         // Restores the splitter position saved by SaveVariables; only a positive distance is
         // applied, and it is only available if the Load event has already run.
         if (m_ShowSymbolPagePreference != null)
         {
            int splitDistance = m_ShowSymbolPagePreference.SplitDistance; 
            if(splitDistance > 0)
            {
               // Setting SplitterDistance can throw when the distance does not fit the container's
               // current size or panel minimums; the error is logged and loading continues.
               try
               {
                  m_splitContainer.SplitterDistance = splitDistance;
               }
               catch(Exception exc)
               {
                  string message = "Error: Show Symbol animation session variable settings failed for the following reason: '{0}'";
                  message = string.Format (message, exc.ToString());
                  ElleLix.Diagnostics.Logger.LogError(message);
               }
            }
         }
      }

      /// <summary>
      /// Virtual method to save the persisted data.
      /// </summary>
      public override void SaveData()
      {
         aaShowSymbolAnimation animation = m_animation as aaShowSymbolAnimation;
         if (animation == null)
         {
            return;
         }

         // Copies every control back into the animation; unlike LoadData, no flag is needed
         // because nothing here changes a control.
         m_expressionEdit.SaveData(animation.SymbolExpression);
         animation.HasCaption = m_checkShowCaption.Checked;
         m_titleExpressionControl.SaveData(animation.TitleText);
         animation.UseSymbolNameForTitleText = m_checkUseSymbolNameForWindowTitle.Checked;
         animation.Modal = m_radioModal.Checked;
         animation.CloseButton = m_checkHasCloseButton.Checked;
         animation.AllowResize = m_checkAllowResize.Checked;
         animation.StartLocation = SelectedWindowStart;
         animation.RelativeTo = SelectedRelativeTo;
         // Casting a decimal to int truncates any fraction; the values stay within the designer
         // maximums, so they fit in an int.
         animation.RelativeToX = (int)m_editRelativeToX.Value;
         animation.RelativeToY = (int)m_editRelativeToY.Value;
         animation.StartSize = SelectedWindowSize;
         animation.StartSizePercentage = (int)m_editStartSizePercentage.Value;
         animation.StartSizeHeight = (int)m_editWindowStartHeight.Value;
         animation.StartSizeWidth = (int)m_editWindowStartWidth.Value;
         animation.StretchSymbol = m_checkStretchSymbol.Checked;
         animation.StretchWidth = m_checkStretchWidth.Checked;
         animation.StretchHeight = m_checkStretchHeight.Checked;
         animation.ShortcutKey = m_shortcutControl.ShortcutKey;

         // Overrides the stretch values assigned just above: for these four relative-to choices
         // the stretch boxes are disabled by UpdateEnabledState, so both flags are saved as false
         // whatever the boxes show.
         aaSymbolRelativeTo relativeToAll = SelectedRelativeTo;
         if (relativeToAll == aaSymbolRelativeTo.ApplicationWindow || 
             relativeToAll == aaSymbolRelativeTo.Symbol ||
             relativeToAll == aaSymbolRelativeTo.ParentWindow ||
             relativeToAll == aaSymbolRelativeTo.XamlVisual)
         {
            animation.StretchWidth = false;
            animation.StretchHeight = false;
         }
      }

      /// <summary>
      /// Virtual method to save the page variables in the shared ambient data.
      /// </summary>
      public override void SaveVariables()
      {
         // Does nothing if the Load event never set m_GraphicElement or the element has no shared
         // ambient data; otherwise it stores the preferences object and records the current
         // splitter distance for the next LoadData.
         if (m_GraphicElement != null)
         {
            if (m_GraphicElement.SharedAmbientData == null)
            {
               return;
            }
            if (m_ShowSymbolPagePreference == null)
            {
               m_ShowSymbolPagePreference = new aaShowSymbolPagePreferences();
            }
            if (m_ShowSymbolPagePreference != null)
            {
               m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ShowSymbolPreferences, m_ShowSymbolPagePreference);
               m_ShowSymbolPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
            }
         }
      }

      /// <summary>
      /// Update any error status on this page.
      /// </summary>
      public override void UpdateErrorStatus()
      {
         // The title expression is only validated when an explicit title is used, the same
         // condition that enables the title controls.
         m_expressionEdit.UpdateErrorStatus();
         if (m_checkShowCaption.Checked && !m_checkUseSymbolNameForWindowTitle.Checked)
         {
            m_titleExpressionControl.UpdateErrorStatus();
         }
      }

      /// <summary>
      /// Gets or sets the currently selected value from the window start combo
      /// </summary>
      protected aaSymbolStartLocation SelectedWindowStart
      {
         get
         {
            // Indexing Items with SelectedIndex throws when nothing is selected (index -1), so
            // callers depend on a selection existing; TopLeft is returned only when the item is
            // not of the expected type.
            aaComboBoxListItem<aaSymbolStartLocation> item = m_comboWindowStart.Items[m_comboWindowStart.SelectedIndex] as aaComboBoxListItem<aaSymbolStartLocation>;
            if (item != null)
            {
               return item.Value;
            }
            return aaSymbolStartLocation.TopLeft;
         }
         set
         {
            // Linear search for the matching item; an unknown value selects the first item, and an
            // empty combo keeps no selection. Changing SelectedIndex raises SelectedIndexChanged,
            // which runs the handler unless loading.
            for (int i = 0; i < m_comboWindowStart.Items.Count; i++)
            {
               aaComboBoxListItem<aaSymbolStartLocation> item = m_comboWindowStart.Items[i] as aaComboBoxListItem<aaSymbolStartLocation>;
               if (item != null && item.Value == value)
               {
                  m_comboWindowStart.SelectedIndex = i;
                  return;
               }
            }
            if (m_comboWindowStart.Items.Count > 0)
            {
               m_comboWindowStart.SelectedIndex = 0;
            }
         }
      }

      /// <summary>
      /// Gets or sets the currently selected value from the relative to combo
      /// </summary>
      protected aaSymbolRelativeTo SelectedRelativeTo
      {
         get
         {
            // Same pattern as SelectedWindowStart, returning All when the selected item has an
            // unexpected type.
            aaComboBoxListItem<aaSymbolRelativeTo> item = m_comboRelativeTo.Items[m_comboRelativeTo.SelectedIndex] as aaComboBoxListItem<aaSymbolRelativeTo>;
            if (item != null)
            {
               return item.Value;
            }
            return aaSymbolRelativeTo.All;
         }
         set
         {
            // An unmatched value, such as All after a rebuild for a start location that omits it,
            // falls back to the first item.
            for (int i = 0; i < m_comboRelativeTo.Items.Count; i++)
            {
               aaComboBoxListItem<aaSymbolRelativeTo> item = m_comboRelativeTo.Items[i] as aaComboBoxListItem<aaSymbolRelativeTo>;
               if (item != null && item.Value == value)
               {
                  m_comboRelativeTo.SelectedIndex = i;
                  return;
               }
            }
            if (m_comboRelativeTo.Items.Count > 0)
            {
               m_comboRelativeTo.SelectedIndex = 0;
            }
         }
      }

      /// <summary>
      /// Gets or sets the currently selecte value from the window size combo
      /// </summary>
      protected aaSymbolWindowSize SelectedWindowSize
      {
         get
         {
            // Same pattern, returning Container when the selected item has an unexpected type.
            aaComboBoxListItem<aaSymbolWindowSize> item = m_comboWindowSize.Items[m_comboWindowSize.SelectedIndex] as aaComboBoxListItem<aaSymbolWindowSize>;
            if (item != null)
            {
               return item.Value;
            }
            return aaSymbolWindowSize.Container; 
         }
         set
         {
            // An unmatched value, such as ContainerPercent after it was removed from the list,
            // falls back to the first item, which is Container.
            for (int i = 0; i < m_comboWindowSize.Items.Count; i++)
            {
               aaComboBoxListItem<aaSymbolWindowSize> item = m_comboWindowSize.Items[i] as aaComboBoxListItem<aaSymbolWindowSize>;
               if (item != null && item.Value == value)
               {
                  m_comboWindowSize.SelectedIndex = i;
                  return;
               }
            }
            if (m_comboWindowSize.Items.Count > 0)
            {
               m_comboWindowSize.SelectedIndex = 0;
            }
         }
      }

      /// <summary>
      /// Virtual method to perform control initializations.
      /// </summary>
      private void InitializeControls()
      {
         // Window position.
         for (aaSymbolStartLocation startLocationEnum = aaSymbolStartLocation.TopLeft; startLocationEnum <= aaSymbolStartLocation.Cursor; startLocationEnum++)
         {
            // Walks the enum from TopLeft to Cursor, so it relies on those values being
            // contiguous; each display text comes from the resource key "aaSymbolStartLocation."
            // plus the enum name.
            m_comboWindowStart.Items.Add(new aaComboBoxListItem<aaSymbolStartLocation>(startLocationEnum,
               aaGraphicEditorResource.GetString("aaSymbolStartLocation." + startLocationEnum.ToString())));
         }
         // Selecting the first entry raises the start combo's handler, which already builds the
         // dependent lists; the explicit calls below repeat the chain in the required order, since
         // size and stretch captions depend on the relative-to selection.
         SelectedWindowStart = aaSymbolStartLocation.TopLeft;
         UpdateWindowRelativeToCombo(aaSymbolStartLocation.TopLeft);

         // Window size.
         UpdateWindowSizeCombo(SelectedRelativeTo);

         // Stretch controls.
         UpdateStretchRadioButtons(SelectedRelativeTo);
         UpdateEnabledState();
      }

      /// <summary>
      /// Update the contents of the "relative to" combo depending on the selection
      /// in the window start combo.
      /// </summary>
      private void UpdateWindowRelativeToCombo(aaSymbolStartLocation startLocation)
      {
         // The current choice is kept before clearing so it can be reselected in the rebuilt list;
         // All is the default when the combo is still empty.
         aaSymbolRelativeTo currentSelection = aaSymbolRelativeTo.All;
         if (m_comboRelativeTo.Items.Count > 0)
         {
            currentSelection = SelectedRelativeTo;
         }
         m_comboRelativeTo.Items.Clear();

         // Walks every relative-to value from All to XamlVisual, again relying on contiguous enum
         // values.
         for (aaSymbolRelativeTo relativeTo = aaSymbolRelativeTo.All; relativeTo <= aaSymbolRelativeTo.XamlVisual; relativeTo++)
         {
            switch (startLocation)
            {
               // For Center, Left, BottomLeft and Cursor the All entry is skipped; every other
               // start location lists all values.
               case aaSymbolStartLocation.Center:
               case aaSymbolStartLocation.Left:
               case aaSymbolStartLocation.BottomLeft:
               case aaSymbolStartLocation.Cursor:
                  // These start locations do not offer the all option.
                  if (relativeTo == aaSymbolRelativeTo.All)
                  {
                     continue;
                  }
                  break;
            }
            m_comboRelativeTo.Items.Add(new aaComboBoxListItem<aaSymbolRelativeTo>(relativeTo,
               aaGraphicEditorResource.GetString("aaSymbolRelativeTo." + relativeTo.ToString())));
         }

         // Restores the earlier choice; when it is no longer offered, the setter picks the first
         // item, for example Center turns All into the first non-All entry.
         SelectedRelativeTo = currentSelection;
      }

      /// <summary>
      /// Update the contents of the "size" combo depending on the selection
      /// in the "relative to" combo.
      /// </summary>
      private void UpdateWindowSizeCombo(aaSymbolRelativeTo relativeTo)
      {
         // Keeps the current size choice across the rebuild, with Container as the default when
         // the combo is still empty.
         aaSymbolWindowSize currentSelection = aaSymbolWindowSize.Container;
         if (m_comboWindowSize.Items.Count > 0)
         {
            currentSelection = SelectedWindowSize;
         }

         // The relative-to display name is inserted into any size text whose resource string holds
         // a {0} placeholder.
         string relativeToName = aaGraphicEditorResource.GetString("aaSymbolRelativeTo." + relativeTo.ToString());

         m_comboWindowSize.Items.Clear();
         for (aaSymbolWindowSize windowSize = aaSymbolWindowSize.Container; windowSize <= aaSymbolWindowSize.DynamicSize; windowSize++)
         {
            // ContainerPercent is left out when relative-to is ApplicationWindow, Symbol,
            // ParentWindow or XamlVisual; every other combination lists all sizes from Container
            // to DynamicSize.
            if (
                (relativeTo != aaSymbolRelativeTo.ApplicationWindow &&
                relativeTo != aaSymbolRelativeTo.Symbol &&
                relativeTo != aaSymbolRelativeTo.ParentWindow &&
                relativeTo != aaSymbolRelativeTo.XamlVisual) ||
                windowSize != aaSymbolWindowSize.ContainerPercent)
            {
               string windowSizeText = aaGraphicEditorResource.GetString("aaSymbolWindowSize." + windowSize.ToString());
               if (windowSizeText.Contains("{0}"))
               {
                  windowSizeText = string.Format(windowSizeText, relativeToName);
               }
               m_comboWindowSize.Items.Add(new aaComboBoxListItem<aaSymbolWindowSize>(windowSize, windowSizeText));
            }
         }
         // Example: with relative-to Symbol and a previous ContainerPercent selection, the setter
         // finds no match and selects Container.
         SelectedWindowSize = currentSelection;
      }

      /// <summary>
      /// Update the contents of the stretch radion buttons to use the "relative
      /// to" combo name.
      /// </summary>
      private void UpdateStretchRadioButtons(aaSymbolRelativeTo relativeTo)
      {
         // Both stretch captions are resource format strings that receive the relative-to display
         // name, so their text follows the current relative-to choice.
         string relativeToName = aaGraphicEditorResource.GetString("aaSymbolRelativeTo." + relativeTo.ToString());
         m_checkStretchWidth.Text = string.Format(aaGraphicEditorResource.GetString("aaShowSymbolControl.StretchWidth"), relativeToName);
         m_checkStretchHeight.Text = string.Format(aaGraphicEditorResource.GetString("aaShowSymbolControl.StretchHeight"), relativeToName);
      }

      /// <summary>
      /// Update the enabled state of the dialog controls based on their settings.
      /// </summary>
      private void UpdateEnabledState()
      {
         // In read-only mode every input is disabled and the method returns early, so the
         // visibility rules below are not applied.
         if (m_animationEditor != null && m_animationEditor.IsReadOnly)
         {
            m_checkShowCaption.Enabled = false;
            m_checkUseSymbolNameForWindowTitle.Enabled = false;
            m_radioModal.Enabled = false;
            m_radioModeless.Enabled = false;
            m_checkHasCloseButton.Enabled = false;
            m_checkAllowResize.Enabled = false;
            m_comboWindowStart.Enabled = false;
            m_labelWindowStartX.Enabled = false;
            m_editRelativeToX.Enabled = false;
            m_labelWindowStartY.Enabled = false;
            m_editRelativeToY.Enabled = false;
            m_comboRelativeTo.Enabled = false;
            m_comboWindowSize.Enabled = false;
            m_editStartSizePercentage.Enabled = false;
            m_labelWindowScale.Enabled = false;
            m_labelWindowScalePercent.Enabled = false;
            m_labelWindowSizeWidth.Enabled = false;
            m_editWindowStartWidth.Enabled = false;
            m_labelWindowSizeHeight.Enabled = false;
            m_editWindowStartHeight.Enabled = false;
            m_checkStretchSymbol.Enabled = false;
            m_checkStretchWidth.Enabled = false;
            m_checkStretchHeight.Enabled = false;
            m_shortcutControl.Enabled = false;
            return;
         }

         // Enable/disable the controls based on the check boxes they modify
         bool hasCaption = m_checkShowCaption.Checked;
         // Using the symbol name as title only matters when a caption is shown.
         m_checkUseSymbolNameForWindowTitle.Enabled = hasCaption;

         // Enable/disable based on current animation state
         bool hasExplicitTitle = m_checkShowCaption.Checked && !m_checkUseSymbolNameForWindowTitle.Checked;
         // The title expression is editable only when a caption is shown and the symbol name is
         // not used as the title.
         m_titleExpressionControl.Enabled = hasExplicitTitle;
         m_titleExpressionStaticButton.Enabled = hasExplicitTitle;

         // Window options.
         bool allowClose = m_checkShowCaption.Checked;
         // The close button option is tied to the caption; resizing is always allowed.
         m_checkHasCloseButton.Enabled = allowClose;
         bool allowResize = true;
         m_checkAllowResize.Enabled = allowResize;

         // If we have a valid window start item in the combo then check its value to enable additional controls
         if (m_comboWindowStart.SelectedItem != null)
         {
            // The X and Y offset inputs are enabled only when relative-to is Symbol, ParentWindow
            // or XamlVisual; this reads the relative-to combo's selection directly.
            aaComboBoxListItem<aaSymbolRelativeTo> selectedRelativeTo = m_comboRelativeTo.SelectedItem as aaComboBoxListItem<aaSymbolRelativeTo>;
            bool enableRelativeToValues = (selectedRelativeTo.Value == aaSymbolRelativeTo.Symbol ||
               selectedRelativeTo.Value == aaSymbolRelativeTo.ParentWindow || selectedRelativeTo.Value == aaSymbolRelativeTo.XamlVisual);
            m_labelWindowStartX.Enabled = enableRelativeToValues;
            m_editRelativeToX.Enabled = enableRelativeToValues;
            m_labelWindowStartY.Enabled = enableRelativeToValues;
            m_editRelativeToY.Enabled = enableRelativeToValues;
         }

         // If we have a valid window size item in the combo then check its value to enable additional controls
         if (m_comboWindowSize.SelectedItem != null)
         {
            // The percentage input is shown for Container and ContainerPercent, and width or
            // height inputs only for DynamicSize when the matching stretch box is unchecked.
            aaComboBoxListItem<aaSymbolWindowSize> selectedValue = m_comboWindowSize.SelectedItem as aaComboBoxListItem<aaSymbolWindowSize>;
            // The percent control applies to container and container percent.

            bool percentVisible = (selectedValue.Value == aaSymbolWindowSize.Container ||
                                      selectedValue.Value == aaSymbolWindowSize.ContainerPercent);
            m_labelWindowScale.Visible = percentVisible;
            m_editStartSizePercentage.Visible = percentVisible;
            m_labelWindowScalePercent.Visible = percentVisible;

            // The width control applies to width specified.
            bool isWidthVisible = selectedValue.Value == aaSymbolWindowSize.DynamicSize && !m_checkStretchWidth.Checked;
            // The height control applies to height specified.
            bool isHeightVisible = (selectedValue.Value == aaSymbolWindowSize.DynamicSize && !m_checkStretchHeight.Checked);

            m_labelWindowSizeHeight.Visible = isHeightVisible;
            m_editWindowStartHeight.Visible = isHeightVisible;
            m_labelWindowSizeWidth.Visible = isWidthVisible;
            m_editWindowStartWidth.Visible = isWidthVisible;

            // Stretch symbol is only enabled for a value greater than 100%.
            int percent = (int)m_editStartSizePercentage.Value;
            // Example: a percentage of 100 disables the stretch symbol box, while 101 enables it.
            bool enableStretchSymbol = (percent > 100);
            m_checkStretchSymbol.Enabled = enableStretchSymbol;
            aaComboBoxListItem<aaSymbolRelativeTo> selectedRelativeTo = m_comboRelativeTo.SelectedItem as aaComboBoxListItem<aaSymbolRelativeTo>;

            // Stretch width and height are disabled for the same four relative-to values for which
            // SaveData forces both flags to false.
            bool enableStretchWidthAndHeight = (selectedRelativeTo.Value != aaSymbolRelativeTo.ApplicationWindow &&
               selectedRelativeTo.Value != aaSymbolRelativeTo.Symbol &&
               selectedRelativeTo.Value != aaSymbolRelativeTo.ParentWindow &&
               selectedRelativeTo.Value != aaSymbolRelativeTo.XamlVisual);
            m_checkStretchWidth.Enabled = enableStretchWidthAndHeight;
            m_checkStretchHeight.Enabled = enableStretchWidthAndHeight;
         }
      }

      /// <summary>
      /// User changed the show caption checkbox, update other controls.
      /// </summary>
      private void m_showCaptionCheck_CheckedChanged(object sender, EventArgs e)
      {
         // Each handler ignores changes made by LoadData while m_loadingAnimation is set.
         if (m_loadingAnimation)
         {
            return;
         }

         // This handler and the use-symbol-name handler write their value into the animation at
         // once, not only in SaveData, and then revalidate the title expression, whose need
         // depends on these two boxes.
         aaShowSymbolAnimation animation = m_animation as aaShowSymbolAnimation;
         animation.HasCaption = m_checkShowCaption.Checked;
         UpdateEnabledState();
         m_titleExpressionControl.ValidateExpression();
      }

      /// <summary>
      /// User changed the use symbol name for window title checkbox, update other controls.
      /// </summary>
      private void m_useSymbolNameForWindowTitleCheck_CheckedChanged(object sender, EventArgs e)
      {
         if (m_loadingAnimation)
         {
            return;
         }

         aaShowSymbolAnimation animation = m_animation as aaShowSymbolAnimation;
         animation.UseSymbolNameForTitleText = m_checkUseSymbolNameForWindowTitle.Checked;
         UpdateEnabledState();
         m_titleExpressionControl.ValidateExpression();
      }

      /// <summary>
      /// User changed the modal radio button.
      /// </summary>
      private void m_modalRadio_CheckedChanged(object sender, EventArgs e)
      {
         // The radio buttons change no other control's state; the handler only refreshes the
         // enabled state.
         if (m_loadingAnimation)
         {
            return;
         }

         UpdateEnabledState();
      }

      /// <summary>
      /// User changed to modeless radio button.
      /// </summary>
      private void m_modelessRadio_CheckedChanged(object sender, EventArgs e)
      {
         if (m_loadingAnimation)
         {
            return;
         }

         UpdateEnabledState();
      }

      /// <summary>
      /// User changed window start combo selection.
      /// </summary>
      private void m_windowStartCombo_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (m_loadingAnimation)
         {
            return;
         }

         // The full chain in order: the start location rebuilds the relative-to list, whose
         // selection then rebuilds the size list and stretch captions before enabled states are
         // refreshed.
         UpdateWindowRelativeToCombo(SelectedWindowStart);
         UpdateWindowSizeCombo(SelectedRelativeTo);
         UpdateStretchRadioButtons(SelectedRelativeTo);
         UpdateEnabledState();
      }

      /// <summary>
      /// User changed the relative to selection
      /// </summary>
      private void m_comboRelativeTo_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (m_loadingAnimation)
         {
            return;
         }

         // The selection is read once after the change and passed to both rebuilds, so the size
         // list and stretch captions use the same value.
         aaSymbolRelativeTo newSelection = SelectedRelativeTo;
         UpdateWindowSizeCombo(newSelection);
         UpdateStretchRadioButtons(newSelection);
         UpdateEnabledState();
      }

      /// <summary>
      /// User changed the window size combo.
      /// </summary>
      private void m_windowSizeCombo_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (m_loadingAnimation)
         {
            return;
         }

         // A size change only alters which percentage, width and height inputs are visible.
         UpdateEnabledState();
      }

      /// <summary>
      /// User changed the start size percentage.
      /// </summary>
      private void m_editStartSizePercentage_ValueChanged(object sender, EventArgs e)
      {
         if (m_loadingAnimation)
         {
            return;
         }

         // The percentage decides whether the stretch symbol box is enabled, so the state is
         // refreshed on each change.
         UpdateEnabledState();
      }

      /// <summary>
      /// User changed the stretch width check.
      /// </summary>
      private void m_stretchWidthCheck_CheckedChanged(object sender, EventArgs e)
      {
         if (m_loadingAnimation)
         {
            return;
         }

         // Unchecking stretch width shows the width input for DynamicSize again.
         UpdateEnabledState();
      }

      /// <summary>
      /// User changed the stretch height check.
      /// </summary>
      private void m_stretchHeightCheck_CheckedChanged(object sender, EventArgs e)
      {
         if (m_loadingAnimation)
         {
            return;
         }

         // Unchecking stretch height shows the height input for DynamicSize again.
         UpdateEnabledState();
      }

      /// <summary>
      /// True only during LoadData's control filling; every change handler checks it first.
      /// </summary>
      private bool m_loadingAnimation;
      /// <summary>
      /// Set by the Load handler from the animation; SaveVariables does nothing while it is null.
      /// </summary>
      private aaGraphicElement m_GraphicElement;
      /// <summary>
      /// Preferences object shared through the ambient data; holds the splitter distance restored
      /// by LoadData and updated by SaveVariables.
      /// </summary>
      private aaShowSymbolPagePreferences m_ShowSymbolPagePreference;
   }
}
