/*
 * Converts a group screen object into its DOM node and then converts each child object into the
 * group's inner container element. Convert clears the child list, lets the base conversion build
 * the group's node, and then passes ContainerNode to ScreenObjectConverter.ConvertElement as the
 * parent for every child. The child loop therefore needs HookDom to have found ContainerNode by
 * the time base.Convert returns. The outer node and the container are both positioned absolutely
 * in px. ApplyMatrix combines a translation to the group's origin with the object's own matrix
 * before writing a transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ScreenDataContracts.SvgGenerator.Library;
namespace ScreenDataContracts.SvgGenerator.Library
{
    class Group: Base<GroupType>
    {
        protected override string TemplateId { get { return "viewer_object_Group"; } }
        /// <summary>
        /// Holds only the converters that came back non-null for this group's children, in the
        /// order of ObjectsList.
        /// </summary>
        private IList<IScreenObjectConverter> Children { get; set; }
        protected XmlElement ContainerNode { get; set; }

        public override XmlNode[] Convert(ObjectBase obj, XmlDocument doc, SvgHelper svgHelper, CssHelper cssHelper, uint engine = 1)
        {
            // A new list on each call, so a repeated Convert does not keep converters from an
            // earlier call.
            Children = new List<IScreenObjectConverter>();
            XmlNode[] retval = base.Convert(obj, doc, svgHelper, cssHelper, engine);
            // The cast throws InvalidCastException if Object is not a SymbolType. A null
            // ObjectsList just means the group has no children.
            var symbolObject = (SymbolType)Object;
            if (symbolObject.ObjectsList != null)
            {
                foreach (var childObj in symbolObject.ObjectsList)
                {
                    // Each child is built under ContainerNode rather than the outer DomNode, so
                    // the child nodes sit inside the group's container.
                    IScreenObjectConverter converted = ScreenObjectConverter.ConvertElement(childObj, doc, ContainerNode,
                        svgHelper, cssHelper, engine);

                    if (converted != null)
                    {
                        Children.Add(converted);
                    }
                }
            }

            OnStartupAdditional();

            return retval;
        }

        protected override void HookDom(XmlElement domNode)
        {
            // Keeps the first element with id "containerNode" in the template as the parent for
            // every child node.
            var elementsWithId = ScreenObjectFactory.QuerySelectorAll(domNode, "#containerNode");
            ContainerNode = elementsWithId[0];
        }

        protected override void BuildRenderingInitializer()
        {
            // Reads .Value on all four position and size attributes, so these must be set for a
            // group.
            GuiHelper.SetPosition(DomNode, "absolute");
            GuiHelper.SetLeft(DomNode, ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value) + "px");
            GuiHelper.SetTop(DomNode, ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value) + "px");
            GuiHelper.SetWidth(DomNode, ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value) + "px");
            GuiHelper.SetHeight(DomNode, ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value) + "px");
            GuiHelper.SetPosition(ContainerNode, "absolute");

            // For every engine except Ellelix the container gets the group's size; under
            // Ellelix only its position is set.
            if (Engine != EngineTypes.Ellelix)
            {
                GuiHelper.SetWidth(ContainerNode, ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value) + "px");
                GuiHelper.SetHeight(ContainerNode, ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value) + "px");
            }
        }

        private void OnStartupAdditional()
        {
            if (string.IsNullOrEmpty(Object.Matrix))
            {
                for (int i = 0; i < Children.Count; i++)
                {
                }
            }
        }

        /// <summary>
        /// Builds the origin matrix as a pure translation, by the given origin or else by the
        /// negative of Position.left and Position.top. It multiplies that by the parsed six-item
        /// matrix and writes the product as a CSS-style matrix(...) transform. Strings with fewer
        /// than six items are ignored.
        /// </summary>
        protected override void ApplyMatrix(string strMatrix, double? originX, double? originY, bool useNewMatrix = false)
        {
            string[] matrixItem = strMatrix.Split(',');

            // [0]scaleX, [1]skewY, [2]skewX, [3]scaleY, [4]moveX, [5]moveY
            if (matrixItem.Length >= 6)
            {
                // Parses every comma-separated item with EnglishCulture, so '.' is the decimal
                // point. A non-numeric item makes double.Parse throw FormatException.
                double[] pMatrixSubsequent = matrixItem.Select(str => double.Parse(str.Trim(), ScreenObjectFactory.EnglishCulture)).ToArray();
                double pMatrixOriginX = originX ?? -1 * Object.Position.left;
                double pMatrixOriginY = originY ?? -1 * Object.Position.top;

                double[] pMatrixOrigin = { 1, 0, 0, 1, pMatrixOriginX, pMatrixOriginY };

                var pMatrix = SvgHelper.MultiplyMatrix(pMatrixOrigin, pMatrixSubsequent);
                // An identity product would not move anything, so no transform is written in that
                // case.
                if (!ScreenObjectFactory.IsMatrixIdentity(pMatrix))
                {
                    GuiHelper.ApplyTransform(
                        DomNode,
                        new List<string[]>
                        {
                            new[] {"matrix", "(" + ScreenObjectFactory.ToHtmlString(pMatrix[0]) + "," + ScreenObjectFactory.ToHtmlString(pMatrix[1]) + "," + ScreenObjectFactory.ToHtmlString(pMatrix[2]) + "," + ScreenObjectFactory.ToHtmlString(pMatrix[3]) + "," + ScreenObjectFactory.ToHtmlString(pMatrix[4]) + "," + ScreenObjectFactory.ToHtmlString(pMatrix[5]) + ")"}
                        });
                }
            }
        }
    }
}
