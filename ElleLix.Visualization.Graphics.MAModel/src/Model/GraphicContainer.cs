namespace ElleLix.Visualization.Graphics.Model
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using ElleLix.Client.CommonCore;
    using ElleLix.Visualization.Graphics.Animator;
    using ElleLix.Visualization.Graphics.Common;
    using ElleLix.Visualization.Services.RuntimeData.ExpressionManager;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// A loaded graphic: its elements, their animations, the expressions those animations take,
    /// the references to element properties and the custom properties. A display file is XML: the
    /// root's children are the elements (tagged by their <see cref="ElementType"/>: Rectangle,
    /// Ellipse, Line, Arc, Button, Text, TextSimple, Group, Symbol, Polygon, AlarmClient, ...; an
    /// element of another tag is left out) and CustomProperty nodes (Name, Expression); an element's
    /// children are its animations (ValueDisplay, UserInput, PushButton, TrendPen, WCC, Custom, with
    /// an Expression attribute, and Point, with an X and a Y one), a group's other children its
    /// elements (a group's TrendPen child is its trend pen element).
    /// An expression is a constant (a number, true or false, or "quoted" text), an element's
    /// property ("Body.StartAngle") or a reference ("connection:Item.Attribute", the default
    /// connection without one, "me." for the owning object).
    /// </summary>
    public class GraphicContainer : Disposable, IDataChange
    {
        private readonly GraphicElementsTable elements = new GraphicElementsTable();
        private readonly AnimationTable animations = new AnimationTable();
        private readonly ExpressionTable expressions = new ExpressionTable();
        private readonly ElementPropertyReferenceTable propertyReferences = new ElementPropertyReferenceTable();
        private readonly Dictionary<string, CustomProperty> customProperties =
            new Dictionary<string, CustomProperty>(StringComparer.OrdinalIgnoreCase);

        private GraphicContainer rootContainer;
        private CultureInfo culture;
        private int nextElementId;

        public GraphicContainer()
        {
        }

        private GraphicContainer(GraphicContainer rootContainer, GraphicElement containerElement)
        {
            this.rootContainer = rootContainer;
            this.ContainerElement = containerElement;
        }

        /// <summary>
        /// Gets the display the graphic belongs to; the container itself for a display.
        /// </summary>
        public GraphicContainer RootContainer
        {
            get { return this.rootContainer ?? this; }
        }

        /// <summary>
        /// Gets the symbol element hosting the graphic; null for a display.
        /// </summary>
        public GraphicElement ContainerElement { get; }

        public GraphicElementsTable ElementsManager
        {
            get { return this.elements; }
        }

        /// <summary>
        /// Gets the culture the animations format values in: the display's, set by SwitchLocale.
        /// </summary>
        public CultureInfo Culture
        {
            get { return this.rootContainer != null ? this.rootContainer.Culture : this.culture ?? CultureInfo.CurrentCulture; }
            protected set { this.culture = value; }
        }

        public ITable GetTable(TableType tableType)
        {
            switch (tableType)
            {
                case TableType.Model_GraphicElementsTable:
                    return this.elements;
                case TableType.Model_ReferencesTable:
                    return this.propertyReferences;
                case TableType.AnimationsTable:
                    return this.animations;
                case TableType.ExpressionTable:
                    return this.expressions;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The custom property of that name (case ignored), or null.
        /// </summary>
        public CustomProperty GetCustomProperty(string name)
        {
            CustomProperty property;
            return this.customProperties.TryGetValue(name, out property) ? property : null;
        }

        /// <summary>
        /// The reference a graphic of the display makes to an item of a data connection.
        /// </summary>
        public virtual Reference GetExternalReference(string reference, GraphicElement element)
        {
            if (this.rootContainer == null)
            {
                throw new InvalidOperationException("A graphic that is not in a display has no data references.");
            }

            return this.rootContainer.GetExternalReference(reference, element);
        }

        /// <summary>
        /// A change of the graphic's data; the display applies the animations it concerns.
        /// </summary>
        public virtual void OnDataChange(ChangePriority priority = ChangePriority.Normal)
        {
            if (this.rootContainer != null)
            {
                this.rootContainer.OnDataChange(priority);
            }
        }

        /// <summary>
        /// An expression of the graphic for <paramref name="owner"/>, from its text.
        /// </summary>
        public Expression CreateExpression(string text, IDataChange owner, GraphicElement element)
        {
            string trimmed = text.Trim();
            DataValue constant = ParseConstant(trimmed);
            if (constant != null)
            {
                return CreateConstantExpression(constant, owner);
            }

            Reference reference;
            GraphicElement target = trimmed.Contains(":") ? null : this.FindElement(trimmed.Substring(0, Math.Max(0, trimmed.LastIndexOf('.'))));
            if (target != null)
            {
                var propertyReference = new ElementPropertyReference(target, trimmed);
                this.propertyReferences.Add(propertyReference);
                reference = propertyReference;
            }
            else
            {
                reference = this.GetExternalReference(trimmed, element);
            }

            var expression = new ReferenceExpression(owner) { Reference = reference, ExpressionVTS = reference.ReferenceVTS };
            reference.RuntimeAddNotification(expression);
            return expression;
        }

        /// <summary>
        /// An expression of a constant value, with a good status.
        /// </summary>
        public static Expression CreateConstantExpression(DataValue value, IDataChange owner)
        {
            return new Expression(owner) { ExpressionVTS = new VTS(value) { Status = StatusHelper.StatusGood, TimestampInternal = DateTime.Now } };
        }

        /// <summary>
        /// Reads the graphic from its definition, in place of what it held; embedded symbols are
        /// read through the cache.
        /// </summary>
        protected void Build(IGraphicCacheManager cache, XElement definition)
        {
            this.elements.Clear();
            this.animations.Clear();
            this.expressions.Clear();
            this.propertyReferences.Clear();
            this.customProperties.Clear();
            this.nextElementId = 0;
            var created = new List<Animation>();
            var propertyNodes = new List<XElement>();
            foreach (XElement node in definition.Elements())
            {
                if (node.Name.LocalName == "CustomProperty")
                {
                    string name = (string)node.Attribute("Name");
                    this.customProperties[name] = new CustomProperty(name);
                    propertyNodes.Add(node);
                }
                else
                {
                    GraphicElement element = this.CreateElement(cache, node, null, created);
                    if (element != null)
                    {
                        this.elements.Add(element);
                    }
                }
            }

            // Expressions come after every element exists, so that they can name any element's property.
            foreach (Animation animation in created)
            {
                foreach (string text in animation.ExpressionTexts)
                {
                    // An expression the animation does not have is -1.
                    animation.ExpressionList.Add(text == null ? -1 : this.expressions.Add(this.CreateExpression(text, animation, animation.GraphicElement)));
                }
            }

            foreach (XElement node in propertyNodes)
            {
                CustomProperty property = this.customProperties[(string)node.Attribute("Name")];
                string text = (string)node.Attribute("Expression");
                if (text != null)
                {
                    property.Expression = this.CreateExpression(text, property, this.ContainerElement);
                }
            }
        }

        /// <summary>
        /// Applies the graphic's animations to their elements, and those of its embedded symbols:
        /// all of them, or only those whose data changed.
        /// </summary>
        protected void ApplyAnimations(bool onlyChanged)
        {
            foreach (Animation animation in this.animations.Items)
            {
                if (animation.TakeChanged() || !onlyChanged)
                {
                    animation.Apply();
                }
            }

            foreach (SymbolElement symbol in this.AllElements().OfType<SymbolElement>())
            {
                symbol.SymbolContainer.ApplyAnimations(onlyChanged);
            }
        }

        /// <summary>
        /// The expressions of the graphic and of its embedded symbols.
        /// </summary>
        protected IEnumerable<Expression> AllExpressions()
        {
            return this.expressions.Items
                .Concat(this.customProperties.Values.Select(property => property.Expression).Where(expression => expression != null))
                .Concat(this.AllElements().OfType<SymbolElement>().SelectMany(symbol => symbol.SymbolContainer.AllExpressions()));
        }

        private static DataValue ParseConstant(string text)
        {
            int integer;
            double number;
            bool boolean;
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
            {
                return new DataValue(text.Substring(1, text.Length - 2));
            }

            if (bool.TryParse(text, out boolean))
            {
                return new DataValue(boolean);
            }

            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer))
            {
                return new DataValue(integer);
            }

            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return new DataValue(number);
            }

            return null;
        }

        private static GraphicElement NewElement(XElement node)
        {
            string tag = node.Name.LocalName;
            switch (tag)
            {
                case "Group":
                    return new GroupElement(node);
                case "Symbol":
                    return new SymbolElement(node);
                case "Text":
                    return new TextElement(node);
                case "TextSimple":
                    return new TextElement(ElementType.TextSimple, node);
                case "AlarmClient":
                    return new AlarmClientElement(node);
                case "Calendar":
                    return new CalendarElement(node);
                case "EditBox":
                    return new EditBoxElement(node);
                case "ComboBox":
                    return new ComboBoxElement(node);
                case "ListBox":
                    return new ListBoxElement(node);
                case "DateTimePicker":
                    return new DateTimePickerElement(node);
            }

            ElementType type;
            if (!Enum.TryParse(tag, out type))
            {
                ElleLix.Diagnostics.Logger.LogWarning("Unknown graphic element " + tag + " " + (string)node.Attribute("Name") + " is left out.");
                return null;
            }

            return new GraphicElement(type, node);
        }

        private GraphicElement CreateElement(IGraphicCacheManager cache, XElement node, GroupElement parent, List<Animation> created)
        {
            GraphicElement element = NewElement(node);
            if (element == null)
            {
                return null;
            }

            element.ElementID = this.nextElementId++;
            element.OwningContainer = this;
            element.Parent = parent;

            var children = new List<GraphicElement>();
            foreach (XElement child in node.Elements())
            {
                Animation animation = element is GroupElement && Enum.IsDefined(typeof(ElementType), child.Name.LocalName) ? null : Animation.Create(child);
                if (animation != null)
                {
                    animation.GraphicElement = element;
                    this.animations.Add(animation);
                    created.Add(animation);
                }
                else if (element is GroupElement)
                {
                    GraphicElement childElement = this.CreateElement(cache, child, (GroupElement)element, created);
                    if (childElement != null)
                    {
                        children.Add(childElement);
                    }
                }
                else
                {
                    throw new FormatException("Unknown animation of " + element.Name + ": " + child.Name.LocalName);
                }
            }

            var group = element as GroupElement;
            if (group != null)
            {
                group.SetChildren(children.ToArray());
            }

            var symbol = element as SymbolElement;
            if (symbol != null)
            {
                var symbolContainer = new GraphicContainer(this.RootContainer, symbol);
                symbolContainer.Build(cache, cache.GetGraphic(symbol.SymbolName + ".aaDisp"));
                symbol.SymbolContainer = symbolContainer;
            }

            return element;
        }

        private IEnumerable<GraphicElement> AllElements()
        {
            var pending = new Stack<GraphicElement>(this.elements.Items);
            while (pending.Count > 0)
            {
                GraphicElement element = pending.Pop();
                yield return element;
                var group = element as GroupElement;
                if (group != null)
                {
                    foreach (GraphicElement child in group.ChildGraphicElements)
                    {
                        pending.Push(child);
                    }
                }
            }
        }

        private GraphicElement FindElement(string name)
        {
            return this.AllElements().FirstOrDefault(element => string.Equals(element.HierarchicalNameRelativeToHostingSymbol, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
