/*
 * Implements a blink animation for a graphic element. A boolean expression decides whether the
 * element blinks, and blinking either toggles the element's visibility or switches its text, line
 * and fill between their normal style and configured blink styles. The expression is evaluated
 * from subscribed data, or once at startup when it has no external data. Startup, OnShow, OnHide
 * and Shutdown manage the expression's subscription and stop blinking when the element goes away.
 * Evaluate caches a boolean value and a quality flag; Apply reads them to start or stop blinking,
 * and each Blink call advances the blink by one phase through the toggle handlers, which flip
 * per-channel phase flags and ask the element to repaint. The settings persist through a binary
 * format and an XML format, each with loaders chosen by graphic version.
 */
#region Using directives
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Security.Permissions;
using System.Drawing.Drawing2D;
using ElleLix.Visualization.GraphicLibraryPublic;
using aaAnimatedColor = System.Drawing.Color;
using aaAnimatedPen = System.Drawing.Pen;
using aaAnimatedBrush = System.Drawing.Brush;
using aaAnimatedImage = System.Drawing.Image;
using aaAnimatedGradientBrush = System.Drawing.Drawing2D.PathGradientBrush;
using aaAnimatedLinearGradientBrush = System.Drawing.Drawing2D.LinearGradientBrush;
using aaAnimatedRectangle = System.Drawing.Rectangle;
using aaAnimatedPoint = System.Drawing.PointF;
using aaAnimatedFont = System.Drawing.Font;
using aaAnimatedCustomLineCap = System.Drawing.Drawing2D.CustomLineCap;

#endregion

namespace ElleLix.Visualization.GraphicLibrary
{
    #region aaBlinkAnimation
    public class aaBlinkAnimation : aaAnimation
    {
        #region Members
        /// <summary>
        /// The boolean expression that decides whether the element blinks; this class disposes it
        /// when it is replaced through Expression and on Dispose.
        /// </summary>
        protected aaExpression m_expression = null;
        /// <summary>
        /// Blink styles for text, fill and line. Initialize hands them to the element's style data
        /// at first startup, and each toggle handler only switches to the blink style when the
        /// matching style is non-null.
        /// </summary>
        protected aaFillStyle m_TextBlinkColor = null;
        protected aaFillStyle m_FillBlinkColor = null;
        protected aaFillStyle m_LineBlinkColor = null;
        /// <summary>
        /// When true the element blinks while the expression is true; when false the condition is
        /// inverted, so it blinks while the expression is false.
        /// </summary>
        protected bool m_BlinkWhenExpressionIsTrue = true;
        /// <summary>
        /// Selects the mode: true toggles the whole element's visibility, false toggles the text,
        /// line and fill styles chosen by the three flags below.
        /// </summary>
        protected bool m_BlinkInvisible = false;
        protected bool m_BlinkText = true;
        protected bool m_BlinkLine = true;
        protected bool m_BlinkColor = true;
        protected aaBlinkSpeed m_BlinkSpeed = aaBlinkSpeed.Slow;
        /// <summary>
        /// Set through IsBlinkSuspended; while true, Apply and Blink return without acting.
        /// </summary>
        protected bool m_isBlinkSuspended = false;

        // some members used to avoid the expensive invalidation call.
        protected bool m_suspendBlinkText = false;
        protected bool m_suspendBlinkLine = false;
        protected bool m_suspendBlinkColor = false;
        /// <summary>
        /// Boolean value of the expression cached by the latest Evaluate and read by Apply and
        /// Blink; it is reset to false at the start of each evaluation, so a failed conversion
        /// leaves it false.
        /// </summary>
        protected bool m_boolData = false;

        /// <summary>
        /// Phase flags for attribute blinking: true means the original style is showing and the
        /// next toggle switches to the blink style; false means the blink style is showing and the
        /// next toggle restores the original.
        /// </summary>
        internal bool m_CurrentOriginalFillStyle = true;
        internal bool m_CurrentOriginalLineStyle = true;
        internal bool m_CurrentOriginalTextStyle = true;
        /// <summary>
        /// True while invisible blinking has hidden the element; InvisibleBlinkEventHandler flips
        /// it together with the element's Visible property.
        /// </summary>
        internal bool m_CurrentOriginalInvisible = false;
        /// <summary>
        /// Data quality from the latest Evaluate; when false, Apply stops blinking and Blink does
        /// nothing, whatever m_boolData holds.
        /// </summary>
        protected bool m_qualityOk = false;

        /// <summary>
        /// Cleared by Initialize when the element has no line style data, which makes
        /// LineBlinkHandler skip the line channel.
        /// </summary>
        protected bool m_lineStyleBlinkable = true;
        // check whether the current attribute blink has been started or not. false by default.
        protected bool m_BlinkStarted = false;
        // check whether the animation should be skipped or not. false by default if the
        // following situations (container and element are not visible, the blink compaion symbol)
        // occur.
        protected bool m_DisableAnimation = false;
        /// <summary>
        /// Makes Startup run Initialize only the first time it finds an expression.
        /// </summary>
        protected bool m_bInitialized = false;
        /// <summary>
        /// Cleared by OnHide and set again by OnShow; Blink only toggles while it is true.
        /// </summary>
        private bool m_isWindowMaximized = true;

        // reference to the containing element
        private aaGraphicElement m_blincGraphicElement = null;
        #endregion

        #region Constants
        /// <summary>
        /// The binary-independent XML names: the latest XML loader reads the expression from the
        /// Discrete child element, while the older loaders read the expression text from the
        /// Expression element.
        /// </summary>
        private const string m_xmlElement_DiscreteExpression = "Discrete";
        private const string m_xmlElement_Expression = "Expression";
        private const string m_xmlAttribute_TextColor = "TextColor";
        private const string m_xmlAttribute_LineColor = "LineColor";
        private const string m_xmlAttribute_FillColor = "FillColor";
        /// <summary>
        /// Attribute names written by the XML Save and read back by the loaders; the three color
        /// names are used as child element names rather than attributes.
        /// </summary>
        private const string m_xmlAttribute_Speed = "BlinkSpeed";
        private const string m_xmlAttribute_BlinkInvisible = "BlinkInvisible";
        private const string m_xmlAttribute_BlinkWhenExpressionIsTrue = "BlinkWhenExpressionIsTrue";
        private const string m_xmlAttribute_BlinkText = "BlinkText";
        private const string m_xmlAttribute_BlinkLine = "BlinkLine";
        private const string m_xmlAttribute_BlinkColor = "BlinkColor";
        #endregion

        #region Construction/Destruction
        /// <summary>
        /// Binds the animation to the given graphic element and gives every setting its default
        /// through SetDefaultValues.
        /// </summary>
        internal aaBlinkAnimation(aaGraphicElement graphicElement)
            :base(graphicElement)
        {
            m_blincGraphicElement = graphicElement;
            SetDefaultValues();
        }

        /// <summary>
        /// Shared by the constructor and ClearConfigurationAndResetDefaultValues: creates a fresh
        /// expression and white blink styles for all three channels, selects slow attribute
        /// blinking of text, line and fill while the expression is true, and resets the phase flags
        /// to the original-style state. It assigns new objects without disposing the old ones,
        /// which is why the reset path runs InternalDispose first.
        /// </summary>
        private void SetDefaultValues()
        {
            m_expression = new aaExpression();
            m_TextBlinkColor = new aaFillStyle(aaColor.White);
            m_FillBlinkColor = new aaFillStyle(aaColor.White);
            m_LineBlinkColor = new aaFillStyle(aaColor.White);
            m_BlinkInvisible = false;
            m_BlinkSpeed = aaBlinkSpeed.Slow;
            m_CurrentOriginalFillStyle = true;
            m_CurrentOriginalLineStyle = true;
            m_CurrentOriginalTextStyle = true;
            m_CurrentOriginalInvisible = false;
            m_BlinkText = true;
            m_BlinkLine = true;
            m_BlinkColor = true;
            m_BlinkWhenExpressionIsTrue = true;
            if (m_expression != null)
            {
                m_expression.ExpectedExpressionOrReference = true;
            }
        }

        /// <summary>
        /// Returns a new blink animation on the same graphic element; it carries only the defaults
        /// set by the constructor, not this instance's settings.
        /// </summary>
        protected override aaAnimation CreateAnimation()
        {
            return new aaBlinkAnimation(m_graphicElement);
        }

        /// <summary>
        /// Runs only if the garbage collector finalizes the object; it logs the runtime type
        /// through aaVisLogger and releases nothing itself.
        /// </summary>
        ~aaBlinkAnimation()
        {
            aaVisLogger.LogDisposeError(this.GetType());
        }

        /// <summary>
        /// Releases the owned expression and the three blink styles before the base class does its
        /// own cleanup.
        /// </summary>
        public override void Dispose()
        {
            InternalDispose();    
            base.Dispose();
        }

        /// <summary>
        /// Disposes each owned object and nulls its field, so a repeated call skips everything
        /// already released.
        /// </summary>
        private void InternalDispose()
        {
            if (m_expression != null )
            {
                m_expression.Dispose();
                m_expression = null;
            }
            if (m_TextBlinkColor != null)
            {
                m_TextBlinkColor.Dispose();
                m_TextBlinkColor = null;
            }
            if (m_LineBlinkColor != null)
            {
                m_LineBlinkColor.Dispose();
                m_LineBlinkColor = null;
            }
            if (m_FillBlinkColor != null)
            {
                m_FillBlinkColor.Dispose();
                m_FillBlinkColor = null;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Replacing the expression marks the owning container as modified and disposes the
        /// previous expression, so the animation owns whichever expression it holds.
        /// </summary>
        internal aaExpression Expression
        {
            get { return m_expression; }
            set
            {
                if (m_graphicElement != null && m_graphicElement.m_container != null)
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
        /// Exposes the single expression as a one-element array; the element is null after Dispose.
        /// </summary>
        public override aaExpression[] Expressions
        {
            get
            {
                aaExpression[] aaExpressionArray = new aaExpression[1];
                aaExpressionArray[0] = m_expression;
                return aaExpressionArray;
            }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("BlinkAnimation"); }
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.Blink; }
        }

        /// <summary>
        /// Assigning a different style disposes the old one first, while assigning the same
        /// instance keeps it alive; either way the owning container, when present, is marked
        /// modified.
        /// </summary>
        public aaFillStyle TextBlinkColor
        {
            get{ return m_TextBlinkColor; }
            set
            { 
                if (m_TextBlinkColor != null && m_TextBlinkColor != value)
                {
                    m_TextBlinkColor.Dispose();
                }
                if (m_graphicElement != null && m_graphicElement.m_container != null)
                {
                    m_graphicElement.m_container.IsModified = true;
                }
                m_TextBlinkColor = value; 
            }
        }

        /// <summary>
        /// Same ownership and modification rules as TextBlinkColor, applied to the fill blink
        /// style.
        /// </summary>
        public aaFillStyle FillBlinkColor
        {
            get {return m_FillBlinkColor;}
            set
            {
                if (m_FillBlinkColor != null && m_FillBlinkColor != value)
                {
                    m_FillBlinkColor.Dispose();
                }
                if (m_graphicElement != null && m_graphicElement.m_container != null)
                {
                    m_graphicElement.m_container.IsModified = true;
                }
                m_FillBlinkColor = value;
            }
        }

        /// <summary>
        /// Same ownership and modification rules as TextBlinkColor, applied to the line blink
        /// style.
        /// </summary>
        public aaFillStyle LineBlinkColor
        {
            get { return m_LineBlinkColor; }
            set
            {
                if (m_LineBlinkColor != null && m_LineBlinkColor != value)
                {
                    m_LineBlinkColor.Dispose();
                }
                if (m_graphicElement != null && m_graphicElement.m_container != null)
                {
                    m_graphicElement.m_container.IsModified = true;
                }
                m_LineBlinkColor = value;
            }
        }

        /// <summary>
        /// These flags are read live by Apply, Blink and the toggle handlers, so a change takes
        /// effect on the next such call; BlinkText and BlinkLine are also copied into the element's
        /// style data by Initialize at first startup.
        /// </summary>
        public bool BlinkInvisible
        {
            get { return m_BlinkInvisible; }
            set 
            {
                m_BlinkInvisible = value;
            }
        }

        public bool BlinkText
        {
            get { return m_BlinkText; }
            set 
            { 
                m_BlinkText = value; 
            }
        }

        public bool BlinkLine
        {
            get { return m_BlinkLine; }
            set 
            { 
                m_BlinkLine = value; 
            }
        }

        public bool BlinkColor
        {
            get { return m_BlinkColor; }
            set 
            { 
                m_BlinkColor = value; 
            }
        }

        /// <summary>
        /// Stored and persisted by both Save methods; in this class only DescriptionText reads it,
        /// to pick the speed wording.
        /// </summary>
        public aaBlinkSpeed BlinkSpeed
        {
            get { return m_BlinkSpeed; }
            set 
            {
                m_BlinkSpeed = value;
            }
        }

        public bool BlinkWhenExpressionIsTrue
        {
            get { return m_BlinkWhenExpressionIsTrue; }
            set 
            { 
                m_BlinkWhenExpressionIsTrue = value;
            }
        }

        /// <summary>
        /// Write-only. True stops attribute blinking, restoring the original styles, before the
        /// flag is stored; false calls StartAttributeBlink, which only switches to the blink styles
        /// when attribute blinking is not already marked started. While the flag is true, Apply and
        /// Blink do nothing and OnHide skips its stop calls.
        /// </summary>
        internal bool DisableAnimation
        {
            set
            {
                if (value == true)
                {
                    StopAttributeBlink();
                }
                else
                {
                    // we need to restart it.
                    StartAttributeBlink();
                }
                m_DisableAnimation = value;
            }
        }
        #endregion

        #region Properties -- QuickScript only, exposed via scripting extensions _GraphicElement
        /// <summary>
        /// Acts only when the value changes. Suspending stops the mode chosen by BlinkInvisible;
        /// resuming stores false before calling Apply, which matters because Apply returns early
        /// while suspended, and Apply then rebuilds the state from the cached m_boolData and
        /// m_qualityOk.
        /// </summary>
        public bool IsBlinkSuspended
        {
            get { return m_isBlinkSuspended; }
            set
            {
                if (m_isBlinkSuspended != value)
                {
                    m_isBlinkSuspended = value;
                    if (m_isBlinkSuspended)
                    {
                        if (m_BlinkInvisible)
                        {
                            StopInvisibleBlink();
                        }
                        else
                        {
                            StopAttributeBlink();
                        }
                    }
                    else
                    {
                        // we need to re-apply the blink settings
                        Apply();
                    }
                }

            }
        }
        #endregion

        #region Properties -- internal for suppression
        /// <summary>
        /// Setting true returns the element's text to its original style and marks the text phase
        /// as original, without a repaint; AttributeBlinkEventHandler then skips the text channel
        /// until the flag is cleared. Setting false changes nothing else, and the next toggle
        /// resumes from the original phase.
        /// </summary>
        internal bool SuspendBlinkText
        {
            get { return m_suspendBlinkText; }
            set 
            {
                m_suspendBlinkText = value;

                if (m_suspendBlinkText && m_graphicElement != null)
                {
                    aaTextStyleData textStyle = m_graphicElement.m_textStyleData;
                    if (textStyle != null)
                    {
                        textStyle.BlinkTextStarted = false;
                        m_CurrentOriginalTextStyle = true;
                    }
                }

            }
        }

        /// <summary>
        /// Same as SuspendBlinkText for the line channel, working on the element's line style data.
        /// </summary>
        internal bool SuspendBlinkLine
        {
            get { return m_suspendBlinkLine; }
            set 
            {
                m_suspendBlinkLine = value;

                if (m_suspendBlinkLine && m_graphicElement != null)
                {
                    aaLineStyleData lineStyle = m_graphicElement.m_lineStyleData;
                    if (lineStyle != null)
                    {
                        lineStyle.BlinkLineStarted = false;
                        m_CurrentOriginalLineStyle = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same as SuspendBlinkText for the fill channel, clearing FillWithBlink on the element's
        /// fill style data.
        /// </summary>
        internal bool SuspendBlinkColor
        {
            get { return m_suspendBlinkColor; }
            set 
            {
                m_suspendBlinkColor = value;
                
                if (m_suspendBlinkColor && m_graphicElement != null)
                {
                    aaFillStyleData fillStyle = m_graphicElement.m_fillStyleData;
                    if (fillStyle != null)
                    {
                        fillStyle.FillWithBlink = false;
                        m_CurrentOriginalFillStyle = true;
                    }
                }
            }
        }
        #endregion

        #region aaGraphicFragment implementation
        /// <summary>
        /// Disposes the owned objects before SetDefaultValues replaces them, then lets the base
        /// class reset its own configuration.
        /// </summary>
        public override void ClearConfigurationAndResetDefaultValues()
        {
            InternalDispose();
            SetDefaultValues();
            base.ClearConfigurationAndResetDefaultValues();
        }

        /// <summary>
        /// The text (string) which is displayed to the user about the element,
        /// describing the configured blink animation.
        /// </summary>
        public override string DescriptionText
        {
            get
            {
                // Appends sentences after the base description in a fixed order: the expression
                // (or a no-expression note), the blink mode, the blinking channels, the true or
                // false condition, and the speed, each ended by the Dot and Blink.Space resources.
                string descriptionText = base.DescriptionText + "\n";

                // An expression whose string is empty is described the same way as a missing one.
                if (Expression == null || Expression.ExpressionString.Length <= 0)
                {
                    descriptionText += aaGraphicLibraryResource.GetString("Animation.NoExpression") +
                        aaGraphicLibraryResource.GetString("Animation.Dot") + aaGraphicLibraryResource.GetString("Animation.Blink.Space");
                }
                else
                {
                    descriptionText += aaGraphicLibraryResource.GetString("Animation.ConfgFor");
                    descriptionText += " \"" + Expression.ExpressionString + "\"" + aaGraphicLibraryResource.GetString("Animation.Dot")+ aaGraphicLibraryResource.GetString("Animation.Blink.Space");
                }
                descriptionText += aaGraphicLibraryResource.GetString("Animation.Blink1") + aaGraphicLibraryResource.GetString("Animation.Blink.Space");
                if (m_BlinkInvisible)
                {
                    descriptionText += aaGraphicLibraryResource.GetString("Animation.Blink2");
                }
                else
                {
                    descriptionText += aaGraphicLibraryResource.GetString("Animation.Blink3")
                        + aaGraphicLibraryResource.GetString("Animation.Blink.Space");
                    // Joins the enabled channels in the order fill, line, text. All three give
                    // FillColor, Comma, LineColor, Space And Blink.Space, TextColor; fill and line
                    // give FillColor, Blink.Space And Blink.Space, LineColor; line and text give
                    // LineColor, Space And Blink.Space, TextColor; text alone gives just
                    // TextColor.
                    if (BlinkColor)
                    {
                        descriptionText += aaGraphicLibraryResource.GetString("Animation.FillColor");
                    }

                    if (BlinkLine)
                    {
                        if (BlinkColor)
                        {
                            if (BlinkText)
                            {
                                descriptionText += aaGraphicLibraryResource.GetString("Animation.Comma");
                            }
                            else
                            {
                                descriptionText += aaGraphicLibraryResource.GetString("Animation.Blink.Space")
                                    + aaGraphicLibraryResource.GetString("Animation.And")
                                    + aaGraphicLibraryResource.GetString("Animation.Blink.Space");
                            }
                        }
                        descriptionText += aaGraphicLibraryResource.GetString("Animation.LineColor");
                    }

                    if (BlinkText)
                    {
                        if (BlinkColor || BlinkLine)
                        {
                            descriptionText += aaGraphicLibraryResource.GetString("Animation.Space")
                                + aaGraphicLibraryResource.GetString("Animation.And")
                                + aaGraphicLibraryResource.GetString("Animation.Blink.Space");
                        }
                        descriptionText += aaGraphicLibraryResource.GetString("Animation.TextColor");
                    }
                }

                descriptionText += aaGraphicLibraryResource.GetString("Animation.Blink.Space");
                if (BlinkWhenExpressionIsTrue)
                {
                    descriptionText += aaGraphicLibraryResource.GetString("Animation.BlinkExpressionTrue") +
                        aaGraphicLibraryResource.GetString("Animation.Dot") + aaGraphicLibraryResource.GetString("Animation.Blink.Space");
                }
                else
                {
                    descriptionText += aaGraphicLibraryResource.GetString("Animation.BlinkExpressionFalse") +
                        aaGraphicLibraryResource.GetString("Animation.Dot") + aaGraphicLibraryResource.GetString("Animation.Blink.Space");
                }

                descriptionText += aaGraphicLibraryResource.GetString("Animation.Blink4")
                + aaGraphicLibraryResource.GetString("Animation.Blink.Space");
                // Fast and Medium have their own strings; any other speed value, including Slow,
                // uses Blink7.
                if (BlinkSpeed == aaBlinkSpeed.Fast)
                {
                    descriptionText += aaGraphicLibraryResource.GetString("Animation.Blink5") ;
                 }
                else if (BlinkSpeed == aaBlinkSpeed.Medium)
                {
                    descriptionText += aaGraphicLibraryResource.GetString("Animation.Blink6");
                }
                else
                {
                    descriptionText += aaGraphicLibraryResource.GetString("Animation.Blink7");
                }
                descriptionText += aaGraphicLibraryResource.GetString("Animation.Dot");

                return descriptionText;
            }
        }
        #endregion

        #region Save/Load
        /// <summary>
        /// Writes base data, the expression, the text, fill and line styles, then BlinkInvisible,
        /// the speed as a 32-bit integer and the WhenTrue, Text, Line and Color flags.
        /// LoadLatestVersion reads back in exactly this order, so the two must change together.
        /// </summary>
        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            m_expression.Save(w);

            if (m_TextBlinkColor != null)
            {
                m_TextBlinkColor.Save(w);
            }
            if (m_FillBlinkColor != null)
            {
                m_FillBlinkColor.Save(w);
            }
            if (m_LineBlinkColor != null)
            {
                m_LineBlinkColor.Save(w);
            }
            w.Write(m_BlinkInvisible);
            w.Write((int)m_BlinkSpeed);
            w.Write(m_BlinkWhenExpressionIsTrue);
            w.Write(m_BlinkText);
            w.Write(m_BlinkLine);
            w.Write(m_BlinkColor);            
        }

        /// <summary>
        /// Graphic versions 68 and above use the full layout with compiled binaries, versions 2
        /// through 67 use LoadVersion67, and lower versions go to LoadVersion1. For example,
        /// version 67 takes the second branch and version 1 the third.
        /// </summary>
        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            if (graphicVersion >= 68)
            { 
                LoadLatestVersion(r, graphicVersion, compiledBinaries);
            }
            else if (graphicVersion >= 2)
            {
                LoadVersion67(r, graphicVersion);
            }
            else // original release
            {
                LoadVersion1(r, graphicVersion);
            }
        }

        /// <summary>
        /// Reads the layout Save writes. A missing expression is constructed directly from the
        /// reader and missing styles are created before loading, so every field is non-null
        /// afterwards.
        /// </summary>
        private void LoadLatestVersion(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            
            if (m_expression == null)
            {
                m_expression = new aaExpression(r, graphicVersion, compiledBinaries);
            }
            else
            {
                m_expression.Load(r, graphicVersion, compiledBinaries);
            }
 
            if (m_TextBlinkColor != null)
            {
                m_TextBlinkColor.Load(r, graphicVersion);
            }
            else
            {
                m_TextBlinkColor = new aaFillStyle();
                if (m_TextBlinkColor != null)
                {
                    m_TextBlinkColor.Load(r, graphicVersion);
                }
            }

            if (m_FillBlinkColor != null)
            {
                m_FillBlinkColor.Load(r, graphicVersion);
            }
            else
            {
                m_FillBlinkColor = new aaFillStyle();
                if (m_FillBlinkColor != null)
                {
                    m_FillBlinkColor.Load(r, graphicVersion);
                }
            }

            if (m_LineBlinkColor != null)
            {
                m_LineBlinkColor.Load(r, graphicVersion);
            }
            else
            {
                m_LineBlinkColor = new aaFillStyle();
                if (m_LineBlinkColor != null)
                {
                    m_LineBlinkColor.Load(r, graphicVersion);
                }
            }
            // The six trailing values follow the styles in the same order Save writes them; the
            // speed integer is cast straight to aaBlinkSpeed.
            m_BlinkInvisible = r.ReadBoolean();
            m_BlinkSpeed = (aaBlinkSpeed)r.ReadInt32();
            m_BlinkWhenExpressionIsTrue = r.ReadBoolean();     
            m_BlinkText = r.ReadBoolean();
            m_BlinkLine = r.ReadBoolean();
            m_BlinkColor = r.ReadBoolean();

            // Tells the owning element that it carries a blink animation.
            if (m_graphicElement != null)
            {
                m_graphicElement.m_hasBlinkAnimation = true;
            }
        }

        /// <summary>
        /// Older layout: no compiled binaries are passed, and only BlinkInvisible and the speed
        /// follow the styles, so BlinkWhenExpressionIsTrue, BlinkText, BlinkLine and BlinkColor
        /// keep their current values, which are true after construction.
        /// </summary>
        private void LoadVersion67(BinaryReader r, uint graphicVersion)
        {
            base.Load(r, graphicVersion, null);

            if (m_expression == null)
            {
                m_expression = new aaExpression(r, graphicVersion, null);
            }
            else
            {
                m_expression.Load(r, graphicVersion, null);
            }

            if (m_TextBlinkColor != null)
            {
                m_TextBlinkColor.Load(r, graphicVersion);
            }
            else
            {
                m_TextBlinkColor = new aaFillStyle();
                if (m_TextBlinkColor != null)
                {
                    m_TextBlinkColor.Load(r, graphicVersion);
                }
            }

            if (m_FillBlinkColor != null)
            {
                m_FillBlinkColor.Load(r, graphicVersion);
            }
            else
            {
                m_FillBlinkColor = new aaFillStyle();
                if (m_FillBlinkColor != null)
                {
                    m_FillBlinkColor.Load(r, graphicVersion);
                }
            }

            if (m_LineBlinkColor != null)
            {
                m_LineBlinkColor.Load(r, graphicVersion);
            }
            else
            {
                m_LineBlinkColor = new aaFillStyle();
                if (m_LineBlinkColor != null)
                {
                    m_LineBlinkColor.Load(r, graphicVersion);
                }
            }
            m_BlinkInvisible = r.ReadBoolean();
            m_BlinkSpeed = (aaBlinkSpeed)r.ReadInt32();

            if (m_graphicElement != null)
            {
                m_graphicElement.m_hasBlinkAnimation = true;
            }
        }

        /// <summary>
        /// Logs an error naming the type; no data is read from the reader.
        /// </summary>
        private void LoadVersion1(BinaryReader r, uint graphicVersion) 
        {
            // not pretty but will give a hint.
            Diagnostics.Logger.LogError("Error: '" + this.GetType().FullName + "' failed for the following reason: version not supported");
        }
        #endregion

        #region Reference Management
        /// <summary>
        /// Reports the expression's references with an unknown required type, labelled with this
        /// animation's display name; nothing is added when there is no expression.
        /// </summary>
        internal override void GetConfiguredReferences(ref aaReferenceList ReferenceList, aaGraphicElement OwningElement)
        {
            if (m_expression != null)
            {
                m_expression.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, OwningElement, DisplayName, "", "", "");
            }
        }
        #endregion // Reference Management

        #region Animation Implementation
        /// <summary>
        /// Does nothing unless the animation is active and has an expression. The order is:
        /// Initialize on first use, start the expression, subscribe it where allowed, then evaluate
        /// at once for expressions that will not be subscribed.
        /// </summary>
        internal override void Startup(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicContainer p_aaParentContainer, aaGraphicContainer p_aaOwningContainer, aaGraphicElement p_aaOwningElement, string p_owningObject)
        {
            if (IsActive == true)
            {
                if (m_expression != null)
                {
                    if (!m_bInitialized)
                    {
                        // Runs before the expression starts, so the element's style data already
                        // holds the blink styles and enable flags when the Apply below first
                        // toggles them.
                        Initialize();
                        m_bInitialized = true;
                    }
                    m_expression.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, 
                        p_aaOwningElement, p_owningObject);

                    // Only client tag and DA reference expressions are subscribed with the
                    // manager; Shutdown, OnShow and OnHide use the same test, so registration and
                    // release stay paired.
                    if (p_aaSubscriptionManager != null)
                    {
                        ///check to avoid the animation subscribe launched which is not allowed.
                        if ((m_expression.ExpressionType == aaExpressionType.ClientTag ||
                            m_expression.ExpressionType == aaExpressionType.DAReference))
                        {
                            p_aaSubscriptionManager.SubscribeExpression(m_expression, p_aaOwningElement, this, this, p_owningObject);
                        }
                    }

                    // Always update the default values if the expression is all constant or manufacturing view type
                    if ((m_expression.ExpressionType == aaExpressionType.ManufacturingViewType) ||
                        (!m_expression.HasExternalDataSources && m_expression.IsExpression))
                    {
                        // Need to perform an evaluate and apply the correct logo.
                        switch (Evaluate())
                        {
                            case aaDataValueUpdateStatus.Updated:
                                Apply();
                                break;
                            case aaDataValueUpdateStatus.NoChange:
                            case aaDataValueUpdateStatus.Error:
                            default:
                                {
                                    break;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes the same expression kinds Startup subscribed, then stops both blink modes
        /// so the element is left visible with its original styles. m_DisableAnimation is cleared
        /// even when the animation is inactive, so the next startup begins enabled.
        /// </summary>
        internal override void Shutdown(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicElement p_aaOwningElement)
        {
            if (IsActive == true)
            {
                if (m_expression != null && p_aaSubscriptionManager != null)
                {
                    ///check to avoid the animation subscribe launched which is not allowed.
                    if ((m_expression.ExpressionType == aaExpressionType.ClientTag ||
                        m_expression.ExpressionType == aaExpressionType.DAReference))
                    {
                        p_aaSubscriptionManager.UnsubscribeExpression(m_expression, p_aaOwningElement, this);
                    }
                }

                StopAttributeBlink();
                StopInvisibleBlink();
            }
            m_DisableAnimation = false;
        }

        /// <summary>
        /// Registers the expression again for the subscribed kinds, and sets m_isWindowMaximized so
        /// Blink toggles again.
        /// </summary>
        internal override void OnShow(aaDataSubscriptionManager p_aaSubscriptionManager)
        {
            if (IsActive == true)
            {
                if (m_expression != null && p_aaSubscriptionManager != null)
                {
                    ///check to avoid the animation subscribe launched which is not allowed.
                    if ((m_expression.ExpressionType == aaExpressionType.ClientTag ||
                        m_expression.ExpressionType == aaExpressionType.DAReference))
                    {
                        p_aaSubscriptionManager.RegisterExpression(m_expression);
                    }
                }
                m_isWindowMaximized = true;
            }
        }

        /// <summary>
        /// Mirror of OnShow. Blinking is stopped unless disabled, since setting DisableAnimation
        /// already stopped attribute blinking; clearing m_isWindowMaximized makes Blink ignore
        /// calls while hidden.
        /// </summary>
        internal override void OnHide(aaDataSubscriptionManager p_aaSubscriptionManager)
        {
            if (IsActive == true)
            {
                if (m_expression != null && p_aaSubscriptionManager != null)
                {
                    ///check to avoid the animation subscribe launched which is not allowed.
                    if ((m_expression.ExpressionType == aaExpressionType.ClientTag ||
                        m_expression.ExpressionType == aaExpressionType.DAReference))
                    {
                        p_aaSubscriptionManager.UnregisterExpression(m_expression);
                    }
                }
                if (!m_DisableAnimation)
                {
                    StopAttributeBlink();
                    StopInvisibleBlink();
                }
                m_isWindowMaximized = false;
            }
        }

        /// <summary>
        /// Returns Updated only when the expression value exists, its data sources validate and its
        /// Boolean conversion succeeds; NoChange when there is no value or the quality check fails;
        /// Error when an exception escapes the inner handling. Example: validation passes but the
        /// conversion throws, so m_qualityOk becomes false, the result stays NoChange, and a later
        /// Apply stops blinking.
        /// </summary>
        public override aaDataValueUpdateStatus Evaluate()
        {
            aaDataValueUpdateStatus result = aaDataValueUpdateStatus.NoChange;

            try
            {
                if (m_expression != null && m_expression.m_expressionValue != null)
                {
                    // Both cached results are reset before each evaluation, so a failure anywhere
                    // below leaves m_boolData false.
                    m_boolData = false;
                    m_qualityOk = true;
                    try
                    {
                        // check the data quality first to see whether we should run or stop the animation
                        m_qualityOk = m_expression.ValidateDataSources(this.Type, false);

                        if (m_qualityOk)
                        {
                            // data quality is OK
                            try
                            {
                                // A conversion failure lands in the catch below, which marks the
                                // quality bad so Apply and Blink stop acting on this value.
                                m_boolData = m_expression.m_expressionValue.Boolean;
                            }
                            catch
                            {
                                m_qualityOk = false;
                                try
                                {
                                    if (m_graphicElement != null)
                                    {
                                        Diagnostics.Logger.LogTrace("'" + m_graphicElement.Name + "." + this.GetType().FullName + "': Unable to do the data conversion. A data change occured but the animation did not process the data");
                                    }
                                    else
                                    {
                                        Diagnostics.Logger.LogTrace("'" + this.GetType().FullName + "': Unable to do the data conversion. A data change occured but the animation did not process the data");

                                    }
                                    // NOTE: this is what we need to express: we have bad data coming thru but we want the runtime to show the bad data
                                    // this was added after a change in the runtime behavior: the boolExpression.cs was redesiged and we now do not
                                    // can this data back out. Since it is small change in behavior: we will only apply it if the expression does not
                                    // need bad data...
                                    if (m_expression.ExpressionType == aaExpressionType.DAReference ||
                                        m_expression.ExpressionType == aaExpressionType.ClientTag)
                                    {
                                        // For subscribed expression kinds, each data source status
                                        // is marked with bad OPC quality and a configuration error
                                        // category, so the runtime shows the value as bad; the
                                        // empty catch keeps a failure in this logging and marking
                                        // from escaping.
                                        if (m_expression.DataSourceValueStatus != null)
                                        {
                                            // intIndex holds the array length and x walks from 0
                                            // to length minus 1; null entries are skipped.
                                            for (int intIndex = m_expression.DataSourceValueStatus.Length, x = 0; x < intIndex; ++x)
                                            {
                                                if (m_expression.DataSourceValueStatus[x] != null)
                                                {
                                                    m_expression.DataSourceValueStatus[x].Quality.OpcQuality = OpcQualityMask.OpcQualityBad;
                                                    m_expression.DataSourceValueStatus[x].Status.Category = aaDataStatusCategory.ConfigurationError;
                                                }
                                            }
                                        }
                                    }

                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        // Any exception from validation or logging marks the quality bad and is
                        // logged with the element name when an element exists.
                        m_qualityOk = false;
                        if (m_graphicElement != null)
                        {
                            Diagnostics.Logger.LogError("Error: '" + m_graphicElement.Name + "." + this.GetType().FullName + "' failed for the following reason: '" + e.ToString() + "'");
                        }
                        else
                        {
                            Diagnostics.Logger.LogError("Error: '" + this.GetType().FullName + "' failed for the following reason: '" + e.ToString() + "'");
                        }
                    }
                    // Updated tells the caller that m_boolData and m_qualityOk now hold a usable
                    // value for Apply.
                    if (m_qualityOk)
                    {
                        result = aaDataValueUpdateStatus.Updated;
                    }
                }
            }
            catch (System.Exception e)
            {
                result = aaDataValueUpdateStatus.Error;
                m_qualityOk = false;
                Diagnostics.Logger.LogError("Error: '" + this.GetType().FullName + "' failed for the following reason: '" + e.ToString() + "'");
            }

            return result;
        }

        /// <summary>
        /// Decides from the values cached by Evaluate: needblink is m_boolData, inverted when
        /// BlinkWhenExpressionIsTrue is false. Example: BlinkWhenExpressionIsTrue false and
        /// m_boolData false give needblink true, so with good quality blinking starts; bad quality
        /// stops it whatever the value.
        /// </summary>
        public override void Apply()
        {
            if (m_DisableAnimation || IsBlinkSuspended)
            {
                // There is nothing we can do.
                return;
            }
            bool needblink = false;
            // we handle the animation.
            if (m_BlinkWhenExpressionIsTrue)
            {
                needblink = m_boolData;
            }
            else
            {
                needblink = !m_boolData;
            }
            // check the data conditions
            if (!needblink || !m_qualityOk)
            {
                // stop needed
                if (m_BlinkInvisible)
                {
                    StopInvisibleBlink();
                }
                else
                {
                    StopAttributeBlink();
                }
            }
            else
            {
                // start blink
                if (!m_BlinkInvisible)
                {
                    StartAttributeBlink();
                }
                else
                {
                    InvisibleBlinkEventHandler();
                }
            }
        }
        #endregion

        #region QuickScript only
        // the functions are only data access within the same scope.
        internal void StopAttributeBlink()
        {
            // stop attribute blink
            m_CurrentOriginalTextStyle = false;
            // With the text flag set just above, all three phase flags are false, so every
            // enabled, unsuspended handler takes its restore branch. Example: text showing its
            // blink style gets BlinkTextStarted false, its flag set back to true, and a repaint.
            m_CurrentOriginalLineStyle = false;
            m_CurrentOriginalFillStyle = false;
            // Runs whether or not blinking was started, so calling stop on an idle element still
            // forces the original styles for the enabled channels.
            AttributeBlinkEventHandler();

            // don't forget to update the flags
            m_BlinkStarted = false;
        }

        internal void StartAttributeBlink()
        {
            // The guard keeps repeated start calls from resetting the phase while blinking is
            // already running.
            if (m_BlinkStarted == false)
            {
                // start attribute blink
                m_CurrentOriginalTextStyle = true;
                // With all phase flags true, the handler call below switches each enabled channel
                // that has a blink style to that style immediately, so blinking starts on its
                // blink phase.
                m_CurrentOriginalLineStyle = true;
                m_CurrentOriginalFillStyle = true;
                AttributeBlinkEventHandler();

                // don't forget to update the flag
                m_BlinkStarted = true;
            }
        }

        /// <summary>
        /// Leaves the element visible whatever the current phase, resets the invisible phase flag
        /// and requests a repaint; it does nothing without an element.
        /// </summary>
        internal void StopInvisibleBlink()
        {
            if (m_graphicElement != null)
            {
                m_graphicElement.Visible = true;
                m_CurrentOriginalInvisible = false;
                // not sure whether it is required here or not. 
                m_graphicElement.Invalidate();
            }
        }

        /// <summary>
        /// Advances the blink by one phase. It returns early when disabled or suspended, ignores
        /// calls while hidden, and only toggles when the same needblink rule as Apply holds with
        /// good quality.
        /// </summary>
        internal void Blink()
        {
            if (m_DisableAnimation || IsBlinkSuspended)
            {
                return;
            }
            if (m_isWindowMaximized)
            {
                bool needblink = false;
                if (m_BlinkWhenExpressionIsTrue)
                {
                    needblink = m_boolData;
                }
                else
                {
                    needblink = !m_boolData;
                }

                if (needblink && m_qualityOk)
                {
                    if (m_BlinkInvisible)
                    {
                        InvisibleBlinkEventHandler();
                    }
                    else
                    {
                        AttributeBlinkEventHandler();
                    }
                }
            }
        }

        /// <summary>
        /// Flips visibility on each call. Example: visible element with the flag false becomes
        /// hidden with the flag true; the next call makes it visible again and clears the flag.
        /// </summary>
        internal void InvisibleBlinkEventHandler()
        {
            if (m_graphicElement != null)
            {
                if (m_CurrentOriginalInvisible == true)
                {
                    m_graphicElement.Visible = true;
                    m_CurrentOriginalInvisible = false;
                    // need an invalidation since the state is by pass in the aaGraphicElement.Visible= 
                    m_graphicElement.Invalidate();
                }
                else
                {
                    m_graphicElement.Visible = false;
                    m_CurrentOriginalInvisible = true;
                    // need an invalidation since the state is by pass in the aaGraphicElement.Visible= 
                    m_graphicElement.Invalidate();
                }
            }
        }

        /// <summary>
        /// Toggles each channel that is enabled and not suspended, combines whether any state
        /// changed, and repaints the element at most once for all three.
        /// </summary>
        internal void AttributeBlinkEventHandler()
        {
            bool needInvalidation = false;
            // notification sequences, done through the graphic element.
            if (m_suspendBlinkText == false && m_BlinkText == true)
            {
                needInvalidation |= TextBlinkHandler();
            }
            if (m_suspendBlinkLine == false && m_BlinkLine == true)
            {
                needInvalidation |= LineBlinkHandler();
            }
            if (m_suspendBlinkColor == false && m_BlinkColor == true)
            {
                needInvalidation |= FillBlinkHandler();
            }
            // needInvalidation can only become true when a handler found m_graphicElement
            // non-null, so the Invalidate call below is reached only with an element.
            if (needInvalidation)
            {
                m_graphicElement.Invalidate();
            }
        }

        // handle the text blink
        internal bool TextBlinkHandler()
        {
            // Returns true only when the text state changed. With the original style showing and
            // no text blink style, nothing changes and the result stays false.
            bool result = false;
            if (m_graphicElement != null)
            {
                aaTextStyleData text = m_graphicElement.m_textStyleData;
                if (text != null)
                {
                    // False means the blink style is showing, so this branch restores the original
                    // text style.
                    if (m_CurrentOriginalTextStyle == false)
                    {
                        text.BlinkTextStarted = false;
                        m_CurrentOriginalTextStyle = true;
                        result = true;
                    }
                    else if (m_TextBlinkColor != null)
                    {
                        text.BlinkTextStarted = true;
                        m_CurrentOriginalTextStyle = false;
                        result = true;
                    }
                }
            }
            return result;
        }

        // handle the line blink
        internal bool LineBlinkHandler()
        {
            // Same toggle as the text handler for lines, and additionally skipped when Initialize
            // found no line style data.
            bool result = false;
            if (m_graphicElement != null)
            {
                aaLineStyleData lineStyle = m_graphicElement.m_lineStyleData;
                if (lineStyle != null && m_lineStyleBlinkable)
                {
                    if (m_CurrentOriginalLineStyle == false)
                    {
                        lineStyle.BlinkLineStarted = false;
                        m_CurrentOriginalLineStyle = true;
                        result = true;
                    }
                    else if (m_LineBlinkColor != null)
                    {
                        m_CurrentOriginalLineStyle = false;
                        lineStyle.BlinkLineStarted = true;
                        result = true;
                    }
                }
            }

            return result;
        }

        // handle the fill blink
        internal bool FillBlinkHandler()
        {
            // Same toggle as the text handler for fills, driven through FillWithBlink on the
            // element's fill style data.
            bool result = false;
            if (m_graphicElement != null)
            {
                aaFillStyleData fillStyle = m_graphicElement.m_fillStyleData;
                if (fillStyle != null)
                {
                    if (m_CurrentOriginalFillStyle == false)
                    {
                        m_CurrentOriginalFillStyle = true;
                        fillStyle.FillWithBlink = false;
                        result = true;
                    }
                    else if (m_FillBlinkColor != null)
                    {
                        m_CurrentOriginalFillStyle = false;
                        fillStyle.FillWithBlink = true;
                        result = true;
                    }
                }
            }
            return result;
        }

        #endregion

        #region internal functions
        /// <summary>
        /// Pushes the configured blink styles and enable flags into the element's style data; it
        /// reads m_graphicElement directly, so the animation must be bound to an element. Fill
        /// receives only its blink style, since the fill channel is gated by BlinkColor in
        /// AttributeBlinkEventHandler.
        /// </summary>
        internal void Initialize()
        {
            aaFillStyleData fillStyle = m_graphicElement.m_fillStyleData;
            if (fillStyle != null && m_FillBlinkColor != null)
            {
                fillStyle.BlinkFillStyle = m_FillBlinkColor;
            }

            aaLineStyleData lineStyle = m_graphicElement.m_lineStyleData;
            if (lineStyle != null)
            {
                // The line channel is enabled from BlinkLine and marked blinkable because line
                // style data exists.
                lineStyle.BlinkLineEnable = m_BlinkLine;
                m_lineStyleBlinkable = true;

                lineStyle.LineBlinkColor = m_LineBlinkColor;
            }
            else
            {
                // Without line style data the line channel is disabled for this animation's
                // lifetime, since Initialize runs only once.
                m_lineStyleBlinkable = false;
            }

            aaTextStyleData textStyle = m_graphicElement.m_textStyleData;
            if (textStyle != null)
            {
                textStyle.TextBlinkEnable = m_BlinkText;
                textStyle.BlinkTextStyle = m_TextBlinkColor;
            }
        }

        #endregion

        #region XML
        /// <summary>
        /// Does nothing without a document or node. After the base data, it writes only when the
        /// NonLocalizable flag is set: the expression goes into a Discrete child element, the
        /// settings become attributes of the node, and the three blink styles become named child
        /// elements.
        /// </summary>
        public override void Save(XmlDocument doc, XmlNode nodeIn, aaXMLFormat eFormat)
        {
            if ((doc == null) || (nodeIn == null))
            {
                return;
            }

            XmlNode parent1 = nodeIn;
            base.Save(doc, parent1, eFormat);

            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
            {
                XmlElement ele;
                XmlAttribute att;

                XmlNode parent2 = nodeIn.AppendChild(doc.CreateElement(m_xmlElement_DiscreteExpression));
                Expression.Save(doc, parent2, eFormat);

                att = doc.CreateAttribute(m_xmlAttribute_Speed);
                // Enum and bool values are written with ToString, giving the enum member name and
                // True or False, which the loaders match case-insensitively and with bool.Parse.
                att.Value = m_BlinkSpeed.ToString();
                parent1.Attributes.SetNamedItem(att);

                att = doc.CreateAttribute(m_xmlAttribute_BlinkInvisible);
                att.Value = m_BlinkInvisible.ToString();
                parent1.Attributes.SetNamedItem(att);

                att = doc.CreateAttribute(m_xmlAttribute_Speed);
                att.Value = m_BlinkSpeed.ToString();
                parent1.Attributes.SetNamedItem(att);

                att = doc.CreateAttribute(m_xmlAttribute_BlinkWhenExpressionIsTrue);
                att.Value = m_BlinkWhenExpressionIsTrue.ToString();
                parent1.Attributes.SetNamedItem(att);

                att = doc.CreateAttribute(m_xmlAttribute_BlinkText);
                att.Value = m_BlinkText.ToString();
                parent1.Attributes.SetNamedItem(att);

                att = doc.CreateAttribute(m_xmlAttribute_BlinkLine);
                att.Value = m_BlinkLine.ToString();
                parent1.Attributes.SetNamedItem(att);

                att = doc.CreateAttribute(m_xmlAttribute_BlinkColor);
                att.Value = m_BlinkColor.ToString();
                parent1.Attributes.SetNamedItem(att);
                
                // Each style is saved into its own element before that element is attached to the
                // node.
                ele = doc.CreateElement(m_xmlAttribute_TextColor);
                m_TextBlinkColor.Save(doc, ele, eFormat);
                parent1.AppendChild(ele);

                ele = doc.CreateElement(m_xmlAttribute_LineColor);
                m_LineBlinkColor.Save(doc, ele, eFormat);
                parent1.AppendChild(ele);

                ele = doc.CreateElement(m_xmlAttribute_FillColor);
                m_FillBlinkColor.Save(doc, ele, eFormat);
                parent1.AppendChild(ele);
            }
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            if (graphicVersion >= 216)
            {
                LoadLatestVersion(node, graphicVersion);
            }
            if (graphicVersion >= 68)
            {
                LoadVersion68(node, graphicVersion);
            }
            else
            {
                LoadVersion67(node, graphicVersion);
            }
        }

        /// <summary>
        /// Loads the current XML layout: base data, then the expression from the Discrete child
        /// element, then the speed, the five flags and the three blink styles.
        /// </summary>
        private void LoadLatestVersion(XmlNode node, uint graphicVersion)
        {
            if (node == null)
            {
                return;
            }

            base.Load(node, graphicVersion);

            XmlElement ele;
            XmlNode childNode = node.SelectSingleNode(m_xmlElement_DiscreteExpression);
            Expression.Load(childNode, graphicVersion);

            XmlNode attributeNode;

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_Speed);
            // The speed is matched case-insensitively against the three member names using the
            // current culture; an unmatched value keeps the current speed.
            if (System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare("Fast", attributeNode.Value, System.Globalization.CompareOptions.IgnoreCase) == 0)
            {
                m_BlinkSpeed = aaBlinkSpeed.Fast;
            }
            else if (System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare("Medium", attributeNode.Value, System.Globalization.CompareOptions.IgnoreCase) == 0)
            {
                m_BlinkSpeed = aaBlinkSpeed.Medium;
            }
            else if (System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare("Slow", attributeNode.Value, System.Globalization.CompareOptions.IgnoreCase) == 0)
            {
                m_BlinkSpeed = aaBlinkSpeed.Slow;
            }

            // Each flag is changed only when its attribute is present, so missing attributes keep
            // the current values; bool.Parse accepts True or False in any letter case.
            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_BlinkInvisible);
            if (attributeNode != null)
            {
                m_BlinkInvisible = bool.Parse(attributeNode.Value);
            }

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_BlinkWhenExpressionIsTrue);
            if (attributeNode != null)
            {
                m_BlinkWhenExpressionIsTrue = bool.Parse(attributeNode.Value);
            }

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_BlinkText);
            if (attributeNode != null)
            {
                m_BlinkText = bool.Parse(attributeNode.Value);
            }

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_BlinkLine);
            if (attributeNode != null)
            {
                m_BlinkLine = bool.Parse(attributeNode.Value);
            }

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_BlinkColor);
            if (attributeNode != null)
            {
                m_BlinkColor = bool.Parse(attributeNode.Value);
            }

            // Styles are looked up by element name, so their order in the XML does not matter; a
            // missing style is created only when its element exists.
            ele = node.SelectSingleNode(m_xmlAttribute_TextColor) as XmlElement;
            if (ele != null)
            {
                if (m_TextBlinkColor == null)
                {
                    m_TextBlinkColor = new aaFillStyle();
                }
                m_TextBlinkColor.Load(ele, graphicVersion);
            }

            ele = node.SelectSingleNode(m_xmlAttribute_FillColor) as XmlElement;
            if (ele != null)
            {
                if (m_FillBlinkColor == null)
                {
                    m_FillBlinkColor = new aaFillStyle();
                }
                m_FillBlinkColor.Load(ele, graphicVersion);
            }

            ele = node.SelectSingleNode(m_xmlAttribute_LineColor) as XmlElement;
            if (ele != null)
            {
                if (m_LineBlinkColor == null)
                {
                    m_LineBlinkColor = new aaFillStyle();
                }
                m_LineBlinkColor.Load(ele, graphicVersion);
            }
        }

        /// <summary>
        /// Same as the current XML layout except that the expression is rebuilt from the inner text
        /// of an Expression element, creating the expression object when none exists.
        /// </summary>
        private void LoadVersion68(XmlNode node, uint graphicVersion)
        {
            if (node == null)
            {
                return;
            }

            base.Load(node, graphicVersion);

            XmlElement ele;
            ele = node.SelectSingleNode(m_xmlElement_Expression) as XmlElement;
            if (ele != null)
            {
                if (m_expression == null)
                {
                    m_expression = new aaExpression();
                }
                // Only the expression string is set here; the expression's other state is left as
                // it was.
                m_expression.ExpressionString = ele.InnerText;
            }

            XmlNode attributeNode;

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_Speed);
            if (System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare("Fast", attributeNode.Value, System.Globalization.CompareOptions.IgnoreCase) == 0)
            {
                m_BlinkSpeed = aaBlinkSpeed.Fast;
            }
            else if (System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare("Medium", attributeNode.Value, System.Globalization.CompareOptions.IgnoreCase) == 0)
            {
                m_BlinkSpeed = aaBlinkSpeed.Medium;
            }
            else if (System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare("Slow", attributeNode.Value, System.Globalization.CompareOptions.IgnoreCase) == 0)
            {
                m_BlinkSpeed = aaBlinkSpeed.Slow;
            }

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_BlinkInvisible);
            if (attributeNode != null)
            {
                m_BlinkInvisible = bool.Parse(attributeNode.Value);
            }

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_BlinkWhenExpressionIsTrue);
            if (attributeNode != null)
            {
                m_BlinkWhenExpressionIsTrue = bool.Parse(attributeNode.Value);
            }

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_BlinkText);
            if (attributeNode != null)
            {
                m_BlinkText = bool.Parse(attributeNode.Value);
            }

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_BlinkLine);
            if (attributeNode != null)
            {
                m_BlinkLine = bool.Parse(attributeNode.Value);
            }

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_BlinkColor);
            if (attributeNode != null)
            {
                m_BlinkColor = bool.Parse(attributeNode.Value);
            }

            ele = node.SelectSingleNode(m_xmlAttribute_TextColor) as XmlElement;
            if (ele != null)
            {
                if (m_TextBlinkColor == null)
                {
                    m_TextBlinkColor = new aaFillStyle();
                }
                m_TextBlinkColor.Load(ele, graphicVersion);
            }

            ele = node.SelectSingleNode(m_xmlAttribute_FillColor) as XmlElement;
            if (ele != null)
            {
                if (m_FillBlinkColor == null)
                {
                    m_FillBlinkColor = new aaFillStyle();
                }
                m_FillBlinkColor.Load(ele, graphicVersion);
            }

            ele = node.SelectSingleNode(m_xmlAttribute_LineColor) as XmlElement;
            if (ele != null)
            {
                if (m_LineBlinkColor == null)
                {
                    m_LineBlinkColor = new aaFillStyle();
                }
                m_LineBlinkColor.Load(ele, graphicVersion);
            }
        }

        /// <summary>
        /// Oldest XML layout: the expression text, speed, BlinkInvisible and the three styles are
        /// read, while BlinkWhenExpressionIsTrue, BlinkText, BlinkLine and BlinkColor keep their
        /// current values.
        /// </summary>
        private void LoadVersion67(XmlNode node, uint graphicVersion)
        {
            if (node == null)
            {
                return;
            }

            base.Load(node, graphicVersion);

            XmlElement ele;
            ele = node.SelectSingleNode(m_xmlElement_Expression) as XmlElement;
            if (ele != null)
            {
                if (m_expression == null)
                {
                    m_expression = new aaExpression();
                }
                m_expression.ExpressionString = ele.InnerText;
            }

            XmlNode attributeNode;

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_Speed);
            if (System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare("Fast", attributeNode.Value, System.Globalization.CompareOptions.IgnoreCase) == 0)
            {
                m_BlinkSpeed = aaBlinkSpeed.Fast;
            }
            else if (System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare("Medium", attributeNode.Value, System.Globalization.CompareOptions.IgnoreCase) == 0)
            {
                m_BlinkSpeed = aaBlinkSpeed.Medium;
            }
            else if (System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare("Slow", attributeNode.Value, System.Globalization.CompareOptions.IgnoreCase) == 0)
            {
                m_BlinkSpeed = aaBlinkSpeed.Slow;
            }

            attributeNode = node.Attributes.GetNamedItem(m_xmlAttribute_BlinkInvisible);
            if (attributeNode != null)
            {
                m_BlinkInvisible = bool.Parse(attributeNode.Value);
            }

            ele = node.SelectSingleNode(m_xmlAttribute_TextColor) as XmlElement;
            if (ele != null)
            {
                if (m_TextBlinkColor == null)
                {
                    m_TextBlinkColor = new aaFillStyle();
                }
                m_TextBlinkColor.Load(ele, graphicVersion);
            }

            ele = node.SelectSingleNode(m_xmlAttribute_FillColor) as XmlElement;
            if (ele != null)
            {
                if (m_FillBlinkColor == null)
                {
                    m_FillBlinkColor = new aaFillStyle();
                }
                m_FillBlinkColor.Load(ele, graphicVersion);
            }

            ele = node.SelectSingleNode(m_xmlAttribute_LineColor) as XmlElement;
            if (ele != null)
            {
                if (m_LineBlinkColor == null)
                {
                    m_LineBlinkColor = new aaFillStyle();
                }
                m_LineBlinkColor.Load(ele, graphicVersion);
            }
        }
        #endregion
    }
    #endregion
}
