/*
 * Font editor that adds a tooltip and fixed layout to the inherited font label and dialog button.
 * Setting CurrentFont runs the base setter first, then, while the tooltip flag is on, copies the
 * label's text into the tooltip. Turning the flag off clears the tooltip text.
 */
using System.Drawing;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    public class aaCustomFontEdit : aaFontEdit
    {
        #region Data Members

       /// <summary>
       /// True by default, so a tooltip is set from the first font assignment.
       /// </summary>
       protected bool m_showFontInfoToolTip = true;
       // tooltip text is instance member.
       private ToolTip m_toolTip = new ToolTip();

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public aaCustomFontEdit()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets sets the information regarding whether the font tool tip must be shown or not
        /// </summary>
        internal bool ShowFontToolTipInfo
        {
            get 
            {
                return m_showFontInfoToolTip;
            }
            set
            {
                m_showFontInfoToolTip = value;
                if (!m_showFontInfoToolTip)
                {
                    // An empty string clears the tooltip text already attached to the label.
                    m_toolTip.SetToolTip(m_fontLabel, string.Empty);
                }
            }
        }

        public override aaFont CurrentFont
        {
            get
            {
                // Reads the stored font field directly instead of going through the base getter.
                return m_font;
            }
            set
            {
                // The tooltip copies the label text as it stands after the base setter has run.
                base.CurrentFont = value;

                if (m_showFontInfoToolTip)
                {
                    // Set the ToolTip text.
                    m_toolTip.SetToolTip(m_fontLabel, m_fontLabel.Text);
                }
            }
        }

        #endregion
        
        #region Protected Member Functions

        protected override void Dispose(bool disposing)
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// The dialog button is anchored top-right at x 133, and the label stretches on all sides
        /// with AutoEllipsis, so a long font description is cut off on the label while the tooltip
        /// keeps the full text.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.m_showFontDialogButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_showFontDialogButton.Location = new System.Drawing.Point(133, 2);

            this.m_fontLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_fontLabel.AutoEllipsis = true;
            this.m_fontLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_fontLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_fontLabel.Size = new System.Drawing.Size(130, 48);
            this.m_fontLabel.Text = "";
            this.m_fontLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;

            this.Name = "aaCustomFontEdit";
            this.Size = new System.Drawing.Size(155, 51);

            this.ResumeLayout(false);
        }
        #endregion
    }
}
