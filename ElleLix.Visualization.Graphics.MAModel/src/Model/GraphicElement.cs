namespace ElleLix.Visualization.Graphics.Model
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.Animator;
    using ElleLix.Visualization.Graphics.Common;
    using ElleLix.Visualization.Graphics.CoreTypes;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// An element of a graphic, read from its node in the display file: Name, X, Y, Width, Height,
    /// Angle (degrees), StartAngle, SweepAngle, Style, Points ("x,y x,y") for elements drawn
    /// through points, and its look: FillColor, LineColor, LineWeight, TextColor, FontName and
    /// FontSize. The element's renderer is told of its changes.
    /// </summary>
    public class GraphicElement
    {
        private IElementRender render;

        public GraphicElement(ElementType graphicType, XElement node)
        {
            this.GraphicType = graphicType;
            this.Name = (string)node.Attribute("Name") ?? string.Empty;
            this.BaseRect = new Rect(Number(node, "X"), Number(node, "Y"), Number(node, "Width"), Number(node, "Height"));
            this.Angle = Number(node, "Angle");
            this.StartAngle = Number(node, "StartAngle");
            this.SweepAngle = Number(node, "SweepAngle");
            this.ElementStyleID = (int)Number(node, "Style");
            this.FillColor = (string)node.Attribute("FillColor");
            this.LineColor = (string)node.Attribute("LineColor");
            this.LineWeight = Number(node, "LineWeight");
            this.TextColor = (string)node.Attribute("TextColor");
            this.FontName = (string)node.Attribute("FontName");
            this.FontSize = Number(node, "FontSize");
            this.ElementStatus = int.MaxValue;
            string points = (string)node.Attribute("Points");
            this.AbsoluteControlPoints = points == null
                ? new List<Point> { this.BaseRect.Location }
                : points.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(point => point.Split(','))
                    .Select(xy => new Point(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture)))
                    .ToList();
        }

        public int ElementID { get; internal set; }

        public string Name { get; }

        public ElementType GraphicType { get; }

        public GraphicContainer OwningContainer { get; internal set; }

        /// <summary>
        /// Gets the group the element is in; null for a top-level element.
        /// </summary>
        public GroupElement Parent { get; internal set; }

        public Rect BaseRect { get; protected set; }

        public double XA
        {
            get { return this.BaseRect.X; }
        }

        public double YA
        {
            get { return this.BaseRect.Y; }
        }

        public double Angle { get; }

        public double StartAngle { get; }

        public double SweepAngle { get; }

        public ICollection<Point> AbsoluteControlPoints { get; }

        /// <summary>
        /// Gets the element's style; 0 for none.
        /// </summary>
        public int ElementStyleID { get; }

        /// <summary>
        /// Gets the colour the element is filled with ("#RRGGBB"); null for none.
        /// </summary>
        public string FillColor { get; }

        /// <summary>
        /// Gets the colour of the element's line; null for none.
        /// </summary>
        public string LineColor { get; }

        /// <summary>
        /// Gets the width of the element's line; 0 for none.
        /// </summary>
        public double LineWeight { get; }

        /// <summary>
        /// Gets the colour of the element's text; null for none.
        /// </summary>
        public string TextColor { get; }

        /// <summary>
        /// Gets the font of the element's text; null for none.
        /// </summary>
        public string FontName { get; }

        /// <summary>
        /// Gets the size of the element's font in points; 0 for none.
        /// </summary>
        public double FontSize { get; }

        /// <summary>
        /// Gets a value indicating whether the element is a Windows common control.
        /// </summary>
        public bool IsCommonControl
        {
            get
            {
                switch (this.GraphicType)
                {
                    case ElementType.CheckBox:
                    case ElementType.ComboBox:
                    case ElementType.ListBox:
                    case ElementType.RadioButton:
                    case ElementType.EditBox:
                    case ElementType.CalendarElement:
                    case ElementType.DateTimePickerElement:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the element's container holds animations of it.
        /// </summary>
        public bool HasAnimations
        {
            get
            {
                return this.OwningContainer != null
                    && ((AnimationTable)this.OwningContainer.GetTable(TableType.AnimationsTable)).Items.Any(animation => animation.GraphicElement == this);
            }
        }

        /// <summary>
        /// Gets the quality status the element shows; Int32.MaxValue for none.
        /// </summary>
        public int ElementStatus { get; private set; }

        /// <summary>
        /// Gets the rotation about the element's centre; null when the element is not rotated.
        /// </summary>
        public Matrix RotationMatrix
        {
            get
            {
                if (this.Angle == 0)
                {
                    return null;
                }

                double radians = this.Angle * Math.PI / 180;
                double cos = Math.Cos(radians);
                double sin = Math.Sin(radians);
                double centerX = this.BaseRect.X + (this.BaseRect.Width / 2);
                double centerY = this.BaseRect.Y + (this.BaseRect.Height / 2);
                return new Matrix(cos, sin, -sin, cos, centerX - (cos * centerX) + (sin * centerY), centerY - (sin * centerX) - (cos * centerY));
            }
        }

        /// <summary>
        /// Gets the object rendering the element; null before a renderer was added.
        /// </summary>
        public object GetRenderElement
        {
            get { return this.render != null ? this.render.GetRenderElement : null; }
        }

        /// <summary>
        /// Gets the element's name with the groups it is in: "Group1.Rect2".
        /// </summary>
        public string HierarchicalNameRelativeToHostingSymbol
        {
            get { return this.Parent != null ? this.Parent.HierarchicalNameRelativeToHostingSymbol + "." + this.Name : this.Name; }
        }

        /// <summary>
        /// The element's name from the display through the symbols hosting it: "Symbol1.Group1.Rect2".
        /// </summary>
        public string GetHierarchicalName()
        {
            GraphicElement host = this.OwningContainer != null ? this.OwningContainer.ContainerElement : null;
            return host != null ? host.GetHierarchicalName() + "." + this.HierarchicalNameRelativeToHostingSymbol : this.HierarchicalNameRelativeToHostingSymbol;
        }

        /// <summary>
        /// The name scripts reference the element by; the same as <see cref="GetHierarchicalName"/>.
        /// </summary>
        public string GetHierarchyNameForScript()
        {
            return this.GetHierarchicalName();
        }

        /// <summary>
        /// The references the expressions of the element's container make to its properties: "Body.Width".
        /// </summary>
        public string[] GetAllSubscribedProperties()
        {
            if (this.OwningContainer == null)
            {
                return new string[0];
            }

            return ((ElementPropertyReferenceTable)this.OwningContainer.GetTable(TableType.Model_ReferencesTable)).Items
                .Where(reference => reference.GetGraphicElement() == this)
                .Select(reference => reference.ReferenceString)
                .ToArray();
        }

        public void AddElementRender(IElementRender elementRender)
        {
            this.render = elementRender;
        }

        /// <summary>
        /// Tells the renderer of a change of the element.
        /// </summary>
        public void NotifyRender(ElementPropertyIdentity change)
        {
            if (this.render != null)
            {
                this.render.ElementChanged(RenderFrequency.OnDataChange, change);
            }
        }

        public void SetTransitoryStatus(int status)
        {
            this.ElementStatus = status;
            this.NotifyRender(ElementPropertyIdentity.StatusQuality);
        }

        public Rect GetRenderRect()
        {
            return this.BaseRect;
        }

        public Matrix GetRendererMatrix(bool includeParent)
        {
            return this.RotationMatrix;
        }

        /// <summary>
        /// The point relative to the element's top left corner.
        /// </summary>
        public Point? GetRelativePoint(Point point)
        {
            return new Point(point.X - this.BaseRect.X, point.Y - this.BaseRect.Y);
        }

        /// <summary>
        /// A rotated element's renderer follows its matrix; every renderer follows its rectangle.
        /// </summary>
        public void IsRequireMatrixOrRectChanged(out bool matrixChanged, out bool rectChanged)
        {
            matrixChanged = this.Angle != 0;
            rectChanged = true;
        }

        public bool IsRequireStyleOrStatusChanged()
        {
            return true;
        }

        /// <summary>
        /// The value of a property by name (case ignored); null for a property the element does not have.
        /// </summary>
        public virtual object GetPropertyValue(string propertyName)
        {
            switch (propertyName.ToUpperInvariant())
            {
                case "X": return this.BaseRect.X;
                case "Y": return this.BaseRect.Y;
                case "WIDTH": return this.BaseRect.Width;
                case "HEIGHT": return this.BaseRect.Height;
                case "ANGLE": return this.Angle;
                case "STARTANGLE": return this.StartAngle;
                case "SWEEPANGLE": return this.SweepAngle;
                default: return null;
            }
        }

        public override string ToString()
        {
            return this.GetType().Name + " " + this.Name;
        }

        private static double Number(XElement node, string name)
        {
            string text = (string)node.Attribute(name);
            return text == null ? 0 : double.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
