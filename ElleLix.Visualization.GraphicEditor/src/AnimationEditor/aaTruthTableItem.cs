using System;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// The aaTruthTableItem represents a row in the aaTruthTable Data Grid.
	/// It holds the expression and the operator that is used for the animation.
	/// </summary>
	public class aaTruthTableItem
	{
		/// <summary>
		/// The list of operators...
		/// </summary>
		public static readonly string[]   OpList = new string [] {"", "<", "<=", "=", ">=", ">" };
		#region Constructors
		/// <summary>
		/// The expression is cloned. A null expression leaves the field null, so ExpressionString
		/// then reads "Empty".
		/// </summary>
		internal aaTruthTableItem(aaExpression p_expression, aaBreakpointOperator p_operator)
		{
			if (p_expression != null)
			{
				m_expression = p_expression.Clone() as aaExpression;
			}
			m_operator = p_operator;
		}

		public aaTruthTableItem()
		{
			m_expression = new aaExpression();
			m_operator = aaBreakpointOperator.LessThan;
		}

		public aaTruthTableItem( aaTruthTableItem p_truthTableItem)
		{
			if (p_truthTableItem != null)
			{
				if (p_truthTableItem.m_expression != null)
				{
					m_expression = p_truthTableItem.m_expression.Clone() as aaExpression;
				}
				m_operator = p_truthTableItem.m_operator;
			}
		}

		/// <summary>
		/// Non-Boolean types keep the LessThan operator set by the chained parameterless
		/// constructor.
		/// </summary>
		public aaTruthTableItem( aaDataType type) : this()
		{
			// A boolean truth table item compares with the equal operator.
			if (type == aaDataType.Boolean)
			{
				m_operator = aaBreakpointOperator.Equal;
			}

		}
		#endregion



		#region Public Methods
		/// <summary>
		/// Call Dispose on all owned members.
		/// NOTE: Should be implemented such that
		/// Calling Dispose multiple times has no ill effect.
		/// </summary>
		public virtual void Dispose()
		{
			if( m_expression != null)
			{
				m_expression.Dispose();
				m_expression = null;
			}
			// With finalization suppressed, the logging finalizer runs only for items that were
			// never disposed. Subclasses call this first, and it covers the whole object.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizer to ensure allocated memory is freed and dispose is called if needed.
		/// </summary>
		~aaTruthTableItem()
		{
			// call aaVisLogger to log dispose error
			aaVisLogger.LogDisposeError(GetType());
		}

		/// <summary>
		/// Get or Set the underlying aaExpression object!
		/// </summary>
		public aaExpression Expression
		{
			get
			{
				return m_expression;
			}
			set
			{
				// The previous expression is disposed before the new one is taken. Null is
				// accepted and clears the expression.
				if (m_expression != null)
				{
					m_expression.Dispose();
					m_expression = null;
				}
				m_expression = value;
			}
		}

        /// <summary>
        /// Strong typed form of the Expression property.  
        /// Note it internally uses the aaExpression object, thus
        /// the data type checking semantics are identical to that of 
        /// the aaExpression.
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
                    return "Empty";
                }
            }
            set
            {
                if (m_expression != null)
                {
                    // Ignored when there is no expression object.
                    m_expression.ExpressionString = value;
				}
            }
        }

        /// <summary>
		/// Underlying Breakpoint operator as an enumeration.
        /// </summary>
        internal aaBreakpointOperator TruthTableOperator
        {
            get
            {
                return m_operator;
            }
            set
            {
                m_operator = value;
            }
        }

        /// <summary>
        /// Strong typed form of the TruthTableOperator property.  The underlying
        /// value is accessed from the OpList, depending on the integral value
        /// of the Breakpoint operator attribute.
        /// </summary>
        public string TruthTableOperatorString
        {
            get
            {
                // The OpList order must match the integral values of aaBreakpointOperator, since
                // the value is used as a direct index.
                return OpList[(int) m_operator];
            }

            set
            {
                // Now its time to cycle through the OpList and get the index!
                int index = 0;
                for (int i = 0; i < OpList.Length; i++)
                {
                    if (OpList[i] == value)
                    {
                        index = i;
                    }
                }

                // Index 0 doubles as "not found", so an empty or unknown string leaves the
                // operator unchanged. Example: "<=" gives index 2.
                if (index > 0)
                {
                    m_operator = (aaBreakpointOperator) index;
                }
            }
        }
		#endregion

		#region Class Data
		protected aaExpression m_expression = null;
		internal aaBreakpointOperator m_operator = aaBreakpointOperator.LessThan;
		#endregion
	}
}
