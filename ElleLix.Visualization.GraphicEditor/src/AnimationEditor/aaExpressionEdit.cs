using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// An expression field of an animation control: a text box that loads from and saves to an
    /// aaExpression, reports each change of its text, and shows the expression's error (red text,
    /// the error as tooltip).
    /// </summary>
    [ToolboxItem(false)]
    public class aaExpressionEdit : UserControl
    {
        protected aaExpressionText m_expressionTextBox;

        /// <summary>
        /// Opens the galaxy browser; shown where the editor's host has one.
        /// </summary>
        protected Button m_browserButton;

        protected IAnimationEditor m_animationEditor;
        private bool m_suppressChanges;

        /// <summary>
        /// The button that switches the field between static text and an expression, or null.
        /// </summary>
        private aaStaticTextButton m_staticTextButton;

        /// <summary>
        /// Called instead of the galaxy browser when the browse button is pressed, or null.
        /// </summary>
        public OnBrowseButtonPressedDelegate OnBrowseButtonPressed;

        /// <summary>
        /// The expression last loaded; its ErrorString is what UpdateErrorStatus shows.
        /// </summary>
        internal aaExpression m_expression;
        internal bool m_hasError;

        public event ExpressionChangedEventHandler ExpressionChanged;

        /// <summary>
        /// Raised when the field is left, for the control to check the text.
        /// </summary>
        public event EventHandler ExpressionValidate;

        public aaExpressionEdit()
        {
            m_expressionTextBox = new aaExpressionText();
            m_expressionTextBox.Location = new Point(1, 1);
            m_expressionTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            m_expressionTextBox.Name = "m_expressionTextBox";
            m_expressionTextBox.TextChanged += new EventHandler(OnTextBoxTextChanged);
            m_expressionTextBox.Leave += new EventHandler(OnTextBoxLeave);
            m_browserButton = new Button();
            m_browserButton.Name = "m_browserButton";
            m_browserButton.Text = "...";
            m_browserButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_browserButton.Visible = false;
            m_browserButton.Click += new EventHandler(OnBrowserButtonClick);
            Controls.Add(m_browserButton);
            Controls.Add(m_expressionTextBox);
            Size = new Size(200, m_expressionTextBox.PreferredHeight + 2);
            m_expressionTextBox.Width = Width - 2;
        }

        public string Expression
        {
            get { return m_expressionTextBox.Text; }
            set { m_expressionTextBox.Text = value ?? string.Empty; }
        }

        public aaExpressionEditType ExpressionEditType { get; set; }

        public aaAttributeFilterType AttributeFilterType { get; set; }

        /// <summary>
        /// True when the text is taken as it stands, without a static text button to say so.
        /// </summary>
        public bool IsStaticText { get; set; }

        /// <summary>
        /// True for the editing box of a grid cell: the grid shows the expression's error itself.
        /// </summary>
        public bool IsContainedInDataGrid { get; set; }

        /// <summary>
        /// True when the text box swallows the Tab key-up (in a grid cell).
        /// </summary>
        public bool IgnoreKeyUp
        {
            get { return m_expressionTextBox.IgnoreKeyUp; }
            set { m_expressionTextBox.IgnoreKeyUp = value; }
        }

        public aaExpressionText InlineTextBox
        {
            get { return m_expressionTextBox; }
        }

        public Button BrowserButton
        {
            get { return m_browserButton; }
        }

        public virtual void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            InitializeEditor(animationEditor);
        }

        private void InitializeEditor(IAnimationEditor animationEditor)
        {
            m_animationEditor = animationEditor;
            if (m_animationEditor != null && m_animationEditor.IsReadOnly)
                m_expressionTextBox.ReadOnly = true;
            if (m_animationEditor != null && m_animationEditor.GalaxyBrowserInit != null && m_animationEditor.GalaxyBrowserInit.GalaxyBrowser != null)
                ShowBrowserButton();
        }

        /// <summary>
        /// Shows the browse button at the field's right end.
        /// </summary>
        protected void ShowBrowserButton()
        {
            if (m_browserButton.Visible)
                return;
            m_browserButton.SetBounds(Width - Height, 0, Height, Height);
            m_browserButton.Visible = true;
            m_expressionTextBox.Width -= Height;
        }

        /// <summary>
        /// False while the field's changes are not to be reported.
        /// </summary>
        protected virtual bool ReportsChanges
        {
            get { return true; }
        }

        /// <summary>
        /// Initializes the field together with its static text button: the button shows whether
        /// the expression loaded is static text, and a click switches the field.
        /// </summary>
        public virtual void Initialize(IAnimationEditor animationEditor, aaAnimation animation, aaStaticTextButton staticTextButton)
        {
            InitializeEditor(animationEditor);
            m_staticTextButton = staticTextButton;
            if (m_staticTextButton != null)
            {
                m_staticTextButton.Initialize(animationEditor);
                m_staticTextButton.Click += new EventHandler(OnStaticTextButtonClick);
            }
        }

        /// <summary>
        /// Shows the expression's text. The change is not reported as an edit.
        /// </summary>
        public void LoadData(aaExpression expression)
        {
            m_expression = expression;
            m_suppressChanges = true;
            try
            {
                Expression = expression != null ? expression.ExpressionString : string.Empty;
            }
            finally
            {
                m_suppressChanges = false;
            }
            if (m_staticTextButton != null && expression != null)
            {
                m_staticTextButton.IsStaticText = !expression.ExpectedExpressionOrReference;
                IsStaticText = m_staticTextButton.IsStaticText;
            }
            UpdateErrorStatus();
        }

        /// <summary>
        /// Writes the text into the expression.
        /// </summary>
        public void SaveData(aaExpression expression)
        {
            if (expression == null)
                return;
            expression.ExpressionString = Expression;
        }

        /// <summary>
        /// Shows the error of the expression last loaded, or none.
        /// </summary>
        public virtual void UpdateErrorStatus()
        {
            string error = m_expression != null ? m_expression.ErrorString : null;
            m_hasError = !string.IsNullOrEmpty(error);
            m_expressionTextBox.ForeColor = m_hasError ? Color.Red : SystemColors.WindowText;
            if (m_animationEditor != null && m_animationEditor.ToolTip != null && !IsContainedInDataGrid)
                m_animationEditor.ToolTip.SetToolTip(m_expressionTextBox, m_hasError ? error : string.Empty);
        }

        /// <summary>
        /// Asks the editor to check the animation again and shows the result.
        /// </summary>
        internal virtual void ValidateExpression()
        {
            if (m_animationEditor != null)
                m_animationEditor.ValidateCurrentAnimation();
            UpdateErrorStatus();
        }

        private void OnStaticTextButtonClick(object sender, EventArgs e)
        {
            IsStaticText = m_staticTextButton.IsStaticText;
        }

        /// <summary>
        /// Browses the galaxy from the expression, for the element edited; the reference picked
        /// becomes the expression.
        /// </summary>
        private void OnBrowserButtonClick(object sender, EventArgs e)
        {
            if (OnBrowseButtonPressed != null)
            {
                OnBrowseButtonPressed(this);
                return;
            }
            OnBrowse();
        }

        /// <summary>
        /// Browses the galaxy for the animation's element.
        /// </summary>
        protected virtual void OnBrowse()
        {
            using (aaGalaxyBrowserInitialization init = m_animationEditor.GalaxyBrowserInit.Clone())
            {
                init.InitialSelection = Expression;
                init.GraphicElement = m_animationEditor.GraphicElement;
                init.ExpressionEditType = ExpressionEditType;
                init.AttributeFilterType = AttributeFilterType;
                init.CompileContext = aaCompileContext.Animation;
                init.ElementBrowserDisplayType = aaElementBrowserDisplayType.GraphicProperties;
                string reference = aaGalaxyBrowser.ShowGalaxyBrowser(init);
                if (reference.Length > 0)
                    Expression = reference;
            }
        }

        private void OnTextBoxTextChanged(object sender, EventArgs e)
        {
            if (m_suppressChanges || !ReportsChanges)
                return;
            if (ExpressionChanged != null)
                ExpressionChanged(this, new ExpressionChangedEventArgs(Expression));
        }

        private void OnTextBoxLeave(object sender, EventArgs e)
        {
            if (ExpressionValidate != null)
                ExpressionValidate(this, EventArgs.Empty);
        }
    }
}
