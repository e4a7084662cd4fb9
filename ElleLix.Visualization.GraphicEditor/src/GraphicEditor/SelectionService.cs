/*
 * Keeps the editor's selection as one ordered list whose first item is the primary selection.
 * SetSelectedComponents edits that list according to the selection type. It raises
 * SelectionChanging before and SelectionChanged after every call, even when the list ends up
 * unchanged. The other members only read the list.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;

using ElleLix.Visualization.GraphicLibrary;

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

        /// <summary>
        /// True when the graphic itself (a container on no other) is what is selected.
        /// </summary>
        public bool IsContainerSelected
        {
            get
            {
                aaGraphicContainer container = PrimarySelection as aaGraphicContainer;
                // A container selected together with other items does not count.
                return m_selection.Count == 1 && container != null && container.OwningContainer == null;
            }
        }

        /// <summary>
        /// True when the selection starts with an element of a graphic.
        /// </summary>
        public bool IsGraphicElementSelected
        {
            get { return PrimarySelection is aaGraphicElement; }
        }

        public bool GetComponentSelected(object component)
        {
            return m_selection.Contains(component);
        }

        public ICollection GetSelectedComponents()
        {
            // ToArray hands back a copy, so the caller's collection does not follow later
            // selection changes.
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
            // Any type without Add or Remove, such as Replace, Primary or Click, clears the list
            // first. For example, [A,B] given [C] becomes [C] under Replace but [A,B,C] under Add.
            // A null collection under Replace just empties the selection.
            if ((selectionType & (SelectionTypes.Add | SelectionTypes.Remove)) == 0)
                m_selection.Clear();
            if (components != null)
            {
                foreach (object component in components)
                {
                    // Remove wins when both flags are set; removing A from [A,B] makes B primary.
                    // Adding skips null and objects already present, so each object appears at
                    // most once.
                    if ((selectionType & SelectionTypes.Remove) != 0)
                        m_selection.Remove(component);
                    else if (component != null && !m_selection.Contains(component))
                        m_selection.Add(component);
                }
            }
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }
    }
}
