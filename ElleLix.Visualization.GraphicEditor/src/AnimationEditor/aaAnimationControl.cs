using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Base of the animation controls: keeps the editor and the animation Initialize is given. The
    /// data calls do nothing here; each control loads and saves its own animation.
    /// </summary>
    [ToolboxItem(false)]
    public class aaAnimationControl : UserControl, IAnimationControl
    {
        protected IAnimationEditor m_animationEditor;
        protected aaAnimation m_animation;
        protected ToolTip m_toolTip;

        public aaAnimationControl()
        {
            m_toolTip = new ToolTip();
        }

        public virtual void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            m_animationEditor = animationEditor;
            m_animation = animation;
        }

        public virtual void LoadData()
        {
        }

        public virtual void SaveData()
        {
        }

        /// <summary>
        /// Keeps the page's layout settings for the session.
        /// </summary>
        public virtual void SaveVariables()
        {
        }

        /// <summary>
        /// Loads what the control shows of the element's own properties.
        /// </summary>
        public virtual void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
        }

        public virtual void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
        }

        public virtual void UpdateErrorStatus()
        {
        }

        public virtual void UpdateThemeColors()
        {
        }

        public Control AnimationControl
        {
            get { return this; }
        }

        public virtual Control DefaultControl
        {
            get { return null; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_toolTip != null)
            {
                m_toolTip.Dispose();
                m_toolTip = null;
            }
            base.Dispose(disposing);
        }
    }
}
