/*
 * Configures and evaluates an animation that changes a graphic element's fill, line or text color
 * from one expression's value. In Discrete mode Evaluate reads the value as a Boolean into
 * m_bBoolData alongside a true and a false color; in Analog mode it compares the value against
 * parallel arrays of breakpoint expressions, operators and colors and stores the first matching
 * row in m_foundIndex. Startup subscribes external-tag expressions, OnShow and OnHide register and
 * unregister them, and Shutdown unsubscribes them. Save and Load persist the configuration in
 * binary and XML, and UpdateDefaults copies the element's style into colors flagged to use the
 * default.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.Text;

using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;
using ElleLix.Visualization.GraphicScriptTypes;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using ElleLix.Visualization.GraphicLibraryInternal;

namespace ElleLix.Visualization.GraphicLibrary
{
	public abstract partial class aaColorChangeAnimation : aaAnimation
    {
        /// <summary>
        /// Creates the main expression before SetDefaultValues runs, because SetDefaultValues
        /// writes to m_expression and would throw on null. When initializeDefaultValues is false
        /// the breakpoint arrays stay null, so Expressions returns only the main expression and the
        /// Analog loops skip their work until a load or SetBreakPointsAndColors fills them. The
        /// true and false colors start as white and black whichever way the flag is set.
        /// </summary>
        internal aaColorChangeAnimation(aaGraphicElement graphicElement, bool initializeDefaultValues)
            : base(graphicElement)
		{
            m_expression = new aaExpression();
            m_expression.ExpectedExpressionOrReference = true;

            if (initializeDefaultValues)
            {
                SetDefaultValues();
            }

            // These colors are created after SetDefaultValues, so they are present in both
            // constructor paths, and both use-default flags start false so UpdateDefaults leaves
            // them alone until a caller or a load sets the flags.
            m_trueColor = new aaFillStyle(aaColor.White);
            m_trueColorUseDefault = false;
            m_falseColor = new aaFillStyle(aaColor.Black);
            m_falseColorUseDefault = false;

            // m_groupElement is kept only when the element is an aaGroup that is not also an
            // aaPath; for every other element, and for a null element, it stays null.
            if ((m_graphicElement!=null) && (m_graphicElement is aaGroup) && !(m_graphicElement is aaPath))
            {
                m_groupElement = m_graphicElement as aaGroup;
            }
            

		}

		/// <summary>
		/// Runs only when the garbage collector finalizes the object, and then passes the concrete
		/// type to LogDisposeError; it releases nothing itself.
		/// </summary>
		~aaColorChangeAnimation( )
		{
            aaVisLogger.LogDisposeError(this.GetType());
		}

        /// <summary>
        /// Builds a one-row table: one empty breakpoint expression, operator LessThan, a black
        /// color, a false use-default flag, and data type Double, while the mode itself becomes
        /// Discrete. All four arrays are sized from m_breakpointCount so they stay parallel;
        /// Evaluate, Save, UpdateDefaults and the XML writer index them together by row.
        /// m_expression must already exist when this runs.
        /// </summary>
        private void SetDefaultValues()
        {
            m_colorChangeType = aaColorChangeType.Discrete;
            m_expression.ExpectedExpressionOrReference = true;
            m_breakpointCount = 1;
            m_breakpointExpressions = new aaExpression[m_breakpointCount];
            for (int i = 0; i < m_breakpointCount; i++)
            {
                m_breakpointExpressions[i] = new aaExpression();
            }
            m_breakpointOperator = new aaBreakpointOperator[m_breakpointCount];
            for (int i = 0; i < m_breakpointCount; i++)
            {
                m_breakpointOperator[i] = aaBreakpointOperator.None;
                m_breakpointOperator[i] = aaBreakpointOperator.LessThan;
            }
            m_breakpointColors = new aaFillStyle[m_breakpointCount];
            for (int i = 0; i < m_breakpointCount; i++)
            {
                m_breakpointColors[i] = new aaFillStyle(aaColor.Black);
            }
            m_breakpointColorsUseDefault = new bool[m_breakpointCount];
            for (int i = 0; i < m_breakpointCount; i++)
            {
                m_breakpointColorsUseDefault[i] = false;
            }
            m_dataType = aaDataType.Double;
        }

        /// <summary>
        /// Releases the base animation first and then this class's expressions and fill styles
        /// through InternalDispose.
        /// </summary>
        public override void Dispose( )
		{
            base.Dispose();
            InternalDispose();
        }

        /// <summary>
        /// Disposes and nulls every owned expression and fill style, including each breakpoint
        /// element, and drops the operator and value arrays. It is shared by Dispose, the reset
        /// method, every binary load and SetupTestCode, which rebuild state after it, so code
        /// between this call and the rebuild must tolerate null expression and color fields.
        /// m_breakpointColorsUseDefault and m_breakpointCount are left as they are.
        /// </summary>
        private void InternalDispose()
        {
            if (m_expression != null)
            {
                m_expression.Dispose();
                m_expression = null;
            }

            if(m_trueColor != null)
            {
                m_trueColor.Dispose();
                m_trueColor = null;
            }

            if(m_falseColor != null)
            {
                m_falseColor.Dispose();
                m_falseColor = null;
            }

            if (m_defaultFillStyle != null)
            {
                m_defaultFillStyle.Dispose();
                m_defaultFillStyle = null;
            }           

            // Each breakpoint slot is checked for null because XML loading can leave a row without
            // an expression.
            if (m_breakpointExpressions != null)
            {
                int nCount = m_breakpointExpressions.Length;
                for (int i=0; i<nCount; i++)
                {
                    if (m_breakpointExpressions[i] != null)
                    {
                        m_breakpointExpressions[i].Dispose();
                        m_breakpointExpressions[i] = null;
                    }
                }
                m_breakpointExpressions = null;
            }

            if (m_breakpointOperator != null)
            {
                m_breakpointOperator= null;
            }

            if (m_breakpointValues != null)
            {
                m_breakpointValues = null;
            }

            if (m_breakpointColors != null)
            {
                int nCount = m_breakpointColors.Length;
                for (int i=0; i<nCount; i++)
                {
                    if (m_breakpointColors[i] != null)
                    {
                        m_breakpointColors[i].Dispose();
                        m_breakpointColors[i] = null;
                    }
                }
                m_breakpointColors = null;
            }
        }

        /// <summary>
        /// Appends to the base description either the expression string in double quotes,
        /// introduced by the Animation.ConfgFor fragment, or the Animation.NoExpression fragment
        /// when the expression is null or its string is empty, each closed by the dot and space
        /// fragments. Truth-table animations then append the Animation.TruthTable text formatted
        /// with m_breakpointCount as the first argument and the localized name of m_dataType as the
        /// second, for example 3 and the Double name.
        /// </summary>
        public override String DescriptionText
        {
            get
            {
                String description = base.DescriptionText + aaGraphicLibraryResource.GetString("Animation.Space");
                if ((Expression != null) && Expression.ExpressionString.Length > 0)
                {
                    description = description + aaGraphicLibraryResource.GetString("Animation.ConfgFor")
                                                + aaGraphicLibraryResource.GetString("Animation.Space");
                    description = description + " \"" + Expression.ExpressionString + "\""
                                                + aaGraphicLibraryResource.GetString("Animation.Dot")
                                                + aaGraphicLibraryResource.GetString("Animation.Space");
                }
                else
                {
                    description = description + aaGraphicLibraryResource.GetString("Animation.NoExpression")
                                                + aaGraphicLibraryResource.GetString("Animation.Dot")
                                                + aaGraphicLibraryResource.GetString("Animation.Space");
                }

                if (m_animationDataType == aaAnimationDataType.TruthTable)
                {
                    description += String.Format(aaGraphicLibraryResource.GetString("Animation.TruthTable"),
                                                m_breakpointCount,
                                                aaData.GetResourceString(m_dataType));
                }
                return description; 
            }
        }

        /// <summary>
        /// Switching modes marks the owning container modified but keeps both color sets in place;
        /// Discrete uses m_trueColor and m_falseColor, Analog the breakpoint arrays, and Save
        /// writes only the set that matches the mode at save time.
        /// </summary>
        public aaColorChangeType ColorChangeType
        {
            get
            {
                return m_colorChangeType;
            }
            set
            {
                // The container is marked modified on every assignment, even when the new value
                // equals the current one.
                if ((m_graphicElement != null) && (m_graphicElement.m_container != null))
                {
                    m_graphicElement.m_container.IsModified = true;
                }
                m_colorChangeType = value;
            }
        }

        /// <summary>
        /// The setter marks the container modified and disposes the current expression before
        /// storing value, so the previous instance must not be used afterwards. The animation owns
        /// the new expression from then on and disposes it in InternalDispose.
        /// </summary>
        internal aaExpression Expression
        {
            get
            {
                return m_expression;
            }
            set
            {
                if ((m_graphicElement != null) && (m_graphicElement.m_container != null))
                {
                    m_graphicElement.m_container.IsModified = true;
                }
                if (m_expression != null)
                {
                    m_expression.Dispose();
                }
                m_expression = value;
            }
        }

        /// <summary>
        /// Narrows m_breakpointCount to a byte; SetBreakPointsAndColors accepts only counts from 1
        /// to 100 in its range-checked overloads, which fit.
        /// </summary>
        public byte BreakpointCount
        {
            get
            {
                return (byte) m_breakpointCount;
            }
        }

        /// <summary>
        /// These getters return the live arrays rather than copies, so edits made through them
        /// change the animation directly and must keep all four arrays as long as BreakpointCount;
        /// UpdateDefaults skips the Analog update when the lengths disagree.
        /// </summary>
        public aaExpression[] BreakpointExpressions
        {
            get
            {
                return m_breakpointExpressions;
            }
        }

        public aaFillStyle[] BreakpointColors
        {
            get
            {
                return m_breakpointColors;
            }
        }

        public bool[] BreakpointColorsUseDefault
        {
            get
            {
                return m_breakpointColorsUseDefault;
            }
        }

        public aaBreakpointOperator[]  BreakpointOperators
        {
            get
            {
                return m_breakpointOperator;
            }
        }

        /// <summary>
        /// Unlike the color and mode setters, the use-default flags do not mark the container
        /// modified. When a flag is true, UpdateDefaults and UpdateDefaultValues replace the
        /// matching color with a clone of DefaultFillStyle.
        /// </summary>
        public bool TrueColorUseDefault
        {
            get { return m_trueColorUseDefault; }
            set { m_trueColorUseDefault = value; }
        }

        public bool FalseColorUseDefault
        {
            get { return m_falseColorUseDefault; }
            set { m_falseColorUseDefault = value; }
        }

#region XML node and element names

        /// <summary>
        /// These names form the XML layout that the XML loader reads back, so renaming any of them
        /// stops existing documents from loading that part. BreakPoint names the element holding a
        /// truth-table row's expression, and UseDefaultFillStyle is an attribute on each row's
        /// Color element.
        /// </summary>
        const string m_xmlElement_ColorChangeExpression = "AnimationExpression";
        const string m_xmlElement_Expression = "BreakPoint";
        const string m_xmlElement_ColorChangeType = "ColorChangeType";

        const string m_xmlAttribute_UseDefaultFillStyle = "UseDefaultFillStyle";

        const string m_xmlElement_Operator = "Operator";
        const string m_xmlElement_Color = "Color";
        const string m_xmlElement_TrueColor = "TrueColor";
        const string m_xmlElement_TrueColorUseDefault = "TrueColorUseDefault";
        const string m_xmlElement_FalseColor = "FalseColor";
        const string m_xmlElement_FalseColorUseDefault = "FalseColorUseDefault";

        const string m_xmlAttribute_DataType = "DataType";
        const string m_xmlAttribute_IgnoreCase = "IgnoreCase";

        const string m_xmlElement_TruthTableBreakPoints = "TruthTableBreakPoints";
        const string m_xmlElement_TruthTableRow = "TruthTableRow";

#endregion

        /// <summary>
        /// Affects only the String and NumericString comparisons in Evaluate; it starts true and is
        /// stored with Analog tables in both the binary and XML formats.
        /// </summary>
        internal bool IgnoreCase
        {
            get { return m_ignoreCase; }
            set { m_ignoreCase = value; }
        }

        /// <summary>
        /// The setter disposes the current style only when a different instance is assigned, so
        /// assigning the same object again keeps it alive; the animation then owns value and
        /// disposes it in InternalDispose.
        /// </summary>
        public aaFillStyle TrueColor
        {
            get
            {
                return m_trueColor;
            }
            set
            {
                if ((m_trueColor != null) && (m_trueColor != value))
                {
                    m_trueColor.Dispose();
                }
                if ((m_graphicElement != null) && (m_graphicElement.m_container != null))
                {
                    m_graphicElement.m_container.IsModified = true;
                }
                m_trueColor = value;
            }
        }

        /// <summary>
        /// Follows the same dispose-then-take-ownership rule as TrueColor and also marks the
        /// container modified.
        /// </summary>
        public aaFillStyle FalseColor
        {
            get
            {
                return m_falseColor;
            }
            set
            {
                if ((m_falseColor != null) && (m_falseColor != value))
                {
                    m_falseColor.Dispose();
                }
                if ((m_graphicElement != null) && (m_graphicElement.m_container != null))
                {
                    m_graphicElement.m_container.IsModified = true;
                }
                m_falseColor = value;
            }
        }

        /// <summary>
        /// Returns the main expression alone in Discrete mode or when no breakpoint table exists;
        /// otherwise it puts it in front of the breakpoint expressions, so three breakpoints give a
        /// four-element array with the main expression at index 0. A new array is built on every
        /// call, but its elements are the live expression objects.
        /// </summary>
        public override aaExpression[] Expressions
        {
            get
            {
                if ((m_colorChangeType == aaColorChangeType.Discrete) || (m_breakpointExpressions == null))
                {
                    return new aaExpression[]{m_expression};
                }
                else
                {
                    aaExpression[] expressions = new aaExpression[m_breakpointExpressions.Length+1];
                    expressions[0] = m_expression; 
                    int numOfExpressions = m_breakpointExpressions.Length;
                    for (int i=0; i<numOfExpressions; i++)
                    {
                        expressions[i+1] = m_breakpointExpressions[i];
                    }
                    return expressions;
                }
            }
        }

        /// <summary>
        /// The getter prefers the element's merged named style for the animation Type: fill color,
        /// line color or text style. Only when there is no element, the type is none of those
        /// three, or the merged style is null does it fall back to m_defaultFillStyle. Because the
        /// result can belong to the element, callers clone it before storing, as UpdateDefaults
        /// does.
        /// </summary>
        public aaFillStyle DefaultFillStyle
        {
            get
            {
                if (m_graphicElement != null)
                {
                    //Explicit expressions for each animation
                    aaAnimationType type = Type;

                    aaFillStyle fillStyle = null;
                    if (type == aaAnimationType.FillChangeColor)
                    {
                        fillStyle = m_graphicElement.MergedNamedStyleFillColor;
                       
                    }
                    else if (type == aaAnimationType.LineChangeColor)
                    {
                        fillStyle = m_graphicElement.MergedNamedStyleLineColor;
                    }
                    else if (type == aaAnimationType.TextChangeColor)
                    {
                        fillStyle = m_graphicElement.MergedNamedStyleTextStyle;
                    }

                    if (fillStyle != null)
                    {
                        return fillStyle;
                    }
                }
                return m_defaultFillStyle;
            }
            // Disposes the previous stored default before taking value; this changes only the
            // fallback, never the element's merged style that the getter returns first.
            set
            {
                if (m_defaultFillStyle != null)
                {
                    m_defaultFillStyle.Dispose();
                    m_defaultFillStyle = null;
                }
                m_defaultFillStyle = value;
            }
        }

        /// <summary>
        /// Selects how Evaluate reads the main and breakpoint values and which comparison it
        /// applies, and which expected data type Startup gives the expressions. Setting it does not
        /// mark the container modified.
        /// </summary>
        public  aaDataType DataType
        {
            get
            {
                return m_dataType;
            }
            set
            {
                m_dataType = value;
            }
        }

        /// <summary>
        /// Exposes m_hasApplied, which starts false.
        /// </summary>
        internal bool HasApplied
        {
            get
            {
                return this.m_hasApplied;
            }
        }

        /// <summary>
        /// The order matters: InternalDispose nulls m_expression, so a new expression must exist
        /// before SetDefaultValues writes to it. The method then rebuilds the same colors and flags
        /// the constructor sets and resets the base animation last.
        /// </summary>
        public override void ClearConfigurationAndResetDefaultValues()
        {
            InternalDispose();
            m_expression = new aaExpression();
            SetDefaultValues();
            m_trueColor = new aaFillStyle(aaColor.White);
            m_trueColorUseDefault = false;
            m_falseColor = new aaFillStyle(aaColor.Black);
            m_falseColorUseDefault = false;
            base.ClearConfigurationAndResetDefaultValues();
        }

        /// <summary>
        /// Refreshes the stored default from the element's style data through
        /// UpdateDefaultFillStyle and then pushes DefaultFillStyle into every color whose
        /// use-default flag is set. In Analog mode the row update runs only when both the color
        /// array and the flag array have exactly m_breakpointCount entries; with a count of 3 and
        /// flags false, true, false only row 1 is replaced. A null DefaultFillStyle leaves all
        /// colors untouched.
        /// </summary>
        internal virtual void UpdateDefaults()
        {
            UpdateDefaultFillStyle();
            aaFillStyle fillStyle = DefaultFillStyle;
         
            if (fillStyle != null)
            {
                if (m_colorChangeType == aaColorChangeType.Discrete)
                {
                    if (m_trueColorUseDefault == true)
                    {
                        if (m_trueColor != null)
                        {
                            m_trueColor.Dispose();
                            m_trueColor = null;
                        }
                        // Each target gets its own Clone because DefaultFillStyle may be the
                        // element's object or the stored default, and each color here is disposed
                        // independently later.
                        m_trueColor = fillStyle.Clone();
                    }

                    if (m_falseColorUseDefault == true)
                    {
                        if (m_falseColor != null)
                        {
                            m_falseColor.Dispose();
                            m_falseColor = null;
                        }
                        m_falseColor = fillStyle.Clone();
                    }
                }
                else
                {
                    // Any mode other than Discrete takes this branch, matching how the XML code
                    // treats the table.
                    if ((m_breakpointColorsUseDefault != null) && (m_breakpointColorsUseDefault.Length == m_breakpointCount)
                        && (m_breakpointColors != null) && (m_breakpointColors.Length == m_breakpointCount))
                    {
                        for (int i = 0; i < m_breakpointCount; ++i)
                        {

                            if (m_breakpointColorsUseDefault[i] == true)
                            {
                                if (m_breakpointColors[i] != null)
                                {
                                    m_breakpointColors[i].Dispose();
                                    m_breakpointColors[i] = null;
                                }
                                m_breakpointColors[i] = fillStyle.Clone();
                            }
                        }
                    }
                }
            }   
           
        }

        //BI:6457 Update the SelectedNamedStyle for every slected object during startup
        public void UpdateDefaultFillStyle()
        {
            // Reads the raw style object from the element's fill, line or text style data
            // according to Type and stores a clone as the fallback default through the
            // DefaultFillStyle setter, which disposes the previous one. Nothing changes when there
            // is no element, the type is none of the three, or the style data is missing, so the
            // old default remains.
            aaAnimationType type = Type;
            aaFillStyle defaultFillStyle = null;
            if (null != m_graphicElement)
            {
                if (type == aaAnimationType.FillChangeColor)
                {
                    aaFillStyleData fillStyle = m_graphicElement.m_fillStyleData;
                    if (null != fillStyle)
                    {
                        defaultFillStyle = fillStyle.m_fillStyle;
                    }
                }
                else if (type == aaAnimationType.LineChangeColor)
                {
                    aaLineStyleData lineStyle = m_graphicElement.m_lineStyleData;
                    // The line color sits inside the line style data, so both the data and its
                    // nested style must exist before LineColor is read.
                    if ((null != lineStyle) && (null != lineStyle.m_lineStyle))
                    {
                        defaultFillStyle = lineStyle.m_lineStyle.LineColor;
                    }
                }
                else if (type == aaAnimationType.TextChangeColor)
                {
                    aaTextStyleData textStyle = m_graphicElement.m_textStyleData ;
                    if (null != textStyle)
                    {
                        defaultFillStyle = textStyle.m_textStyle;
                    }
                }

                if (null != defaultFillStyle)
                {
                    DefaultFillStyle = defaultFillStyle.Clone();
                }
            }
        }       

        

        /// <summary>
        /// Performs the same propagation as UpdateDefaults without first re-reading the element's
        /// style data, so it uses whatever DefaultFillStyle returns now: the merged named style if
        /// present, otherwise the stored default.
        /// </summary>
        internal virtual void UpdateDefaultValues()
        {

            aaFillStyle fillStyle = DefaultFillStyle;
         
            if (fillStyle != null)
            {
                if (m_colorChangeType == aaColorChangeType.Discrete)
                {
                    if (m_trueColorUseDefault == true)
                    {
                        if (m_trueColor != null)
                        {
                            m_trueColor.Dispose();
                            m_trueColor = null;
                        }
                        m_trueColor = fillStyle.Clone();
                    }

                    if (m_falseColorUseDefault == true)
                    {
                        if (m_falseColor != null)
                        {
                            m_falseColor.Dispose();
                            m_falseColor = null;
                        }
                        m_falseColor = fillStyle.Clone();
                    }
                }
                else
                {
                    if ((m_breakpointColorsUseDefault != null) && (m_breakpointColorsUseDefault.Length == m_breakpointCount)
                        && (m_breakpointColors != null) && (m_breakpointColors.Length == m_breakpointCount))
                    {
                        for (int i = 0; i < m_breakpointCount; ++i)
                        {

                            if (m_breakpointColorsUseDefault[i] == true)
                            {
                                if (m_breakpointColors[i] != null)
                                {
                                    m_breakpointColors[i].Dispose();
                                    m_breakpointColors[i] = null;
                                }
                                m_breakpointColors[i] = fillStyle.Clone();
                            }
                        }
                    }
                }
            }    
        }


        /// <summary>
        /// Validates the count against 1 to 100, then fills in LessThanEqual for every operator and
        /// false for every use-default flag before delegating. A count of 0 or 101 throws
        /// ArgumentOutOfRangeException with the localized range message; a count of 4 produces four
        /// LessThanEqual operators and four false flags.
        /// </summary>
        internal void SetBreakPointsAndColors(int breakpointCount, aaExpression [] breakpointExpressions, aaFillStyle [] breakpointColors)
        {
            // Validate breakpoints
            if ((breakpointCount < 1) || (breakpointCount > 100))
            {
                // The localized messages are fetched on the first failure and cached in static
                // fields shared by all instances, so later failures skip the resource lookup.
                if (m_ColorChangeAnimationBreakPointValidRangeMsg == null)
                {
                    m_ColorChangeAnimationBreakPointValidRangeMsg = aaGraphicLibraryResource.GetString("ColorChangeAnimationBreakPointValidRange");
                }
                throw new ArgumentOutOfRangeException("BreakpointCount", breakpointCount, m_ColorChangeAnimationBreakPointValidRangeMsg);
            }
            bool[] breakpointColorsUseDefault = new bool[breakpointCount];
            aaBreakpointOperator[] breakpointOperators = new aaBreakpointOperator[breakpointCount];
            for (int i = 0; i < breakpointCount; ++i)
            {
                breakpointColorsUseDefault[i] = false;
                breakpointOperators[i] = aaBreakpointOperator.LessThanEqual;
            }
            SetBreakPointsAndColors(breakpointCount, breakpointExpressions, breakpointColors, breakpointOperators, breakpointColorsUseDefault);
        }

        /// <summary>
        /// Same range check as the shorter overload, but the caller supplies the operators and only
        /// the use-default flags default to false. Callers must pass one operator per breakpoint,
        /// since the final overload stores the array without comparing its length to the count.
        /// </summary>
        internal void SetBreakPointsAndColors(int breakpointCount, aaExpression [] breakpointExpressions, aaFillStyle [] breakpointColors, aaBreakpointOperator[] breakpointOperators)
        {
            // Validate breakpoints
            if ((breakpointCount < 1) || (breakpointCount > 100))
            {
                if (m_ColorChangeAnimationBreakPointValidRangeMsg == null)
                {
                    m_ColorChangeAnimationBreakPointValidRangeMsg = aaGraphicLibraryResource.GetString("ColorChangeAnimationBreakPointValidRange");
                }
                throw new ArgumentOutOfRangeException("BreakpointCount", breakpointCount, m_ColorChangeAnimationBreakPointValidRangeMsg);
            }

            bool[] breakpointColorsUseDefault = new bool[breakpointCount];
            for (int i = 0; i < breakpointCount; ++i)
            {
                breakpointColorsUseDefault[i] = false;
            }
            SetBreakPointsAndColors(breakpointCount, breakpointExpressions, breakpointColors, breakpointOperators, breakpointColorsUseDefault);
        }

        /// <summary>
        /// Checks that the expression array exists and matches breakpointCount and that the color
        /// array exists, then releases the current table and adopts the passed arrays by reference.
        /// The animation owns their elements from then on: the next call or InternalDispose
        /// disposes them, so callers must not dispose or reuse them. This overload does not repeat
        /// the 1 to 100 range check, and it stores the count through a byte cast.
        /// </summary>
        internal void SetBreakPointsAndColors(int breakpointCount, aaExpression [] breakpointExpressions, aaFillStyle [] breakpointColors, aaBreakpointOperator[] breakpointOperators, bool[] breakpointColorsUseDefault)
        {
            //Validate breakpointExpressions
            if (breakpointExpressions == null)
            {
                if (m_ColorChangeAnimationBreakPointNotNullMsg == null)
                {
                    m_ColorChangeAnimationBreakPointNotNullMsg = aaGraphicLibraryResource.GetString("ColorChangeAnimationBreakPointNotNull");
                }
                throw new ArgumentException(m_ColorChangeAnimationBreakPointNotNullMsg);
            }
            if (breakpointExpressions.Length != breakpointCount)
            {
                if (m_ColorChangeAnimationBreakPointLengthNotMatchMsg == null)
                {
                    m_ColorChangeAnimationBreakPointLengthNotMatchMsg = aaGraphicLibraryResource.GetString("ColorChangeAnimationBreakPointLengthNotMatch");
                }
                throw new ArgumentException(m_ColorChangeAnimationBreakPointLengthNotMatchMsg);
            }
            if (breakpointColors == null)
            {
                if (m_ColorChangeAnimationBreakPointColorsNotNullMsg == null)
                {
                    m_ColorChangeAnimationBreakPointColorsNotNullMsg = aaGraphicLibraryResource.GetString("ColorChangeAnimationBreakPointColorsNotNull");
                }
                throw new ArgumentException(m_ColorChangeAnimationBreakPointColorsNotNullMsg);
            }

            // Release existing breakpoints
            if (m_breakpointExpressions != null)
            {
                for (int i = 0; i < m_breakpointCount; ++i)
                {
                    if (m_breakpointExpressions[i] != null)
                    {
                        m_breakpointExpressions[i].Dispose();
                    }
                }
            }
            m_breakpointOperator = null;
            m_breakpointColorsUseDefault = null;
            if (m_breakpointColors != null)
            {
                int count = m_breakpointColors.Length;
                for (int i = 0; i < count; ++i)
                {
                    if (m_breakpointColors[i] != null)
                    {
                        m_breakpointColors[i].Dispose();
                    }
                }
            }

            m_breakpointCount = (byte) breakpointCount;
            m_breakpointExpressions = breakpointExpressions;
            m_breakpointColors = breakpointColors;
            m_breakpointOperator = breakpointOperators;
            m_breakpointColorsUseDefault = breakpointColorsUseDefault;
        }



        /// <summary>
        /// Adds the references used by the main expression and by each non-null breakpoint
        /// expression to ReferenceList, tagging each with this animation's DisplayName and
        /// RequiredType.UNKNOWN; the three trailing string arguments are passed empty.
        /// </summary>
        internal override void GetConfiguredReferences(ref aaReferenceList ReferenceList, aaGraphicElement OwningElement)
        {

            if (m_expression != null)
            {
                RequiredType requiredType = RequiredType.UNKNOWN;
                m_expression.GetConfiguredReferences(ref ReferenceList, requiredType, OwningElement, this.DisplayName, "", "", "");
            }

            if (m_breakpointExpressions != null)
            {
                int count = m_breakpointExpressions.Length;
                for (int i = 0; i < count; ++i)
                {
                    if (m_breakpointExpressions[i] != null)
                    {
                        m_breakpointExpressions[i].GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, OwningElement, this.DisplayName, "", "", "");
                    }
                }
            }
        }

        /// <summary>
        /// An animation whose data type is NotConfigured fails compilation: it adds a formatted
        /// error naming Type when the error list exists, sets m_hasErrors, and returns false
        /// without calling the base compiler. Any other state is compiled by the base class.
        /// </summary>
        public override bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement graphicAttrs, bool ignoreConstants, aaCompiledData compiledData)
        {
            if (this.m_animationDataType == aaAnimationDataType.NotConfigured)
            {
                if (compiledData.Errors != null)
                {
                    String description = String.Format(aaGraphicLibraryResource.GetString("Animation.NotConfigured"), Type.ToString());
                    compiledData.Errors.Add(FormatErrorMessage(description));
                }
                this.m_hasErrors = true;
                return false;
            }
            return base.Compile(compiler, graphicAttrs, ignoreConstants, compiledData);
        }


        //used in compile, will return element style if applicable
        virtual protected aaFillStyle GetElementStyle()
        {
            // Returning null here means ConvertFillToSolidFill leaves Texture and NoFill colors as
            // they are; a derived class that returns a style makes those colors be replaced by a
            // clone of it.
            return null;
        }

        /// <summary>
        /// Row index that Evaluate matched, or -1 when no row matched, the mode is Discrete, or the
        /// search failed; Evaluate resets it to -1 at the start of every call.
        /// </summary>
        protected int m_foundIndex = -1;
        /// <summary>
        /// Writes, after the base data, the mode as Int32 and the main expression. Discrete adds
        /// the true color, false color and the two use-default Booleans. Analog adds the count and,
        /// when it is positive, four length-prefixed arrays in the order expressions, operators as
        /// Int32, colors, use-default Booleans, then the data type as Int32 and the ignore-case
        /// Boolean. LoadLatestVersion reads the same order, so any change here must be mirrored
        /// there.
        /// </summary>
        public override void Save(BinaryWriter w)
        {
            base.Save(w);

            // current version
			w.Write((Int32)m_colorChangeType);
            // Save expects m_expression and, in Discrete mode, both colors to be non-null, since
            // they are written without checks.
            m_expression.Save(w);
            if (m_colorChangeType == aaColorChangeType.Discrete)
            {
                m_trueColor.Save(w);
                m_falseColor.Save(w);
                w.Write(m_trueColorUseDefault);
                w.Write(m_falseColorUseDefault);
            }
            else if (m_colorChangeType == aaColorChangeType.Analog)
            {
                // save version 7.5 analog/breakpoint properties
                w.Write(m_breakpointCount);
                // A zero count writes nothing further, and LoadLatestVersion likewise reads no
                // arrays when the count it reads is not positive.
                if (m_breakpointCount > 0)
                {
                    Int32 count = 0;
                    if (m_breakpointExpressions != null)
                    {
                        count = m_breakpointExpressions.Length;
                    }
                    w.Write(count);
                    for (int i=0; i<count; i++)
                    {
                        m_breakpointExpressions[i].Save(w);
                    }

                    if (m_breakpointOperator != null)
                    {
                        count = m_breakpointOperator.Length;
                    }
                    w.Write(count);
                    for (int i = 0; i < count; i++)
                    {
                        w.Write((Int32)m_breakpointOperator[i]);
                    }

                    if (m_breakpointColors != null)
                    {
                        count = m_breakpointColors.Length;
                    }
                    w.Write(count);
                    for (int i=0; i<count; i++)
                    {
                        m_breakpointColors[i].Save(w);
                    }

                    if (m_breakpointColorsUseDefault != null)
                    {
                        count = m_breakpointColorsUseDefault.Length;
                    }
                    w.Write(count);
                    for (int i = 0; i < count; i++)
                    {
                        w.Write(m_breakpointColorsUseDefault[i]);
                    }

                    //save new data type for taglist
                    w.Write((Int32)m_dataType);
                    w.Write(m_ignoreCase);

                }
            }            
        }

        /// <summary>
        /// Dispatches on the stored graphic version: 78 and later use the current layout, 31 to 77
        /// a layout whose data type is stored one lower, and 2 to 30 and below 2 older layouts
        /// without use-default flags, data type or ignore-case. For example version 40 goes to
        /// LoadVersion3. Afterwards the main expression is again marked as expecting an expression
        /// or reference, as in the constructor.
        /// </summary>
        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            if (graphicVersion >= 78)
            {
                LoadLatestVersion(r, graphicVersion,compiledBinaries);
            }

            else if (graphicVersion >= 31)
            {
                LoadVersion3(r, graphicVersion);
            }
            else if (graphicVersion >= 2)
            {
                LoadVersion2(r, graphicVersion);
            }
            else
            {
                LoadVersion1(r, graphicVersion);
            }

            if (m_expression != null)
            {
                m_expression.ExpectedExpressionOrReference = true;
            }
        }

        /// <summary>
        /// Called only from the load paths and only for common-control elements. Gradient and
        /// pattern fills are turned into a solid color in place; texture and no-fill styles are
        /// swapped for a clone of GetElementStyle when that returns a style, disposing the
        /// original, which is why the parameter is passed by ref. Solid fills and a null style pass
        /// through unchanged.
        /// </summary>
        private void ConvertFillToSolidFill(ref aaFillStyle p_fillStyle)
        {
            //convert gradient or pattern fill to solid fill
            aaFillStyle eleStyle = GetElementStyle();
            if (p_fillStyle != null)
            {
                switch (p_fillStyle.FillType)
                {
                    case aaFillType.Gradient:
                    case aaFillType.Pattern:
                        p_fillStyle.ConvertToSolidColor();
                        break;

                    case aaFillType.Texture:
                    case aaFillType.NoFill:
                        if (eleStyle != null)
                        {
                            p_fillStyle.Dispose();
                            p_fillStyle = eleStyle.Clone();
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Loads the base data, then clears everything through InternalDispose so no earlier
        /// objects survive. Because that leaves m_expression and both colors null, the branches
        /// that construct them straight from the stream are the ones taken. The reads must match
        /// Save field for field; in Analog mode each array takes its length from its own prefix in
        /// the stream, not from m_breakpointCount.
        /// </summary>
        private void LoadLatestVersion(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion,compiledBinaries);

            // clean up existing memory
            InternalDispose();

            m_colorChangeType = (aaColorChangeType)r.ReadInt32();
            if ( m_expression == null)
            {
                m_expression = new aaExpression(r, graphicVersion,compiledBinaries);
            }
            else
            {
                m_expression.Load(r, graphicVersion,compiledBinaries);
            }
            if (m_colorChangeType == aaColorChangeType.Discrete)
            {
                // load discrete properties
                if (m_trueColor != null)
                {
                    m_trueColor.Load(r, graphicVersion);
                }
                else
                {
                    m_trueColor = new aaFillStyle(r, graphicVersion);
                }
                if (m_falseColor != null)
                {
                    m_falseColor.Load(r, graphicVersion);
                }
                else
                {
                    m_falseColor = new aaFillStyle(r, graphicVersion);
                }     
                // For common-control elements both discrete colors are made solid and their
                // transparency is set to 0.
                if (m_graphicElement != null && m_graphicElement is ElleLix.Visualization.GraphicLibrary.CommonControls.aaControlBase)
                {
                    ConvertFillToSolidFill(ref m_trueColor);
                    ConvertFillToSolidFill(ref m_falseColor);

                    m_trueColor.Transparency = 0;
                    m_falseColor.Transparency = 0;
                }      
                    // The two flags follow the colors in the stream, so they must be read after
                    // both fill styles whether or not the conversion above ran.
                    m_trueColorUseDefault = r.ReadBoolean();
                    m_falseColorUseDefault = r.ReadBoolean();
            }
            else if (m_colorChangeType == aaColorChangeType.Analog)
            {
                // load 7.5 analog/breakpoint properties
                m_breakpointCount = r.ReadInt32();
                // The array lengths come from their own prefixes, so a stream with a count of 2
                // but three expressions yields a three-element expression array while
                // m_breakpointCount stays 2.
                if (m_breakpointCount > 0)
                {
                    Int32 count = 0;

                    count = r.ReadInt32();
                    m_breakpointExpressions = new aaExpression[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointExpressions[i] = new aaExpression();
                        m_breakpointExpressions[i].Load(r, graphicVersion,compiledBinaries);
                    }
                    count = r.ReadInt32();
                    m_breakpointOperator = new aaBreakpointOperator[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointOperator[i] = (aaBreakpointOperator)r.ReadInt32();
                    }

                    count = r.ReadInt32();
                    m_breakpointColors = new aaFillStyle[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointColors[i] = new aaFillStyle(r, graphicVersion);

                        // Breakpoint colors of common controls get the solid-fill conversion as
                        // each one is read, but their transparency is left as stored.
                        if (m_graphicElement is ElleLix.Visualization.GraphicLibrary.CommonControls.aaControlBase)
                        {
                            ConvertFillToSolidFill(ref m_breakpointColors[i]);
                        }
                    }

                    count = r.ReadInt32();
                    m_breakpointColorsUseDefault = new bool[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointColorsUseDefault[i] = r.ReadBoolean();
                    }

                    //load the DataType (Tag List Type) data
                    int val = r.ReadInt32();

                    // The current layout stores the data type value unchanged; LoadVersion3 adds 1
                    // to the same field.
                    m_dataType = (ElleLix.Visualization.GraphicLibraryPublic.aaDataType)val;

                    bool ignoreCase = r.ReadBoolean();

                    m_ignoreCase = ignoreCase;
                }
            }
        }

        /// <summary>
        /// Reads the layout for graphic versions 31 to 77. It matches LoadLatestVersion except that
        /// the base data and every expression load without compiled binaries, discrete colors of
        /// common controls keep their stored transparency, and the stored data type is shifted by
        /// one, so a stored 2 becomes aaDataType value 3.
        /// </summary>
        private void LoadVersion3(BinaryReader r, uint graphicVersion)
        {
            base.Load(r, graphicVersion, null);

            aaCompiledBinaries compiledBinaries = null;
            // clean up existing memory
            InternalDispose();

            m_colorChangeType = (aaColorChangeType)r.ReadInt32();
            if (m_expression == null)
            {
                m_expression = new aaExpression(r, graphicVersion,compiledBinaries);
            }
            else
            {
                m_expression.Load(r, graphicVersion,compiledBinaries);
            }
            if (m_colorChangeType == aaColorChangeType.Discrete)
            {
                // load discrete properties
                if (m_trueColor != null)
                {
                    m_trueColor.Load(r, graphicVersion);
                }
                else
                {
                    m_trueColor = new aaFillStyle(r, graphicVersion);
                }
                if (m_falseColor != null)
                {
                    m_falseColor.Load(r, graphicVersion);
                }
                else
                {
                    m_falseColor = new aaFillStyle(r, graphicVersion);
                }
                if (m_graphicElement is ElleLix.Visualization.GraphicLibrary.CommonControls.aaControlBase)
                {
                    ConvertFillToSolidFill(ref m_trueColor);
                    ConvertFillToSolidFill(ref m_falseColor);
                }

                m_trueColorUseDefault = r.ReadBoolean();
                m_falseColorUseDefault = r.ReadBoolean();
            }
            else if (m_colorChangeType == aaColorChangeType.Analog)
            {
                // load 7.5 analog/breakpoint properties
                m_breakpointCount = r.ReadInt32();
                if (m_breakpointCount > 0)
                {
                    Int32 count = 0;

                    count = r.ReadInt32();
                    m_breakpointExpressions = new aaExpression[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointExpressions[i] = new aaExpression();
                        m_breakpointExpressions[i].Load(r, graphicVersion,compiledBinaries);
                    }
                    count = r.ReadInt32();
                    m_breakpointOperator = new aaBreakpointOperator[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointOperator[i] = (aaBreakpointOperator)r.ReadInt32();
                    }
                    count = r.ReadInt32();
                    m_breakpointColors = new aaFillStyle[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointColors[i] = new aaFillStyle(r, graphicVersion);

                        if (m_graphicElement is ElleLix.Visualization.GraphicLibrary.CommonControls.aaControlBase)
                        {
                            ConvertFillToSolidFill(ref m_breakpointColors[i]);
                        }
                    }
                    count = r.ReadInt32();
                    m_breakpointColorsUseDefault = new bool[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointColorsUseDefault[i] = r.ReadBoolean();
                    }

                    //load the DataType (Tag List Type) data
                    int val = r.ReadInt32() + 1;//To stay in-sync with aaDataType
                    m_dataType = (ElleLix.Visualization.GraphicLibraryPublic.aaDataType)val;

                    bool ignoreCase = r.ReadBoolean();

                    m_ignoreCase = ignoreCase;
                }
            }           
        }

        /// <summary>
        /// Reads the layout for graphic versions 2 to 30: Discrete stores only the two colors, and
        /// Analog only the count, expressions, operators and colors. No use-default flags, data
        /// type or ignore-case are read and no solid-fill conversion is applied, so those fields
        /// keep the values they held before the load.
        /// </summary>
        private void LoadVersion2(System.IO.BinaryReader r, uint graphicVersion)
        {
            base.Load(r, graphicVersion, null);

            aaCompiledBinaries compiledBinaries = null;
            // clean up existing memory
            InternalDispose();

            m_colorChangeType = (aaColorChangeType)r.ReadInt32();
            if (m_expression == null)
            {
                m_expression = new aaExpression(r, graphicVersion, compiledBinaries);
            }
            else
            {
                m_expression.Load(r, graphicVersion, compiledBinaries);
            }
            if (m_colorChangeType == aaColorChangeType.Discrete)
            {
                // load discrete properties
                if (m_trueColor != null)
                {
                    m_trueColor.Load(r, graphicVersion);
                }
                else
                {
                    m_trueColor = new aaFillStyle(r, graphicVersion);
                }
                if (m_falseColor != null)
                {
                    m_falseColor.Load(r, graphicVersion);
                }
                else
                {
                    m_falseColor = new aaFillStyle(r, graphicVersion);
                }
            }
            else if (m_colorChangeType == aaColorChangeType.Analog)
            {
                // load 7.5 analog/breakpoint properties
                m_breakpointCount = r.ReadInt32();
                if (m_breakpointCount > 0)
                {
                    Int32 count = 0;

                    count = r.ReadInt32();
                    m_breakpointExpressions = new aaExpression[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointExpressions[i] = new aaExpression();
                        m_breakpointExpressions[i].Load(r, graphicVersion, compiledBinaries);
                    }
                    count = r.ReadInt32();
                    m_breakpointOperator = new aaBreakpointOperator[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointOperator[i] = (aaBreakpointOperator)r.ReadInt32();
                    }
                    count = r.ReadInt32();
                    m_breakpointColors = new aaFillStyle[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointColors[i] = new aaFillStyle(r, graphicVersion);
                    }
                }
            }           
        }

        /// <summary>
        /// Matches LoadVersion2 except that one leading Int32 is consumed before the base data,
        /// keeping the stream aligned for base.Load.
        /// </summary>
        private void LoadVersion1(System.IO.BinaryReader r, uint graphicVersion)
        {
            int val = r.ReadInt32();
            base.Load(r, graphicVersion, null);

            aaCompiledBinaries compiledBinaries = null;
            // clean up existing memory
            InternalDispose();

            m_colorChangeType = (aaColorChangeType)r.ReadInt32();
            if (m_expression == null)
            {
                m_expression = new aaExpression(r, graphicVersion, compiledBinaries);
            }
            else
            {
                m_expression.Load(r, graphicVersion, compiledBinaries);
            }
            if (m_colorChangeType == aaColorChangeType.Discrete)
            {
                // load discrete properties
                if (m_trueColor != null)
                {
                    m_trueColor.Load(r, graphicVersion);
                }
                else
                {
                    m_trueColor = new aaFillStyle(r, graphicVersion);
                }
                if (m_falseColor != null)
                {
                    m_falseColor.Load(r, graphicVersion);
                }
                else
                {
                    m_falseColor = new aaFillStyle(r, graphicVersion);
                }
            }
            else if (m_colorChangeType == aaColorChangeType.Analog)
            {
                // load 7.5 analog/breakpoint properties
                m_breakpointCount = r.ReadInt32();
                if (m_breakpointCount > 0)
                {
                    Int32 count = 0;

                    count = r.ReadInt32();
                    m_breakpointExpressions = new aaExpression[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointExpressions[i] = new aaExpression();
                        m_breakpointExpressions[i].Load(r, graphicVersion, compiledBinaries);
                    }
                    count = r.ReadInt32();
                    m_breakpointOperator = new aaBreakpointOperator[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointOperator[i] = (aaBreakpointOperator)r.ReadInt32();
                    }
                    count = r.ReadInt32();
                    m_breakpointColors = new aaFillStyle[count];
                    for (int i = 0; i < count; i++)
                    {
                        m_breakpointColors[i] = new aaFillStyle(r, graphicVersion);
                    }
                }
            }
        }

        //B-64138:Number of BreakPoints is not saved in the XML
        public override void Save(System.Xml.XmlDocument doc, System.Xml.XmlNode node, aaXMLFormat eFormat)
        {
            // Writes only what the format flags ask for: NonLocalizable adds the
            // AnimationExpression element holding the expression under a child named after
            // AnimationDataType, and LocalizableProperties adds ColorChangeType and, in Discrete
            // mode, the two colors with their use-default flags. A null document or node writes
            // nothing, not even base data.
            if ((doc == null) || (node == null))
            {
                return;
            }

            base.Save(doc, node, eFormat);

            //Non localized data
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
            {
                XmlNode expFormat = node.AppendChild(doc.CreateElement(m_xmlElement_ColorChangeExpression));
                // The child's element name is the enum member name itself, which the XML loader
                // parses back into AnimationDataType; TruthTable, for example, produces a
                // TruthTable element.
                XmlNode expTypeFormat = expFormat.AppendChild(doc.CreateElement(AnimationDataType.ToString()));

                Expression.Save(doc, expTypeFormat, eFormat);
            }

            //Localized data
            if ((eFormat & aaXMLFormat.LocalizableProperties) != 0)
            {

                XmlElement elem = doc.CreateElement(m_xmlElement_ColorChangeType);
                elem.InnerText = m_colorChangeType.ToString();
                node.AppendChild(elem);
            }

            if (m_colorChangeType == aaColorChangeType.Discrete)
            {
                // save discrete properties
                if ((eFormat & aaXMLFormat.LocalizableProperties) != 0)
                {
                    XmlElement elem = doc.CreateElement(m_xmlElement_TrueColor);
                    m_trueColor.Save(doc, elem, eFormat);
                    node.AppendChild(elem);

                    elem = doc.CreateElement(m_xmlElement_TrueColorUseDefault);
                    elem.InnerText = m_trueColorUseDefault.ToString();
                    node.AppendChild(elem);

                    elem = doc.CreateElement(m_xmlElement_FalseColor);
                    m_falseColor.Save(doc, elem, eFormat);
                    node.AppendChild(elem);

                    elem = doc.CreateElement(m_xmlElement_FalseColorUseDefault);
                    elem.InnerText = m_falseColorUseDefault.ToString();
                    node.AppendChild(elem);                
                 }

            }
            else if (m_breakpointCount > 0)
            {
                // Any non-Discrete mode with rows writes a TruthTableBreakPoints element whatever
                // the flags; the DataType and IgnoreCase attributes are added only for
                // LocalizableProperties. One TruthTableRow is written per breakpoint expression,
                // and the loader turns the number of rows back into m_breakpointCount.
                XmlElement el = doc.CreateElement(m_xmlElement_TruthTableBreakPoints);
                XmlNode tableNode = node.AppendChild(el);

                if ((eFormat & aaXMLFormat.LocalizableProperties) != 0)
                {
                    // Add the DataType attribute.
                    XmlAttribute attrib = doc.CreateAttribute(m_xmlAttribute_DataType);
                    if (attrib != null)
                    {
                        attrib.Value = DataType.ToString();
                        tableNode.Attributes.Append(attrib);
                    }
                    attrib = doc.CreateAttribute(m_xmlAttribute_IgnoreCase);
                    if (attrib != null)
                    {
                        attrib.Value = IgnoreCase.ToString();
                        tableNode.Attributes.Append(attrib);
                    }
                }

                // The row count comes from the expression array, so the operator, color and flag
                // arrays must be at least as long for SaveTruthTableRowData to index them.
                int count = m_breakpointExpressions.Length;
                for (int i=0; i<count; i++)
                {			
                    XmlElement elRow = doc.CreateElement(m_xmlElement_TruthTableRow);
                    XmlNode rowNode = tableNode.AppendChild(elRow);

                    //Write non localized Truth Table Row StartUp data.
                    SaveTruthTableRowData(rowNode, i, doc, eFormat);
                }
            }
        }

        /// <summary>
        /// Only graphic version 1 and later are read; version 0 leaves the animation unchanged.
        /// </summary>
        public override void Load(XmlNode node, uint graphicVersion)
        {
            if (graphicVersion >= 1)
            {
                LoadLatestVersion(node, graphicVersion);
            }
        }

        /// <summary>
        /// Unlike the binary loaders, this path does not call InternalDispose first: discrete
        /// colors are loaded into the existing styles, created only when null, and elements missing
        /// from the XML leave the current values, so a missing ColorChangeType keeps the present
        /// mode. The breakpoint arrays, however, are reallocated to the number of TruthTableRow
        /// elements found.
        /// </summary>
        private void LoadLatestVersion(XmlNode node, uint graphicVersion)
        {
            if (node == null)
            {
                return;
            }

            base.Load(node, graphicVersion);

            XmlElement sNode = null;//Place holder

            //Load non localized Expression data.
            XmlElement colorExpElement = node.SelectSingleNode(m_xmlElement_ColorChangeExpression) as XmlElement;
            if (colorExpElement != null)
            {
                XmlNode expValue = colorExpElement.FirstChild;

                // Enum.Parse is case-sensitive here and throws for an element name that is not an
                // aaAnimationDataType member, and the AnimationExpression element must have a
                // first child.
                AnimationDataType = (aaAnimationDataType)Enum.Parse(typeof(aaAnimationDataType), expValue.Name);
                Expression.Load(expValue, graphicVersion);
            }

            //Load localized ColorChange data.
            sNode = node.SelectSingleNode(m_xmlElement_ColorChangeType) as XmlElement;
            if (sNode != null)
            {
                // The mode is parsed ignoring case, so Analog written in any letter case loads as
                // Analog.
                m_colorChangeType = (aaColorChangeType)Enum.Parse(typeof(aaColorChangeType), sNode.InnerText, true);
            }

            if (m_colorChangeType == aaColorChangeType.Discrete)
            {
                //Load localized discrete properties.
                sNode = node.SelectSingleNode(m_xmlElement_TrueColor) as XmlElement;
                if (sNode != null)
                {
                    if (m_trueColor == null)
                    {
                        m_trueColor = new aaFillStyle();
                    }
                    m_trueColor.Load(sNode, graphicVersion);
                }
                sNode = node.SelectSingleNode(m_xmlElement_TrueColorUseDefault) as XmlElement;
                if (sNode != null)
                {
                    m_trueColorUseDefault = Boolean.Parse(sNode.InnerText);
                }

                sNode = node.SelectSingleNode(m_xmlElement_FalseColor) as XmlElement;
                if (sNode != null)
                {
                    if (m_falseColor == null)
                    {
                        m_falseColor = new aaFillStyle();
                    }
                    m_falseColor.Load(sNode, graphicVersion);
                }

                // The solid-fill conversion runs on whatever colors are current, including ones
                // kept because their XML element was absent.
                if (m_graphicElement is ElleLix.Visualization.GraphicLibrary.CommonControls.aaControlBase)
                {
                    ConvertFillToSolidFill(ref m_trueColor);
                    ConvertFillToSolidFill(ref m_falseColor);
                }

                sNode = node.SelectSingleNode(m_xmlElement_FalseColorUseDefault) as XmlElement;
                if (sNode != null)
                {
                    m_falseColorUseDefault = Boolean.Parse(sNode.InnerText);
                }
            }
            else
            {
                // Any mode other than Discrete is read as a truth table.
                sNode = node.SelectSingleNode(m_xmlElement_TruthTableBreakPoints) as XmlElement;
                if (sNode != null)
                {
                    XmlNodeList truthTableRows = sNode.SelectNodes(m_xmlElement_TruthTableRow);
                    int breakPointCount = truthTableRows.Count;
                    breakPointCount = truthTableRows.Count;

                    // Rows without a BreakPoint or Color element leave a null slot, rows without
                    // an Operator keep the zero value of aaBreakpointOperator, and missing flags
                    // stay false, because these arrays are freshly allocated here.
                    m_breakpointCount = breakPointCount;
                    m_breakpointExpressions = new aaExpression[breakPointCount];
                    m_breakpointOperator = new aaBreakpointOperator[breakPointCount];
                    m_breakpointColors = new aaFillStyle[breakPointCount];
                    m_breakpointColorsUseDefault = new bool[breakPointCount];

                    for (int i = 0; i < breakPointCount; i++)
                    {
                        XmlNode truthTableRowNode = truthTableRows[i];
                        
                        //Load localized Exp. Operator and Color data for current Truth Table Row.
                        LoadTruthTableRowData(truthTableRowNode, i, breakPointCount, graphicVersion);
                    }

                    //Load localized startup data.
                    XmlNode attribNode = sNode.Attributes.GetNamedItem(m_xmlAttribute_DataType); if (attribNode != null)
                    {
                        // TryParse writes default(aaDataType) into m_dataType when the attribute
                        // text is not a member name, so an unreadable attribute does not keep the
                        // previous type. Boolean tables then get Equal on every row, which matches
                        // Evaluate comparing Boolean values only under Equal.
                        Enum.TryParse<aaDataType>(attribNode.Value, out m_dataType);

                        if (m_dataType == aaDataType.Boolean)
                        {
                            //only possible named breakpoint operator for aaDataType.Boolean
                            for (int i = 0; i < m_breakpointCount; i++)
                            {
                                m_breakpointOperator[i] = aaBreakpointOperator.Equal;
                            }
                        }
                    }

                    XmlNode attribBusinessNameNode = sNode.Attributes.GetNamedItem(m_xmlAttribute_IgnoreCase);
                    if (attribBusinessNameNode != null)
                    {
                        // Boolean.TryParse sets m_ignoreCase to false for unreadable text; a
                        // missing attribute keeps the current value, which starts true.
                        Boolean.TryParse(attribBusinessNameNode.Value, out m_ignoreCase);
                    }
                }
            }            
        }

        /// <summary>
        /// Loads Truth Table Row start up data.
        /// </summary> 
        /// <param name="truthTableRowNode">Truth Table Row Node to load the data from.</param>  
        /// <returns>void</returns>      
        protected virtual void LoadTruthTableRowData(XmlNode truthTableRowNode, int rowIndex, int totalRows, uint graphicVersion)
        {
            // Fills slot rowIndex of the arrays the XML loader has just sized, so an override must
            // fill the same slots. The operator name is parsed ignoring case, the color gets the
            // common-control solid conversion, and the UseDefaultFillStyle attribute is read from
            // the Color element, so a row without Color keeps false. Boolean.Parse throws for
            // attribute text that is not true or false.
            XmlNode expValue = truthTableRowNode.SelectSingleNode(m_xmlElement_Expression);
            if (expValue != null)
            {
                m_breakpointExpressions[rowIndex] = new aaExpression();
                m_breakpointExpressions[rowIndex].Load(expValue, graphicVersion);
            }

            //Read Expression Operator and Color for current Truth Table Row.
            XmlNode operatorValue = truthTableRowNode.SelectSingleNode(m_xmlElement_Operator);
            if (operatorValue != null)
            {
                m_breakpointOperator[rowIndex] = (aaBreakpointOperator)Enum.Parse(typeof(aaBreakpointOperator), operatorValue.InnerText, true);
            }

            XmlNode color = truthTableRowNode.SelectSingleNode(m_xmlElement_Color);
            if (color != null)
            {
                m_breakpointColors[rowIndex] = new aaFillStyle();
                m_breakpointColors[rowIndex].Load(color, graphicVersion);

                if (m_graphicElement is ElleLix.Visualization.GraphicLibrary.CommonControls.aaControlBase)
                {
                    ConvertFillToSolidFill(ref m_breakpointColors[rowIndex]);
                }
            }

            XmlNode styleValue = (color != null) ? color.Attributes.GetNamedItem(m_xmlAttribute_UseDefaultFillStyle) : null;
            if (styleValue != null)
            {
                m_breakpointColorsUseDefault[rowIndex] = Boolean.Parse(styleValue.Value);
            }
        }

        /// <summary>
        /// Writes row rowCount: NonLocalizable adds its BreakPoint expression and Operator name,
        /// LocalizableProperties its Color with a UseDefaultFillStyle attribute. A document saved
        /// with only one flag holds half of each row, and loading it leaves the other half's slots
        /// empty or defaulted. All four arrays must hold at least rowCount + 1 entries.
        /// </summary>
        protected virtual void SaveTruthTableRowData(XmlNode truthTableRowNode, int rowCount, XmlDocument doc, aaXMLFormat eFormat)
        {
            //Write non localized Truth Table Row StartUp data.
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
            {
                XmlElement elemValue = doc.CreateElement(m_xmlElement_Expression);
                XmlNode expValue = truthTableRowNode.AppendChild(elemValue);
                m_breakpointExpressions[rowCount].Save(doc, expValue, eFormat);
                
                XmlElement elExp = doc.CreateElement(m_xmlElement_Operator);
                // The operator is stored by enum name, for example LessThanEqual, which
                // LoadTruthTableRowData parses back ignoring case.
                elExp.InnerText = m_breakpointOperator[rowCount].ToString();
                truthTableRowNode.AppendChild(elExp);
             }

            //Save localized color data for current Truth Table Row.
            if ((eFormat & aaXMLFormat.LocalizableProperties) != 0)
            {
                XmlElement el = doc.CreateElement(m_xmlElement_Color);
                m_breakpointColors[rowCount].Save(doc, el, eFormat);
                truthTableRowNode.AppendChild(el);

                XmlAttribute attrib = doc.CreateAttribute(m_xmlAttribute_UseDefaultFillStyle);
                if (attrib != null)
                {
                    attrib.Value = m_breakpointColorsUseDefault[rowCount].ToString();
                    el.Attributes.Append(attrib);
                } 
            }
        }

		//DE13437 add expression that are not attached to data source yet to subscription list
		internal override void Startup(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicContainer p_aaParentContainer, aaGraphicContainer p_aaOwningContainer, aaGraphicElement p_aaOwningElement, string p_owningObject)
		{
			// Inactive animations do nothing. For an active one, each expression first gets an
			// expected data type from m_dataType: Integer, Float and Double all map to Double,
			// String and ElapsedTime map to themselves, and other types such as Boolean or Time
			// leave the expression's setting unchanged. Each expression is then started and, if it
			// is an external tag reference or reference array, subscribed through the subscription
			// manager.
			if (IsActive)
			{
                if (m_expression != null)
                {
                    if (this.m_dataType == aaDataType.Integer || this.m_dataType == aaDataType.Float || this.m_dataType == aaDataType.Double)
                    {
                        m_expression.m_expectedDataType = aaDataType.Double;
                    }
                    else if (this.m_dataType == aaDataType.String)
                    {
                        m_expression.m_expectedDataType = aaDataType.String;
                    }
                    else if (this.m_dataType == aaDataType.ElapsedTime)
                    {
                        m_expression.m_expectedDataType = aaDataType.ElapsedTime;
                    }

                    m_expression.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);

                    //Make sure to subscribe for expected content
                    if (p_aaSubscriptionManager != null)
                    {
                        ElleLix.Visualization.GraphicLibraryPublic.aaExpressionType expressionType = m_expression.ExpressionType;

                        if (expressionType == aaExpressionType.ExternalTagReference ||
                            expressionType == aaExpressionType.ExternalTagReferenceArray)
                        {
                            if (m_graphicElement != null) // For simulating conditions in SymbolPreview need an element.
                            {
                                p_aaSubscriptionManager.SubscribeExpression(m_expression, p_aaOwningElement, this, this, p_owningObject);
                            }
                        }
                    }
                }

                // Analog startup also decides whether the table is fully constant: m_allConstant
                // starts true and turns false as soon as a breakpoint is subscribed as an external
                // reference. Only subscribed breakpoints clear it, so with a null manager it stays
                // true.
                if (m_colorChangeType == aaColorChangeType.Analog)
                {
                    if (m_breakpointExpressions != null)
                    {
                        int nCount = m_breakpointExpressions.Length;
                        m_allConstant = true;
                        for (int i = 0; i < nCount; i++)
                        {
                            if (m_breakpointExpressions[i] != null)
                            {
                                if (this.m_dataType == aaDataType.Integer || this.m_dataType == aaDataType.Float || this.m_dataType == aaDataType.Double)
                                {
                                    m_breakpointExpressions[i].m_expectedDataType = aaDataType.Double;
                                }
                                else if (this.m_dataType == aaDataType.String)
                                {
                                    m_breakpointExpressions[i].m_expectedDataType = aaDataType.String;
                                }
                                else if (this.m_dataType == aaDataType.ElapsedTime)
                                {
                                    m_breakpointExpressions[i].m_expectedDataType = aaDataType.ElapsedTime;
                                }

                                // Breakpoints are subscribed without the graphic-element check
                                // applied to the main expression, so they subscribe in preview
                                // without an element too.
                                m_breakpointExpressions[i].Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);

                                //Make sure to subscribe for expected content
                                if (p_aaSubscriptionManager != null)
                                {
                                    ElleLix.Visualization.GraphicLibraryPublic.aaExpressionType expressionType = m_breakpointExpressions[i].ExpressionType;

                                    if (expressionType == aaExpressionType.ExternalTagReference ||
                                        expressionType == aaExpressionType.ExternalTagReferenceArray)
                                    {
                                        p_aaSubscriptionManager.SubscribeExpression(m_breakpointExpressions[i], p_aaOwningElement, this, this, p_owningObject);
                                        m_allConstant = false;
                                    }
                                }
                            }
                        }

                        //if all breakpoint expressions are constants ONLY, then apply the breakpoint animation during startup once
                        if (m_expression != null &&
                            (m_expression.ExpressionType == aaExpressionType.CompiledExpression ||
                            (!m_expression.HasExternalDataSources && m_expression.IsExpression)) &&
                            m_allConstant == true)
                        {
                            // The color is applied once at startup only when the main value cannot
                            // change through a data source, meaning a compiled expression or one
                            // without external data sources, and every breakpoint is constant.
                            // Apply runs for any status other than NoChange and Error.
                            aaDataValueUpdateStatus status = Evaluate();
                            if (status != aaDataValueUpdateStatus.NoChange && status != aaDataValueUpdateStatus.Error)
                            {
                                Apply();
                            }
                        }
                    }
                }
                else
                {
                    // Discrete mode applies the same startup test to the main expression alone,
                    // since it has no breakpoints.
                    if (m_expression != null)
                    {
                        if (m_expression.ExpressionType == aaExpressionType.CompiledExpression ||
                            (!m_expression.HasExternalDataSources && m_expression.IsExpression))
                        {
                            aaDataValueUpdateStatus status = Evaluate();
                            if(status != aaDataValueUpdateStatus.NoChange && status != aaDataValueUpdateStatus.Error) 
                            {
                                Apply();
                            }
                        }
                    }
                }
            }
           
		}

        internal override void Shutdown(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicElement p_aaOwningElement)
		{
			// Reverses Startup: breakpoint expressions are unsubscribed before the main one, and
			// only external tag references or arrays are touched, since only those were
			// subscribed. Unlike Startup, the main expression is unsubscribed even when there is
			// no graphic element.
			if (IsActive)
			{
                if (m_colorChangeType == aaColorChangeType.Analog)
                {
                    if (m_breakpointExpressions != null)
                    {
                        int count = m_breakpointExpressions.Length;
                        for (int i = 0; i < count; i++)
                        {
                            if (m_breakpointExpressions[i] != null)
                            {
                                aaExpressionType type = m_breakpointExpressions[i].ExpressionType;
                                if (type == aaExpressionType.ExternalTagReference ||
                                    type == aaExpressionType.ExternalTagReferenceArray)
                                {
                                    if (p_aaSubscriptionManager != null)
                                    {
                                        //Unsubscribe for expected content
                                        p_aaSubscriptionManager.UnsubscribeExpression(m_breakpointExpressions[i], p_aaOwningElement, this);
                                    }
                                }
                            }
                        }
                    }
                } 

                if (m_expression != null)
                {
                    if(p_aaSubscriptionManager != null)
                    {
                        //Unsubscribe for expected content
                        aaExpressionType type = m_expression.ExpressionType;
                        if (type == aaExpressionType.ExternalTagReference ||
                            type == aaExpressionType.ExternalTagReferenceArray)
                        {
                            p_aaSubscriptionManager.UnsubscribeExpression(m_expression, p_aaOwningElement, this);
                        }
                    }
                }
           }
        }

        internal override void OnShow(aaDataSubscriptionManager p_aaSubscriptionManager)
        {
			// Registers the external-reference expressions with the manager when the element is
			// shown: the main expression first, and only when a graphic element exists, then each
			// Analog breakpoint. Constant and compiled expressions are not registered.
			if (IsActive)
			{
                if (m_expression != null)
                {
                   if(p_aaSubscriptionManager != null)
                   {
                       aaExpressionType type = m_expression.ExpressionType;
                       if (type == aaExpressionType.ExternalTagReference ||
                           type == aaExpressionType.ExternalTagReferenceArray)
                       {
                           if (m_graphicElement != null) // For simulating conditions in SymbolPreview need an element.
                           {
                               p_aaSubscriptionManager.RegisterExpression(m_expression);
                           }
                       }
                   }
                }

                if (m_colorChangeType == aaColorChangeType.Analog)
                {
                    if (m_breakpointExpressions != null)
                    {
                        int count = m_breakpointExpressions.Length;
                        for (int i = 0; i < count; i++)
                        {
                            if (m_breakpointExpressions[i] != null)
                            {
                                if(p_aaSubscriptionManager != null)
                                {
                                    aaExpressionType type = m_breakpointExpressions[i].ExpressionType;
                                    if (type == aaExpressionType.ExternalTagReference ||
                                        type == aaExpressionType.ExternalTagReferenceArray)
                                    {
                                        p_aaSubscriptionManager.RegisterExpression(m_breakpointExpressions[i]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        internal override void OnHide(aaDataSubscriptionManager p_aaSubscriptionManager)
		{
			// Undoes OnShow by unregistering Analog breakpoints first and then the main
			// expression; the main expression is unregistered without the graphic-element check
			// that OnShow uses.
			if (IsActive)
			{
                if (m_colorChangeType == aaColorChangeType.Analog)
                {
                    if (m_breakpointExpressions != null)
                    {
                        int count = m_breakpointExpressions.Length;
                        for (int i = 0; i < count; i++)
                        {
                            if (m_breakpointExpressions[i] != null)
                            {
                                aaExpressionType type = m_breakpointExpressions[i].ExpressionType;
                                if (type == aaExpressionType.ExternalTagReference ||
                                    type == aaExpressionType.ExternalTagReferenceArray)
                                {
                                    if (p_aaSubscriptionManager != null)
                                    {
                                        p_aaSubscriptionManager.UnregisterExpression(m_breakpointExpressions[i]);
                                    }
                                }
                            }
                        }
                    }
                }

                if (m_expression != null)
                {
                    if(p_aaSubscriptionManager != null)
                    {
                        aaExpressionType type = m_expression.ExpressionType;
                        if (type == aaExpressionType.ExternalTagReference ||
                            type == aaExpressionType.ExternalTagReferenceArray)
                        {
                                p_aaSubscriptionManager.UnregisterExpression(m_expression);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns NoChange when the main expression or its value is missing, Updated once a value
        /// is read and, in Analog mode, compared, and Error only when an exception escapes every
        /// inner handler. Discrete stores the Boolean in m_bBoolData; Analog stores the first
        /// matching row in m_foundIndex. m_qualityOk reports whether the sources validated and each
        /// value converted to a finite number, and a failed conversion of an external reference
        /// marks its data-source statuses Bad with category Error.
        /// </summary>
        public override aaDataValueUpdateStatus Evaluate()
        {
            aaDataValueUpdateStatus status = aaDataValueUpdateStatus.NoChange;

            m_foundIndex = -1;
            try
            {
                m_qualityOk = true;
                if (m_expression != null && m_expression.m_expressionValue != null)
                {
                    if (m_colorChangeType == aaColorChangeType.Discrete)
                    {
                        // Get the type 1 value
                        m_bBoolData = false;
                        // Validation comes first; a false result leaves m_qualityOk false,
                        // m_bBoolData false and the status NoChange.
                        m_qualityOk = m_expression.ValidateDataSources(Type, false);
                        if (m_qualityOk)
                        {
                            // Both branches read the value the same way; only an external
                            // reference also marks its data-source statuses bad when the Boolean
                            // conversion throws.
                            if (m_expression.ExpressionType == aaExpressionType.ExternalTagReferenceArray ||
                                m_expression.ExpressionType == aaExpressionType.ExternalTagReference)
                            {

                                /*
                                 *  BI:8507 The following code will be excuted only when the expression type 
                                 *  is ExternalTagReference or ExternalTagReferenceArray.
                                 *  In this case, the datasource validation already performed.
                                 *  In case of app server datasource, if the symbol is not connected
                                 *  to the appserver, the validation will be FALSE.
                                 * 
                                 */
                                try
                                {
                                    m_bBoolData = m_expression.m_expressionValue.Boolean;

                                    status = aaDataValueUpdateStatus.Updated;
                                }
                                catch
                                {
                                    m_qualityOk = false;
                                    if (m_graphicElement != null)
                                    {
                                        Logger.LogTrace(
                                          String.Format("'{0}.{1}': Unable to do the data conversion. A data change occured but the animation did not process the data",
                                                                        m_graphicElement.Name, this.GetType().FullName));
                                    }
                                    else
                                    {
                                        Logger.LogTrace(
                                          String.Format("'{0}': Unable to do the data conversion. A data change occured but the animation did not process the data",
                                                                                        this.GetType().FullName));
                                    }

                                    //set the timestamp and set the quality to bad
                                    if (m_expression.DataSourceValueStatus != null)
                                    {
                                        int length = m_expression.DataSourceValueStatus.Length;
                                        for (int index = 0; index < length; index++)
                                        {
                                            if (m_expression.DataSourceValueStatus[index] != null)
                                            {
                                                m_expression.DataSourceValueStatus[index].Quality.OpcQuality = OpcQualityMask.Bad;
                                                m_expression.DataSourceValueStatus[index].Status.Category = aaDataStatusCategory.Error;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                /*
                                 *  BI:8507 If expression type NOT equals ExternalReference or ExternalReferenceArray,
                                 *  then, perform the validation separately for animation.
                                 */
                                try
                                {
                                    m_bBoolData = m_expression.m_expressionValue.Boolean;

                                    status = aaDataValueUpdateStatus.Updated;
                                }
                                catch
                                {
                                    m_qualityOk = false;
                                    if (m_graphicElement != null)
                                    {
                                        Logger.LogTrace(
                                          String.Format("'{0}.{1}': Unable to do the data conversion. A data change occured but the animation did not process the data",
                                                                        m_graphicElement.Name, this.GetType().FullName));
                                    }
                                    else
                                    {
                                        Logger.LogTrace(
                                          String.Format("'{0}': Unable to do the data conversion. A data change occured but the animation did not process the data",
                                                                                this.GetType().FullName));
                                    }
                                }
                            }
                        }
                    }
                    else if (m_colorChangeType == aaColorChangeType.Analog)
                    {
                        // Get the type 1 value
                        float expressionValueF = 0.0F;
                        // Only the local that matches m_dataType is filled and the others keep
                        // their zero values. NumericString is read as a string like String, and
                        // any type not listed, including Integer and Double, is read as a double.
                        double expressionValueD = 0.0;
                        bool expressionValueB = false;
                        string expressionValueStr = String.Empty;
                        DateTime expressionValuedt = new DateTime();
                        TimeSpan expressionValuedT = new TimeSpan();
                        bool exestatus = false;

                        try
                        {
                            m_qualityOk = m_expression.ValidateDataSources(Type, false);
                            if (m_qualityOk)
                            
                            {
                                if (m_expression.ExpressionType == aaExpressionType.ExternalTagReferenceArray ||
                                    m_expression.ExpressionType == aaExpressionType.ExternalTagReference)
                                {
                                    /*
                                     *  BI:8507 The following code will be excuted only when the expression type 
                                     *  is ExternalTagReference or ExternalTagReferenceArray.
                                     *  In this case, the datasource validation already performed.
                                     *  In case of app server datasource, if the symbol is not connected
                                     *  to the appserver, the validation will be FALSE.
                                     * 
                                     */
                                    try
                                    {
                                        switch (m_dataType)
                                        {
                                            case aaDataType.Boolean:
                                                expressionValueB = m_expression.m_expressionValue.Boolean;
                                                break;

                                            case aaDataType.String:
                                                expressionValueStr = m_expression.m_expressionValue.String;
                                                break;
                                            case aaDataType.NumericString:
                                                expressionValueStr = m_expression.m_expressionValue.String;
                                                break;
                                            case aaDataType.Time:
                                                expressionValuedt = m_expression.m_expressionValue.Time;
                                                break;
                                            case aaDataType.ElapsedTime:
                                                expressionValuedT = m_expression.m_expressionValue.ElapsedTime;
                                                break;
                                            case aaDataType.Float:
                                                expressionValueF = m_expression.m_expressionValue.Float;
                                                // A NaN or infinite float, like the NaN or infinite
                                                // double in the default case, clears m_qualityOk, so
                                                // the breakpoint search is skipped and m_foundIndex
                                                // stays -1.
                                                if (Single.IsNaN(expressionValueF) || Single.IsInfinity(expressionValueF))
                                                {
                                                    m_qualityOk = false;
                                                }
                                                break;
                                            default:
                                                expressionValueD = m_expression.m_expressionValue.Double;
                                                if (Double.IsNaN(expressionValueD) || Double.IsInfinity(expressionValueD))
                                                {
                                                    m_qualityOk = false;
                                                }
                                                break;
                                        }
                                    }
                                    catch
                                    {
                                        m_qualityOk = false;
                                        // The logging and status update have their own try with an
                                        // empty catch, so an exception while logging or marking
                                        // statuses is swallowed and m_qualityOk stays false.
                                        try
                                        {
                                            if (m_graphicElement != null)
                                            {
                                                Logger.LogTrace(
                                                    String.Format("'{0}.{1}': Unable to do the data conversion. A data change occured but the animation did not process the data",
                                                                                    m_graphicElement.Name, this.GetType().FullName));
                                            }
                                            else
                                            {
                                                Logger.LogTrace(
                                                    String.Format("'{0}': Unable to do the data conversion. A data change occured but the animation did not process the data",
                                                                                    this.GetType().FullName));
                                            }

                                            //set the timestamp and set the quality to bad
                                            if (m_expression.DataSourceValueStatus != null)
                                            {
                                                int length = m_expression.DataSourceValueStatus.Length;
                                                for (int index = 0; index < length; index ++ )
                                                {
                                                    if (m_expression.DataSourceValueStatus[index] != null)
                                                    {
                                                        m_expression.DataSourceValueStatus[index].Quality.OpcQuality = OpcQualityMask.Bad;
                                                        m_expression.DataSourceValueStatus[index].Status.Category = aaDataStatusCategory.Error;
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                          
                                        }               
                                    }
                                }
                                else
                                {
                                    /*
                                     *  BI:8507 If expression type NOT equals ExternalReference or ExternalReferenceArray,
                                     *  then, perform the validation separately for animation.
                                     */
                                    try
                                    {
                                        switch (m_dataType)
                                        {
                                            case aaDataType.Boolean:
                                                expressionValueB = m_expression.m_expressionValue.Boolean;
                                                break;

                                            case aaDataType.String:
                                                expressionValueStr = m_expression.m_expressionValue.String;
                                                break;
                                            case aaDataType.NumericString:
                                                expressionValueStr = m_expression.m_expressionValue.String;
                                                break;
                                            case aaDataType.Time:
                                                expressionValuedt = m_expression.m_expressionValue.Time;
                                                break;
                                            case aaDataType.ElapsedTime:
                                                expressionValuedT = m_expression.m_expressionValue.ElapsedTime;
                                                break;
                                            case aaDataType.Float:
                                                expressionValueF = m_expression.m_expressionValue.Float;
                                                if (Single.IsNaN(expressionValueF) || Single.IsInfinity(expressionValueF))
                                                {
                                                    m_qualityOk = false;
                                                }
                                                break;
                                            default:
                                                expressionValueD = m_expression.m_expressionValue.Double;
                                                if (Double.IsNaN(expressionValueD) || Double.IsInfinity(expressionValueD))
                                                {
                                                    m_qualityOk = false;
                                                }
                                                break;
                                        }
                                    } 
                                    catch
                                    {
                                        m_qualityOk = false;
                                        if (m_graphicElement != null)
                                        {
                                            Logger.LogTrace(
                                              String.Format("'{0}.{1}': Unable to do the data conversion. A data change occured but the animation did not process the data",
                                                                            m_graphicElement.Name, this.GetType().FullName));
                                        }
                                        else
                                        {
                                            Logger.LogTrace(
                                              String.Format("'{0}': Unable to do the data conversion. A data change occured but the animation did not process the data",
                                                                                    this.GetType().FullName));
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An unexpected exception while validating or reading the main value
                            // is logged as an error and clears m_qualityOk, so the method still
                            // returns NoChange instead of Error.
                            if (m_graphicElement != null)
                            {
                                Logger.LogError(String.Format("Error: '{0}.{1}' failed for the following reason: '{2}'", m_graphicElement.Name, this.GetType().FullName, ex.ToString()));
                            }
                            else
                            {
                                Logger.LogError(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, ex.ToString()));
                            }

                            m_qualityOk = false;
                        }

                        // The table is searched only when the main value is good and both
                        // expression and operator arrays exist. Rows are tried in order and the
                        // first match wins: with LessThan rows at 10, 20 and 30, a value of 15
                        // fails row 0, matches row 1, sets m_foundIndex to 1 and stops; a value of
                        // 35 matches none, leaving -1 while the status is still Updated.
                        if (m_qualityOk && (m_breakpointExpressions != null) && (m_breakpointOperator != null))
                        {
                            try
                            {
                                float breakpointValueF = 0.0F;
                                double breakpointValueD = 0.0;
                                bool breakpointValueB = false;
                                string breakpointValueStr = String.Empty;
                                DateTime breakpointValuedt = new DateTime();
                                TimeSpan breakpointValuedT = new TimeSpan();

                                // Have we found the break point
                                int nCount = m_breakpointExpressions.Length;
                                for (int i = 0; i < nCount; i++)
                                {
                                    // m_breakpointOperator is indexed by the expression count, so
                                    // the operator array must be at least as long as the
                                    // expression array.
                                    aaBreakpointOperator currentOperator = m_breakpointOperator[i];
                                    aaExpression breakpointExpression = m_breakpointExpressions[i];
                                    exestatus = breakpointExpression.ValidateDataSources(Type, false);
                                    // A breakpoint whose sources fail validation clears
                                    // m_qualityOk, and since nothing in the loop sets it back to
                                    // true, later rows are still read but no longer compared.
                                    if (!exestatus)
                                    {
                                        m_qualityOk = false;
                                    }
                                    if (exestatus)
                                    {
                                        if (breakpointExpression.ExpressionType == aaExpressionType.ExternalTagReferenceArray ||
                                            breakpointExpression.ExpressionType == aaExpressionType.ExternalTagReference)
                                        {
                                            /*
                                             *  BI:8507 The following code will be excuted only when the expression type 
                                             *  is ExternalTagReference or ExternalTagReferenceArray.
                                             *  In this case, the datasource validation already performed.
                                             *  In case of app server datasource, if the symbol is not connected
                                             *  to the appserver, the validation will be FALSE.
                                             * 
                                             */
                                            try
                                            {
                                                switch (m_dataType)
                                                {
                                                    case aaDataType.Boolean:
                                                        breakpointValueB = breakpointExpression.m_expressionValue.Boolean;
                                                        break;

                                                    case aaDataType.String:
                                                        breakpointValueStr = breakpointExpression.m_expressionValue.String;
                                                        break;
                                                    case aaDataType.NumericString:
                                                        breakpointValueStr = breakpointExpression.m_expressionValue.String;
                                                        break;
                                                    case aaDataType.Time:
                                                        breakpointValuedt = breakpointExpression.m_expressionValue.Time;
                                                        break;
                                                    case aaDataType.ElapsedTime:
                                                        breakpointValuedT = breakpointExpression.m_expressionValue.ElapsedTime;
                                                        break;
                                                    case aaDataType.Float:
                                                        breakpointValueF = breakpointExpression.m_expressionValue.Float;
                                                        if (Single.IsNaN(breakpointValueF) || Single.IsInfinity(breakpointValueF))
                                                        {
                                                            m_qualityOk = false;
                                                        }
                                                        break;
                                                    default:
                                                        breakpointValueD = breakpointExpression.m_expressionValue.Double;
                                                        if (Double.IsNaN(breakpointValueD) || Double.IsInfinity(breakpointValueD))
                                                        {
                                                            m_qualityOk = false;
                                                        }
                                                        break;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                m_qualityOk = false;
                                                try
                                                {
                                                    if (m_graphicElement != null)
                                                    {
                                                        Logger.LogError(String.Format("Error: '{0}.{1}' failed for the following reason: '{2}'", m_graphicElement.Name, this.GetType().FullName, ex.ToString()));
                                                    }
                                                    else
                                                    {
                                                        Logger.LogError(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, ex.ToString()));
                                                    }

                                                    //set the timestamp and set the quality to bad
                                                    if (breakpointExpression.DataSourceValueStatus != null)
                                                    {
                                                        int length = breakpointExpression.DataSourceValueStatus.Length;
                                                        for (int index = 0; index < length; index++)
                                                        {
                                                            if (breakpointExpression.DataSourceValueStatus[index] != null)
                                                            {
                                                                breakpointExpression.DataSourceValueStatus[index].Quality.OpcQuality = OpcQualityMask.Bad;
                                                                breakpointExpression.DataSourceValueStatus[index].Status.Category = aaDataStatusCategory.Error;
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                    
                                                }
                                               
                                            }
                                        }
                                        else
                                        {
                                            /*
                                             *  BI:8507 If expression type NOT equals ExternalReference or ExternalReferenceArray,
                                             *  then, perform the validation separately for animation.
                                             */
                                            try
                                            {
                                                switch (m_dataType)
                                                {
                                                    case aaDataType.Boolean:
                                                        breakpointValueB = breakpointExpression.m_expressionValue.Boolean;
                                                        break;

                                                    case aaDataType.String:
                                                        breakpointValueStr = breakpointExpression.m_expressionValue.String;
                                                        break;
                                                    case aaDataType.NumericString:
                                                        breakpointValueStr = breakpointExpression.m_expressionValue.String;
                                                        break;
                                                    case aaDataType.Time:
                                                        breakpointValuedt = breakpointExpression.m_expressionValue.Time;
                                                        break;
                                                    case aaDataType.ElapsedTime:
                                                        breakpointValuedT = breakpointExpression.m_expressionValue.ElapsedTime;
                                                        break;
                                                    case aaDataType.Float:
                                                        breakpointValueF = breakpointExpression.m_expressionValue.Float;
                                                        if (Single.IsNaN(breakpointValueF) || Single.IsInfinity(breakpointValueF))
                                                        {
                                                            m_qualityOk = false;
                                                        }
                                                        break;
                                                    default:
                                                        breakpointValueD = breakpointExpression.m_expressionValue.Double;
                                                        if (Double.IsNaN(breakpointValueD) || Double.IsInfinity(breakpointValueD))
                                                        {
                                                            m_qualityOk = false;
                                                        }
                                                        break;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                m_qualityOk = false;
                                                try
                                                {
                                                    if (m_graphicElement != null)
                                                    {
                                                        Logger.LogError(String.Format("Error: '{0}.{1}' failed for the following reason: '{2}'", m_graphicElement.Name, this.GetType().FullName, ex.ToString()));
                                                    }
                                                    else
                                                    {
                                                        Logger.LogError(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, ex.ToString()));
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }

                                        // Comparisons put the main value on the left, so LessThan
                                        // at row i matches when value < breakpoint. Boolean
                                        // honours only Equal, so a Boolean row with any other
                                        // operator never matches. Updated is set for every row
                                        // compared, matched or not.
                                        if (m_qualityOk)
                                        {
                                            switch (m_dataType)
                                            {
                                                case aaDataType.Boolean:
                                                    {
                                                        if (currentOperator == aaBreakpointOperator.Equal && expressionValueB == breakpointValueB)
                                                        {
                                                            m_foundIndex = i;
                                                        }
                                                    }
                                                    break;

                                                case aaDataType.String:
                                                case aaDataType.NumericString:
                                                    {
                                                        // Strings are ordered by the current culture,
                                                        // ignoring case when m_ignoreCase is set, so abc
                                                        // Equal ABC matches by default. NumericString values
                                                        // are compared as text too, not as numbers, so 10
                                                        // sorts before 9.
                                                        CompareOptions compareOptions = CompareOptions.None;
                                                        if(m_ignoreCase)
                                                        {
                                                            compareOptions = CompareOptions.IgnoreCase;
                                                        }

                                                        if (currentOperator == aaBreakpointOperator.LessThan)
                                                        {
                                                            if (CultureInfo.CurrentCulture.CompareInfo.Compare(expressionValueStr, breakpointValueStr, compareOptions) < 0)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.LessThanEqual)
                                                        {
                                                            if (CultureInfo.CurrentCulture.CompareInfo.Compare(expressionValueStr, breakpointValueStr, compareOptions) <= 0)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.Equal)
                                                        {
                                                            if (CultureInfo.CurrentCulture.CompareInfo.Compare(expressionValueStr, breakpointValueStr, compareOptions) == 0)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.GreaterThanEqual)
                                                        {
                                                            if (CultureInfo.CurrentCulture.CompareInfo.Compare(expressionValueStr, breakpointValueStr, compareOptions) >= 0)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.GreaterThan)
                                                        {
                                                            if (CultureInfo.CurrentCulture.CompareInfo.Compare(expressionValueStr, breakpointValueStr, compareOptions) > 0)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                    }
                                                    break;

                                                // ElapsedTime and Time compare TimeSpan and DateTime
                                                // values with the same five operators; any other
                                                // operator value, such as None, leaves the row
                                                // unmatched.
                                                case aaDataType.ElapsedTime:
                                                    {
                                                        if (currentOperator == aaBreakpointOperator.LessThan)
                                                        {
                                                            if (expressionValuedT < breakpointValuedT)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.LessThanEqual)
                                                        {
                                                            if (expressionValuedT <= breakpointValuedT)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.Equal)
                                                        {
                                                            if (expressionValuedT == breakpointValuedT)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.GreaterThanEqual)
                                                        {
                                                            if (expressionValuedT >= breakpointValuedT)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.GreaterThan)
                                                        {
                                                            if (expressionValuedT > breakpointValuedT)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                    }

                                                    break;
                                                case aaDataType.Time:
                                                    {
                                                        if (currentOperator == aaBreakpointOperator.LessThan)
                                                        {
                                                            if (expressionValuedt < breakpointValuedt)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.LessThanEqual)
                                                        {
                                                            if (expressionValuedt <= breakpointValuedt)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.Equal)
                                                        {
                                                            if (expressionValuedt == breakpointValuedt)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.GreaterThanEqual)
                                                        {
                                                            if (expressionValuedt >= breakpointValuedt)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.GreaterThan)
                                                        {
                                                            if (expressionValuedt > breakpointValuedt)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                    }
                                                    break;

                                                // Float rows compare single-precision values; every
                                                // other numeric type goes to the double comparison
                                                // in the default case.
                                                case aaDataType.Float:
                                                    {
                                                        if (currentOperator == aaBreakpointOperator.LessThan)
                                                        {
                                                            if (expressionValueF < breakpointValueF)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.LessThanEqual)
                                                        {
                                                            if (expressionValueF <= breakpointValueF)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.Equal)
                                                        {
                                                            if (expressionValueF == breakpointValueF)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.GreaterThanEqual)
                                                        {
                                                            if (expressionValueF >= breakpointValueF)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.GreaterThan)
                                                        {
                                                            if (expressionValueF > breakpointValueF)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                    }
                                                    break;

                                                default:
                                                    {
                                                        if (currentOperator == aaBreakpointOperator.LessThan)
                                                        {
                                                            if (expressionValueD < breakpointValueD)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.LessThanEqual)
                                                        {
                                                            if (expressionValueD <= breakpointValueD)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.Equal)
                                                        {
                                                            if (expressionValueD == breakpointValueD)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.GreaterThanEqual)
                                                        {
                                                            if (expressionValueD >= breakpointValueD)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                        else if (currentOperator == aaBreakpointOperator.GreaterThan)
                                                        {
                                                            if (expressionValueD > breakpointValueD)
                                                            {
                                                                m_foundIndex = i;
                                                            }
                                                        }
                                                    }
                                                    break;
                                            }
                                            status = aaDataValueUpdateStatus.Updated;

                                        }
                                        // Stopping at the first match is what makes row order
                                        // significant: a wider condition placed earlier hides
                                        // every later row it overlaps.
                                        if (m_foundIndex >= 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception during the search is logged and resets m_foundIndex
                                // to -1, while the status keeps any Updated already set.
                                if (m_graphicElement != null)
                                {
                                    Logger.LogError(String.Format("Error: '{0}.{1}' failed for the following reason: '{2}'", m_graphicElement.Name, this.GetType().FullName, ex.ToString()));
                                } 
                                else
                                {
                                    Logger.LogError(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, ex.ToString()));
                                }
                                // At least one of the expessions failed to evaluate.
                                m_foundIndex = -1;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the inner handlers reach here, for example an exception
                // from ValidateDataSources in Discrete mode; they return Error, for which Startup
                // does not call Apply.
                status = aaDataValueUpdateStatus.Error;
                Logger.LogError(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, ex.ToString()));
            }
            return status;
        }

        /// <summary>
        /// Replaces the configuration with a fixed test setup bound to p_tagString: the animation
        /// is enabled and active, and because InternalDispose has just cleared m_expression a new
        /// expression always receives the tag string. The mode is not changed, so the setup follows
        /// the current m_colorChangeType.
        /// </summary>
        public override void SetupTestCode(string p_tagString)
        {
            InternalDispose();
            m_animationState = aaAnimationState.Enabled;
            IsActive = true;

            if (m_expression == null)
            {
                m_expression = new aaExpression();
            }

            if (m_expression != null)
            {
                m_expression.ExpressionString = p_tagString;
            }

            if (m_colorChangeType == aaColorChangeType.Analog)
            {
                // Analog gets five constant breakpoints 0 to 4 with LessThan, so a value of 2.5
                // fails rows 0 to 2 and matches row 3. Their colors form a grey ramp from (0,0,0)
                // to (240,240,240), the same for fill, line and text; any other Type leaves all
                // five colors null.
                m_breakpointCount = 5;
                m_breakpointExpressions = new aaExpression[m_breakpointCount];

                if (m_breakpointExpressions != null)
                {
                    for (int i = 0; i < m_breakpointCount; i++)
                    {
                        m_breakpointExpressions[i] = new aaExpression();
                        if (m_breakpointExpressions[i] != null)
                        {
                            m_breakpointExpressions[i].SetCompiledConstant(i.ToString());
                        }
                    }

                    m_breakpointOperator = new aaBreakpointOperator[m_breakpointCount];
                    if (m_breakpointOperator != null)
                    {
                        for (int i = 0; i < m_breakpointCount; i++)
                        {
                            m_breakpointOperator[i] = aaBreakpointOperator.LessThan;
                        }
                    }

                    m_breakpointColors = new aaFillStyle[m_breakpointCount];
                    if (m_breakpointColors != null)
                    {
                        aaAnimationType type = Type;
                        if (type == aaAnimationType.FillChangeColor)
                        {
                            // Each aaColor is disposed by its using block once the fill style has
                            // been built from it.
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(0, 0, 0)))
                            {
                                m_breakpointColors[0] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(75, 75, 75)))
                            {
                                m_breakpointColors[1] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(150, 150, 150)))
                            {
                                m_breakpointColors[2] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(225, 225, 225)))
                            {
                                m_breakpointColors[3] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(240, 240, 240)))
                            {
                                m_breakpointColors[4] = new aaFillStyle(dummyColor);
                            }
                        }
                        else if (type == aaAnimationType.LineChangeColor)
                        {
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(0, 0, 0)))
                            {
                                m_breakpointColors[0] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(75, 75, 75)))
                            {
                                m_breakpointColors[1] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(150, 150, 150)))
                            {
                                m_breakpointColors[2] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(225, 225, 225)))
                            {
                                m_breakpointColors[3] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(240, 240, 240)))
                            {
                                m_breakpointColors[4] = new aaFillStyle(dummyColor);
                            }
                        }
                        else if (type == aaAnimationType.TextChangeColor)
                        {
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(0, 0, 0)))
                            {
                                m_breakpointColors[0] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(75, 75, 75)))
                            {
                                m_breakpointColors[1] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(150, 150, 150)))
                            {
                                m_breakpointColors[2] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(225, 225, 225)))
                            {
                                m_breakpointColors[3] = new aaFillStyle(dummyColor);
                            }
                            using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(240, 240, 240)))
                            {
                                m_breakpointColors[4] = new aaFillStyle(dummyColor);
                            }
                        }
                    }
                }
            }
            else if (m_colorChangeType == aaColorChangeType.Discrete)
            {
                // Discrete gets fixed true and false colors for fill, line and text types, with
                // fill and text sharing one pair; other types keep the null colors left by
                // InternalDispose.
                aaAnimationType type = Type;
                if (type == aaAnimationType.FillChangeColor)
                {
                    using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(255, 0, 0)))
                    {
                        m_falseColor = new aaFillStyle(dummyColor);
                    }
                    using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(255, 75, 255)))
                    {
                        m_trueColor = new aaFillStyle(dummyColor);
                    }
                }
                else if (type == aaAnimationType.LineChangeColor)
                {
                    using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(0, 240, 240)))
                    {
                        m_falseColor = new aaFillStyle(dummyColor);
                    }
                    using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(0, 255, 0)))
                    {
                        m_trueColor = new aaFillStyle(dummyColor);
                    }
                }
                else if (type == aaAnimationType.TextChangeColor)
                {
                    using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(255, 0, 0)))
                    {
                        m_falseColor = new aaFillStyle(dummyColor);
                    }
                    using (aaColor dummyColor = new aaColor(System.Drawing.Color.FromArgb(255, 75, 255)))
                    {
                        m_trueColor = new aaFillStyle(dummyColor);
                    }
                }
            }
        }

        /// <summary>
        /// Selects the mode: Discrete uses the true and false colors, Analog the breakpoint arrays.
        /// Binary save and load, Startup, OnShow and Evaluate test for Analog explicitly, while XML
        /// save and load, Expressions and UpdateDefaults treat every non-Discrete value as a table.
        /// </summary>
        protected aaColorChangeType m_colorChangeType;

		/// <summary>
		/// The main expression whose value drives every comparison; this animation owns and
		/// disposes it.
		/// </summary>
		protected aaExpression m_expression;
        /// <summary>
        /// Row count set by SetDefaultValues, SetBreakPointsAndColors, the loaders and
        /// SetupTestCode. After a binary load it can differ from the array lengths, and Evaluate
        /// and GetConfiguredReferences go by the expression array's length instead.
        /// </summary>
        protected Int32 m_breakpointCount;
        /// <summary>
        /// Parallel per-row arrays: row i pairs expression i, operator i, color i and use-default
        /// flag i.
        /// </summary>
        protected aaExpression [] m_breakpointExpressions;
        protected aaBreakpointOperator[] m_breakpointOperator;
		protected double [] m_breakpointValues;
        protected aaFillStyle [] m_breakpointColors;
        protected bool[] m_breakpointColorsUseDefault;
        protected aaFillStyle m_trueColor;
		protected aaFillStyle m_falseColor;
        /// <summary>
        /// Fallback default style used when the element has no merged named style;
        /// UpdateDefaultFillStyle sets it to a clone that this animation owns.
        /// </summary>
        protected aaFillStyle m_defaultFillStyle;
        /// <summary>
        /// Set during Analog Startup; true means no breakpoint was subscribed as an external
        /// reference.
        /// </summary>
        protected bool m_allConstant;

        /// <summary>
        /// Boolean read by the last Discrete Evaluate; false after a failed validation or
        /// conversion.
        /// </summary>
        protected bool m_bBoolData;
        /// <summary>
        /// Set by Evaluate; false when validation failed or a value could not be read as a finite
        /// number.
        /// </summary>
        protected bool m_qualityOk;

        protected bool m_trueColorUseDefault;
        protected bool m_falseColorUseDefault;
        /// <summary>
        /// Starts true, so string tables compare ignoring case unless a load or the IgnoreCase
        /// setter changes it.
        /// </summary>
        protected bool m_ignoreCase = true;
        /// <summary>
        /// Value type for Analog reads and comparisons; SetDefaultValues sets Double.
        /// </summary>
        protected aaDataType m_dataType;
        /// <summary>
        /// Non-null only for group elements that are not paths, as decided in the constructor.
        /// </summary>
        protected aaGroup m_groupElement;

        protected  bool m_hasApplied = false;

        /// <summary>
        /// Localized validation messages, loaded from resources on first use and shared by all
        /// instances.
        /// </summary>
        protected static string m_ColorChangeAnimationBreakPointValidRangeMsg;
        protected static string m_ColorChangeAnimationBreakPointNotNullMsg;
        protected static string m_ColorChangeAnimationBreakPointLengthNotMatchMsg;
        protected static string m_ColorChangeAnimationBreakPointColorsNotNullMsg;
    }
}
