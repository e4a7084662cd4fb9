/*
 * Undo unit that restores a shape's control points, the expression strings of its point animation
 * and, for a connector, its AutoUpdatePath flag. Do records the current values, writes the stored
 * ones and registers a new command that holds the recorded values as the inverse step. A
 * try/finally resumes the element's property change events even if a setter throws.
 */
using System.Drawing;

namespace ElleLix.Visualization.GraphicLibrary
{
    internal class aaControlPointsCommand : aaBaseUndoUnit
    {
        private aaGraphicElement m_graphicElement;
        private PointF[] m_originalControlPoints;
        private string[] m_originalPointExpressions;
        private bool m_originalAutoUpdatePath;

        /// <summary>
        /// Use this overload when the AutoUpdatePath state must be kept. The four-argument overload
        /// leaves m_originalAutoUpdatePath false, so applying such a command to a connector sets
        /// AutoUpdatePath to false.
        /// </summary>
        internal aaControlPointsCommand(aaGraphicElement graphicElement, PointF[] originalControlPoints,
            string[] originalPointExpressions, bool originalAutoUpdatePath, string description)
            : this(graphicElement, originalControlPoints, originalPointExpressions, description)
        {
            m_originalAutoUpdatePath = originalAutoUpdatePath;
        }

        internal aaControlPointsCommand(aaGraphicElement graphicElement, PointF[] originalControlPoints, 
            string[] originalPointExpressions, string description)
            : base(description)
        {
            m_graphicElement = graphicElement;
            m_originalControlPoints = originalControlPoints;
            m_originalPointExpressions = originalPointExpressions;
        }

        public override bool Do(aaUndoManager pUndoManager)
        {
            // For a null element, or one that does not implement IControlPointShape, Do does
            // nothing and returns true.
            IControlPointShape controlPointShape = m_graphicElement as IControlPointShape;
            if (controlPointShape != null)
            {
                m_graphicElement.SuspendPropertyChangeEvents();
                try
                {
                    bool currentAutoUpdatePath = false;
                    aaConnector connector = m_graphicElement as aaConnector;
                    if (connector != null)
                    {
                        currentAutoUpdatePath = connector.AutoUpdatePath;
                        connector.AutoUpdatePath = m_originalAutoUpdatePath;
                    }

                    PointF[] currentPointArray = controlPointShape.ControlPoints;

                    aaPointAnimation pointAnimation = m_graphicElement.Animations[aaAnimationType.PointAnimation] as aaPointAnimation;
                    // Stays null when there is no point animation, and the inverse command then
                    // carries null expressions.
                    string[] currentPointExpressions = null;
                    if (pointAnimation != null)
                    {
                        currentPointExpressions = pointAnimation.ExpressionStrings;
                    }

                    // Both old values were read before anything is written, so the inverse command
                    // holds the state from before this step.
                    controlPointShape.ControlPoints = m_originalControlPoints;
                    
                    if (pointAnimation != null)
                    {
                        pointAnimation.ExpressionStrings = m_originalPointExpressions;
                    }

                    if (pUndoManager != null)
                    {
                        aaControlPointsCommand command = new aaControlPointsCommand(m_graphicElement, currentPointArray, 
                            currentPointExpressions, 
                            currentAutoUpdatePath, m_description);

                        if (command != null)
                        {
                            if (pUndoManager.Add(command) == false)
                            {
                                command.Dispose();
                            }
                            command = null;
                        }
                    }
                }
                finally
                {
                    if (m_graphicElement != null)
                    {
                        m_graphicElement.ResumePropertyChangeEvents();
                    }
                }
            }
            return true;
        }

    }
}
