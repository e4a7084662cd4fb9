using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibraryPublic;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Disable animation class.
    /// </summary>
    public class aaDisableAnimation : aaAnimation
    {
        internal aaDisableAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            // New expressions must accept either an expression or a plain reference. The reset in
            // ClearConfigurationAndResetDefaultValues applies the same setting.
            m_expression = new aaExpression();
            // Defaults to disabled-when-true.
            m_enabledState = true;

            if (m_expression != null)
                m_expression.ExpectedExpressionOrReference = true;

            // Only a group that is not an aaPath is kept as m_groupElement. For every other
            // element it stays null.
            if (m_graphicElement != null && m_graphicElement is aaGroup)
            {
                if (!(m_graphicElement is aaPath))
                {
                    m_groupElement = m_graphicElement as aaGroup;
                }
            }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaDisableAnimation(m_graphicElement);
        }

        /// <summary>
        /// The finalizer only logs a dispose error for this type. It releases nothing.
        /// </summary>
        ~aaDisableAnimation()
        {
            aaVisLogger.LogDisposeError(GetType());
        }

        /// <summary>
        /// The base class is disposed first, then the expression. The group reference is cleared
        /// last.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            InternalDispose();

            m_groupElement = null;
        }

        internal void InternalDispose()
        {
            if (m_expression != null)
            {
                m_expression.Dispose();
                m_expression = null;
            }
        }

        /// <summary>
        /// The expression that resolves to a boolean.
        /// </summary>
        internal aaExpression Expression
        {
            get
            {
                return m_expression;
            }
            // Marks the container modified and disposes the previous expression. Assigning the
            // instance already held would dispose the new value too.
            set
            {
                if (m_graphicElement != null && m_graphicElement.m_container != null)
                    m_graphicElement.m_container.IsModified = true;
                if (m_expression != null)
                    m_expression.Dispose();
                m_expression = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the element is enabled
        /// when the expression is true or false.  When 
        /// this property is False, control will be enabled
        /// when the expression is true (non-zero). When this property is 
        /// <b>True</b>, control will be disabled when the expression is true 
        /// (non-zero)
        /// </summary>
        public bool DisabledState
        {
            get
            {
                return m_enabledState;
            }
            // Any assignment marks the owning container modified, even when the value does not
            // change.
            set
            {
                if (m_graphicElement != null && m_graphicElement.m_container != null)
                    m_graphicElement.m_container.IsModified = true;
                m_enabledState = value;
            }
        }

        /// <summary>
        /// Retrieves any configured expressions.
        /// </summary>
        public override aaExpression[] Expressions
        {
            get
            {
                // Always a one-item array. After Dispose the item is null.
                return new aaExpression[1] { m_expression };
            }
        }

        /// <summary>
        /// Returns animation type of this animation.
        /// Defines if element can be enabled/disabled.
        /// </summary>
        public override aaAnimationType Type
        {
            get
            {
                return aaAnimationType.Disable;
            }
        }

        /// <summary>
        /// Returns a meaningful name for this animation.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return aaGraphicLibraryResource.GetString("DisableAnimation");
            }
        }

        /// <summary>
        /// Clears animation configuration and makes it with default values.
        /// </summary>
        public override void ClearConfigurationAndResetDefaultValues()
        {
            // The old expression is disposed before it is replaced, so nothing else may keep using
            // it after a reset.
            if (m_expression != null)
                m_expression.Dispose();
            m_expression = new aaExpression();
            m_enabledState = true;

            base.ClearConfigurationAndResetDefaultValues();

            // This is applied after the base reset, to the freshly created expression.
            if (m_expression != null)
                m_expression.ExpectedExpressionOrReference = true;
        }

        public override string DescriptionText
        {
            get
            {
                string description = base.DescriptionText + aaGraphicLibraryResource.GetString("Animation.Space");
                // A null or empty expression gives the "no expression" text. Otherwise the text
                // names the expression and says whether a true value enables or disables the
                // element.
                if (this.Expression == null || this.Expression.ExpressionString.Length <= 0)
                {
                    description += aaGraphicLibraryResource.GetString("Animation.NoExpression") + aaGraphicLibraryResource.GetString("Animation.Dot") + aaGraphicLibraryResource.GetString("Animation.Space");
                }
                else
                {
                    description += aaGraphicLibraryResource.GetString("Animation.ConfgFor");
                    description += " \"" + this.Expression.ExpressionString + "\"" + aaGraphicLibraryResource.GetString("Animation.Dot") + aaGraphicLibraryResource.GetString("Animation.Space");
                    description += aaGraphicLibraryResource.GetString("Animation.TrueExpr") + aaGraphicLibraryResource.GetString("Animation.Space");
                    // This follows the same mapping as Evaluate: DisabledState false means enabled
                    // when true.
                    if (this.DisabledState == false)
                        description += aaGraphicLibraryResource.GetString("Animation.Enabled");
                    else
                        description += aaGraphicLibraryResource.GetString("Animation.Disabled");
                    description += aaGraphicLibraryResource.GetString("Animation.Dot");
                }
                return description;
            }
        }

        /// <summary>
        /// Called by a container element to save this element to a stream.
        /// This method need only save the information needed to reconstruct this element.
        /// </summary>
        /// <param name="w">The stream to save this element to.</param>
        public override void Save(BinaryWriter w)
        {
            // Changing this order breaks loading of graphics saved at version 2 or later.
            base.Save(w);
            m_expression.Save(w);
            w.Write(m_enabledState);
        }

        /// <summary>
        /// Must be overridden by an element implementation Load the contents of this element from
        /// the provided stream.
        /// </summary>
        /// <param name="r">The stream from which to recall the saved element.</param>
        /// <param name="graphicVersion">The version of the graphic element save</param>
        /// <param name="compiledBinaries">If successful will contain the compiled binaries after the call</param>
        public override void Load(BinaryReader r, UInt32 graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            // Versions 0 and 1 use the old layout. Version 2 and later use the layout written by
            // Save.
            if (graphicVersion >= 2)
            {
                LoadLatestVersion(r, graphicVersion, compiledBinaries);
            }
            else
            {
                LoadVersion1(r,graphicVersion);
            }
        }

        /// <summary>
        /// The read order must match Save: base data, then the expression, then the boolean.
        /// </summary>
        private void LoadLatestVersion(BinaryReader r, UInt32 graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r,graphicVersion, compiledBinaries);
            if (m_expression == null)
                m_expression = new aaExpression(r, graphicVersion, compiledBinaries);
            else
                m_expression.Load(r, graphicVersion, compiledBinaries);
            m_enabledState = r.ReadBoolean();
        }

        /// <summary>
        /// Version 1 streams hold a leading Int32 that is read and ignored. After it come the
        /// expression and the boolean, with the base data last. This order differs from newer
        /// versions.
        /// </summary>
        private void LoadVersion1(BinaryReader r, UInt32 graphicVersion)
        {
            int i = r.ReadInt32();
            if (m_expression == null)
                m_expression = new aaExpression(r, graphicVersion, null);
            else
                m_expression.Load(r, graphicVersion, null);
            m_enabledState = r.ReadBoolean();

            base.Load(r, graphicVersion, null);
        }


        /// <summary>
        /// Adds decorated element attribute references located in scripts to ReferenceList.
        /// </summary>
        /// <param name="ReferenceList">List of references, which are located in scripts, to add to</param>
        /// <param name="OwningElement">Element which owns the reference, e.g. a script owning element</param>
        /// <returns>none</returns>
        internal override void GetConfiguredReferences(ref aaReferenceList ReferenceList, aaGraphicElement OwningElement)
        {
            // The reference type is left unknown, and the animation's display name is used as the
            // label for each reference found.
            if (m_expression != null)
                m_expression.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, OwningElement, this.DisplayName, "", "", "");

        }
        #region IXmlNodeSerializable Members

        /// <summary>
        /// Called by a container element to save the contents of this element as an XML node.
        /// The XmlNode passed to this function will be as described. 
        /// <list type="number">
        /// <item>Element name set to the name of the Animation class, i.e. aaLevelAnimation.</item>
        /// <item>One attribute called "Description" the value is set to <see cref="aaAnimation.CustomName"/>.</item>
        /// </list>
        /// <param name="doc">XmlDocument that represents this element.</param>
        /// <param name="nodeIn">The container element node that represents this animation.</param>
        /// <param name="eFormat">
        /// Indicates to the element external Galaxy references are being exported. The element property values,
        /// that are defined as galaxy references, should be exported in a way (format) that is defined by <see cref="aaXMLGalaxyRefLocation"/>. 
        /// </param>
        /// </summary>
        public override void Save(XmlDocument doc, XmlNode nodeIn, aaXMLFormat eFormat)
        {
            XmlNode node = nodeIn;

            if (doc == null || node == null)
                return;

            // Nothing is written unless LocalizableProperties is set. The Expression child is
            // written only when NonLocalizable is set as well.
            if ((eFormat & aaXMLFormat.LocalizableProperties) != 0)
            {
                base.Save(doc, node, eFormat);
                
                if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
                {
                    XmlNode expNode = node.AppendChild(doc.CreateElement(m_xmlElement_Expression));
                    this.Expression.Save(doc, expNode, eFormat);
                }
                
                XmlAttribute newAttr = doc.CreateAttribute(m_xmlAttribute_EnableState);
                newAttr.Value = m_enabledState.ToString();
                node.Attributes.SetNamedItem(newAttr);
            }
        }

        /// <summary>
        /// Must be overridden by a control. Called by a container to load an element from the passed
        /// XmlNode. The XmlNode passed to the control will be the same format as described in the
        /// Save method.
        /// </summary>
        /// <param name="node">Must be overridden by a control. Called by a container to load an
        /// element from the passed XmlNode. The XmlNode passed to the control will be the same
        /// format as described in the Save method.</param>
        /// <param name="graphicVersion">The version of the graphic element save</param>
        public override void Load(XmlNode node, UInt32 graphicVersion)
        {
            // For graphicVersion 0 nothing is read, and the current settings are kept.
            if (graphicVersion >= 1)
            {
                LoadLatestVersion(node,graphicVersion);
            }
        }

        private void LoadLatestVersion(XmlNode node, UInt32 graphicVersion)
        {
            if (node == null)
                return;

            base.Load(node, graphicVersion);

            // load Expression node
            XmlNode expNode = node.SelectSingleNode(m_xmlElement_Expression);
            Expression.Load(expNode, graphicVersion);

            // load EnableState attribute
            
            XmlNode enableStateAttr = null;
            // If the attribute is missing, the current value is kept. After construction or a
            // reset that value is true.
            enableStateAttr = node.Attributes.GetNamedItem(m_xmlAttribute_EnableState);
            if (enableStateAttr != null)
            {
                // Boolean.Parse accepts "True" or "False" in any case and throws on any other
                // text. Save writes the attribute with bool.ToString, so its output reads back.
                m_enabledState = Boolean.Parse(enableStateAttr.Value);
            }
        }

        #endregion

        #region Public methods related to runtime state of graphic

        internal override void Startup(aaDataSubscriptionManager aaSubscriptionManager,
            aaGraphicContainer aaParentContainer,
            aaGraphicContainer aaOwningContainer,
            aaGraphicElement aaOwningElement,
            string owningObject)
        {
            // Nothing is subscribed or evaluated unless the animation is active. Shutdown, OnShow
            // and OnHide use the same guard and handle the same expression types.
            if (IsActive && m_expression != null)
            {                
                m_expression.Startup(aaSubscriptionManager, aaParentContainer, aaOwningContainer,aaOwningElement, owningObject);
                // Tell the Datasubscription manager that this element needs attention, either at startup
                // or continuously at runtime.
                // It also needs to know what type of operation requires the attention, so the
                // datasubscriptionmanager can handle the start and stop operations appropriately.

                if (aaSubscriptionManager != null)
                {
                    // NotAnExpression and any type not listed get no subscription. Shutdown must
                    // unsubscribe exactly the same set of types.
                    switch (m_expression.ExpressionType)
                    {
                        case aaExpressionType.NotAnExpression:
                            break;
                        case aaExpressionType.Animator:
                        case aaExpressionType.AnimatorTooltip:
                            aaSubscriptionManager.SubscribeExpression(m_expression, aaOwningElement, this, this, owningObject);
                            break;
                    }
                }
                
                // Only Animator and AnimatorTooltip expressions are subscribed above. Plain
                // expressions and ones with no external data sources are evaluated once here to
                // set the starting Enabled state.
                if (m_expression.ExpressionType == aaExpressionType.Expression ||
                    (!m_expression.HasExternalDataSources && m_expression.IsExpression))
                {
                    aaDataValueUpdateStatus status;
                    status = Evaluate();
                    if (status != aaDataValueUpdateStatus.NoChange && status != aaDataValueUpdateStatus.Error)
                    {
                        Apply();
                    }
                }
            }
        }

        internal override void Shutdown(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicElement aaOwningElement)
        {
            if (IsActive && m_expression != null && aaSubscriptionManager != null)
            {
                switch (m_expression.ExpressionType)
                {
                    case aaExpressionType.NotAnExpression:
                        break;
                    case aaExpressionType.Animator:
                    case aaExpressionType.AnimatorTooltip:
                        {
                            aaSubscriptionManager.UnsubscribeExpression(m_expression, aaOwningElement, this);
                        }
                        break;
                }
            }
        }

        internal override void OnShow(aaDataSubscriptionManager aaSubscriptionManager)
        {
            if (IsActive && m_expression != null && aaSubscriptionManager != null)
            {
                switch (m_expression.ExpressionType)
                {
                    case aaExpressionType.NotAnExpression:
                        break;
                    case aaExpressionType.Animator:
                    case aaExpressionType.AnimatorTooltip:
                        aaSubscriptionManager.RegisterExpression(m_expression);
                        break;
                }
            }
        }

        internal override void OnHide(aaDataSubscriptionManager aaSubscriptionManager)
        {
            if (IsActive && m_expression != null && aaSubscriptionManager != null)
            {
                switch (m_expression.ExpressionType)
                {
                    case aaExpressionType.NotAnExpression:
                        break;
                    case aaExpressionType.Animator:
                    case aaExpressionType.AnimatorTooltip:
                        aaSubscriptionManager.UnregisterExpression(m_expression);
                        break;
                }
            }
        }

        /// <summary>
        /// Evaluate the expression.
        /// Return values correspond with the value returned from data subscription manager and data access expression calls.
        /// </summary>
        /// <returns>aaDataValueUpdateStatus
        /// - Error if the operation fails
        /// - NoChange if the value did not change,
        /// - aaValueBecameTrue if value became true
        /// - aaValueBecameFalse if value became false
        /// </returns>
        public override aaDataValueUpdateStatus Evaluate()
        {
            aaDataValueUpdateStatus ret = aaDataValueUpdateStatus.NoChange;
            try
            {
                if (m_expression != null)
                {
                    bool bIsEvaluationOk = false;
                    bool bValue = false;

                    try
                    {
                        // Evaluation goes ahead only when the data sources validate for the
                        // Disable animation type. Otherwise Enabled is not touched.
                        bIsEvaluationOk = m_expression.ValidateDataSources(this.Type, false);

                        if (bIsEvaluationOk == true)
                        {
                            try
                            {
                                bValue = m_expression.m_expressionValue.Boolean;
                            }
                            catch
                            {
                                bIsEvaluationOk = false;
                                try
                                {
                                    if (m_graphicElement != null)
                                    {
                                        Logger.LogTrace(string.Format("'{0}.{1}': Unable to do the data conversion. A data change occured but the animation did not process the data", m_graphicElement.Name, this.GetType().FullName));
                                    }
                                    else
                                    {
                                        Logger.LogTrace(string.Format("'{0}': Unable to do the data conversion. A data change occured but the animation did not process the data", this.GetType().FullName));
                                    }
                                    if (m_expression.ExpressionType == aaExpressionType.AnimatorTooltip ||
                                        m_expression.ExpressionType == aaExpressionType.Animator)
                                    {
                                        if (m_expression.DataSourceValueStatus != null)
                                        {
                                            for (int i = 0, Count = m_expression.DataSourceValueStatus.Length; i < Count; i++)
                                            {
                                                if (m_expression.DataSourceValueStatus[i] != null)
                                                {
                                                    m_expression.DataSourceValueStatus[i].Quality.OpcQuality = OpcQualityMask.BadNonSpecific;
                                                    m_expression.DataSourceValueStatus[i].Status.Category = aaDataStatusCategory.StatusCategoryVisUnknownStatus;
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
                    catch (Exception e)
                    {
                        if (m_graphicElement != null)
                        {
                            Logger.LogError(string.Format("Error: '{0}.{1}' failed for the following reason: '{2}'", m_graphicElement.Name, this.GetType().FullName, e.ToString()));
                        }
                        else
                        {
                            Logger.LogError(string.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, e.ToString()));
                        }
                        bIsEvaluationOk = false;
                    }

                    // Enabled is the expression value XOR DisabledState. With the default
                    // DisabledState true, a true expression disables the element and a false one
                    // enables it. With DisabledState false, the element follows the expression
                    // directly.
                    if (bIsEvaluationOk == true)
                    {
                        // Enabled is set here inside Evaluate, so the element changes state even
                        // though the returned status stays NoChange. Only the outer catch turns it
                        // into Error.
                        if (m_graphicElement != null)
                        {
                            if (bValue)
                            {
                                if (this.m_enabledState == false)
                                {
                                    m_graphicElement.Enabled = true;
                                }
                                else
                                {
                                    m_graphicElement.Enabled = false;
                                }
                            }
                            else
                            {
                                if (this.m_enabledState == false)
                                {
                                    m_graphicElement.Enabled = false;
                                }
                                else
                                {
                                    m_graphicElement.Enabled = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ret = aaDataValueUpdateStatus.Error;
                Logger.LogError(string.Format("Error: '{0}' failed for the following reason: '{1}'", this.GetType().FullName, e.ToString()));
            }

            return ret;
        }

        #endregion

        #region Private members and functions

        private aaExpression m_expression;
        private bool m_enabledState;
        protected aaGroup m_groupElement = null;
        //XML strings to aid saving and loading from XML
        private const string m_xmlElement_Expression = "Discrete";

        /// <summary>
        /// The attribute name is part of the saved format, like the element name above.
        /// </summary>
        private const string m_xmlAttribute_EnableState = "EnableState";

        #endregion

        /// <summary>
        /// Used for testing: forces the animation active and enabled, and points its expression at
        /// the given tag string.
        /// </summary>
        public override void SetupTestCode(string p_tagString)
        {
         m_animationState = aaAnimationState.Enabled;
            IsActive = true;
            if (m_expression == null)
                m_expression = new aaExpression();
 
            if (m_expression != null)
            {
                m_expression.ExpressionString = p_tagString;
            }

        }


    }
}
