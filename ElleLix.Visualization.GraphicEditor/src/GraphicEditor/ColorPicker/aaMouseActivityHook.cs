using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// Reports the mouse moving anywhere on the screen (not only over this application's
    /// windows) while the hook runs: the mouse position is sampled and each move raised as
    /// OnMouseActivity with screen coordinates.
    /// </summary>
    public class aaMouseActivityHook
    {
        private Timer m_timer;
        private Point m_lastPosition;

        public event MouseEventHandler OnMouseActivity;

        public void StartMouseHook()
        {
            if (m_timer != null)
                return;
            m_lastPosition = Control.MousePosition;
            m_timer = new Timer();
            m_timer.Interval = 30;
            m_timer.Tick += new EventHandler(OnTick);
            m_timer.Start();
        }

        public void StopMouseHook()
        {
            if (m_timer == null)
                return;
            m_timer.Stop();
            m_timer.Dispose();
            m_timer = null;
        }

        private void OnTick(object sender, EventArgs e)
        {
            Point position = Control.MousePosition;
            if (position == m_lastPosition)
                return;
            m_lastPosition = position;
            if (OnMouseActivity != null)
                OnMouseActivity(this, new MouseEventArgs(Control.MouseButtons, 0, position.X, position.Y, 0));
        }
    }
}
