using System;
using System.Collections;
using System.ComponentModel.Design;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The elements selected in the editor.
    /// </summary>
    public class SelectionService : ISelectionService
    {
        private ArrayList m_selection = new ArrayList();

        public event EventHandler SelectionChanging;
        public event EventHandler SelectionChanged;

        public object PrimarySelection
        {
            get { return m_selection.Count > 0 ? m_selection[0] : null; }
        }

        public int SelectionCount
        {
            get { return m_selection.Count; }
        }

        public bool GetComponentSelected(object component)
        {
            return m_selection.Contains(component);
        }

        public ICollection GetSelectedComponents()
        {
            return m_selection.ToArray();
        }

        public void SetSelectedComponents(ICollection components)
        {
            SetSelectedComponents(components, SelectionTypes.Replace);
        }

        public void SetSelectedComponents(ICollection components, SelectionTypes selectionType)
        {
            if (SelectionChanging != null)
                SelectionChanging(this, EventArgs.Empty);
            if ((selectionType & SelectionTypes.Add) == 0)
                m_selection.Clear();
            if (components != null)
            {
                foreach (object component in components)
                {
                    if (component != null && !m_selection.Contains(component))
                        m_selection.Add(component);
                }
            }
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }
    }
}
