/*
 * Edits a boolean text-style animation: a fill style and a font for the true state and for the
 * false state, each either its own value or following the element's default text style, plus the
 * expression passed through m_expressionEdit. The hosting animation editor calls Initialize first
 * to store itself and the animation and set up the pickers, then LoadData and
 * LoadGraphicElementData to fill the controls, and SaveData, SaveGraphicElementData and
 * SaveVariables to write values back. Each "own value" checkbox holds the inverse of the
 * animation's matching UseDefault flag, and while a checkbox is cleared its picker mirrors the
 * default picker. The Load event fetches or creates a preferences object in the element's shared
 * ambient data, and that object carries the splitter distance from one editing session to the
 * next.
 */
using ElleLix.Visualization.GraphicLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Animation editor for text style binary animations.
    /// </summary>
    public class aaTextStyleBinaryControl : aaBinaryControl
    {
        #region members

        /// <summary>
        /// Set only by Initialize, and only when the animation is an aaColorChangeTextAnimation;
        /// while it is null, LoadData and SaveData return at once and the event handlers do
        /// nothing.
        /// </summary>
        aaColorChangeTextAnimation m_textAnimation = null;
        /// <summary>
        /// Taken from the designer panel hosting the element in LoadData and handed to the three
        /// color buttons.
        /// </summary>
        ElleLix.Visualization.GraphicEditor.aaGraphicEditorForm m_editorForm = null;
        /// <summary>
        /// True when the element is an aaGroup but not an aaPath; such an element has no default
        /// text style here, so the default controls are hidden and the default style is never
        /// copied or saved.
        /// </summary>
        bool m_isElementGroup = false;
        /// <summary>
        /// Taken from the animation when the control loads; SaveVariables does nothing while it is
        /// null.
        /// </summary>
        private ElleLix.Visualization.GraphicLibrary.aaGraphicElement m_GraphicElement = null;
        /// <summary>
        /// Shared with other users of the element's ambient data under the BaseWizardSettings key;
        /// LoadData reads the splitter distance from it and SaveVariables writes it back.
        /// </summary>
        private ElleLix.Visualization.GraphicEditor.aaTextStyleBooleanPagePreferences m_TextStyleBooleanPagePreference = null;
        /// <summary>
        /// Owned by this control and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public aaTextStyleBinaryControl()
        {
            // The Load handler is attached after the child controls exist; it runs when the
            // control is first shown, so Initialize must already have set m_textAnimation by then
            // or no preferences are fetched.
            InitializeComponent();
            this.Load += new System.EventHandler(this.aaTextStyleBinaryControl_Load);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Handles the Load event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void aaTextStyleBinaryControl_Load(object sender, EventArgs e)
        {
            // Without an animation there is no element whose ambient data could hold the
            // preferences.
            if (m_textAnimation != null)
            {
                m_GraphicElement = m_textAnimation.GraphicElement;

                if ((m_GraphicElement != null) &&
                    (m_GraphicElement.SharedAmbientData != null))
                {
                    // The "as" cast gives null both when nothing is stored yet and when the key
                    // holds an object of another type; both cases go on to create and store a new
                    // preferences object.
                    m_TextStyleBooleanPagePreference =
                        m_GraphicElement.SharedAmbientData.GetData(
                            aaSharedAmbientData.aaSharedDataKey.BaseWizardSettings) as ElleLix.Visualization.GraphicEditor.aaTextStyleBooleanPagePreferences;

                    if (m_TextStyleBooleanPagePreference == null)
                    {
                        m_TextStyleBooleanPagePreference =
                            new ElleLix.Visualization.GraphicEditor.aaTextStyleBooleanPagePreferences();

                        if (m_TextStyleBooleanPagePreference != null)
                        {
                            // The new object is stored at once so that LoadData and SaveVariables
                            // work on the same instance the ambient data holds.
                            m_GraphicElement.SharedAmbientData.SetData(
                                aaSharedAmbientData.aaSharedDataKey.BaseWizardSettings, m_TextStyleBooleanPagePreference);
                        }
                    }
                }
            }
        }
        #endregion

        #region IAnimationEditorControl Members

        /// <summary>
        /// The animation editor hosting this control calls this to 
        /// initialize the control.
        /// </summary>
        /// <param name="animationEditor"></param>
        /// <param name="animation"></param>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            // Stored before anything else because UpdateEnabledState, called at the end of this
            // method, reads IsReadOnly from it.
            m_animationEditor = animationEditor;
            // Any other animation type leaves m_textAnimation null, which turns the load and save
            // methods into no-ops.
            if ((animation != null) && (animation is aaColorChangeTextAnimation))
            {
                m_textAnimation = animation as aaColorChangeTextAnimation;                
            }
            if (m_expressionEdit != null)
            {
                m_expressionEdit.Initialize(animationEditor, animation);
            }
            // This line has no null check, so m_defaultFontEdit must already exist, as
            // InitializeComponent ensures.
            m_defaultFontEdit.ShowFontToolTipInfo = false;

            bool isCompositeControlElement = false;
            if ((animation != null) && (animation.m_graphicElement != null))
            {
                // Elements derived from aaControlBase get colour-only pickers with transparency
                // hidden, while other elements get the full style dialog with transparency.
                isCompositeControlElement =
                    animation.m_graphicElement is ElleLix.Visualization.GraphicLibrary.CommonControls.aaControlBase;
                // An aaPath is treated as a plain element even if it also passes the aaGroup test.
                m_isElementGroup =
                    (animation.m_graphicElement is aaGroup) &&
                    !(animation.m_graphicElement is aaPath);
            }

            #region Initialize Color controls

            if (m_trueColorButton != null)
            {
                m_trueColorButton.ColorOnly = isCompositeControlElement;
                m_trueColorButton.ShowTransparency = !isCompositeControlElement;
                m_trueColorButton.EnablePreview = false;
                // The designer sets FillStyleChange to Fill; this switches each picker to text
                // styles.
                m_trueColorButton.FillStyleChange = GraphicEditor.aaFillStyleChangeType.Text;
                if (m_textAnimation != null)
                {
                    // The resource string is a format string whose {0} is filled with the
                    // animation's DisplayName to make the style dialog caption.
                    m_trueColorButton.StyleDialogText = 
                         string.Format(ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString
                         ("StyleDialogCaption.SelectTrueTextStyle"), m_textAnimation.DisplayName);
                }
            }
            if (m_falseColorButton != null)
            {
                m_falseColorButton.ColorOnly = isCompositeControlElement;
                m_falseColorButton.ShowTransparency = !isCompositeControlElement;
                m_falseColorButton.EnablePreview = false;
                m_falseColorButton.FillStyleChange = GraphicEditor.aaFillStyleChangeType.Text;
                if (m_textAnimation != null)
                {
                    m_falseColorButton.StyleDialogText =
                          string.Format(ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString
                         ("StyleDialogCaption.SelectFalseTextStyle"), m_textAnimation.DisplayName);
                           
                }
            }
            if (m_defaultColorButton != null)
            {
                m_defaultColorButton.ColorOnly = isCompositeControlElement;
                m_defaultColorButton.ShowTransparency = !isCompositeControlElement;
                m_defaultColorButton.EnablePreview = false;
                m_defaultColorButton.FillStyleChange = GraphicEditor.aaFillStyleChangeType.Text;
                if (m_textAnimation != null)
                {
                    m_defaultColorButton.StyleDialogText =
                         string.Format(ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString
                         ("StyleDialogCaption.SelectDefaultTextStyle"), m_textAnimation.DisplayName);
                }
            }

            #endregion

            // Groups hide every default-style control and the preview picture box; the true and
            // false pickers stay visible.
            if (m_isElementGroup == true)
            {
                m_defaultColorButton.Visible = false;
                m_defaultColorLabel.Visible = false;
                m_defaultFontEdit.Visible = false;
                m_defaultFontLabel.Visible = false;
                m_elementFontStyleLabel.Visible = false;
                pictureBox1.Visible = false;
            }

            UpdateEnabledState();                  
        }

        /// <summary>
        /// The animation editor hosting this control calls this to 
        /// load values into the form.
        /// </summary>
        public override void LoadData()
        {
            // Nothing can be shown without a text animation.
            if (m_textAnimation == null)
            {
                return;
            }
            if (m_expressionEdit != null)
            {
                m_expressionEdit.LoadData(m_textAnimation.Expression);
            }
            // All ten controls must exist; if any is null the expression is still loaded but no
            // style, font or splitter value is.
            if ((m_trueColorButton != null)
                && (m_falseColorButton != null)
                && (m_defaultColorButton != null)
                && (m_trueColorDefaultCheckBox != null)
                && (m_falseColorDefaultCheckBox != null)
                && (m_trueFontEdit != null)
                && (m_falseFontEdit != null)
                && (m_defaultFontEdit != null)
                && (m_trueFontDefaultCheckBox != null)
                && (m_falseFontDefaultCheckBox != null))
            {
                #region Setup color picker Dialog manager
                if ((m_textAnimation != null)
                    && (m_textAnimation.m_graphicElement != null)
                    && (m_textAnimation.m_graphicElement.ParentContainer != null))
                {
                    // This is a direct cast, so a host that is not an aaDesignerPanel throws
                    // InvalidCastException here instead of skipping the editor form.
                    ElleLix.Visualization.GraphicEditor.UIComponents.aaDesignerPanel panel = (ElleLix.Visualization.GraphicEditor.UIComponents.aaDesignerPanel)m_textAnimation.m_graphicElement.ParentContainer.Host;
                    m_editorForm = panel.Host;
                    m_trueColorButton.EditorForm = m_editorForm;
                    m_falseColorButton.EditorForm = m_editorForm;
                    m_defaultColorButton.EditorForm = m_editorForm;
                }
                #endregion

                // A checked box means the state uses its own colour, hence the inversion; setting
                // Checked raises CheckedChanged when the value changes, and that handler sets the
                // button before the block below sets the final style.
                m_trueColorDefaultCheckBox.Checked = !m_textAnimation.TrueColorUseDefault;
                m_falseColorDefaultCheckBox.Checked = !m_textAnimation.FalseColorUseDefault;

                #region Setup styles

                // For each state the picker shows the default style when the state follows the
                // default, otherwise its own style, and if the style it needs is null it shows a
                // fallback of white for true and black for false.
                if (m_textAnimation.TrueColorUseDefault)
                {
                    if (m_textAnimation.DefaultFillStyle != null)
                    {
                        m_trueColorButton.FillStyle = m_textAnimation.DefaultFillStyle;
                    }
                    else
                    {
                        aaFillStyle defaultFillStyle =
                                new aaFillStyle(aaColor.White);
                        m_trueColorButton.FillStyle = defaultFillStyle;
                        // The temporary fallback style is disposed straight after it is assigned
                        // to the button.
                        defaultFillStyle.Dispose();
                        defaultFillStyle = null;
                    }
                }
                else if (m_textAnimation.TrueColor != null)
                {
                    m_trueColorButton.FillStyle = m_textAnimation.TrueColor;
                }
                else
                {
                    aaFillStyle defaultFillStyle =
                            new aaFillStyle(aaColor.White);
                    m_trueColorButton.FillStyle = defaultFillStyle;
                    defaultFillStyle.Dispose();
                    defaultFillStyle = null;
                }

                // Same selection as for the true state, but the fallback colour is black.
                if (m_textAnimation.FalseColorUseDefault)
                {
                    if (m_textAnimation.DefaultFillStyle != null)
                    {
                        m_falseColorButton.FillStyle = m_textAnimation.DefaultFillStyle;
                    }
                    else
                    {
                        aaFillStyle defaultFillStyle =
                            new aaFillStyle(aaColor.Black);
                        m_falseColorButton.FillStyle = defaultFillStyle;
                        defaultFillStyle.Dispose();
                        defaultFillStyle = null;
                    }
                }
                else if (m_textAnimation.FalseColor != null)
                {
                    m_falseColorButton.FillStyle = m_textAnimation.FalseColor;
                }
                else
                {
                    aaFillStyle defaultFillStyle =
                        new aaFillStyle(aaColor.Black);
                    m_falseColorButton.FillStyle = defaultFillStyle;
                    defaultFillStyle.Dispose();
                    defaultFillStyle = null;
                }

                // Fonts use the same inverted checkbox rule; the chosen font is cloned so the
                // editor never shares the animation's aaFont instance, and a new aaFont stands in
                // when the chosen font is null.
                if (m_textAnimation.TrueFontUseDefault)
                {
                    m_trueFontDefaultCheckBox.Checked = false;
                    if (m_textAnimation.DefaultFont != null)
                    {
                        m_trueFontEdit.CurrentFont = m_textAnimation.DefaultFont.Clone();
                    }
                    else
                    {
                        m_trueFontEdit.CurrentFont = new aaFont();
                    }
                }
                else
                {
                    m_trueFontDefaultCheckBox.Checked = true;
                    if (m_textAnimation.TrueFont != null)
                    {
                        m_trueFontEdit.CurrentFont = m_textAnimation.TrueFont.Clone();
                    }
                    else
                    {
                        m_trueFontEdit.CurrentFont = new aaFont();
                    }
                }

                if (m_textAnimation.FalseFontUseDefault)
                {
                    m_falseFontDefaultCheckBox.Checked = false;
                    if (m_textAnimation.DefaultFont != null)
                    {
                        m_falseFontEdit.CurrentFont = m_textAnimation.DefaultFont.Clone();
                    }
                    else
                    {
                        m_falseFontEdit.CurrentFont = new aaFont();
                    }
                }
                else
                {
                    m_falseFontDefaultCheckBox.Checked = true;
                    if (m_textAnimation.FalseFont != null)
                    {
                        m_falseFontEdit.CurrentFont = m_textAnimation.FalseFont.Clone();
                    }
                    else
                    {
                        m_falseFontEdit.CurrentFont = new aaFont();
                    }
                }

                #endregion

                // Called after the checkboxes are set, because each picker's enabled state follows
                // its checkbox.
                UpdateEnabledState();

                // The preferences object exists only if the Load event has already run; otherwise
                // the splitter keeps its designer position.
                if (m_TextStyleBooleanPagePreference != null)
                {
                    int distance = m_TextStyleBooleanPagePreference.SplitDistance;

                    // A distance of zero or less counts as not saved yet and is skipped.
                    if (distance > 0)
                    {
                        // WinForms throws when SplitterDistance is outside the range the container
                        // allows, for example when the saved value is larger than the current
                        // width; the error is logged and the splitter stays where it was.
                        try
                        {
                            m_splitContainer.SplitterDistance = distance;
                        }
                        catch (Exception ex)
                        {
                            string debugMsg =
                                string.Format("Error: Line Style Boolean animation session variable settings failed for the following reason: '{0}'", ex.ToString());

                            ElleLix.Diagnostics.Logger.LogError(debugMsg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The animation editor hosting this control calls this to 
        /// load data for the actual graphic element.
        /// </summary>
        /// <param name="graphicElement"></param>
        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            if (m_textAnimation != null)
            {
                // Refreshes the animation's DefaultFillStyle and DefaultFont from the element
                // before they are copied into the controls below.
                m_textAnimation.UpdateDefaults();
                if ((m_defaultColorButton != null) && (m_defaultFontEdit != null))
                {
                    if (m_isElementGroup == false)
                    {
                        // A cleared checkbox means that state follows the default, so the
                        // refreshed default colour and font are copied into those pickers as well.
                        m_defaultColorButton.FillStyle = m_textAnimation.DefaultFillStyle;
                        if (m_trueColorDefaultCheckBox.Checked == false)
                        {
                            m_trueColorButton.FillStyle = m_defaultColorButton.FillStyle;
                        }
                        if (m_falseColorDefaultCheckBox.Checked == false)
                        {
                            m_falseColorButton.FillStyle = m_defaultColorButton.FillStyle;
                        }
                        m_defaultColorButton.FillStyleChange = GraphicEditor.aaFillStyleChangeType.Text;

                        // DefaultFont is dereferenced without a null check, so UpdateDefaults must
                        // leave it set for non-group elements.
                        m_defaultFontEdit.CurrentFont = m_textAnimation.DefaultFont.Clone();
                        if ((m_trueFontDefaultCheckBox.Checked == false) && (m_defaultFontEdit.CurrentFont != null))
                        {
                            m_trueFontEdit.CurrentFont = m_defaultFontEdit.CurrentFont.Clone();
                        }
                        if ((m_falseFontDefaultCheckBox.Checked == false) && (m_defaultFontEdit.CurrentFont != null))
                        {
                            m_falseFontEdit.CurrentFont = m_defaultFontEdit.CurrentFont.Clone();
                        }

                        if (graphicElement != null)
                        {
                            // When the element's style enforces the text style or font, the
                            // default picker is disabled; SaveGraphicElementData then skips that
                            // value, and UpdateEnabledState never re-enables a disabled default
                            // font editor.
                            m_defaultColorButton.Enabled = !graphicElement.IsElementStyleTextStyleEnforced;
                            m_defaultFontEdit.Enabled = !graphicElement.IsElementStyleFontEnforced;
                        }
                    }
                    else
                    {
                        // A group has no default style to follow, so states that follow the
                        // default show the animation's own stored values instead.
                        if (m_trueColorDefaultCheckBox.Checked == false)
                        {
                            m_trueColorButton.FillStyle = m_textAnimation.TrueColor;
                        }

                        if (m_falseColorDefaultCheckBox.Checked == false)
                        {
                            m_falseColorButton.FillStyle = m_textAnimation.FalseColor;
                        }
                        m_defaultColorButton.FillStyleChange = GraphicEditor.aaFillStyleChangeType.Text;

                        if (m_trueFontDefaultCheckBox.Checked == false)
                        {
                            m_trueFontEdit.CurrentFont = m_textAnimation.TrueFont.Clone();
                        }                         

                        if ((m_falseFontDefaultCheckBox.Checked == false) && (m_defaultFontEdit.CurrentFont != null))
                        {
                            m_falseFontEdit.CurrentFont = m_textAnimation.FalseFont.Clone();
                        }
                    }
                    UpdateEnabledState();
                }
            }
        }

        /// <summary>
        /// The animation editor hosting this control calls this to 
        /// save data for the actual graphic element.
        /// </summary>
        /// <param name="graphicElement"></param>
        public override void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            // only save default style information if this is not an element group
            if ((m_isElementGroup == false)
                && (graphicElement != null)
                && (m_defaultColorButton != null)
                && (m_defaultFontEdit != null))
            {
                // Only the default colour and font are written to the element; the true and false
                // values belong to the animation and are saved by SaveData.
                aaTextStyleData textStyleData = graphicElement.TextStyleData;
                if (textStyleData != null)
                {
                    // A disabled picker, such as one whose value is enforced by the element style,
                    // leaves the stored value untouched; the value written is a clone, not the
                    // picker's own instance.
                    if ((m_defaultColorButton.Enabled)
                        && (m_defaultColorButton.FillStyle != null))
                    {
                        textStyleData.TextStyle = m_defaultColorButton.FillStyle.Clone();
                    }
                    if ((m_defaultFontEdit.Enabled)
                        && (m_defaultFontEdit.CurrentFont != null))
                    {
                        aaLocaleManager localeManager = graphicElement.LocaleManager;
                        // Zero means the locale was not switched, so nothing has to be restored
                        // after the font is written.
                        int fontChangeLCID = 0;
                        aaGraphicContainer rootContainer = null;
                        // set locale to primary if current locale is different 
                        // before changing the font
                        if ((localeManager != null) &&
                            (localeManager.CurrentLCID != localeManager.PrimaryLCID))
                        {
                            rootContainer = graphicElement.RootContainer;
                            // Without a root container the locale cannot be switched, so the font
                            // is written under the current locale.
                            if (rootContainer != null)
                            {
                                fontChangeLCID = localeManager.CurrentLCID;
                                rootContainer.SetLocaleInternal(localeManager.PrimaryLCID, true);
                            }
                        }

                        textStyleData.Font = m_defaultFontEdit.CurrentFont.Clone();
                        if (fontChangeLCID != 0)
                        {
                            rootContainer.SetLocaleInternal(fontChangeLCID, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The animation editor hosting this control calls this to 
        /// save values from this form.
        /// </summary>
        public override void SaveData()
        {
            if (m_textAnimation == null)
            {
                return;
            }
            // Saving always marks the animation as a boolean transition, whatever type it had
            // before.
            m_textAnimation.ColorChangeType = aaColorChangeType.BooleanTransition;
            if (m_expressionEdit != null)
            {
                m_expressionEdit.SaveData(m_textAnimation.Expression);
            }
            // The default picker is not required here because SaveData writes only the true and
            // false values.
            if ((m_trueColorButton != null)
                && (m_falseColorButton != null)
                && (m_trueColorDefaultCheckBox != null)
                && (m_falseColorDefaultCheckBox != null)
                && (m_trueFontEdit != null)
                && (m_falseFontEdit != null)
                && (m_trueFontDefaultCheckBox != null)
                && (m_falseFontDefaultCheckBox != null))
            {
                // Own values are saved even when the state follows the default, so they come back
                // if the checkbox is checked again; a null picker value leaves the stored value as
                // it was.
                if (m_trueColorButton.FillStyle != null)
                {
                    m_textAnimation.TrueColor = m_trueColorButton.FillStyle.Clone();
                }
                m_textAnimation.TrueColorUseDefault = !m_trueColorDefaultCheckBox.Checked;
                if (m_falseColorButton.FillStyle != null)
                {
                    m_textAnimation.FalseColor = m_falseColorButton.FillStyle.Clone();
                }
                m_textAnimation.FalseColorUseDefault = !m_falseColorDefaultCheckBox.Checked;

                if (m_trueFontEdit.CurrentFont != null)
                {
                    m_textAnimation.TrueFont = m_trueFontEdit.CurrentFont.Clone();
                }
                m_textAnimation.TrueFontUseDefault = !m_trueFontDefaultCheckBox.Checked;

                if (m_falseFontEdit.CurrentFont != null)
                {
                    m_textAnimation.FalseFont = m_falseFontEdit.CurrentFont.Clone();
                }
                m_textAnimation.FalseFontUseDefault = !m_falseFontDefaultCheckBox.Checked;
            }
        }

        /// <summary>
        /// Writes the current splitter distance into the shared preferences object so that the next
        /// LoadData can restore it; it returns early when the element has no shared ambient data.
        /// </summary>
        public override void SaveVariables()
        {
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                {
                    return;
                }
                // Creates the object here when the Load event found no ambient data or never ran.
                if (m_TextStyleBooleanPagePreference == null)
                {
                    m_TextStyleBooleanPagePreference =
                        new ElleLix.Visualization.GraphicEditor.aaTextStyleBooleanPagePreferences();
                }
                if (m_TextStyleBooleanPagePreference != null)
                {
                    // The object is stored under the same key the Load handler reads, and its
                    // SplitDistance is then updated from the current splitter.
                    m_GraphicElement.SharedAmbientData.SetData(
                        aaSharedAmbientData.aaSharedDataKey.BaseWizardSettings, m_TextStyleBooleanPagePreference);

                    m_TextStyleBooleanPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }            
        }

        /// <summary>
        /// The animation editor hosting this control calls this to 
        /// update the error status of the content in the view.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            if (m_expressionEdit != null)
            {
                m_expressionEdit.UpdateErrorStatus();
            }
        }

        /// <summary>
        /// Update enabled state of various controls
        /// </summary>
        void UpdateEnabledState()
        {
            // m_animationEditor must be set, which Initialize does before its first call here.
            bool readOnly = m_animationEditor.IsReadOnly;
            if (m_defaultColorButton != null)
            {
                // Colour buttons get a ReadOnly flag, while the checkboxes and font editors are
                // disabled instead.
                m_defaultColorButton.ReadOnly = readOnly;
            }
            // This only disables an already enabled default font editor, so one disabled for an
            // enforced element-style font stays disabled even when the editor is not read-only.
            if (m_defaultFontEdit.Enabled)
            {
                m_defaultFontEdit.Enabled = !readOnly;
            }
            if (m_trueColorButton != null)
            {
                m_trueColorButton.ReadOnly = readOnly;
            }
            if (m_falseColorButton != null)
            {
                m_falseColorButton.ReadOnly = readOnly;
            }
            if (m_falseColorDefaultCheckBox != null)
            {
                m_falseColorDefaultCheckBox.Enabled = !readOnly;
            }
            if (m_trueColorDefaultCheckBox != null)
            {
                m_trueColorDefaultCheckBox.Enabled = !readOnly;
            }
            // Unlike the colour checkboxes, these two checkboxes are used without a null check.
            m_trueFontDefaultCheckBox.Enabled = !readOnly;
            m_falseFontDefaultCheckBox.Enabled = !readOnly;

            // Own-value colour pickers are enabled only while their checkbox is checked; read-only
            // mode is applied through their ReadOnly flag instead.
            m_trueColorButton.Enabled = m_trueColorDefaultCheckBox.Checked;
            m_falseColorButton.Enabled = m_falseColorDefaultCheckBox.Checked;
            // Font editors need both their checkbox checked and the editor not read-only.
            m_trueFontEdit.Enabled = m_trueFontDefaultCheckBox.Checked && !readOnly;
            m_falseFontEdit.Enabled = m_falseFontDefaultCheckBox.Checked && !readOnly;

            // Tooltips are rebuilt on every call so that the font tooltip shows the font label
            // text as it is now.
            m_toolTip.RemoveAll();
            m_toolTip.SetToolTip(m_defaultColorButton, 
                 GraphicEditor.aaGraphicEditorResource.GetString("TextStyle.Boolean.Color.HelpText"));
            // The font tooltip is the default font label's current text, a space, a newline, and
            // the localized font help text.
            string fontHelpText = 
                string.Format("{0} \n {1}",m_defaultFontEdit.FontLabel.Text,
                 GraphicEditor.aaGraphicEditorResource.GetString("TextStyle.Boolean.Font.HelpText"));
            m_toolTip.SetToolTip(m_defaultFontEdit.FontLabel,fontHelpText);
            m_toolTip.SetToolTip(m_defaultFontEdit.ShowFontDialogButton,fontHelpText);
        }

        /// <summary>
        /// Handles FillStyleChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_falseColorButton_FillStyleChanged(object sender, GraphicEditor.ColorPicker.aaStyleChangedEventArgs e)
        {
            // Writes each pick straight into the animation as a clone, so the animation follows
            // the picker before SaveData runs.
            if ((m_textAnimation != null)
                && (m_falseColorButton != null)
                && (m_falseColorButton.FillStyle != null))
            {
                m_textAnimation.FalseColor = m_falseColorButton.FillStyle.Clone();
            }
        }

        /// <summary>
        /// Handles FillStyleChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_trueColorButton_FillStyleChanged(object sender, GraphicEditor.ColorPicker.aaStyleChangedEventArgs e)
        {
            // Same as the false-state handler: the animation's TrueColor gets a clone of each new
            // pick.
            if ((m_textAnimation != null)
                && (m_trueColorButton != null)
                && (m_trueColorButton.FillStyle != null))
            {
                m_textAnimation.TrueColor = m_trueColorButton.FillStyle.Clone();
            }
        }

        /// <summary>
        /// Handles FillStyleChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_defaultColorButton_FillStyleChanged(object sender, GraphicEditor.ColorPicker.aaStyleChangedEventArgs e)
        {
            // Pushes a new default colour into every state that follows the default, that is whose
            // checkbox is cleared; the default button's FillStyle object is assigned itself, not a
            // clone.
            if (m_defaultColorButton != null)
            {
                if (m_trueColorDefaultCheckBox.Checked == false)
                {
                    m_trueColorButton.FillStyle = m_defaultColorButton.FillStyle;
                }
                if (m_falseColorDefaultCheckBox.Checked == false)
                {
                    m_falseColorButton.FillStyle = m_defaultColorButton.FillStyle;
                }                
            }
        }

        /// <summary>
        /// Checking restores the animation's own true colour; clearing copies the default colour,
        /// except for groups, where the picker keeps what it shows, since a group has no default.
        /// </summary>
        private void m_trueColorDefaultCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ((m_textAnimation != null)
                && (m_trueColorButton != null))
            {
                if (m_trueColorDefaultCheckBox.Checked == true)
                {
                    m_trueColorButton.FillStyle = m_textAnimation.TrueColor;
                }
                else
                {
                    if (m_isElementGroup == false)
                    {
                        m_trueColorButton.FillStyle = m_defaultColorButton.FillStyle;
                    }
                }
                // The picker's enabled state depends on the new checkbox value, so it is
                // recomputed here.
                UpdateEnabledState();
            }
        }

        /// <summary>
        /// Mirrors the colour checkbox handler for the true font; TrueFont and the default editor's
        /// font are cloned without a null check, so both must be set when the checkbox changes.
        /// </summary>
        private void m_trueFontDefaultCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ((m_textAnimation != null)
                && (m_trueFontEdit != null))
            {
                if (m_trueFontDefaultCheckBox.Checked == true)
                {
                    m_trueFontEdit.CurrentFont = m_textAnimation.TrueFont.Clone();
                }
                else
                {
                    if (m_isElementGroup == false)
                    {
                        m_trueFontEdit.CurrentFont = m_defaultFontEdit.CurrentFont.Clone();
                    }
                }  
                UpdateEnabledState();
            }
        }

        /// <summary>
        /// Same rule as the true colour checkbox, applied to the false colour.
        /// </summary>
        private void m_falseColorDefaultCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ((m_textAnimation != null)
                && (m_falseColorButton != null))
            {
                if (m_falseColorDefaultCheckBox.Checked == true)
                {
                    m_falseColorButton.FillStyle = m_textAnimation.FalseColor;
                }
                else
                {
                    if (m_isElementGroup == false)
                    {
                        m_falseColorButton.FillStyle = m_defaultColorButton.FillStyle;
                    }
                }
                UpdateEnabledState();
            }
        }

        /// <summary>
        /// Same rule as the true font checkbox; FalseFont must be non-null when the box is checked.
        /// </summary>
        private void m_falseFontDefaultCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ((m_textAnimation != null)
                && (m_falseFontEdit != null))
            {
                if (m_falseFontDefaultCheckBox.Checked == true)
                {
                    m_falseFontEdit.CurrentFont = m_textAnimation.FalseFont.Clone();
                }
                else
                {
                    if (m_isElementGroup == false)
                    {
                        m_falseFontEdit.CurrentFont = m_defaultFontEdit.CurrentFont.Clone();
                    }
                }
                UpdateEnabledState();
            }
        }

        /// <summary>
        /// Keeps the animation's TrueFont equal to a clone of whatever the editor now shows,
        /// including fonts copied in from the default editor.
        /// </summary>
        private void m_trueFontEdit_CurrentFontChanged(object sender, FontChangedEventArgs e)
        {
            if ((m_textAnimation != null)
                && (m_trueFontEdit != null)
                && (m_trueFontEdit.CurrentFont != null))
            {
                m_textAnimation.TrueFont = m_trueFontEdit.CurrentFont.Clone();
            }
        }

        /// <summary>
        /// Keeps the animation's FalseFont equal to a clone of the false editor's font.
        /// </summary>
        private void m_falseFontEdit_CurrentFontChanged(object sender, FontChangedEventArgs e)
        {
            if ((m_textAnimation != null)
                && (m_falseFontEdit != null)
                && (m_falseFontEdit.CurrentFont != null))
            {
                m_textAnimation.FalseFont = m_falseFontEdit.CurrentFont.Clone();
            }
        }

        /// <summary>
        /// Copies the new default font, cloned separately for each state, into every state whose
        /// checkbox is cleared, then refreshes enabled states and tooltips, because the font
        /// tooltip repeats the default font label text.
        /// </summary>
        private void m_defaultFontEdit_CurrentFontChanged(object sender, FontChangedEventArgs e)
        {
            if (m_defaultFontEdit != null)
            {
                if ((m_trueFontDefaultCheckBox.Checked == false)
                    && (m_defaultFontEdit.CurrentFont != null))
                {
                    m_trueFontEdit.CurrentFont = m_defaultFontEdit.CurrentFont.Clone();
                }
                if ((m_falseFontDefaultCheckBox.Checked == false)
                    && (m_defaultFontEdit.CurrentFont != null))
                {
                    m_falseFontEdit.CurrentFont = m_defaultFontEdit.CurrentFont.Clone();
                }
                UpdateEnabledState();
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer components container is disposed here; the child controls are
            // disposed with the control by the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaTextStyleBinaryControl));
            ElleLix.Visualization.GraphicLibrary.aaFont aaFont1 = new ElleLix.Visualization.GraphicLibrary.aaFont();
            ElleLix.Visualization.GraphicLibrary.aaFont aaFont2 = new ElleLix.Visualization.GraphicLibrary.aaFont();
            ElleLix.Visualization.GraphicLibrary.aaFont aaFont3 = new ElleLix.Visualization.GraphicLibrary.aaFont();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_trueColorButton = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
            this.m_trueColorDefaultCheckBox = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_falseColorButton = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
            this.m_falseColorDefaultCheckBox = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.m_defaultColorButton = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
            this.m_defaultColorLabel = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.m_trueFontEdit = new ElleLix.Visualization.GraphicEditor.UIComponents.aaCustomFontEdit();
            this.m_trueFontDefaultCheckBox = new System.Windows.Forms.CheckBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.m_falseFontEdit = new ElleLix.Visualization.GraphicEditor.UIComponents.aaCustomFontEdit();
            this.m_falseFontDefaultCheckBox = new System.Windows.Forms.CheckBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.m_defaultFontEdit = new ElleLix.Visualization.GraphicEditor.UIComponents.aaCustomFontEdit();
            this.m_defaultFontLabel = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.m_valuesLabel = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.m_trueLabel = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.m_falseLabel = new System.Windows.Forms.Label();
            this.panel11 = new System.Windows.Forms.Panel();
            this.m_elementFontStyleLabel = new System.Windows.Forms.Label();
            this.m_bottomHostPanel.SuspendLayout();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel11.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel1);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel6, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel8, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel9, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel10, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel11, 4, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.tableLayoutPanel1.SetRowSpan(this.pictureBox1, 3);
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_trueColorButton);
            this.panel1.Controls.Add(this.m_trueColorDefaultCheckBox);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // m_trueColorButton
            // 
            this.m_trueColorButton.BackColor = System.Drawing.Color.White;
            this.m_trueColorButton.CellPreview = false;
            this.m_trueColorButton.CheckerImageScale = 3;
            this.m_trueColorButton.Color = System.Drawing.Color.Empty;
            this.m_trueColorButton.ColorOnly = true;
            this.m_trueColorButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_trueColorButton.DrawBorderAllways = true;
            this.m_trueColorButton.EnablePreview = true;
            this.m_trueColorButton.FillStyle = null;
            this.m_trueColorButton.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
            this.m_trueColorButton.Hover = false;
            this.m_trueColorButton.Image = null;
            resources.ApplyResources(this.m_trueColorButton, "m_trueColorButton");
            this.m_trueColorButton.Name = "m_trueColorButton";
            this.m_trueColorButton.ReadOnly = false;
            this.m_trueColorButton.Selected = false;
            this.m_trueColorButton.ShowTransparency = false;
            this.m_trueColorButton.StyleDialogText = "";
            this.m_trueColorButton.FillStyleChanged += new ElleLix.Visualization.GraphicEditor.ColorPicker.aaStyleChangedEventHandler(this.m_trueColorButton_FillStyleChanged);
            // 
            // m_trueColorDefaultCheckBox
            // 
            resources.ApplyResources(this.m_trueColorDefaultCheckBox, "m_trueColorDefaultCheckBox");
            this.m_trueColorDefaultCheckBox.Name = "m_trueColorDefaultCheckBox";
            this.m_trueColorDefaultCheckBox.UseVisualStyleBackColor = true;
            this.m_trueColorDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_trueColorDefaultCheckBox_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_falseColorButton);
            this.panel2.Controls.Add(this.m_falseColorDefaultCheckBox);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // m_falseColorButton
            // 
            this.m_falseColorButton.BackColor = System.Drawing.Color.White;
            this.m_falseColorButton.CellPreview = false;
            this.m_falseColorButton.CheckerImageScale = 3;
            this.m_falseColorButton.Color = System.Drawing.Color.Empty;
            this.m_falseColorButton.ColorOnly = true;
            this.m_falseColorButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_falseColorButton.DrawBorderAllways = true;
            this.m_falseColorButton.EnablePreview = true;
            this.m_falseColorButton.FillStyle = null;
            this.m_falseColorButton.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
            this.m_falseColorButton.Hover = false;
            this.m_falseColorButton.Image = null;
            resources.ApplyResources(this.m_falseColorButton, "m_falseColorButton");
            this.m_falseColorButton.Name = "m_falseColorButton";
            this.m_falseColorButton.ReadOnly = false;
            this.m_falseColorButton.Selected = false;
            this.m_falseColorButton.ShowTransparency = false;
            this.m_falseColorButton.StyleDialogText = "";
            this.m_falseColorButton.FillStyleChanged += new ElleLix.Visualization.GraphicEditor.ColorPicker.aaStyleChangedEventHandler(this.m_falseColorButton_FillStyleChanged);
            // 
            // m_falseColorDefaultCheckBox
            // 
            resources.ApplyResources(this.m_falseColorDefaultCheckBox, "m_falseColorDefaultCheckBox");
            this.m_falseColorDefaultCheckBox.Name = "m_falseColorDefaultCheckBox";
            this.m_falseColorDefaultCheckBox.UseVisualStyleBackColor = true;
            this.m_falseColorDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_falseColorDefaultCheckBox_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.m_defaultColorButton);
            this.panel3.Controls.Add(this.m_defaultColorLabel);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // m_defaultColorButton
            // 
            this.m_defaultColorButton.BackColor = System.Drawing.Color.White;
            this.m_defaultColorButton.CellPreview = false;
            this.m_defaultColorButton.CheckerImageScale = 3;
            this.m_defaultColorButton.Color = System.Drawing.Color.Empty;
            this.m_defaultColorButton.ColorOnly = true;
            this.m_defaultColorButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_defaultColorButton.DrawBorderAllways = true;
            this.m_defaultColorButton.EnablePreview = true;
            this.m_defaultColorButton.FillStyle = null;
            this.m_defaultColorButton.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
            this.m_defaultColorButton.Hover = false;
            this.m_defaultColorButton.Image = null;
            resources.ApplyResources(this.m_defaultColorButton, "m_defaultColorButton");
            this.m_defaultColorButton.Name = "m_defaultColorButton";
            this.m_defaultColorButton.ReadOnly = false;
            this.m_defaultColorButton.Selected = false;
            this.m_defaultColorButton.ShowTransparency = false;
            this.m_defaultColorButton.StyleDialogText = "";
            this.m_defaultColorButton.FillStyleChanged += new ElleLix.Visualization.GraphicEditor.ColorPicker.aaStyleChangedEventHandler(this.m_defaultColorButton_FillStyleChanged);
            // 
            // m_defaultColorLabel
            // 
            resources.ApplyResources(this.m_defaultColorLabel, "m_defaultColorLabel");
            this.m_defaultColorLabel.Name = "m_defaultColorLabel";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.m_trueFontEdit);
            this.panel4.Controls.Add(this.m_trueFontDefaultCheckBox);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // m_trueFontEdit
            // 
            resources.ApplyResources(this.m_trueFontEdit, "m_trueFontEdit");
            this.m_trueFontEdit.CurrentFont = aaFont1;
            this.m_trueFontEdit.IgnoreKeyUp = false;
            this.m_trueFontEdit.Name = "m_trueFontEdit";
            this.m_trueFontEdit.ShowFontStyleInfo = true;
            this.m_trueFontEdit.CurrentFontChanged += new ElleLix.Visualization.AnimationEditor.FontChangedEventHandler(this.m_trueFontEdit_CurrentFontChanged);
            // 
            // m_trueFontDefaultCheckBox
            // 
            resources.ApplyResources(this.m_trueFontDefaultCheckBox, "m_trueFontDefaultCheckBox");
            this.m_trueFontDefaultCheckBox.Name = "m_trueFontDefaultCheckBox";
            this.m_trueFontDefaultCheckBox.UseVisualStyleBackColor = true;
            this.m_trueFontDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_trueFontDefaultCheckBox_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.m_falseFontEdit);
            this.panel5.Controls.Add(this.m_falseFontDefaultCheckBox);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // m_falseFontEdit
            // 
            resources.ApplyResources(this.m_falseFontEdit, "m_falseFontEdit");
            this.m_falseFontEdit.CurrentFont = aaFont2;
            this.m_falseFontEdit.IgnoreKeyUp = false;
            this.m_falseFontEdit.Name = "m_falseFontEdit";
            this.m_falseFontEdit.ShowFontStyleInfo = true;
            this.m_falseFontEdit.CurrentFontChanged += new ElleLix.Visualization.AnimationEditor.FontChangedEventHandler(this.m_falseFontEdit_CurrentFontChanged);
            // 
            // m_falseFontDefaultCheckBox
            // 
            resources.ApplyResources(this.m_falseFontDefaultCheckBox, "m_falseFontDefaultCheckBox");
            this.m_falseFontDefaultCheckBox.Name = "m_falseFontDefaultCheckBox";
            this.m_falseFontDefaultCheckBox.UseVisualStyleBackColor = true;
            this.m_falseFontDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_falseFontDefaultCheckBox_CheckedChanged);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.m_defaultFontEdit);
            this.panel6.Controls.Add(this.m_defaultFontLabel);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // m_defaultFontEdit
            // 
            resources.ApplyResources(this.m_defaultFontEdit, "m_defaultFontEdit");
            this.m_defaultFontEdit.ShowFontToolTipInfo = false;
            this.m_defaultFontEdit.CurrentFont = aaFont3;
            this.m_defaultFontEdit.IgnoreKeyUp = false;
            this.m_defaultFontEdit.Name = "m_defaultFontEdit";
            this.m_defaultFontEdit.ShowFontStyleInfo = true;
            this.m_defaultFontEdit.CurrentFontChanged += new ElleLix.Visualization.AnimationEditor.FontChangedEventHandler(this.m_defaultFontEdit_CurrentFontChanged);
            // 
            // m_defaultFontLabel
            // 
            resources.ApplyResources(this.m_defaultFontLabel, "m_defaultFontLabel");
            this.m_defaultFontLabel.Name = "m_defaultFontLabel";
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.m_valuesLabel);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // m_valuesLabel
            // 
            resources.ApplyResources(this.m_valuesLabel, "m_valuesLabel");
            this.m_valuesLabel.Name = "m_valuesLabel";
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.m_trueLabel);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            // 
            // m_trueLabel
            // 
            resources.ApplyResources(this.m_trueLabel, "m_trueLabel");
            this.m_trueLabel.Name = "m_trueLabel";
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.m_falseLabel);
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Name = "panel10";
            // 
            // m_falseLabel
            // 
            resources.ApplyResources(this.m_falseLabel, "m_falseLabel");
            this.m_falseLabel.Name = "m_falseLabel";
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.m_elementFontStyleLabel);
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Name = "panel11";
            // 
            // m_elementFontStyleLabel
            // 
            resources.ApplyResources(this.m_elementFontStyleLabel, "m_elementFontStyleLabel");
            this.m_elementFontStyleLabel.Name = "m_elementFontStyleLabel";
            // 
            // aaTextStyleBinaryControl
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "aaTextStyleBinaryControl";
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The table has a header row, a colour row and a font row; its columns hold the row
        /// labels, the true values, the false values, a preview picture box spanning all three
        /// rows, and the default values.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private Label m_elementFontStyleLabel;
        /// <summary>
        /// Hidden together with the default controls when the element is a group.
        /// </summary>
        private PictureBox pictureBox1;
        private Panel panel1;
        private GraphicEditor.ColorPicker.aaColorButton m_trueColorButton;
        private CheckBox m_trueColorDefaultCheckBox;
        private Panel panel2;
        private GraphicEditor.ColorPicker.aaColorButton m_falseColorButton;
        private CheckBox m_falseColorDefaultCheckBox;
        private Label m_falseLabel;
        private Panel panel3;
        private GraphicEditor.ColorPicker.aaColorButton m_defaultColorButton;
        private Label m_defaultColorLabel;
        private Label m_trueLabel;
        private Panel panel4;
        private aaCustomFontEdit m_trueFontEdit;
        private CheckBox m_trueFontDefaultCheckBox;
        private Label m_valuesLabel;
        private Panel panel5;
        private aaCustomFontEdit m_falseFontEdit;
        private CheckBox m_falseFontDefaultCheckBox;
        private Panel panel6;
        private aaCustomFontEdit m_defaultFontEdit;
        private Label m_defaultFontLabel;
        private Panel panel8;
        private Panel panel9;
        private Panel panel10;
        private Panel panel11;
        #endregion
    }
}
