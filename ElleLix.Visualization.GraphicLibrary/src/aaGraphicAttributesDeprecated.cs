using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.IO;
using System.Globalization;

using ElleLix.Diagnostics;
using ElleLix.MessageExchange;

namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Represents a collection of <see cref="aaGraphicAttributeDeprecated"/> objects.
    /// Used only to load the v2 file format and converting the archive to the v3 format.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class aaGraphicAttributesDeprecated : CollectionBase, IDisposable
    {
        #region Static data members

        protected static string m_GraphicAttributeNullNotAllowedMsg;

        private const string m_xmlElement_Count = "GraphicAttributeCount";
        private const string m_xmlElement_GraphicAttribute = "GraphicAttribute";

        /// <summary>
        /// The XML node name of this collection.
        /// </summary>
        public const string NodeName = "GraphicAttributes";

        #endregion
        #region Constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public aaGraphicAttributesDeprecated()
            : base()
        {
        }
        /// <summary>
        /// Reaching the finalizer means Dispose was never called, so it only logs that.
        /// </summary>
        ~aaGraphicAttributesDeprecated()
        {
            aaVisLogger.LogDisposeError(this.GetType());
        }
        #endregion

        /// <summary>
        /// Disposes every attribute before emptying the list, then suppresses the finalizer so the
        /// dispose error is not logged.
        /// </summary>
        public void Dispose()
        {
            if (InnerList != null)
            {
                foreach (aaGraphicAttributeDeprecated attribute in InnerList)
                {
                    attribute.Dispose();
                }

                base.Clear();
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A count of the <see cref="aaGraphicAttributeDeprecated"/> objects in the collections object.
        /// </summary>
        public new int Count { get { return base.Count; } }

        /// <summary>
        /// An indexer to retrieve a particular <see cref="aaGraphicAttributeDeprecated"/> object.
        /// </summary>
        public aaGraphicAttributeDeprecated this[int index]
        {
            get { return (aaGraphicAttributeDeprecated)InnerList[index]; }
            set { InnerList[index] = value; }
        }

        /// <summary>
        /// An indexer to retrieve a particular <see cref="aaGraphicAttributeDeprecated"/> object.
        /// </summary>
        public aaGraphicAttributeDeprecated this[string name]
        {
            // Match is case-insensitive under the current culture. Returns the first match, or
            // null when no name matches.
            get
            {
                foreach (aaGraphicAttributeDeprecated attribute in InnerList)
                {
                    // iterate through the attributes until we find a match
                    if (String.Compare(attribute.Name, name, true, CultureInfo.CurrentCulture) == 0)
                        return attribute;
                }

                return null;
            }
        }

        #region Accessor Functions

        /// <summary>
        /// A XML textual representation of this <see cref="aaGraphicAttributesDeprecated"/> object.
        /// </summary>
        public string GraphicAttributesXML
        {
            // Each attribute's fragment is concatenated in list order. An empty collection yields
            // "<GraphicAttributes></GraphicAttributes>".
            get
            {
                string graphicAttributes = "<GraphicAttributes>";
                foreach (aaGraphicAttributeDeprecated attribute in InnerList)
                {
                    graphicAttributes += attribute.GraphicAttributesXML;
                }
                graphicAttributes += "</GraphicAttributes>";

                return graphicAttributes;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds an <see cref="aaGraphicAttributeDeprecated"/> object to this graphic representation.
        /// </summary>
        public void AddGraphicAttribute(aaGraphicAttributeDeprecated graphicAttribute)
        {
            // Throws before adding if another entry already has this name in any letter case.
            if (IsUniqueName(graphicAttribute.Name, graphicAttribute) == false)
            {
                throw (new Exception(aaGraphicLibraryResource.GetString("GraphicAttributes.NameMustBeUnique")));
            }

            InnerList.Add(graphicAttribute);
        }

        /// <summary>
        /// Checks for the existance of a graphic attribute in this object.
        /// </summary>
        public bool Contains(aaGraphicAttributeDeprecated graphicAttribute) { return InnerList.Contains(graphicAttribute); }

        /// <summary>
        /// Copies this object into another.
        /// </summary>
        public void CopyTo(Array array) { InnerList.CopyTo(array); }

        /// <summary>
        /// Finds the index of an  <see cref="aaGraphicAttributeDeprecated"/> object stored in this object.
        /// </summary>
        /// <returns>The index (counting from 0).</returns>
        public int IndexOf(aaGraphicAttributeDeprecated graphicAttribute) { return InnerList.IndexOf(graphicAttribute); }

        /// <summary>
        /// Removes the specified <see cref="aaGraphicAttributeDeprecated"/> object from this object.
        /// </summary>
        public void RemoveGraphicAttribute(aaGraphicAttributeDeprecated graphicAttribute)
        {
            if (graphicAttribute == null)
            {
                // The message is looked up once and cached in a static field for later calls.
                if (m_GraphicAttributeNullNotAllowedMsg == null)
                {
                    m_GraphicAttributeNullNotAllowedMsg = aaGraphicLibraryResource.GetString("GraphicAttributeNullNotAllowed");
                }

                throw new ArgumentException(m_GraphicAttributeNullNotAllowedMsg);
            }
            // The argument is disposed even when it was not in the list.
            InnerList.Remove(graphicAttribute);
            graphicAttribute.Dispose();
        }

        /// <summary>
        /// Hides CollectionBase.Clear so that removed attributes are disposed, not just dropped.
        /// </summary>
        public new void Clear()
        {
            foreach (aaGraphicAttributeDeprecated attribute in InnerList)
            {
                attribute.Dispose();
            }

            base.Clear();
        }

        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns>A copy of the original.</returns>
        public aaGraphicAttributesDeprecated Clone()
        {
            aaGraphicAttributesDeprecated newGraphicAttributes = new aaGraphicAttributesDeprecated();

            // Each attribute is cloned, and names are checked for uniqueness again as each copy is
            // added.
            foreach (aaGraphicAttributeDeprecated attribute in InnerList)
            {
                newGraphicAttributes.AddGraphicAttribute(attribute.Clone());
            }

            return newGraphicAttributes;
        }

        /// <summary>
        /// Checks whether what is passed in equals what is contained in this object.
        /// </summary>
        /// <returns><b>True</b> only if equal ohterwise <b>False</b>.</returns>
        public override bool Equals(object o)
        {
            // verify that we are comparing the same objects
            if (o == null || GetType() != o.GetType()) { return (false); }
            // test for reference equality
            if ((object)this == o) { return (true); }

            aaGraphicAttributesDeprecated graphicAttributes = (aaGraphicAttributesDeprecated) o;

            // Count them
            if (graphicAttributes.Count != Count) { return (false); }

            // Pairs are compared by position, so the same attributes in a different order count as
            // unequal.
            for (int x = 0; x < Count; x++)
            {
                // Compare the attribute
                if (this[x] != graphicAttributes[x])
                {
                    return (false);
                }
            }

            // These are equal. Return true.
            return (true);
        }

        /// <summary>
        /// Checks if the first object is equal to the second.
        /// </summary>
        /// <returns><b>True</b> only if equal ohterwise <b>False</b>.</returns>
        public static bool operator ==(aaGraphicAttributesDeprecated x, aaGraphicAttributesDeprecated y)
        {
            // Test if x and y points to the same object.
            if ((Object) x == (Object) y)
            {
                return true;
            }

            // Both null was handled above. A null x with a non-null y is unequal, and a null y
            // makes Equals return false.
            if ((Object) x == null)
            {
                return false;
            }
        
            // We are actually doing an equals comparison. Lets just pass it on to avoid coding it twice.
            return x.Equals(y);
        }
  
        /// <summary>
        /// Checks if the first object is not equal to the second.
        /// </summary>
        /// <returns><b>True</b> only if not equal ohterwise <b>False</b>.</returns>
        public static bool operator !=(aaGraphicAttributesDeprecated x, aaGraphicAttributesDeprecated y)
        {
            // Test if graphic attribute x is not equal to graphic attribute y.
            return !(x == y);
        }

        /// <summary>
        /// Obtains the hashcode of this object.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode() { return (base.GetHashCode()); }


        /// <summary>
        /// Saves the <see cref="aaGraphicAttributesDeprecated"/> object in a binary format.
        /// </summary>
        /// <param name="w">The object to write to.</param>
        public void Save(BinaryWriter w)
        {
            // Write the number of graphic attributes
            w.Write(InnerList.Count);

            // The count written above must precede the attributes, because Load reads an Int32
            // count first and then that many attributes.
            foreach (aaGraphicAttributeDeprecated attribute in InnerList)
            {
                attribute.Save(w); 
            }
        }


        /// <summary>
        /// Loads the <see cref="aaGraphicAttributesDeprecated"/> object from a binary stream.
        /// </summary>
        /// <param name="r">The object to read from.</param>
        public void Load(BinaryReader r, uint graphicVersion)
        {
            // Versions 2 and up start with the count. Older data has one extra leading byte.
            if (graphicVersion >= 2u)
            {
                LoadLatestVersion(r, graphicVersion);
            }
            else
            {
                LoadVersion1(r, graphicVersion);
            }
        }

        /// <summary>
        /// Loads the binary format.
        /// </summary>
        /// <param name="r">The object to read.</param>
        /// <param name="graphicVersion">Current version.</param>
        private void LoadLatestVersion(BinaryReader r, uint graphicVersion)
        {
            // Read the number of graphic attributes
            int numAttributes = r.ReadInt32();

            // Attributes go straight into the list without the uniqueness check, so names are kept
            // exactly as read.
            for (int x = 0; x < numAttributes; x++)
            {
                aaGraphicAttributeDeprecated attribute = new aaGraphicAttributeDeprecated();
                attribute.Load(r, graphicVersion);
                InnerList.Add(attribute);
            }
        }

        /// <summary>
        /// Loads from old version 1 format.
        /// </summary>
        /// <param name="r">The object to read.</param>
        /// <param name="graphicVersion">Current graphic version.</param>
        private void LoadVersion1(BinaryReader r, uint graphicVersion)
        {
            // This byte is read only to keep the reader aligned. Its value is not used.
            byte formatByte = r.ReadByte();

            int numAttributes = r.ReadInt32();
            for (int ixAttributes = 0; ixAttributes < numAttributes; ixAttributes++)
            {
                aaGraphicAttributeDeprecated attribute = new aaGraphicAttributeDeprecated();
                attribute.Load(r, graphicVersion);
                InnerList.Add(attribute);
            }
        }

        /// <summary>
        /// Runs the name syntax check first, then the uniqueness check. errorMsg is empty only when
        /// true is returned.
        /// </summary>
        public bool ValidateName(string name, 
                                 aaGraphicAttributeDeprecated currentAttribute,
                                 aaExpressionClientScriptCompiler compile, 
                                 out string errorMsg)
        {
            errorMsg = string.Empty;

            if (aaGraphicAttributeDeprecated.IsValidName(name, compile, out errorMsg) == false)
            {
                return false;
            }

            if (IsUniqueName(name, currentAttribute) == false)
            {
                errorMsg = aaGraphicLibraryResource.GetString("GraphicAttributes.NameMustBeUnique");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if the specified attribute name is unique in the current graphic attributes collection.
        /// </summary>
        /// <param name="name">Attribute name to search for uniqueness.</param>
        /// <param name="currentGraphicAttribute">Current attribute &#160;(Exclued for check).</param>
        /// <returns></returns>
        internal bool IsUniqueName(string name, aaGraphicAttributeDeprecated currentGraphicAttribute)
        {
            // The entry that compares equal to currentGraphicAttribute is skipped, so an attribute
            // may keep its own name or change its case. Pass null to check against every entry.
            foreach (aaGraphicAttributeDeprecated attribute in InnerList)
            {
                if ((attribute != currentGraphicAttribute) &&
                    (String.Compare(attribute.Name, name, true, CultureInfo.CurrentCulture) == 0))
                    return false;
            }

            return true;
        }
        #endregion

        #region Package support methods

        /// <summary>
        /// When converting a v1 or v2 file to the packageable format, we need to plug in the DisplayName attribute value with the display reference
        /// that was automatically created. This method should only be called during the au-conversion process.
        /// </summary>
        /// <param name="container"></param>
        /// <remarks> This is only needed for v1/v2 archive upgrade</remarks>
        public void SynchronizeDisplayNames(aaGraphicContainer container)
        {
            // Runs only for archives not loaded from a graphic package, since only those need
            // display references filled in.
            if(container == null ||
                container.LoadedFromGraphicPackage)
            {
                return;
            }
            foreach (aaGraphicAttributeDeprecated attribute in InnerList)
            {
                // Only Display attributes with a real InternalId (not -1) have an entry in the
                // embedded reference map.
                if((attribute.AttributeType == aaGraphicAttributeDeprecatedType.Display) && (attribute.InternalId != -1))
                {
                    // See if the embedded ID map was packed in.
                    aaVisualElementReference[] embeddedVisualElementIdMap = container.EmbeddedVisualElementsIdMap;
                    if (embeddedVisualElementIdMap != null)
                    {
                        try
                        {
                            // InternalId is the position in the map. Any failure is logged and the
                            // loop goes on to the next attribute.
                            if (attribute.InternalId < embeddedVisualElementIdMap.Length)
                            {
                                aaVisualElementReference reference = embeddedVisualElementIdMap[attribute.InternalId];
                                if (reference.VisualElementReference.Length > 0)
                                {
                                    // Splitting on ':' gives the type before the first colon and
                                    // the name after it. Only the second segment is used, so text
                                    // after a second colon is dropped. A reference with no colon
                                    // throws here and is logged by the catch below.
                                    string[] refSplit = reference.VisualElementReference.Split(':');
                                                                            
                                    // Make sure this is what we expect to see 
                                    if (string.Compare(
                                            aaPackageSupport.DisplayTypeName,
                                            refSplit[0],
                                            true,
                                            CultureInfo.CurrentCulture) == 0)
                                    {
                                        attribute.DefaultValue.ExpressionString = refSplit[1];
                                    }
                                    else
                                    {
                                        Logger.LogError("Display reference in Graphic attribute: Graphic element reference array " +
                                            "corrupted. References are not in same order as they were set. Expected display reference type" +
                                            " but was " + refSplit[0] + "Last known display reference = " + attribute.DefaultValue.ExpressionString);
                                    }
                                }
                            }
                            else
                            {
                                Logger.LogError(
                                    "Graphic element reference list incomplete or corrupted. Failed to get display reference used in graphic attribute " +
                                    "at index " + attribute.InternalId.ToString() + "Last known display reference = " + attribute.DefaultValue.ExpressionString);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError("Error while updating display reference in graphic attributes. Graphic attribute name = " + attribute.Name + " Error: " + ex.Message);
                        }
                    }
                }
            }

        }
        #endregion

        #region Script File Generation 
        /// <summary>
        /// Generate the compiled scripts for graphic attributes
        /// </summary>
        /// <param name="isObjectSymbolConfiguration">True if object symbol configuration</param>
        /// <param name="containerGraphicAttributes">Graphic Element attributes</param>
        /// <param name="compiler">Graphic scripts compiler handle</param>
        /// <param name="attributes">Stores default value of each attribute.Javascript data is appended based on Attribute data type here.
        /// In normal graphics for elements in hmiattrmap.js this same data is in VariableDataBuffer</param>
        /// <param name="errorList">contains list of errors if any.</param>
        /// <returns>whether any error was occured while generating compiled script of the Scriptable Element attributes</returns>
        public bool Compile(bool isObjectSymbolConfiguration,
                            aaGraphicAttributesDeprecated containerGraphicAttributes,
                            aaExpressionClientScriptCompiler compiler,
                            ArrayList attributes, 
                            ArrayList errorList)
        {
            // Every attribute is compiled even after a failure, so errorList collects all messages
            // rather than only the first.
            string errorMsg = null;
            bool hasError = false;
            
            foreach (aaGraphicAttributeDeprecated attribute in InnerList)
            {
                // This collection is passed as the sibling set, and containerGraphicAttributes is
                // passed as the container's set.
                if (!attribute.Compile(isObjectSymbolConfiguration, 
                                       this, 
                                       containerGraphicAttributes,
                                       compiler, 
                                       attributes, 
                                       out errorMsg))
                {
                    hasError = true;
                    
                    // errorList may be null. Failures are still counted in the return value.
                    if (errorList != null)
                    {
                        //we use an arraylist to pass the error so that we can concatenate the errors abailable from other attributes too.
                        errorList.Add(errorMsg);         //all error messages will be concatenated at the end and will be available thru Element's error message
                    }
                }
            }

            // True means at least one attribute failed to compile. It does not mean success.
            return hasError;
        }
        #endregion       
        #region XML support methods (serialization)
        /// <summary>
        /// Do the actual saving of the Graphic Attributes in the General format.
        /// </summary>
        /// <param name="doc">The XML document.</param>
        /// <param name="nodeIn">The node where this setting will be saved to.</param>
        /// <param name="eFormat">Format-control bit mask</param>
        public virtual void Save(
                    XmlDocument doc,
                    XmlNode     nodeIn,
                    aaXMLFormat eFormat)
        {
            XmlNode nodeThis = nodeIn;

            // A null document or node writes nothing.
            if (doc == null ||
                nodeThis == null)
                return;

            // Strip off all of the extra localization stuff, if necessary
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
            {
                // When nodeIn is already named GraphicAttributes, children are written into it.
                // Otherwise a GraphicAttributes child is created under it.
                if (nodeIn.Name != NodeName) // write our name if it's different
                    nodeThis = nodeIn.AppendChild(doc.CreateElement(NodeName));

                // Each attribute gets its own GraphicAttribute element in list order. Without the
                // NonLocalizable bit, nothing is written.
                foreach (aaGraphicAttributeDeprecated attr in InnerList)
                {
                    XmlElement elem = doc.CreateElement(m_xmlElement_GraphicAttribute);
                    attr.Save(doc, elem, eFormat);
                    nodeThis.AppendChild(elem);
                }
            }
        }

        /// <summary>
        /// Load the object from the XmlNode
        /// </summary>
        /// <param name="node">The node where this setting will be loaded from.</param>
        /// <param name="graphicVersion">Version of the loaded graphic.</param>
        public virtual void Load(XmlNode node, uint graphicVersion)
        {
            // Version 0 loads nothing and leaves the collection unchanged.
            if (graphicVersion >= 1u)
            {
                LoadLatestVersion(node, graphicVersion);
            }
        }

        private void LoadLatestVersion(XmlNode node, uint graphicVersion)
        {
            if (node == null)
                return;

            // Get count of graphic attributes
            XmlNodeList attrNodes = node.SelectNodes(m_xmlElement_GraphicAttribute);

            // Loop through each graphic attribute in creating it
            foreach (XmlNode attrNode in attrNodes)
            {
                aaGraphicAttributeDeprecated attr = new aaGraphicAttributeDeprecated();
                attr.Load(attrNode, graphicVersion);
                InnerList.Add(attr);
            }
        }
        #endregion
        #region Runtime

        internal virtual void Startup (aaDataSubscriptionManager p_aaSubscriptionManager,
                                       aaGraphicContainer p_aaParentContainer,
                                       aaGraphicContainer p_owningContainer,
                                       aaGraphicElement   p_owningElement,
                                       IMxCallback        p_mxCallback,
                                       string             p_owningObject)
        {
            // The count is read once. Each attribute is started in its own try, so a bad entry
            // does not stop the rest.
            int numGraphicAttributes = InnerList.Count;
            for (int ixGraphicAttribute = 0; ixGraphicAttribute < numGraphicAttributes; ixGraphicAttribute++)
            {
                try
                {
                    aaGraphicAttributeDeprecated aaGraphicAttribute =
                        InnerList[ixGraphicAttribute] as aaGraphicAttributeDeprecated;
                    aaGraphicAttribute.Startup(p_aaSubscriptionManager,
                        p_aaParentContainer,
                        p_owningContainer,
                        p_owningElement,
                        p_mxCallback,
                        p_owningObject);
                }
                catch // do not let garbage in runtime xml file break everything
                {
                }
            }
        }

        internal virtual void Shutdown(aaDataSubscriptionManager p_aaSubscriptionManager)
        {
            // As in Startup, one failing attribute must not stop the others from unsubscribing.
            int numGraphicAttributes = InnerList.Count;
            for (int ixGraphicAttribute = 0; ixGraphicAttribute < numGraphicAttributes; ixGraphicAttribute++)
            {
                try
                {
                    aaGraphicAttributeDeprecated aaGraphicAttribute =
                        InnerList[ixGraphicAttribute] as aaGraphicAttributeDeprecated;
                    aaGraphicAttribute.Shutdown(p_aaSubscriptionManager);
                }
                catch // do not let garbage in runtime xml file break everything
                {
                }
            }
        }

        internal virtual bool GetStatus(ref aaErrorStatus p_aaErrorStatus,
                                        bool p_simple,
                                        string p_hierarchicalName,
                                        string p_owningObjectName,
                                        string p_animationType)
        {
            bool hasStatus = false;

            // Uses |= rather than ||, so every attribute is queried. The result is true if any
            // attribute reported status.
            int numGraphicAttributes = InnerList.Count;
            for (int ixGraphicAttribute = 0; ixGraphicAttribute < numGraphicAttributes; ixGraphicAttribute++)
            {
                try
                {
                    aaGraphicAttributeDeprecated aaGraphicAttribute =
                        InnerList[ixGraphicAttribute] as aaGraphicAttributeDeprecated;
                    hasStatus |= aaGraphicAttribute.GetStatus(ref p_aaErrorStatus,
                        p_simple,
                        p_hierarchicalName,
                        p_owningObjectName,
                        p_animationType);
                }
                catch // do not let garbage in runtime xml file break everything
                {
                }
            }

            return hasStatus;
        }

        internal virtual bool GetExpressionStatus(ref aaExpressionStatus p_aaExpressionStatus,
                                                  bool p_simple, 
                                                  string p_hierarchicalName, 
                                                  string p_owningObjectName, 
                                                  string p_animationType)
        {
            bool hasStatus = false;

            // Same pattern as GetStatus: all attributes are queried and the result is true if any
            // reported.
            int numGraphicAttributes = InnerList.Count;
            for (int ixGraphicAttribute = 0; ixGraphicAttribute < numGraphicAttributes; ixGraphicAttribute++)
            {
                try
                {
                    aaGraphicAttributeDeprecated aaGraphicAttribute =
                        InnerList[ixGraphicAttribute] as aaGraphicAttributeDeprecated;
                    hasStatus |= aaGraphicAttribute.GetExpressionStatus(ref p_aaExpressionStatus,
                        p_simple,
                        p_hierarchicalName,
                        p_owningObjectName,
                        p_animationType);
                }
                catch // do not let garbage in runtime xml file break everything
                {
                }
            }

            return hasStatus;
        }
        #endregion

    }   // end class aaGraphicAttributesDeprecated
}
