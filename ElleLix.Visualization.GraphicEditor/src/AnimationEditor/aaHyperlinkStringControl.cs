/*
 * Edits a hyperlink animation: a URL expression, a keyboard shortcut and an http/https choice that
 * is used when the URL text has no scheme. Initialize binds the animation and the child editors,
 * LoadData copies the animation into the controls and SaveData copies them back. The Load handler
 * and SaveVariables keep the splitter position in the graphic element's shared ambient data. The
 * expression text and the static-text toggle decide whether the preview button and the protocol
 * panel are enabled; the change handlers, UpdateEnabledState and UpdateErrorStatus each recompute
 * this, and the preview button opens the URL through LoadWebPage.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;
using Diagnostics = ElleLix.Diagnostics;
using System.Diagnostics;

namespace ElleLix.Visualization.AnimationEditor
{
   /// <summary>
    ///  A Control for the 8.0 version of the Hyperlink animation
    /// </summary>
    public partial class aaHyperlinkStringControl : aaAnimationControl
    {
        /// <summary>
        /// Null when Initialize receives an animation that is not a hyperlink animation, in which
        /// case LoadData and SaveData return without doing anything.
        /// </summary>
        private aaHyperlinkAnimation m_hyperlinkAnimation;
        /// <summary>
        /// Set only by the Load handler, so SaveVariables writes nothing until that handler has run
        /// and found an element.
        /// </summary>
        aaGraphicElement m_GraphicElement = null;
        private aaHyperlinkPagePreferences m_hyperlinkPagePreference;

        /// <summary>
        /// Scheme prefixes, matched case-insensitively against the URL text. Text that starts with
        /// either one disables the protocol choice, and LoadWebPage prepends one of them to text
        /// that starts with neither.
        /// </summary>
        private const string HTTP = "http://";
        private const string HTTPS = "https://";

        /// <summary>
        /// The one and only ctor
        /// </summary>
        public aaHyperlinkStringControl()
        {
            InitializeComponent();

            m_borderLinePanel1.PanelBorderStyle = ElleLix.Visualization.GraphicEditor.ColorPicker.aaBorderStyle.HorizontalLine;
            m_borderLinePanel1.BorderColor = ThemeColor.BorderColor;

            m_borderLinePanel2.PanelBorderStyle = ElleLix.Visualization.GraphicEditor.ColorPicker.aaBorderStyle.HorizontalLine;
            m_borderLinePanel2.BorderColor = ThemeColor.BorderColor;

            // Preview stays off until a change handler or UpdateEnabledState finds usable static
            // URL text.
            m_buttonPreview.Enabled = false;

            Load += new EventHandler(aaHyperlinkStringControl_Load);

        }

        /// <summary>
        /// Fetches the page preference stored under HyperlinkStringPage in the element's shared
        /// ambient data, or creates and stores one, so that LoadData and SaveVariables work on that
        /// stored preference.
        /// </summary>
        private void aaHyperlinkStringControl_Load(object sender, EventArgs e)
        {
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    // The result is cast with as, so a missing entry and an entry of another type
                    // both lead to a fresh preference being created.
                    m_hyperlinkPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.HyperlinkStringPage) as aaHyperlinkPagePreferences;

                    //If the storing object is not already instantiated, instantiate it and associate it with the
                    //destination element's SharedAmbientData.
                    if (m_hyperlinkPagePreference == null)
                    {
                        m_hyperlinkPagePreference = new aaHyperlinkPagePreferences();
                        if (m_hyperlinkPagePreference != null)
                        {
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.HyperlinkStringPage,
                                                                       m_hyperlinkPagePreference);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Initialized the Control for a given animation
        /// </summary>
        /// <param name="animationEditor"> The owning aaAnimationEditor</param>
        /// <param name="animation"> The animation to edit</param>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            // The as cast yields null for other animation types, and the methods below then skip
            // their animation work.
            m_hyperlinkAnimation = animation as aaHyperlinkAnimation;
            m_expressionEdit.Initialize(animationEditor, animation, m_staticTextButton);
            m_shortcutControl.Initialize();

            // The designer checks http by default. Both radio buttons share one panel, so checking
            // https unchecks http, while a false value here leaves http selected.
            if (m_hyperlinkAnimation != null)
                m_httpsProtocol.Checked = m_hyperlinkAnimation.IshttpsProtocol;

            //update enabled state for all controls on the page
            UpdateEnabledState();
        }

        private void m_buttonPreview_Click(object sender, EventArgs e)
        {
            LoadWebPage();
        }

        private void m_expressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            string sUrl = m_expressionEdit.Expression;
            if ((!string.IsNullOrEmpty(sUrl)) && (Uri.IsWellFormedUriString(sUrl, UriKind.RelativeOrAbsolute)) && (m_staticTextButton.IsStaticText))   
            {
                 m_protocalPanel.Enabled = true;
                 m_buttonPreview.Enabled = true;

                // With either scheme present, LoadWebPage ignores the radio choice, so the panel
                // is disabled.
                if (sUrl.StartsWith(HTTPS, StringComparison.InvariantCultureIgnoreCase) ||
                   sUrl.StartsWith(HTTP, StringComparison.InvariantCultureIgnoreCase))
                   {
                       m_protocalPanel.Enabled = false;
                       return;
                   } 
                    else
                    {
                        m_protocalPanel.Enabled = true;
                        return;
                    }
              }    

              if ((m_staticTextButton.IsStaticText) && (string.IsNullOrEmpty(sUrl)))
              {
                   m_protocalPanel.Enabled = true;
                   m_buttonPreview.Enabled = false;
                   return;
              }

              m_protocalPanel.Enabled = false;
              m_buttonPreview.Enabled = false;
        }    

        /// <summary>
        /// Opens the edited URL only when the animation's expression is a literal and the text is
        /// well formed. Any exception from the checks or from Process.Start is caught and
        /// discarded.
        /// </summary>
        private void LoadWebPage()
        {
            try
            {
                if (m_hyperlinkAnimation != null && m_hyperlinkAnimation.Expression != null && !string.IsNullOrEmpty(m_expressionEdit.Expression))
                {
                    string sUrl = m_expressionEdit.Expression;

                    // The literal check reads the animation's expression object, while the URL
                    // itself comes from the edit control's current text.
                    if (m_hyperlinkAnimation.Expression.ExpressionType == aaExpressionType.Literal)
                    {
                        if ((Uri.IsWellFormedUriString(sUrl, UriKind.RelativeOrAbsolute))) 
                        {
                             if (sUrl.StartsWith(HTTP, StringComparison.InvariantCultureIgnoreCase) ||
                                 sUrl.StartsWith(HTTPS, StringComparison.InvariantCultureIgnoreCase))
                             {
                                 Process.Start(sUrl);
                             }
                             else
                             {
                                 string prefixProtocol = (m_httpProtocol.Checked) ? HTTP : HTTPS;
                                 Process.Start(prefixProtocol + sUrl);
                             }
                        }           
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Load data from a value animation into the controls
        /// </summary>
        public override void LoadData()
        {
            if (m_hyperlinkAnimation == null)
                return;

            //-- expression data --
            aaExpression exp = m_hyperlinkAnimation.Expression;
            if (exp != null)
            {
                m_expressionEdit.LoadData(exp);

                // The flag is cleared only for string-table expressions and set for every other
                // expected type. The static-text click handler later sets it again according to
                // the mode.
                if (exp.ExpectedExpressionType == aaExpressionType.StringTable)
                {
                    exp.ExpectedExpressionOrReference = false;
                }
                else
                {
                    exp.ExpectedExpressionOrReference = true;
                }
            }

            // --short cut---
            m_shortcutControl.ShortcutKey = m_hyperlinkAnimation.ShortcutKey;

            // Restored only when the Load handler has already fetched the preference; otherwise
            // this field is still null and the splitter keeps its designer position. A stored
            // value of zero or less counts as not set.
            if (m_hyperlinkPagePreference != null)
            {
                int splitDistance = m_hyperlinkPagePreference.SplitDistance;
                if (splitDistance > 0)
                {
                    // The SplitContainer setter throws when the distance does not fit the current
                    // size and panel minimums, for example a value saved from a larger layout. The
                    // error is logged and the previous position stays.
                    try
                    {
                        m_splitContainer.SplitterDistance = splitDistance;
                    }
                    catch (Exception ex)
                    {
                        string sLogMessage = string.Format(@"Error: Hyperlink animation session variable settings failed for the following reason: '{0}'", ex.ToString());
                        Diagnostics.Logger.LogError(sLogMessage);
                    }
                }
            }

            // Runs after the expression is loaded, so the enabled states match the loaded URL
            // text.
            UpdateEnabledState();
        }

        /// <summary>
        /// Save data to a value animation from the controls
        /// </summary>
        public override void SaveData()
        {
            if (m_hyperlinkAnimation == null)
                return;

            // -- expression data --
            m_expressionEdit.SaveData(m_hyperlinkAnimation.Expression);

            // -- short cut --
            m_hyperlinkAnimation.ShortcutKey = m_shortcutControl.ShortcutKey;

            // The radio choice is stored even when the URL has a scheme and the protocol panel is
            // disabled.
            m_hyperlinkAnimation.IshttpsProtocol = m_httpsProtocol.Checked;
        }

         /// <summary>
        /// The animation editor is about to close through an OK event.  If the control has any value
        /// it wishes to be persisted for the next session, it should do that here. An example is the
        /// slider position on the Location animation.  Look to the 
        /// aaLocationHorizontalLinearControl.cs[Designer] file for an example
        /// </summary>
        public override void SaveVariables()
        {
            // Does nothing unless the Load handler found an element. If no preference was
            // obtained, one is created here, stored, and given the current splitter distance for
            // LoadData to restore.
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                    return;

                //If there is nothing in the A.D. for this page, create a new preference.
                if (m_hyperlinkPagePreference == null)
                {
                    m_hyperlinkPagePreference = new aaHyperlinkPagePreferences();
                }

                if (m_hyperlinkPagePreference != null)
                {
                    //Store the preferences in the A.D. object.
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.HyperlinkStringPage,
                                                               m_hyperlinkPagePreference);
                    m_hyperlinkPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }

        /// <summary>
        /// Unlike UpdateEnabledState, this enables preview for any non-empty static text without
        /// the well-formed check, and it leaves the protocol panel untouched.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            m_expressionEdit.UpdateErrorStatus();

            if (m_staticTextButton.IsStaticText == true)
            {
                if (m_expressionEdit.Expression.Length == 0)
                {
                    m_buttonPreview.Enabled = false;
                }
                else
                {
                    m_buttonPreview.Enabled = true;
                }
            }
        }

        /// <summary>
        /// When IsStaticText is false, this disables preview and the protocol choice and sets the
        /// expected flag. Otherwise it enables preview for non-empty text, sets the panel from the
        /// scheme test and clears the flag; no well-formed check is made in either case.
        /// </summary>
        private void m_staticTextButton_Click(object sender, EventArgs e)
        {
           if (m_staticTextButton.IsStaticText == false)
            {
                m_buttonPreview.Enabled = false;
                m_hyperlinkAnimation.Expression.ExpectedExpressionOrReference = true;
                m_protocalPanel.Enabled = false;
               
            }
            else
            {
                string sUrl = m_expressionEdit.Expression;
                if (m_hyperlinkAnimation != null && m_hyperlinkAnimation.Expression != null && !string.IsNullOrEmpty(sUrl))
                {
                    m_buttonPreview.Enabled = true;
                }
        
                if (sUrl.StartsWith(HTTPS, StringComparison.InvariantCultureIgnoreCase) ||
                   sUrl.StartsWith(HTTP, StringComparison.InvariantCultureIgnoreCase))
                {
                    m_protocalPanel.Enabled = false;
                }

                else
                {
                    m_protocalPanel.Enabled = true;
                }

                m_hyperlinkAnimation.Expression.ExpectedExpressionOrReference = false;
            }
        }

        /// <summary>
        /// Recomputes the enabled states from the read-only flag and the current text after
        /// Initialize and LoadData. The shortcut control is disabled only in read-only mode.
        /// </summary>
        void UpdateEnabledState()
        {
            // read only mode
            if (m_animationEditor != null && m_animationEditor.IsReadOnly == true)
            {
                // no short cut in read only mode
                m_shortcutControl.Enabled = false;
            }
            else
            {
                m_shortcutControl.Enabled = true;
            }

            string sUrl = m_expressionEdit.Expression;
            // Unlike the change handler, ill-formed static text here disables only preview, while
            // the protocol panel still follows the scheme test.
            if (m_staticTextButton.IsStaticText && m_hyperlinkAnimation != null && m_hyperlinkAnimation.Expression != null && !string.IsNullOrEmpty(m_expressionEdit.Expression))
            {
                if (Uri.IsWellFormedUriString(sUrl, UriKind.RelativeOrAbsolute))
                {
                    m_buttonPreview.Enabled = true;
                }
                else
                {
                    m_buttonPreview.Enabled = false;
                }

                if (sUrl.StartsWith(HTTPS, StringComparison.InvariantCultureIgnoreCase) ||
                    sUrl.StartsWith(HTTP, StringComparison.InvariantCultureIgnoreCase))
                {
                    m_protocalPanel.Enabled = false;
                }
                else
                {
                    m_protocalPanel.Enabled = true;
                }
            }

            else if ((m_staticTextButton.IsStaticText) && (string.IsNullOrEmpty(m_expressionEdit.Expression)))
            {
                m_protocalPanel.Enabled = true;
                m_buttonPreview.Enabled = false;
            }
            else
            {
                m_buttonPreview.Enabled = false;
                m_protocalPanel.Enabled = false;
            } 
        }

    }
}
