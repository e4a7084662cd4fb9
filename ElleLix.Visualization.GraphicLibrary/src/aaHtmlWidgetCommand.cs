/*
 * Undo unit that restores one named property of an HTML widget control. Do reads the property's
 * current value by name, writes the stored value, refreshes the widget attributes and registers a
 * command that holds the previous value, so undo and redo alternate between the two values.
 * Property change events stay suspended until the finally block runs, even if a step throws.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace ElleLix.Visualization.GraphicLibrary
{
    internal class aaHtmlWidgetCommand : aaBaseUndoUnit
    {
        protected object m_originialValue;
        protected string m_propertyName = string.Empty;
        protected aaGraphicElement m_graphicElement;

        #region Constructors and Destructors

        internal aaHtmlWidgetCommand(aaGraphicElement graphicElement, String propName, Object propValue, string description)
            : base(description)
        {
            // Rejects a null element and a null or empty property name, because Do looks the
            // property up by that name.
            if (graphicElement == null || propName == null || propName == string.Empty)
                throw new ArgumentException("aaHtmlWidgetCommand constructor called with invalid values.");
            m_graphicElement = graphicElement;

            m_originialValue = propValue;
            m_propertyName = propName;
        }

        ~aaHtmlWidgetCommand() // did not override finalize since no un-managed/unsafe resource used
        {
            aaVisLogger.LogDisposeError(GetType());
        }
        #endregion

        #region Methods

        public override void Dispose()
        {
            m_graphicElement = null;
            m_originialValue = null;
            base.Dispose();
        }

        public override bool Do(aaUndoManager undoManager)
        {
            // For any element that is not an aaHtmlWidgetControl, Do does nothing and still
            // returns true.
            ElleLix.Visualization.GraphicLibrary.CommonControls.aaHtmlWidgetControl graphicElement = m_graphicElement as ElleLix.Visualization.GraphicLibrary.CommonControls.aaHtmlWidgetControl;
            if (graphicElement != null)
            {
                graphicElement.SuspendPropertyChangeEvents();
                try
                {
                    Object currentObject = graphicElement.GetPropertyValue(m_propertyName);

                    // The value is set before UpdateWidgetAttributes runs, so the refresh sees the
                    // restored value.
                    graphicElement.SetPropertyValue(m_propertyName, m_originialValue);
                    
                    //for html widget specific call added
                    graphicElement.UpdateWidgetAttributes();

                    if (undoManager != null)
                    {
                        aaHtmlWidgetCommand command = new aaHtmlWidgetCommand(m_graphicElement, m_propertyName, currentObject, m_description);
                        if (command != null)
                        {
                            if (undoManager.Add(command) == false)
                            {
                                command.Dispose();
                            }
                            command = null;
                        }
                    }
                }
                finally
                {
                    graphicElement.ResumePropertyChangeEvents();
                    graphicElement = null;
                }
            }
            return true;
        }
        #endregion
    }
}
