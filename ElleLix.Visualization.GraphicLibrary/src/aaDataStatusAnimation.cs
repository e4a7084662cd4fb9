/*
 * Shows on a status element the worst data quality and status among the data it watches. The
 * watched data are this animation's own expressions plus every expression of every animation on
 * the associated elements, which are kept as names and looked up again in the status element's
 * container on each evaluation. Evaluate ranks each data source status and remembers the worst
 * one, and Apply hands it to the status element and redraws it. Only the animation's own
 * expressions are subscribed here. Both the binary and the XML forms store the expressions first
 * and then the element names.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// The animation of a status element: it watches the data of its own expressions and of the
    /// animations of the elements it is associated with (by name, in the status element's
    /// container), and shows the worst quality and status among them on the status element.
    /// </summary>
    public class aaDataStatusAnimation : aaAnimation
    {
        private const string m_xmlElement_Expression = "Expression";
        private const string m_xmlElement_Element = "GraphicElement";

        /// <summary>
        /// Starts as an empty array so Length, foreach and Save work before any configuration
        /// without null checks.
        /// </summary>
        private aaExpression[] m_expressions = new aaExpression[0];
        /// <summary>
        /// Holds element names, not elements; GraphicList turns them into elements each time it is
        /// read.
        /// </summary>
        private ArrayList m_associatedGraphicElements = new ArrayList();
        /// <summary>
        /// One table reused by every read of GraphicList, so a caller holding it sees it cleared
        /// and refilled on the next read.
        /// </summary>
        private readonly Hashtable m_graphicList = new Hashtable();
        /// <summary>
        /// Until Evaluate finds a status, the status element is given Initializing quality with an
        /// Ok status.
        /// </summary>
        private aaDataSourceValueStatus m_status = new aaDataSourceValueStatus();

        internal aaDataStatusAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            m_animationDataType = aaAnimationDataType.Discrete;
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.DataStatus; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("DataStatusAnimation"); }
        }

        public override aaExpression[] Expressions
        {
            get { return m_expressions; }
        }

        public int ExpressionCount
        {
            get { return m_expressions.Length; }
        }

        /// <summary>
        /// The names of the elements whose data is watched too.
        /// </summary>
        public ArrayList AssociatedGraphicElements
        {
            get { return m_associatedGraphicElements; }
        }

        /// <summary>
        /// The associated elements by name, as found in the status element's container.
        /// </summary>
        public Hashtable GraphicList
        {
            get
            {
                // The table is rebuilt on every read, so an element that was removed or renamed
                // drops out and a new element with a listed name is picked up.
                m_graphicList.Clear();
                aaGraphicContainer container = m_graphicElement != null ? m_graphicElement.OwningContainer : null;
                if (container != null)
                {
                    foreach (aaGraphicElement element in container)
                    {
                        // If the container holds two elements with the same listed name, only the
                        // first one found is kept; the ContainsKey check keeps Add from throwing
                        // on the second.
                        if (m_associatedGraphicElements.Contains(element.Name) && !m_graphicList.ContainsKey(element.Name))
                            m_graphicList.Add(element.Name, element);
                    }
                }
                return m_graphicList;
            }
        }

        /// <summary>
        /// Takes the first count expressions and the names of the associated elements.
        /// </summary>
        public void SetExpressions(int count, aaExpression[] expressions, ArrayList graphicElements)
        {
            // count must not exceed expressions.Length, or the copy throws; expressions past count
            // are ignored, and a count of 0 leaves no expressions.
            aaExpression[] taken = new aaExpression[count];
            for (int i = 0; i < count; i++)
                taken[i] = expressions[i];
            m_expressions = taken;
            // The caller's list is copied, so changing it later does not change the associations;
            // null gives an empty list.
            m_associatedGraphicElements = graphicElements != null ? new ArrayList(graphicElements) : new ArrayList();
            MarkContainerAsModified();
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaDataStatusAnimation(m_graphicElement);
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            m_expressions = new aaExpression[0];
            m_associatedGraphicElements = new ArrayList();
        }

        internal override void Startup(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicContainer aaParentContainer,
                                       aaGraphicContainer aaOwningContainer, aaGraphicElement aaOwningElement, string owningObject)
        {
            // The associated elements' expressions are not subscribed here; their data arrives
            // only through their own animations' subscriptions.
            if (IsActive)
                StartupExpressions(m_expressions, this, aaSubscriptionManager, aaParentContainer, aaOwningContainer, aaOwningElement, owningObject);
        }

        internal override void Shutdown(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicElement aaOwningElement)
        {
            // Shutdown does not check IsActive the way Startup does.
            ShutdownExpressions(m_expressions, aaSubscriptionManager, aaOwningElement);
        }

        /// <summary>
        /// Finds the worst quality and status of the watched data: bad before uncertain before
        /// initializing before good, and a status other than Ok counts as bad.
        /// </summary>
        public override aaDataValueUpdateStatus Evaluate()
        {
            aaDataSourceValueStatus worst = null;
            // A rank of -1 lets the first non-null status, whose rank is at least 0, become the
            // worst so far.
            int worstRank = -1;
            foreach (aaExpression expression in WatchedExpressions())
            {
                if (expression == null || expression.DataSourceValueStatus == null)
                    continue;
                foreach (aaDataSourceValueStatus status in expression.DataSourceValueStatus)
                {
                    int rank = Rank(status);
                    // Because the comparison is strict, the first status of a rank stays. For
                    // example, good (0), uncertain (2), bad (3) and a second bad (3) leave the
                    // first bad status.
                    if (status != null && rank > worstRank)
                    {
                        worst = status;
                        worstRank = rank;
                    }
                }
            }
            // If nothing was watched or no status was found, m_status keeps its last value and
            // nothing is applied.
            if (worst == null)
                return aaDataValueUpdateStatus.NoChange;
            m_status = worst;
            return aaDataValueUpdateStatus.Updated;
        }

        private IEnumerable WatchedExpressions()
        {
            // Own expressions come first, so on equal rank they win over the associated elements'
            // expressions. Entries from other animations may be null; Evaluate skips them.
            ArrayList expressions = new ArrayList(m_expressions);
            foreach (aaGraphicElement element in GraphicList.Values)
            {
                foreach (aaAnimation animation in element.Animations.Values)
                    expressions.AddRange(animation.Expressions);
            }
            return expressions;
        }

        private static int Rank(aaDataSourceValueStatus status)
        {
            if (status == null)
                return -1;
            // A status category other than Ok ranks as bad even when the quality is good, so
            // Pending with good quality gives 3.
            if (status.Quality.IsBad || status.Status.Category != aaDataStatusCategory.Ok)
                return 3;
            if (status.Quality.IsUncertain)
                return 2;
            // Initializing ranks above good, so a value still arriving outranks one that has
            // arrived.
            return status.Quality.IsInitializing ? 1 : 0;
        }

        public override void Apply()
        {
            aaStatus statusElement = m_graphicElement as aaStatus;
            // On an element that is not an aaStatus, the evaluated status is never shown.
            if (statusElement == null)
                return;
            statusElement.DataStatus = m_status;
            statusElement.Invalidate();
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            // The layout is the expression count, the expressions, the name count, then the names;
            // Load reads in this same order.
            w.Write(m_expressions.Length);
            foreach (aaExpression expression in m_expressions)
                expression.Save(w);
            w.Write(m_associatedGraphicElements.Count);
            foreach (string name in m_associatedGraphicElements)
                w.Write(name);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_expressions = new aaExpression[r.ReadInt32()];
            for (int i = 0; i < m_expressions.Length; i++)
                m_expressions[i] = new aaExpression(r, graphicVersion, compiledBinaries);
            m_associatedGraphicElements = new ArrayList();
            int count = r.ReadInt32();
            for (int i = 0; i < count; i++)
                m_associatedGraphicElements.Add(r.ReadString());
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            // The base part is written in every format, but the expressions and names are written
            // only when NonLocalizable is set; a Load from XML without them leaves both empty.
            if (doc == null || node == null || (eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            foreach (aaExpression expression in m_expressions)
                SaveExpression(doc, node, m_xmlElement_Expression, expression, eFormat);
            foreach (string name in m_associatedGraphicElements)
                AppendValue(doc, node, m_xmlElement_Element, name);
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null)
                return;
            ArrayList expressions = new ArrayList();
            foreach (XmlNode expressionNode in node.SelectNodes(m_xmlElement_Expression))
            {
                aaExpression expression = new aaExpression();
                expression.Load(expressionNode, graphicVersion);
                expressions.Add(expression);
            }
            // ToArray with a type gives a real aaExpression[], so the cast is valid; with no
            // Expression nodes it gives an empty array rather than null.
            m_expressions = (aaExpression[])expressions.ToArray(typeof(aaExpression));
            m_associatedGraphicElements = new ArrayList();
            foreach (XmlNode elementNode in node.SelectNodes(m_xmlElement_Element))
                m_associatedGraphicElements.Add(elementNode.InnerText);
        }

        public override void Dispose()
        {
            // The expressions are disposed before the base part is disposed.
            foreach (aaExpression expression in m_expressions)
                expression.Dispose();
            base.Dispose();
        }
    }
}
