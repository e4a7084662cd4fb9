using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.IDE.Extensibility;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.CommonControls
{
    /// <summary>
    /// The text the field shows for an expression's text (or the reverse).
    /// </summary>
    public delegate string GetDisplayTextDelegate(object sender, string expressionText);

    /// <summary>
    /// The expression's text for the text the field shows.
    /// </summary>
    public delegate string GetExpressionTextDelegate(object sender, string displayText);

    /// <summary>
    /// Compiles the field's expression for its owner; true when it compiled.
    /// </summary>
    public delegate bool CompileDelegate(aaExpression expression);

    /// <summary>
    /// An expression field outside the animation pages (a symbol's custom property, a history
    /// summary): the expression it edits, its text as shown (the owner may show an expression
    /// otherwise than it is written), compiled by its owner when it is left, and browsed in the
    /// galaxy browser it is given.
    /// </summary>
    [ToolboxItem(false)]
    public class aaGenericExpressionEdit : aaExpressionEdit
    {
        private ToolTip m_toolTip;
        private aaExpression m_editedExpression;
        private aaGalaxyBrowserInitialization m_galaxyBrowserInit;

        /// <summary>The text shown for an expression's text; null shows it as written.</summary>
        public GetDisplayTextDelegate GetDisplayText;

        /// <summary>The expression's text for the text shown; null takes it as shown.</summary>
        public GetExpressionTextDelegate GetExpressionText;

        /// <summary>Raised when the field is left, for the owner to compile the expression.</summary>
        public event CompileDelegate Compile;

        public aaGenericExpressionEdit()
        {
            ExpressionValidate += OnExpressionValidate;
        }

        /// <summary>
        /// The expression edited (its text is written by SaveData).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new aaExpression Expression
        {
            get { return m_editedExpression; }
            set
            {
                m_editedExpression = value;
                m_expression = value;
            }
        }

        /// <summary>The text as the field shows it.</summary>
        [DefaultValue("")]
        public string ExpressionText
        {
            get { return base.Expression; }
            set { base.Expression = value; }
        }

        /// <summary>The text selected in the field.</summary>
        [DefaultValue("")]
        public string SelectedText
        {
            get { return InlineTextBox.SelectedText; }
            set { InlineTextBox.SelectedText = value ?? string.Empty; }
        }

        /// <summary>True while changes of the text are not reported to the owner.</summary>
        [DefaultValue(false)]
        public bool SuppressExpressionChanges { get; set; }

        /// <summary>True when the text is a reference alone.</summary>
        [DefaultValue(false)]
        public bool TreatTextAsReference { get; set; }

        /// <summary>The element whose expression this is.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public aaGraphicElement GraphicElement { get; set; }

        /// <summary>The IDE's site the quick expressions of the field come from.</summary>
        [Browsable(false)]
        public IGraphicEditorSite QuickExpressionSite { get; private set; }

        /// <summary>
        /// Initializes the field with the owner's tooltip and the field's static text button.
        /// </summary>
        public void Initialize(ToolTip toolTip, aaGenericStaticTextButton staticTextButton)
        {
            m_toolTip = toolTip;
            base.Initialize(null, null, staticTextButton);
        }

        /// <summary>
        /// The galaxy browser the field browses in; the browse button is shown where it has one.
        /// </summary>
        public void InitializeGalaxyBrowser(aaGalaxyBrowserInitialization galaxyBrowserInit)
        {
            m_galaxyBrowserInit = galaxyBrowserInit;
            if (galaxyBrowserInit != null && galaxyBrowserInit.GalaxyBrowser != null)
                ShowBrowserButton();
        }

        public void InitializeQuickExpression(IGraphicEditorSite site)
        {
            QuickExpressionSite = site;
        }

        /// <summary>
        /// Shows the expression's text as the owner shows it. The change is not reported.
        /// </summary>
        public new void LoadData(aaExpression expression)
        {
            base.LoadData(expression);
            Expression = expression;
            if (expression != null && GetDisplayText != null)
                ExpressionText = GetDisplayText(this, expression.ExpressionString);
        }

        /// <summary>
        /// Writes the text, as the owner writes it, into the expression.
        /// </summary>
        public new void SaveData(aaExpression expression)
        {
            if (expression == null)
                return;
            expression.ExpressionString = GetExpressionText != null ? GetExpressionText(this, ExpressionText) : ExpressionText;
        }

        public override void UpdateErrorStatus()
        {
            base.UpdateErrorStatus();
            if (m_toolTip != null)
                m_toolTip.SetToolTip(InlineTextBox, m_hasError ? m_expression.ErrorString : string.Empty);
        }

        /// <summary>
        /// Browses the galaxy from the field's text for its element; the reference picked becomes
        /// the text (as a reference, or put in place of the selection).
        /// </summary>
        public void ShowGalaxyBrowser(bool replaceAll)
        {
            if (m_galaxyBrowserInit == null)
                return;
            using (aaGalaxyBrowserInitialization init = m_galaxyBrowserInit.Clone())
            {
                init.InitialSelection = ExpressionText;
                init.GraphicElement = GraphicElement;
                init.ExpressionEditType = ExpressionEditType;
                init.AttributeFilterType = AttributeFilterType;
                string reference = aaGalaxyBrowser.ShowGalaxyBrowser(init);
                if (reference.Length == 0)
                    return;
                if (replaceAll || InlineTextBox.SelectionLength == 0)
                    ExpressionText = reference;
                else
                    SelectedText = reference;
            }
        }

        protected override bool ReportsChanges
        {
            get { return !SuppressExpressionChanges; }
        }

        protected override void OnBrowse()
        {
            ShowGalaxyBrowser(true);
        }

        private void OnExpressionValidate(object sender, EventArgs e)
        {
            if (Compile != null && m_editedExpression != null)
            {
                Compile(m_editedExpression);
                UpdateErrorStatus();
            }
        }
    }
}
