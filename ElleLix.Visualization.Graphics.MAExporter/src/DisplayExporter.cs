namespace ElleLix.Visualization.Graphics.MAExporter {
  using System.IO;
  using System.Linq;
  using System.Xml.Linq;
  using ElleLix.Client.ContentHost.Impl;
  using ElleLix.Visualization.Graphics.Common;
  using ElleLix.Visualization.Graphics.Controller;
  using ElleLix.Visualization.Graphics.MACommon;
  using ElleLix.Visualization.Graphics.MAExporter.GraphicElements;
  using ElleLix.Visualization.Graphics.Model;

  /// <summary>
  /// Exports a display: the name after the instance ("hmi!Pump" is Pump.aaDisp in
  /// MAApp.SymbolFilesPath) is read into the graphics model, and each element goes through its
  /// converter, the elements of a group or an embedded symbol into their container's widget, each
  /// with the locator of its place (as the model-access session numbers them). The page is a
  /// "Dialog Screen" div holding the widgets; the task lists the expression locators the
  /// converters subscribed; the XML is the display as read.
  /// </summary>
  public abstract class DisplayExporter : IExporter {
    public ConverterOutput Export(string instanceAndSymbolName) {
      string name = MAApp.GetDisplayFileName(instanceAndSymbolName);
      string fileName = name + ".aaDisp";
      if (!File.Exists(ContentHost.Instance.GetContentPath(fileName)))
        return ConverterOutput.Failed("Display file not found: " + ContentHost.Instance.GetContentPath(fileName));
      IGraphicCacheManager cache = GraphicCacheManager.GetInstance(ContentHost.Instance);
      ElementLocator.ClearSubscribedExpressions();
      using (var display = new DisplayContainer(null)) {
        display.Load(cache, fileName);
        var page = new XElement("div", string.Empty, new XAttribute("data-dojo-type", "Dialog Screen"), new XAttribute("_attr", "{'name':" + ElementConverter.Quote(name) + "}"));
        ConvertElements(display.ElementsManager.Items, null, page);
        var task = new XElement("ScreenTask", new XAttribute("Name", name),
          ElementLocator.GetSubscribedExpressions().Select((locator, id) => new XElement("Expression", new XAttribute("Id", id), locator)));
        return ConverterOutput.Success(cache.GetGraphic(fileName).ToString(), task.ToString(), page.ToString(SaveOptions.DisableFormatting));
      }
    }

    private static void ConvertElements(GraphicElement[] elements, ElementLocator parentLocator, XElement parentWidget) {
      for (int index = 0; index < elements.Length; index++) {
        GraphicElement element = elements[index];
        ElementLocator locator = parentLocator == null ? new ElementLocator(index) : new ElementLocator(parentLocator, index);
        XElement widget = Utility.Converters[element.GraphicType].Convert(element, locator);
        parentWidget.Add(widget);
        if (element.IsContainerElement()) {
          var group = element as GroupElement;
          ConvertElements(group != null ? group.ChildGraphicElements : ((SymbolElement)element).SymbolContainer.ElementsManager.Items, locator, widget);
        }
      }
    }
  }
}
