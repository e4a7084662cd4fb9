using System;
using System.Text;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;
using System.Drawing;

namespace ElleLix.Visualization.AnimationEditor
{ 
    /// <summary>
    /// This class implements the button for toggling static text
    /// </summary>
    public class aaStaticTextButton: Button
    {
        /// <summary>
        /// Set by Initialize. While it is null, UpdateImage changes only the image and leaves the
        /// tooltip alone.
        /// </summary>
        protected IAnimationEditor m_animationEditor;        
        /// <summary>
        /// The static text image
        /// </summary>
        private Image m_staticTextImage;
        /// <summary>
        /// The expression image
        /// </summary>
        private Image m_expressionImage;

        /// <summary>
        /// Is the button pressed?
        /// </summary>
        private bool m_buttonPressed;
        /// <summary>
        /// Should the key up be ignored?
        /// </summary>
        protected bool m_ignoreKeyUp;

        /// <summary>
        /// Constructor, loads the static text and expression images.
        /// </summary>
        public aaStaticTextButton()
        {
            // Both images belong to this button and are released in Dispose. They are loaded once
            // per instance, not on each toggle.
            m_staticTextImage = aaGraphicEditorResource.GetLocaleIndependentImage(@"AnimationEditor_StaticString20.png");
            m_expressionImage = aaGraphicEditorResource.GetLocaleIndependentImage(@"AnimationEditor_Expression20.png");
        }

        /// <summary>
        /// The images are released and nulled before the base call. The null checks make a second
        /// Dispose call harmless.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_staticTextImage != null)
            {
                m_staticTextImage.Dispose();
                m_staticTextImage = null;
            }
            if (m_expressionImage != null)
            {
                m_expressionImage.Dispose();
                m_expressionImage = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Is the current button status static text?
        /// </summary>
        internal bool IsStaticText
        {
            // Static text is the unpressed state, so a new button reports static text. No image is
            // assigned until this setter or a click runs UpdateImage.
            get { return !m_buttonPressed; }
            set
            {
                m_buttonPressed = !value;
                UpdateImage();
            }
        }

        /// <summary>
        /// Should the key up be ignored?
        /// </summary>
        internal bool IgnoreKeyUp
        {
            get { return m_ignoreKeyUp; }
            set  { m_ignoreKeyUp = value; }
        }

        /// <summary>
        /// Initialize the control with the animation editor.
        /// </summary>
        /// <param name="animationEditor">IAnimationEditor instance, where this toggle button is used.</param>
        internal void Initialize(IAnimationEditor animationEditor)
        {
            m_animationEditor = animationEditor;
            if (m_animationEditor != null)
            {
                // A read-only editor disables the button. Nothing here re-enables it, so a later
                // Initialize with an editable editor leaves it disabled.
                if (m_animationEditor.IsReadOnly)
                {
                    this.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Update the image.
        /// </summary>
        private void UpdateImage()
        {
            // The expression image shows while pressed. The tooltip names the mode a click would
            // switch to.
            this.Image = m_buttonPressed ? m_expressionImage: m_staticTextImage;
            if (m_animationEditor != null)
            {
                m_animationEditor.ToolTip.SetToolTip(
                    this, 
                    aaGraphicEditorResource.GetString(m_buttonPressed ?"AnimationEditor.SwitchToStringTooltip"
                    : "AnimationEditor.SwitchToExpressionTooltip"));
            }
        }
        
		/// <summary>
		/// Toggle the button state and update the image.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			// The state and image change before base.OnClick, so Click handlers already see the
			// new IsStaticText value.
			m_buttonPressed = !m_buttonPressed;
			UpdateImage();
			base.OnClick(e);
		}

        protected override void WndProc(ref Message m)
        {
            // While IgnoreKeyUp is set, only Tab key-ups are swallowed. Every other message,
            // including other key-ups, reaches the base.
            if (m.Msg == (int)Win32.Msgs.WM_KEYUP && m_ignoreKeyUp)
            {
                // The WParam of WM_KEYUP carries the virtual-key code, which compares directly
                // with a Keys value that has no modifiers.
                Keys keyCode = (Keys)m.WParam.ToInt32();
                if (keyCode == Keys.Tab)
                {
                    // don't send this message to the base
                    return;
                }
            }
            base.WndProc(ref m);
        }
    }
}
