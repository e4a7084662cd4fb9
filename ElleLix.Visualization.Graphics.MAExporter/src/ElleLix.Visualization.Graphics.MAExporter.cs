/*
 * Helpers and shared state for exporting graphic elements. Utility rewrites script, expression and
 * number-format text, hashes bytes to hex, loads XML, round-trips JSON, classifies elements, and
 * holds static tables that map each element type to a converter and a compatibility object.
 * ConvertResult and ConverterOutput carry a succeed or failed state, plus the generated XML, MSRC
 * and HSMA text on success. ElementLocator turns a chain of child indexes into position strings,
 * and every locator adds to one static list of subscribed expressions until it is cleared.
 * ExporterFactory is a lazily built single instance that picks and caches an exporter by the
 * prefix of a name.
 */
using System;
using System.IO;
using System.Linq;

namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// Static helpers plus process-wide registries; every field here is static, so any change to the
  /// dictionaries is seen by all callers.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public static class Utility {
    public static string ShortcutKeys { get; set; }
    /// <summary>
    /// Replaces the fixed prefix with the literal text "Empty" and turns "==" into "=". A null
    /// expression throws on the first Replace, unlike ParseScript, which guards against null.
    /// </summary>
    public static string ParseExpression(string expression) {
      return expression.Replace("InTouch:", "Empty").Replace("==", "=");
    }
    /// <summary>
    /// Returns the literal "Empty" for null input. Replacement order matters: "endif;" is turned
    /// into "End If" before every remaining ";" becomes "Empty". For example, "if a==1 then b;
    /// endif;" yields "if a=1 then bEmpty End If". Reversing the order would break up "endif;"
    /// first.
    /// </summary>
    public static string ParseScript(string script) {
      if (script == null)
        return "Empty";
      return script.Replace("InTouch:", "$").Replace("==", "=").Replace("endif;", "End If").Replace(";", "Empty");
    }
    /// <summary>
    /// Returns the 16-byte MD5 of data as 32 uppercase hex characters. Any failure, including a
    /// null array, is rethrown as EncryptFailsException carrying only the original message.
    /// </summary>
    public static string MD5Encryption(byte[] data) {
      try {
        var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hash = md5.ComputeHash(data);
        md5.Clear();
        var sb = new System.Text.StringBuilder();
        foreach (byte b in hash)
          sb.Append(b.ToString("X", System.Globalization.CultureInfo.CurrentCulture).PadLeft(2, '0'));
        return sb.ToString().ToUpper(System.Globalization.CultureInfo.CurrentCulture);
      }
      catch (System.Exception exception) {
        throw new ElleLix.Visualization.Graphics.MAExporter.Exceptions.EncryptFailsException("MD5Encryption() fail,error:" + exception.Message);
      }
    }
    /// <summary>
    /// Rewrites a number format so that each "#." part has zeros after the point and the whole
    /// result ends with "#". Null or empty input returns String.Empty unchanged.
    /// </summary>
    public static string TransformStringFormat(string format) {
      string formats = System.String.Empty;
      if (!String.IsNullOrEmpty(format)) {
        // Parts are split on the literal text "Empty" and later rejoined with single spaces.
        format.Split(new string[] {
          "Empty"
        }, System.StringSplitOptions.None).ToList().ForEach(p => {
          // Only parts containing "#." are rewritten; other parts are copied as they are.
          if (p.IndexOf("#.", StringComparison.Ordinal) > -1) {
            int index = p.IndexOf("#.", StringComparison.Ordinal);
            // Keeps text up to and including the first "#." and fills the rest of the original
            // length with zeros. For example, "##.#" becomes "##.0" and "#.##" becomes "#.00".
            p = p.Substring(0, index + 2).PadRight(p.Length, '0');
            // When nothing follows the point, as with "#.", the pad adds no zero, so one is
            // appended to give "#.0".
            if (!p.EndsWith("0", true, System.Globalization.CultureInfo.CurrentCulture))
              p = p.PadRight(p.Length + 1, '0');
          }
          // Each part is followed by a space, including the last, so the trailing space is trimmed
          // below.
          formats += System.String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} ", p);
        });
        if (formats.EndsWith(" ", true, System.Globalization.CultureInfo.CurrentCulture))
          formats = formats.Substring(0, formats.Length - 1);
        // Guarantees a closing "#". Traced: "#.##" → "#.00 " → "#.00" → "#.00#".
        if (!formats.EndsWith("#", StringComparison.CurrentCulture))
          formats = formats + "#";
      }
      return formats;
    }
    /// <summary>
    /// Common method for load xml file.
    /// </summary>
    /// <param name="filePath">The xml file path on disk</param>
    /// <returns>The xmlDocument if Can find xml file or else null</returns>
    public static System.Xml.XmlDocument LoadXML(string filePath) {
      // Stays null when the file does not exist, so callers must check for null rather than expect
      // an exception.
      System.Xml.XmlDocument document = null;
      if (File.Exists(filePath)) {
        document = new System.Xml.XmlDocument();

        // The document is read through an XmlReader with no resolver instead of loading the path
        // directly, so external references are not fetched.
        var myXmlReader = System.Xml.XmlReader.Create(filePath,
        new System.Xml.XmlReaderSettings() {
          XmlResolver = null
        }); //DTD is disabled to prevent XXE vulnerability
        document.Load(myXmlReader);
      }
      return document;
    }
    /// <summary>
    /// Decodes the string as UTF-8 and reads it with DataContractJsonSerializer, so T must be
    /// serializable under data contract rules. A null value throws from GetBytes.
    /// </summary>
    public static T JsonToObject<T>(string value) {
      using (var ms = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(value))) {
        var deSerializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));
        return (T)deSerializer.ReadObject(ms);
      }
    }
    /// <summary>
    /// Serializes with the runtime type of value rather than the declared type, so derived members
    /// are written. A null value throws on GetType.
    /// </summary>
    public static string ObjectToJson(object value) {
      using (var ms = new System.IO.MemoryStream()) {
        // The serializer writes UTF-8 into the memory stream, and the bytes are decoded back into
        // a string below.
        var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(value.GetType());
        serializer.WriteObject(ms, value);
        return System.Text.Encoding.UTF8.GetString(ms.ToArray());
      }
    }
    /// <summary>
    /// Gets a value indicating whether require convert the specified element.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>
    /// If the element require convert is true, otherwise false
    /// </returns>
    public static bool RequireConvertCheckType(this ElleLix.Visualization.Graphics.Model.GraphicElement element) {
      //Extended windows element or html5 widget
      if (element.IsCommonControl
        || element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.AlarmClient
        || element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.TrendClient
        || element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.SqlDataGrid
        || element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.TrendPen
        || element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.Status
        || element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.Image
        || element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.Html5Widget
        || element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.Button
        || element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.TextSimple
        || element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.Text)
        return true;
      // Types not named above, such as shapes, are converted only when the general test in
      // RequireConvert finds animations, subscribed properties or a style.
      return element.RequireConvert();
    }
    /// <summary>
    /// Gets a value indicating whether require convert the specified element.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>
    /// If the element require convert is true, otherwise false
    /// </returns>
    public static bool RequireConvert(this ElleLix.Visualization.Graphics.Model.GraphicElement element) {
      // True if the element has animations, at least one subscribed property, or a non-zero style
      // ID. An element with none of these returns false.
      return element.HasAnimations || element.GetAllSubscribedProperties().Length != 0 || element.ElementStyleID != 0;
    }
    /// <summary>
    /// Determines whether is container element.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>
    /// If the element is container element is true, otherwise false
    /// </returns>
    public static bool IsContainerElement(this ElleLix.Visualization.Graphics.Model.GraphicElement element) {
      // Only Group and EmbeddedSymbol count as containers, and each has its own entry in
      // Converters.
      return element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.Group || element.GraphicType == ElleLix.Visualization.Graphics.Model.ElementType.EmbeddedSymbol;
    }
    /// <summary>
    /// One shared converter instance per element type; the same object is reused for every element
    /// of that type. A type with no entry throws KeyNotFoundException on an indexer lookup, so
    /// lookups for unknown types should use TryGetValue. This public field can be reassigned or
    /// edited by any caller.
    /// </summary>
    public static System.Collections.Generic.IDictionary<ElleLix.Visualization.Graphics.Model.ElementType, ElleLix.Visualization.Graphics.MAExporter.GraphicElements.IElementConverter> Converters = new System.Collections.Generic.Dictionary<ElleLix.Visualization.Graphics.Model.ElementType, ElleLix.Visualization.Graphics.MAExporter.GraphicElements.IElementConverter>() {
      {
        ElleLix.Visualization.Graphics.Model.ElementType.Rectangle, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.RectangleConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.EmbeddedSymbol, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.EmbeddedSymbolConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Text, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.TextBoxConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Button, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.ButtonConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Line, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.LineConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.RoundRect, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.RoundRectangleConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Ellipse, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.EllipseConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.TextSimple, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.TextConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Group, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.GroupConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Polygon, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.PolygonConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Image, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.ImageConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.CheckBox, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.CheckBoxConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.ComboBox, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.ComboBoxConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.ListBox, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.ListBoxConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.RadioButton, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.RadioButtonConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.EditBox, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.EditBoxConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Polyline, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.PolylineConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Pie, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.PieConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Path, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.PathConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.OpenCurve, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.OpenCurveConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.ClosedCurve, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.ClosedCurveConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Arc, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.ArcConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Chord, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.ChordConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.TrendPen, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.TrendPenConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Status, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.StatusElementConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.AlarmClient, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.AlarmControlConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.TrendClient, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.TrendControlConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Calendar, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.CalendarConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.DateTimePicker, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.DateTimePickerConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Html5Widget, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.HTMLWidgetConverter()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.SqlDataGrid, new ElleLix.Visualization.Graphics.MAExporter.GraphicElements.SqlDataGridConverter()
      }
    };
    /// <summary>
    /// Holds a compatibility object for the same 31 element types that Converters covers, one
    /// shared instance per type. An added type needs an entry in both tables to avoid a missing-key
    /// lookup in either.
    /// </summary>
    public static System.Collections.Generic.IDictionary<ElleLix.Visualization.Graphics.Model.ElementType, ICompatibility> Compatibilities = new System.Collections.Generic.Dictionary<ElleLix.Visualization.Graphics.Model.ElementType, ICompatibility> {
      {
        ElleLix.Visualization.Graphics.Model.ElementType.Rectangle, new RectangleCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.EmbeddedSymbol, new EmbeddedSymbolCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Text, new TextBoxCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Button, new ButtonCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Line, new LineCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.RoundRect, new RoundRectangleCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Ellipse, new EllipseCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.TextSimple, new TextCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Group, new GroupCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Polygon, new PolygonCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Image, new ImageCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.CheckBox, new CheckBoxCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.ComboBox, new ComboBoxCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.RadioButton, new RadioButtonCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.EditBox, new EditBoxCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.ListBox, new ListBoxCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Calendar, new CalendarCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.DateTimePicker, new DateTimePickerCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Polyline, new PolylineCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Pie, new PieCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Path, new PathCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.OpenCurve, new OpenCurveCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.ClosedCurve, new ClosedCurveCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Arc, new ArcCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Chord, new ChordCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Status, new StatusCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.TrendClient, new TrendClientCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.TrendPen, new TrendPenCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.AlarmClient, new AlarmClientCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.Html5Widget, new Html5WidgetCompatibility()
      }, {
        ElleLix.Visualization.Graphics.Model.ElementType.SqlDataGrid, new SqlDataGridCompatibility()
      }
    };
    /// <summary>
    /// Starts empty, and nothing in this class adds to it. As a public mutable static field, its
    /// contents are shared by all users in the process.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible")]
    public static System.Collections.Generic.IDictionary<string, string> SQLGridMapping = new System.Collections.Generic.Dictionary<string, string>();
  }
}
namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The constructors are private, so instances come only from Success or Failed. A failed output
  /// leaves all three content properties null.
  /// </summary>
  public class ConverterOutput : ConvertResult {
    public string XmlContent { get; internal set; }
    public string MsrcContent { get; internal set; }
    public string HsmaContent { get; internal set; }
    private ConverterOutput() {
    }
    private ConverterOutput(string message) : base(message) {
    }
    /// <summary>
    /// The base default constructor sets State to Succeed before the three contents are assigned.
    /// </summary>
    public static ConverterOutput Success(string xml, string msrc, string hsma) {
      return new ConverterOutput() {
        XmlContent = xml, MsrcContent = msrc, HsmaContent = hsma
      };
    }
    /// <summary>
    /// Hides ConvertResult.Failed so that callers of this type get a ConverterOutput with State
    /// Failed and the given message.
    /// </summary>
    public static new ConverterOutput Failed(string msg) {
      return new ConverterOutput(msg);
    }
  }
}
namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// The protected constructors tie the state to the factory used: Success gives Succeed with no
  /// message, and Failed gives Failed with a message.
  /// </summary>
  public class ConvertResult {
    protected ConvertResult() {
      this.State = ConvertState.Succeed;
    }
    protected ConvertResult(string message) {
      this.State = ConvertState.Failed;
      this.Message = message;
    }
    public ConvertState State { get; set; }
    public string Message { get; set; }
    /// <summary>
    /// Each read builds a new object, so results are never shared, and changing one's State does
    /// not affect later reads.
    /// </summary>
    public static ConvertResult Success {
      get {
        return new ConvertResult();
      }
    }
    public static ConvertResult Failed(string msg) {
      return new ConvertResult(msg);
    }
  }
}
namespace ElleLix.Visualization.Graphics.MAExporter {
  /// <summary>
  /// Identifies an element by its index path from the root, and formats the tagged locator strings
  /// used for expressions, animations, custom properties and constant values.
  /// </summary>
  public class ElementLocator {
    private readonly ElementLocator parentLocator;
    /// <summary>
    /// Wraps a constant in the form "c=&lt;value&gt;"; for example, "5" becomes "c=&lt;5&gt;".
    /// </summary>
    private string constantValueFormat = "c=<{0}>";
    /// <summary>
    /// A negative index is only logged; the locator is still built with that index.
    /// </summary>
    public ElementLocator(int index) {
      if (index < 0)
        ElleLix.Visualization.Graphics.MACommon.MADiagnostics.LogTrace(DiagnosticsReport.InvalidLocatorIndex);
      Index = index;
      this.parentLocator = null;
    }
    /// <summary>
    /// A null parent is only logged; the locator then behaves like a root and ToString returns just
    /// the index.
    /// </summary>
    public ElementLocator(ElementLocator parentLocator, int index) : this(index) {
      if (parentLocator == null)
        ElleLix.Visualization.Graphics.MACommon.MADiagnostics.LogTrace(DiagnosticsReport.InvalidParentLocator);
      this.parentLocator = parentLocator;
    }
    public int Index { get; private set; }
    private string CurrentLocation { get; set; }
    /// <summary>
    /// Builds the comma-separated path by calling the parent's ToString recursively; for example,
    /// root 2 with child 5 gives "2,5". The path is computed once and cached, which stays correct
    /// because the index and parent are set only in the constructors.
    /// </summary>
    public override string ToString() {
      if (System.String.IsNullOrEmpty(this.CurrentLocation))
        this.CurrentLocation = this.parentLocator == null ? Index.ToString(System.Globalization.CultureInfo.CurrentCulture) : this.parentLocator + "," + Index;
      return this.CurrentLocation;
    }
    public string MarkExpression(int expressionIndex) {
      // For locator "2,5" and expression 7, this gives "s:[2,5],i:[4,7]".
      string locator = System.String.Format(System.Globalization.CultureInfo.CurrentCulture, "s:[{0}],i:[4,{1}]", this, expressionIndex);
      // Only expression locators are recorded in the shared list; the animation and custom
      // property markers are not.
      Subscribe(locator);
      return locator;
    }
    public string MarkAnimation(string value) {
      // Embeds the value as given, without escaping; for example, "s:[2,5],i:[3,Fill]".
      return System.String.Format(System.Globalization.CultureInfo.CurrentCulture, "s:[{0}],i:[3,{1}]", this, value);
    }
    public string MakeConstantValue(string value) {
      return System.String.Format(System.Globalization.CultureInfo.CurrentCulture, this.constantValueFormat, value);
    }
    public string MarkCustomProperty(int customPropertyIndex) {
      // Uses tag 13; for locator "0" and index 1, this gives "s:[0],i:[13,1]".
      return System.String.Format(System.Globalization.CultureInfo.CurrentCulture, "s:[{0}],i:[13,{1}]", this, customPropertyIndex);
    }
    public static void Subscribe(string expressionLocator) {
      // Appends without checking for duplicates, so marking the same expression twice records it
      // twice.
      SubscribedExpressions.Add(expressionLocator);
    }
    public static void ClearSubscribedExpressions() {
      // The list is static and grows across all locators and conversions until this is called.
      SubscribedExpressions.Clear();
    }
    public static System.Collections.Generic.IList<System.String> GetSubscribedExpressions() {
      // Returns a copy, so later Subscribe or Clear calls do not change a list already handed out.
      return SubscribedExpressions.ToList();
    }
    private static readonly System.Collections.Generic.IList<System.String> SubscribedExpressions = new System.Collections.Generic.List<System.String>();
  }
}
namespace ElleLix.Visualization.Graphics.MAExporter {
  public class ExporterFactory {
    /// <summary>
    /// Created on the first read of Instance. The class has no explicit constructor, so code can
    /// still build its own factory with separate caches.
    /// </summary>
    private static ExporterFactory instance;
    private IExporter screenExporter;
    private IExporter symbolExporter;
    private IExporter multiWindowExporter;
    private IExporter edgeScreenExporter;
    /// <summary>
    /// The first read creates the factory, and later reads return that same object.
    /// </summary>
    public static ExporterFactory Instance {
      get {
        if (instance == null)
          instance = new ExporterFactory();
        return instance;
      }
    }
    /// <summary>
    /// Chooses an exporter by case-insensitive prefix and creates each kind at most once per
    /// factory, so repeated calls share the same exporter object. Any name that matches no prefix,
    /// including an empty one, gets the symbol exporter; a null name throws on StartsWith.
    /// </summary>
    public IExporter Create(string instanceAndSymbolName) {
      // The "Layout" and "Screen" prefixes, with either "::" or "!", all map to one
      // LayoutExporter; for example, "screen!Main" matches here.
      if (instanceAndSymbolName.StartsWith("Layout::", System.StringComparison.OrdinalIgnoreCase) || instanceAndSymbolName.StartsWith("Screen::", System.StringComparison.OrdinalIgnoreCase) || instanceAndSymbolName.StartsWith("Layout!", System.StringComparison.OrdinalIgnoreCase) || instanceAndSymbolName.StartsWith("Screen!", System.StringComparison.OrdinalIgnoreCase)) {
        if (this.screenExporter == null)
          this.screenExporter = new LayoutExporter();
        return this.screenExporter;
      }
      // Both "MultiWindow" and "Window" prefixes, with either separator, share one
      // MultipleWindowExporter.
      if (instanceAndSymbolName.StartsWith("MultiWindow::", System.StringComparison.OrdinalIgnoreCase) || instanceAndSymbolName.StartsWith("MultiWindow!", System.StringComparison.OrdinalIgnoreCase) || instanceAndSymbolName.StartsWith("Window::", System.StringComparison.OrdinalIgnoreCase) || instanceAndSymbolName.StartsWith("Window!", System.StringComparison.OrdinalIgnoreCase)) {
        if (this.multiWindowExporter == null)
          this.multiWindowExporter = new MultipleWindowExporter();
        return this.multiWindowExporter;
      }
      // Only the "!" form is tested for this prefix, so "HMI::Main" falls through to the symbol
      // exporter.
      if (instanceAndSymbolName.StartsWith("HMI!", System.StringComparison.OrdinalIgnoreCase)) {
        if (this.edgeScreenExporter == null)
          this.edgeScreenExporter = new EdgeScreenExporter();
        return this.edgeScreenExporter;
      }
      // Fallback for every other name.
      if (this.symbolExporter == null)
        this.symbolExporter = new SymbolExporter();
      return this.symbolExporter;
    }
  }
}
