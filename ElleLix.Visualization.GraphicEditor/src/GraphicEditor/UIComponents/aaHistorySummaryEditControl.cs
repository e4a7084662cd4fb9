/*
 * The control edits a history-summary graphic attribute through four expression editors
 * (reference, duration, start time and state) and a statistic drop-down. Initialize must run
 * first: it stores the element, browser setup, editor site and delegates, hands them to each
 * editor and binds the statistic list. LoadData then adopts or converts the incoming attribute and
 * pushes its parts into the editors, and SaveData writes them back into that same attribute
 * object. The chosen statistic decides whether the state row is enabled and whether it may be
 * empty, and once an attribute is loaded each statistic change also writes the attribute and calls
 * the compile delegate.
 */
namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Windows.Forms;
   using ElleLix.Visualization.CommonControls;
   using ElleLix.Visualization.AnimationEditor;
   using ElleLix.Visualization.GraphicLibrary;
   using ElleLix.IDE.Extensibility;
    /// <summary>
    /// UI component to edit aaHistorySummaryGraphicAttribute
    /// </summary>
   public partial class aaHistorySummaryEditControl : UserControl
   {
      /// <summary>
      /// Text placed in the duration editor by UpdateDefaultValue.
      /// </summary>
      private const String DefaultDuration = "5";

      /// <summary>
      /// Set only by LoadData; SaveData and GetHistoryStatisticString dereference it, so they need
      /// a prior LoadData with a non-null attribute.
      /// </summary>
      private aaHistorySummaryGraphicAttribute graphicAttribute;
      private aaGraphicElement               graphicElement;
      private aaGalaxyBrowserInitialization  galaxyBrowserInit;
      private IGraphicEditorSite             graphicEditorSite;
      private OnBrowseButtonPressedDelegate  onBrowseButtonPressed;
      private GetDisplayTextDelegate         getDisplayText;
      private GetExpressionTextDelegate      getExpressionText;
      private CompileDelegate                compiler;

      /// <summary>
      /// Maps every aaHistoryStatProxy value to its display text; it is also the combo box's data
      /// source, so the combo's SelectedValue is the enum key.
      /// </summary>
      private Dictionary<aaHistoryStatProxy, string> historyStatStrings;

        public aaHistorySummaryEditControl()
        {
            InitializeComponent();
        }

      /// <summary>
      /// Initializes the Control.
      /// </summary>
      /// <param name="graphicElement">The data of the graphic.</param>
      /// <param name="galaxyBrowserInit">Provides access to the database
      /// to drill through the tagname references in the Graphic.</param>
      /// <param name="graphicEditorSite">This provides a limited version of the full
      /// IGraphicEditorSite interface so that the Graphic Library can provide the 
      /// necessary context to various functions.</param>
      /// <param name="onBrowseButtonPressed"></param>
      /// <param name="getDisplayText"></param>
      /// <param name="getExpressionText"></param>
      /// <param name="compiler"></param>
      public void Initialize(aaGraphicElement               graphicElement,
                             aaGalaxyBrowserInitialization  galaxyBrowserInit,
                             IGraphicEditorSite             graphicEditorSite,
                             OnBrowseButtonPressedDelegate  onBrowseButtonPressed,
                             GetDisplayTextDelegate         getDisplayText,
                             GetExpressionTextDelegate      getExpressionText,
                             CompileDelegate                compiler)
      {
         this.graphicElement     = graphicElement;
         this.galaxyBrowserInit  = galaxyBrowserInit;
         // Changes the caller's browser initialization object itself, before the editors receive
         // it in InitializeControl.
         this.galaxyBrowserInit.ElementBrowserDisplayType = aaElementBrowserDisplayType.CustomProperties;
         this.graphicEditorSite  = graphicEditorSite;

         // The delegates must be stored before the InitializeControl calls below, because that
         // helper reads these fields rather than taking parameters.
         this.onBrowseButtonPressed = onBrowseButtonPressed;  
         this.getExpressionText = getExpressionText;

         this.getDisplayText    = getDisplayText;
         this.compiler          = compiler;

         // Initialize Reference property
         InitializeControl(this.expressionEditReference, 
            this.buttonStaticTextReference);

         // Toggling static text switches the reference editor between a plain string and an
         // attribute reference.
         this.buttonStaticTextReference.Click += (s, e) =>
         {
            this.expressionEditReference.ExpressionEditType = 
               buttonStaticTextReference.IsStaticText ? 
               aaExpressionEditType.String : aaExpressionEditType.AttributeReference;
         };

         // Initialize Duration property
         InitializeControl(this.expressionEditDuration, 
            this.buttonStaticTextDuration);
         // Duration cannot be toggled to static text, so it stays an expression;
         // UpdateExpectedExpressionState also forces it to Expression.
         this.buttonStaticTextDuration.Enabled = false;
         this.buttonStaticTextDuration.IsStaticText = false;

         // Initialize StartTime property
         InitializeControl(this.expressionEditStartTime, 
            this.buttonStaticTextStartTime);

         // Toggling static text switches the start time editor between a plain string and an
         // expression.
         this.buttonStaticTextStartTime.Click += (s, e) => 
         { 
            this.expressionEditStartTime.ExpressionEditType = 
               buttonStaticTextStartTime.IsStaticText ? 
               aaExpressionEditType.String : aaExpressionEditType.Expression; 
         };

         // Initialize State Property
         InitializeControl(this.expressionEditState, 
            this.buttonStaticTextState);
         // Same String/Expression switch for the state editor.
         this.buttonStaticTextState.Click += (s, e) =>
            {
               this.expressionEditState.ExpressionEditType = 
                  buttonStaticTextState.IsStaticText ? 
                  aaExpressionEditType.String : aaExpressionEditType.Expression;
            };

         // Initialize Statistics
         InitializeHistoryStatDictionary();     
      }

      /// <summary>
      /// Resets the editors to blank values: reference, start time and state become empty strings
      /// edited as text, and duration becomes "5". Setting the statistic to Unknown can raise
      /// SelectedValueChanged, which writes Unknown into a loaded attribute and compiles.
      /// </summary>
      public void UpdateDefaultValue()
      {
          expressionEditReference.ExpressionText = string.Empty;
          this.expressionEditReference.ExpressionEditType = aaExpressionEditType.String;

          expressionEditDuration.ExpressionText = DefaultDuration;
          comboBoxStatistics.SelectedValue = aaHistoryStatProxy.Unknown;

          expressionEditStartTime.ExpressionText = string.Empty;
          expressionEditStartTime.ExpressionEditType = aaExpressionEditType.String;

          expressionEditState.ExpressionText = string.Empty;
          expressionEditState.ExpressionEditType = aaExpressionEditType.String;
      }

      /// <summary>
      /// Brings each editor's edit type back in line with its static-text button; duration is
      /// always Expression.
      /// </summary>
      public void UpdateExpectedExpressionState(aaHistorySummaryGraphicAttribute attribute)
      {
          expressionEditReference.ExpressionEditType =
             buttonStaticTextReference.IsStaticText ?
             aaExpressionEditType.String : aaExpressionEditType.AttributeReference;

          expressionEditDuration.ExpressionEditType = aaExpressionEditType.Expression;

          expressionEditStartTime.ExpressionEditType = 
             buttonStaticTextStartTime.IsStaticText ? 
             aaExpressionEditType.String : aaExpressionEditType.Expression;

          expressionEditState.ExpressionEditType =
             buttonStaticTextState.IsStaticText ?
             aaExpressionEditType.String : aaExpressionEditType.Expression;
      }

     /// <summary>
     /// Update the error icon in the tab based on the error status of the expression edit controls
     /// </summary>
     public void UpdateErrorStatus()
     {
        // Each editor refreshes its own error indicator.
        expressionEditReference.UpdateErrorStatus();
        expressionEditDuration.UpdateErrorStatus();
        expressionEditStartTime.UpdateErrorStatus();
        expressionEditState.UpdateErrorStatus();
     }

      /// <summary>
      /// Gets the string version of the History Stat.
      /// </summary>
      /// <returns></returns>
      public String GetHistoryStatisticString()
      {
         // Looks up the display text for the attribute's current statistic; the dictionary holds
         // every enum value, so any defined value has an entry.
         return this.historyStatStrings[this.graphicAttribute.HistoryStat];
      }

      /// <summary>
      /// Loads data from the passed in aaGraphicAttribute.  The return
      /// value (graphicAttribute) is the data structure that was loaded
      /// from the input parameter (it could be a derived type, so we
      /// use this returned value).
      /// </summary>
      /// <param name="graphicAttribute">aaGraphicAttribute derived from
      /// this data being modified.</param>
      /// <returns>returns the derived graphicAttribute</returns>
      public aaGraphicAttribute LoadData(aaGraphicAttribute graphicAttribute)
      {
         // An attribute already of the derived type is used as is; any other non-null attribute is
         // converted. A null argument leaves the previously loaded attribute in place, and that
         // one is returned.
         if (graphicAttribute is aaHistorySummaryGraphicAttribute)
         {
            this.graphicAttribute = graphicAttribute as aaHistorySummaryGraphicAttribute;
         }
         else if (graphicAttribute != null)
         {
            this.graphicAttribute = 
               aaHistorySummaryGraphicAttribute.ConvertFromBase(graphicAttribute);
         }

         if (this.graphicAttribute != null)
         {
            this.expressionEditReference.LoadData(this.graphicAttribute.ReferenceTag);
            this.expressionEditDuration.LoadData(this.graphicAttribute.Duration);
            this.expressionEditStartTime.LoadData(this.graphicAttribute.StartTime);
            this.expressionEditState.LoadData(this.graphicAttribute.State);

            // Set after the editors are loaded so the selection handler finds the state expression
            // and can set its AllowEmpty; since the attribute is non-null here, the handler also
            // calls the compile delegate.
            this.comboBoxStatistics.SelectedValue = this.graphicAttribute.HistoryStat;
         }

         return this.graphicAttribute;
      }

      /// <summary>
      /// Saves data to the bound aaGraphicAttribute.
      /// </summary>
      public void SaveData()
      {
         // Each editor writes into the attribute's existing sub-objects; the cast below needs a
         // selected enum key in the combo box.
         this.expressionEditReference.SaveData(graphicAttribute.ReferenceTag);
         this.expressionEditDuration.SaveData(graphicAttribute.Duration);
         this.expressionEditStartTime.SaveData(graphicAttribute.StartTime);
         this.expressionEditState.SaveData(graphicAttribute.State);

         this.graphicAttribute.HistoryStat = 
            (aaHistoryStatProxy)this.comboBoxStatistics.SelectedValue;
      }

      /// <summary>
      /// Helper function to initialize common properties on an
      /// expressiion edit control.
      /// </summary>
      /// <param name="editControl"></param>
      private void InitializeControl(aaGenericExpressionEdit editControl,
                                    aaGenericStaticTextButton textButton)
      {
         // Every editor gets the shared tooltip, its toggle button, the browser setup and the
         // stored delegates, and starts in Expression mode with change notifications suppressed.
         editControl.Initialize(toolTip1, textButton);
         editControl.InitializeGalaxyBrowser(this.galaxyBrowserInit);
         editControl.ExpressionEditType = aaExpressionEditType.Expression;
         editControl.SuppressExpressionChanges = true;
         editControl.GraphicElement = this.graphicElement;
         editControl.OnBrowseButtonPressed = this.onBrowseButtonPressed;
         editControl.GetDisplayText = this.getDisplayText;
         editControl.GetExpressionText = this.getExpressionText;
         editControl.InitializeQuickExpression(this.graphicEditorSite);
         // Compile handlers are added rather than replaced.
         editControl.Compile += this.compiler;
      }

      private void InitializeHistoryStatDictionary()
      {
         // Resource keys are "HistStat_" plus the enum member name, so the member Unknown reads
         // the key "HistStat_Unknown".
         this.historyStatStrings = new Dictionary<aaHistoryStatProxy, String>();

         Array aaVals = Enum.GetValues(typeof(aaHistoryStatProxy));

         foreach (Object val in aaVals)
         {
            this.historyStatStrings.Add((aaHistoryStatProxy)val,
               aaGraphicEditorResource.GetString("HistStat_" + val));
         }

         // A BindingSource over the dictionary exposes KeyValuePair items; with DisplayMember
         // "Value" and ValueMember "Key" the list shows the text and SelectedValue returns the
         // enum.
         this.comboBoxStatistics.DataSource = 
            new BindingSource(this.historyStatStrings, null);
         this.comboBoxStatistics.DisplayMember = "Value";
         this.comboBoxStatistics.ValueMember = "Key";
      }

      private void comboBoxStatistics_SelectedValueChanged(object sender, EventArgs e)
      {
         // While the binding is being set up, SelectedValue can be null or a non-enum item; those
         // calls are ignored.
         if (this.comboBoxStatistics.SelectedValue is aaHistoryStatProxy)
         {
            Boolean stateEnabled = 
               aaHistorySummaryGraphicAttribute.CanStateEnabled(
                                 (aaHistoryStatProxy)this.comboBoxStatistics.SelectedValue);

            // The whole state row (label, toggle and editor) follows whether the statistic allows
            // a state.
            this.labelState.Enabled              = stateEnabled;
            this.buttonStaticTextState.Enabled   = stateEnabled;
            this.expressionEditState.Enabled     = stateEnabled;

            // The state editor may not have an expression yet; when it does, an empty state is
            // allowed only if the statistic doesn't require one.
            if (this.expressionEditState.Expression != null)
            {
               this.expressionEditState.Expression.AllowEmpty =
                  !aaHistorySummaryGraphicAttribute.IsStateRequired(
                  (aaHistoryStatProxy)this.comboBoxStatistics.SelectedValue);
            }

            // Before LoadData there is no attribute to update, so nothing is written and no
            // compile happens.
            if (this.graphicAttribute != null)
            {
               this.graphicAttribute.HistoryStat =
                  (aaHistoryStatProxy)this.comboBoxStatistics.SelectedValue;

               // Recompiles after the statistic change so error status reflects the new state
               // requirement.
               compiler(null);
            }
         }
      }
   }
}
