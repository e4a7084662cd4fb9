/*
 * Hosts one animation editing control at a time inside a page and passes the editor's load, save,
 * error and theme calls on to it. Initialize builds the data type map once through the virtual
 * GetSupportedTabs and makes the tab buttons. It then picks the control for the animation and
 * docks it to fill the page. A tab click swaps the docked control and loads the new one from the
 * stored animation. Dispose frees the listed controls that are not docked, while the docked one is
 * a child of the page and is disposed with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Base of the animation pages. A page lists one control per data type (GetSupportedTabs) and
    /// shows the one for the animation's data type: the only one when it lists one, the Undefined
    /// one when the data type has none, else the first. A page with several data types shows a
    /// button per type (Undefined has none) above the control; choosing one shows that type's
    /// control, loaded from the animation, and saving it sets the animation's data type. The data
    /// calls go to the control shown.
    /// </summary>
    [ToolboxItem(false)]
    public class aaAnimationPage : UserControl, IAnimationPage
    {
        /// <summary>
        /// Editor and animation from the last Initialize, kept so a tab click can initialize and
        /// load the control it shows.
        /// </summary>
        protected IAnimationEditor m_animationEditor;
        protected aaAnimation m_animation;
        /// <summary>
        /// Data type to control map, built on the first Initialize only; it is null before that and
        /// after Dispose.
        /// </summary>
        private aaAnimationControlList m_tabs;
        /// <summary>
        /// Control docked in the page, or null when the page lists no control, in which case every
        /// forwarded call does nothing.
        /// </summary>
        private IAnimationControl m_currentControl;
        /// <summary>
        /// Stays null unless at least two defined data types are listed, so SaveData also uses it
        /// to tell whether the page has tabs.
        /// </summary>
        private FlowLayoutPanel m_tabButtons;

        /// <summary>
        /// Derived pages override this to list their controls; the empty list from the base leaves
        /// the page with no control.
        /// </summary>
        public virtual aaAnimationControlList GetSupportedTabs()
        {
            return new aaAnimationControlList();
        }

        /// <summary>
        /// Initialize may run again for another animation: the map and buttons are kept and only
        /// the shown control changes.
        /// </summary>
        public virtual void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            m_animationEditor = animationEditor;
            m_animation = animation;
            if (m_tabs == null)
            {
                m_tabs = GetSupportedTabs();
                CreateTabButtons();
            }
            // The chosen control is initialized even when it was already shown, so it picks up the
            // new editor and animation.
            ShowControl(SelectControl(animation));
            if (m_currentControl != null)
                m_currentControl.Initialize(animationEditor, animation);
        }

        private void CreateTabButtons()
        {
            // Only defined types count, e.g. a map of Undefined and Discrete gives 1, so no
            // buttons are made.
            int count = 0;
            foreach (aaAnimationDataType type in m_tabs.Keys)
            {
                if (type != aaAnimationDataType.Undefined)
                    count++;
            }
            if (count < 2)
                return;

            // The panel docks to the top; the control shown is brought to the front, so Fill
            // docking gives it the space left below the panel.
            m_tabButtons = new FlowLayoutPanel();
            m_tabButtons.Name = "m_tabButtons";
            m_tabButtons.Dock = DockStyle.Top;
            m_tabButtons.AutoSize = true;
            foreach (aaAnimationDataType type in m_tabs.Keys)
            {
                if (type == aaAnimationDataType.Undefined)
                    continue;
                // Radio buttons drawn as push buttons act as tabs; ShowControl sets their Checked
                // state for the control actually shown.
                RadioButton button = new RadioButton();
                button.Appearance = Appearance.Button;
                button.AutoSize = true;
                button.Name = TabName(type);
                // The text comes from a resource keyed on the declared name, e.g.
                // "AnimationPage.Tab." followed by the name TabName returns.
                button.Text = aaGraphicEditorResource.GetString("AnimationPage.Tab." + button.Name);
                // The tag holds the data type, which the click handler and ShowControl use to look
                // up the control in the map.
                button.Tag = type;
                button.Click += new EventHandler(OnTabButtonClick);
                m_tabButtons.Controls.Add(button);
            }
            Controls.Add(m_tabButtons);
        }

        /// <summary>
        /// The first name the data type is declared under (the pages use other names for the
        /// same values, and ToString may give any of them).
        /// </summary>
        private static string TabName(aaAnimationDataType type)
        {
            // Public static fields of an enum are its members; the first whose value equals type
            // gives the name, else ToString is used.
            foreach (FieldInfo field in typeof(aaAnimationDataType).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (type.Equals(field.GetValue(null)))
                    return field.Name;
            }
            return type.ToString();
        }

        private void OnTabButtonClick(object sender, EventArgs e)
        {
            IAnimationControl control = m_tabs[(aaAnimationDataType)((Control)sender).Tag];
            // Clicking the tab already shown does nothing, so the control is not reloaded and
            // keeps its edits.
            if (control == m_currentControl)
                return;
            ShowControl(control);
            // The new control is initialized, then loaded from the animation and, when there is
            // one, from its graphic element.
            control.Initialize(m_animationEditor, m_animation);
            control.LoadData();
            if (m_animation != null)
                control.LoadGraphicElementData(m_animation.GraphicElement);
        }

        /// <summary>
        /// With tabs Undefined, Analog and Discrete and an animation of type Discrete, the Discrete
        /// control is chosen; with a type not in the map, the Undefined one.
        /// </summary>
        private IAnimationControl SelectControl(aaAnimation animation)
        {
            if (m_tabs.Count == 0)
                return null;
            IAnimationControl control;
            if (animation != null && m_tabs.TryGetValue(animation.AnimationDataType, out control))
                return control;
            // Undefined is only a fallback when several controls are listed; a single control is
            // returned by the loop below whatever its key.
            if (m_tabs.Count > 1 && m_tabs.TryGetValue(aaAnimationDataType.Undefined, out control))
                return control;
            // Returns the first value the map's enumeration yields.
            foreach (IAnimationControl first in m_tabs.Values)
                return first;
            return null;
        }

        private void ShowControl(IAnimationControl control)
        {
            // Showing the same control again does nothing, so it is not removed and added once
            // more.
            if (control == m_currentControl)
                return;
            // The old control is only removed from the page, not disposed; it stays in the map for
            // reuse and is freed in Dispose.
            if (m_currentControl != null)
                Controls.Remove(m_currentControl.AnimationControl);
            m_currentControl = control;
            if (control != null)
            {
                control.AnimationControl.Dock = DockStyle.Fill;
                Controls.Add(control.AnimationControl);
                // Brought to front so that it is docked after the button panel and fills what is
                // left.
                control.AnimationControl.BringToFront();
            }
            if (m_tabButtons != null)
            {
                // Checks only the button mapped to the shown control; with no control all are
                // unchecked.
                foreach (RadioButton button in m_tabButtons.Controls)
                    button.Checked = control != null && m_tabs[(aaAnimationDataType)button.Tag] == control;
            }
        }

        public virtual void LoadData()
        {
            if (m_currentControl != null)
                m_currentControl.LoadData();
        }

        public virtual void SaveData()
        {
            if (m_currentControl != null)
                m_currentControl.SaveData();
            // A page with a tab per data type gives the animation the type of the tab shown.
            if (m_tabButtons != null && m_animation != null)
            {
                // Finds the key of the shown control; a control listed only under Undefined leaves
                // the animation's type as it was.
                foreach (KeyValuePair<aaAnimationDataType, IAnimationControl> tab in m_tabs)
                {
                    if (tab.Value == m_currentControl && tab.Key != aaAnimationDataType.Undefined)
                        m_animation.AnimationDataType = tab.Key;
                }
            }
        }

        public virtual void SaveVariables()
        {
            if (m_currentControl != null)
                m_currentControl.SaveVariables();
        }

        public virtual void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            if (m_currentControl != null)
                m_currentControl.LoadGraphicElementData(graphicElement);
        }

        public virtual void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            if (m_currentControl != null)
                m_currentControl.SaveGraphicElementData(graphicElement);
        }

        public virtual void UpdateErrorStatus()
        {
            if (m_currentControl != null)
                m_currentControl.UpdateErrorStatus();
        }

        public virtual void UpdateThemeColors()
        {
            if (m_currentControl != null)
                m_currentControl.UpdateThemeColors();
        }

        public Control AnimationPage
        {
            get { return this; }
        }

        public IAnimationControl CurrentControl
        {
            get { return m_currentControl; }
        }

        /// <summary>
        /// Controls not shown are not children of the page, so they are disposed here; setting the
        /// map to null makes a second call skip this.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_tabs != null)
            {
                foreach (IAnimationControl control in m_tabs.Values)
                {
                    if (control != m_currentControl)
                        control.AnimationControl.Dispose();
                }
                m_tabs = null;
            }
            base.Dispose(disposing);
        }
    }
}
