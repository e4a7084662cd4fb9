using System;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Class that holds a VTQ item for display in an animation's expression edit grid
    /// </summary>
    public class aaExpressionEditHolder
    {
        #region private members

        /// <summary>
        /// Expression that this class holds
        /// </summary>
        private aaExpression m_expression;

        /// <summary>
        /// Animation Editor in which this class is currently being shown
        /// </summary>
        private IAnimationEditor m_animationEditor;

        /// <summary>
        /// Set by the constructors from the caller. The copy constructor shares this parent control
        /// with the source holder rather than copying it.
        /// </summary>
        public aaDataStatusControl m_parentControl;

        /// <summary>
        /// Flag that stores if the current VTQ item has an error ascociated with it or not
        /// </summary>
        private bool m_hasError = true;

        #endregion private members


        #region Constructors/Destructors

        /// <summary>
        /// This is the constructor for the expressiong edit holding class
        /// </summary>
        /// <param name="site">Animation Editor in which this class will be hosted</param>
        public aaExpressionEditHolder(IAnimationEditor site, aaDataStatusControl parent)
        {
            // Starts with a new empty expression. HasError keeps its initial true until a
            // validation result is stored.
            m_expression = new aaExpression();
            m_animationEditor = site;
            m_parentControl = parent;
        }

        /// <summary>
        /// This is the copy constructor for the expression edit holdding class
        /// </summary>
        /// <param name="expressionEditHolder">The source of the copy</param>
        public aaExpressionEditHolder(aaExpressionEditHolder expressionEditHolder)
        {
            // The editor and parent control are shared with the source. Only the expression is
            // cloned, so disposing either holder leaves the other's expression in place.
            m_animationEditor = expressionEditHolder.m_animationEditor;
            m_parentControl = expressionEditHolder.m_parentControl;
            if (expressionEditHolder.m_expression != null)
            {
                // A null source expression leaves this holder's expression null too.
                // ExpressionString then reads as empty and ignores writes.
                m_expression = expressionEditHolder.m_expression.Clone() as aaExpression;
            }
            m_hasError = expressionEditHolder.m_hasError;
        }

        /// <summary>
        /// This is the constructor for the expressiong edit holding class
        /// </summary>
        /// <param name="expression">The expression that this class will hold</param>
        /// <param name="site">Animation Editor in which this class will be hosted</param>
        public aaExpressionEditHolder(aaExpression expression, IAnimationEditor site,
            aaDataStatusControl parent)
        {
            // The caller keeps its own expression and this holder owns the clone. A null
            // expression leaves the holder empty, and HasError stays true.
            if (expression != null)
            {
                m_expression = expression.Clone() as aaExpression;
            }
            m_animationEditor = site;
            m_parentControl = parent;
        }

        /// <summary>
        /// This method is called when we want to clean up our memory before destruction
        /// </summary>
        public void Dispose()
        {
            // Only the held expression is released here. The editor and parent control belong to
            // the caller.
            if (m_expression != null)
            {
                m_expression.Dispose();
                m_expression = null;
            }
            // Suppressing finalization means the finalizer below runs only for holders that were
            // never disposed, and it only logs that.
            GC.SuppressFinalize(this);
        }

        ~aaExpressionEditHolder()
        {
            aaVisLogger.LogDisposeError(GetType());
        }

        #endregion Constructors/Destructors


        #region Properties


        /// <summary>
        /// Gets or sets the expression associated with this VTQ item
        /// </summary>
        public aaExpression Expression
        {
            get
            {
                return m_expression;
            }
            set
            {
                // The holder owns its expression, so replacing it disposes the old one first.
                // Callers must not keep using the previous instance.
                if (m_expression != null && !ReferenceEquals(m_expression, value))
                {
                    m_expression.Dispose();
                    m_expression = null;
                }
                m_expression = value;
            }
        }

        /// <summary>
        /// Gets or sets the expression string associated with this VTQ item
        /// </summary>
        public string ExpressionString
        {
            get
            {
                if (m_expression != null)
                {
                    return m_expression.ExpressionString;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // With no expression held, the new string is dropped silently.
                if (m_expression != null)
                {
                    m_expression.ExpressionString = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a flag that indicates if the expression results in an error 
        /// when validated
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        internal bool HasError
        {
            get
            {
                return m_hasError;
            }
            set
            {
                m_hasError = value;
            }
        }

        #endregion Properties
    }
}
