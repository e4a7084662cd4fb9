/*
 * Converts a schema-validated XML screen description into an HTML div tree whose attributes carry
 * JSON-like configuration for a script widget engine. Along the way it collects expressions,
 * commands and data sources keyed by numeric ids from one shared counter. The constructor loads
 * and validates the screen XML, optionally splices custom-widget objects into it, then runs
 * ParseScreen, which walks nodes through ParseNodes and sends each object to a Create method
 * chosen by its schema type name. While attributes are rendered, ParseExpression replaces each
 * expression's text in the source XML with a JSON id reference. Later constraint and custom-widget
 * passes deserialize those rewritten nodes to link ranges, security levels and data sources to the
 * registered entries. Results are read through the properties after construction; counters and
 * per-control state live in fields, so one instance handles one screen.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Schema;
using System.Globalization;

using StudioScreen;
using Jayrock.Json.Conversion;
using CalroRel.Util;
using ScreenTaskWrapper;

/*
 * RENMENO Screens/Custom Widgets Converter 1.0
 * Converter is redesigned and implemented in C# as parser XML-RENMENO Screen format - HTML-format
 * Parser generates HMI windows structure and provides it to a javascript-based widgets instances managing engine
 * NOTE: internal screens structure(dom-tree) is XML (xmlRawDocument):

Example:
        <Screen Version="1.0">
             <Attributes>...</Attributes>
             <VBScript>...</VBScript>
             <ObjectsList>
                <RectangleType>...</RectangleType>
                <LineType>...</LineType>
                <TextType>...</TextType> 
             </ObjectsList>
        </Screen>
*/

namespace CalroRel
{
    public class RENMENOScreenParser : IDisposable
    {
        private const char _separator = '♪';// support old version.

        /// <summary>
        /// Validated screen tree that parsing both reads and rewrites: expression texts are
        /// replaced by id references, and script, logic and event nodes are removed as they are
        /// consumed.
        /// </summary>
        private XmlDocument _screenDoc = null;
        /// <summary>
        /// Second validated document whose ObjectsList entries MixScreenDocuments splices into
        /// _screenDoc; nothing reads it after the constructor's merge step.
        /// </summary>
        private XmlDocument _customWidgetScreenDoc = null;

        // Compiled HTML screen document
        private XmlDocument _htmlDoc;

        // Template XML DocumentObjects:
        private XmlDocument _trendControlWidgetTemplateDoc = null;
        /// <summary>
        /// Grid template built per grid control by LoadGridControlWidgetTemplateDoc and set back to
        /// null after use, so the next grid control loads a template with its own columns.
        /// </summary>
        private XmlDocument _gridControlWidgetTemplateDoc = null;

        // current XmlDocument states:
        private int _current_object_id = -1;
        /// <summary>
        /// Last id handed out by GenerateId; starting at -1 makes the first id 0. Expressions,
        /// string expressions, commands and combo-box data sources all draw from this one counter,
        /// so their ids do not repeat one another until the counter wraps.
        /// </summary>
        private int _expression_id = -1;

        // Expressions section
        // key is a expression's id, value is a expression's (raw)value
        private Dictionary<int, RENMENOScreenParserExpression> _expressions = new Dictionary<int, RENMENOScreenParserExpression>();

        // Expressions section
        // key is a expression's id, value is a expression's (raw)value
        private Dictionary<int, RENMENOScreenParserExpression> _stringExpressions = new Dictionary<int, RENMENOScreenParserExpression>();

        // id ? value
        private Dictionary<int, string> _expressionsValue = new Dictionary<int, string>();


        // Expressions section
        // key is a commands's id, value is a command's (raw)value
        private Dictionary<int, RENMENOScreenParserCommand> _commands = new Dictionary<int, RENMENOScreenParserCommand>();

        // Data-Sources section
        private List<RENMENOScreenParserDataSource> _data_sources = new List<RENMENOScreenParserDataSource>();
        /// <summary>
        /// Set while a trend control is being expanded so ParseCustomWidgetProperties can attach
        /// point columns and the query id to it; cleared once that control is finished.
        /// </summary>
        private RENMENOScreenParserDataSource _trend_datasource = null;
        /// <summary>
        /// Unlike the trend source, this one is created inside CreateGridDataBase and added to
        /// _data_sources there, before its Id is assigned from the grid's QueryResults property.
        /// </summary>
        private RENMENOScreenParserDataSource _grid_datasource = null;

        // Screen section
        private BuiltInCommandLineType[] _logicOnOpen = null;
        /// <summary>
        /// Built-in script lines for screen open, close and while-open, copied from the
        /// deserialized screen attributes before their XML nodes are removed; they stay null when
        /// no ScreenAttributesType node was parsed.
        /// </summary>
        private BuiltInCommandLineType[] _logicOnClose = null;
        private BuiltInCommandLineType[] _logicOnWhile = null;
        /// <summary>
        /// Holds the OnWhileTrigger text as read before CreateScreen rewrites expression nodes; if
        /// that node is an expression or tag node, ParseExpression gives it an id but skips
        /// registering it by name.
        /// </summary>
        private string _logicOnWhileTrigger = null;

        /// <summary>
        /// Screen Attributes element; ParseScreen reads its Security child from here.
        /// </summary>
        private XmlNode _screenAttributes = null; //StudioScreen.ScreenAttributesType
        private int _screenSecurityLevel = 0; //StudioScreen.ScreenAttributesType->Security
        /// <summary>
        /// VBScript text with each \n replaced by Environment.NewLine; stays null when the screen
        /// has no VBScript element.
        /// </summary>
        private string _screenScript = null;
        /// <summary>
        /// Child count of the current trend control's Points, set while its template is built and
        /// written into the PointsCount property, then reset to 0.
        /// </summary>
        private int _trend_points_count = 0;
        /// <summary>
        /// Child count of the current grid control's Columns; CreateGridDataBase loops over it, so
        /// it is reset only after that call.
        /// </summary>
        private int _grid_columns_count = 0;

        #region ctor, dctor...
        /// <summary>
        /// A null or empty custom-widget text skips merging. Any load, validation or merge failure
        /// propagates out of the constructor as an exception.
        /// </summary>
        public RENMENOScreenParser(string xmlScreenText, string xmlCustomWidgetScreenText)
        {
            // Created first because ParseScreen and every Create method build their nodes through
            // this document's factory methods.
            _htmlDoc = new XmlDocument();
            _screenDoc = LoadXMLDocument(xmlScreenText);
            if (xmlCustomWidgetScreenText != null && xmlCustomWidgetScreenText.Length > 0)
            {
                _customWidgetScreenDoc = LoadXMLDocument(xmlCustomWidgetScreenText);
                // The merge edits _screenDoc in place; reloading its InnerXml then validates the
                // combined markup again so ParseNodes can read schema type names on every object,
                // imported ones included.
                MixScreenDocuments();
                _screenDoc = LoadXMLDocument(_screenDoc.InnerXml);
            }

            // Parsing runs eagerly here, so every property is populated once construction returns.
            ParseScreen(); //build document element (html page) for code gen.
        }
        /// <summary>
        /// Increments the shared counter and returns it, giving 0, 1, 2 and so on; once it reaches
        /// Int32.MaxValue the next id wraps to 0 instead of overflowing.
        /// </summary>
        private int GenerateId()
        {
            if(_expression_id < Int32.MaxValue)
                _expression_id++;
            else
                _expression_id = 0;
            return _expression_id; 
        }
        /// <summary>
        /// Empties and releases only the screen tree; the HTML document, templates and collected
        /// dictionaries stay reachable through their properties.
        /// </summary>
        public void Dispose()
        {
            if (_screenDoc != null)
            {
                _screenDoc.RemoveAll();
                _screenDoc = null;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Number expressions keyed by GenerateId values; entries nested into another expression's
        /// Min or Max, or claimed as a data-source id, are removed from here during parsing.
        /// </summary>
        public Dictionary<int, RENMENOScreenParserExpression> Expressions
        {
            get { return _expressions; }
        }
        /// <summary>
        /// String expressions, sharing the id space of Expressions, so one id is found in at most
        /// one of the two.
        /// </summary>
        public Dictionary<int, RENMENOScreenParserExpression> StringExpressions
        {
            get { return _stringExpressions; }
        }
        /// <summary>
        /// Commands built from animation events and custom-widget events, keyed by ids from the
        /// same counter as expressions.
        /// </summary>
        public Dictionary<int, RENMENOScreenParserCommand> Commands
        {
            get { return _commands; }
        }
        public BuiltInCommandLineType[] LogicOnOpen
        {
            get { return _logicOnOpen; }
        }
        public BuiltInCommandLineType[] LogicOnWhile
        {
            get { return _logicOnWhile; }
        }
        public string LogicOnWhileTrigger
        {
            get { return _logicOnWhileTrigger; }
        }
        public BuiltInCommandLineType[] LogicOnClose
        {
            get { return _logicOnClose; }
        }
        /// <summary>
        /// Holds one root div: the screen's own attributes on it and one child div per object, in
        /// document order.
        /// </summary>
        public XmlDocument HtmlDocument
        {
            get { return _htmlDoc; }
        }
        /// <summary>
        /// CreateTrendControlType sets this back to null after each trend control it finishes.
        /// </summary>
        public XmlDocument TrendControlWidgetTemplateDoc
        {
            get { return _trendControlWidgetTemplateDoc; }
        }
        public int SecurityLevel
        {
            get { return _screenSecurityLevel; }
        }
        public string ScreenScript
        {
            get { return _screenScript; }
        }
        /// <summary>
        /// Data sources from combo boxes, trend controls and grid controls, in the order they were
        /// added.
        /// </summary>
        public List<RENMENOScreenParserDataSource> DataSources
        {
            get { return _data_sources; }
        }
        #endregion

        #region Parse...Xml, Load...Xml

        /// <summary>
        /// Parses XML text, validating it against the embedded screen schema when Resources.screen
        /// is non-empty. Validation is what fills each node's SchemaInfo, which ParseNodes,
        /// ParseAttribute, MixScreenDocuments and UnSerializeStudioScreenObjects use to pick a
        /// handler or class.
        /// </summary>
        private XmlDocument LoadXMLDocument(string xmlData)
        {
            XmlReader reader = null;
            XmlReader schemaReader = null;
            XmlReaderSettings settings = null;
            StreamWriter xmlWriter = null;
            MemoryStream memStream = null;
            XmlDocument doc = null;

            string xmlSchema = Resources.screen;

            try
            {
                doc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the text are not
                // fetched.
                doc.XmlResolver = null;

                // Without a schema the document loads unvalidated, so its nodes carry no schema
                // type for the type-based dispatch used later.
                if (xmlSchema == null || xmlSchema.Length <= 0)
                {
                    doc.LoadXml(xmlData);
                    return doc;
                } // no schema

                settings = new XmlReaderSettings();

                // No ValidationEventHandler is attached, so a schema error throws
                // XmlSchemaValidationException during Load while warnings are not raised.
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.ValidationType = ValidationType.Schema;

                schemaReader = XmlReader.Create(new StringReader(xmlSchema));

                settings.Schemas.Add(null, schemaReader);

                memStream = new MemoryStream();

                xmlWriter = new StreamWriter(memStream);
                // The text goes through a StreamWriter, which writes UTF-8 by default, so a
                // declared utf-16 encoding is stripped to keep the declaration from contradicting
                // the bytes the reader decodes.
                xmlWriter.Write(xmlData.Replace("encoding=\"utf-16\"", ""));

                xmlWriter.Flush();

                // Rewinds the stream so the validating reader starts from the first written byte.
                memStream.Position = 0;

                reader = XmlReader.Create(memStream, settings);

                doc.Load(reader);

                return doc;
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception carrying only the message text.
                throw new Exception(e.Message);
            }
            finally
            {
                if (memStream != null)
                    memStream.Dispose();
                if (xmlWriter != null)
                    xmlWriter.Dispose();
            }
        }

        /// <summary>
        /// Splices one serialized TrendPoint per child of the control's Points element into the
        /// template text, each just before the first &lt;/Properties&gt; tag, so points follow the
        /// existing properties in source order with indexes 0, 1, 2 and so on. Without Points the
        /// template is returned unchanged and the stored count keeps its previous value. A template
        /// lacking &lt;/Properties&gt; makes IndexOf return -1 and Insert throw.
        /// </summary>
        private string InsertTrendPointNodesToWidgetTemplateDoc(string widgetTemplate, XmlNode node)
        {
            string widgetTemplateResult = widgetTemplate;
            int point_index = 0;
            int indexInsert = 0;

            XmlNode pointsNode = node.SelectSingleNode("Points");
            if (pointsNode == null)
                return widgetTemplate;

            // Recorded for the PointsCount property that CreateTrendControlType fills after the
            // template loads.
            _trend_points_count = pointsNode.ChildNodes.Count;
            foreach (XmlNode point in pointsNode)
            {
                indexInsert = widgetTemplateResult.IndexOf("</Properties>");
                global::CalroRel.Util.TrendPoint tp = new global::CalroRel.Util.TrendPoint(point_index, point);
                widgetTemplateResult = widgetTemplateResult.Insert(indexInsert, tp.ToString());
                point_index++;
            }
            return widgetTemplateResult;
        }

        /// <summary>
        /// Same splicing as for trend points, using the Columns children and GridColumn; the child
        /// count later drives CreateGridDataBase's column loop and the ColumnsCount property.
        /// </summary>
        private string InsertGridColumnNodesToWidgetTemplateDoc(string widgetTemplate, XmlNode node)
        {
            string widgetTemplateResult = widgetTemplate;
            int column_index = 0;
            int indexInsert = 0;

            XmlNode columnNodes = node.SelectSingleNode("Columns");
            if (columnNodes == null) return widgetTemplate;

            _grid_columns_count = columnNodes.ChildNodes.Count;
            foreach (XmlNode column in columnNodes)
            {
                indexInsert = widgetTemplateResult.IndexOf("</Properties>");
                global::CalroRel.Util.GridColumn gridColumn = new global::CalroRel.Util.GridColumn(column_index, column);
                widgetTemplateResult = widgetTemplateResult.Insert(indexInsert, gridColumn.ToString());
                column_index++;
            }
            return widgetTemplateResult;
        }
        /// <summary>
        /// Splices DataBase entries from the DataBases element with indexes 0, 1, 2 and so on;
        /// unlike columns, no count is kept for them.
        /// </summary>
        private string InsertDataBasesNodesToWidgetTemplateDoc(string widgetTemplate, XmlNode node)
        {
            string widgetTemplateResult = widgetTemplate;
            int database_index = 0;
            int indexInsert = 0;

            XmlNode dataBaseNodes = node.SelectSingleNode("DataBases");
            if (dataBaseNodes == null) return widgetTemplate;

            foreach (XmlNode dataBase in dataBaseNodes)
            {
                indexInsert = widgetTemplateResult.IndexOf("</Properties>");
                global::CalroRel.Util.DataBase gridDataBase = new global::CalroRel.Util.DataBase(database_index, dataBase);
                widgetTemplateResult = widgetTemplateResult.Insert(indexInsert, gridDataBase.ToString());
                database_index++;
            }
            return widgetTemplateResult;
        }

        /// <summary>
        /// Splices SelectedValue entries from the SelectedValues element the same way; as with
        /// databases, no count is recorded.
        /// </summary>
        private string InsertSelectedValuesNodesToWidgetTemplateDoc(string widgetTemplate, XmlNode node)
        {
            string widgetTemplateResult = widgetTemplate;
            int value_index = 0;
            int indexInsert = 0;

            XmlNode selectedValuesNode = node.SelectSingleNode("SelectedValues");
            if (selectedValuesNode == null) return widgetTemplate;

            foreach (XmlNode valueNode in selectedValuesNode)
            {
                indexInsert = widgetTemplateResult.IndexOf("</Properties>");
                global::CalroRel.Util.SelectedValue selectedValue = new global::CalroRel.Util.SelectedValue(value_index, valueNode);
                widgetTemplateResult = widgetTemplateResult.Insert(indexInsert, selectedValue.ToString());
                value_index++;
            }
            return widgetTemplateResult;
        }
       
        /// <summary>
        /// Builds the trend template from the embedded resource plus this control's points, then
        /// validates it. A template still held from an earlier control is reused as is, which is
        /// why CreateTrendControlType clears it after each control.
        /// </summary>
        private void LoadTrendControlWidgetTemplateDoc(XmlNode node)
        {
            if (_trendControlWidgetTemplateDoc != null) return;

            Assembly _assembly = Assembly.GetExecutingAssembly();
            using (Stream templateStream = _assembly.GetManifestResourceStream("CalroRel.Resources.TrendControlWidgetTemplate.xml"))
            {
                StreamReader templateReader = new StreamReader(templateStream);
                string templOut = InsertTrendPointNodesToWidgetTemplateDoc(templateReader.ReadToEnd(), node);
                _trendControlWidgetTemplateDoc = LoadXMLDocument(templOut);
            }
        }

        /// <summary>
        /// Grid counterpart: columns, then databases, then selected values are spliced, each before
        /// &lt;/Properties&gt;, so the three groups end up in that order. A missing resource leaves
        /// the template null, which CreateGridControlType checks.
        /// </summary>
        private void LoadGridControlWidgetTemplateDoc(XmlNode node)
        {
            if (_gridControlWidgetTemplateDoc != null) return;

            Assembly _assembly = Assembly.GetExecutingAssembly();
            using (Stream templateStream = _assembly.GetManifestResourceStream("CalroRel.Resources.GridControlWidgetTemplate.xml"))
            {
                if (templateStream == null)
                    return;

                StreamReader templateReader = new StreamReader(templateStream);

                string templOut = InsertGridColumnNodesToWidgetTemplateDoc(templateReader.ReadToEnd(), node);
                templOut = InsertDataBasesNodesToWidgetTemplateDoc(templOut, node);
                templOut = InsertSelectedValuesNodesToWidgetTemplateDoc(templOut, node);

                _gridControlWidgetTemplateDoc = LoadXMLDocument(templOut);
            }
        }
        /// <summary>
        /// Function Remove/Add old Custom Widget object content and un-proper objects's nodes (ie ref to custom widget)
        /// </summary>
        private void MixScreenDocuments()
        {
            XmlNodeList screenList = null, customwidgetList = null;
            XmlNode importNode = null, objList = null;

            // Non-custom-widget objects seen since the last custom widget; they are held until the
            // next custom widget fixes where they go.
            List<XmlNode> customwidget_node = new List<XmlNode>();

            int insertIndex = -1;

            try
            {
                // Both documents must hold Screen and ObjectsList; a missing one throws here and
                // is rethrown with only its message.
                objList = _screenDoc.SelectSingleNode("Screen").SelectNodes("ObjectsList")[0];
                // ChildNodes is live, so the indexes used below reflect objects already inserted
                // in earlier iterations.
                screenList = objList.ChildNodes;

                customwidgetList = _customWidgetScreenDoc.SelectSingleNode("Screen").SelectNodes("ObjectsList")[0].ChildNodes;

                for (int i = 0; i < customwidgetList.Count; i++)
                {
                    // Relies on the SchemaInfo filled by validation in LoadXMLDocument.
                    if (customwidgetList[i].SchemaInfo.SchemaType.Name != "CustomWidgetType")
                    {
                        customwidget_node.Add(_screenDoc.ImportNode(customwidgetList[i], true));
                        continue;
                    }

                    importNode = _screenDoc.ImportNode(customwidgetList[i], true);
                    // InsertAfter is a zero-based index into the screen's current objects: for
                    // objects A, B, C, D, a value of 2 puts the widget after C, any negative value
                    // puts it before A, and 4 or more puts it after D.
                    insertIndex = Convert.ToInt32(importNode["InsertAfter"].InnerText);

                    if (insertIndex < 0)
                        objList.InsertBefore(importNode, screenList[0]);
                    else if (insertIndex >= screenList.Count)
                        objList.InsertAfter(importNode, screenList[screenList.Count - 1]);
                    else
                        objList.InsertAfter(importNode, screenList[insertIndex]);

                    // Walking backwards while inserting before the widget keeps the held objects
                    // in their original order directly ahead of it.
                    for (int j = customwidget_node.Count - 1; j > -1 && importNode != null; j--)
                        objList.InsertBefore(customwidget_node[j], importNode);

                    customwidget_node.Clear();
                }

                // Objects after the last custom widget are anchored to that widget, or to the
                // screen's last object when the custom-widget list held no custom widget.
                if (importNode == null)
                    importNode = objList.LastChild;

                for (int i = 0; i < customwidget_node.Count; i++)
                    objList.InsertAfter(customwidget_node[i], importNode);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion

        #region Parse...Screen/Nodes/Attributes/Animation/OnReady/Expressions/Commands/DataSources
        private void ParseScreen()
        {
            // Root div that receives the screen's own attributes and, as children, one div per
            // object.
            XmlNode parentHtmlNode = _htmlDoc.CreateElement("div"); //Parser result document consistence

            _expressions.Clear(); // Parser result object's expressions collection
            _stringExpressions.Clear(); // Parser result object's string expressions collection
            _expressionsValue.Clear(); // Parser result object's expressions' values collection
            _commands.Clear(); // Parser result object's command collection

            XmlNode xmlScreenContainer = _screenDoc.SelectSingleNode("Screen");	// Xml-Format's Screen node container

            _screenAttributes = xmlScreenContainer.SelectSingleNode("Attributes"); //StudioScreen.ScreenAttributesType
            // Convert.ToInt32 throws here if Security is missing or not numeric; nothing in
            // ParseScreen catches it, so construction fails.
            _screenSecurityLevel = Convert.ToInt32(_screenAttributes.SelectSingleNode("Security").InnerText);
            {
                // fill VBScripts
                XmlNode xmlScreenScriptNode = xmlScreenContainer.SelectSingleNode("VBScript");
                if (xmlScreenScriptNode != null && xmlScreenScriptNode.InnerText != null)
                    _screenScript = xmlScreenScriptNode.InnerText.Replace("\n", Environment.NewLine);
            }
            // Removing the script element keeps ParseNodes from rendering it as an attribute on
            // the root div.
            RemoveChild(xmlScreenContainer, new string[] { "VBScript" });

            // First pass over the Screen's direct children; the Attributes node reaches
            // CreateScreen through this call.
            ParseNodes(xmlScreenContainer.ChildNodes, parentHtmlNode);

            // Must be Parsed last! (for animation binding to exists elements)
            XmlNode objectsList = xmlScreenContainer.SelectSingleNode("ObjectsList");
            ParseNodes(objectsList.ChildNodes, parentHtmlNode);
            // An empty text node keeps XmlDocument from writing <div/>, which HTML parsers treat
            // as an unclosed opening tag.
            if (parentHtmlNode.ChildNodes.Count == 0)
                parentHtmlNode.AppendChild(_htmlDoc.CreateTextNode(""));

            _htmlDoc.AppendChild(parentHtmlNode);
        }

        /// <summary>
        /// Removes every direct child with each given name; a plain name in SelectNodes matches
        /// only direct children.
        /// </summary>
        void RemoveChild(XmlNode parentNode, string[] childNames)
        {
            XmlNodeList xnl;
            foreach (string childName in childNames)
            {
                xnl = parentNode.SelectNodes(childName);
                foreach (XmlNode node in xnl)
                    parentNode.RemoveChild(node);
            }
        }
        /// <summary>
        /// Recursive (Init) parsing nodes into html nodes of XML document.
        /// </summary>
        /// <param name="xmlNodeList"></param>
        /// <param name="htmlDivNode"></param>
        private void ParseNodes(XmlNodeList xmlNodeList, XmlNode htmlDivNode)
        {
            // Dispatch is by validated schema type name, so an element's tag name matters only for
            // AnimationsList. Each recognized object bumps _current_object_id before its widget is
            // built, giving every expression and command created while parsing it that object's
            // number in its Context.
            foreach (XmlNode node in xmlNodeList)
            {
                // An exception for one node is swallowed so the remaining siblings still parse; a
                // node that fails midway can leave a partly built div and ids already registered.
                try
                {
                    if (node.SchemaInfo.SchemaType.Name == "ScreenAttributesType")
                    {
                        //parse LOGIC section
                        var attributes = UnSerializeStudioScreenObjects(node) as ScreenAttributesType;
                        // Deserialized before CreateScreen runs, so these copies hold the original
                        // text, not the id references ParseExpression later writes into the XML;
                        // the logic nodes are then removed so CreateScreen leaves them out of
                        // _attr.
                        _logicOnOpen = attributes.LogicOnOpen.BuiltInScript;
                        _logicOnWhile = attributes.LogicWhileOpen.BuiltInScript;
                        _logicOnClose = attributes.LogicOnClose.BuiltInScript;
                        _logicOnWhileTrigger = attributes.OnWhileTrigger;

                        //and delete these nodes from the document
                        RemoveChild(node, new string[] { "LogicOnOpen", "LogicWhileOpen", "LogicOnClose" });
                        CreateScreen(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "RectangleType")
                    {
                        // Shared object number, starting at -1 so the first object is 0; members
                        // nested in a group take their numbers after the group's.
                        _current_object_id++;
                        CreateRectangle(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "EllipseType")
                    {
                        _current_object_id++;
                        CreateEllipse(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "RadioButtonType")
                    {
                        _current_object_id++;
                        CreateRadioButton(node, htmlDivNode);
                        // Constraints run after the widget is built, because building it rewrote
                        // the object's expression fields into id references, which the constraint
                        // parsers deserialize and look up.
                        ParseConstraints(node, null);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "LineType")
                    {
                        _current_object_id++;
                        CreateLine(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "OpenPolygonType")
                    {
                        _current_object_id++;
                        CreateOpenPolygon(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "ClosedPolygonType")
                    {
                        _current_object_id++;
                        CreateClosedPolygon(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "RoundedRectangleType")
                    {
                        _current_object_id++;
                        CreateRoundedRectangle(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "TextType")
                    {
                        _current_object_id++;
                        CreateText(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "TextBoxType")
                    {
                        _current_object_id++;
                        CreateTextBox(node, htmlDivNode);
                        ParseConstraints(node, null);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "ComboBoxType")
                    {
                        _current_object_id++;
                        // The combo box's HTML div is passed on because its data-source
                        // constraints edit attributes on that div.
                        ParseConstraints(node, CreateComboBox(node, htmlDivNode));
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "ButtonType")
                    {
                        _current_object_id++;
                        CreateButton(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "CheckBoxType")
                    {
                        _current_object_id++;
                        CreateCheckBox(node, htmlDivNode);
                        ParseConstraints(node, null);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "PushbuttonType")
                    {
                        _current_object_id++;
                        CreatePushButton(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "ListBoxType")
                    {
                        _current_object_id++;
                        CreateListBox(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "SmartMessageType")
                    {
                        _current_object_id++;
                        CreateSmartMessage(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "TrendType")
                    {
                        _current_object_id++;
                        CreateTrendType(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "GridType")
                    {
                        _current_object_id++;
                        CreateGridType(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "AlarmEventType")
                    {
                        _current_object_id++;
                        CreateAlarmEventType(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "LinkedPictureType")
                    {
                        _current_object_id++;
                        CreateLinkedPictureType(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "CustomWidgetType")
                    {
                        _current_object_id++;
                        CreateCustomWidget(node, htmlDivNode, CustomWidgetOriginType.REGULAR);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "GroupType" || node.SchemaInfo.SchemaType.Name == "SymbolType")
                    {
                        // Symbols are rendered exactly like groups.
                        _current_object_id++;
                        CreateGroup(node, htmlDivNode);
                    }
                    else if (node.Name == "AnimationsList")
                    {
                        // Animation lists take no object number; their commands and animation JSON
                        // attach to the div of the object that holds the list.
                        CreateAnimation(node, htmlDivNode);
                    }

                    // if these controls need to be custom widgets...:
                    else if (node.SchemaInfo.SchemaType.Name == "TrendControlType")
                    {
                        _current_object_id++;
                        // Trend and grid controls are expanded into custom widgets built from
                        // embedded templates.
                        CreateTrendControlType(node, htmlDivNode);
                    }
                    else if (node.SchemaInfo.SchemaType.Name == "GridControlType")
                    {
                        _current_object_id++;
                        CreateGridControlType(node, htmlDivNode);
                    }

                    else
                    {
                        //<STRING-ATTR>
                        XmlAttribute htmlNodeAttr = _htmlDoc.CreateAttribute(ToCamel(node.Name));
                        // Any other child becomes an attribute on the current div named by
                        // ToCamel, so a child named Width yields an attribute width holding
                        // ParseAttribute's text.
                        htmlNodeAttr.Value = ParseAttribute(node);
                        htmlDivNode.Attributes.Append(htmlNodeAttr);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Parse nodes and returns its javascript value & correct type
        /// NOTE: problem with other FormatProviders
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private string ParseAttribute(XmlNode node)
        {
            // Null!
            if (node == null)
                return null;
            // Text of the first child, or the node's own value, is what the simple-type branches
            // below convert.
            object inner_value = (node.FirstChild != null) ? node.FirstChild.Value : node.Value;

            // Simple data-type
            object exp = ParseExpression(node);
            // Expression, string-expression and tag nodes are handled first: ParseExpression
            // registers them and returns their id reference, or '' when they hold no text.
            if (exp != null)
                return exp.ToString();

            // Complex data-types
            if (node.SchemaInfo != null && node.SchemaInfo.SchemaType != null)
            {
                // Complex types map to dedicated converters: ColorType becomes an rgb string, the
                // extended color, border, pen and font types become object literals via ToJsonEx.
                // Booleans become "1" or "0", integers pass through unquoted, strings and byte
                // types are quoted, and any other schema type is deserialized and exported by
                // ToJson.
                if (node.SchemaInfo.SchemaType.Name == "ColorExType")
                    return ColorEx2RGB(node);
                else if (node.SchemaInfo.SchemaType.Name == "ColorType")
                    return Color2RGB(node);
                else if (node.SchemaInfo.SchemaType.Name == "BorderType")
                    return BorderParser(node);
                else if (node.SchemaInfo.SchemaType.Name == "PenType")
                    return PenParser(node);
                else if (node.SchemaInfo.SchemaType.Name == "FontType")
                    return FontParser(node);
                else if (node.Name == "ItemList")
                    return ItemListParse(node);
                // simple data-types (manual serialization)
                else if (node.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.Boolean)
                    return Convert.ToBoolean(inner_value) ? "1" : "0";
                else if (node.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.Int || node.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.Integer)
                    return inner_value.ToString();
                else if (node.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.String)
                    return convertToJavascriptString(inner_value);
                else if (node.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.Byte)
                    return convertToJavascriptString(inner_value);
                else if (node.SchemaInfo.SchemaType.TypeCode == System.Xml.Schema.XmlTypeCode.UnsignedByte)
                    return convertToJavascriptString(inner_value);
                else
                    return ToJson(node);
            }
            // Without schema info the raw text is returned as a quoted string.
            return convertToJavascriptString(inner_value);
        }

        /// <summary>
        /// Wraps a value in single quotes for script output, escaping backslashes before quotes so
        /// the added escapes are not doubled: it's becomes 'it\'s', and a null value becomes ''.
        /// </summary>
        public string convertToJavascriptString(object valNode)
        {
            string val = (valNode ?? "").ToString();
            return val.IndexOf("\\") == (-1) && val.IndexOf("\'") == (-1)
                ? ("\'" + val + "\'")
                : ("\'" + val.Replace("\\", "\\\\").Replace("\'", "\\\'") + "\'");
        }

        /// <summary>
        /// Registers an expression, string-expression or tag node and swaps its text for a JSON
        /// reference carrying the new id, returning that reference; other nodes return null so
        /// ParseAttribute keeps looking. The original text survives in _expressionsValue under the
        /// same id.
        /// </summary>
        private object ParseExpression(XmlNode node)
        {
            RENMENOScreenParserExpression exp = new RENMENOScreenParserExpression();
            object valNode = null;
            if (node.SchemaInfo == null || node.SchemaInfo.SchemaType == null) return null;
            if (node.SchemaInfo.SchemaType.Name != "ExpressionType" &&
                node.SchemaInfo.SchemaType.Name != "StringExpressionType" &&
                node.SchemaInfo.SchemaType.Name != "TagType") return null;

            valNode = (node.FirstChild != null) ? node.FirstChild.Value : node.Value;

            // An empty expression gets no id and renders as an empty quoted string.
            if (valNode == null) // return null
                return "\'\'";

            // The id is consumed even for OnWhileTrigger, which is rewritten like any other
            // expression but kept out of both dictionaries.
            exp.Id = GenerateId();
            exp.Expression = valNode.ToString();
            if (node.SchemaInfo.SchemaType.Name == "ExpressionType" ||
                node.SchemaInfo.SchemaType.Name == "TagType")
            {
                if (node.Name != "OnWhileTrigger")
                {
                    exp.Context = "Object: " + _current_object_id.ToString() + " (Expression)";
                    _expressions.Add(exp.Id, exp);
                }
            }
            else if (node.SchemaInfo.SchemaType.Name == "StringExpressionType")
            {
                exp.Context = "Object: " + _current_object_id.ToString() + " (String Expression)";
                _stringExpressions.Add(exp.Id, exp);
            }

            var expressionJson = new global::CalroRel.Util.JsonExpressionAttr { id = exp.Id, isExp = true };
            var jsonExpressionString = global::CalroRel.Util.JsonHelper.JsonSerializer<JsonExpressionAttr>(expressionJson);
            // Writing the reference back into the XML is what lets later
            // UnSerializeStudioScreenObjects calls see id references in fields such as
            // TagExpression, Min and Max.
            if (node.InnerText != null)
            {
                _expressionsValue.Add(exp.Id, node.InnerText);
                node.InnerText = jsonExpressionString;
            }
            else if (node.Value != null)
            {
                _expressionsValue.Add(exp.Id, node.Value);
                node.Value = jsonExpressionString;
            }
            return jsonExpressionString;
        }

        /// <summary>
        /// Renders one animation node as a 'name':{...} entry and merges it into the div's
        /// _animations attribute, creating that attribute as {} on first use.
        /// </summary>
        private void ParseAnimation(XmlNode node, XmlNode htmlDomNode)
        {
            XmlAttribute _animations = null;

            string animJSON = null;
            bool isFirst = true;
            bool noParsedObject = false;

            if (node == null) return;

            _animations = htmlDomNode.Attributes["_animations"];

            if (_animations == null)
            {
                _animations = _htmlDoc.CreateAttribute("_animations");
                _animations.Value = "{}";
                htmlDomNode.Attributes.Append(_animations);
            }

            // The entry name is the schema type name with every occurrence of Type removed,
            // camel-cased: AnimationColorType gives 'animationColor':{}.
            animJSON = "'" + ToCamel(node.SchemaInfo.SchemaType.Name.Replace("Type", "")) + "':" + "{}";
            foreach (XmlNode anim in node.ChildNodes)
            {
                object valNode = (anim.FirstChild != null) ? anim.FirstChild.Value : anim.Value;
                noParsedObject = false;
                if (valNode != null)
                {
                    string attr = ParseAttribute(anim);
                    if (isFirst)
                    {
                        // Members go just before the entry's closing brace: 'animationColor':{}
                        // becomes 'animationColor':{'x':v}, and each later member is prefixed with
                        // a comma.
                        animJSON = animJSON.Insert(Math.Max(0, animJSON.Length - 1), "'" + ToCamel(anim.Name) + "':" + attr);
                        isFirst = false;
                    }
                    else
                        animJSON = animJSON.Insert(Math.Max(0, animJSON.Length - 1), "," + "'" + ToCamel(anim.Name) + "':" + attr);
                }
                else
                {
                    string substr = null, attr = null;
                    bool first = true;
                    // Color limits become a colors array; only limits whose ChangeLimit has text
                    // are included.
                    if (node.SchemaInfo.SchemaType.Name == "AnimationColorType" && anim.Name == "Limits")
                    {
                        noParsedObject = true;
                        foreach (XmlNode limit in anim)
                        {
                            if (limit["ChangeLimit"] != null && limit["ChangeLimit"].FirstChild != null
                                && limit["ChangeLimit"].FirstChild.Value != null && limit["ChangeLimit"].FirstChild.Value.Length > 0)
                            {
                                // The array is added once, on the first qualifying limit.
                                if (animJSON.IndexOf("colors") < 0)
                                {
                                    if (isFirst)
                                    {
                                        animJSON = animJSON.Insert(animJSON.Length - 1, "colors:[]");
                                        isFirst = false;
                                    }
                                    else
                                        animJSON = animJSON.Insert(animJSON.Length - 1, ",colors:[]");
                                }
                                substr = "";
                                foreach (XmlNode colorLimitAtr in limit.ChildNodes)
                                {
                                    object colorLimitAtrValue = ((colorLimitAtr.FirstChild != null) ? colorLimitAtr.FirstChild.Value : colorLimitAtr.Value);

                                    attr = ParseAttribute(colorLimitAtr);
                                    if (first)
                                    {
                                        // Members are inserted before the trailing space appended
                                        // after each one, so they stay in source order within a
                                        // limit.
                                        substr = substr.Insert(Math.Max(0, substr.Length - 1), "'" + ToCamel(colorLimitAtr.Name) + "':" + attr);
                                        first = false;
                                    }
                                    else
                                        substr = substr.Insert(Math.Max(0, substr.Length - 1), "," + "'" + ToCamel(colorLimitAtr.Name) + "':" + attr);
                                    substr += " ";
                                }
                                if (substr.Length > 0)
                                {
                                    // Each limit object is inserted right after colors:[, so later
                                    // limits appear ahead of earlier ones in the array.
                                    int indexColorsBrace = animJSON.IndexOf("colors:[") + 8;
                                    animJSON = animJSON.Insert(indexColorsBrace, "{" + substr + "},");
                                }
                            }
                        }
                        // Because first is not reset between limits, every limit after the first
                        // starts with a comma; these two replacements drop it. With limits L1 and
                        // L2 the text goes colors:[{L1},] then colors:[{,L2},{L1},] and becomes
                        // colors:[{L2},{L1},]; the second replacement covers the limits further
                        // back when there are three or more.
                        animJSON = animJSON.Replace("colors:[{,", "colors:[{");
                        animJSON = animJSON.Replace("},{,", "},{");
                        // remove a trailing comma if there are no expressions
                        int idColors = animJSON.IndexOf("colors:[");
                        if (idColors > -1)
                        {
                            idColors = animJSON.IndexOf(']', idColors);
                            // Drops the comma before the closing bracket: colors:[{L2},{L1},]
                            // becomes colors:[{L2},{L1}].
                            if (animJSON[idColors - 1] == ',')
                            {
                                animJSON = animJSON.Remove(idColors - 1, 1);
                            }
                        }
                    }
                    else if (anim.SchemaInfo.SchemaType != null &&
                        anim.SchemaInfo.SchemaType.Name == "ColorExType")
                    {
                        // Extended colors are rendered as an object through ColorEx2RGB; this key
                        // is added without quotes.
                        substr = ToCamel(anim.Name) + ":" + ColorEx2RGB(anim);
                        if (isFirst)
                        {
                            animJSON = animJSON.Insert(animJSON.Length - 1, substr);
                            isFirst = false;
                        }
                        else
                            animJSON = animJSON.Insert(animJSON.Length - 1, "," + substr);
                    }
                    else if (anim.SchemaInfo.SchemaType != null &&
                        anim.SchemaInfo.SchemaType.Name == "ColorType")
                    {
                        // Plain colors become an rgb string through Color2RGB, again under an
                        // unquoted key.
                        substr = ToCamel(anim.Name) + ":" + Color2RGB(anim);
                        if (isFirst)
                        {
                            animJSON = animJSON.Insert(animJSON.Length - 1, substr);
                            isFirst = false;
                        }
                        else
                            animJSON = animJSON.Insert(animJSON.Length - 1, "," + substr);
                    }
                    else if (anim.ChildNodes.Count > 0 && !noParsedObject) //object - use Json-Serializator.
                    {
                        // processing another Objects...
                        substr = "'" + ToCamel(anim.Name) + "':" + "{}";
                        // Only sub-children with a text value are rendered; anything nested deeper
                        // under them is skipped.
                        foreach (XmlNode subAnim in anim.ChildNodes)
                        {
                            object valSubNode = (subAnim.FirstChild != null) ? subAnim.FirstChild.Value : subAnim.Value;
                            if (valSubNode != null)//simpleTypes
                            {
                                attr = ParseAttribute(subAnim);
                                if (first)
                                {
                                    substr = substr.Insert(Math.Max(0, substr.Length - 1), "'" + ToCamel(subAnim.Name) + "':" + attr);
                                    first = false;
                                }
                                else
                                    substr = substr.Insert(Math.Max(0, substr.Length - 1), "," + "'" + ToCamel(subAnim.Name) + "':" + attr);
                                substr += " ";
                            }
                        }
                        // The empty wrapper 'name':{} is the name's length plus 5 characters, so
                        // the object is added only when at least one member was written into it.
                        if (substr.Length > anim.Name.Length + 6)
                        {
                            if (isFirst)
                            {
                                animJSON = animJSON.Insert(animJSON.Length - 1, substr);
                                isFirst = false;
                            }
                            else
                                animJSON = animJSON.Insert(animJSON.Length - 1, "," + substr);
                        }
                    }
                }
            }
            // Each entry and a comma are inserted right after the attribute's opening brace, so
            // entries from later animations precede earlier ones.
            if (_animations.Value.Length > 0)
                _animations.Value = _animations.Value.Insert(1, animJSON + ",");
            else _animations.Value = _animations.Value.Insert(1, animJSON);
        }

        /// <summary>
        /// Parse important for code-generation constraints:
        /// /// AnimationPositionType - dynamic geometry (constraints)
        /// TextDataLinkType - trend object's attributes
        /// RadioButtonType - tag->isEnabled constraints
        /// AnimationPositionType, TextDataLinkType, CheckBoxType, RadioButtonType, TextBoxType, ComboBoxType
        /// </summary>
        /// <param name="node"></param>
        /// <param name="domNode"></param>
        private void ParseConstraints(XmlNode node, XmlNode domNode)
        {
            // Only the six listed schema types do anything here; all of them expect expression
            // fields that ParseExpression has already rewritten into id references.
            string strSchemaTypeName = node.SchemaInfo.SchemaType.Name;
            if (strSchemaTypeName == "AnimationPositionType")
                ParsePositionAnimationConstraints(node);
            else if (strSchemaTypeName == "TextDataLinkType")
                ParseTextDataLinkConstraints(node);
            else if (strSchemaTypeName == "RadioButtonType")
                ParseRadioButtonConstraints(node);
            else if (strSchemaTypeName == "CheckBoxType")
                ParseCheckBoxConstraints(node);
            else if (strSchemaTypeName == "TextBoxType")
                ParseTextBoxConstraints(node);
            else if (strSchemaTypeName == "ComboBoxType")
                ParseComboBoxConstraints(node, domNode);
        }

        /// <summary>
        /// For each axis with a tag expression, applies the animation's Security to that expression
        /// and moves the range From and To expressions into its MinExpression and MaxExpression.
        /// The moved ones are removed from the top-level dictionaries, leaving them reachable only
        /// through the owning expression.
        /// </summary>
        private void ParsePositionAnimationConstraints(XmlNode node)
        {
            var animation_position = UnSerializeStudioScreenObjects(node) as AnimationPositionType;
            if (animation_position == null) return;

            if (animation_position.HorizontalTagExpression != null)
            {
                // The field now holds the id reference ParseExpression wrote, not the original
                // expression text.
                var jsonExpressionAttr = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(animation_position.HorizontalTagExpression);
                if (jsonExpressionAttr != null)
                {
                    RENMENOScreenParserExpression exp = GetExpressionById(jsonExpressionAttr.id);
                    if (animation_position.Security != null && animation_position.Security.Length > 0)
                        exp.Security = Convert.ToInt32(animation_position.Security);
                    if (animation_position.HorizontalValueRangeFrom != null)
                    {
                        var jsonExpressionAttrFrom = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(animation_position.HorizontalValueRangeFrom);
                        if (jsonExpressionAttrFrom != null)
                        {
                            RENMENOScreenParserExpression exp_from = GetExpressionById(jsonExpressionAttrFrom.id);
                            exp.MinExpression = exp_from;
                            RemoveExpressionById(jsonExpressionAttrFrom.id);
                        }
                    }
                    if (animation_position.HorizontalValueRangeTo != null)
                    {
                        var jsonExpressionAttrTo = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(animation_position.HorizontalValueRangeTo);
                        if (jsonExpressionAttrTo != null)
                        {
                            RENMENOScreenParserExpression exp_to = GetExpressionById(jsonExpressionAttrTo.id);
                            exp.MaxExpression = exp_to;
                            RemoveExpressionById(jsonExpressionAttrTo.id);
                        }
                    }
                }
            }
            // The vertical axis mirrors the horizontal one; the single Security value applies to
            // both.
            if (animation_position.VerticalTagExpression != null)
            {
                var jsonExpressionAttr = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(animation_position.VerticalTagExpression);
                if (jsonExpressionAttr != null)
                {
                    RENMENOScreenParserExpression exp = GetExpressionById(jsonExpressionAttr.id);
                    if (animation_position.Security != null && animation_position.Security.Length > 0)
                        exp.Security = Convert.ToInt32(animation_position.Security);
                    if (animation_position.VerticalValueRangeFrom != null)
                    {
                        var jsonExpressionAttrFrom = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(animation_position.VerticalValueRangeFrom);
                        if (jsonExpressionAttrFrom != null)
                        {
                            RENMENOScreenParserExpression exp_from = GetExpressionById(jsonExpressionAttrFrom.id);
                            exp.MinExpression = exp_from;
                            RemoveExpressionById(jsonExpressionAttrFrom.id);
                        }
                    }
                    if (animation_position.VerticalValueRangeTo != null)
                    {
                        var jsonExpressionAttrTo = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(animation_position.VerticalValueRangeTo);
                        if (jsonExpressionAttrTo != null)
                        {
                            RENMENOScreenParserExpression exp_to = GetExpressionById(jsonExpressionAttrTo.id);
                            exp.MaxExpression = exp_to;
                            RemoveExpressionById(jsonExpressionAttrTo.id);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same linking as for positions: security goes onto the tag expression, and the Min and
        /// Max expressions are nested into it and removed from the dictionaries. An empty
        /// TagExpression leaves everything unlinked.
        /// </summary>
        private void ParseTextDataLinkConstraints(XmlNode node)
        {
            TextDataLinkType textdatalink = null;
            textdatalink = (UnSerializeStudioScreenObjects(node) as TextDataLinkType);

            if ((textdatalink == null) ||
                textdatalink.TagExpression == null || textdatalink.TagExpression.Length <= 0)
                return;
            var jsonExpressionAttr = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(textdatalink.TagExpression);
            if (jsonExpressionAttr == null) return;
            
            RENMENOScreenParserExpression exp = GetExpressionById(jsonExpressionAttr.id);
            if (textdatalink.Security != null && textdatalink.Security.Length > 0)
                exp.Security = Convert.ToInt32(textdatalink.Security);
            if (textdatalink.Min != null)
            {
                var jsonExpressionAttrMin = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(textdatalink.Min);
                if (jsonExpressionAttrMin != null)
                {
                    RENMENOScreenParserExpression exp_from = GetExpressionById(jsonExpressionAttrMin.id);
                    exp.MinExpression = exp_from;
                    RemoveExpressionById(jsonExpressionAttrMin.id);
                }
            }
            if (textdatalink.Max != null)
            {
                var jsonExpressionAttrMax = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(textdatalink.Max);
                if (jsonExpressionAttrMax != null)
                {
                    RENMENOScreenParserExpression exp_to = GetExpressionById(jsonExpressionAttrMax.id);
                    exp.MaxExpression = exp_to;
                    RemoveExpressionById(jsonExpressionAttrMax.id);
                }
            }
        }
        /// <summary>
        /// Radio buttons, check boxes and text boxes carry their security on the Tag expression;
        /// Security text must parse as an integer when present.
        /// </summary>
        private void ParseRadioButtonConstraints(XmlNode node)
        {
            var radiobutton = UnSerializeStudioScreenObjects(node) as RadioButtonType;

            if (radiobutton == null) return;
            if (radiobutton.Tag == null) return;
            var jsonExpressionAttr = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(radiobutton.Tag);
            if (jsonExpressionAttr == null) return;

            RENMENOScreenParserExpression exp = GetExpressionById(jsonExpressionAttr.id);
            if (radiobutton.Security != null && radiobutton.Security.Length > 0)
                exp.Security = Convert.ToInt32(radiobutton.Security);
        }
        /// <summary>
        /// Same as for radio buttons: only the Tag expression receives the object's security.
        /// </summary>
        private void ParseCheckBoxConstraints(XmlNode node)
        {
            var checkbox = UnSerializeStudioScreenObjects(node) as CheckBoxType;

            if (checkbox == null) return;
            if (checkbox.Tag == null) return;
            var jsonExpressionAttr = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(checkbox.Tag);
            if (jsonExpressionAttr == null) return;

            RENMENOScreenParserExpression exp = GetExpressionById(jsonExpressionAttr.id);
            if (checkbox.Security != null && checkbox.Security.Length > 0)
                exp.Security = Convert.ToInt32(checkbox.Security);
        }
        /// <summary>
        /// Applies security to the Tag expression, then nests Min and Max as TextDataLink does.
        /// </summary>
        private void ParseTextBoxConstraints(XmlNode node)
        {
            var textBox = UnSerializeStudioScreenObjects(node) as TextBoxType;

            if (textBox == null) return;
            if (textBox.Tag == null) return;
            var jsonExpressionAttr = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(textBox.Tag);
            if (jsonExpressionAttr == null) return;

            RENMENOScreenParserExpression exp = GetExpressionById(jsonExpressionAttr.id);
            if (textBox.Security != null && textBox.Security.Length > 0)
                exp.Security = Convert.ToInt32(textBox.Security);

            if (textBox.Min != null)
            {
                var jsonExpressionAttrMin = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(textBox.Min);
                if (jsonExpressionAttrMin != null)
                {
                    RENMENOScreenParserExpression exp_from = GetExpressionById(jsonExpressionAttrMin.id);
                    exp.MinExpression = exp_from;
                    RemoveExpressionById(jsonExpressionAttrMin.id);
                }
            }
            if (textBox.Max != null)
            {
                var jsonExpressionAttrMax = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(textBox.Max);
                if (jsonExpressionAttrMax != null)
                {
                    RENMENOScreenParserExpression exp_to = GetExpressionById(jsonExpressionAttrMax.id);
                    exp.MaxExpression = exp_to;
                    RemoveExpressionById(jsonExpressionAttrMax.id);
                }
            }
        }
        /// <summary>
        /// Applies security to the label and position expressions, then, for database or
        /// static-label sources, registers a data source and points the div's data attribute at its
        /// id.
        /// </summary>
        private void ParseComboBoxConstraints(XmlNode node, XmlNode domNode)
        {
            var comboBox = UnSerializeStudioScreenObjects(node) as ComboBoxType;
            if (comboBox == null) return;

            if (comboBox.Label != null)
            {
                var jsonExpressionAttr = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(comboBox.Label);
                if (jsonExpressionAttr != null)
                {
                    RENMENOScreenParserExpression exp = GetExpressionById(jsonExpressionAttr.id);
                    if (comboBox.Security != null && comboBox.Security.Length > 0)
                        exp.Security = Convert.ToInt32(comboBox.Security);
                }
            }

            if (comboBox.ComboPosition != null)
            {
                var jsonExpressionAttr = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(comboBox.ComboPosition);
                if (jsonExpressionAttr != null)
                {
                    RENMENOScreenParserExpression exp = GetExpressionById(jsonExpressionAttr.id);
                    if (comboBox.Security != null && comboBox.Security.Length > 0)
                        exp.Security = Convert.ToInt32(comboBox.Security);
                }
            }

            if (comboBox.DataSourceType == ComboBoxTypeDataSourceType.Database || comboBox.DataSourceType == ComboBoxTypeDataSourceType.StaticLabels)
            {
                RENMENOScreenParserDataSource _dataSource = null;
                _dataSource = new RENMENOScreenParserDataSource();
                var dataSourceValueAttr = _htmlDoc.CreateAttribute("data");
                // The div's inline item list is emptied and its reload, field and tableName
                // attributes removed, leaving the data attribute as the div's link to this source.
                var itemListAttr = domNode.Attributes["itemList"];
                if (itemListAttr != null)
                {
                    itemListAttr.Value = "[]";
                }

                var reloadAttr = domNode.Attributes["reload"];
                var fieldAttr = domNode.Attributes["field"];
                var tableNameAttr = domNode.Attributes["tableName"];

                if (reloadAttr != null)
                    domNode.Attributes.Remove(reloadAttr);
                if (fieldAttr != null)
                    domNode.Attributes.Remove(fieldAttr);
                if (tableNameAttr != null)
                    domNode.Attributes.Remove(tableNameAttr);

                switch (comboBox.DataSourceType)
                {
                    case ComboBoxTypeDataSourceType.Database:
                        _dataSource.DSType = ScreenDataSourceType.Database;
                        break;
                    case ComboBoxTypeDataSourceType.StaticLabels:
                        _dataSource.DSType = ScreenDataSourceType.ComboBoxList;
                        break;
                }
                // Shares the counter with expressions and commands, so the data source id does not
                // repeat any of theirs.
                _dataSource.Id = GenerateId();
                dataSourceValueAttr.Value = "{\"id\": " + _dataSource.Id + ",\"isExp\":true}";
                domNode.Attributes.Append(dataSourceValueAttr);

                if (comboBox.DataSourceType == ComboBoxTypeDataSourceType.Database)
                {
                    JsonExpressionAttr jsonExpressionAttrField = null;
                    JsonExpressionAttr jsonExpressionAttrTableName = null;
                    JsonExpressionAttr jsonExpressionAttrReload = null;

                    // These fields hold id references; the registered expression texts become the
                    // column, the table-name configuration and the reload value, while the
                    // expressions themselves stay registered.
                    if (comboBox.Field != null)
                        jsonExpressionAttrField = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(comboBox.Field);
                    if (comboBox.TableName != null)
                        jsonExpressionAttrTableName = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(comboBox.TableName);
                    if (comboBox.Reload != null)
                        jsonExpressionAttrReload = global::CalroRel.Util.JsonHelper.JsonDeserialize<JsonExpressionAttr>(comboBox.Reload);
                    if (jsonExpressionAttrField != null)
                    {
                        RENMENOScreenParserExpression exp_field = GetExpressionById(jsonExpressionAttrField.id);
                        if (exp_field != null)
                            _dataSource.Columns.Add(GetExpressionById(jsonExpressionAttrField.id).Expression);
                    }
                    if (jsonExpressionAttrTableName != null)
                    {
                        RENMENOScreenParserExpression exp_tn = GetExpressionById(jsonExpressionAttrTableName.id);
                        if (exp_tn != null)
                            _dataSource.Config = GetExpressionById(jsonExpressionAttrTableName.id).Expression;
                    }
                    if (jsonExpressionAttrReload != null)
                    {
                        RENMENOScreenParserExpression exp_reload = GetExpressionById(jsonExpressionAttrReload.id);
                        if (exp_reload != null)
                            _dataSource.Reload = GetExpressionById(jsonExpressionAttrReload.id).Expression;
                    }
                }
                #region ComboBoxTypeDataSourceType-StaticLabels
                // Config is the labels joined by carriage returns with none at the end: labels A
                // and B give A, a carriage return, then B; no labels give an empty string.
                if (comboBox.DataSourceType == ComboBoxTypeDataSourceType.StaticLabels)
                {
                    // static labels are joined into the configuration string
                    _dataSource.Config = "";
                    foreach (string te in comboBox.ItemList)
                        _dataSource.Config += te + '\r';


                    // NOTE: last '\r' of config is not necessary!
                    if (_dataSource.Config.Length > 0 && _dataSource.Config[_dataSource.Config.Length - 1] == '\r')
                        _dataSource.Config = _dataSource.Config.Remove(_dataSource.Config.Length - 1);

                    _dataSource.Reload = "";
                }
                #endregion
                if (_dataSource != null)
                    _data_sources.Add(_dataSource);
            }
        }

        /// <summary>
        /// HTML DOM-nodes' id is a command's id,
        /// and this function just adds these nodes to anim-node.
        /// Parse the command item choice
        /// </summary>
        /// <param name="anim">html node</param>
        /// <param name="evt">expression item choice</param>
        /// <param name="security"></param>
        private void ParseCommandItemChoice(XmlNode anim, CommandEventType evt, string security, string nodeName, string context, XmlNode idNode)
        {
            // Builds one command from an event choice, registers it, and appends an element named
            // nodeName holding its id to the animation XML node, so ParseAnimation later emits
            // that id among the animation's members.
            RENMENOScreenParserCommand cmd = new RENMENOScreenParserCommand();
            cmd.Context = "Object: " + _current_object_id.ToString() + " " + context;

            // For every choice except BuiltInScript, Item is the tag or screen name used as the
            // operand in the switch below.
            ItemChoiceType itemType = evt.ItemElementName;
            /// NOTE: DotNet's XmlDocument automatic corrects types so - cast "ResetTag" to string didn't works properly
            /// Manual type-conversion via switch 
            if (itemType != ItemChoiceType.BuiltInScript)
                cmd.Command = evt.Item.ToString();

            // The element is created in _htmlDoc and imported into the animation's own document
            // before appending, since XmlNode accepts children only from its own document.
            idNode = _htmlDoc.CreateNode(XmlNodeType.Element, nodeName, "");

            if (cmd != null)
            {
                switch (itemType)
                {
                    // Parse multiple line script 
                    //  1. Remove new line and spaces not important
                    //  2. Modify commands for converter SYNTAX
                    case ItemChoiceType.BuiltInScript:
                        var _script = evt.Item as CommandEventTypeBuiltInScript;

                        StringBuilder builder = new StringBuilder(1024);
                        // Each line with a non-null Expression yields exactly one output line, and
                        // blank or /-prefixed lines yield an empty one, so line positions of the
                        // script are kept.
                        for (int i = 0; i < _script.Line.Length; i++)
                        {
                            if (_script.Line[i].Expression != null)
                            {
                                string line_str = _script.Line[i].Expression.TrimStart(' ');
                                if (line_str.Length == 0 || line_str[0] == '/')
                                {
                                    builder.AppendLine();
                                    continue;
                                }
                                // convert...
                                if (_script.Line[i].Tag != null && _script.Line[i].Tag.Length > 0)
                                {//all to set TAG
                                    // A line with a Tag becomes the assignment tag=expression,
                                    // both sides converted by ScreenWrapper.BuiltInToCode.
                                    builder.Append(ScreenWrapper.BuiltInToCode(_script.Line[i].Tag));
                                    builder.Append("=");
                                    builder.Append(ScreenWrapper.BuiltInToCode(_script.Line[i].Expression));
                                }
                                else
                                {// or to just wrap to function $Built...
                                    // Lines without a tag are wrapped in $BuiltInPassThrough(...).
                                    builder.Append(String.Format("$BuiltInPassThrough({0})", ScreenWrapper.BuiltInToCode(_script.Line[i].Expression)));
                                }
                                // add a command line
                                builder.AppendLine();
                            }
                        }
                        cmd.Command = builder.ToString();
                        break;
                    // Set and reset assign 1 or 0 to the tag; toggle assigns the converted
                    // $Toggle(tag) call to it.
                    case ItemChoiceType.SetTag:
                        cmd.Command = ScreenWrapper.BuiltInToCode(cmd.Command) + " = 1";
                        break;
                    case ItemChoiceType.ResetTag:
                        cmd.Command = ScreenWrapper.BuiltInToCode(cmd.Command) + " = 0";
                        break;
                    case ItemChoiceType.ToggleTag:
                        cmd.Command = ScreenWrapper.BuiltInToCode(cmd.Command) + "=" +
                            ScreenWrapper.BuiltInToCode("$Toggle(" + cmd.Command + ")");
                        break;
                    case ItemChoiceType.OpenScreen:
                        // Open and close put the screen name in double quotes inside Open(...) or
                        // Close(...).
                        cmd.Command = ScreenWrapper.BuiltInToCode("Open(\"" + cmd.Command + "\")");
                        break;
                    case ItemChoiceType.CloseScreen:
                        cmd.Command = ScreenWrapper.BuiltInToCode("Close(\"" + cmd.Command + "\")");
                        break;
                }
                cmd.Id = GenerateId();
                // Convert.ToUInt32 turns a null security string into 0 and throws on negative or
                // non-numeric text.
                cmd.Security = Convert.ToUInt32(security);
                idNode.AppendChild(_htmlDoc.CreateTextNode(cmd.Id.ToString()));
                anim.AppendChild(anim.OwnerDocument.ImportNode(idNode, true));
                _commands.Add(cmd.Id, cmd);
            }
        }
        #endregion

        #region Create...Widget/Control
        /// <summary>
        /// Screen creator
        /// </summary>
        /// <param name="node"></param>
        /// <param name="htmlDomNode"></param>
        private void CreateScreen(XmlNode node, XmlNode htmlDomNode)
        {
            if (node == null) return;

            XmlAttribute _attr = _htmlDoc.CreateAttribute("_attr");
            // Screen attributes, with logic nodes already removed by ParseNodes, are serialized
            // into _attr; ToJsonEx also registers any expressions among them.
            _attr.Value = ToJsonEx(node);

            //<Screen> node should be only!
            XmlAttribute _type = _htmlDoc.CreateAttribute("data-dojo-type");
            _type.Value = Resources.SCREEN_DIALOG;

            htmlDomNode.Attributes.Append(_attr);
            htmlDomNode.Attributes.Append(_type);
        }
        /// <summary>
        /// Create the widget function work right only for  Rectangle, Ellipse
        /// </summary>
        /// <param name="node"></param>
        /// <param name="domNode"></param>
        /// <param name="widgetName"></param>
        private XmlNode CreateWidget(XmlNode node, XmlNode domNode, string widgetName)
        {
            if (node == null) return null;
            // Every child of the source node is parsed onto this div: simple children as
            // attributes, AnimationsList into _animations and commands.
            XmlNode childDomNode = _htmlDoc.CreateElement("div");
            XmlAttribute type = _htmlDoc.CreateAttribute("data-dojo-type");
            type.Value = widgetName;
            domNode.AppendChild(childDomNode);
            childDomNode.Attributes.Append(type);
            ParseNodes(node.ChildNodes, childDomNode);
            // An empty text child prevents a self-closing <div/> in the output, as for the root
            // div.
            if (childDomNode.ChildNodes.Count == 0)
                childDomNode.AppendChild(_htmlDoc.CreateTextNode(""));

            return childDomNode;
        }
        private void CreateCustomWidget(XmlNode node, XmlNode domNode, CustomWidgetOriginType type)
        {
            XmlNode childDomNode;
            XmlAttribute rType = null, cw_attr = null, security = null;
            // The Security element is required; a missing one throws before anything is appended
            // to the parent div.
            int obj_security = Convert.ToInt32(node["Security"].InnerText);

            childDomNode = _htmlDoc.CreateElement("div");

            rType = _htmlDoc.CreateAttribute("data-dojo-type");
            rType.Value = Resources.CUSTOM_WIDGET;

            security = _htmlDoc.CreateAttribute("security");
            security.Value = obj_security.ToString();

            domNode.AppendChild(childDomNode);
            childDomNode.Attributes.Append(rType);

            //Group Attributes!!!
            foreach (XmlNode atrr in node.ChildNodes)
            {
                // Every child except Properties and Events, compared case-insensitively, becomes
                // an attribute on the div.
                if (atrr.Name != null && atrr.Name.ToLower() != "properties" && atrr.Name.ToLower() != "events")
                {
                    XmlAttribute hatt = _htmlDoc.CreateAttribute(ToCamel(atrr.Name));
                    hatt.Value = ParseAttribute(atrr);
                    childDomNode.Attributes.Append(hatt);
                }
            }
            cw_attr = _htmlDoc.CreateAttribute("_cw_attr");
            // _cw_attr becomes one object literal: property entries, a properties name list, event
            // entries with their Disable companions, then a commands name list, e.g.
            // {'Level':{...},'properties':['Level'],'Press':{...},'PressDisable':{...},'commands':['Press']}.
            cw_attr.Value += "{";

            // Properties are parsed before events, so their ids come first from the shared
            // counter.
            ParseCustomWidgetProperties(node, cw_attr, obj_security, type);
            cw_attr.Value += ",";
            ParseCustomWidgetEvents(node, cw_attr, obj_security, type);
            cw_attr.Value += "}";
            childDomNode.Attributes.Append(cw_attr);
            if (childDomNode.ChildNodes.Count == 0)
                childDomNode.AppendChild(_htmlDoc.CreateTextNode(""));
        }
        private void ParseCustomWidgetEvents(XmlNode node, XmlAttribute cw_attr, int obj_security, CustomWidgetOriginType type)
        {
            XmlNodeList eventNodes = null;
            XmlAttribute pAtrr = null, pdAttr = null;
            RENMENOScreenParserCommand pCmd;
            CustomCommandType customCmd = null;
            CommandEventType cEvt = null;
            int rsecurity = 0;
            List<string> commandNames = new List<string>();

            // The Events element is required; each Event child is deserialized and cast to
            // CustomCommandType, and the cast throws if its schema type maps to another class.
            eventNodes = node.SelectSingleNode("Events").SelectNodes("Event");
            for (int i = 0; i < eventNodes.Count; i++)
            {
                customCmd = (CustomCommandType)UnSerializeStudioScreenObjects(eventNodes[i]); // proxy conversion
                if (customCmd != null)
                {
                    // Prepare objects
                    pAtrr = _htmlDoc.CreateAttribute(customCmd.Name);
                    pdAttr = _htmlDoc.CreateAttribute(customCmd.Name + "Disable");
                    pCmd = new RENMENOScreenParserCommand();
                    pCmd.Command = "";
                    pCmd.Context = "Object: " + _current_object_id.ToString() + " " + customCmd.Name;
                    cEvt = customCmd.Script;

                    {
                        // Expression for DisableExpression
                        var exp = new RENMENOScreenParserExpression();
                        // The disable expression takes its id before the command does: with the
                        // counter at 9, Disable gets 10 and the command 11.
                        exp.Id = GenerateId();
                        exp.Expression = customCmd.Disable;
                        exp.Context = "CustomCommand: " + _current_object_id.ToString() + " (DisableExpression)";
                        _expressions.Add(exp.Id, exp);

                        // Connect with data-driven connection-layer
                        rsecurity = Convert.ToInt32(customCmd.Security);
                        // Zero security means the event inherits the widget's security.
                        if (rsecurity == 0)
                            rsecurity = obj_security;

                        // Script section
                        ItemChoiceType itemType = cEvt.ItemElementName;
                        /// NOTE: DotNet's XmlDocument automatic corrects types so - cast "ResetTag" to string didn't works properly
                        /// Manual type-conversion via switch 
                        if (itemType != ItemChoiceType.BuiltInScript)
                            pCmd.Command = cEvt.Item.ToString();
                        switch (itemType)
                        {
                            // Parse multiple line script 
                            //  1. Remove new line and spaces not important
                            //  2. Modify commands for converter SYNTAX
                            case ItemChoiceType.BuiltInScript:
                                var _script = cEvt.Item as CommandEventTypeBuiltInScript;
                                // A BuiltInScript item that is not a script object skips the rest
                                // of this event: no command or entries are added, though its
                                // disable expression stays registered.
                                if (_script == null) continue;

                                StringBuilder builder = new StringBuilder(1024);
                                for (int j = 0; j < _script.Line.Length; j++)
                                {
                                    if (_script.Line[j].Expression != null)
                                    {
                                        string line_str = _script.Line[j].Expression.TrimStart(' ');
                                        if (line_str.Length == 0 || line_str[0] == '/')
                                        {
                                            builder.AppendLine();
                                            continue;
                                        }
                                        // convert...
                                        if (_script.Line[j].Tag != null && _script.Line[j].Tag.Length > 0)
                                        {//all to set TAG
                                            builder.Append(ScreenWrapper.BuiltInToCode(_script.Line[j].Tag));
                                            builder.Append("=");
                                            builder.Append(ScreenWrapper.BuiltInToCode(_script.Line[j].Expression));
                                        }
                                        else
                                        {// or to just wrap to function $Built...
                                            builder.Append(String.Format("$BuiltInPassThrough({0})",
                                                ScreenWrapper.BuiltInToCode(_script.Line[j].Expression)));
                                        }
                                        // add a command line
                                        builder.AppendLine();
                                    }
                                }
                                pCmd.Command = builder.ToString();
                                break;
                            case ItemChoiceType.SetTag:
                                pCmd.Command = ScreenWrapper.BuiltInToCode(pCmd.Command) + " = 1";
                                break;
                            case ItemChoiceType.ResetTag:
                                pCmd.Command = ScreenWrapper.BuiltInToCode(pCmd.Command) + " = 0";
                                break;
                            case ItemChoiceType.ToggleTag:
                                pCmd.Command = ScreenWrapper.BuiltInToCode(pCmd.Command) + "=" +
                                    ScreenWrapper.BuiltInToCode("$Toggle(" + pCmd.Command + ")");
                                break;
                            case ItemChoiceType.OpenScreen:
                                pCmd.Command = ScreenWrapper.BuiltInToCode("Open(\"" + pCmd.Command + "\")");
                                break;
                            case ItemChoiceType.CloseScreen:
                                pCmd.Command = ScreenWrapper.BuiltInToCode("Close(\"" + pCmd.Command + "\")");
                                break;
                        }
                        pCmd.Id = GenerateId();
                        pCmd.Security = Convert.ToUInt32(rsecurity);
                        _commands.Add(pCmd.Id, pCmd);

                        // encoding a ids
                        var jsonCustomCommandAttr = new global::CalroRel.Util.JsonCustomCommandAttr();
                        jsonCustomCommandAttr.id = pCmd.Id;
                        jsonCustomCommandAttr.security = rsecurity;
                        jsonCustomCommandAttr.disableId = exp.Id;

                        // The event's entry carries the command id, its security and the
                        // disable-expression id; the companion Disable entry references the
                        // disable expression with security 0.
                        pAtrr.Value = global::CalroRel.Util.JsonHelper.JsonSerializer<JsonCustomCommandAttr>(jsonCustomCommandAttr);
                        var jsonExpressionAttr = new global::CalroRel.Util.JsonExpressionAttr();
                        jsonExpressionAttr.id = exp.Id;
                        jsonExpressionAttr.security = 0;
                        jsonExpressionAttr.isExp = true;
                        pdAttr.Value = global::CalroRel.Util.JsonHelper.JsonSerializer<JsonExpressionAttr>(jsonExpressionAttr);
                    }

                    commandNames.Add(pAtrr.Name);

                    cw_attr.Value += "'" + pAtrr.Name + "':" + pAtrr.Value + ",";
                    cw_attr.Value += "'" + pdAttr.Name + "':" + pdAttr.Value + ",";
                }
            }
            // The commands list ends the events section with no trailing comma, since each event
            // entry above ends with one.
            pAtrr = _htmlDoc.CreateAttribute("commands");
            pAtrr.Value = global::CalroRel.Util.JsonHelper.JsonSerializer<List<string>>(commandNames);

            cw_attr.Value += "'" + pAtrr.Name + "':" + pAtrr.Value;
        }
        private void ParseCustomWidgetProperties(XmlNode node, XmlAttribute cw_attr, int obj_security, CustomWidgetOriginType type)
        {
            XmlAttribute xatr = null;
            string xName = null;
            bool isStringExp = false;
            object exp = null;
            XmlNodeList propertyNodes = null;
            RENMENOScreenParserExpression expr;
            List<string> propertyNames = new List<string>();//names
            int exp_id = 0, rsecurity = 0;

            // Each Property needs Name, Security, IsStringExpression and Writable children, and a
            // missing one throws; Expression may be absent and then defaults to ''.
            propertyNodes = node.SelectSingleNode("Properties").SelectNodes("Property");
            for (int i = 0; i < propertyNodes.Count; i++)
            {
                xName = propertyNodes[i]["Name"].InnerText;
                xatr = _htmlDoc.CreateAttribute(xName);
                exp = null;

                // Null pattern
                if (propertyNodes[i]["Expression"] != null)
                    exp = propertyNodes[i]["Expression"].InnerText;

                if (exp == null)
                {
                    xatr.Value = "\'\'";
                    exp = "\'\'";
                }

                exp_id = GenerateId();
                rsecurity = Convert.ToInt32(propertyNodes[i]["Security"].InnerText);

                // Expression node
                expr = new RENMENOScreenParserExpression();
                isStringExp = Convert.ToBoolean(propertyNodes[i]["IsStringExpression"].InnerText);

                expr.Id = exp_id;
                expr.Expression = exp.ToString();
                expr.Security = rsecurity;
                expr.Writable = Convert.ToBoolean(propertyNodes[i]["Writable"].InnerText);
                // Zero means the widget's own security for the registered expression, while the
                // JSON entry below keeps the property's raw value.
                if (expr.Security == 0) // Security is "as widget's object security level"
                    expr.Security = obj_security;

                if (!isStringExp) // Add to expressions collection
                {
                    expr.Context = "Object: " + _current_object_id.ToString() + " (Expression)";
                    _expressions.Add(expr.Id, expr);
                }
                else
                {
                    expr.Context = "Object: " + _current_object_id.ToString() + " (String Expression)";
                    _stringExpressions.Add(expr.Id, expr);
                }
                // Raw text is kept by id for every property, including those later removed from
                // _expressions.
                _expressionsValue.Add(expr.Id, exp.ToString());

                //Custom widget trend internal dataSource:
                if (type == CustomWidgetOriginType.INTERNAL_TREND && _trend_datasource != null)
                {
                    // For an internal trend, each property whose name starts with PointTagField
                    // adds its text as a data-source column in template order, and a property
                    // starting with QueryResults hands its id to the data source and leaves
                    // _expressions, reachable then only as that source's id.
                    if (xName.IndexOf("PointTagField") == 0)
                        _trend_datasource.Columns.Add(exp.ToString());
                    else if (xName.IndexOf("QueryResults") == 0)
                    {
                        _trend_datasource.Id = exp_id;
                        _expressions.Remove(_trend_datasource.Id);
                    }
                }

                // The grid only claims QueryResults here; its columns were already filled by
                // CreateGridDataBase.
                if (type == CustomWidgetOriginType.INTERNAL_GRID && _grid_datasource != null)
                {
                    if (xName.IndexOf("QueryResults") == 0)
                    {
                        _grid_datasource.Id = exp_id;
                        _expressions.Remove(_grid_datasource.Id);
                    }
                }

                var jsonExpressionAttr = new global::CalroRel.Util.JsonExpressionAttr();
                jsonExpressionAttr.id = exp_id;
                jsonExpressionAttr.isExp = true;
                jsonExpressionAttr.security = rsecurity;
                var jsonExpressionAttrValue = global::CalroRel.Util.JsonHelper.JsonSerializer<JsonExpressionAttr>(jsonExpressionAttr);

                xatr.Value = jsonExpressionAttrValue;

                propertyNames.Add(xName);

                // Each property entry ends with a comma because the properties list is appended
                // after the loop.
                cw_attr.Value += "'" + xatr.Name + "':" + xatr.Value + ",";
            }
            xatr = _htmlDoc.CreateAttribute("properties");

            xatr.Value = global::CalroRel.Util.JsonHelper.JsonSerializer<List<string>>(propertyNames);

            cw_attr.Value += "'" + xatr.Name + "':" + xatr.Value;
        }
        /// <summary>
        /// This and the other one-line creators below differ only in the widget type name passed to
        /// CreateWidget.
        /// </summary>
        private void CreateRectangle(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.RECTANGLE);
        }
        private void CreateEllipse(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.ELLIPSE);
        }
        private void CreateLine(XmlNode node, XmlNode domNode)
        {
            XmlAttribute xatr;
            //create widget node
            XmlNode childDomNode = CreateWidget(node, domNode, Resources.LINE);
            if (childDomNode == null) return;
            //process points nodes
            foreach (XmlNode pNode in node.SelectNodes("Points"))
            {
                // Points is removed from the source node, and the rebuilt attribute replaces any
                // same-named attribute CreateWidget already appended, because
                // XmlAttributeCollection.Append removes an existing attribute with that name.
                node.RemoveChild(pNode);
                xatr = _htmlDoc.CreateAttribute(ToCamel(pNode.Name));
                xatr.Value = "[";
                // Each point is exported by ToJson and joined into an array: two points give
                // [{...},{...}], none gives [].
                foreach (XmlNode point in pNode.ChildNodes)
                    xatr.Value += (ToJson(point) + ",");
                if (xatr.Value[xatr.Value.Length - 1] == ',')
                    xatr.Value = xatr.Value.Remove(xatr.Value.Length - 1);
                xatr.Value += "]";

                childDomNode.Attributes.Append(xatr);
            }
        }
        /// <summary>
        /// Same point handling as CreateLine, under the open-polygon widget type.
        /// </summary>
        private void CreateOpenPolygon(XmlNode node, XmlNode domNode)
        {
            XmlAttribute xatr;
            //create widget node
            XmlNode childDomNode = CreateWidget(node, domNode, Resources.OPEN_POLIGON);
            if (childDomNode == null) return;

            //process points nodes
            foreach (XmlNode pNode in node.SelectNodes("Points"))
            {
                node.RemoveChild(pNode);
                xatr = _htmlDoc.CreateAttribute(ToCamel(pNode.Name));
                xatr.Value = "[";
                foreach (XmlNode point in pNode.ChildNodes)
                    xatr.Value += (ToJson(point) + ",");
                if (xatr.Value[xatr.Value.Length - 1] == ',')
                    xatr.Value = xatr.Value.Remove(xatr.Value.Length - 1);
                xatr.Value += "]";

                childDomNode.Attributes.Append(xatr);
            }
        }
        /// <summary>
        /// Same point handling as CreateLine, under the closed-polygon widget type.
        /// </summary>
        private void CreateClosedPolygon(XmlNode node, XmlNode domNode)
        {
            XmlAttribute xatr;
            //create widget node
            XmlNode childDomNode = CreateWidget(node, domNode, Resources.CLOSED_POLIGON);
            if (childDomNode == null) return;

            //process points nodes
            foreach (XmlNode pNode in node.SelectNodes("Points"))
            {
                node.RemoveChild(pNode);
                xatr = _htmlDoc.CreateAttribute(ToCamel(pNode.Name));
                xatr.Value = "[";
                foreach (XmlNode point in pNode.ChildNodes)
                    xatr.Value += (ToJson(point) + ",");
                if (xatr.Value[xatr.Value.Length - 1] == ',')
                    xatr.Value = xatr.Value.Remove(xatr.Value.Length - 1);
                xatr.Value += "]";

                childDomNode.Attributes.Append(xatr);
            }
        }
        private void CreateRoundedRectangle(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.ROUNDED_RECTANGLE);
        }
        private void CreateRadioButton(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.RADIO_BUTTON);
        }
        private void CreateText(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.TEXT);
        }
        private void CreateTextBox(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.TEXT_BOX);
        }
        private XmlNode CreateComboBox(XmlNode node, XmlNode domNode)
        {
            return CreateWidget(node, domNode, Resources.COMBOBOX);
        }
        private void CreateCheckBox(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.CHECKBOX);
        }
        private void CreateButton(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.BUTTON);
        }
        private void CreatePushButton(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.PUSH_BUTTON);
        }
        private void CreateListBox(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.LISTBOX);
        }
        private void CreateSmartMessage(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.SMART_MESSAGE);
        }
        private void CreateTrendType(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.TREND);
        }

        /// <summary>
        /// Trend Control is just a Custom widget which just has a special behavior in the widget configurator dialog.
        /// And no more....
        /// </summary>
        /// <param name="node"></param>
        /// <param name="domNode"></param>
        private void CreateTrendControlType(XmlNode node, XmlNode domNode)
        {
            String duration_string = "";
            String[] convStr;
            int duration_seconds = 0;

            //Initialize specific trend's DataSource
            _trend_datasource = new RENMENOScreenParserDataSource();
            _trend_datasource.DSType = ScreenDataSourceType.Trend;
            _trend_datasource.Config = " "; // we need to call ReadConfiguration method at startup time


            // Loads the template with this control's points spliced in; a null template returns
            // before the data source is registered.
            LoadTrendControlWidgetTemplateDoc(node);
            if (_trendControlWidgetTemplateDoc == null) return;

            //find Object
            XmlNode controlNode = _trendControlWidgetTemplateDoc.SelectSingleNode("descendant::Object");

            //Position 
            XmlNode positionNode = controlNode.SelectSingleNode("Position");
            // The four bounds are copied as text from the source control into the template; a
            // missing one throws and ParseNodes drops the control.
            positionNode.SelectSingleNode("left").InnerText = node.SelectSingleNode("Position/left").InnerText;
            positionNode.SelectSingleNode("top").InnerText = node.SelectSingleNode("Position/top").InnerText;
            positionNode.SelectSingleNode("right").InnerText = node.SelectSingleNode("Position/right").InnerText;
            positionNode.SelectSingleNode("bottom").InnerText = node.SelectSingleNode("Position/bottom").InnerText;

            string[] ToolbarAndAxesProps = {  //represents toolbar icons and axes attributes
                                   "ToolbarRunStop","ToolbarPeriod","AxesDataType","AxesDuration","AxesTime","AxesYMin","AxesYMax","AdvancedUpdateTrigger",
                                   "ToolbarCursor","ToolbarZoomIn","ToolbarZoomOut","ToolbarCancelZoom","ToolbarAutoScale","ToolbarRunStopVisible","ToolbarPeriodVisible","ToolbarCursorVisible",
                                   "ToolbarZoomInVisible","ToolbarZoomOutVisible","ToolbarCancelZoomVisible","ToolbarAutoScaleVisible",
                                   "ToolbarRunStopTooltip","ToolbarPeriodTooltip","ToolbarCursorTooltip","ToolbarZoomInTooltip","ToolbarZoomOutTooltip","ToolbarCancelZoomTooltip","ToolbarAutoScaleTooltip",
                                   "ToolbarVisible","LegendVisible","PeriodType"
                               };

            //Let's fill Control with data
            foreach (string str in ToolbarAndAxesProps)
            {
                // Only names from this list that exist on the source control overwrite template
                // expressions.
                if (node[str] != null)
                {
                    // The XPath starts at the template's root, so it finds the first matching
                    // Property anywhere in the template document.
                    XmlNode tNode = controlNode.SelectSingleNode(string.Format("//Property[Name = '{0}']", str));
                    if (str.CompareTo("AxesDuration") != 0)
                        tNode["Expression"].InnerText = node[str].InnerText;
                    else
                    {
                        // An AxesDuration in h:m:s form becomes hours with up to three decimals:
                        // 01:30:00 is 5400 seconds, giving 1.5, and 00:20:00 is 1200 seconds,
                        // giving 0.333. A value without a colon is copied unchanged.
                        duration_string = node[str].InnerText.Trim();
                        convStr = duration_string.Split(':');
                        if (convStr.Length > 1)
                        {
                            if (convStr.Length >= 1)
                                duration_seconds = Convert.ToInt32(convStr[0]) * 3600;
                            if (convStr.Length >= 2)
                                duration_seconds += Convert.ToInt32(convStr[1]) * 60;
                            if (convStr.Length >= 3)
                                duration_seconds += Convert.ToInt32(convStr[2]);

                            // Invariant culture keeps a dot as the decimal separator whatever the
                            // machine's locale.
                            tNode["Expression"].InnerText = String.Format(CultureInfo.InvariantCulture, "{0:0.###}", ((double)duration_seconds / 3600));
                        }
                        else
                            tNode["Expression"].InnerText = node[str].InnerText;
                    }
                }
            }

            XmlNode pointsCountNode = controlNode.SelectSingleNode(string.Format("//Property[contains(Name,\"{0}\")]", "PointsCount"));
            // PointsCount receives the count recorded while the template was built; the count is
            // then reset for the next trend control.
            pointsCountNode["Expression"].InnerText = _trend_points_count.ToString();
            _trend_points_count = 0;

            // Properties are registered only now, so point-field columns and the query id reach
            // the data source created above.
            CreateCustomWidget(controlNode, domNode, CustomWidgetOriginType.INTERNAL_TREND);

            _data_sources.Add(_trend_datasource);
            // Cleared so later custom widgets do not feed this data source.
            _trend_datasource = null;

            //reset the Template:
            _trendControlWidgetTemplateDoc = null;
        }

        private void CreateGridControlType(XmlNode node, XmlNode domNode)
        {
            // The template gets this control's columns, databases and selected values; a missing
            // resource makes the control produce nothing.
            LoadGridControlWidgetTemplateDoc(node);
            if (_gridControlWidgetTemplateDoc == null) return;

            //find Object
            XmlNode controlNode = _gridControlWidgetTemplateDoc.SelectSingleNode("descendant::Object");

            //Position 
            XmlNode positionNode = controlNode.SelectSingleNode("Position");
            positionNode.SelectSingleNode("left").InnerText = node.SelectSingleNode("Position/left").InnerText;
            positionNode.SelectSingleNode("top").InnerText = node.SelectSingleNode("Position/top").InnerText;
            positionNode.SelectSingleNode("right").InnerText = node.SelectSingleNode("Position/right").InnerText;
            positionNode.SelectSingleNode("bottom").InnerText = node.SelectSingleNode("Position/bottom").InnerText;

            string[] Props = {  //represents grid attributes
                                   "DataSourceType", "Disable", "Reload",
                                   "RowNumber", "NumberOfRows", "ShowIDColumn", "AllowSorting", "SelectedValuesSize"
                               };
            string[] Fonts = {  //represents font attributes
                                   "FontName", "FontStyle", "FontGdiCharSet", "FontSizeInPoints", "FontColor"
                               };
            string[] Colors = {  //represents color attributes
                                   "HighlightColor", "TextColor", "OddLinesColor", "EvenLinesColor"
                               };

            //Let's fill Control with data
            foreach (string s in Colors)
            {
                // Colors and font fields are copied unconditionally, so each must exist on the
                // source control; otherwise the exception drops the whole control in ParseNodes.
                XmlNode tNode = controlNode.SelectSingleNode(string.Format("//Property[Name = '{0}']", s));
                tNode["Expression"].InnerText = node[s].InnerText;
            }

            foreach (string s in Fonts)
            {
                XmlNode tNode = controlNode.SelectSingleNode(string.Format("//Property[Name = '{0}']", s));

                // FontColor goes through Color2RGB with its quotes stripped, giving for instance
                // rgb(255,0,0).
                if (s == "FontName")
                    tNode["Expression"].InnerText = node.SelectSingleNode("Font/Name").InnerText;
                else if (s == "FontStyle")
                    tNode["Expression"].InnerText = node.SelectSingleNode("Font/Style").InnerText;
                else if (s == "FontGdiCharSet")
                    tNode["Expression"].InnerText = node.SelectSingleNode("Font/GdiCharSet").InnerText;
                else if (s == "FontSizeInPoints")
                    tNode["Expression"].InnerText = node.SelectSingleNode("Font/SizeInPoints").InnerText;
                else if (s == "FontColor")
                    tNode["Expression"].InnerText = Color2RGB(node.SelectSingleNode("Font/FontColor")).Replace("'", "");
            }

            //Let's fill Control with data
            foreach (string s in Props)
            {
                // Grid settings are copied only when present on the source control.
                if (node[s] != null)
                {
                    XmlNode tNode = controlNode.SelectSingleNode(string.Format("//Property[Name = '{0}']", s));
                    tNode["Expression"].InnerText = node[s].InnerText;
                }
            }

            XmlNode columnCountNode = controlNode.SelectSingleNode(string.Format("//Property[contains(Name,\"{0}\")]", "ColumnsCount"));
            // ColumnsCount receives the count recorded while the columns were spliced into the
            // template.
            columnCountNode["Expression"].InnerText = _grid_columns_count.ToString();

            // Must run before CreateCustomWidget, which assigns the QueryResults id to the data
            // source created here, and before the column count is reset below.
            CreateGridDataBase(controlNode);

            CreateCustomWidget(controlNode, domNode, CustomWidgetOriginType.INTERNAL_GRID);

            _grid_columns_count = 0;
            _grid_datasource = null;

            //reset the Template:
            _gridControlWidgetTemplateDoc = null;
        }

        /// <summary>
        /// Creates the grid's database source with one column per grid column, taking each
        /// ColumnFieldNNNN expression and falling back to ColumnLabelNNNN when the field text is
        /// empty.
        /// </summary>
        private void CreateGridDataBase(XmlNode node)
        {
            try
            {
                //Initialize specific Grid's DataSource
                _grid_datasource = new RENMENOScreenParserDataSource();
                _grid_datasource.DSType = ScreenDataSourceType.Database;
                _grid_datasource.Config = " "; // we need to call ReadConfiguration method at startup time

                for (int i = 0; i < _grid_columns_count; i++)
                {
                    // Names use four-digit indexes, so column 3 reads ColumnField0003.
                    XmlNode fieldNode = node.SelectSingleNode(string.Format("//Property[Name = \'ColumnField{0:D4}\']", i));
                    string val = "";
                    if (fieldNode["Expression"].InnerText.Length == 0)
                    {
                        XmlNode labelNode = node.SelectSingleNode(string.Format("//Property[Name = \'ColumnLabel{0:D4}\']", i));
                        val = labelNode["Expression"].InnerText;
                    }
                    else
                        val = fieldNode["Expression"].InnerText;

                    _grid_datasource.Columns.Add(val);
                }

                // Only the first table name, DBTableName0000, sets the configuration; without it
                // Config stays a single space.
                XmlNode tableName = node.SelectSingleNode("//Property[Name = 'DBTableName0000']");

                if (tableName != null)
                    _grid_datasource.Config = tableName["Expression"].InnerText;


                XmlNode reload = node.SelectSingleNode("//Property[Name = 'Reload']");

                if (reload != null)
                    _grid_datasource.Reload = reload["Expression"].InnerText;


                // Reached only if nothing above threw; on any exception the source is not added to
                // _data_sources, though _grid_datasource still refers to it.
                if (_grid_datasource != null)
                    _data_sources.Add(_grid_datasource);
            }
            catch (Exception)
            {
            }
        }

        private void CreateGridType(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.GRID);
        }
        private void CreateAlarmEventType(XmlNode node, XmlNode domNode)
        {
            CreateWidget(node, domNode, Resources.ALARM_EVENT);
        }
        private void CreateLinkedPictureType(XmlNode node, XmlNode domNode)
        {
            if (node == null) return;

            // Picture paths are normalized before the widget renders them as attributes.
            var picPathes = node.SelectNodes("PicturePath");
            foreach (XmlNode path in picPathes)
            {
                // Backslashes become forward slashes, so pics\logo.bmp becomes pics/logo.bmp; a
                // path element with no text throws and drops the object.
                path.FirstChild.Value = path.FirstChild.Value.Replace('\\', '/');
            }

            CreateWidget(node, domNode, Resources.LINKED_PICTURE);
        }
        private void CreateGroup(XmlNode node, XmlNode domNode)
        {
            if (node == null) return;

            XmlNode parentPropsNode;
            // After the group's own div is built, the nested objects from ObjectsList are parsed
            // as child divs of it, each taking its own object number.
            XmlNode propsNode = CreateWidget(node, domNode, Resources.GROUP);

            // start parsing a group ...
            parentPropsNode = node.SelectSingleNode("ObjectsList");
            ParseNodes(parentPropsNode.ChildNodes, propsNode);
        }
        /// <summary>
        /// Handles each child of an AnimationsList: command children first have their events turned
        /// into registered commands, then every child is rendered into the owning div's _animations
        /// and checked for position or data-link constraints.
        /// </summary>
        private void CreateAnimation(XmlNode node, XmlNode domNode)
        {
            foreach (XmlNode anim in node.ChildNodes)
            {
                if (anim.SchemaInfo.SchemaType.Name == "CommandType") // parse a command sub-node
                {
                    var cmd = (CommandType)UnSerializeStudioScreenObjects(anim);
                    /*
                       <Events>
                        <OnDown><Message>BuiltInScript</Message><ItemChoice>BuiltInScript</ItemChoice></OnDown>
                        <OnUp>Message</OnUp><ItemChoice xsi:nil="true" />
                        <OnWhile><Message>BuiltInScript</Message><ItemChoice>BuiltInScript</ItemChoice></OnWhile>
                        <OnRightDown><Message>BuiltInScript</Message><ItemChoice>BuiltInScript</ItemChoice></OnRightDown>
                        <OnRightUp><Message>BuiltInScript</Message><ItemChoice>BuiltInScript</ItemChoice></OnRightUp>
                        <OnDoubleClick><Message>BuiltInScript</Message><ItemChoice>BuiltInScript</ItemChoice></OnDoubleClick>
                        <OnTouch><Message>BuiltInScript</Message><ItemChoice>BuiltInScript</ItemChoice></OnTouch>
                        <OnTouchDelta><Message>BuiltInScript</Message><ItemChoice>BuiltInScript</ItemChoice></OnTouchDelta>
                        <OnTouchStart><Message>BuiltInScript</Message><ItemChoice>BuiltInScript</ItemChoice></OnTouchStart>
                        <OnTouchComplete><Message>BuiltInScript</Message><ItemChoice>BuiltInScript</ItemChoice></OnTouchComplete>
                       </Events>
                       */
                    var xmlRoor = node;
                    // Only the down, up, right-down and right-up events become commands; their id
                    // elements are appended to this command node.
                    if (cmd != null && cmd.OnDown != null && cmd.OnDown.Item != null) ParseCommandItemChoice(anim, cmd.OnDown, cmd.Security, "idOnDown", " (OnDown Command)", xmlRoor);
                    if (cmd != null && cmd.OnUp != null && cmd.OnUp.Item != null) ParseCommandItemChoice(anim, cmd.OnUp, cmd.Security, "idOnUp", " (OnUp Command)", xmlRoor);
                    if (cmd != null && cmd.OnRightDown != null && cmd.OnRightDown.Item != null) ParseCommandItemChoice(anim, cmd.OnRightDown, cmd.Security, "idOnRightDown", "(OnRightDown Command)", xmlRoor);
                    if (cmd != null && cmd.OnRightUp != null && cmd.OnRightUp.Item != null) ParseCommandItemChoice(anim, cmd.OnRightUp, cmd.Security, "idOnRightUp", " (OnRightUp Command)", xmlRoor);

                    // remove the event nodes from the command node
                    RemoveChild(anim, new string[] { "OnDown", "OnUp", "OnWhile", "OnRightDown", "OnRightUp", "OnDoubleClick", "OnTouch", "OnTouchDelta", "OnTouchStart", "OnTouchComplete" });
                }
                // The event elements were removed just before, so the command's animation entry
                // holds the appended idOnDown-style ids rather than the event definitions.
                ParseAnimation(anim, domNode); //parse animation description into js-attribute auto-apply widget's engine.

                // horizontal/vertical constraints;
                ParseConstraints(anim, null);
            }
        }
        #endregion

        #region Parser's Service functions.
        #region Helpers
        /// <summary>
        /// Drops an id from whichever expression dictionary holds it; an unknown id is ignored.
        /// </summary>
        public void RemoveExpressionById(int id)
        {
            if (_expressions.ContainsKey(id))
                _expressions.Remove(id);
            if (_stringExpressions.ContainsKey(id))
                _stringExpressions.Remove(id);
        }

        /// <summary>
        /// Number expressions are searched before string expressions; returns null when neither
        /// holds the id.
        /// </summary>
        public RENMENOScreenParserExpression GetExpressionById(int id)
        {
            if (_expressions.ContainsKey(id))
                return _expressions[id];
            if (_stringExpressions.ContainsKey(id))
                return _stringExpressions[id];
            return null;
        }
        #endregion

        /// <summary>
        /// Extended colors, borders, pens and fonts are all rendered as object literals of their
        /// children through ToJsonEx.
        /// </summary>
        private string ColorEx2RGB(XmlNode colorEx) //special for extended colors
        {
            return ToJsonEx(colorEx);
        }

        private string BorderParser(XmlNode border)
        {
            return ToJsonEx(border);
        }

        private string PenParser(XmlNode pen)
        {
            return ToJsonEx(pen);
        }

        private string FontParser(XmlNode font)
        {
            return ToJsonEx(font);
        }

        /// <summary>
        /// Labels become a JSON array of each item's text, in document order.
        /// </summary>
        private string ItemListParse(XmlNode itemList) //special parser for ComboBox labels
        {
            List<string> labels = new List<string>();
            foreach (XmlNode item in itemList.ChildNodes)
                labels.Add(item.InnerText);

            return global::CalroRel.Util.JsonHelper.JsonSerializer<string[]>(labels.ToArray());
        }

        private string Color2RGB(XmlNode color)
        {
            // A missing or childless color gives black; otherwise r, g and b children must exist,
            // and r=255, g=128, b=0 gives 'rgb(255,128,0)'.
            if (color == null || color.ChildNodes.Count <= 0) return "'rgb(0,0,0)'";
            return "'rgb(" + color.SelectSingleNode("r").InnerText + "," +
                             color.SelectSingleNode("g").InnerText + "," +
                             color.SelectSingleNode("b").InnerText + ")'";
        }

        private string ToJson(XmlNode node)
        {
            // Returns null without a schema type name, since deserialization needs that name to
            // find the class.
            if (node.SchemaInfo == null || node.SchemaInfo.SchemaType == null || node.SchemaInfo.SchemaType.Name == null) return null;

            StringBuilder serialized = new StringBuilder();

            // The node is deserialized into its StudioScreen class and exported by Jayrock, then
            // every double quote becomes single, including any inside string values: {"x":1}
            // becomes {'x':1}.
            JsonConvert.Export(UnSerializeStudioScreenObjects(node), serialized);

            serialized = serialized.Replace('"', '\'');

            return serialized.ToString();

        }

        /// <summary>
        /// Builds an object literal of camel-cased child names, each value from ParseAttribute,
        /// which recurses into complex children and registers expressions; an element with no
        /// children gives {}.
        /// </summary>
        private string ToJsonEx(XmlNode node) //recursive function for handling simple types
        {
            StringBuilder jsonEx = new StringBuilder(256);
            jsonEx.Append("{");

            foreach (XmlNode xel in node.ChildNodes)
            {
                jsonEx.Append("'" + ToCamel(xel.Name) + "':" + ParseAttribute(xel));
                // Comparing with LastChild leaves the comma off after the final member.
                if (node.LastChild != xel) jsonEx.Append(",");
            }

            jsonEx.Append("}");
            return jsonEx.ToString();
        }

        /// <summary>
        /// Hyphens become underscores and the first character is lowercased: LineWidth becomes
        /// lineWidth and Fill-Color becomes fill_Color. Null or one-character names return null.
        /// </summary>
        private string ToCamel(string str)
        {
            if (str == null || str.Length <= 1)
                return null;
            str = str.Replace('-', '_');
            return str[0].ToString().ToLower() + str.Substring(1);
        }
        private static bool IsAnimation(XmlNode node)
        {
            return node.SchemaInfo.SchemaType.BaseXmlSchemaType != null &&
                (node.SchemaInfo.SchemaType.BaseXmlSchemaType.Name == "AnimationBase"
                || (node.SchemaInfo.SchemaType.BaseXmlSchemaType.BaseXmlSchemaType != null &&
                    node.SchemaInfo.SchemaType.BaseXmlSchemaType.BaseXmlSchemaType.Name == "AnimationBase"));
        }
        /// <summary>
        /// Deserializes a node into the StudioScreen class named exactly like its schema type,
        /// looked up in the assembly that calls this method.
        /// </summary>
        private static object UnSerializeStudioScreenObjects(XmlNode node)
        {
            string schemaTypeName = node.SchemaInfo.SchemaType.Name;

            string typeName = "StudioScreen" + "." + schemaTypeName; // note use local (defined) namespace of StudioScreen

            Type type = null;
            XmlSerializer mySerializer = null;
            // A schema type with no matching class leaves type null, and the XmlSerializer
            // constructor then throws.
            type = Assembly.GetCallingAssembly().GetType(typeName);

            mySerializer = new XmlSerializer(type);

            // Only the inner XML is wrapped in a fresh root named after the schema type, so the
            // element's own attributes and tag name are not seen, and rewritten expression texts
            // arrive as id references.
            return mySerializer.Deserialize(new StringReader("<?xml version='1.0'?><"
                + schemaTypeName + ">" + node.InnerXml + "</" + schemaTypeName + ">"));
        }
        #endregion
    }
}
