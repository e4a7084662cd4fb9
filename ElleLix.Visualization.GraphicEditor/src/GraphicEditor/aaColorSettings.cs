using System;
using System.Collections.Generic;
using System.Drawing;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The editor's color settings: the custom colors the user keeps in the color dialog.
    /// </summary>
    public class aaColorSettings : IDisposable
    {
        private List<Color> m_customColors = new List<Color>();

        public List<Color> CustomColors
        {
            get { return m_customColors; }
        }

        public void Dispose()
        {
            m_customColors.Clear();
        }
    }
}
