/*
 * Holds one custom property of a graphic element: its name, data type, lock and visibility flags,
 * and an expression that compiles to a constant, a reference or a full expression. The owning
 * attribute manager in m_parent decides, through its Host and Mode, which setters take effect, and
 * it supplies the compiler and the element tree used for hierarchical names. Overrides inside
 * embedded symbols find their source property by walking stored paths of numeric element IDs. At
 * runtime, Startup subscribes the expression, OnDataChangeValue receives incoming changes, and
 * Evaluate and OnDataChange push the converted value to a callback. GetValueAndQuality converts
 * the expression result into one shared aaData, optionally backed by per-caller-context copies.
 * The parameterless Startup and Shutdown only repeat what the full Startup stored, and Dispose
 * releases owned expressions and data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using ElleLix.Diagnostics;
using ElleLix.QuickScript;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.Common;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// One object plays several roles: it receives values from the subscription manager, pushes
    /// them to its local callback, and relays expression-changed notifications along chains of
    /// custom properties that forward to each other.
    /// </summary>
    public class aaGraphicAttribute : IExpressionDataChange, ISubscriberClient, IExpressionChanged, IDisposable
    {
        #region Constant
        /// <summary>
        /// An expression string equal to this marks an unbound reference. Through
        /// HasEmptyReference, Compile then skips the compiler, Startup, Shutdown, OnShow and OnHide
        /// skip the subscription manager, and GetValueAndQuality returns no value.
        /// </summary>
        public const string EMPTY_REFERENCE_STRING = "---";

        /// <summary>
        /// These names are written by Save(XmlDocument, ...) and read by the XML LoadLatestVersion.
        /// Renaming one breaks the reading of XML that was saved earlier.
        /// </summary>
        private const string m_xmlAttr_Name = "Name";
        internal const string m_xmlAttr_DataType = "DataType";
        private const string m_xmlAttr_ReadOnly = "Locked";
        private const string m_xmlAttr_Visibility = "Visibility";
        private const string m_xmlNode_Expression = "Expression";
        private const string m_xmlNode_Description = "Description";
        private const string m_xmlAttr_Overriden = "Overridden";
        #endregion

        #region Public Fields
        /// <summary>
        /// The binary Load assigns this from the parent manager, but only for properties that are
        /// not overrides. Dispose resets it to zero.
        /// </summary>
        public uint RegistrationID;
        public bool IsRegistered;
        public bool HasOverrides;
        /// <summary>
        /// When this is set before a binary Load, an override flag read from the stream is cleared
        /// and a trace line is logged. The property is then treated as a normal one, including
        /// getting a registration ID.
        /// </summary>
        internal bool m_EnsureOverrideIsCorrect = false;
        #endregion

        #region Protected Fields
        /// <summary>
        /// Name of the variable.
        /// </summary>
        internal string m_name = string.Empty;

        /// <summary>
        /// Reference used to identify which variable we are mapped to in the configuration engine
        /// </summary>
        protected Guid m_guidID = Guid.Empty;
        /// <summary>
        /// This is the second GUID, used as the suffix of LocalizationID. Binary formats older than
        /// 202 copy m_guidID into it, and Save generates a fresh one when it is empty.
        /// </summary>
        protected Guid m_localizationGuidID = Guid.Empty;

        /// <summary>
        /// This value is passed together with m_guidID to the manager's GetBaseAttribute when
        /// looking up an override's source. In LocalizationID, whether it contains a dot decides
        /// the prefix.
        /// </summary>
        internal string m_hierachicalID = string.Empty;
        /// <summary>
        /// This holds dot-separated element IDs of embedded symbols, for example "4.9", in the form
        /// built by NumericScopedHierarchialName. BaseAttribute walks these IDs down from
        /// GraphicElement.
        /// </summary>
        protected String m_baseAttributeNumericScopedHierarchialName = string.Empty;

        /// <summary>
        /// An override makes Compile use the override context, and it keeps the binary Load from
        /// assigning a registration ID.
        /// </summary>
        protected bool m_isOverride = false;
        /// <summary>
        /// CanSetValue combines this flag with the host and mode, so being locked does not always
        /// mean read-only.
        /// </summary>
        protected bool m_locked;
        /// <summary>
        /// Compile sets this flag. While it is true, IsValidValue is false and Startup, Shutdown,
        /// OnShow and OnHide leave the expression alone.
        /// </summary>
        protected bool m_hasErrors = false;

        /// <summary>
        /// The expression that this property is based on.  This expression
        /// contains the compiled data.
        /// </summary>
        protected aaExpression m_value = new aaExpression();

        /// <summary>
        /// Data type of the variable.
        /// </summary>
        protected aaDataType m_dataType = aaDataType.Boolean;

        /// <summary>
        /// Description of the variable (used in the "tooltip" from WindowMaker).
        /// </summary>
        protected string m_description = string.Empty;

        /// <summary>
        /// Scope of the variable.
        /// </summary>
        protected aaGraphicAttributeVisibility m_eVisibility = aaGraphicAttributeVisibility.Public;

        /// <summary>
        /// Pointer back to the graphic attribute manager this graphic attribute lives
        /// in.
        /// </summary>
        protected aaGraphicAttributeManager m_parent = null;

        protected internal bool m_affectedByDuplicateIDIssue = false;

        /// <summary>
        /// The reference name of the variable.  In contained symbols this is used to look up
        /// the variable name based on type from the containing graphic.
        /// </summary>
        protected string m_referenceName = string.Empty;

        /// <summary>
        /// This is the property's own designer visibility. In Config mode DesignTimeVisible also
        /// consults the element and its containers.
        /// </summary>
        internal bool m_designTimeVisible = true;

        /// <summary>
        /// This is a cached copy of the clone expression.  Under certain
        /// circumstances we will cloned a graphic attribute (happens most often when
        /// containing and contained symbols are involved).  When we clone, we clone the
        /// expression object, not the values in it or a pointer to the internal data pool.
        ///
        /// </summary>
        /// <remarks>
        /// See Clone method.
        /// </remarks>
        protected aaExpression m_cloneexpression = null;

        /// <summary>
        /// When not empty, this name is used in conversion error messages instead of m_name.
        /// UserGetAttribute also returns it as the description when m_description is empty.
        /// </summary>
        protected string m_subscribedName = string.Empty;

        /// <summary>
        /// A cached copy of the expression reference
        /// </summary>
        protected List<aaExpression> m_ExpressionList = null;

        /// <summary>
        /// The identifier string for this attribute
        /// </summary>
        protected string m_loggerIdentifierString = string.Empty;

        /// <summary>
        /// Tricky little guy.  This is the callback class that the
        /// data manager will use to call us back with a new value.
        /// </summary>
        protected ILocalDataChangeCallback m_dataChangeCallback = null;

        /// <summary>
        /// The value -1 means no source ID has been assigned. While it holds, OnDataChange sends
        /// nothing to the callback.
        /// </summary>
        protected int m_dataSourceID = -1;

        /// <summary>
        /// The data value associated with this property.
        /// </summary>
        private aaData m_dataValue = null;

        /// <summary>
        /// Both objects are created lazily and then reused for every read. The quality handed out
        /// by GetValueAndQuality is therefore the same instance each time.
        /// </summary>
        private aaQuality m_mxDataQuality = null;
        private aaDataStatus m_mxStatus = null;

        /// <summary>
        /// These fields keep the arguments of the last full Startup so that the parameterless
        /// Startup can repeat it. Dispose clears them.
        /// </summary>
        protected aaGraphicContainer m_aaParentContainer = null;
        protected aaGraphicContainer m_OwningContainer = null;
        protected aaGraphicElement m_owningElement = null;
        private string m_owningObject = String.Empty;

        /// <summary>
        /// The subscription manager for this graphic attribute.  This is effectively a pointer back to
        /// the containing graphic so we know where to subscribe and unsubscribe variables.
        /// </summary>
        internal aaDataSubscriptionManager m_aaSubscriptionManager = null;


        /// <summary>
        /// This is the lookup cache for the value, keyed by the caller context.
        /// </summary>
        private Dictionary<Object, aaData> m_CachedScriptValue;

        /// <summary>
        /// List of IExpressionChanged clients
        /// </summary>
        private List<IExpressionChanged> m_expressionChangedClients;

        /// <summary>
        /// The flag is here to support a special case for HTML display
        /// </summary>
        internal bool m_isOKToSetLocaleString = true;

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Each new attribute gets fresh GUIDs, and its expression expects a full expression. A
        /// null parent is accepted, in which case every CanSet... check returns false and
        /// Visibility reports Unknown.
        /// </summary>
        public aaGraphicAttribute(aaGraphicAttributeManager parent)
        {
            m_parent = parent;
            m_value.ExpectedExpressionType = aaExpressionType.Expression;
            m_guidID = Guid.NewGuid();
            m_localizationGuidID = Guid.NewGuid();
        }

        /// <summary>
        /// Dispose suppresses finalization, so this runs only for instances that were never
        /// disposed. It only logs the type and releases nothing.
        /// </summary>
        ~aaGraphicAttribute()
        {
            aaVisLogger.LogDisposeError(GetType());
        }

        /// <summary>
        /// Releases owned expressions and data objects and drops the links to parent, callback,
        /// subscription manager and containers. It does not unsubscribe anything; that is done by
        /// Shutdown.
        /// </summary>
        public virtual void Dispose()
        {
            m_parent = null;
            m_dataChangeCallback = null;
            m_aaSubscriptionManager = null;
            m_aaParentContainer = null;
            m_OwningContainer = null;
            m_owningElement = null;
            m_owningObject = string.Empty;
            m_isOKToSetLocaleString = true;

            // After this step m_value is null, so properties with null checks take their fallback
            // branches, for example Value returns an empty string and HasEmptyReference returns
            // true.
            if (m_cloneexpression != null)
            {
                m_cloneexpression.Dispose();
                m_cloneexpression = null;
            }

            if (m_value != null)
            {
                m_value.Dispose();
                m_value = null;
            }

            m_guidID = Guid.Empty;
            m_localizationGuidID = Guid.Empty;
            RegistrationID = 0;

            // Every expression stored by Register is disposed here, even though Register only kept
            // the reference it was given.
            if (m_ExpressionList != null)
            {
                for (int index = 0; index < m_ExpressionList.Count; index++)
                {
                    m_ExpressionList[index].Dispose();
                }
                m_ExpressionList.Clear();
                m_ExpressionList = null;
            }

            if (m_dataValue != null)
            {
                m_dataValue.Dispose();
                m_dataValue = null;
            }

            // The per-context copies created by CachedScriptData are disposed before the
            // dictionary is dropped.
            if (m_CachedScriptValue != null)
            {
                foreach (aaData cachedValue in m_CachedScriptValue.Values)
                {
                    cachedValue.Dispose();
                }
                m_CachedScriptValue.Clear();
                m_CachedScriptValue = null;
            }

            GC.SuppressFinalize(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The value's timestamp from the HDA
        /// </summary>
        public DateTime TimeStamp
        {
            // Refreshes the shared value with false as the last argument, so the value's timestamp
            // is not overwritten. It then reads m_dataValue directly, and returns
            // default(DateTime) when nothing was ever cached, for example for an empty reference.
            get
            {
                aaData value;
                aaQuality dataQuality;
                GetValueAndQuality(null, out value, out dataQuality, false);
                return (m_dataValue != null) ? m_dataValue.TimeStamp : default(DateTime);
            }
        }

        /// <summary>
        /// Equivalent of the OPC DA quality value, as acquired from the HDA
        /// </summary>
        public int OpcQuality
        {
            // Runs a full read that updates the timestamp. For an empty reference the quality
            // returned is the one built from DataQuality.Empty.
            get
            {
                aaData value;
                aaQuality dataQuality;
                GetValueAndQuality(null, out value, out dataQuality, true);
                return (int) dataQuality.OpcQuality;
            }
        }

        /// <summary>
        /// Return whether the graphic attribute is in a embedded symbol or in a runtime container
        /// </summary>
        public bool IsInContainer
        {
            get { return m_parent != null && m_parent.Host == aaGraphicManagerHost.Container; }
        }

        /// <summary>
        /// Return whether the graphic attribute is in the graphic or not
        /// </summary>
        public bool IsInGraphic
        {
            get { return m_parent != null && m_parent.Host == aaGraphicManagerHost.Graphic; }
        }

        public virtual aaGraphicAttributeType Type
        {
            get
            {
                // The checks run in order: constant, then reference, then expression. A null
                // expression or one not yet compiled (type Unknown) reports Unknown, as does a
                // compiled expression that none of the three flags match.
                if (m_value == null || m_value.ExpressionType == aaExpressionType.Unknown)
                    return aaGraphicAttributeType.Unknown;
                if (m_value.IsConstant) return aaGraphicAttributeType.Constant;
                if (m_value.IsReference) return aaGraphicAttributeType.Reference;
                if (m_value.IsExpression) return aaGraphicAttributeType.Expression;
                return aaGraphicAttributeType.Unknown;
            }
        }

        public bool IsConstant
        {
            get
            {
                if (m_value == null)
                    return false;
                return m_value.IsConstant;
            }
        }

        public bool IsReference
        {
            get
            {
                if (m_value == null)
                    return false;
                return m_value.IsReference;
            }
        }

        public bool IsExpression
        {
            get
            {
                if (m_value == null)
                    return false;
                return m_value.IsExpression;
            }
        }

        public bool IsReferenceOrExpression
        {
            get
            {
                if (m_value == null)
                    return false;
                return m_value.IsReferenceOrExpression;
            }
        }

        public bool HasExternalDataSources
        {
            get
            {
                if (m_value == null)
                    return false;
                return m_value.HasExternalDataSources;
            }
        }

        /// <summary>
        /// This function returns true if the variables's expression string is equal to EMPTY_REFERENCE_STRING ("---")
        /// </summary>
        public virtual bool HasEmptyReferenceString
        {
            get
            {
                if (m_value == null)
                    return false;

                return m_value.ExpressionString == EMPTY_REFERENCE_STRING;
            }
        }

        /// <summary>
        /// This function returns true for any variable that has its HasEmptyReferenceString property set to true
        /// AND the variable is not expected to be a string constant and is not compiled as a constant
        /// </summary>
        public virtual bool HasEmptyReference
        {
            get
            {
                // A disposed attribute, whose m_value is null, counts as an empty reference, so
                // GetValueAndQuality returns no value for it.
                if (m_value == null)
                    return true;

                // The marker does not count as empty when the property expects a string constant
                // or was compiled as a constant. In those cases "---" is ordinary text.
                return (m_value.ExpressionString == EMPTY_REFERENCE_STRING &&
                        m_value.ExpectedExpressionType != aaExpressionType.StringConstant &&
                        m_value.ExpressionType != aaExpressionType.Constant);
            }
        }

        /// <summary>
        /// The variable's ID.
        /// </summary>
        public Guid ID
        {
            get { return m_guidID; }
            set { m_guidID = value; }
        }

        /// <summary>
        /// Tells us whether the variable is an override or not.
        /// </summary>
        public bool IsOverride
        {
            get { return m_isOverride; }
            set { m_isOverride = value; }
        }

        /// <summary>
        /// Specifies whether or not the custom property has been overriden from embedded symbol PCT reference.
        /// </summary>
        public bool IsObjectOverride { get; set; }

        /// <summary>
        /// Tells us whether this variable can be set over XML
        /// </summary>
        public bool CanSetType
        {
            get
            {
                return m_parent != null &&
                       m_parent.Host == aaGraphicManagerHost.Graphic &&
                       m_parent.Mode == aaGraphicManagerMode.Config;
            }
        }

        /// <summary>
        /// The variable's data type.
        /// </summary>
        public virtual aaDataType DataType
        {
            get
            {
                return this.m_dataType;
            }
            set
            {
                // Outside a Graphic host in Config mode, the assignment is silently ignored. The
                // loaders write m_dataType directly and so bypass this check.
                if (CanSetDataType)
                {
                    m_dataType = value;
                }
            }
        }

        /// <summary>
        /// Tells us whether this variable's data type can be set.
        /// </summary>
        public bool CanSetDataType
        {
            get
            {
                return this.m_parent != null &&
                        this.m_parent.Host == aaGraphicManagerHost.Graphic &&
                        this.m_parent.Mode == aaGraphicManagerMode.Config;
            }
        }

        /// <summary>
        /// The variable's name.
        /// </summary>
        public string Name
        {
            get { return this.m_name; }
            set
            {
                // Only a Graphic host can rename the property. In other hosts the assignment is
                // dropped without any error.
                if (CanSetName)
                    this.m_name = value;
            }
        }

        /// <summary>
        /// Tells us whether this variable's name can be set (i.e. are we in the graphic
        /// and not the symbol).
        /// </summary>
        public bool CanSetName
        {
            get
            {
                return this.m_parent != null &&
                        this.m_parent.Host == aaGraphicManagerHost.Graphic;
            }
        }


        /// <summary>
        /// This is, at this point in time, for internal use only.  This tells us whether the value is acceptable
        /// or not.  No compiling or anything else is done,  intentionally.
        /// </summary>
        public bool IsValidValue
        {
            get { return (m_hasErrors == false); }
        }

        public bool IsEmptyValueValid
        {
            get
            {
                // Non-string types return false, so Compile never takes its empty-string-constant
                // shortcut for them.
                if (this.m_dataType == aaDataType.String)
                {
                    return (!m_value.IsObjectOverrideReference) ?? (m_value.ExpectedExpressionType == aaExpressionType.StringConstant);
                }

                return (false);
            }
        }

        private bool IsEmptyValue
        {
            // When ObjectOverrideValue is set, it replaces the expression text in this test.
            // Whitespace-only text counts as empty.
            get { return String.IsNullOrWhiteSpace(ObjectOverrideValue ?? this.m_value.ExpressionString); }
        }
        /// <summary>
        /// The variable's value, which is what the user enters.
        /// </summary>
        public virtual string Value
        {
            get
            {
                if (this.m_value != null)
                {
                    return this.m_value.ExpressionString;
                }
                else
                {
                    return string.Empty;
                }
            }

            set
            {
                // Writes are dropped when CanSetValue is false or the attribute has been disposed.
                // Nothing is compiled here; Compile must run to refresh the type and value.
                if (CanSetValue && this.m_value != null)
                {
                    this.m_value.ExpressionString = value;
                }
            }
        }
        internal string LockOrUnlockValue
        {
            set
            {
                // Internal code can set the text here even when the property is locked. It only
                // needs a parent and an undisposed expression.
                if (this.m_value != null && this.m_parent != null)
                {
                    this.m_value.ExpressionString = value;
                }
            }
        }

        /// <summary>
        /// Access for the variable's expression (used in the graphic editor to evaluate
        /// a variable's value).
        /// </summary>
        public aaExpression Expression
        {
            get
            {
                if (this.m_value != null)
                {
                    return this.m_value;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The result is always a one-element array holding m_value. After Dispose that element is
        /// null.
        /// </summary>
        public virtual aaExpression[] Expressions
        {
            get
            {
                aaExpression[] expressions = new aaExpression[1];
                expressions[0] = m_value;
                return expressions;
            }
        }

        /// <summary>
        /// Tells us whether this variable is "read-only" or not.
        /// </summary>
        public virtual bool CanSetValue
        {
            // Without a parent, the property is read-only.
            get
            {
                if (this.m_parent == null)
                    return false;

                // In Config mode, only a locked property in a Container host is read-only. In
                // other modes, only a locked constant is. For example, a locked reference at
                // runtime can still be written, while a locked constant cannot.
                bool isOverridenLockedCp = this.m_parent.Host == aaGraphicManagerHost.Container && m_locked;
                bool isLockedConstant = this.m_locked && this.IsConstant;

                if (this.m_parent.Mode == aaGraphicManagerMode.Config)
                {
                    return (!isOverridenLockedCp);
                }
                else
                {
                    return (!isLockedConstant);
                }
            }
        }

        /// <summary>
        /// The variable's userdefined description from the editor.
        /// </summary>
        public string Description
        {
            get { return this.m_description; }
            set { 
                if (CanSetDescription)
                    this.m_description = value; 
            }
        }

        /// <summary>
        /// Tells us whether we can set the description of a custom property.
        /// </summary>
        public bool CanSetDescription
        {
            get
            {
                return (this.m_parent != null && this.m_parent.Host == aaGraphicManagerHost.Graphic &&
                        this.m_parent.Mode == aaGraphicManagerMode.Config);
            }
        }

        /// <summary>
        /// Besides the Graphic and Config requirement, a property whose element is an embedded
        /// symbol can be deleted only when the manager reports it as overridden.
        /// </summary>
        public bool CanDelete
        {
            get
            {
                return (this.m_parent != null && this.m_parent.Host == aaGraphicManagerHost.Graphic &&
                        this.m_parent.Mode == aaGraphicManagerMode.Config &&
                        !(m_parent.m_parentElement is aaEmbeddedSymbol && !m_parent.IsOverridden(this)));
            }
        }
        /// <summary>
        /// Graphic editor-only property, tells us whether the variable is read-only or not.
        /// </summary>
        public bool Locked
        {
            get { return this.m_locked; }
            set
            {
                if (CanSetLocked)
                    this.m_locked = value;
            }
        }

        /// <summary>
        /// Tells us whether we can set the locked property of a custom property.
        /// </summary>
        public virtual bool CanSetLocked
        {

            get
            {
                return (this.m_parent != null &&
                        this.m_parent.Host == aaGraphicManagerHost.Graphic &&
                        this.m_parent.Mode == aaGraphicManagerMode.Config);
            }
        }

        /// <summary>
        /// Graphic editor-only property, tells us whether the variable is
        /// public, private or unknown.
        /// </summary>
        public aaGraphicAttributeVisibility Visibility
        {           
            get
            {
                // Without a parent, the stored visibility is hidden and Unknown is returned.
                if (this.m_parent == null)
                    return aaGraphicAttributeVisibility.Unknown;

                return this.m_eVisibility;
            }
            set
            {
                if (CanSetVisibility)
                    this.m_eVisibility = value;
            }
        }

        /// <summary>
        /// Returns the visibility of a custom property along with its hierarchy
        /// </summary>
        public bool DesignTimeVisible
        {
            get
            {
                // In Config mode the property is hidden when its own flag is false, or when its
                // element or any owning container up to the root is hidden. Outside Config mode,
                // only the property's own flag counts.
                if (m_parent != null && m_parent.Mode == aaGraphicManagerMode.Config &&
                    m_designTimeVisible)
                {
                    var element = m_parent.ParentElement;
                    if (element == null) return true;
                    if (!element.DesignTimeVisible) return false;

                    aaGraphicContainer root = element.RootContainer;

                    // This climbs OwningContainer one level at a time. It stops at a null
                    // container or after checking the root, so the root's own visibility is also
                    // honoured.
                    do
                    {
                        element = element.OwningContainer;
                        if (element == null) break;

                        if (!element.DesignTimeVisible) //element can overide entire hierarchy
                            return false;
                    } while (!ReferenceEquals(element, root));

                }
                return m_designTimeVisible;
            }
            set
            {
                // The setter stores the flag without any host or mode check.
                this.m_designTimeVisible = value;
            }
        }

        /// <summary>
        /// Tells us whether we can set the visibility on the custom property.
        /// </summary>
        public bool CanSetVisibility
        {
            get
            {
                return (this.m_parent != null &&
                        this.m_parent.Host == aaGraphicManagerHost.Graphic &&
                        this.m_parent.Mode == aaGraphicManagerMode.Config);
            }
        }
      
        /// <summary>
        /// Return the internal flag that can be set to true or false to mark the variable
        /// as erroneous or not.
        /// </summary>
        public bool HasErrors
        {
            get { return m_hasErrors; }
            set { m_hasErrors = value; }

        }

        /// <summary>
        /// The reference name of the variable.
        /// </summary>
        public string ReferenceName
        {
            get { return m_referenceName; }
            set { m_referenceName = value; }
        }

        /// <summary>
        /// Access this attribute's parent.
        /// </summary>
        public aaGraphicAttributeManager Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        /// <summary>
        /// Access this attribute's parent graphic element.
        /// </summary>
        public aaGraphicElement GraphicElement
        {
            get
            {
                if (m_parent != null)
                    return m_parent.m_parentElement;
                else
                    return null;
            }
        }



        /// <summary>
        /// The hierarchical name of a variable (e.g RootElement1.Group1.Attribute1)
        /// Don't attempt to cache this object or use it in the WW layer.
        /// </summary>

        // hierarchical names:  RootElement1.Group1.Attribute1
        public string HierarchicalName
        {
            get
            {
                // Joins the parent element's hierarchical name and m_name with exactly one dot.
                // For example, "Root1.Group1" and "Speed" give "Root1.Group1.Speed", and "Root1."
                // and "Speed" give "Root1.Speed". The name is rebuilt on every call.
                string parentHierarchicalName = string.Empty;

                if (m_parent != null && m_parent.m_parentElement != null)
                    parentHierarchicalName = m_parent.m_parentElement.HierarchicalName;

                if (!string.IsNullOrEmpty(parentHierarchicalName)
                    && !string.IsNullOrEmpty(m_name))
                {
                    if (parentHierarchicalName.EndsWith("."))
                        return parentHierarchicalName + m_name;
                    else
                        return parentHierarchicalName + "." + m_name;
                }
                // With no parent element, or when either part is empty, m_name alone is returned.
                return m_name;

            }
        }
        public int HierarchicalLevel
        {
            get {
                int hierarchyDepth = 0;
                // The depth comes from the parent manager, and it is zero for a detached
                // attribute.
                if (m_parent != null)
                    hierarchyDepth = m_parent.HierarchicalLevel;
                return hierarchyDepth;
            }
        }

        /// <summary>
        /// Get the variable's HierarchicalName but scoped under the graphic element passed into this function.
        /// </summary>
        /// <param name="element">If this is null, the full HierarchicalName is returned.</param>
        /// <returns>The hierarchical name relative to the given element.</returns>
        public string ScopedHierarchicalName(aaGraphicElement element)
        {
            // Removes the element's hierarchical name and the dot after it from the front. For
            // example, "Root1.Group1.Speed" scoped to "Root1" becomes "Group1.Speed". A null
            // element, or a name that does not start with the element's name, returns the full
            // name.
            string name = this.HierarchicalName;
            if (element != null)
            {
                string hierarchy = element.HierarchicalName;
                int hierarchyLength = hierarchy.Length;
                if (hierarchyLength > 0 && name.StartsWith(hierarchy))
                    name = name.Substring(hierarchyLength + 1);
            }
            return name;
        }
        #region Localization Computed Base ID
        public string LocalizationID
        {
            get {
                // When m_hierachicalID has no dot, or a numeric base name is set, the result is
                // that name, a bar, and the localization GUID. An empty name gives "|" followed by
                // the GUID. Otherwise the result is "||" followed by the GUID.
                if (!m_hierachicalID.Contains(".") || m_baseAttributeNumericScopedHierarchialName != string.Empty)
                    return m_baseAttributeNumericScopedHierarchialName + "|" + m_localizationGuidID;
                else
                    return "||" + m_localizationGuidID;
            }
        }

        public string BaseAttributeNumericScopedHierarchialName
        {
            get {
                return m_baseAttributeNumericScopedHierarchialName;
            }
            set {
                m_baseAttributeNumericScopedHierarchialName = value;
            }
        }

        public string NumericScopedHierarchialName(aaGraphicElement element)
        {
            // Returns an empty string when the owning element is not a container.
            aaGraphicContainer parent = GraphicElement as aaGraphicContainer;
            if (parent == null)
            {
                return string.Empty;
            }
            string numericScopedHierarchialName = string.Empty;
            string lastBaseIDString = string.Empty;
            string workingString = string.Empty;
            int nPos;
            string hierarchicalName = string.Empty;
            if (GraphicElement != null)
            {
                hierarchicalName = this.ScopedHierarchicalName(element);
            }
            // Each pass takes the next dot-separated segment, appends it to the prefix, and
            // resolves that prefix from the container. Only prefixes that resolve to embedded
            // symbols add their ElementID. For example, with "Sym1.Inner2.Speed", where Sym1 has
            // ID 4 and Inner2 has ID 9, the result is "4.9".
            while (!String.IsNullOrEmpty(hierarchicalName))
            {
                nPos = hierarchicalName.IndexOf(".");
                if (nPos != -1)
                {
                    workingString = hierarchicalName.Substring(0, nPos);
                    hierarchicalName = hierarchicalName.Substring(nPos);
                    if (hierarchicalName.StartsWith("."))
                    {
                        hierarchicalName = hierarchicalName.Substring(1);
                    }
                }
                else
                {
                    workingString = hierarchicalName;
                    hierarchicalName = String.Empty;
                }
                if (String.IsNullOrEmpty(lastBaseIDString))
                {
                    lastBaseIDString = workingString;
                }
                else
                {
                    lastBaseIDString = lastBaseIDString + "." + workingString;
                }
                var possibleEmbeddedSymbol = parent.ResolveScopedElement(lastBaseIDString, aaCompileContext.ElementSearch,
                    true, false);
                if (possibleEmbeddedSymbol is aaEmbeddedSymbol)
                {
                    numericScopedHierarchialName = numericScopedHierarchialName + possibleEmbeddedSymbol.ElementID + ".";
                }
            }
            // Removes the trailing dot left after the last appended ID.
            if (numericScopedHierarchialName.Length > 0)
            {
                numericScopedHierarchialName = numericScopedHierarchialName.Substring(0, numericScopedHierarchialName.Length - 1);
            }
            return numericScopedHierarchialName;
        }
        #endregion

        /// <summary>
        /// Use this function ONLY to get the source graphic attribute from
        /// where this graphic attribute override graphic attribute cmae from.
        /// </summary>
        public aaGraphicAttribute BaseAttribute
        {
            get
            {
                // An attribute without a GUID cannot be matched to a source, so the result is
                // null.
                if (m_guidID == Guid.Empty)
                    return null;

                string numericScopedHierarchialName = m_baseAttributeNumericScopedHierarchialName;
                aaGraphicElement graphicElement = GraphicElement;
                string workingString = string.Empty;
                int nPos;
                // 4038
                if (graphicElement != null && !String.IsNullOrEmpty(m_hierachicalID))
                {
                    var value = graphicElement.GraphicAttributeMgr.GetBaseAttribute(m_guidID, m_hierachicalID);
                    if (value != null)
                        return value;
                }
                // Each ID in the stored path selects the next element below the current one,
                // searching nested plain containers but not nested embedded symbols. For example,
                // "4.9" finds ID 4 under GraphicElement and then ID 9 under that. A non-numeric
                // segment makes int.Parse throw, and an unknown ID ends the walk with null.
                while (graphicElement != null && !String.IsNullOrEmpty(numericScopedHierarchialName))
                {
                    nPos = numericScopedHierarchialName.IndexOf(".");
                    if (nPos != -1) 
                    {
                        workingString = numericScopedHierarchialName.Substring(0, nPos);
                        numericScopedHierarchialName = numericScopedHierarchialName.Substring(nPos);
                        if (numericScopedHierarchialName.StartsWith("."))
                        {
                            numericScopedHierarchialName = numericScopedHierarchialName.Substring(1);
                        }
                    }
                    else
                    {
                        workingString = numericScopedHierarchialName;
                        numericScopedHierarchialName = String.Empty;
                    }
                    graphicElement = FindElementIDInContainer(graphicElement, int.Parse(workingString));
                }
                // The final lookup uses the element the walk reached, or GraphicElement itself
                // when the path is empty. An element without an attribute manager gives null.
                if (graphicElement == null || !graphicElement.HasGraphicAttributeMgr)
                {
                    return null;
                }
                return graphicElement.GraphicAttributeMgr.GetBaseAttribute(m_guidID, m_hierachicalID);
            }
        }

        /// <summary>
        /// Use this function ONLY to get the source graphic attribute from
        /// where this graphic attribute override graphic attribute cmae from.
        /// </summary>
        public aaGraphicAttribute GetBaseAttributeFromOverrideUsingHierarchicalElementID(
            ref bool affectedByDuplicateID, ref bool symbolNotFound)
        {
            // Performs the same lookup as BaseAttribute, and also reports two conditions through
            // the ref flags. symbolNotFound means a pending embedded symbol was met;
            // affectedByDuplicateID means one path ID matched several elements, at least one of
            // them an embedded symbol. This method only ever sets the flags to true, so callers
            // initialise them.
            if (m_guidID == Guid.Empty)
                return null;

            aaEmbeddedSymbol embeddedSymbol = GraphicElement as aaEmbeddedSymbol;
            // A pending load state on the attribute's own element is reported before any lookup is
            // tried.
            if (embeddedSymbol != null && embeddedSymbol.EmbeddedSymbolLoadState == aaEmbeddedSymbolLoadState.Pending)
                symbolNotFound = true;
            string numericScopedHierarchialName = m_baseAttributeNumericScopedHierarchialName;
            aaGraphicElement graphicElement = GraphicElement;
            string workingString = string.Empty;
            int nPos;
            // 4038
            if (graphicElement != null && m_hierachicalID != String.Empty)
            {
                var value = graphicElement.GraphicAttributeMgr.GetBaseAttribute(m_guidID, m_hierachicalID,
                    ref affectedByDuplicateID, ref symbolNotFound);
                if (value != null)
                    return value;
            }
            while (graphicElement != null && !String.IsNullOrEmpty(numericScopedHierarchialName))
            {
                nPos = numericScopedHierarchialName.IndexOf(".");
                if (nPos != -1)
                {
                    workingString = numericScopedHierarchialName.Substring(0, nPos);
                    numericScopedHierarchialName = numericScopedHierarchialName.Substring(nPos);
                    if (numericScopedHierarchialName.StartsWith("."))
                    {
                        numericScopedHierarchialName = numericScopedHierarchialName.Substring(1);
                    }
                }
                else
                {
                    workingString = numericScopedHierarchialName;
                    numericScopedHierarchialName = String.Empty;
                }
                // A fresh list per segment collects every element with that ID. The search call
                // returns null, so graphicElement becomes null and is restored only when exactly
                // one match was found. Two or more matches flag the duplicate case and end the
                // walk with a null result, and no match ends it too.
                var foundElements = new List<aaGraphicElement>();
                graphicElement = FindElementsWithMatchingIDInContainer(graphicElement, int.Parse(workingString),
                    ref foundElements, ref symbolNotFound);
                if (foundElements != null && foundElements.Count > 0)
                {
                    if (foundElements.Count > 1)
                    {
                        foreach (aaGraphicElement foundElement in foundElements)
                        {
                            if (foundElement is aaEmbeddedSymbol)
                            {
                                affectedByDuplicateID = true;
                            }
                        }
                    }
                    else
                    {
                        graphicElement = foundElements[0];
                    }
                }
                foundElements?.Clear();
            }
            if (graphicElement == null || !graphicElement.HasGraphicAttributeMgr)
            {
                return null;
            }
            return graphicElement.GraphicAttributeMgr.GetBaseAttribute(
                m_guidID, m_hierachicalID, ref affectedByDuplicateID, ref symbolNotFound);
        }

        /// <summary>
        /// Given a container and graphic element ID, find the given graphic element in the container or any sub-containers
        /// </summary>
        /// <param name="element">Container to search</param>
        /// <param name="elementID">Graphic Element ID</param>
        /// <returns>The found element, or null if it wasn't found</returns>
        private aaGraphicElement FindElementIDInContainer(aaGraphicElement element, int elementID)
        {
            // Depth-first search. The start element itself is compared first, then each child in
            // order, descending into child containers but skipping nested embedded symbols. The
            // children of the start element are searched even when it is an embedded symbol, and
            // with duplicate IDs the earliest child in order wins.
            if (element == null)
            {
                return null;
            }
            if (element.ElementID == elementID)
            {
                return element;
            }
            if (element is aaGraphicContainer)
            {
                aaGraphicContainer checkContainer = element as aaGraphicContainer;
                for (int i = 0; i < checkContainer.Count; ++i)
                {
                    aaGraphicElement traversedElement = checkContainer[i];
                    if (traversedElement.ElementID == elementID)
                    {
                        return traversedElement;
                    }
                    // If we find an embedded symbol, we'll want to exclude it's children from the search
                    if (traversedElement is aaGraphicContainer && !(traversedElement is aaEmbeddedSymbol))
                    {
                        aaGraphicElement foundElement = FindElementIDInContainer(traversedElement, elementID);
                        if (foundElement != null)
                        {
                            return foundElement;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Given a container and graphic element ID, find all graphic elements with the same ID in the container or any sub-containers
        /// </summary>
        /// <param name="element">Container to search</param>
        /// <param name="elementID">Graphic Element ID</param>
        /// <param name="foundElementList">Found elements with matching ID</param>
        /// <returns>The found element, or null if it wasn't found</returns>
        private aaGraphicElement FindElementsWithMatchingIDInContainer(aaGraphicElement element, int elementID,
            ref List<aaGraphicElement> foundElementList, ref bool symbolNotFound)
        {
            // Unlike FindElementIDInContainer, this never compares the start element and never
            // stops at the first match. Every child or nested plain-container descendant with the
            // ID is appended to foundElementList, which is the only way results come back.
            if (element == null)
            {
                return null;
            }
            var embeddedSymbol = element as aaEmbeddedSymbol;
            // The pending check can only fire for the start element, because recursion skips
            // embedded symbols.
            if (embeddedSymbol != null && embeddedSymbol.EmbeddedSymbolLoadState == aaEmbeddedSymbolLoadState.Pending)
                symbolNotFound = true;
            if (element is aaGraphicContainer)
            {
                aaGraphicContainer checkContainer = element as aaGraphicContainer;
                for (int i = 0; i < checkContainer.Count; ++i)
                {
                    aaGraphicElement traversedElement = checkContainer[i];
                    // If we find an element with a matching ID, add it to the list of found elements. This might be a duplicate element ID.
                    if (traversedElement.ElementID == elementID && foundElementList != null)
                    {
                        foundElementList.Add(traversedElement);
                    }
                    // If we find an embedded symbol, we'll want to exclude it's children from the search
                    if (traversedElement is aaGraphicContainer && !(traversedElement is aaEmbeddedSymbol))
                    {
                        FindElementsWithMatchingIDInContainer(traversedElement, elementID,
                            ref foundElementList, ref symbolNotFound);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns this attribute's subscribed name.  This is the dot notation
        /// of a custom property (i.e. RootElement.Element1.Custom3)
        /// that was subscribed to.
        /// </summary>
        public string SubscribedName
        {
            get { return m_subscribedName; }
            set { m_subscribedName = value; }
        }

        /// <summary>
        /// Return the data source ID used to identify this custom property
        /// s expression data sources.  BaseGrAttDataChange will
        /// also use this ID to send data change back to the container
        /// or graphic.
        /// </summary>
        public int DataSourceID
        {
            get { return m_dataSourceID; }
            set { m_dataSourceID = value; }
        }

        /// <summary>
        /// Store a clone of a compiled expression.  This is used during the
        /// startup process where we need to clone graphic attribute members.
        /// </summary>
        internal aaExpression CloneExpression
        {
            get
            {
                // The clone is made on first access, and the same clone is returned every time
                // after that. Dispose releases it.
                if (m_cloneexpression == null && this.m_value != null)
                {
                    m_cloneexpression = this.m_value.Clone() as aaExpression;
                }
                return m_cloneexpression;
            }
        }

        internal virtual bool HasLocalizableText
        {
            get
            {
                // Only string properties can be localizable. An expression of Unknown type is
                // compiled first with throwaway compiled data, which also resets m_hasErrors and
                // may set it. A failed compile means the property is not localizable.
                if (this.m_dataType != aaDataType.String)
                    return false;
                if (m_value.ExpressionType == aaExpressionType.Unknown)
                {
                    aaCompiledData compiledData = new aaCompiledData(false);
                    if (!Compile(compiledData))
                        return false;
                }
                return m_value.IsLocalizable;
            }
        }

        internal aaGraphicAttribute ValueExpressionAsGraphicAttribute
        {
            get
            {
                // Returns the custom property this one forwards to. That requires no errors and an
                // expression that is a reference with exactly one data source of custom-property
                // type, resolved by its tag from the owning element. Any other shape gives null.
                if (HasErrors ||
                m_value == null ||
                !this.m_value.IsReference ||
                m_value.ReferenceDataList == null ||
                m_value.ReferenceDataList.Count != 1) return null;

                var source = m_value.ReferenceDataList[0] as aaDataSource;
                if (source != null &&

                    source.DataSourceType == aaDataSourceType.CustomProperty)
                {
                    aaGraphicElement element = GraphicElement;
                    if (element != null)
                    {
                        return element.ResolveCustomProperty(source.DataSourceTag);
                    }
                }
                return null;
            }
        }

        internal String FinalExternalReferenceString
        {
            get
            {
                // Follows forwarding properties to the end of the chain and returns the external
                // reference tag found there. For example, if A forwards to B and B refers
                // externally to "Tank1.Level", A returns "Tank1.Level". The result is empty when a
                // link has errors or the chain does not end in a single external reference.
                if (HasErrors)
                    return string.Empty;
                aaGraphicAttribute forwardCustomProperty = ValueExpressionAsGraphicAttribute;
                if (forwardCustomProperty != null && forwardCustomProperty != this)
                    return forwardCustomProperty.FinalExternalReferenceString;
                if (this.m_value != null && this.m_value.IsReference && this.m_value.ReferenceDataList != null &&
                    this.m_value.ReferenceDataList.Count == 1)
                {
                    var source = m_value.ReferenceDataList[0] as aaDataSource;
                    if (source.DataSourceType == aaDataSourceType.ExternalReference)
                        return source.DataSourceTag;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// When this is not null, Compile compiles this text instead of the expression string. It
        /// also takes part in the empty-value and range-check tests.
        /// </summary>
        internal string ObjectOverrideValue { get; set; }
        #endregion

        #region Public Methods


        public virtual aaGraphicAttribute Clone()
        {
            // The new attribute's fresh GUIDs are overwritten by this attribute's GUIDs in the
            // overload below.
            return this.Clone(new aaGraphicAttribute(this.m_parent));
        }

        public virtual aaGraphicAttribute Clone(aaGraphicAttribute itemClone)
        {
            // Copies identity, override data, settings and a cloned expression into the given
            // instance, disposing the expression it had. Runtime state stays as it was in the
            // target: callbacks, subscription links, subscribed name, registered expressions,
            // cached values and ObjectOverrideValue.
            itemClone.m_name = this.m_name;
            itemClone.m_guidID = this.m_guidID;
            itemClone.m_localizationGuidID = this.m_localizationGuidID;
            itemClone.m_isOverride = this.m_isOverride;
            itemClone.m_hierachicalID = this.m_hierachicalID;
            itemClone.m_baseAttributeNumericScopedHierarchialName = this.m_baseAttributeNumericScopedHierarchialName;
            itemClone.m_parent = this.m_parent;

            if (itemClone.m_value != null)
                itemClone.m_value.Dispose();
            if (this.m_value != null)
            {
                itemClone.m_value = this.m_value.Clone() as aaExpression;
            }

            itemClone.m_dataType = this.m_dataType;
            itemClone.m_locked = this.m_locked;
            itemClone.m_eVisibility = this.m_eVisibility;
            itemClone.m_description = this.m_description;
            itemClone.m_dataSourceID = this.m_dataSourceID;
            itemClone.m_referenceName = this.m_referenceName;
            itemClone.m_hasErrors = this.m_hasErrors;
            itemClone.m_designTimeVisible = this.m_designTimeVisible;
            itemClone.IsObjectOverride = this.IsObjectOverride;

            return itemClone;
        }

        public override bool Equals(object o)
        {
            // Instances of different runtime types are never equal. Names compare
            // case-insensitively under the current culture. Expressions and owning elements
            // compare with their own operators. The registered expression lists must match in
            // count and order. m_hierachicalID, m_designTimeVisible and IsObjectOverride are not
            // compared.
            if (o == null)
                return false;

            if (this.GetType() != o.GetType())
                return false;

            // The calls to Object.ReferenceEquals methods have been changed to use "this == o" instead.
            // This preserves existing behavior: null == null and null == non-null returns false;
            // however it will also return true for non-null object instances with the same non-null references.
            if (this == o)
                return true;

            aaGraphicAttribute attrCompare = (aaGraphicAttribute) o;
            // Case insensitive comparison as previous behavior with Locale default for .NET default behavior
            if (CultureInfo.CurrentCulture.CompareInfo.Compare(this.m_name, attrCompare.m_name, CompareOptions.IgnoreCase) != 0)
                return false;

            if (this.m_value != attrCompare.m_value)
                return false;

            if (this.m_guidID != attrCompare.m_guidID)
                return false;
            if (this.m_localizationGuidID != attrCompare.m_localizationGuidID)
                return false;

            if (this.m_isOverride != attrCompare.m_isOverride)
                return false;

            if (this.m_baseAttributeNumericScopedHierarchialName != attrCompare.m_baseAttributeNumericScopedHierarchialName)
                return false;

            if (this.m_dataType != attrCompare.m_dataType)
                return false;

            if (this.m_description != attrCompare.m_description)
                return false;

            if (this.m_locked != attrCompare.m_locked)
                return false;

            if (this.m_eVisibility != attrCompare.m_eVisibility)
                return false;

            if (this.m_referenceName != attrCompare.m_referenceName)
                return false;

            if (this.m_hasErrors != attrCompare.m_hasErrors)
                return false;

            // See Equals() comment
            if (this.GraphicElement != attrCompare.GraphicElement)
                return false;

            if (this.m_dataSourceID != attrCompare.m_dataSourceID)
                return false;

            int expressionCount = this.m_ExpressionList == null ? 0 : this.m_ExpressionList.Count;
            int expressionCompareCount = attrCompare.m_ExpressionList == null ? 0 : attrCompare.m_ExpressionList.Count;
            if (expressionCount != expressionCompareCount)
                return false;

            if (expressionCount > 0)
            {
                for (int index = 0; index < expressionCount; index++)
                {
                    if (this.m_ExpressionList[index] != attrCompare.m_ExpressionList[index])
                        return false;
                }
            }
            return true;
        }

        public static bool operator ==(aaGraphicAttribute x, aaGraphicAttribute y)
        {
            // See Equals() comment
            if ((object)x == (object)y)
                return true;
            if ((object)x == null)
                return false;
            return x.Equals(y);
        }

        public static bool operator !=(aaGraphicAttribute x, aaGraphicAttribute y)
        {
            return !(x == y);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Get the last token of a hierarchical name.  For example given the hierarchical name
        /// Area1.Column1.Property1,  Property1 will be returned.
        /// </summary>
        public static String GetLastHierarchicalNameToken(String hierarchicalName)
        {
            // An empty input gives an empty result, and a name without a dot is returned
            // unchanged. A name ending in a dot, such as "A.", gives an empty token.
            if (hierarchicalName == String.Empty)
                return String.Empty;

            int lastPos = hierarchicalName.LastIndexOf('.');
            if (lastPos == -1)
                return hierarchicalName;

            return hierarchicalName.Substring(lastPos + 1);
        }

        /// <summary>
        /// This function will trim *.embeddedSymbolName where * can be 0 or more Galaxy Hierarchical Name
        /// </summary>
        public static String TrimEmbeddedSymbolName(String hierarchicalName, String embeddedSymbolName)
        {
            // Only a leading symbol name followed by a dot is removed, ignoring case. For example,
            // ("Sym1.Speed", "sym1") gives "Speed", while ("Root.Sym1.Speed", "Sym1") is returned
            // unchanged.
            if(string.IsNullOrEmpty(hierarchicalName))
            {
                return hierarchicalName;
            }
            if (hierarchicalName.StartsWith(embeddedSymbolName + ".", StringComparison.OrdinalIgnoreCase))
            {
                return hierarchicalName.Substring(embeddedSymbolName.Length + 1);
            }
            return hierarchicalName;
        }

        /// <summary>
        /// Test whether the hierarchical name of this attribute is the same as the hierarchical
        /// name of the given attribute with respect to the part after the last ".".  For example,
        /// "column1.$OutOfService" and "$OutOfService" are true.  "column1.$OutOfService" &
        /// "samplecolumn1.$OutOfService" are false.
        /// </summary>
        public virtual bool PartialEqual(aaGraphicAttribute attr)
        {
            // Only the last tokens of the raw names are compared, with case sensitivity. For
            // example, "column1.$OutOfService" and "column2.$OutOfService" compare equal, and so
            // do any two names that end in the same token.
            String lastName = aaGraphicAttribute.GetLastHierarchicalNameToken(this.m_name);
            String attrLastName = aaGraphicAttribute.GetLastHierarchicalNameToken(attr.m_name);

            return (lastName == attrLastName);
        }

        /// <summary>
        /// Overridden so that we can check the bounds of the expression value.
        /// </summary>
        public virtual bool ValidateValueRange(out string errorString)
        {
            string errorlocalDesc = String.Empty;
            errorString = String.Empty;
            // Only constants are range-checked, so references and expressions always pass here. A
            // failure message is wrapped by FormatErrorString with the property name.
            if (this.m_value.ExpressionType == aaExpressionType.Constant)
            {
                // validate value range
                if (!ValidateValueRange(m_dataType, out errorlocalDesc))
                {
                    errorString = this.FormatErrorString(errorlocalDesc);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Check that the expression value is with the bounds of the data type specified.
        /// </summary>
        /// <param name="type">Data type to validate</param>
        /// <param name="sError">Output string indicating the error type, if return value is false</param>
        /// <returns>True if the expression value is in bounds and valid, false otherwise</returns>
        protected bool ValidateValueRange(aaDataType type, out string sError)
        {
            sError = string.Empty;

            // 540 - exit with message if no expression entered
            if (m_value == null || m_value.ExpressionString == string.Empty && String.IsNullOrEmpty(ObjectOverrideValue))
            {
                Logger.LogError("aaGraphicAttribute::ValidateValueRange - Function called with null value or empty expression string.");
                return false;
            }

            try
            {
                // Only Double, Float and Integer are bounded, by comparing the expression's double
                // value with the target type's limits. For example, 3e9 exceeds Int32.MaxValue for
                // Integer and sets the out-of-range message. Other types pass unless reading the
                // value throws.
                switch (type)
                {
                   case aaDataType.Double:
                        {
                            double dValue = m_value.ExpressionValueAsDouble;
                            if (dValue > Double.MaxValue || dValue < Double.MinValue)
                                sError = string.Format(aaGraphicLibraryResource.GetString("GraphicAttribute.OutOfRange"), aaData.GetResourceString(type));
                            break;
                        }
                    case aaDataType.Float:
                        {
                            double dValue = m_value.ExpressionValueAsDouble;
                            if (dValue > Single.MaxValue || dValue < Single.MinValue)
                                sError = string.Format(aaGraphicLibraryResource.GetString("GraphicAttribute.OutOfRange"), aaData.GetResourceString(type));
                            break;
                        }
                    case aaDataType.Integer:
                        {
                            double dValue = m_value.ExpressionValueAsDouble;
                            if (dValue > Int32.MaxValue || dValue < Int32.MinValue)
                                sError = string.Format(aaGraphicLibraryResource.GetString("GraphicAttribute.OutOfRange"), aaData.GetResourceString(type));
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // A failed conversion builds a nested message. The inner text names the expression
                // string, the localized target type and the exception message. The outer text adds
                // the property name and the source and target type names.
                string LocalDataType;
                GetLocalizedTypeString(type, out LocalDataType);

                string error = string.Format(aaGraphicLibraryResource.GetString("GraphicAttribute.ErrorConvertString"),
                    m_value.ExpressionString, LocalDataType, ex.Message);

                sError = string.Format(aaGraphicLibraryResource.GetString("GraphicAttribute.ErrorConvertCustomProperty"),
                        (m_subscribedName != null && m_subscribedName != string.Empty) ? m_subscribedName : m_name, // Name object
                        aaData.GetResourceString(m_value.m_expressionValue.DataType),
                        m_value.ExpressionString,
                        aaData.GetResourceString(type),
                        error);
                return false;
            }

            return (sError == String.Empty);
        }
        /// <summary>
        /// Use this function to get a correctly localized, but English string for any aaDataType we may have.
        /// </summary>
        private void GetLocalizedTypeString(aaDataType type, out string LocalDataType)
        {
            // Types not listed leave the result empty. A failed resource lookup gives the Unknown
            // text with the exception message.
            LocalDataType = string.Empty;
            try
            {
                switch (type)
                {
                    case aaDataType.Boolean:
                        LocalDataType = aaGraphicLibraryResource.GetString("DataType.Boolean");
                        break;
                    case aaDataType.Double:
                        LocalDataType = aaGraphicLibraryResource.GetString("DataType.Double");
                        break;
                    case aaDataType.ElapsedTime:
                        LocalDataType = aaGraphicLibraryResource.GetString("DataType.ElapsedTime");
                        break;
                    case aaDataType.Float:
                        LocalDataType = aaGraphicLibraryResource.GetString("DataType.Float");
                        break;
                    case aaDataType.Integer:
                        LocalDataType = aaGraphicLibraryResource.GetString("DataType.Integer");
                        break;
                    case aaDataType.InternationalizedString:
                        LocalDataType = aaGraphicLibraryResource.GetString("DataType.InternationalizedString");
                        break;
                    case aaDataType.String:
                        LocalDataType = aaGraphicLibraryResource.GetString("DataType.String");
                        break;
                    case aaDataType.Time:
                        LocalDataType = aaGraphicLibraryResource.GetString("DataType.Time");
                        break;
                }
            }
            catch (Exception exception)
            {
                LocalDataType = string.Format(aaGraphicLibraryResource.GetString("DataType.Unknown"),
                    exception.Message);
            }
        }
        /// <summary>
        /// This function replaces the default value with the converted expression value.
        /// </summary>
        /// <param name="expression">The expression to load the value from.</param>
        /// <param name="type">The data type to convert to.</param>
        /// <param name="dest">The destination aaData object to write the value.</param>
        /// <param name="sError">Out: A string containg the error that occured in conversion, if any</param>
        /// <returns>True of the conversion was successful, false otherwise</returns>
        protected bool LoadValue(aaDataType type, ref aaData dest, out string sError)
        {
            // Converts from this attribute's own expression.
            return this.LoadValue(this.m_value, type, ref dest, out sError);
        }

        protected bool LoadValue(aaExpression expression, aaDataType type, ref aaData dest, out string sError)
        {
            sError = string.Empty;

            // Copies the compiled result into dest through the typed setter for the requested
            // type, so any conversion happens in aaData's accessors. Both string types use the
            // String accessor. Types outside the switch copy nothing and still return true.
            if (expression == null || expression.m_expressionValue == null)
            {
                Logger.LogError("aaGraphicAttribute::LoadValue - Function called with null expressionValue.");
                return false;
            }

            // An Unknown type is logged and then converted as Integer.
            if (type == aaDataType.Unknown)
            {
                Logger.LogError(
                    "aaGraphicAttribute::LoadValue - Unknown data type passed in for conversion.");
                type = aaDataType.Integer;
            }

            try
            {
                switch (type)
                {
                    case aaDataType.Boolean:
                        dest.Boolean = expression.m_expressionValue.Boolean;
                        break;
                    case aaDataType.Double:
                        dest.Double = expression.m_expressionValue.Double;
                        break;
                    case aaDataType.ElapsedTime:
                        dest.ElapsedTime = expression.m_expressionValue.ElapsedTime;
                        break;
                    case aaDataType.Float:
                        dest.Float = expression.m_expressionValue.Float;
                        break;
                    case aaDataType.Integer:
                        dest.Integer = expression.m_expressionValue.Integer;
                        break;
                    case aaDataType.InternationalizedString:
                        dest.String = expression.m_expressionValue.String;
                        break;
                    case aaDataType.String:
                        dest.String = expression.m_expressionValue.String;
                        break;
                    case aaDataType.Time:
                        dest.Time = expression.m_expressionValue.Time;
                        break;
                }
            }
            catch (Exception ex)
            {
                // A conversion exception becomes a localized message that is returned through
                // sError. It is logged as a warning only in Runtime mode, and the method returns
                // false.
                sError = string.Format(aaGraphicLibraryResource.GetString("GraphicAttribute.ErrorConvertCustomProperty"),
                    (m_subscribedName != null && m_subscribedName != string.Empty) ? m_subscribedName : m_name, // Name of object
                    aaData.GetResourceString(expression.m_expressionValue.DataType),
                    // 4979 Handle null data
                    (expression.m_expressionValue != null) ? expression.m_expressionValue.String : "null",
                    aaData.GetResourceString(type),
                    ex.Message);

                if (this.m_parent.Mode == aaGraphicManagerMode.Runtime)
                    ElleLix.Diagnostics.Logger.LogWarning(sError);
            }
            return (sError == string.Empty);
        }

        /// <summary>
        /// This function saves the graphic attribute to a binary writer.
        /// </summary>
        /// <remarks>
        /// If you modify this function you may have to modify every Save function (there are 3). Common properties
        /// should go in this function.  Properties with localization information should go into the two
        /// derived classes' save methods.
        /// <remarks>
        public virtual void Save(BinaryWriter w)
        {
            // Fields are written in exactly the order LoadLatestVersion reads them back. Adding or
            // moving a field needs a matching reader and a new branch in Load.
            w.Write(this.m_name);
            // Missing GUIDs are generated here, so saving also changes the attribute.
            if (this.m_guidID == Guid.Empty)
                this.m_guidID = Guid.NewGuid(); // 244

            if (m_localizationGuidID == Guid.Empty)
                this.m_localizationGuidID = Guid.NewGuid();

            // Each GUID is written as a length prefix followed by its bytes, so the reader knows
            // how many bytes to read.
            byte[] guidArray = m_guidID.ToByteArray();
            w.Write(guidArray.Length);
            w.Write(guidArray);

            byte[] locGuidArray = m_localizationGuidID.ToByteArray();
            w.Write(locGuidArray.Length);
            w.Write(locGuidArray);

            w.Write(m_isOverride);

            w.Write(this.m_hierachicalID);
            w.Write(m_baseAttributeNumericScopedHierarchialName);

            w.Write((int) m_dataType);
            // The expression writes itself inline, between the data type and the locked flag, and
            // the readers load it at the same position.
            this.m_value.Save(w);
            w.Write(this.m_locked);
            w.Write((byte) this.m_eVisibility);
            w.Write(this.m_description);
            w.Write(this.m_referenceName);
            w.Write(this.m_hasErrors);
            w.Write(this.IsObjectOverride);
            // The design-time flag is the last field. Only streams of graphic version 240 and
            // later are read with it.
            w.Write(this.m_designTimeVisible); // 254 add control to hide from designer    
        }

        /// <summary>
        /// This function loads the graphic attribute from a binary reader.
        /// </summary>
        /// <remarks>
        /// If you modify this function you may have to modify every Load function (there are 3). Common properties
        /// should go in this function.  Properties with localization information should go into the two
        /// derived classes' load methods.
        /// <remarks>
        public virtual void Load(BinaryReader r, uint graphicVersion,aaCompiledBinaries compiledBinaries)
        {
            // Chooses a reader by the stored graphic version. Each older reader lacks fields that
            // were added later. Version 239 has no design-time flag. Version 202 has no
            // object-override flag. Version 113 has no localization GUID. Version 81 has no
            // hierarchical ID. Version 76 has no GUIDs, override flag or base name, and below 76
            // the field order differs again. Version 0 reads nothing.
            if (graphicVersion >= 240)
            {
                LoadLatestVersion(r, graphicVersion, compiledBinaries);
            }
            else if (graphicVersion >= 239)
            {
                LoadLatestVersion239(r, graphicVersion, compiledBinaries);
            }
            else if (graphicVersion >= 202)
                LoadLatestVersion202(r, graphicVersion, compiledBinaries);
            else if (graphicVersion >= 113)
                LoadVersion113(r, graphicVersion, compiledBinaries);
            else if (graphicVersion >= 81)
                LoadVersion81(r, graphicVersion, compiledBinaries);
            else if (graphicVersion >= 76)
                LoadVersion76(r, graphicVersion);
            else if (graphicVersion >= 1)
                LoadVersion75(r, graphicVersion);

            // With m_EnsureOverrideIsCorrect set, an override read from the stream is demoted to a
            // normal property. The trace names the symbol reference, and the registration step
            // below then applies to it.
            if (m_EnsureOverrideIsCorrect && m_isOverride)
            {
                m_isOverride = false;
                String tarValue = String.Empty;
                if (this.GraphicElement != null && this.GraphicElement is aaEmbeddedSymbol)
                {
                    tarValue = (this.GraphicElement as aaEmbeddedSymbol).SymbolReference;
                }
                Logger.LogTrace("Fix up CP="+this.Name + " in Symbol="+tarValue);
            }
            //6551
            if(m_parent !=null && !m_isOverride)
            {
                this.RegistrationID = m_parent.GetRegistrationID();
            }
        }

        private void LoadLatestVersion(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            m_name = r.ReadString();
            int nLength = r.ReadInt32();
            // The stored length comes first. The Guid constructor throws when the byte count read
            // is not 16.
            m_guidID = new Guid(r.ReadBytes(nLength));

            nLength = r.ReadInt32();
            m_localizationGuidID = new Guid(r.ReadBytes(nLength));

            m_isOverride = r.ReadBoolean();
            m_hierachicalID = r.ReadString();
            m_baseAttributeNumericScopedHierarchialName = r.ReadString();
            m_dataType = (aaDataType) r.ReadInt32();
            m_value.Load(r, graphicVersion, compiledBinaries);
            m_locked = r.ReadBoolean();
            m_eVisibility = (aaGraphicAttributeVisibility) r.ReadByte();
            m_description = r.ReadString();
            m_referenceName = r.ReadString();
            m_hasErrors = r.ReadBoolean();

            // Read only in the 239 layout and later.
            IsObjectOverride = r.ReadBoolean();
            m_designTimeVisible = r.ReadBoolean();
        }

        private void LoadLatestVersion239(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            m_name = r.ReadString();
            int nLength = r.ReadInt32();
            m_guidID = new Guid(r.ReadBytes(nLength));

            nLength = r.ReadInt32();
            m_localizationGuidID = new Guid(r.ReadBytes(nLength));

            m_isOverride = r.ReadBoolean();
            m_hierachicalID = r.ReadString();
            m_baseAttributeNumericScopedHierarchialName = r.ReadString();
            m_dataType = (aaDataType)r.ReadInt32();
            m_value.Load(r, graphicVersion, compiledBinaries);
            m_locked = r.ReadBoolean();
            m_eVisibility = (aaGraphicAttributeVisibility)r.ReadByte();
            m_description = r.ReadString();
            m_referenceName = r.ReadString();
            m_hasErrors = r.ReadBoolean();

            IsObjectOverride = r.ReadBoolean();
        }

        private void LoadLatestVersion202(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            m_name = r.ReadString();
            int nLength = r.ReadInt32();
            m_guidID = new Guid(r.ReadBytes(nLength));

            nLength = r.ReadInt32();
            m_localizationGuidID = new Guid(r.ReadBytes(nLength));

            m_isOverride = r.ReadBoolean();
            m_hierachicalID = r.ReadString();
            m_baseAttributeNumericScopedHierarchialName = r.ReadString();
            m_dataType = (aaDataType) r.ReadInt32();
            m_value.Load(r, graphicVersion, compiledBinaries);
            m_locked = r.ReadBoolean();
            m_eVisibility = (aaGraphicAttributeVisibility) r.ReadByte();
            m_description = r.ReadString();
            m_referenceName = r.ReadString();
            m_hasErrors = r.ReadBoolean();
        }

        private void LoadVersion113(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            m_name = r.ReadString();
            int nLength = r.ReadInt32();
            m_guidID = new Guid(r.ReadBytes(nLength));
            // Formats before 202 stored a single GUID, which is reused as the localization GUID.
            this.m_localizationGuidID = this.m_guidID;

            m_isOverride = r.ReadBoolean();
            m_hierachicalID = r.ReadString();
            m_baseAttributeNumericScopedHierarchialName = r.ReadString();
            m_dataType = (aaDataType) r.ReadInt32();
            m_value.Load(r, graphicVersion, compiledBinaries);
            m_locked = r.ReadBoolean();
            m_eVisibility = (aaGraphicAttributeVisibility) r.ReadByte();
            m_description = r.ReadString();
            m_referenceName = r.ReadString();
            m_hasErrors = r.ReadBoolean();
        }

        private void LoadVersion81(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            m_name = r.ReadString();
            int nLength = r.ReadInt32();
            m_guidID = new Guid(r.ReadBytes(nLength));
            this.m_localizationGuidID = this.m_guidID;

            m_isOverride = r.ReadBoolean();
            // This layout stores the base name but no hierarchical ID, so m_hierachicalID keeps
            // its previous value.
            m_baseAttributeNumericScopedHierarchialName = r.ReadString();
            m_dataType = (aaDataType) r.ReadInt32();
            m_value.Load(r, graphicVersion, compiledBinaries);
            m_locked = r.ReadBoolean();
            m_eVisibility = (aaGraphicAttributeVisibility) r.ReadByte();
            m_description = r.ReadString();
            m_referenceName = r.ReadString();
            m_hasErrors = r.ReadBoolean();
        }

        private void LoadVersion76(BinaryReader r, uint graphicVersion)
        {
            m_name = r.ReadString();
            m_dataType = (aaDataType) r.ReadInt32();
            // This format passes no compiled binaries to the expression loader.
            m_value.Load(r, graphicVersion, null);
            m_locked = r.ReadBoolean();
            m_eVisibility = (aaGraphicAttributeVisibility) r.ReadByte();
            m_description = r.ReadString();
            m_referenceName = r.ReadString();
            m_hasErrors = r.ReadBoolean();
            // These formats store no GUID, so the ID is cleared and BaseAttribute returns null.
            // The next binary Save generates a GUID.
            m_guidID = Guid.Empty; //anything over 75 should have a valid guid. Just to be consistent
        }

        private void LoadVersion75(BinaryReader r, uint graphicVersion)
        {
            m_name = r.ReadString();
            m_value.Load(r, graphicVersion, null);
            m_locked = r.ReadBoolean();
            m_eVisibility = (aaGraphicAttributeVisibility) r.ReadByte();
            m_description = r.ReadString();
            int dataType = r.ReadInt32();
            m_referenceName = r.ReadString();
            m_guidID = Guid.Empty; //anything over 75 should have a valid guid
        }

        internal virtual void GetConfiguredReferences(ref aaReferenceList ReferenceList,
            aaGraphicElement ParentElement, Boolean Override)
        {
            // Collects the expression's references under the "Custom Properties" category.
            if (this.m_value != null)
            {
                // For an override, references resolve against the element passed in, and the
                // expression is tagged with this attribute as its override. Otherwise they resolve
                // against the manager's own element, and ParentElement is ignored.
                if (Override)
                {
                    this.m_value.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, ParentElement, "Custom Properties", "", "", "");
                    this.m_value.GraphicAttributeOverride = this;
                }
                else
                {
                    this.m_value.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, this.m_parent.m_parentElement, "Custom Properties", "", "", "");
                }
            }
        }


        /// <summary>
        /// Saves the graphic attribute to XML.
        /// </summary>
        public virtual void Save(XmlDocument doc, XmlNode node, String embeddedSymbolName, Boolean isOverridden,  aaXMLFormat eFormat)
        {
            if (doc == null || node == null)
                return;
            
            // Nothing is written unless the format includes NonLocalizable. The node receives
            // attributes for name, data type, locked, visibility and overridden, plus Expression
            // and Description child elements.
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0) // saving data from XML to graphic editor
            {
                // Name
                XmlAttribute attr = doc.CreateAttribute(m_xmlAttr_Name);
                // For a property on an embedded symbol, the hierarchical name is written with a
                // leading symbol name removed. For example, "Sym1.Group1.Speed" with symbol "Sym1"
                // becomes "Group1.Speed".
                if (this.GraphicElement is aaEmbeddedSymbol)
                {
                    attr.Value = TrimEmbeddedSymbolName(HierarchicalName, embeddedSymbolName);
                }
                else
                {
                    attr.Value = m_name;
                }
                node.Attributes.SetNamedItem(attr);

                // Data Type
                attr = doc.CreateAttribute(m_xmlAttr_DataType);
                attr.Value = m_dataType.ToString();
                node.Attributes.SetNamedItem(attr);

                // Locked (Read Only)
                attr = doc.CreateAttribute(m_xmlAttr_ReadOnly);
                attr.Value = m_locked.ToString();
                node.Attributes.SetNamedItem(attr);

                // Visibility (Hide Custom Properties)
                attr = doc.CreateAttribute(m_xmlAttr_Visibility);
                attr.Value = m_eVisibility.ToString();
                node.Attributes.SetNamedItem(attr);

                // Overridden
                attr = doc.CreateAttribute(m_xmlAttr_Overriden);
                // The overridden flag comes from the caller's argument, not from m_isOverride.
                attr.Value = isOverridden.ToString();
                node.Attributes.SetNamedItem(attr);

                // <Expression> ... </Expression>
                XmlNode childNode;
                // History-summary attributes get no Expression child. The XML loader skips the
                // expression for them as well.
                if (this is aaHistorySummaryGraphicAttribute == false) // Don't save Expression for HSCP
                {
                    childNode = doc.CreateElement(m_xmlNode_Expression);
                    m_value.Save(doc, childNode, eFormat);
                    node.AppendChild(childNode);
                }

                // <Description> ... </Description>
                if (m_description != String.Empty)
                {
                    childNode = doc.CreateElement(m_xmlNode_Description);
                    childNode.InnerText = m_description;
                    node.AppendChild(childNode);
                }
            }
        }

        /// <summary>
        /// Loads the graphic attribute from an XmlDocument into the visual representation
        /// </summary>
        public virtual void Load(XmlNode node, uint graphicVersion)
        {
            // Every positive version uses the same reader, and version 0 loads nothing.
            if (graphicVersion >= 1)
            {
                LoadLatestVersion(node, graphicVersion);
            }
        }

        private void LoadLatestVersion(XmlNode node, uint graphicVersion)
        {
            // Attributes missing from the node leave their fields unchanged, so loading over an
            // existing attribute updates only what the node carries. Enum names parse
            // case-insensitively, and bad enum or bool text throws. A NullReferenceException while
            // reading becomes an InvalidOperationException with the invalid-XML message; other
            // exceptions pass through.
            if (node == null)
                return;
            XmlNode parentNode, childNode;

            String strInvalidNameError = string.Empty;

            try // convert problems
            {
                // 4962
                // Name
                parentNode = node.Attributes.GetNamedItem(m_xmlAttr_Name);

                if (parentNode != null)
                {
                    m_name = parentNode.Value;

                    // Names are validated by the manager, except on embedded symbols. A rejected
                    // name throws with the manager's message, although m_name has already been
                    // assigned.
                    if (this.Parent.m_parentElement is aaEmbeddedSymbol == false) // 4962
                    {
                        if (!m_parent.ValidateName(m_name, out strInvalidNameError))
                        {
                            throw new InvalidOperationException(strInvalidNameError);
                        }
                    }
                }

                // Data Type
                if (this is aaHistorySummaryGraphicAttribute == false) // Don't load or save datatype for HSCP
                {
                    parentNode = node.Attributes.GetNamedItem(m_xmlAttr_DataType);
                    if (parentNode != null)
                    {
                        // History-summary attributes keep their data type; for all others the text
                        // must match an aaDataType name.
                        m_dataType = (aaDataType)Enum.Parse(typeof(aaDataType), parentNode.Value, true);
                    }
                }

                // Overridden, exit if the attribute is in a embedded symbol
                parentNode = node.Attributes.GetNamedItem(m_xmlAttr_Overriden);

                if (parentNode != null)
                {
                    m_isOverride = bool.Parse(parentNode.Value);
                }

                // On an embedded symbol, only overridden properties may be loaded. Others abort
                // with an ApplicationException that carries an empty message, after name, data
                // type and override flag have already been set.
                if (this.Parent != null && this.Parent.m_parentElement is aaEmbeddedSymbol && !m_isOverride)
                    throw new ApplicationException(string.Empty);
                
                // Locked (Read Only)
                parentNode = node.Attributes.GetNamedItem(m_xmlAttr_ReadOnly);

                if (parentNode != null)
                {
                    m_locked = bool.Parse(parentNode.Value);
                }

                // Visibility (Hide Custom Properties) - private or public
                parentNode = node.Attributes.GetNamedItem(m_xmlAttr_Visibility);

                if (parentNode != null)
                {
                    m_eVisibility = (aaGraphicAttributeVisibility)Enum.Parse(typeof(aaGraphicAttributeVisibility),
                                                                             parentNode.Value, true);
                }

                // <Expression> ... </Expression> child node
                if (this is aaHistorySummaryGraphicAttribute == false) // Don't load or save Expression for HSCP
                {
                    parentNode = node.SelectSingleNode(m_xmlNode_Expression);
                    if (parentNode != null)
                    {
                        m_value.Load(parentNode, graphicVersion);
                    }
                }

                // <Description> ... </Description> child node
                childNode = node.SelectSingleNode(m_xmlNode_Description);
                if (childNode != null)
                {
                    m_description = childNode.InnerText;
                }
            }
            catch (System.NullReferenceException)
            {
                String error = aaGraphicLibraryResource.GetString("GraphicAttribute.InvalidXML");

                throw new InvalidOperationException(error);
            }
        }

        /// <summary>
        /// Compiles the value of this graphic attribute.  Most of the compiled data is stored
        /// inside the expression member,  but this function makes the final checks to see if
        /// everything is working correctly.
        /// </summary>
        /// <param name="errorList">If the compile process fails the users of this method can call this function
        /// in "order" to get a descriptive error list.  This error list will have line, column and other debug
        /// information that will help the user debug his attribute.</param>
        /// <returns>True when the compilation succeeded,  false otherwise.</returns>
        /// <remarks>Non-Core function<remarks>
        // This function is used by the WIN32 Editor to compile this variable.
        public virtual bool Compile(ArrayList errorList)
        {
            // Messages go into errorList. With a null list they go to the expression's ErrorString
            // instead.
            aaCompiledData compiledData = new aaCompiledData(false);
            compiledData.Errors = errorList;
            return Compile(compiledData);            
        }

        /// <summary>/
        /// Compiles the value of this graphic attribute.  Most of the compiled data is stored
        /// inside the expression member, but this function makes the final checks to see if
        /// everything is working correctly.
        /// </summary>
        /// <param name="compiledData">The compiledData object to provide error/warning objects.</param>
        /// <returns>True when the compilation succeeded, false otherwise.</returns>
        /// <remarks>Non-Core function</remarks>
        public virtual bool Compile(aaCompiledData compiledData)
        {
            bool retVal = true;
            String errorString = String.Empty;

            // Resets the error state, then takes the first path that applies. No parent or
            // compiler fails. An empty reference counts as valid. An empty value on a property
            // that accepts one becomes an empty string constant. Otherwise the expression
            // compiles, constants are range-checked and converted, and references and expressions
            // are checked for cycles.
            m_hasErrors = false;
            m_value.ErrorString = String.Empty;

            if (this.m_parent == null || m_parent.Compiler == null)
            {
                errorString = aaGraphicLibraryResource.GetString("GraphicAttribute.InvalidValue");
                if (compiledData.Errors != null)
                {
                    compiledData.Errors.Add(errorString);
                }
                else
                {
                    m_value.ErrorString = errorString;
                }
                m_hasErrors = true;
                return false;
            }
            else if (m_parent.ContainerAttributeMgr == null)
            {
                Logger.LogError(
                    "aaGraphicAttribute::Compile - Container attribute manager not set prior to compile.");
            }

            if (this.HasEmptyReference)
            {
                // The unbound marker is accepted as a reference without calling the compiler.
                // Later subscription code skips it through HasEmptyReference.
                m_value.ExpressionType = aaExpressionType.Reference;
                m_hasErrors = false;
                return true;
            }

            if (this.IsEmptyValue && this.IsEmptyValueValid)
            {
                // The empty string constant is stored directly, with no range check or conversion.
                m_value.SetCompiledConstant(string.Empty);
                m_hasErrors = false;
                return true;
            }

            string strCompilerMessage = string.Empty;
            
            aaCompileContext compileContext;
            // HTML widget properties compile in the widget context, and all others by their
            // override flag. GraphicElement must exist here because its Type is read directly.
            if (this.GraphicElement.Type == aaGraphicElementType.HtmlWidget)
            {
                compileContext = aaCompileContext.WidgetProperty;
            }
            else
            {
                compileContext = (m_isOverride) ? aaCompileContext.CustomPropertyOverride : aaCompileContext.CustomPropertyBase;
            }

            bool bContinue;
            // When override text is present, it is compiled in place of the stored expression
            // string.
            if (this.ObjectOverrideValue == null)
            {
                bContinue = m_value.Compile(this.m_parent.Compiler, this.m_parent.m_parentElement, compileContext, false,
                    compiledData, out strCompilerMessage);
            }
            else
            {
                bContinue = m_value.Compile(this.m_parent.Compiler, this.m_parent.m_parentElement, compileContext, false,
                    compiledData, this.ObjectOverrideValue, out strCompilerMessage);
            }

            if (bContinue == false)
            {
                // Compiler failures are wrapped with the invalid-value template and then with the
                // property name.
                errorString = FormatErrorString(string.Format(aaGraphicLibraryResource.GetString("GraphicAttribute.InvalidValue"),
                    strCompilerMessage));
                if (compiledData.Errors != null)
                {
                    compiledData.Errors.Add(errorString);
                }
                else
                {
                    m_value.ErrorString = errorString;
                }
                retVal = false;
            }
            else if (m_value.ExpressionType == aaExpressionType.Constant)
            {
                string strError = string.Empty;

                // validate value range
                if (!ValidateValueRange(m_dataType, out strError))
                {
                    errorString = FormatErrorString(strError);
                    if (compiledData.Errors != null)
                    {
                        compiledData.Errors.Add(errorString);
                    }
                    else
                    {
                        m_value.ErrorString = errorString;
                    }
                    retVal = false;
                }
                else
                {
                    // The constant is converted to the declared type in a temporary aaData. On
                    // success, a clone of it replaces the expression's cached constant value. The
                    // temporary is disposed on both paths.
                    string error = string.Empty;
                    aaData tempData = new aaData();
                    if (!LoadValue(m_dataType, ref tempData, out error))
                    {
                        errorString = FormatErrorString(error);
                        if (compiledData.Errors != null)
                        {
                            compiledData.Errors.Add(errorString);
                        }
                        else
                        {
                            m_value.ErrorString = errorString;
                        }
                        retVal = false;
                    }
                    else
                    {
                        if (m_value.m_constantExpressionValue != null)
                        {
                            m_value.m_constantExpressionValue.Dispose();
                            m_value.m_constantExpressionValue = null;
                        }
                        m_value.m_constantExpressionValue = tempData.Clone();
                    }
                    tempData.Dispose();
                    tempData = null;
                }
            }
            else if (m_value.ExpressionType == aaExpressionType.Reference ||
                     m_value.ExpressionType == aaExpressionType.Expression)
            {
                // Only references and expressions can form a cycle. The check resolves names from
                // the element that owns this attribute's manager.
                if (CheckForCircularReference(this.m_parent.ParentElement, out errorString))
                {
                    if (compiledData.Errors != null)
                    {
                        compiledData.Errors.Add(errorString);
                    }
                    else
                    {
                        m_value.ErrorString = errorString;
                    }
                    retVal = false;
                }
            }

            m_hasErrors = !retVal;
            return retVal;
        }

        internal bool CheckForCircularReference(aaGraphicElement resolvingElement, out String ErrorString)
        {
            return CheckForCircularReference(this.Expression, resolvingElement, out ErrorString); ;
        }

        internal bool CheckForCircularReference(aaExpression expression, aaGraphicElement resolvingElement, out String ErrorString)
        {
            // Seeds the visited set with this attribute's hierarchical name, so a chain that leads
            // back here is reported. An expression with no data sources is never circular.
            bool retVal = false;
            ErrorString = string.Empty;
            if (expression != null)
            {
                if (expression.m_dataSourceList != null && expression.m_dataSourceList.Count > 0)
                {
                    Dictionary<String, String> testedAttributes = new Dictionary<string, string>();
                    String hierName = this.HierarchicalName;
                    testedAttributes.Add(hierName, hierName);
                    retVal = this.isCircularReference(expression.m_dataSourceList, testedAttributes, resolvingElement, out ErrorString);
                    testedAttributes.Clear();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Depth-first walk over custom-property data sources. Each source gets its own copy of the
        /// visited set, so only names on the current path count. For example, with A = B + 1 and B
        /// = A * 2, starting from {A}, B is walked with {A, B}, then A is found and a cycle is
        /// reported. For A→B, A→C, B→D and C→D, D is seen on two separate paths, so there is no
        /// cycle.
        /// </summary>
        private bool isCircularReference(ArrayList datasourcelist, Dictionary<String, String> attributes, aaGraphicElement resolvingElement, out String ErrorString)
        {
            ErrorString = string.Empty;
            if (datasourcelist != null)
            {
                foreach (aaDataSource ds in datasourcelist)
                {
                    Dictionary<String, String> localTestedAttributes = new Dictionary<string, string>(attributes);
                    if (ds.DataSourceType == aaDataSourceType.CustomProperty)
                    {
                        aaGraphicAttribute resolvedAttr = null;
                        aaGraphicContainer rootContainer = (resolvingElement != null) ? resolvingElement.RootContainer : null;
                        // In edit mode the tag is first resolved from the root container. If that
                        // finds nothing, or outside edit mode, it is resolved from the resolving
                        // element.
                        if (rootContainer != null && rootContainer.DesignMode == aaDesignMode.Edit)
                        {
                            resolvedAttr = aaGraphicAttributeManager.ResolveScopedGraphicAttribute(rootContainer, ds.DataSourceTag, false);
                        }

                        if (resolvedAttr == null)
                        {
                            resolvedAttr = aaGraphicAttributeManager.ResolveScopedGraphicAttribute(resolvingElement, ds.DataSourceTag, false);
                        }

                        if (resolvedAttr != null)
                        {
                            String attrName = resolvedAttr.HierarchicalName;
                            if (localTestedAttributes.ContainsKey(attrName))
                            {
                                // The message names this attribute, where the check started, not
                                // the attribute where the loop closed.
                                ErrorString = this.FormatErrorString(string.Format(aaGraphicLibraryResource.GetString("GraphicAttribute.CircularReference"), Name));
                                return true; // Circular reference!
                            }
                            else if(resolvedAttr.Type == aaGraphicAttributeType.Expression || resolvedAttr.Type == aaGraphicAttributeType.Reference)
                            {
                                if(resolvedAttr.Expression != null && resolvedAttr.Expression.m_dataSourceList != null && resolvedAttr.Expression.m_dataSourceList.Count > 0)
                                {
                                    localTestedAttributes.Add(attrName, attrName);
                                    if (isCircularReference(resolvedAttr.Expression.m_dataSourceList, 
                                        localTestedAttributes, resolvingElement, out ErrorString))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    localTestedAttributes.Clear();
                }
            }
            return false;
        }

        /// <summary>
        /// Format the error string for display in the WIN32 graphic editor.
        /// </summary>
        protected string FormatErrorString(string error)
        {
            // Wraps the error with this property's name, using the widget template for HTML
            // widgets and the custom-property template otherwise. GraphicElement must be set.
            if (this.GraphicElement.Type == aaGraphicElementType.HtmlWidget)
            {
                return string.Format(aaGraphicLibraryResource.GetString("GraphicAttribute.ErrorWidgetProperty"), error, this.Name);
            }

            return string.Format(aaGraphicLibraryResource.GetString("GraphicAttribute.ErrorCustomProperty"), error, this.Name);
        }

        /// <summary>
        /// Startups this variable.
        /// </summary>
        internal void Startup()
        {
            // Repeats the last full Startup with its stored arguments. Nothing happens until a
            // full Startup has stored all five objects, or after Dispose has cleared them.
            if (m_aaSubscriptionManager != null && m_aaParentContainer != null && m_OwningContainer != null && m_owningElement != null && m_dataChangeCallback != null)
            {
                Startup(m_aaSubscriptionManager, m_aaParentContainer, m_OwningContainer, m_owningElement, m_dataChangeCallback, m_owningObject);
            }
        }

        /// <summary>
        /// Shutdowns this variable.
        /// </summary>
        internal void Shutdown()
        {
            // Unsubscribes through the stored manager. Nothing happens before a full Startup or
            // after Dispose.
            if (m_aaSubscriptionManager != null)
            {
                Shutdown(m_aaSubscriptionManager);
            }
        }

        /// <summary>
        /// Indirectly starts up this variable.
        /// </summary>
        /// <remarks>
        /// Non-Core function
        /// </remarks>
        internal virtual void Startup(aaDataSubscriptionManager p_aaSubscriptionManager,
                                      aaGraphicContainer p_aaParentContainer, aaGraphicContainer p_aaOwningContainer,
                                      aaGraphicElement p_owningElement, ILocalDataChangeCallback p_dataChangeCallback,
                                      string p_owningObject)
        {
            // Stores the arguments for the parameterless overload and then starts the expression.
            m_dataChangeCallback = p_dataChangeCallback;
            m_aaSubscriptionManager = p_aaSubscriptionManager;
            m_aaParentContainer = p_aaParentContainer;
            m_OwningContainer = p_aaOwningContainer;
            m_owningElement = p_owningElement;
            m_owningObject = p_owningObject;

            if (m_value != null)
            {
                m_value.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_owningElement, p_owningObject);
                // The expression is subscribed only when it has external data sources, is bound
                // and compiled without errors. This attribute is passed in two roles, so data
                // changes come back to it.
                if (p_aaSubscriptionManager != null && m_value.HasExternalDataSources && !this.HasEmptyReference && !this.m_hasErrors)
                {
                    p_aaSubscriptionManager.SubscribeExpression(m_value, p_owningElement, this, this, p_owningObject);
                }
            }
        }

        /// <summary>
        /// Indirectly shutdowns this variable.
        /// </summary>
        internal virtual void Shutdown(aaDataSubscriptionManager p_aaSubscriptionManager)
        {
            if (m_value != null)
            {
                // Uses the same three subscribe conditions as Startup, checked against the
                // attribute's current state.
                if (p_aaSubscriptionManager != null && m_value.HasExternalDataSources && !this.HasEmptyReference && !this.m_hasErrors)
                {
                    p_aaSubscriptionManager.UnsubscribeExpression(m_value, m_parent.m_parentElement, this);
                }
            }
        }

        /// <summary>
        /// Send this variable to the DEM for registration if it is data-driven/reference.
        /// </summary>
        /// <remarks>
        /// Non-Core function
        /// </remarks>
        internal virtual void OnShow(aaDataSubscriptionManager p_aaSubscriptionManager)
        {
            // Registers under the same conditions as subscription. OnHide unregisters under the
            // same test.
            if ((m_value != null) && (p_aaSubscriptionManager != null) && m_value.HasExternalDataSources  && !this.HasEmptyReference && !this.m_hasErrors)
            {
                p_aaSubscriptionManager.RegisterExpression(m_value);
            }
        }

        /// <summary>
        /// Called when the variable is hidden.  A non-core function.
        /// </summary>
        internal virtual void OnHide(aaDataSubscriptionManager p_aaSubscriptionManager)
        {
            if ((m_value != null) && (p_aaSubscriptionManager != null) && m_value.HasExternalDataSources && !this.HasEmptyReference && !this.m_hasErrors)
            {
                p_aaSubscriptionManager.UnregisterExpression(m_value);
            }
        }

        /// <summary>
        /// Returns -1 without a parent. Otherwise the parent manager subscribes this attribute and
        /// supplies the subscribed name.
        /// </summary>
        public int Subscribe(int dataSourceID, out String subscribedName)
        {
            subscribedName = String.Empty;
            if (m_parent == null)
                return -1;
            // subscription manager
            return m_parent.Subscribe(this, dataSourceID, out subscribedName);
        }

        public virtual void Started()
        {
            // Startup subscribes only expressions with external data sources, so a self-contained
            // expression has its value and quality computed once here.
            if (this.m_value != null && !this.m_value.HasExternalDataSources && this.IsExpression)
            {
                m_value.UpdateValueAndQuality();
            }
        }

        public bool OnDataChange()
        {
            // Pushes the current value, quality and status to the callback under m_dataSourceID.
            // It returns false, doing nothing, when no callback or no source ID is set.
            if (m_dataChangeCallback != null && m_dataSourceID != -1)
            {
                if (m_mxStatus == null)
                {
                    m_mxStatus = new aaDataStatus();
                }
                // The status object is created once and then refilled on each call.
                m_value.GetStatus(ref m_mxStatus);

                aaData value;
                aaQuality dataQuality;
                GetValueAndQuality(null, out value, out dataQuality, true);

                // m_description is passed by ref, so the callback can replace it.
                m_dataChangeCallback.SendDataChange(m_dataSourceID, value, dataQuality, m_mxStatus, ref m_description);
                return true;
            }
            return false;
        }

        #region IGraphicAttributeMB Members

        internal virtual bool GetStatus(ref aaErrorStatus p_aaErrorStatus,
            Boolean p_simple, String p_hierarchicalName, String p_owningObjectName, String p_animationType)
        {
            // Delegates to the expression, passing this attribute's name. Exceptions are logged
            // and the method reports false.
            bool bRetVal = false;

            if (m_value != null)
            {
                try
                {
                    bRetVal |= m_value.GetStatus(ref p_aaErrorStatus,
                            p_simple, m_name, p_hierarchicalName, p_animationType);
                }
                catch (Exception e)
                {
                    Logger.LogError(string.Format("Error: '{0}' failed for the following reason: '{1}'", GetType().FullName, e.ToString()));
                }
            }

            return bRetVal;
        }

        internal virtual bool GetStatusSimple(ref aaErrorState p_aaErrorState, ref aaQuality p_quality)
        {
            // Accumulates status over the registered expressions in registration order. It stops
            // after the first expression that leaves the quality bad, uncertain or initializing.
            // An exception from one expression is logged and the next one is tried.
            bool bRetVal = false;

            if (m_ExpressionList != null)
            {
                int iSize = m_ExpressionList.Count;
                for (int i = 0; i < iSize; i++)
                {
                    if (m_ExpressionList[i] != null)
                    {
                        aaExpression expression = m_ExpressionList[i];

                        if (expression != null)
                        {
                            try
                            {
                                bRetVal |= expression.GetStatusSimple(ref p_aaErrorState, ref p_quality);
                                if (p_quality.IsBad || p_quality.IsUncertain || (p_quality.IsInitializing && !p_quality.IsUncertain))
                                    break;
                            }
                            catch (Exception e)
                            {
                                Logger.LogError(string.Format("Error: '{0}' failed for the following reason: '{1}'", GetType().FullName, e.ToString()));
                                continue;
                            }
                        }

                    }
                }

            }

            return bRetVal;

        }


        internal virtual bool GetExpressionStatus(ref aaExpressionStatus p_aaExpressionStatus,
            Boolean p_simple, String p_hierarchicalName, String p_owningObjectName, String p_animationType)
        {
            // Delegates like GetStatus, and exceptions are logged, giving false.
            bool bRetVal = false;

            if (m_value != null)
            {
                try
                {
                    bRetVal |= m_value.GetExpressionStatus(ref p_aaExpressionStatus,
                            p_simple, m_name, p_hierarchicalName, p_animationType);
                }
                catch (Exception e)
                {
                    Logger.LogError(string.Format("Error: '{0}' failed for the following reason: '{1}'", GetType().FullName, e.ToString()));
                }
            }

            return bRetVal;

        }

        /// <summary>
        /// Given a WW change token, this function checks this variable's 'expression',
        /// performs the required update if needed and returns to the caller whether an
        /// update has occured. If CallerContext is set, the script is evaluated under that context, 
        /// allowing the calling object to maintain multiple data values.
        /// </summary>
        public virtual aaData UserGetAttribute(ref aaQuality p_quality, ref aaDataStatus p_mxStatus, ref String p_strDesc)
        {
            // The description falls back to the subscribed name.
            if (m_description != String.Empty)
            {
                p_strDesc = m_description;
            }
            else
            {
                p_strDesc = m_subscribedName;
            }

            // The status goes from the expression into the caller's object. The value and quality
            // come from a full read that updates the timestamp.
            if (m_mxStatus == null)
                m_mxStatus = new aaDataStatus();
            m_value.GetStatus(ref p_mxStatus);

            aaData value;
            aaQuality dataQuality;
            GetValueAndQuality(null, out value, out dataQuality, true);
            p_quality = dataQuality;
            return value;
        }

        /// <summary>
        /// Given a WW change token, this function checks this variable's 'expression', performs the
        /// required update if needed and returns to the caller whether an update has occured.
        /// If CallerContext is set, the script is evaluated under that context, allowing the calling object 
        /// to maintain multiple data values.
        /// </summary>
        public bool GetValueAndQuality(
            object CallerContext,
            out aaData value,
            out aaQuality dataQuality,
            bool updateTimeStamp = true)
        {
            // An empty reference returns a null value and the quality built from
            // DataQuality.Empty, without touching any cache.
            if (this.HasEmptyReference)
            {
                value = null;
                dataQuality = new aaQuality(aaScriptQualityConverter.ScriptingQualityToDataQuality(DataQuality.Empty));
                return false;
            }

            // The shared value is created lazily, marked as cached, and reused on every read.
            // Callers without a cached context get this same instance, so a later read changes
            // values they already hold.
            if (m_dataValue == null)
            {
                m_dataValue = new aaData();
                m_dataValue.IsCachedValue=true;
            }
            if (m_mxDataQuality == null)
            {
                m_mxDataQuality = new aaQuality();
            }

            m_value.GetQuality(ref m_mxDataQuality);
            dataQuality = m_mxDataQuality;
            // A caller context with a cached entry gets that copy, but m_dataValue is still
            // refreshed below.
            if (!GetCachedValueAndQuality(CallerContext, out value))
                value = m_dataValue;

            // The log label is built once from the name and then reused.
            if (string.IsNullOrEmpty(m_loggerIdentifierString))
            {
                m_loggerIdentifierString = string.Format("Custom property '{0}'", Name);
            }

            // The validation result becomes the return value, and it also decides whether
            // non-reference results are converted.
            bool bRetVal = m_value.ValidateDataSources(m_loggerIdentifierString, m_value.ExpressionString, false);
            if (m_value.m_expressionValue != null)
            {
                // if result is an aaQuality, get the quality from it and copy the value back to the caller.
                if (m_value.m_expressionValue.DataType == aaDataType.QualityStatus)
                {
                    m_mxDataQuality.OpcQuality = m_value.m_expressionValue.Quality;
                }
                else if (m_value.m_expressionValue.IsEmpty)
                {
                    // value's quality has already been set - leave this Value as empty and return
                    m_value.m_expressionValue.Copy(m_dataValue);
                    return false;
                }

                // Reference results are copied with their own type. Other results are converted to
                // m_dataType only when validation passed; otherwise m_dataValue keeps its previous
                // content.
                if (m_value.ExpressionType == aaExpressionType.Reference)
                {
                    m_value.m_expressionValue.Copy(m_dataValue);
                }
                else if (bRetVal)
                {
                    string errorString;
                    LoadValue(m_dataType, ref m_dataValue, out errorString);
                }
                // The timestamp comes from the expression, and falls back to the current clock
                // when it is not valid. TimeStamp passes false to skip this step.
                if (updateTimeStamp)
                {
                    m_dataValue.TimeStamp = m_value.TimeStamp;
                    if (!m_dataValue.HasValidTimeStamp)
                    {
                        m_dataValue.TimeStamp = aaClock.Now;
                    }
                }
                return bRetVal;
            }

            // When the expression has no result yet, the value is null, the quality read above
            // stands, and the method returns false.
            value = null;
            return false;
        }

        public bool GetCachedValueAndQuality(object CallerContext, out aaData value)
        {
            value = null;
            // Returns false for a null context or a context that was never cached. The returned
            // object is the cache's own instance, not a copy.
            if (CallerContext == null || m_CachedScriptValue == null || m_CachedScriptValue.ContainsKey(CallerContext) == false)
            {
                return false;
            }
            value = m_CachedScriptValue[CallerContext];
            return true;
        }


        internal void CachedScriptData(object CallerContext, aaData data)
        {
            // Keeps one copy of data per caller context. The first call creates an aaData and
            // copies into it, and later calls copy into the existing one. A null context or null
            // data is ignored.
            if (CallerContext == null || data == null)
                return;
            if (m_CachedScriptValue == null)
            {
                m_CachedScriptValue = new Dictionary<object, aaData>();
            }
            aaData cachedValue;
            if (m_CachedScriptValue.ContainsKey(CallerContext))
            {
                cachedValue = m_CachedScriptValue[CallerContext];
                data.Copy(cachedValue);
                return;
            }
            cachedValue = new aaData();
            data.Copy(cachedValue);
            m_CachedScriptValue.Add(CallerContext, cachedValue);
        }

        #endregion

        #region ILocalDataChangeHandler Members

        /// <summary>
        /// This function should never get called from the runtime.
        /// </summary>
        public virtual aaDataValueUpdateStatus OnDataChangeValue(ref int p_dataSourceID, ref aaData p_Value,
            ref aaQuality sQuality, ref aaDataStatus l_MxStatus,
            ref string strDesc)
        {
            // Each incoming change first disposes and clears every per-context copy. Readers then
            // fall back to m_dataValue until contexts are cached again. The change is then handed
            // to the expression.
            aaDataValueUpdateStatus iRetVal = aaDataValueUpdateStatus.NoChange;

            if (m_value != null)
            {
                try
                {
                    if (m_CachedScriptValue != null)
                    {
                        foreach (aaData cachedValue in m_CachedScriptValue.Values)
                        {
                            cachedValue.Dispose();
                        }
                        
                        m_CachedScriptValue.Clear();
                    }
                    iRetVal = m_value.UpdateValue(ref p_dataSourceID, ref p_Value, ref sQuality, ref l_MxStatus,
                        ref strDesc);
                }
                catch (Exception e)
                {
                    iRetVal = aaDataValueUpdateStatus.Error;
                    Logger.LogError(string.Format("Error: '{0}' failed for the following reason: '{1}'", GetType().FullName, e.ToString()));
                }
            }

            return iRetVal;
        }

        #endregion

        #region IExpressionDataChange Members

        public virtual aaDataValueUpdateStatus Evaluate()
        {
            // Forwards the current value to the callback through OnDataChange. It always reports
            // NoChange, and failures are only logged.
            if (m_dataChangeCallback != null && m_value != null)
            {
                try
                {
                    OnDataChange();
                }
                catch (Exception e)
                {
                    Logger.LogError(string.Format("Error: '{0}' failed for the following reason: '{1}'", GetType().FullName, e.ToString()));
                }
            }

            return aaDataValueUpdateStatus.NoChange;
        }

        public void Apply()
        {
        }

        #endregion

        public virtual void Register(ref aaExpression p_aaExpression)
        {
            // Only references and expressions are kept. The list is created on first use and may
            // hold duplicates. Its order sets the order GetStatusSimple checks, and Dispose
            // disposes every entry.
            if (p_aaExpression != null && p_aaExpression.IsReferenceOrExpression)
            {
                if (m_ExpressionList == null)
                {
                    m_ExpressionList = new List<aaExpression>();
                }
                m_ExpressionList.Add(p_aaExpression);
            }
        }

        public virtual void Unregister(ref aaExpression p_aaExpression)
        {
            // List.Remove removes only the first equal entry, so an expression registered twice
            // needs two calls.
            if (p_aaExpression != null && p_aaExpression.IsReferenceOrExpression)
            {
                if (m_ExpressionList != null)
                {
                    m_ExpressionList.Remove(p_aaExpression);
                }
            }
        }

        internal void SubscribeExpressionChange(IExpressionChanged expressionChanged)
        {
            // The first client also makes this attribute a client of the property it forwards to.
            // For example, if Speed refers to Rate, Rate.ExpressionChanged then reaches Speed's
            // clients. Later clients only join the list, and a client already present is ignored.
            if (m_expressionChangedClients == null)
                m_expressionChangedClients = new List<IExpressionChanged>();
            if (m_expressionChangedClients.Count == 0)
            {
                var forwardCustomProperty = ValueExpressionAsGraphicAttribute;
                if (forwardCustomProperty != null)
                {
                    forwardCustomProperty.SubscribeExpressionChange(this);
                }
            }
            if (!m_expressionChangedClients.Contains(expressionChanged))
            {
                this.m_expressionChangedClients.Add(expressionChanged);
            }
        }

        internal void UnsubscribeExpressionChange(IExpressionChanged expressionChanged)
        {
            // When the last client leaves, this attribute also leaves the forwarded property's
            // list, mirroring SubscribeExpressionChange.
            if (m_expressionChangedClients != null)
            {
                m_expressionChangedClients.Remove(expressionChanged);
            }
            if (m_expressionChangedClients != null && m_expressionChangedClients.Count == 0)
            {
                var forwardCustomProperty = ValueExpressionAsGraphicAttribute;
                if (forwardCustomProperty != null)
                {
                    forwardCustomProperty.UnsubscribeExpressionChange(this);
                }
            }
        }

        public void ExpressionChanged()
        {
            // Notifies each client in subscription order. A client that is itself an attribute
            // passes the call on to its own clients.
            if (m_expressionChangedClients != null)
            {
                foreach (var client in m_expressionChangedClients)
                {
                    client.ExpressionChanged();
                }
            }
        }

        internal void InternalUnsubscribeAllExpressionChanges()
        {
            // Detaches this attribute from its forwarded property while keeping its own clients.
            // Nothing happens when it has errors or no clients.
            if (m_hasErrors || m_expressionChangedClients == null || m_expressionChangedClients.Count == 0)
                return;
            var forwardCustomProperty = ValueExpressionAsGraphicAttribute;
            if (forwardCustomProperty != null)
            {
                forwardCustomProperty.UnsubscribeExpressionChange(this);
            }
        }

        internal void InternalSubscribeAllExpressionChanges()
        {
            // Re-attaches to the property the current expression forwards to, which can differ
            // from the one detached earlier. Clients are then notified once. Nothing happens when
            // the attribute has errors or no clients.
            if (m_hasErrors || m_expressionChangedClients == null || m_expressionChangedClients.Count == 0)
                return;

            var forwardCustomProperty = ValueExpressionAsGraphicAttribute;
            if (forwardCustomProperty != null)
            {
                forwardCustomProperty.SubscribeExpressionChange(this);
            }

            ExpressionChanged();
        }
    }
    #endregion
}
