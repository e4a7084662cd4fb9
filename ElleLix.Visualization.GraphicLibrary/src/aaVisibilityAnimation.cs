using System;
using ElleLix.Visualization.GraphicLibraryPublic;
using System.IO;
using ElleLix.Diagnostics;
using System.Xml;

namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
	/// This is the class that holds the information and capabilities for the animation that  
	/// drives the object's visibility
	/// </summary>
    public class aaVisibilityAnimation : aaAnimation
    {

        protected aaExpression m_expression;
        protected bool m_visibleState = true;
        protected bool m_boolData;
        protected bool m_DisableAnimation;       

        #region XML Schema Elements
        private const string m_xmlElement_Expression = "Discrete";
        #endregion

        #region XML Schema Attributes
        private const string m_xmlAttribute_VisibleState = "VisibleState";
        #endregion

        /// <summary>
        ///  Construction needs an animation type and a aaGraphicElement that owns this animation
        /// </summary>
        /// <param name="graphicElement">the graphic element that owns this animation</param>
        public aaVisibilityAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            m_expression = new aaExpression();
            if (m_expression != null)
            {
                // A new expression must hold an expression or a reference.
                m_expression.ExpectedExpressionOrReference = true;
            }
        }

        #region Animation Creation/Cloning

        protected override aaAnimation CreateAnimation()
        {
            return new aaVisibilityAnimation(m_graphicElement);
        }

        ~aaVisibilityAnimation()
        {
            // Runs only when the object reaches finalization, which is logged as a dispose error
            // for this type.
            aaVisLogger.LogDisposeError(GetType());
        }

        /// <summary>
        /// The Dispose event that Dispose all the animation resources in use
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            // The base is disposed first, then the owned expression; a second call finds the
            // expression null and skips it.
            InternalDispose();
        }
        /// <summary>
        /// An internal event that actually does the job of disposing the animation resources in use
        /// </summary>
        internal void InternalDispose()
        {
            if (m_expression != null)
            {
                m_expression.Dispose();
                m_expression = null;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// gets and sets the expression, 
        /// </summary>
        public aaExpression Expression
        {
            get
            {
                return m_expression;
            }
            set
            {
                // Make the graphic element modified
                if (m_graphicElement != null && m_graphicElement.m_container != null) { m_graphicElement.m_container.IsModified = true; }

                // The animation owns its expression, so the previous one is disposed before it is
                // replaced.
                if (m_expression != null) { m_expression.Dispose(); }
                m_expression = value;
            }
        }

        /// <summary>
        /// Gets and sets the visibility property of the animated element
        /// </summary>
        public bool VisibleState
        {
            get
            {
                return m_visibleState;
            }
            set
            {
                // Make the graphic element modified
                if (m_graphicElement != null && m_graphicElement.m_container != null) { m_graphicElement.m_container.IsModified = true; }

                m_visibleState = value;
            }
        }
        #endregion

        /// <summary>
        /// Provides an array of all the expressions that a particular animation has,
        /// can also be used by complex animations that can have more than one expression
        /// </summary>
        public override aaExpression[] Expressions
        {
            get
            {
                // There is always exactly one entry, and it is null after the animation has been
                // disposed.
                aaExpression[] expressionArray = new aaExpression[1];
                expressionArray[0] = m_expression;
                return expressionArray;
            }
        }

        /// <summary>
        /// Provides the display name for this animation type
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return (aaGraphicLibraryResource.GetString("VisibilityAnimation"));
            }
        }

        /// <summary>
        /// Provides the aaAnimationType for this animation type
        /// </summary>
        public override aaAnimationType Type
        {
            get
            {
                return (aaAnimationType.Visibility);
            }
        }

        /// <summary>
        /// This sets the disable animation flag
        /// This is required becasue if the add-in type moves an element and configures the visibility
        /// animation using the same data that sets it, the element will be forever invisible in the -
        /// galaxy environment, as user cannot change the data (because it is grayed out) and the apply will -
        /// set it back to invisible
        /// </summary>
        internal bool DisableAnimation
        {
            set
            {
                // Write-only; Apply reads it, and Shutdown clears it.
                m_DisableAnimation = value;
            }
        }
        #region Reset to Defaults
        /// <summary>
        /// Clears the configured expression and resets the visibility state to its default value
        /// </summary>
        public override void ClearConfigurationAndResetDefaultValues()
        {
            // The old expression is disposed before a fresh one replaces it; visibility returns to
            // its default of true.
            InternalDispose();
            m_expression = new aaExpression();
            m_visibleState = true;
            base.ClearConfigurationAndResetDefaultValues();
            // The flag is set after the base reset, so the new expression expects an expression or
            // reference.
            if (m_expression != null)
            {
                m_expression.ExpectedExpressionOrReference = true;
            }
        }
        #endregion

        /// <summary>
        /// This property gets the  description text(this is used for the command at the time of creation/modification)
        /// </summary>
        public override string DescriptionText
        {
            get
            {
                string retVal = base.DescriptionText;
                retVal += aaGraphicLibraryResource.GetString("Animation.Space");
                // A missing or empty expression produces the "no expression" text instead of the
                // configured expression and its visibility.
                if (Expression == null || Expression.ExpressionString.Length <= 0)
                {
                    retVal += aaGraphicLibraryResource.GetString("Animation.NoExpression") + aaGraphicLibraryResource.GetString("Animation.Dot") + aaGraphicLibraryResource.GetString("Animation.Space");
                }
                else
                {
                    retVal += aaGraphicLibraryResource.GetString("Animation.ConfgFor");
                    retVal += " \"" + Expression.ExpressionString + "\"" + aaGraphicLibraryResource.GetString("Animation.Dot") + aaGraphicLibraryResource.GetString("Animation.Space");
                    retVal += aaGraphicLibraryResource.GetString("Animation.TrueExpr") + aaGraphicLibraryResource.GetString("Animation.Space");
                    // The text names the state the element takes when the expression is true.
                    if (VisibleState == true)
                    {
                        retVal += aaGraphicLibraryResource.GetString("Animation.Visible") + aaGraphicLibraryResource.GetString("Animation.Dot");
                    }
                    else
                    {
                        retVal += aaGraphicLibraryResource.GetString("Animation.Invisible") + aaGraphicLibraryResource.GetString("Animation.Dot");
                    }
                }

                return retVal;
            }
        }



        #region cmp methods
        /// <summary>
        /// Provides the capability to save the objects of this type to a binary file
        /// </summary>
        /// <param name="w">an instance of BinaryWriter</param>
        public override void Save(BinaryWriter w)
        {
            // The order here must match LoadLatestVersion: base, then expression, then the
            // visibility flag.
            base.Save(w);                                                             // Save the base class
            m_expression.Save(w);                                                     // Save the expression
            w.Write(m_visibleState);                                                  // Save the visibility state, to which the container should be brought in case the -
            // Evaluate returns a condition that reverses the set condition Eg:- If a user sets -
            // visibility to invisible, but the animation is set to make it visible if the value is false
        }

        /// <summary>
        /// Provides the capability to load the objects of this type from a binary file
        /// </summary>
        /// <param name="r">an instance of Binaryreader</param>
        /// <param name="graphicVersion">graphic file version of the file that is loaded</param>
        public override void Load(BinaryReader r, UInt32 graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            // Versions 0 and 1 use the older layout, which has no version header; version 2 and
            // later store the base data first.
            if (graphicVersion >= 2) // Latest Version
            {
                LoadLatestVersion(r, graphicVersion, compiledBinaries);
            }
            else // Versions 4.0 & Prior (No Version Headers)
            {
                LoadVersion1(r, graphicVersion);
            }
        }


        /// <summary>
        /// Provides the capability to load the 4.5 objects of this type from a binary file
        /// </summary>
        /// <param name="r">an instance of Binaryreader</param>
        /// <param name="graphicVersion">graphic file version of the file that is loaded</param>
        private void LoadLatestVersion(BinaryReader r, UInt32 graphicVersion, aaCompiledBinaries compiledBinaries)
        {
                base.Load(r, graphicVersion, compiledBinaries);

                // Reuse the existing expression when present; after disposal it is null and must
                // be rebuilt from the stream.
                if (m_expression == null)
                {
                    m_expression = new aaExpression(r, graphicVersion, compiledBinaries);
                }
                else
                {
                    m_expression.Load(r, graphicVersion, compiledBinaries);
                }

                // This read comes last, matching the order in which Save writes it.
                m_visibleState = r.ReadBoolean();
        }

        /// <summary>
        /// Provides the capability to load the version 1 objects of this type from a binary file
        /// </summary>
        /// <param name="r">an instance of Binaryreader</param>
        /// <param name="graphicVersion">graphic file version of the file that is loaded</param>
        private void LoadVersion1(BinaryReader r, UInt32 graphicVersion)
        {
                // Version 1 files store an animation type first, then the expression, the
                // visibility flag, and the base data last. These reads must keep that order to
                // stay aligned with the stream.
                int type = r.ReadInt32();       // reads the animation type that older versions saved here
                if (m_expression == null)
                {
                    m_expression = new aaExpression(r, graphicVersion, null);
                }
                else
                {
                    m_expression.Load(r, graphicVersion, null);
                } 
                m_visibleState = r.ReadBoolean();
                base.Load(r, graphicVersion, null);
        }
        #endregion
        #region reference build methods

        /// <summary>
        /// This method goes through all the configured references
        ///</summary>
        ///<param name="ReferenceList">returns the list of all the configured references in this SL animation</param> 
        ///<param name="OwningElement">points to the parent element.This is required for a call back to add-ins to -
        ///build a configurable reference list</param>

        internal override void GetConfiguredReferences(ref aaReferenceList ReferenceList, aaGraphicElement OwningElement)
        {
            // Nothing is reported when the expression has been disposed.
            if (m_expression != null)
            {
                m_expression.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, OwningElement, DisplayName, "","","");
            }
        }

        #endregion

        #region XML Methods
        /// <summary>
        /// Provides the capability to save this animation to XML
        /// </summary>
        /// <param name="doc">an instance of XmlDocument</param>
        /// <param name="nodeIn">an instance of XmlNode</param>
        public override void Save(XmlDocument doc, XmlNode nodeIn, aaXMLFormat eFormat)
        {
            if ((doc == null) || (nodeIn == null))
            {
                return;
            }
            XmlNode node = nodeIn;
            base.Save(doc, node, eFormat);

            // The format is a flag set. When both flags are present, the expression element and
            // the visibility attribute are both written.
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
            {
                // Save the expression element	
                XmlNode expressionNode = node.AppendChild(doc.CreateElement(m_xmlElement_Expression));
                Expression.Save(doc, expressionNode, eFormat);
            }

            if ((eFormat & aaXMLFormat.LocalizableProperties) != 0)
            {
                // Save the Visibility attribute
                XmlAttribute visibleAtt = doc.CreateAttribute(m_xmlAttribute_VisibleState);
                // bool.ToString writes "True" or "False", which bool.Parse reads back on load.
                visibleAtt.Value = m_visibleState.ToString();
                node.Attributes.SetNamedItem(visibleAtt);
            }
        }


        /// <summary>
        /// Provides the capability to load the XML to this animation
        /// </summary>
        /// <param name="node">an instance of XmlNode</param>
        /// <param name="graphicVersion">graphic file version of the file that is loaded</param>
        public override void Load( XmlNode node, UInt32 graphicVersion)
        {
            // Version 0 XML is ignored, so the animation keeps its current settings.
            if (graphicVersion >= 1)
            {
                LoadLatestVersion(node, graphicVersion);
            }
        }

        /// <summary>
        /// Provides the capability to load the latest version of XML to this animation
        /// </summary>
        /// <param name="node">an instance of XmlNode</param>
        /// <param name="graphicVersion">graphic file version of the file that is loaded</param>
        private void LoadLatestVersion(XmlNode node, UInt32 graphicVersion)
        {
            if (node == null)
            {
                return;
            }
            base.Load(node, graphicVersion);

            // Load the expression element	
            XmlNode expressionNode = node.SelectSingleNode(m_xmlElement_Expression);
            // If the element is absent, expressionNode is null and the expression handles it in
            // its own Load.
            Expression.Load(expressionNode, graphicVersion);

            // Load the Visibility attribute
            XmlNode visibleAtt = null;
            visibleAtt = node.Attributes.GetNamedItem(m_xmlAttribute_VisibleState);
            if (visibleAtt != null)
            {
                // bool.Parse accepts only "True" or "False" (case-insensitive, surrounding spaces
                // allowed) and throws otherwise. A missing attribute keeps the current value.
                m_visibleState = bool.Parse(visibleAtt.Value);
            }
        }
        #endregion
        /// <summary>
        /// This method subscribes the data sources for the animation.
        /// </summary>
        /// <param name="p_aaSubscriptionManager">Reference to the subscription manager</param>
        /// <param name="p_aaParentContainer">Reference to the parent this container</param>
        /// <param name="p_aaOwningContainer">Reference to this container</param>
        /// <param name="p_aaOwningElement">Reference to the owning Element of this animation</param>
        /// <param name="p_owningObject">The name of the owing object that subscribed this animation</param>
        internal override void Startup(aaDataSubscriptionManager p_aaSubscriptionManager, 
            aaGraphicContainer p_aaParentContainer, aaGraphicContainer p_aaOwningContainer,
            aaGraphicElement p_aaOwningElement, string p_owningObject)
        {
            // An inactive animation neither subscribes nor evaluates, so it never changes
            // visibility.
            if (IsActive == false) { return; } // No need to initialize it or register with the datasource

            // Startup the expression
            if (m_expression != null)
            {
                m_expression.Startup(p_aaSubscriptionManager,p_aaParentContainer,p_aaOwningContainer,p_aaOwningElement,p_owningObject);
                
                // Subscribe the Expression if it is DataSource type or reference
                if (p_aaSubscriptionManager != null)
                {
                    // Only DataSourceReference and DataSourceExpression types are subscribed;
                    // other expression types get no data updates.
                    switch (m_expression.ExpressionType)
                    {
                        case aaExpressionType.DataSourceReference:
                        case aaExpressionType.DataSourceExpression:
                        {
                            p_aaSubscriptionManager.SubscribeExpression(m_expression, p_aaOwningElement,this,this,p_owningObject);
                            break;
                        }
                    }
                }

                // Set initial data when they are ready
                if (m_expression.ExpressionType == aaExpressionType.ScriptExpression || !m_expression.HasExternalDataSources && m_expression.IsExpression)
                {
                    // Apply runs only on a real update; NoChange and Error keep the element in its
                    // current state.
                    switch (Evaluate()) // Set the data here before Notifyreceivers are called. We shouldn't notify until the datasource is evaluated at least for the first time
                    {
                        case aaDataValueUpdateStatus.NoChange:
                        case aaDataValueUpdateStatus.Error:
                            break;
                        default:
                            Apply();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// This method dissociates data sources from the element that owns this animation
        /// </summary>
        /// <param name="p_aaSubscriptionManager">Reference to the subscription manager</param>
        /// <param name="p_aaOwningElement">Reference to the owning Element of this animation</param>
        internal override void Shutdown(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicElement p_aaOwningElement)
        {
            if (IsActive == true && m_expression != null && p_aaSubscriptionManager != null)
            {
                // Only data-source expressions were subscribed in Startup, so only those are
                // unsubscribed.
                if (m_expression.ExpressionType == aaExpressionType.DataSourceExpression ||
                     m_expression.ExpressionType == aaExpressionType.DataSourceReference)
                {
                    p_aaSubscriptionManager.UnsubscribeExpression(m_expression, p_aaOwningElement, this);
                }
            }

            // make sure it is no longer disabled
            m_DisableAnimation = false;
        }

        /// <summary>
        /// This method associates data sources with the storage subscriber
        /// </summary>
        /// <param name="p_aaSubscriptionManager">Reference to the subscription manager</param>
        internal override void OnShow(aaDataSubscriptionManager p_aaSubscriptionManager)
        {
            // Registration happens only for active data-source expressions, mirroring the check in
            // OnHide.
            if (IsActive == true && m_expression != null && p_aaSubscriptionManager != null )
            {
                if (m_expression.ExpressionType == aaExpressionType.DataSourceExpression ||
                     m_expression.ExpressionType == aaExpressionType.DataSourceReference)
                {
                    p_aaSubscriptionManager.RegisterExpression(m_expression);
                }
            }
        }

        /// <summary>
        /// This method disassociates data sources from the storage subscriber
        /// </summary>
        /// <param name="p_aaSubscriptionManager">Reference to the subscription manager</param>
        internal override void OnHide(aaDataSubscriptionManager p_aaSubscriptionManager)
        {
            if (IsActive == true && m_expression != null && p_aaSubscriptionManager != null)
            {
                if (m_expression.ExpressionType == aaExpressionType.DataSourceExpression ||
                    m_expression.ExpressionType == aaExpressionType.DataSourceReference)
                {
                    p_aaSubscriptionManager.UnregisterExpression(m_expression);
                }
            }
        }

        #region Runtime Methods

        /// <summary>
        /// This method evaluates the expression, converts its value to a boolean and returns whether
        /// the data has been updated
        /// </summary>
        public override aaDataValueUpdateStatus Evaluate()
        {
            aaDataValueUpdateStatus retVal = aaDataValueUpdateStatus.NoChange;

            try
            {
                if (m_expression != null)
                {
                    bool isModified = false;

                    // Reset before each evaluation so a failed conversion or a failed validation
                    // leaves the value false rather than keeping the last one.
                    m_boolData = false;

                    try
                    {
                        isModified = m_expression.ValidateDataSources(Type, false);
                        if (isModified)
                        {
                            try
                            {
                                // Convert the result into the animation type
                                m_boolData = m_expression.m_expressionValue.Boolean;
                            }
                            catch 
                            {
                                // A value that cannot become a boolean counts as no change, so
                                // Startup skips Apply and the element keeps its current
                                // visibility.
                                isModified = false;
                                try 
                                {
                                    if (m_graphicElement != null)
                                    {
                                        Logger.LogTrace(String.Format( "'{0}.{1}': Unable to do the data conversion. A data change occured but the animation did not process the data", m_graphicElement.Name,  this.GetType().FullName ));
                                    }
                                    else
                                    {
                                        Logger.LogTrace(String.Format("'{0}': Unable to do the data conversion. A data change occured but the animation did not process the data",  this.GetType().FullName));
                                    }
                                
                                    // Only data-source expressions have value status entries;
                                    // marking them bad with a configuration category shows that
                                    // the data could not be used.
                                    if (aaExpressionType.DataSourceExpression == m_expression.ExpressionType ||
                                        aaExpressionType.DataSourceReference == m_expression.ExpressionType)
                                    {
                                        if (m_expression.DataSourceValueStatus != null)
                                        {
                                            int nCount = m_expression.DataSourceValueStatus.Length;
                                            for (int i = 0; i < nCount; i++)
                                            {
                                                if (m_expression.DataSourceValueStatus[i] != null)
                                                {
                                                    // setting the OPC quality to Bad
                                                    m_expression.DataSourceValueStatus[i].Quality.OpcQuality = OpcQualityMask.QUALITY_BAD;
                                                    m_expression.DataSourceValueStatus[i].Status.Category = aaDataStatusCategory.Configuration;
                                                }
                                            }

                                        }

                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    catch (Exception EX)
                    {
                        isModified = false;
                        if (m_graphicElement != null)
                        {
                            Logger.LogError(String.Format("Error: '{0}.{1}' failed for the following reason: '{2}'", m_graphicElement.Name, this.GetType().FullName, EX.ToString()));
                        }
                        else
                        {
                            Logger.LogError(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, EX.ToString()));
                        }
                    }


                    if (isModified == true)
                    {
                        retVal = aaDataValueUpdateStatus.Updated;
                    }
                }
              
            }
            catch (Exception EX)
            {
                // Only failures outside the inner handling reach here; Startup treats Error like
                // NoChange and does not apply.
                retVal = aaDataValueUpdateStatus.Error;
                Logger.LogError(String.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, EX.ToString()));
            }
            return retVal;
        }

        /// <summary>
        /// This method applies the logic to the element based on its visibility state versus what was -
        /// calculated.
        /// </summary>
        public override void Apply()
        {
            // While disabled, only updates that would hide the element are dropped; a value equal
            // to VisibleState still shows it. This stops the element from being hidden for good
            // when its data cannot be changed.
            if ((m_DisableAnimation == true) && m_boolData != m_visibleState)
            {
                return;
            }

            if (m_graphicElement != null)
            {
                // The element is shown and its animations enabled exactly when the evaluated value
                // equals VisibleState; otherwise it is hidden and its animations disabled.
                // Example: with VisibleState false and the expression true, the element is hidden.
                if (m_visibleState)
                {
                    if (m_boolData == true)
                    {
                        // Enable Animations
                        m_graphicElement.EnableAnimations();
                        m_graphicElement.SetVisibility(true);
                    }
                    else
                    {
                        // Disable Animations
                        m_graphicElement.DisableAnimations();
                        m_graphicElement.SetVisibility(false);
                    }
                }
                else
                {
                    if (m_boolData == false)
                    {
                        // Enable Animations
                        m_graphicElement.EnableAnimations();
                        m_graphicElement.SetVisibility(true);
                    }
                    else
                    {
                        // Disable Animations
                        m_graphicElement.DisableAnimations();
                        m_graphicElement.SetVisibility(false);
                    }
                }
            }
        }
        #endregion


        #region Static Test Code
        /// <summary>
        /// This is an internal method that enables the animation and sets up its expression with the given tag
        /// </summary>
        /// <param name="p_tagString">This parameter contains the string that needs to used for the tag</param>
        public override void SetupTestCode(string p_tagString)
        {
            // Forces the animation on and active so Startup will subscribe and evaluate the given
            // tag.
            m_animationState = aaAnimationState.Enabled;
            IsActive = true;

            // Initialize the expression;
            if (m_expression == null)
            {
                // Disposal leaves the expression null, so a new one is created before the tag is
                // assigned.
                m_expression = new aaExpression();
            }
            if (m_expression != null)
            {
                m_expression.ExpressionString = p_tagString;
            }
        }
        #endregion
    }
}
