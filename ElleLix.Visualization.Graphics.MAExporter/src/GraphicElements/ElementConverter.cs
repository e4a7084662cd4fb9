namespace ElleLix.Visualization.Graphics.MAExporter.GraphicElements {
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using System.Xml.Linq;
  using ElleLix.Client.Scripting;
  using ElleLix.Visualization.Graphics.Animator;
  using ElleLix.Visualization.Graphics.CoreTypes;
  using ElleLix.Visualization.Graphics.Model;
  using ElleLix.Visualization.Services.RuntimeData.TableBase;

  /// <summary>
  /// Writes an element as a widget of the page, in the form the web client reads: a div whose
  /// data-dojo-type is the widget kind, with the element's hierarchical name, its position
  /// ({'left','top','right','bottom'}) and rotation matrix, its background, pen and font, its
  /// element style, and _animations, one entry an animation (keyed by its kind), whose
  /// expressions are their locators. Values are written as single-quoted text.
  /// </summary>
  public abstract class ElementConverter : IElementConverter {
    private readonly string widgetType;

    protected ElementConverter(string widgetType) {
      this.widgetType = widgetType;
    }

    public XElement Convert(GraphicElement element, ElementLocator locator) {
      Rect rect = element.BaseRect;
      // The empty text makes <div ...></div>, which an HTML reader takes as closed.
      var widget = new XElement("div", string.Empty, new XAttribute("data-dojo-type", this.widgetType),
        new XAttribute("name", Quote(element.GetHierarchicalName())),
        new XAttribute("position", Json("left", Number(rect.X), "top", Number(rect.Y), "right", Number(rect.X + rect.Width), "bottom", Number(rect.Y + rect.Height))));
      if (element.RotationMatrix != null)
        widget.Add(new XAttribute("matrix", Quote(element.RotationMatrix.GetMatrixParametersString(0, 0))));
      this.WriteShape(element, widget);
      if (element.FillColor != null)
        widget.Add(new XAttribute("background", Json("style", "Solid", "color", element.FillColor)));
      if (element.LineColor != null || element.LineWeight != 0)
        widget.Add(new XAttribute("pen", Json("color", element.LineColor, "width", NumberOrNone(element.LineWeight))));
      if (element.FontName != null || element.FontSize != 0 || element.TextColor != null)
        widget.Add(new XAttribute("font", Json("name", element.FontName, "sizeInPoints", NumberOrNone(element.FontSize), "fontColor", element.TextColor)));
      if (element.ElementStyleID != 0)
        widget.Add(new XAttribute("elementStyle", Quote(element.ElementStyleID.ToString(CultureInfo.InvariantCulture))));
      var animations = new List<string>();
      Animation[] table = ((AnimationTable)element.OwningContainer.GetTable(TableType.AnimationsTable)).Items;
      for (int index = 0; index < table.Length; index++) {
        if (table[index].GraphicElement == element)
          animations.Add(Quote(char.ToLowerInvariant(table[index].Type.ToString()[0]) + table[index].Type.ToString().Substring(1)) + ":" + AnimationJson(table[index], index, locator));
      }
      if (animations.Count > 0)
        widget.Add(new XAttribute("_animations", "{" + string.Join(",", animations) + "}"));
      return widget;
    }

    /// <summary>
    /// Text as a single-quoted literal: "It's" gives 'It\'s'.
    /// </summary>
    public static string Quote(string text) {
      return "'" + text.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
    }

    /// <summary>
    /// Writes what the widget kind adds to the element's geometry.
    /// </summary>
    protected virtual void WriteShape(GraphicElement element, XElement widget) {
    }

    /// <summary>
    /// The element's control points: [{'x':'10','y':'20'},...].
    /// </summary>
    protected static XAttribute Points(GraphicElement element) {
      return new XAttribute("points", "[" + string.Join(",", element.AbsoluteControlPoints.Select(point => Json("x", Number(point.X), "y", Number(point.Y)))) + "]");
    }

    /// <summary>
    /// The angles an arc, pie or chord spans.
    /// </summary>
    protected static IEnumerable<XAttribute> Angles(GraphicElement element) {
      yield return new XAttribute("startAngle", Quote(Number(element.StartAngle)));
      yield return new XAttribute("sweepAngle", Quote(Number(element.SweepAngle)));
    }

    /// <summary>
    /// The caption and text format of a text.
    /// </summary>
    protected static IEnumerable<XAttribute> Caption(GraphicElement element) {
      var text = element as TextElement;
      if (text == null)
        yield break;
      yield return new XAttribute("caption", Quote(text.Text));
      if (text.TextFormat != null)
        yield return new XAttribute("textFormat", Quote(text.TextFormat));
    }

    /// <summary>
    /// An animation's entry: its expressions as the locators that mark (and subscribe) them ('x'
    /// and 'y' of a point animation, else 'expression'), the format and data type of a value
    /// display or user input, and the action of a push button with the locator that executes it
    /// when the button is released ('idOnUp').
    /// </summary>
    private static string AnimationJson(Animation animation, int animationIndex, ElementLocator locator) {
      var members = new List<string>();
      for (int position = 0; position < animation.ExpressionList.Count; position++) {
        if (animation.ExpressionList[position] >= 0)
          members.AddRange(new[] { animation is PointAnimation ? (position == 0 ? "x" : "y") : "expression", locator.MarkExpression(animation.ExpressionList[position]) });
      }
      var valueDisplay = animation as ValueDisplayAnimation;
      if (valueDisplay != null)
        members.AddRange(new[] { "format", valueDisplay.Format, "dataType", valueDisplay.DataType.ToString() });
      var pushButton = animation as PushButtonAnimation;
      if (pushButton != null)
        members.AddRange(new[] { "action", pushButton.Action.ToString(), "idOnUp", locator.MarkAnimation(((int)TriggerType.OnLeftUp).ToString(CultureInfo.InvariantCulture) + "," + animationIndex.ToString(CultureInfo.InvariantCulture)) });
      return Json(members.ToArray());
    }

    /// <summary>
    /// {'name':'value',...} of name and value pairs; a pair whose value is null is left out.
    /// </summary>
    private static string Json(params string[] pairs) {
      var members = new List<string>();
      for (int index = 0; index + 1 < pairs.Length; index += 2) {
        if (pairs[index + 1] != null)
          members.Add(Quote(pairs[index]) + ":" + Quote(pairs[index + 1]));
      }
      return "{" + string.Join(",", members) + "}";
    }

    private static string Number(double value) {
      return value.ToHtmlDecimal().ToString(CultureInfo.InvariantCulture);
    }

    private static string NumberOrNone(double value) {
      return value == 0 ? null : Number(value);
    }
  }
}
