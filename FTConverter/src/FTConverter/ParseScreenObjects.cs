/*
 * Turns one exported screen's XML into the ScreenFT object model. A caller hands each element to
 * the Parse method for its kind, along with the ScreenFT being filled and, for grouped content,
 * the Group that receives the result. ParseGroup does this dispatch itself for its children and
 * recurses into nested groups. Most parsers copy attributes as strings, read nested captions,
 * states, images and connections, then call ParseAnimations, which runs ten independent animation
 * readers. Connection and animation expressions go through GetTagNameFromExpression, so
 * TagDictionaryFT must be set first. When a parser's outer catch fires, it logs the element name
 * and that object is not added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace FTConverter
{
    namespace ObjectsScreen
    {
        /// <summary>
        /// Builds the screen object model from exported screen XML. Each Parse method reads one XML
        /// element into a ScreenFT object. It adds the object to the group passed in, or to the
        /// screen when no group is given. Attributes missing from the XML come back from
        /// GetAttribute as empty strings, so most fields are "" rather than null.
        /// </summary>
        public class ParseScreenObjects
        {
            /// <summary>
            /// Maps tag names to tag definitions. It must be set before any connection or animation
            /// expression wrapped in braces is parsed, or the lookup below throws.
            /// </summary>
            public Dictionary<string, TagFT> TagDictionaryFT;
            /// <summary>
            /// Replaces a braced tag address with its tag name. Example: "{A}" becomes "Motor" when
            /// the entry keyed "Motor" has address "A". An unknown address, or any expression not
            /// wrapped in braces, is returned unchanged, braces included.
            /// </summary>
            string GetTagNameFromExpression(string expression)
            {
                // nameTag starts empty so that an expression which is not fully braced skips the
                // lookup and reaches the fallback with nothing to return but the input. For
                // example, "x" skips the block, nameTag stays "", and "x" comes back.
                String nameTag = "";
                // Only the whole expression counts as an address. "x + {A}" does not end with "}",
                // so it is returned as is.
                if (expression.StartsWith("{") && expression.EndsWith("}"))
                {
                    // Replace strips every brace, including inner ones, so "{A}{B}" is looked up
                    // as "AB".
                    var address = expression.Replace("{", "").Replace("}", "");
                    // This is a linear scan over all tags. When several tags share an address, the
                    // first one in enumeration order wins. With no match, Key is null, and the
                    // checks below fall back to the original text.
                    nameTag = TagDictionaryFT.FirstOrDefault(name => name.Value.address == address).Key;
                }
                // IsNullOrEmpty covers both ways a lookup can miss: nameTag is still "" because
                // the text was not braced, or it is the null Key from a failed search. A matching
                // entry whose key is itself "" is treated the same way, and the braced text is
                // returned.
                if (!(string.IsNullOrEmpty(nameTag)))
                {
                    return nameTag;
                }
                return expression;
            }

            /// <summary>
            /// Parses a rectangle and every control built on it: panel, string and numeric
            /// displays, input enables, and time-and-date display. It always adds one Rectangle
            /// object. Input enables may add an Image and an Ellipse before it. If anything throws
            /// outside the inner try blocks, the error is logged and the rectangle is not added.
            /// </summary>
            public void ParseRectangle(ScreenFT tempObj, XmlElement xmlRectangle, XmlNode elementAnimations, string typeObject = "Rectangle", ScreenFT.Group tempGroup = null)
            {
                // Everything that builds the rectangle sits in this try, so an uncaught throw
                // below jumps to the log line and skips the add at the end. Objects that helper
                // calls already added before the throw, such as an input enable's Image or
                // Ellipse, stay in the model.
                try
                {
                    // The rectangle is filled in memory first. Nothing refers to it from the
                    // screen or a group until the final add, so later stages never see a
                    // half-built rectangle from this method.
                    ScreenFT.Rectangle tempRectangle = new ScreenFT.Rectangle();
                    // The font object is created up front, whereas the button parsers create a
                    // font only when a caption element exists. So every rectangle variant carries
                    // a font, even a plain shape with no text attributes.
                    tempRectangle.font = new ScreenFT.Text();

                    // name is also what the catch at the end passes to the log, so a dropped
                    // rectangle is reported under the same name it would have had in the model.
                    tempRectangle.name = xmlRectangle.GetAttribute("name");
                    // Geometry is copied as text with no parsing or range check, so values such as
                    // "12.5" or an empty string pass through to the model unchanged.
                    tempRectangle.height = xmlRectangle.GetAttribute("height");
                    tempRectangle.width = xmlRectangle.GetAttribute("width");
                    tempRectangle.left = xmlRectangle.GetAttribute("left");
                    tempRectangle.top = xmlRectangle.GetAttribute("top");
                    // visible, wallpaper, toolTipText and the flags after them are copied as the
                    // attribute text. None is turned into a bool in this method, so "true", "True"
                    // and "" all stay distinct strings.
                    tempRectangle.visible = xmlRectangle.GetAttribute("visible");
                    tempRectangle.wallpaper = xmlRectangle.GetAttribute("wallpaper");
                    tempRectangle.toolTipText = xmlRectangle.GetAttribute("toolTipText");
                    tempRectangle.exposeToVba = xmlRectangle.GetAttribute("exposeToVba");
                    tempRectangle.isReferenceObject = xmlRectangle.GetAttribute("isReferenceObject");
                    // The backStyle read here can be overwritten further down: round input enables
                    // set it to "transparent" after the shape check, so the XML value is lost for
                    // them.
                    tempRectangle.backStyle = xmlRectangle.GetAttribute("backStyle");
                    tempRectangle.backColor = xmlRectangle.GetAttribute("backColor");
                    tempRectangle.foreColor = xmlRectangle.GetAttribute("foreColor");
                    tempRectangle.lineStyle = xmlRectangle.GetAttribute("lineStyle");
                    // An absent lineWidth becomes "0" so later numeric use never sees an empty
                    // string.
                    tempRectangle.lineWidth = xmlRectangle.GetAttribute("lineWidth").Equals("") ? "0" : xmlRectangle.GetAttribute("lineWidth");
                    // Pattern and gradient attributes are independent strings. The gradient fields
                    // are read even when the element has no endColor, and in that case they are
                    // just empty.
                    tempRectangle.patternStyle = xmlRectangle.GetAttribute("patternStyle");
                    tempRectangle.patternColor = xmlRectangle.GetAttribute("patternColor");
                    tempRectangle.endColor = xmlRectangle.GetAttribute("endColor");
                    tempRectangle.gradientStop = xmlRectangle.GetAttribute("gradientStop");
                    tempRectangle.gradientDirection = xmlRectangle.GetAttribute("gradientDirection");
                    tempRectangle.gradientShadingStyle = xmlRectangle.GetAttribute("gradientShadingStyle");
                    tempRectangle.blink = xmlRectangle.GetAttribute("blink");
                    tempRectangle.description = xmlRectangle.GetAttribute("description");
                    // borderUsesBackColor stays on the shape itself. The border colour, style and
                    // width read below go into a separate Panel, and only for the display and
                    // input variants.
                    tempRectangle.borderUsesBackColor = xmlRectangle.GetAttribute("borderUsesBackColor");
                    tempRectangle.alignment = xmlRectangle.GetAttribute("alignment");

                    // The font colour reuses the shape's foreColor attribute. The font has no
                    // colour attribute of its own here.
                    tempRectangle.font.foreColor = xmlRectangle.GetAttribute("foreColor");
                    // The font fields come from attributes on the rectangle element itself, not
                    // from a child element. Only the input-enable captions further down read a
                    // nested caption element.
                    tempRectangle.font.fontFamily = xmlRectangle.GetAttribute("fontFamily");
                    // An absent fontSize defaults to "10". The same default is used for every font
                    // and caption in this class.
                    tempRectangle.font.fontSize = xmlRectangle.GetAttribute("fontSize") == string.Empty ? "10" : xmlRectangle.GetAttribute("fontSize");
                    tempRectangle.font.bold = xmlRectangle.GetAttribute("bold");
                    tempRectangle.font.italic = xmlRectangle.GetAttribute("italic");
                    tempRectangle.font.underline = xmlRectangle.GetAttribute("underline");
                    tempRectangle.font.strikethrough = xmlRectangle.GetAttribute("strikethrough");
                    // Numeric formatting for rectangle-based displays is kept on the font object.
                    // SE numeric displays go through ParseText instead and keep similar settings
                    // in numericDisplaySE.
                    tempRectangle.font.decimalPlaces = xmlRectangle.GetAttribute("decimalPlaces");
                    tempRectangle.font.numberOfDigits = xmlRectangle.GetAttribute("numberOfDigits");
                    tempRectangle.font.fillLeftWith = xmlRectangle.GetAttribute("fillLeftWith");
                    tempRectangle.font.wordWrap = xmlRectangle.GetAttribute("wordWrap");

                    // timeAndDateFormat is read for every variant. Any element that carries the
                    // attribute gets it copied, so a later stage that needs the time format should
                    // check typeObject rather than rely on this field being empty.
                    tempRectangle.timeAndDateFormat = xmlRectangle.GetAttribute("timeAndDateFormat");

                    // When ParseRectangle is called directly, the default "Rectangle" is stored.
                    // The panel, display and input wrappers pass their own names, and ParseGroup
                    // passes "Rectangle" for a rectangle child.
                    tempRectangle.typeObject = typeObject;
                    // The caption is cleared on purpose. Text for input enables comes from the
                    // nested caption element instead.
                    tempRectangle.caption = string.Empty;
                    // The type stays "Rectangle" for every variant. typeObject is what tells
                    // panels, displays and input enables apart.
                    tempRectangle.type = "Rectangle";

                    // Only these typeObjects carry panel border settings and tag connections.
                    if (typeObject.Equals("Panel") || typeObject.Equals("StringDisplay") || typeObject.Equals("NumericDisplay")
                        || typeObject.Equals("StringInputEnable") || typeObject.Equals("NumericInputEnable") || typeObject.Equals("TimeAndDateDisplay"))
                    {
                        // panel is created only for the six typeObjects listed above, and a plain
                        // "Rectangle" leaves it unset. This is why the shape handling later in
                        // this method is limited to input enables, whose panel is known to exist.
                        tempRectangle.panel = new ScreenFT.Panel();
                        tempRectangle.panel.borderColor = xmlRectangle.GetAttribute("borderColor");
                        tempRectangle.panel.borderStyle = xmlRectangle.GetAttribute("borderStyle");
                        tempRectangle.panel.borderWidth = xmlRectangle.GetAttribute("borderWidth");
                        tempRectangle.panel.justification = xmlRectangle.GetAttribute("justification");
                        // justification and format are read for all six kinds. Any that are
                        // missing become empty strings rather than staying unset.
                        tempRectangle.panel.format = xmlRectangle.GetAttribute("format");
                        // The list is created before the loop, so for these kinds a missing
                        // connections element gives an empty list rather than no list. For a plain
                        // Rectangle, connections stays unset.
                        tempRectangle.connections = new ScreenFT.Connections();
                        tempRectangle.connections.connection = new List<ScreenFT.Connection>();

                        // When the connections element is missing, SelectSingleNode returns null
                        // and the loop throws. The catch leaves the connection list empty, and the
                        // object is still added.
                        try
                        {
                            // SelectSingleNode takes only the first connections child. Its
                            // connection children are read in document order, so the list order
                            // matches the XML.
                            foreach (XmlElement xmlConnection in xmlRectangle.SelectSingleNode("connections").SelectNodes("connection"))
                            {
                                ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                                // The connection name is copied as written. Only the expression is
                                // passed through the tag lookup, so a name that looks like a
                                // braced address stays braced.
                                tempConnection.name = xmlConnection.GetAttribute("name");
                                // Every connection expression is passed through the
                                // address-to-name lookup.
                                tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                                // Duplicate connection names are all kept. Nothing here checks
                                // whether a name is repeated or empty.
                                tempRectangle.connections.connection.Add(tempConnection);
                            }
                        }
                        catch { }
                    }

                    if (typeObject.Equals("StringInputEnable"))
                    {
                        // The options object is created outside the try. The shape check further
                        // down runs even after a failure inside the try, and this gives it an
                        // object to write to.
                        tempRectangle.stringInputEnable = new ScreenFT.StringInputEnable();

                        try
                        {
                            // Any failure in this block is swallowed. Fields set before the
                            // failure are kept, and the rest stay at their defaults.
                            tempRectangle.stringInputEnable.numberOfInputCharacters = xmlRectangle.GetAttribute("numberOfInputCharacters");
                            // stringPopup is stored as the attribute text. An empty string means
                            // the element had no such attribute.
                            tempRectangle.stringInputEnable.stringPopup = xmlRectangle.GetAttribute("stringPopup");

                            // If several caption elements exist, each replaces the previous one,
                            // so the last one wins.
                            foreach (XmlElement xmlCaption in xmlRectangle.SelectNodes("caption"))
                            {
                                // A fresh Text for each caption means no field carries over from
                                // an earlier caption. With two captions, a field missing from the
                                // second ends up empty, not with the first caption's value.
                                tempRectangle.stringInputEnable.captionText = new ScreenFT.Text();
                                tempRectangle.stringInputEnable.captionText.fontFamily = xmlCaption.GetAttribute("fontFamily");
                                tempRectangle.stringInputEnable.captionText.fontSize = xmlCaption.GetAttribute("fontSize") == string.Empty ? "10" : xmlCaption.GetAttribute("fontSize");
                                tempRectangle.stringInputEnable.captionText.bold = xmlCaption.GetAttribute("bold");
                                tempRectangle.stringInputEnable.captionText.italic = xmlCaption.GetAttribute("italic");
                                tempRectangle.stringInputEnable.captionText.underline = xmlCaption.GetAttribute("underline");
                                tempRectangle.stringInputEnable.captionText.strikethrough = xmlCaption.GetAttribute("strikethrough");
                                tempRectangle.stringInputEnable.captionText.caption = xmlCaption.GetAttribute("caption");
                                // backColor and backStyle here belong to the caption text. They
                                // are separate from the rectangle's own backColor and backStyle
                                // read at the top.
                                tempRectangle.stringInputEnable.captionText.backColor = xmlCaption.GetAttribute("backColor");
                                tempRectangle.stringInputEnable.captionText.backStyle = xmlCaption.GetAttribute("backStyle");
                                tempRectangle.stringInputEnable.captionText.alignment = xmlCaption.GetAttribute("alignment");
                                tempRectangle.stringInputEnable.captionText.wordWrap = xmlCaption.GetAttribute("wordWrap");
                                // The caption colour is read from "color", not "foreColor", and
                                // stored in foreColor.
                                tempRectangle.stringInputEnable.captionText.foreColor = xmlCaption.GetAttribute("color");
                            }

                            // The input's image settings become a separate Image object. It is
                            // placed straight on the screen, because no group is passed here. It
                            // is added before this rectangle, so it comes earlier in the list.
                            ParseScreenImage(tempObj, xmlRectangle, elementAnimations, "StringInputEnable");

                            // The connection list built in the panel block is replaced here. The
                            // connections are read again from the same element.
                            tempRectangle.connections = new ScreenFT.Connections();
                            // The new list replaces the earlier one before the loop runs. So a
                            // missing connections element ends with an empty list here too, the
                            // catch just stops this block, and the Image added above stays in the
                            // model.
                            tempRectangle.connections.connection = new List<ScreenFT.Connection>();
                            foreach (XmlElement xmlConnection in xmlRectangle.SelectSingleNode("connections").SelectNodes("connection"))
                            {
                                ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                                tempConnection.name = xmlConnection.GetAttribute("name");
                                tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                                tempRectangle.connections.connection.Add(tempConnection);
                            }
                        }
                        catch { }

                        // Runs outside the try above, so it executes even when the caption or
                        // connection parsing failed.
                        tempRectangle.stringInputEnable.shape = xmlRectangle.GetAttribute("shape");
                        // For an ellipse or circle shape, the rectangle is kept but made
                        // borderless and transparent. A separate Ellipse object is added to draw
                        // the visible outline.
                        if ((tempRectangle.stringInputEnable.shape.Equals("ellipse")) || (tempRectangle.stringInputEnable.shape.Equals("circle")))
                        {
                            // panel is always set here, because StringInputEnable is in the panel
                            // list above.
                            tempRectangle.panel.borderStyle = "none";
                            // Only this rectangle's backStyle changes. The Ellipse added next
                            // reads backStyle from the XML element, not from this rectangle, so it
                            // keeps the value written in the XML.
                            tempRectangle.backStyle = "transparent";
                            // The Ellipse uses the same element and lands in the same group. It is
                            // added before the rectangle, so it comes earlier in the list.
                            ParseEllipse(tempObj, xmlRectangle, elementAnimations, "Ellipse", tempGroup);
                        }
                    }

                    // This block is independent of the string case above. A typeObject can match
                    // at most one of the two, so an element never gets both option objects.
                    if (typeObject.Equals("NumericInputEnable"))
                    {
                        // NumericInputEnable mirrors the string case. It reads range, ramp and
                        // popup settings instead of a character count, and it does not reread the
                        // connections.
                        tempRectangle.numericInputEnable = new ScreenFT.NumericInputEnable();
                        // ParseScreenImage is the last call in this try. A failure anywhere before
                        // it skips the Image, while the range and popup fields set before the
                        // failure are kept.
                        try
                        {
                            // useVariableMinMax, minValue and maxValue are kept together as text.
                            // Nothing here checks that minValue is below maxValue, so min "100"
                            // with max "0" is stored unchanged.
                            tempRectangle.numericInputEnable.useVariableMinMax = xmlRectangle.GetAttribute("useVariableMinMax");
                            tempRectangle.numericInputEnable.minValue = xmlRectangle.GetAttribute("minValue");
                            tempRectangle.numericInputEnable.maxValue = xmlRectangle.GetAttribute("maxValue");
                            tempRectangle.numericInputEnable.decimalPoint = xmlRectangle.GetAttribute("decimalPoint");
                            tempRectangle.numericInputEnable.numericPopup = xmlRectangle.GetAttribute("numericPopup");
                            tempRectangle.numericInputEnable.rampValue = xmlRectangle.GetAttribute("rampValue");

                            // As in the string case, each caption element replaces captionText, so
                            // only the last one survives, with its missing fields empty.
                            foreach (XmlElement xmlCaption in xmlRectangle.SelectNodes("caption"))
                            {
                                tempRectangle.numericInputEnable.captionText = new ScreenFT.Text();
                                tempRectangle.numericInputEnable.captionText.fontFamily = xmlCaption.GetAttribute("fontFamily");
                                tempRectangle.numericInputEnable.captionText.fontSize = xmlCaption.GetAttribute("fontSize") == string.Empty ? "10" : xmlCaption.GetAttribute("fontSize");
                                tempRectangle.numericInputEnable.captionText.bold = xmlCaption.GetAttribute("bold");
                                tempRectangle.numericInputEnable.captionText.italic = xmlCaption.GetAttribute("italic");
                                tempRectangle.numericInputEnable.captionText.underline = xmlCaption.GetAttribute("underline");
                                tempRectangle.numericInputEnable.captionText.strikethrough = xmlCaption.GetAttribute("strikethrough");
                                tempRectangle.numericInputEnable.captionText.caption = xmlCaption.GetAttribute("caption");
                                tempRectangle.numericInputEnable.captionText.backColor = xmlCaption.GetAttribute("backColor");
                                tempRectangle.numericInputEnable.captionText.backStyle = xmlCaption.GetAttribute("backStyle");
                                tempRectangle.numericInputEnable.captionText.alignment = xmlCaption.GetAttribute("alignment");
                                tempRectangle.numericInputEnable.captionText.wordWrap = xmlCaption.GetAttribute("wordWrap");
                                // As in the string case, the caption colour comes from the "color"
                                // attribute and is stored in foreColor.
                                tempRectangle.numericInputEnable.captionText.foreColor = xmlCaption.GetAttribute("color");
                            }
                            // Unlike the string case, the Image is added to the current group when
                            // there is one.
                            ParseScreenImage(tempObj, xmlRectangle, elementAnimations, "NumericInputEnable", tempGroup);
                        }
                        catch { }

                        // Runs outside the try, so the shape check happens even if the caption or
                        // image parsing failed.
                        tempRectangle.numericInputEnable.shape = xmlRectangle.GetAttribute("shape");
                        // The shape check is an exact, case-sensitive match on "ellipse" or
                        // "circle". Any other value, including empty or "Circle", leaves the
                        // rectangle as drawn and adds no Ellipse.
                        if ((tempRectangle.numericInputEnable.shape.Equals("ellipse")) || (tempRectangle.numericInputEnable.shape.Equals("circle")))
                        {
                            // panel exists here because NumericInputEnable is one of the six kinds
                            // that received a Panel above.
                            tempRectangle.panel.borderStyle = "none";
                            tempRectangle.backStyle = "transparent";
                            // ParseEllipse gets typeObject "Ellipse", so its own input-enable
                            // guard does not apply and its panel list does not match, which leaves
                            // the Ellipse without panel or connections. Because it reads the same
                            // element, it shares the rectangle's name, geometry and animations.
                            ParseEllipse(tempObj, xmlRectangle, elementAnimations, "Ellipse", tempGroup);
                        }
                    }               

                    // count is the number of "animations" elements, not the number of animations
                    // inside them.
                    tempRectangle.animations = new ScreenFT.Animations();
                    // SelectNodes matches direct children named animations. With two such
                    // children, count is 2, while the animation readers look only inside the first
                    // one.
                    tempRectangle.animations.count = xmlRectangle.SelectNodes("animations").Count;
                    // Each animation kind is parsed on its own, and a failure in one does not stop
                    // the others.
                    ParseAnimations(elementAnimations, xmlRectangle, tempRectangle);

                    // The object is added last, so an exception anywhere above keeps it out of the
                    // model.
                    if (tempGroup != null)
                        tempGroup.objects.Add(tempRectangle);
                    else
                        tempObj.objects.Add(tempRectangle);
                }
                catch
                {
                    // The log call receives the current output file, a section label, a fixed
                    // message and the element's name. This lets a dropped object be traced back to
                    // its XML element.
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Rectangle", "Invalid attribute", xmlRectangle.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses a straight line. The line attribute is stored verbatim. Only lineWidth gets a
            /// default.
            /// </summary>
            public void ParseLine(ScreenFT tempObj, XmlElement xmlLine, XmlNode elementAnimations, string typeObject = "Line", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // A line has no font, panel, transform or connections. Apart from the shared
                    // position and visibility fields, it reads only the line, style and colour
                    // attributes.
                    ScreenFT.Line tempLine = new ScreenFT.Line();

                    tempLine.name = xmlLine.GetAttribute("name");
                    tempLine.height = xmlLine.GetAttribute("height");
                    tempLine.width = xmlLine.GetAttribute("width");
                    tempLine.left = xmlLine.GetAttribute("left");
                    tempLine.top = xmlLine.GetAttribute("top");
                    tempLine.visible = xmlLine.GetAttribute("visible");
                    tempLine.wallpaper = xmlLine.GetAttribute("wallpaper");
                    tempLine.toolTipText = xmlLine.GetAttribute("toolTipText");
                    tempLine.exposeToVba = xmlLine.GetAttribute("exposeToVba");
                    tempLine.isReferenceObject = xmlLine.GetAttribute("isReferenceObject");
                    // line is kept as the raw attribute text. No coordinates are split out of it
                    // here, so an empty value still produces a Line.
                    tempLine.line = xmlLine.GetAttribute("line");
                    tempLine.backStyle = xmlLine.GetAttribute("backStyle");
                    tempLine.lineStyle = xmlLine.GetAttribute("lineStyle");
                    // As in the rectangle, an absent lineWidth becomes "0". A value that is
                    // present but not numeric, such as "thick", is kept as written.
                    tempLine.lineWidth = xmlLine.GetAttribute("lineWidth").Equals("") ? "0" : xmlLine.GetAttribute("lineWidth");
                    tempLine.backColor = xmlLine.GetAttribute("backColor");
                    tempLine.foreColor = xmlLine.GetAttribute("foreColor");
                    // type and typeObject are set separately. type is always "Line", while
                    // typeObject is whatever the caller passes, and ParseGroup passes "Line".
                    tempLine.type = "Line";
                    tempLine.typeObject = typeObject;
                    tempLine.animations = new ScreenFT.Animations();
                    tempLine.animations.count = xmlLine.SelectNodes("animations").Count;
                    // Animations are read after all fields. Each animation reader swallows its own
                    // errors, so a bad animation does not stop the line from being added.
                    ParseAnimations(elementAnimations, xmlLine, tempLine);

                    // With a group, the line joins that group's object list; otherwise it goes
                    // straight onto the screen. In both cases it is appended, so order follows the
                    // order of the Parse calls.
                    if (tempGroup != null)
                        tempGroup.objects.Add(tempLine);
                    else
                        tempObj.objects.Add(tempLine);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Line", "Invalid attribute", xmlLine.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses an ellipse. It is also called from ParseRectangle to add an outline for round
            /// input enables.
            /// </summary>
            public void ParseEllipse(ScreenFT tempObj, XmlElement xmlEllipse, XmlNode elementAnimations, string typeObject = "Ellipse", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // If an input-enable typeObject arrives here without an ellipse or circle
                    // shape, nothing is added.
                    if ((typeObject.Equals("StringInputEnable") || typeObject.Equals("NumericInputEnable")) && 
                        !(xmlEllipse.GetAttribute("shape").Equals("ellipse") || xmlEllipse.GetAttribute("shape").Equals("circle")))
                        return;

                    // The Ellipse is created only after the guard. An input-enable element with
                    // another shape returns without creating anything and without a log entry.
                    ScreenFT.Ellipse tempEllipse = new ScreenFT.Ellipse();
                    tempEllipse.name = xmlEllipse.GetAttribute("name");
                    tempEllipse.height = xmlEllipse.GetAttribute("height");
                    tempEllipse.width = xmlEllipse.GetAttribute("width");
                    tempEllipse.left = xmlEllipse.GetAttribute("left");
                    tempEllipse.top = xmlEllipse.GetAttribute("top");
                    tempEllipse.visible = xmlEllipse.GetAttribute("visible");
                    tempEllipse.wallpaper = xmlEllipse.GetAttribute("wallpaper");
                    tempEllipse.toolTipText = xmlEllipse.GetAttribute("toolTipText");
                    // exposeToVba is filled from the isReferenceObject attribute, and
                    // isReferenceObject itself is not set.
                    tempEllipse.exposeToVba = xmlEllipse.GetAttribute("isReferenceObject");
                    tempEllipse.backStyle = xmlEllipse.GetAttribute("backStyle");
                    tempEllipse.backColor = xmlEllipse.GetAttribute("backColor");
                    tempEllipse.foreColor = xmlEllipse.GetAttribute("foreColor");
                    // borderUsesBackColor is read for ellipses, though not for lines, polylines,
                    // polygons, rounded rectangles, arcs or wedges in this class.
                    tempEllipse.borderUsesBackColor = xmlEllipse.GetAttribute("borderUsesBackColor");
                    tempEllipse.lineStyle = xmlEllipse.GetAttribute("lineStyle");
                    tempEllipse.lineWidth = xmlEllipse.GetAttribute("lineWidth").Equals("") ? "0" : xmlEllipse.GetAttribute("lineWidth");
                    tempEllipse.patternStyle = xmlEllipse.GetAttribute("patternStyle");
                    tempEllipse.patternColor = xmlEllipse.GetAttribute("patternColor");
                    tempEllipse.endColor = xmlEllipse.GetAttribute("endColor");
                    tempEllipse.gradientStop = xmlEllipse.GetAttribute("gradientStop");
                    tempEllipse.gradientDirection = xmlEllipse.GetAttribute("gradientDirection");
                    tempEllipse.gradientShadingStyle = xmlEllipse.GetAttribute("gradientShadingStyle");
                    // When called from ParseRectangle for a round input enable, typeObject is
                    // "Ellipse", so this outline object looks the same as a plain ellipse to later
                    // stages.
                    tempEllipse.typeObject = typeObject;
                    tempEllipse.type = "Ellipse";

                    // A transform object is always created, even when no transform element exists.
                    // Its fields then stay unset.
                    try
                    {
                        tempEllipse.transform = new ScreenFT.Transform();

                        // With several transform elements, the last one's values win.
                        foreach (XmlElement xmlTransform in xmlEllipse.SelectNodes("transform"))
                        {
                            // Transform values are raw strings. Scale, shear and offset are
                            // neither combined nor checked here, so a partial transform element
                            // simply leaves some fields empty.
                            tempEllipse.transform.scaleWidth = xmlTransform.GetAttribute("scaleWidth");
                            tempEllipse.transform.scaleHeight = xmlTransform.GetAttribute("scaleHeight");
                            tempEllipse.transform.shearWidth = xmlTransform.GetAttribute("shearWidth");
                            tempEllipse.transform.shearHeight = xmlTransform.GetAttribute("shearHeight");
                            tempEllipse.transform.offsetWidth = xmlTransform.GetAttribute("offsetWidth");
                            tempEllipse.transform.offsetHeight = xmlTransform.GetAttribute("offsetHeight");
                        }
                    }
                    catch { }

                    // NumericInputEnable is not in this list, so a numeric-input ellipse gets no
                    // panel and no connections.
                    if (typeObject.Equals("Panel") || typeObject.Equals("StringDisplay") || typeObject.Equals("NumericDisplay") || typeObject.Equals("StringInputEnable"))
                    {
                        // For the four listed kinds, the ellipse gets panel border fields and a
                        // connection list. Other typeObjects, including the default "Ellipse", get
                        // neither.
                        tempEllipse.panel = new ScreenFT.Panel();
                        tempEllipse.panel.borderColor = xmlEllipse.GetAttribute("borderColor");
                        tempEllipse.panel.borderStyle = xmlEllipse.GetAttribute("borderStyle");
                        tempEllipse.panel.borderWidth = xmlEllipse.GetAttribute("borderWidth");
                        tempEllipse.panel.justification = xmlEllipse.GetAttribute("justification");
                        tempEllipse.panel.format = xmlEllipse.GetAttribute("format");
                        tempEllipse.connections = new ScreenFT.Connections();
                        tempEllipse.connections.connection = new List<ScreenFT.Connection>();

                        try
                        {
                            // Only the first connections child is read. A missing one throws into
                            // the empty catch, which leaves the list empty but still lets the
                            // ellipse be added.
                            foreach (XmlElement xmlConnection in xmlEllipse.SelectSingleNode("connections").SelectNodes("connection"))
                            {
                                ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                                tempConnection.name = xmlConnection.GetAttribute("name");
                                tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                                tempEllipse.connections.connection.Add(tempConnection);
                            }
                        }
                        catch { }
                    }
                    tempEllipse.animations = new ScreenFT.Animations();
                    tempEllipse.animations.count = xmlEllipse.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlEllipse, tempEllipse);

                    // An outline Ellipse for an input enable lands in the same group the rectangle
                    // goes to, so the two stay together, with the Ellipse first.
                    if (tempGroup != null)
                        tempGroup.objects.Add(tempEllipse);
                    else
                        tempObj.objects.Add(tempEllipse);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Ellipse", "Invalid attribute", xmlEllipse.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses a rounded rectangle. Rounding width and height are kept as the raw attribute
            /// strings.
            /// </summary>
            public void ParseRoundedRectangle(ScreenFT tempObj, XmlElement xmlRoundedRectangle, XmlNode elementAnimations, string typeObject = "RoundedRectangle", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // Rounded rectangles have no transform, panel or connections here. Apart from
                    // the shared shape fields, they read only the two rounding values.
                    ScreenFT.RoundedRectangle tempRoundedRectangle = new ScreenFT.RoundedRectangle();
                    tempRoundedRectangle.name = xmlRoundedRectangle.GetAttribute("name");
                    tempRoundedRectangle.height = xmlRoundedRectangle.GetAttribute("height");
                    tempRoundedRectangle.width = xmlRoundedRectangle.GetAttribute("width");
                    tempRoundedRectangle.left = xmlRoundedRectangle.GetAttribute("left");
                    tempRoundedRectangle.top = xmlRoundedRectangle.GetAttribute("top");
                    tempRoundedRectangle.visible = xmlRoundedRectangle.GetAttribute("visible");
                    tempRoundedRectangle.wallpaper = xmlRoundedRectangle.GetAttribute("wallpaper");
                    tempRoundedRectangle.toolTipText = xmlRoundedRectangle.GetAttribute("toolTipText");
                    tempRoundedRectangle.exposeToVba = xmlRoundedRectangle.GetAttribute("exposeToVba");
                    tempRoundedRectangle.isReferenceObject = xmlRoundedRectangle.GetAttribute("isReferenceObject");
                    tempRoundedRectangle.backStyle = xmlRoundedRectangle.GetAttribute("backStyle");
                    tempRoundedRectangle.backColor = xmlRoundedRectangle.GetAttribute("backColor");
                    tempRoundedRectangle.foreColor = xmlRoundedRectangle.GetAttribute("foreColor");
                    tempRoundedRectangle.lineStyle = xmlRoundedRectangle.GetAttribute("lineStyle");
                    tempRoundedRectangle.lineWidth = xmlRoundedRectangle.GetAttribute("lineWidth").Equals("") ? "0" : xmlRoundedRectangle.GetAttribute("lineWidth");
                    tempRoundedRectangle.patternStyle = xmlRoundedRectangle.GetAttribute("patternStyle");
                    tempRoundedRectangle.patternColor = xmlRoundedRectangle.GetAttribute("patternColor");
                    // roundingWidth and roundingHeight get no default. An element without them
                    // yields empty strings, unlike lineWidth just above, which falls back to "0".
                    tempRoundedRectangle.roundingWidth = xmlRoundedRectangle.GetAttribute("roundingWidth");
                    tempRoundedRectangle.roundingHeight = xmlRoundedRectangle.GetAttribute("roundingHeight");
                    tempRoundedRectangle.endColor = xmlRoundedRectangle.GetAttribute("endColor");
                    tempRoundedRectangle.gradientStop = xmlRoundedRectangle.GetAttribute("gradientStop");
                    tempRoundedRectangle.gradientDirection = xmlRoundedRectangle.GetAttribute("gradientDirection");
                    tempRoundedRectangle.gradientShadingStyle = xmlRoundedRectangle.GetAttribute("gradientShadingStyle");
                    tempRoundedRectangle.type = "RoundedRectangle";
                    tempRoundedRectangle.typeObject = typeObject;
                    tempRoundedRectangle.animations = new ScreenFT.Animations();
                    tempRoundedRectangle.animations.count = xmlRoundedRectangle.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlRoundedRectangle, tempRoundedRectangle);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempRoundedRectangle);
                    else
                        tempObj.objects.Add(tempRoundedRectangle);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Rounded Rectangle", "Invalid attribute", xmlRoundedRectangle.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses a polyline. The path attribute is stored as one unparsed string.
            /// </summary>
            public void ParsePolyline(ScreenFT tempObj, XmlElement xmlPolyline, XmlNode elementAnimations, string typeObject = "Polyline", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // Polylines read the same fill, pattern and gradient fields as the closed
                    // shapes. Only the stored type separates them from polygons.
                    ScreenFT.Polyline tempPolyline = new ScreenFT.Polyline();
                    tempPolyline.name = xmlPolyline.GetAttribute("name");
                    tempPolyline.height = xmlPolyline.GetAttribute("height");
                    tempPolyline.width = xmlPolyline.GetAttribute("width");
                    tempPolyline.left = xmlPolyline.GetAttribute("left");
                    tempPolyline.top = xmlPolyline.GetAttribute("top");
                    tempPolyline.visible = xmlPolyline.GetAttribute("visible");
                    tempPolyline.wallpaper = xmlPolyline.GetAttribute("wallpaper");
                    tempPolyline.toolTipText = xmlPolyline.GetAttribute("toolTipText");
                    tempPolyline.exposeToVba = xmlPolyline.GetAttribute("exposeToVba");
                    tempPolyline.isReferenceObject = xmlPolyline.GetAttribute("isReferenceObject");
                    tempPolyline.backStyle = xmlPolyline.GetAttribute("backStyle");
                    tempPolyline.backColor = xmlPolyline.GetAttribute("backColor");
                    tempPolyline.foreColor = xmlPolyline.GetAttribute("foreColor");
                    tempPolyline.lineStyle = xmlPolyline.GetAttribute("lineStyle");
                    tempPolyline.lineWidth = xmlPolyline.GetAttribute("lineWidth").Equals("") ? "0" : xmlPolyline.GetAttribute("lineWidth");
                    tempPolyline.patternStyle = xmlPolyline.GetAttribute("patternStyle");
                    tempPolyline.patternColor = xmlPolyline.GetAttribute("patternColor");
                    tempPolyline.endColor = xmlPolyline.GetAttribute("endColor");
                    tempPolyline.gradientStop = xmlPolyline.GetAttribute("gradientStop");
                    tempPolyline.gradientDirection = xmlPolyline.GetAttribute("gradientDirection");
                    tempPolyline.gradientShadingStyle = xmlPolyline.GetAttribute("gradientShadingStyle");
                    // An element with no path attribute still produces a Polyline with an empty
                    // path. Points are neither counted nor validated.
                    tempPolyline.path = xmlPolyline.GetAttribute("path");
                    tempPolyline.type = "Polyline";
                    // typeObject is "Freehand" when called through ParseFreehand and "Polyline"
                    // otherwise, while type is "Polyline" in both cases.
                    tempPolyline.typeObject = typeObject;
                    tempPolyline.animations = new ScreenFT.Animations();
                    tempPolyline.animations.count = xmlPolyline.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlPolyline, tempPolyline);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempPolyline);
                    else
                        tempObj.objects.Add(tempPolyline);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Polyline", "Invalid attribute", xmlPolyline.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses a polygon. It has the same fields as a polyline, with a different type.
            /// </summary>
            public void ParsePolygon(ScreenFT tempObj, XmlElement xmlPolygon, XmlNode elementAnimations, string typeObject = "Polygon", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    ScreenFT.Polygon tempPolygon = new ScreenFT.Polygon();
                    tempPolygon.name = xmlPolygon.GetAttribute("name");
                    tempPolygon.height = xmlPolygon.GetAttribute("height");
                    tempPolygon.width = xmlPolygon.GetAttribute("width");
                    tempPolygon.left = xmlPolygon.GetAttribute("left");
                    tempPolygon.top = xmlPolygon.GetAttribute("top");
                    tempPolygon.visible = xmlPolygon.GetAttribute("visible");
                    tempPolygon.wallpaper = xmlPolygon.GetAttribute("wallpaper");
                    tempPolygon.toolTipText = xmlPolygon.GetAttribute("toolTipText");
                    tempPolygon.exposeToVba = xmlPolygon.GetAttribute("exposeToVba");
                    tempPolygon.isReferenceObject = xmlPolygon.GetAttribute("isReferenceObject");
                    tempPolygon.backStyle = xmlPolygon.GetAttribute("backStyle");
                    tempPolygon.backColor = xmlPolygon.GetAttribute("backColor");
                    tempPolygon.foreColor = xmlPolygon.GetAttribute("foreColor");
                    tempPolygon.lineStyle = xmlPolygon.GetAttribute("lineStyle");
                    tempPolygon.lineWidth = xmlPolygon.GetAttribute("lineWidth").Equals("") ? "0" : xmlPolygon.GetAttribute("lineWidth");
                    tempPolygon.patternStyle = xmlPolygon.GetAttribute("patternStyle");
                    tempPolygon.patternColor = xmlPolygon.GetAttribute("patternColor");
                    tempPolygon.endColor = xmlPolygon.GetAttribute("endColor");
                    tempPolygon.gradientStop = xmlPolygon.GetAttribute("gradientStop");
                    tempPolygon.gradientDirection = xmlPolygon.GetAttribute("gradientDirection");
                    tempPolygon.gradientShadingStyle = xmlPolygon.GetAttribute("gradientShadingStyle");
                    // As with polylines, a missing path leaves an empty string and the polygon is
                    // still added.
                    tempPolygon.path = xmlPolygon.GetAttribute("path");
                    tempPolygon.type = "Polygon";
                    tempPolygon.typeObject = typeObject;
                    tempPolygon.animations = new ScreenFT.Animations();
                    tempPolygon.animations.count = xmlPolygon.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlPolygon, tempPolygon);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempPolygon);
                    else
                        tempObj.objects.Add(tempPolygon);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Polygon", "Invalid attribute", xmlPolygon.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Freehand shapes are stored as Polyline objects. Only typeObject ("Freehand") tells
            /// them apart.
            /// </summary>
            public void ParseFreehand(ScreenFT tempObj, XmlElement xmlFreeHand, XmlNode elementAnimations, string typeObject = "Freehand", ScreenFT.Group tempGroup = null)
            {
                // The element and group pass through unchanged, so a freehand shape gets exactly
                // the polyline fields. Its failures are logged under "Parse Polyline".
                ParsePolyline(tempObj, xmlFreeHand, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// Parses an arc. The start and end angles are kept as raw strings.
            /// </summary>
            public void ParseArc(ScreenFT tempObj, XmlElement xmlArc, XmlNode elementAnimations, string typeObject = "Arc", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // Arcs have no panel or connections. Beyond the shared shape fields they add
                    // start and end angles and a transform.
                    ScreenFT.Arc tempArc = new ScreenFT.Arc();
                    tempArc.name = xmlArc.GetAttribute("name");
                    tempArc.height = xmlArc.GetAttribute("height");
                    tempArc.width = xmlArc.GetAttribute("width");
                    tempArc.left = xmlArc.GetAttribute("left");
                    tempArc.top = xmlArc.GetAttribute("top");
                    tempArc.visible = xmlArc.GetAttribute("visible");
                    tempArc.wallpaper = xmlArc.GetAttribute("wallpaper");
                    tempArc.toolTipText = xmlArc.GetAttribute("toolTipText");
                    // exposeToVba is filled from isReferenceObject here as well.
                    tempArc.exposeToVba = xmlArc.GetAttribute("isReferenceObject");
                    tempArc.backStyle = xmlArc.GetAttribute("backStyle");
                    tempArc.backColor = xmlArc.GetAttribute("backColor");
                    tempArc.foreColor = xmlArc.GetAttribute("foreColor");
                    tempArc.lineStyle = xmlArc.GetAttribute("lineStyle");
                    tempArc.lineWidth = xmlArc.GetAttribute("lineWidth").Equals("") ? "0" : xmlArc.GetAttribute("lineWidth");
                    tempArc.patternStyle = xmlArc.GetAttribute("patternStyle");
                    tempArc.patternColor = xmlArc.GetAttribute("patternColor");
                    tempArc.endColor = xmlArc.GetAttribute("endColor");
                    tempArc.gradientStop = xmlArc.GetAttribute("gradientStop");
                    tempArc.gradientDirection = xmlArc.GetAttribute("gradientDirection");
                    tempArc.gradientShadingStyle = xmlArc.GetAttribute("gradientShadingStyle");
                    // startAngle and endAngle are neither converted nor normalised, so "0" and
                    // "360" are stored exactly as written.
                    tempArc.startAngle = xmlArc.GetAttribute("startAngle");
                    tempArc.endAngle = xmlArc.GetAttribute("endAngle");
                    tempArc.type = "Arc";
                    tempArc.typeObject = typeObject;

                    // As with the ellipse, a transform object always exists. The last transform
                    // element wins.
                    try
                    {
                        tempArc.transform = new ScreenFT.Transform();

                        // The loop writes into one Transform each time. With two transform
                        // elements, a field present only in the first ends up empty, because
                        // GetAttribute returns "" for the second.
                        foreach (XmlElement xmlTransform in xmlArc.SelectNodes("transform"))
                        {
                            tempArc.transform.scaleWidth = xmlTransform.GetAttribute("scaleWidth");
                            tempArc.transform.scaleHeight = xmlTransform.GetAttribute("scaleHeight");
                            tempArc.transform.shearWidth = xmlTransform.GetAttribute("shearWidth");
                            tempArc.transform.shearHeight = xmlTransform.GetAttribute("shearHeight");
                            tempArc.transform.offsetWidth = xmlTransform.GetAttribute("offsetWidth");
                            tempArc.transform.offsetHeight = xmlTransform.GetAttribute("offsetHeight");
                        }
                    }
                    catch { }

                    tempArc.animations = new ScreenFT.Animations();
                    tempArc.animations.count = xmlArc.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlArc, tempArc);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempArc);
                    else
                        tempObj.objects.Add(tempArc);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Arc", "Invalid attribute", xmlArc.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses a wedge. It has a path and angles, plus an optional transform.
            /// </summary>
            public void ParseWedge(ScreenFT tempObj, XmlElement xmlWedge, XmlNode elementAnimations, string typeObject = "Wedge", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // A wedge carries both a path and start and end angles, plus the shared shape
                    // fields and an optional transform.
                    ScreenFT.Wedge tempWedge = new ScreenFT.Wedge();
                    tempWedge.name = xmlWedge.GetAttribute("name");
                    tempWedge.height = xmlWedge.GetAttribute("height");
                    tempWedge.width = xmlWedge.GetAttribute("width");
                    tempWedge.left = xmlWedge.GetAttribute("left");
                    tempWedge.top = xmlWedge.GetAttribute("top");
                    tempWedge.visible = xmlWedge.GetAttribute("visible");
                    tempWedge.wallpaper = xmlWedge.GetAttribute("wallpaper");
                    tempWedge.toolTipText = xmlWedge.GetAttribute("toolTipText");
                    tempWedge.exposeToVba = xmlWedge.GetAttribute("exposeToVba");
                    tempWedge.isReferenceObject = xmlWedge.GetAttribute("isReferenceObject");
                    tempWedge.backStyle = xmlWedge.GetAttribute("backStyle");
                    tempWedge.backColor = xmlWedge.GetAttribute("backColor");
                    tempWedge.foreColor = xmlWedge.GetAttribute("foreColor");
                    tempWedge.lineStyle = xmlWedge.GetAttribute("lineStyle");
                    tempWedge.lineWidth = xmlWedge.GetAttribute("lineWidth").Equals("") ? "0" : xmlWedge.GetAttribute("lineWidth");
                    tempWedge.patternStyle = xmlWedge.GetAttribute("patternStyle");
                    tempWedge.patternColor = xmlWedge.GetAttribute("patternColor");
                    tempWedge.endColor = xmlWedge.GetAttribute("endColor");
                    tempWedge.gradientStop = xmlWedge.GetAttribute("gradientStop");
                    tempWedge.gradientDirection = xmlWedge.GetAttribute("gradientDirection");
                    tempWedge.gradientShadingStyle = xmlWedge.GetAttribute("gradientShadingStyle");
                    // path, startAngle and endAngle are kept side by side as raw text. Nothing
                    // here checks that the angles agree with the path.
                    tempWedge.path = xmlWedge.GetAttribute("path");
                    tempWedge.startAngle = xmlWedge.GetAttribute("startAngle");
                    tempWedge.endAngle = xmlWedge.GetAttribute("endAngle");
                    tempWedge.type = "Wedge";
                    tempWedge.typeObject = typeObject;

                    try
                    {
                        // As for arcs and ellipses, the Transform exists even when there is no
                        // transform element, and with several elements the last value of each
                        // field wins.
                        tempWedge.transform = new ScreenFT.Transform();

                        foreach (XmlElement xmlTransform in xmlWedge.SelectNodes("transform"))
                        {
                            tempWedge.transform.scaleWidth = xmlTransform.GetAttribute("scaleWidth");
                            tempWedge.transform.scaleHeight = xmlTransform.GetAttribute("scaleHeight");
                            tempWedge.transform.shearWidth = xmlTransform.GetAttribute("shearWidth");
                            tempWedge.transform.shearHeight = xmlTransform.GetAttribute("shearHeight");
                            tempWedge.transform.offsetWidth = xmlTransform.GetAttribute("offsetWidth");
                            tempWedge.transform.offsetHeight = xmlTransform.GetAttribute("offsetHeight");
                        }
                    }
                    catch { }

                    tempWedge.animations = new ScreenFT.Animations();
                    tempWedge.animations.count = xmlWedge.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlWedge, tempWedge);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempWedge);
                    else
                        tempObj.objects.Add(tempWedge);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Wedge", "Invalid attribute", xmlWedge.GetAttribute("name"));
                }
            }

            /// <summary>
            /// A panel is a Rectangle with the "Panel" typeObject. It gets border settings and
            /// connections.
            /// </summary>
            public void ParsePanel(ScreenFT tempObj, XmlElement xmlPanel, XmlNode elementAnimations, string typeObject = "Panel", ScreenFT.Group tempGroup = null)
            {
                // The typeObject, "Panel" by default, is what makes ParseRectangle create the
                // Panel and connection list. A caller passing "Rectangle" here would get a shape
                // with neither.
                ParseRectangle(tempObj, xmlPanel, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// Parses text labels. On SE projects it also parses numeric displays, which carry
            /// format settings and connections.
            /// </summary>
            public void ParseText(ScreenFT tempObj, XmlElement xmlText, XmlNode elementAnimations, string typeObject = "Text", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // A Text is its own object rather than a Rectangle with a font. All font
                    // fields sit directly on it, and its caption is its displayed string.
                    ScreenFT.Text tempText = new ScreenFT.Text();

                    tempText.name = xmlText.GetAttribute("name");
                    tempText.height = xmlText.GetAttribute("height");
                    tempText.width = xmlText.GetAttribute("width");
                    tempText.left = xmlText.GetAttribute("left");
                    tempText.top = xmlText.GetAttribute("top");
                    tempText.visible = xmlText.GetAttribute("visible");
                    tempText.wallpaper = xmlText.GetAttribute("wallpaper");
                    tempText.isReferenceObject = xmlText.GetAttribute("isReferenceObject");
                    tempText.backStyle = xmlText.GetAttribute("backStyle");
                    tempText.backColor = xmlText.GetAttribute("backColor");
                    tempText.foreColor = xmlText.GetAttribute("foreColor");
                    // An absent fontSize defaults to "10".
                    tempText.fontSize = xmlText.GetAttribute("fontSize") == string.Empty ? "10" : xmlText.GetAttribute("fontSize");
                    // wordWrap and sizeToFit are raw attribute strings. They are read for every
                    // text, whether or not it is a numeric display.
                    tempText.wordWrap = xmlText.GetAttribute("wordWrap");
                    tempText.sizeToFit = xmlText.GetAttribute("sizeToFit");
                    tempText.alignment = xmlText.GetAttribute("alignment");
                    tempText.fontFamily = xmlText.GetAttribute("fontFamily");
                    // charHeight and charWidth are copied alongside fontSize. No relation between
                    // them is enforced, so all three can disagree.
                    tempText.charHeight = xmlText.GetAttribute("charHeight");
                    tempText.charWidth = xmlText.GetAttribute("charWidth");
                    tempText.bold = xmlText.GetAttribute("bold");
                    tempText.italic = xmlText.GetAttribute("italic");
                    tempText.underline = xmlText.GetAttribute("underline");
                    tempText.strikethrough = xmlText.GetAttribute("strikethrough");
                    // A text keeps its caption attribute, whereas the rectangle clears its own
                    // caption.
                    tempText.caption = xmlText.GetAttribute("caption");
                    tempText.type = "Text";
                    // For an SE numeric display, typeObject is "NumericDisplaySE", forced by
                    // ParseNumericDisplay. That value is what the check below looks for.
                    tempText.typeObject = typeObject;
                    // Only the SE numeric display reads format fields and connections. A plain
                    // Text gets neither, so its connections stay unset.
                    if (typeObject.Equals("NumericDisplaySE"))
                    {
                        try
                        {
                            // The NumericDisplaySE object is created first inside the try, so it
                            // exists whenever this branch runs, even if the connections part fails
                            // later.
                            tempText.numericDisplaySE = new ScreenFT.NumericDisplaySE();
                            tempText.numericDisplaySE.justification = xmlText.GetAttribute("justification");
                            tempText.numericDisplaySE.fieldLength = xmlText.GetAttribute("fieldLength");
                            tempText.numericDisplaySE.showDigitGrouping = xmlText.GetAttribute("showDigitGrouping");
                            tempText.numericDisplaySE.decimalPlaces = xmlText.GetAttribute("decimalPlaces");
                            tempText.numericDisplaySE.format = xmlText.GetAttribute("format");
                            tempText.numericDisplaySE.overflow = xmlText.GetAttribute("overflow");
                            // leadingCharacter is copied without trimming, so a single space stays
                            // a space and an absent attribute becomes "".
                            tempText.numericDisplaySE.leadingCharacter = xmlText.GetAttribute("leadingCharacter");

                            tempText.connections = new ScreenFT.Connections();
                            tempText.connections.connection = new List<ScreenFT.Connection>();

                            // A missing connections element throws here. The catch keeps the
                            // format fields already read and leaves the connection list empty.
                            foreach (XmlElement xmlConnection in xmlText.SelectSingleNode("connections").SelectNodes("connection"))
                            {
                                ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                                tempConnection.name = xmlConnection.GetAttribute("name");
                                tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                                tempText.connections.connection.Add(tempConnection);
                            }

                        }
                        catch { }
                    }

                    tempText.animations = new ScreenFT.Animations();
                    tempText.animations.count = xmlText.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlText, tempText);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempText);
                    else
                        tempObj.objects.Add(tempText);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Text", "Invalid attribute", xmlText.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses a standalone image. It is also called for the image part of input enables,
            /// where the element is the input itself.
            /// </summary>
            public void ParseScreenImage(ScreenFT tempObj, XmlElement xmlImage, XmlNode elementAnimations, string typeObject = "Image", ScreenFT.Group tempGroup = null)
            {
                try
                {                    
                    // One Image type serves both standalone images and the picture part of input
                    // enables. typeObject decides which attributes are read and where they come
                    // from.
                    ScreenFT.Image tempImage = new ScreenFT.Image();
                    // For input enables, only the geometry and the nested imageSettings are read.
                    // The image has no name of its own.
                    if (typeObject.Equals("StringInputEnable") || typeObject.Equals("NumericInputEnable"))
                    {
                        // In the input-enable case, the geometry is that of the input element, so
                        // the Image covers the same area as the rectangle built around it.
                        tempImage.height = xmlImage.GetAttribute("height");
                        tempImage.width = xmlImage.GetAttribute("width");
                        tempImage.left = xmlImage.GetAttribute("left");
                        tempImage.top = xmlImage.GetAttribute("top");

                        // If the input has no imageSettings element, the loop never runs and the
                        // early return is never reached. An Image with only geometry and
                        // typeObject "Image" is still added.
                        try
                        {
                            // With several imageSettings elements, each one overwrites the same
                            // Image. The first one whose imageName is empty ends the method, and
                            // nothing is added.
                            foreach (XmlElement xmlImageSetting in xmlImage.SelectNodes("imageSettings"))
                            {
                                tempImage.imageName = xmlImageSetting.GetAttribute("imageName");
                                // An input enable without an image name produces no Image object
                                // at all. This return exits the whole method.
                                if (tempImage.imageName == "")
                                    return;
                                // Inside imageSettings the attributes are named backStyle, color,
                                // backColor and blink. They are stored in the image-prefixed
                                // fields of the Image.
                                tempImage.imageBackStyle = xmlImageSetting.GetAttribute("backStyle");
                                tempImage.imageColor = xmlImageSetting.GetAttribute("color");
                                tempImage.imageBackColor = xmlImageSetting.GetAttribute("backColor");
                                tempImage.imageBlink = xmlImageSetting.GetAttribute("blink");
                            }
                        }
                        catch { }
                        // The typeObject is forced to "Image", so the result looks like a plain
                        // image rather than an input.
                        tempImage.typeObject = "Image";
                    }
                    else
                    {
                        // A standalone image keeps its colours and blink as attributes directly on
                        // the element, not in imageSettings.
                        tempImage.name = xmlImage.GetAttribute("name");
                        tempImage.height = xmlImage.GetAttribute("height");
                        tempImage.width = xmlImage.GetAttribute("width");
                        tempImage.left = xmlImage.GetAttribute("left");
                        tempImage.top = xmlImage.GetAttribute("top");
                        tempImage.visible = xmlImage.GetAttribute("visible");
                        tempImage.wallpaper = xmlImage.GetAttribute("wallpaper");
                        tempImage.isReferenceObject = xmlImage.GetAttribute("isReferenceObject");
                        tempImage.imageBackStyle = xmlImage.GetAttribute("imageBackStyle");
                        tempImage.imageBackColor = xmlImage.GetAttribute("imageBackColor");
                        tempImage.imageColor = xmlImage.GetAttribute("imageColor");
                        tempImage.imageBlink = xmlImage.GetAttribute("imageBlink");
                        tempImage.description = xmlImage.GetAttribute("description");
                        // A standalone image with an empty imageName is still added. Only the
                        // input-enable path drops an image because its name is empty.
                        tempImage.imageName = xmlImage.GetAttribute("imageName");
                        tempImage.typeObject = typeObject;
                    }
                    // type is "Image" on both paths, and typeObject is "Image" for input pictures
                    // too. An input's picture and a standalone image differ only in which fields
                    // were filled.
                    tempImage.type = "Image";

                    tempImage.animations = new ScreenFT.Animations();
                    tempImage.animations.count = xmlImage.SelectNodes("animations").Count;
                    // Animations are read from the element passed in. For an input enable that is
                    // the input itself, so the Image also picks up the input's animations.
                    ParseAnimations(elementAnimations, xmlImage, tempImage);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempImage);
                    else
                        tempObj.objects.Add(tempImage);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Image", "Invalid attribute", xmlImage.GetAttribute("name"));
                }
            }

            /// <summary>
            /// A string display is parsed as a panel with the "StringDisplay" typeObject.
            /// </summary>
            public void ParseStringDisplay(ScreenFT tempObj, XmlElement xmlStringDisplay, XmlNode elementAnimations, string typeObject = "StringDisplay", ScreenFT.Group tempGroup = null)
            {
                // The call passes through ParsePanel to ParseRectangle, so a string display ends
                // up as a Rectangle with a Panel, font and connections, but no input settings.
                ParsePanel(tempObj, xmlStringDisplay, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// Parses a string input field with its font, dimensions, focus behaviour and
            /// connections.
            /// </summary>
            public void ParseStringInput(ScreenFT tempObj, XmlElement xmlStringInput, XmlNode elementAnimations, string typeObject = "StringInput", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // A string input is a separate object type with its own font, not a Rectangle
                    // variant, and it gets no Panel.
                    ScreenFT.StringInput tempStringInput = new ScreenFT.StringInput();
                    tempStringInput.name = xmlStringInput.GetAttribute("name");
                    tempStringInput.height = xmlStringInput.GetAttribute("height");
                    tempStringInput.width = xmlStringInput.GetAttribute("width");
                    tempStringInput.left = xmlStringInput.GetAttribute("left");
                    tempStringInput.top = xmlStringInput.GetAttribute("top");
                    tempStringInput.visible = xmlStringInput.GetAttribute("visible");
                    tempStringInput.wallpaper = xmlStringInput.GetAttribute("wallpaper");
                    tempStringInput.toolTipText = xmlStringInput.GetAttribute("toolTipText");
                    tempStringInput.exposeToVba = xmlStringInput.GetAttribute("exposeToVba");
                    tempStringInput.isReferenceObject = xmlStringInput.GetAttribute("isReferenceObject");

                    // The font is created before any field is read, and its fields come from
                    // attributes on the input element itself, not from a caption child.
                    tempStringInput.font = new ScreenFT.Text();
                    tempStringInput.font.fontFamily = xmlStringInput.GetAttribute("fontFamily");
                    tempStringInput.font.fontSize = xmlStringInput.GetAttribute("fontSize") == string.Empty ? "10" : xmlStringInput.GetAttribute("fontSize");
                    tempStringInput.font.bold = xmlStringInput.GetAttribute("bold");
                    tempStringInput.font.italic = xmlStringInput.GetAttribute("italic");
                    tempStringInput.font.underline = xmlStringInput.GetAttribute("underline");
                    tempStringInput.font.strikethrough = xmlStringInput.GetAttribute("strikethrough");
                    // dimensionsWidth and dimensionsHeight are stored apart from width and height.
                    // Both pairs are kept as raw text, with no check that they match.
                    tempStringInput.dimensionsWidth = xmlStringInput.GetAttribute("dimensionsWidth");
                    tempStringInput.dimensionsHeight = xmlStringInput.GetAttribute("dimensionsHeight");
                    tempStringInput.justification = xmlStringInput.GetAttribute("justification");
                    // tabIndex stays text. Compared as strings, "10" would come before "9", so
                    // ordering by it needs a numeric parse first.
                    tempStringInput.tabIndex = xmlStringInput.GetAttribute("tabIndex");
                    tempStringInput.continuouslyUpdate = xmlStringInput.GetAttribute("continuouslyUpdate");
                    tempStringInput.discardInputOnFocusLost = xmlStringInput.GetAttribute("discardInputOnFocusLost");
                    // defaultData is copied as the attribute text. It is not passed through the
                    // tag lookup, even when it looks like a braced address.
                    tempStringInput.defaultData = xmlStringInput.GetAttribute("defaultData");
                    tempStringInput.type = "StringInput";
                    tempStringInput.typeObject = typeObject;
                    tempStringInput.connections = new ScreenFT.Connections();
                    tempStringInput.connections.connection = new List<ScreenFT.Connection>();
                    // A missing connections element leaves the list empty, and the input is still
                    // added.
                    try
                    {
                        foreach (XmlElement xmlConnection in xmlStringInput.SelectSingleNode("connections").SelectNodes("connection"))
                        {
                            ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                            tempConnection.name = xmlConnection.GetAttribute("name");
                            tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                            tempStringInput.connections.connection.Add(tempConnection);
                        }
                    }
                    catch { }
                    
                    tempStringInput.animations = new ScreenFT.Animations();
                    tempStringInput.animations.count = xmlStringInput.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlStringInput, tempStringInput);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempStringInput);
                    else
                        tempObj.objects.Add(tempStringInput);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse String Input", "Invalid attribute", xmlStringInput.GetAttribute("name"));
                }
            }

            /// <summary>
            /// A string input enable is parsed as a panel. ParseRectangle handles its caption,
            /// image and shape.
            /// </summary>
            public void ParseStringInputEnable(ScreenFT tempObj, XmlElement xmlStringInputEnable, XmlNode elementAnimations, string typeObject = "StringInputEnable", ScreenFT.Group tempGroup = null)
            {
                // Unlike ParseStringInput, this path produces a Rectangle. When the element calls
                // for them, an Image and an Ellipse are added ahead of it.
                ParsePanel(tempObj, xmlStringInputEnable, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// Parses a numeric input field with format, overflow and leading-character settings,
            /// plus connections.
            /// </summary>
            public void ParseNumericInput(ScreenFT tempObj, XmlElement xmlNumericInput, XmlNode elementAnimations, string typeObject = "NumericInput", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    ScreenFT.NumericInput tempNumericInput = new ScreenFT.NumericInput();
                    tempNumericInput.name = xmlNumericInput.GetAttribute("name");
                    tempNumericInput.height = xmlNumericInput.GetAttribute("height");
                    tempNumericInput.width = xmlNumericInput.GetAttribute("width");
                    tempNumericInput.left = xmlNumericInput.GetAttribute("left");
                    tempNumericInput.top = xmlNumericInput.GetAttribute("top");
                    tempNumericInput.visible = xmlNumericInput.GetAttribute("visible");
                    tempNumericInput.wallpaper = xmlNumericInput.GetAttribute("wallpaper");
                    tempNumericInput.toolTipText = xmlNumericInput.GetAttribute("toolTipText");
                    tempNumericInput.exposeToVba = xmlNumericInput.GetAttribute("exposeToVba");
                    tempNumericInput.isReferenceObject = xmlNumericInput.GetAttribute("isReferenceObject");

                    tempNumericInput.font = new ScreenFT.Text();
                    tempNumericInput.font.fontFamily = xmlNumericInput.GetAttribute("fontFamily");
                    tempNumericInput.font.fontSize = xmlNumericInput.GetAttribute("fontSize") == string.Empty ? "10" : xmlNumericInput.GetAttribute("fontSize");
                    tempNumericInput.font.bold = xmlNumericInput.GetAttribute("bold");
                    tempNumericInput.font.italic = xmlNumericInput.GetAttribute("italic");
                    tempNumericInput.font.underline = xmlNumericInput.GetAttribute("underline");
                    tempNumericInput.font.strikethrough = xmlNumericInput.GetAttribute("strikethrough");

                    // fieldLength, decimalPlaces and format are kept as raw strings. Nothing
                    // checks that the decimal places fit in the field length.
                    tempNumericInput.fieldLength = xmlNumericInput.GetAttribute("fieldLength");
                    tempNumericInput.justification = xmlNumericInput.GetAttribute("justification");
                    tempNumericInput.tabIndex = xmlNumericInput.GetAttribute("tabIndex");
                    tempNumericInput.continuouslyUpdate = xmlNumericInput.GetAttribute("continuouslyUpdate");
                    tempNumericInput.defaultData = xmlNumericInput.GetAttribute("defaultData");
                    tempNumericInput.decimalPlaces = xmlNumericInput.GetAttribute("decimalPlaces");
                    tempNumericInput.format = xmlNumericInput.GetAttribute("format");
                    tempNumericInput.overflow = xmlNumericInput.GetAttribute("overflow");
                    tempNumericInput.leadingCharacter = xmlNumericInput.GetAttribute("leadingCharacter");
                    tempNumericInput.type = "NumericInput";
                    tempNumericInput.typeObject = typeObject;
                    tempNumericInput.connections = new ScreenFT.Connections();
                    tempNumericInput.connections.connection = new List<ScreenFT.Connection>();
                    try
                    {
                        foreach (XmlElement xmlConnection in xmlNumericInput.SelectSingleNode("connections").SelectNodes("connection"))
                        {
                            ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                            tempConnection.name = xmlConnection.GetAttribute("name");
                            tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                            tempNumericInput.connections.connection.Add(tempConnection);
                        }
                    }
                    catch { }

                    tempNumericInput.animations = new ScreenFT.Animations();
                    tempNumericInput.animations.count = xmlNumericInput.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlNumericInput, tempNumericInput);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempNumericInput);
                    else
                        tempObj.objects.Add(tempNumericInput);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Numeric Input", "Invalid attribute", xmlNumericInput.GetAttribute("name"));
                }
            }

            /// <summary>
            /// A numeric input enable is parsed as a panel. ParseRectangle handles its range,
            /// caption, image and shape.
            /// </summary>
            public void ParseNumericInputEnable(ScreenFT tempObj, XmlElement xmlNumericInputEnable, XmlNode elementAnimations, string typeObject = "NumericInputEnable", ScreenFT.Group tempGroup = null)
            {
                // ParseRectangle receives "NumericInputEnable", which selects both its panel block
                // and its numeric options block.
                ParsePanel(tempObj, xmlNumericInputEnable, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// The project type decides the model. SE numeric displays become Text with the
            /// "NumericDisplaySE" typeObject, and all others become panel rectangles.
            /// </summary>
            public void ParseNumericDisplay(ScreenFT tempObj, XmlElement xmlNumericDisplay, XmlNode elementAnimations, string typeObject = "NumericDisplay", ScreenFT.Group tempGroup = null)
            {
                // projectType is compared exactly and case-sensitively. A value of "se" or "SE "
                // takes the panel path.
                if (tempObj.projectType.Equals("SE"))
                {
                    // The caller's typeObject is replaced by "NumericDisplaySE" here. That value
                    // is what makes ParseText read the format fields and connections.
                    ParseText(tempObj, xmlNumericDisplay, elementAnimations, "NumericDisplaySE", tempGroup);
                }
                else
                {
                    // The non-SE path keeps the caller's typeObject, "NumericDisplay" from
                    // ParseGroup, which is in ParseRectangle's panel list and so gets a Panel and
                    // connections.
                    ParsePanel(tempObj, xmlNumericDisplay, elementAnimations, typeObject, tempGroup);
                }
            }

            /// <summary>
            /// Parses a local message display. Border colour, style and width go into a Panel,
            /// while pattern and gradient stay on the object.
            /// </summary>
            public void ParseLocalMessageDisplay(ScreenFT tempObj, XmlElement xmlLocalMessageDisplay, XmlNode elementAnimations, string typeObject = "LocalMessageDisplay", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // This display carries its own font, panel and connection list. It reads no
                    // nested caption or state elements.
                    ScreenFT.LocalMessageDisplay tempLocalMessageDisplay = new ScreenFT.LocalMessageDisplay();
                    tempLocalMessageDisplay.name = xmlLocalMessageDisplay.GetAttribute("name");
                    tempLocalMessageDisplay.height = xmlLocalMessageDisplay.GetAttribute("height");
                    tempLocalMessageDisplay.width = xmlLocalMessageDisplay.GetAttribute("width");
                    tempLocalMessageDisplay.left = xmlLocalMessageDisplay.GetAttribute("left");
                    tempLocalMessageDisplay.top = xmlLocalMessageDisplay.GetAttribute("top");
                    tempLocalMessageDisplay.visible = xmlLocalMessageDisplay.GetAttribute("visible");
                    tempLocalMessageDisplay.wallpaper = xmlLocalMessageDisplay.GetAttribute("wallpaper");
                    tempLocalMessageDisplay.isReferenceObject = xmlLocalMessageDisplay.GetAttribute("isReferenceObject");
                    tempLocalMessageDisplay.backColor = xmlLocalMessageDisplay.GetAttribute("backColor");
                    tempLocalMessageDisplay.backStyle = xmlLocalMessageDisplay.GetAttribute("backStyle");
                    tempLocalMessageDisplay.foreColor = xmlLocalMessageDisplay.GetAttribute("foreColor");

                    tempLocalMessageDisplay.font = new ScreenFT.Text();
                    tempLocalMessageDisplay.font.fontFamily = xmlLocalMessageDisplay.GetAttribute("fontFamily");
                    tempLocalMessageDisplay.font.fontSize = xmlLocalMessageDisplay.GetAttribute("fontSize") == string.Empty ? "10" : xmlLocalMessageDisplay.GetAttribute("fontSize");
                    tempLocalMessageDisplay.font.bold = xmlLocalMessageDisplay.GetAttribute("bold");
                    tempLocalMessageDisplay.font.italic = xmlLocalMessageDisplay.GetAttribute("italic");
                    tempLocalMessageDisplay.font.underline = xmlLocalMessageDisplay.GetAttribute("underline");
                    tempLocalMessageDisplay.font.strikethrough = xmlLocalMessageDisplay.GetAttribute("strikethrough");
                    // wordWrap and alignment go on the font object for this display, not on the
                    // display itself as they do for Text.
                    tempLocalMessageDisplay.font.wordWrap = xmlLocalMessageDisplay.GetAttribute("wordWrap");
                    tempLocalMessageDisplay.font.alignment = xmlLocalMessageDisplay.GetAttribute("alignment");

                    tempLocalMessageDisplay.panel = new ScreenFT.Panel();
                    tempLocalMessageDisplay.panel.borderColor = xmlLocalMessageDisplay.GetAttribute("borderColor");
                    tempLocalMessageDisplay.panel.borderStyle = xmlLocalMessageDisplay.GetAttribute("borderStyle");
                    tempLocalMessageDisplay.borderUsesBackColor = xmlLocalMessageDisplay.GetAttribute("borderUsesBackColor");
                    tempLocalMessageDisplay.panel.borderWidth = xmlLocalMessageDisplay.GetAttribute("borderWidth");
                    tempLocalMessageDisplay.patternColor = xmlLocalMessageDisplay.GetAttribute("patternColor");
                    tempLocalMessageDisplay.patternStyle = xmlLocalMessageDisplay.GetAttribute("patternStyle");
                    tempLocalMessageDisplay.blink = xmlLocalMessageDisplay.GetAttribute("blink");
                    tempLocalMessageDisplay.description = xmlLocalMessageDisplay.GetAttribute("description");
                    // messageFile is stored as a name only. It is not opened or resolved here.
                    tempLocalMessageDisplay.messageFile = xmlLocalMessageDisplay.GetAttribute("messageFile");

                    tempLocalMessageDisplay.endColor = xmlLocalMessageDisplay.GetAttribute("endColor");
                    tempLocalMessageDisplay.gradientStop = xmlLocalMessageDisplay.GetAttribute("gradientStop");
                    tempLocalMessageDisplay.gradientDirection = xmlLocalMessageDisplay.GetAttribute("gradientDirection");
                    tempLocalMessageDisplay.gradientShadingStyle = xmlLocalMessageDisplay.GetAttribute("gradientShadingStyle");

                    tempLocalMessageDisplay.type = "LocalMessageDisplay";
                    tempLocalMessageDisplay.typeObject = typeObject;
                    // The connection list is created before the try. When connection parsing
                    // fails, the display keeps an empty list rather than none.
                    tempLocalMessageDisplay.connections = new ScreenFT.Connections();
                    tempLocalMessageDisplay.connections.connection = new List<ScreenFT.Connection>();
                    try
                    {
                        foreach (XmlElement xmlConnection in xmlLocalMessageDisplay.SelectSingleNode("connections").SelectNodes("connection"))
                        {
                            ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                            tempConnection.name = xmlConnection.GetAttribute("name");
                            tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                            tempLocalMessageDisplay.connections.connection.Add(tempConnection);
                        }
                    }
                    catch { }

                    tempLocalMessageDisplay.animations = new ScreenFT.Animations();
                    tempLocalMessageDisplay.animations.count = xmlLocalMessageDisplay.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlLocalMessageDisplay, tempLocalMessageDisplay);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempLocalMessageDisplay);
                    else
                        tempObj.objects.Add(tempLocalMessageDisplay);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Local Message Display", "Invalid attribute", xmlLocalMessageDisplay.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses an interlocked button with its per-state colours and captions, plus
            /// connections.
            /// </summary>
            public void ParseInterlockedButton(ScreenFT tempObj, XmlElement xmlInterlockedButton, XmlNode elementAnimations, string typeObject = "InterlockedButton", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // This button keeps its border settings on the button object itself, with no
                    // Panel. Push, shutdown, key and navigation buttons put them in a Panel
                    // instead.
                    ScreenFT.InterlockedButton tempInterlockedButton = new ScreenFT.InterlockedButton();
                    tempInterlockedButton.name = xmlInterlockedButton.GetAttribute("name");
                    tempInterlockedButton.height = xmlInterlockedButton.GetAttribute("height");
                    tempInterlockedButton.width = xmlInterlockedButton.GetAttribute("width");
                    tempInterlockedButton.left = xmlInterlockedButton.GetAttribute("left");
                    tempInterlockedButton.top = xmlInterlockedButton.GetAttribute("top");
                    tempInterlockedButton.visible = xmlInterlockedButton.GetAttribute("visible");
                    tempInterlockedButton.wallpaper = xmlInterlockedButton.GetAttribute("wallpaper");
                    tempInterlockedButton.isReferenceObject = xmlInterlockedButton.GetAttribute("isReferenceObject");
                    // audio, touch and highlightColor are raw strings like the rest; none is
                    // converted here.
                    tempInterlockedButton.audio = xmlInterlockedButton.GetAttribute("audio");
                    tempInterlockedButton.backStyle = xmlInterlockedButton.GetAttribute("backStyle");
                    tempInterlockedButton.borderUsesBackColor = xmlInterlockedButton.GetAttribute("borderUsesBackColor");
                    tempInterlockedButton.borderStyle = xmlInterlockedButton.GetAttribute("borderStyle");
                    tempInterlockedButton.borderWidth = xmlInterlockedButton.GetAttribute("borderWidth");
                    tempInterlockedButton.description = xmlInterlockedButton.GetAttribute("description");
                    tempInterlockedButton.highlightColor = xmlInterlockedButton.GetAttribute("highlightColor");
                    tempInterlockedButton.horizontalMargin = xmlInterlockedButton.GetAttribute("horizontalMargin");
                    tempInterlockedButton.verticalMargin = xmlInterlockedButton.GetAttribute("verticalMargin");
                    tempInterlockedButton.shape = xmlInterlockedButton.GetAttribute("shape");
                    tempInterlockedButton.touch = xmlInterlockedButton.GetAttribute("touch");
                    // buttonValue and currentStateId are stored as text. Nothing checks that
                    // currentStateId names one of the states read below.
                    tempInterlockedButton.buttonValue = xmlInterlockedButton.GetAttribute("buttonValue");
                    tempInterlockedButton.currentStateId = xmlInterlockedButton.GetAttribute("currentStateId");
                    tempInterlockedButton.captionOnBorder = xmlInterlockedButton.GetAttribute("captionOnBorder");
                    tempInterlockedButton.type = "InterlockedButton";
                    tempInterlockedButton.typeObject = typeObject;
                    tempInterlockedButton.states = new List<ScreenFT.State>();

                    try
                    {
                        // A missing states element leaves the list empty. If one state throws, the
                        // states added before it are kept and the rest are skipped.
                        foreach (XmlElement xmlState in xmlInterlockedButton.SelectSingleNode("states").SelectNodes("state"))
                        {
                            // Each state is a new object, so pattern, gradient or caption values
                            // from one state do not leak into the next.
                            ScreenFT.State tempState = new ScreenFT.State();
                            // stateId is copied as written, and duplicate ids are kept as separate
                            // states in document order.
                            tempState.stateId = xmlState.GetAttribute("stateId");
                            tempState.backColor = xmlState.GetAttribute("backColor");
                            tempState.borderColor = xmlState.GetAttribute("borderColor");
                            tempState.patternColor = xmlState.GetAttribute("patternColor");
                            tempState.patternStyle = xmlState.GetAttribute("patternStyle");
                            tempState.blink = xmlState.GetAttribute("blink");
                            tempState.endColor = xmlState.GetAttribute("endColor");
                            tempState.gradientStop = xmlState.GetAttribute("gradientStop");
                            tempState.gradientDirection = xmlState.GetAttribute("gradientDirection");
                            tempState.gradientShadingStyle = xmlState.GetAttribute("gradientShadingStyle");
                            // Each state keeps only its last caption element.
                            foreach (XmlElement xmlCaption in xmlState.SelectNodes("caption"))
                            {
                                tempState.caption = new ScreenFT.Text();
                                tempState.caption.fontFamily = xmlCaption.GetAttribute("fontFamily");
                                tempState.caption.fontSize = xmlCaption.GetAttribute("fontSize") == string.Empty ? "10" : xmlCaption.GetAttribute("fontSize");
                                tempState.caption.bold = xmlCaption.GetAttribute("bold");
                                tempState.caption.italic = xmlCaption.GetAttribute("italic");
                                tempState.caption.underline = xmlCaption.GetAttribute("underline");
                                tempState.caption.strikethrough = xmlCaption.GetAttribute("strikethrough");
                                tempState.caption.caption = xmlCaption.GetAttribute("caption");
                                // Here the caption colour goes into the color field, while
                                // input-enable captions store the same attribute in foreColor.
                                tempState.caption.color = xmlCaption.GetAttribute("color");
                                tempState.caption.backColor = xmlCaption.GetAttribute("backColor");
                                tempState.caption.backStyle = xmlCaption.GetAttribute("backStyle");
                                tempState.caption.alignment = xmlCaption.GetAttribute("alignment");
                                tempState.caption.wordWrap = xmlCaption.GetAttribute("wordWrap");
                                // blink is read for button captions but not for the input-enable
                                // captions in ParseRectangle.
                                tempState.caption.blink = xmlCaption.GetAttribute("blink");
                            }
                            // States are kept in document order.
                            tempInterlockedButton.states.Add(tempState);
                        }
                    }
                    catch
                    { }

                    tempInterlockedButton.connections = new ScreenFT.Connections();
                    tempInterlockedButton.connections.connection = new List<ScreenFT.Connection>();
                    try
                    {
                        foreach (XmlElement xmlConnection in xmlInterlockedButton.SelectSingleNode("connections").SelectNodes("connection"))
                        {
                            ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                            tempConnection.name = xmlConnection.GetAttribute("name");
                            tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                            tempInterlockedButton.connections.connection.Add(tempConnection);
                        }
                    }
                    catch { }

                    tempInterlockedButton.animations = new ScreenFT.Animations();
                    tempInterlockedButton.animations.count = xmlInterlockedButton.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlInterlockedButton, tempInterlockedButton);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempInterlockedButton);
                    else
                        tempObj.objects.Add(tempInterlockedButton);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse InterlockedButton", "Invalid attribute", xmlInterlockedButton.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses a ramp button with ramp, limit and auto-repeat settings. Its caption is a
            /// single Text.
            /// </summary>
            public void ParseRampButton(ScreenFT tempObj, XmlElement xmlRampButton, XmlNode elementAnimations, string typeObject = "RampButton", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // A ramp button keeps its border fields on the object, like the interlocked
                    // button. It has one caption rather than one per state.
                    ScreenFT.RampButton tempRampButton = new ScreenFT.RampButton();
                    tempRampButton.name = xmlRampButton.GetAttribute("name");
                    tempRampButton.height = xmlRampButton.GetAttribute("height");
                    tempRampButton.width = xmlRampButton.GetAttribute("width");
                    tempRampButton.left = xmlRampButton.GetAttribute("left");
                    tempRampButton.top = xmlRampButton.GetAttribute("top");
                    tempRampButton.visible = xmlRampButton.GetAttribute("visible");
                    tempRampButton.wallpaper = xmlRampButton.GetAttribute("wallpaper");
                    tempRampButton.isReferenceObject = xmlRampButton.GetAttribute("isReferenceObject");
                    tempRampButton.audio = xmlRampButton.GetAttribute("audio");
                    tempRampButton.backColor = xmlRampButton.GetAttribute("backColor");
                    tempRampButton.backStyle = xmlRampButton.GetAttribute("backStyle");
                    tempRampButton.borderStyle = xmlRampButton.GetAttribute("borderStyle");
                    tempRampButton.borderUsesBackColor = xmlRampButton.GetAttribute("borderUsesBackColor");
                    tempRampButton.borderWidth = xmlRampButton.GetAttribute("borderWidth");
                    tempRampButton.description = xmlRampButton.GetAttribute("description");
                    tempRampButton.highlightColor = xmlRampButton.GetAttribute("highlightColor");
                    tempRampButton.horizontalMargin = xmlRampButton.GetAttribute("horizontalMargin");
                    tempRampButton.verticalMargin = xmlRampButton.GetAttribute("verticalMargin");
                    tempRampButton.shape = xmlRampButton.GetAttribute("shape");
                    tempRampButton.touch = xmlRampButton.GetAttribute("touch");
                    // autoRepeatDelay and autoRepeatRate are raw text. No units, defaults or range
                    // limits are applied.
                    tempRampButton.autoRepeatDelay = xmlRampButton.GetAttribute("autoRepeatDelay");
                    tempRampButton.autoRepeatRate = xmlRampButton.GetAttribute("autoRepeatRate");
                    tempRampButton.blink = xmlRampButton.GetAttribute("blink");
                    // limitValue and rampValue sit beside useVariableLimit and useVariableRamp,
                    // all kept as attribute text. Nothing here chooses between the constant and
                    // variable forms.
                    tempRampButton.limitValue = xmlRampButton.GetAttribute("limitValue");
                    tempRampButton.rampType = xmlRampButton.GetAttribute("rampType");
                    tempRampButton.rampValue = xmlRampButton.GetAttribute("rampValue");
                    tempRampButton.useVariableLimit = xmlRampButton.GetAttribute("useVariableLimit");
                    tempRampButton.useVariableRamp = xmlRampButton.GetAttribute("useVariableRamp");
                    tempRampButton.endColor = xmlRampButton.GetAttribute("endColor");
                    tempRampButton.gradientStop = xmlRampButton.GetAttribute("gradientStop");
                    tempRampButton.gradientDirection = xmlRampButton.GetAttribute("gradientDirection");
                    tempRampButton.gradientShadingStyle = xmlRampButton.GetAttribute("gradientShadingStyle");
                    tempRampButton.captionOnBorder = xmlRampButton.GetAttribute("captionOnBorder");
                    tempRampButton.typeObject = typeObject;
                    tempRampButton.type = "RampButton";

                    try
                    {
                        // The last caption element wins. Without one, caption stays unset.
                        foreach (XmlElement xmlCaption in xmlRampButton.SelectNodes("caption"))
                        {
                            tempRampButton.caption = new ScreenFT.Text();
                            tempRampButton.caption.fontFamily = xmlCaption.GetAttribute("fontFamily");
                            tempRampButton.caption.fontSize = xmlCaption.GetAttribute("fontSize") == string.Empty ? "10" : xmlCaption.GetAttribute("fontSize");
                            tempRampButton.caption.bold = xmlCaption.GetAttribute("bold");
                            tempRampButton.caption.italic = xmlCaption.GetAttribute("italic");
                            tempRampButton.caption.underline = xmlCaption.GetAttribute("underline");
                            tempRampButton.caption.strikethrough = xmlCaption.GetAttribute("strikethrough");
                            tempRampButton.caption.caption = xmlCaption.GetAttribute("caption");
                            tempRampButton.caption.color = xmlCaption.GetAttribute("color");
                            tempRampButton.caption.backColor = xmlCaption.GetAttribute("backColor");
                            tempRampButton.caption.backStyle = xmlCaption.GetAttribute("backStyle");
                            tempRampButton.caption.alignment = xmlCaption.GetAttribute("alignment");
                            tempRampButton.caption.wordWrap = xmlCaption.GetAttribute("wordWrap");
                            tempRampButton.caption.blink = xmlCaption.GetAttribute("blink");
                        }
                    }
                    catch { }

                    tempRampButton.connections = new ScreenFT.Connections();
                    tempRampButton.connections.connection = new List<ScreenFT.Connection>();
                    try
                    {
                        foreach (XmlElement xmlConnection in xmlRampButton.SelectSingleNode("connections").SelectNodes("connection"))
                        {
                            ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                            tempConnection.name = xmlConnection.GetAttribute("name");
                            tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                            tempRampButton.connections.connection.Add(tempConnection);
                        }
                    }
                    catch { }

                    tempRampButton.animations = new ScreenFT.Animations();
                    tempRampButton.animations.count = xmlRampButton.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlRampButton, tempRampButton);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempRampButton);
                    else
                        tempObj.objects.Add(tempRampButton);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Ramp Button", "Invalid attribute", xmlRampButton.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses a bar graph with its fill and two threshold gradient sets. All values stay
            /// strings.
            /// </summary>
            public void ParseBarGraph(ScreenFT tempObj, XmlElement xmlBarGraph, XmlNode elementAnimations, string typeObject = "BarGraph", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // A bar graph keeps border colour, style and width directly on itself, with no
                    // Panel.
                    ScreenFT.BarGraph tempBarGraph = new ScreenFT.BarGraph();
                    tempBarGraph.name = xmlBarGraph.GetAttribute("name");
                    tempBarGraph.height = xmlBarGraph.GetAttribute("height");
                    tempBarGraph.width = xmlBarGraph.GetAttribute("width");
                    tempBarGraph.left = xmlBarGraph.GetAttribute("left");
                    tempBarGraph.top = xmlBarGraph.GetAttribute("top");
                    tempBarGraph.visible = xmlBarGraph.GetAttribute("visible");
                    tempBarGraph.wallpaper = xmlBarGraph.GetAttribute("wallpaper");
                    tempBarGraph.isReferenceObject = xmlBarGraph.GetAttribute("isReferenceObject");
                    tempBarGraph.backColor = xmlBarGraph.GetAttribute("backColor");
                    tempBarGraph.backStyle = xmlBarGraph.GetAttribute("backStyle");
                    tempBarGraph.borderColor = xmlBarGraph.GetAttribute("borderColor");
                    tempBarGraph.borderStyle = xmlBarGraph.GetAttribute("borderStyle");
                    tempBarGraph.borderUsesBackColor = xmlBarGraph.GetAttribute("borderUsesBackColor");
                    tempBarGraph.borderWidth = xmlBarGraph.GetAttribute("borderWidth");
                    tempBarGraph.description = xmlBarGraph.GetAttribute("description");

                    tempBarGraph.endColor = xmlBarGraph.GetAttribute("endColor");
                    tempBarGraph.gradientStop = xmlBarGraph.GetAttribute("gradientStop");
                    tempBarGraph.gradientDirection = xmlBarGraph.GetAttribute("gradientDirection");
                    tempBarGraph.gradientShadingStyle = xmlBarGraph.GetAttribute("gradientShadingStyle");

                    // Up to four gradient sets are read, each with end colour, stop, direction and
                    // shading style: the plain set above, the fill set, and one for each of the
                    // two thresholds.
                    tempBarGraph.fillStyle = xmlBarGraph.GetAttribute("fillStyle");
                    tempBarGraph.fillEndColor = xmlBarGraph.GetAttribute("fillEndColor");
                    tempBarGraph.fillGradientStop = xmlBarGraph.GetAttribute("fillGradientStop");
                    tempBarGraph.fillGradientDirection = xmlBarGraph.GetAttribute("fillGradientDirection");
                    tempBarGraph.fillGradientShadingStyle = xmlBarGraph.GetAttribute("fillGradientShadingStyle");

                    tempBarGraph.thresh1EndColor = xmlBarGraph.GetAttribute("thresh1EndColor");
                    tempBarGraph.thresh1GradientStop = xmlBarGraph.GetAttribute("thresh1GradientStop");
                    tempBarGraph.thresh1GradientDirection = xmlBarGraph.GetAttribute("thresh1GradientDirection");
                    tempBarGraph.thresh1GradientShadingStyle = xmlBarGraph.GetAttribute("thresh1GradientShadingStyle");

                    tempBarGraph.thresh2EndColor = xmlBarGraph.GetAttribute("thresh2EndColor");
                    tempBarGraph.thresh2GradientStop = xmlBarGraph.GetAttribute("thresh2GradientStop");
                    tempBarGraph.thresh2GradientDirection = xmlBarGraph.GetAttribute("thresh2GradientDirection");
                    tempBarGraph.thresh2GradientShadingStyle = xmlBarGraph.GetAttribute("thresh2GradientShadingStyle");

                    tempBarGraph.fillColor = xmlBarGraph.GetAttribute("fillColor");
                    tempBarGraph.fillDirection = xmlBarGraph.GetAttribute("fillDirection");
                    // minValue and maxValue are text. A reversed range such as min "100" and max
                    // "0" is stored unchanged.
                    tempBarGraph.minValue = xmlBarGraph.GetAttribute("minValue");
                    tempBarGraph.maxValue = xmlBarGraph.GetAttribute("maxValue");
                    tempBarGraph.thresholdType = xmlBarGraph.GetAttribute("thresholdType");
                    // numberOfThresholds is stored as given. The thresh1 and thresh2 fields are
                    // read whether or not it allows them.
                    tempBarGraph.numberOfThresholds = xmlBarGraph.GetAttribute("numberOfThresholds");
                    tempBarGraph.type = "BarGraph";
                    tempBarGraph.typeObject = typeObject;
                    tempBarGraph.connections = new ScreenFT.Connections();
                    tempBarGraph.connections.connection = new List<ScreenFT.Connection>();

                    try
                    {
                        foreach (XmlElement xmlConnection in xmlBarGraph.SelectSingleNode("connections").SelectNodes("connection"))
                        {
                            ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                            tempConnection.name = xmlConnection.GetAttribute("name");
                            tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                            tempBarGraph.connections.connection.Add(tempConnection);
                        }
                    }
                    catch { }

                    tempBarGraph.animations = new ScreenFT.Animations();
                    tempBarGraph.animations.count = xmlBarGraph.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlBarGraph, tempBarGraph);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempBarGraph);
                    else
                        tempObj.objects.Add(tempBarGraph);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse BarGraph", "Invalid attribute", xmlBarGraph.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses a gauge with needle, ticks, legend, thresholds and font.
            /// </summary>
            public void ParseGauge(ScreenFT tempObj, XmlElement xmlGauge, XmlNode elementAnimations, string typeObject = "Gauge", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // A gauge reads line, needle, tick, legend and threshold settings, plus its
                    // own font, but gets no Panel.
                    ScreenFT.Gauge tempGauge = new ScreenFT.Gauge();
                    tempGauge.name = xmlGauge.GetAttribute("name");
                    tempGauge.height = xmlGauge.GetAttribute("height");
                    tempGauge.width = xmlGauge.GetAttribute("width");
                    tempGauge.left = xmlGauge.GetAttribute("left");
                    tempGauge.top = xmlGauge.GetAttribute("top");
                    tempGauge.visible = xmlGauge.GetAttribute("visible");
                    tempGauge.wallpaper = xmlGauge.GetAttribute("wallpaper");
                    tempGauge.isReferenceObject = xmlGauge.GetAttribute("isReferenceObject");
                    tempGauge.backColor = xmlGauge.GetAttribute("backColor");
                    tempGauge.backStyle = xmlGauge.GetAttribute("backStyle");
                    tempGauge.lineStyle = xmlGauge.GetAttribute("lineStyle");
                    // As with shapes, an absent lineWidth becomes "0". needleWidth on the next
                    // line gets no default and stays empty when absent.
                    tempGauge.lineWidth = xmlGauge.GetAttribute("lineWidth").Equals("") ? "0" : xmlGauge.GetAttribute("lineWidth");
                    tempGauge.needleWidth = xmlGauge.GetAttribute("needleWidth");
                    tempGauge.endColor = xmlGauge.GetAttribute("endColor");
                    tempGauge.gradientStop = xmlGauge.GetAttribute("gradientStop");
                    tempGauge.gradientDirection = xmlGauge.GetAttribute("gradientDirection");
                    tempGauge.gradientShadingStyle = xmlGauge.GetAttribute("gradientShadingStyle");
                    tempGauge.fillEndColor = xmlGauge.GetAttribute("fillEndColor");
                    tempGauge.fillGradientStop = xmlGauge.GetAttribute("fillGradientStop");
                    tempGauge.fillGradientDirection = xmlGauge.GetAttribute("fillGradientDirection");
                    tempGauge.fillGradientShadingStyle = xmlGauge.GetAttribute("fillGradientShadingStyle");
                    tempGauge.thresh1EndColor = xmlGauge.GetAttribute("thresh1EndColor");
                    tempGauge.thresh1GradientStop = xmlGauge.GetAttribute("thresh1GradientStop");
                    tempGauge.thresh1GradientDirection = xmlGauge.GetAttribute("thresh1GradientDirection");
                    tempGauge.thresh1GradientShadingStyle = xmlGauge.GetAttribute("thresh1GradientShadingStyle");
                    tempGauge.thresh2EndColor = xmlGauge.GetAttribute("thresh2EndColor");
                    tempGauge.thresh2GradientStop = xmlGauge.GetAttribute("thresh2GradientStop");
                    tempGauge.thresh2GradientDirection = xmlGauge.GetAttribute("thresh2GradientDirection");
                    tempGauge.thresh2GradientShadingStyle = xmlGauge.GetAttribute("thresh2GradientShadingStyle");
                    tempGauge.fillColor = xmlGauge.GetAttribute("fillColor");
                    tempGauge.foreColor = xmlGauge.GetAttribute("foreColor");
                    tempGauge.legendColor = xmlGauge.GetAttribute("legendColor");
                    tempGauge.needleColor = xmlGauge.GetAttribute("needleColor");
                    tempGauge.showLegend = xmlGauge.GetAttribute("showLegend");
                    tempGauge.sweepStyle = xmlGauge.GetAttribute("sweepStyle");
                    tempGauge.minValue = xmlGauge.GetAttribute("minValue");
                    tempGauge.maxValue = xmlGauge.GetAttribute("maxValue");
                    // majorTicks and minorTicks stay text. A value such as "5" is not turned into
                    // tick positions here.
                    tempGauge.majorTicks = xmlGauge.GetAttribute("majorTicks");
                    tempGauge.minorTicks = xmlGauge.GetAttribute("minorTicks");
                    tempGauge.digitsAfterDecimalPoint = xmlGauge.GetAttribute("digitsAfterDecimalPoint");
                    tempGauge.description = xmlGauge.GetAttribute("description");
                    // A gauge always gets a font, filled from the gauge element's own attributes,
                    // with the usual "10" default size.
                    tempGauge.font = new ScreenFT.Text();
                    tempGauge.font.fontFamily = xmlGauge.GetAttribute("fontFamily");
                    tempGauge.font.fontSize = xmlGauge.GetAttribute("fontSize") == string.Empty ? "10" : xmlGauge.GetAttribute("fontSize");
                    tempGauge.font.bold = xmlGauge.GetAttribute("bold");
                    tempGauge.font.italic = xmlGauge.GetAttribute("italic");
                    tempGauge.font.underline = xmlGauge.GetAttribute("underline");
                    tempGauge.font.strikethrough = xmlGauge.GetAttribute("strikethrough");
                    // The thresh1 and thresh2 gradient fields above are read whatever
                    // thresholdType and numberOfThresholds say.
                    tempGauge.thresholdType = xmlGauge.GetAttribute("thresholdType");
                    tempGauge.numberOfThresholds = xmlGauge.GetAttribute("numberOfThresholds");
                    tempGauge.type = "Gauge";
                    tempGauge.typeObject = typeObject;
                    tempGauge.connections = new ScreenFT.Connections();
                    tempGauge.connections.connection = new List<ScreenFT.Connection>();

                    try
                    {
                        foreach (XmlElement xmlConnection in xmlGauge.SelectSingleNode("connections").SelectNodes("connection"))
                        {
                            ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                            tempConnection.name = xmlConnection.GetAttribute("name");
                            tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                            tempGauge.connections.connection.Add(tempConnection);
                        }
                    }
                    catch { }

                    tempGauge.animations = new ScreenFT.Animations();
                    tempGauge.animations.count = xmlGauge.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlGauge, tempGauge);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempGauge);
                    else
                        tempObj.objects.Add(tempGauge);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Gauge", "Invalid attribute", xmlGauge.GetAttribute("name"));
                }
            }

            /// <summary>
            /// A time-and-date display is parsed as a Rectangle with panel fields, plus
            /// timeAndDateFormat read in ParseRectangle.
            /// </summary>
            public void ParseTimeAndDateDisplay(ScreenFT tempObj, XmlElement xmlTimeAndDateDisplay, XmlNode elementAnimations, string typeObject = "TimeAndDateDisplay", ScreenFT.Group tempGroup = null)
            {
                // This calls ParseRectangle directly instead of going through ParsePanel. The
                // result is the same, because ParsePanel only forwards its arguments.
                ParseRectangle(tempObj, xmlTimeAndDateDisplay, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// Shared parser for momentary, maintained, multistate, latched, indicator and shutdown
            /// buttons. The subtype comes only from typeObject. Any other typeObject leaves
            /// tempPushButton null, so the first field assignment throws, and the element is logged
            /// and dropped.
            /// </summary>
            public void ParsePushButton(ScreenFT tempObj, XmlElement xmlPushButton, XmlNode elementAnimations, string typeObject = "PushButton", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // Because the variable starts as null, only the six listed typeObjects produce
                    // an object. The subtype chosen here fixes which extra fields are read before
                    // the shared ones.
                    ScreenFT.PushButton tempPushButton = null;
                    // Matching is exact and case-sensitive, so "momentaryButton" with a lower-case
                    // m matches no branch and the element is logged and dropped.
                    if (typeObject.Equals("MomentaryButton"))
                    {
                        // For the hold-time rule below: Int16.Parse gives a short, and multiplying
                        // by the int 1000 is done in int. So "49" becomes "49000" without
                        // wrapping, "-5" becomes "-5000", and "50" stays "50".
                        tempPushButton = new ScreenFT.MomentaryButton();
                        ((ScreenFT.MomentaryButton)tempPushButton).buttonAction = xmlPushButton.GetAttribute("buttonAction");
                        ((ScreenFT.MomentaryButton)tempPushButton).holdTime = xmlPushButton.GetAttribute("holdTime");
                        // A hold time below 50 is scaled by 1000, so "2" becomes "2000". Values of
                        // 50 or more are kept as they are. An empty or non-numeric holdTime makes
                        // Int16.Parse throw, and the whole button is dropped. Values outside
                        // −32768..32767 also throw.
                        if (Int16.Parse(((ScreenFT.MomentaryButton)tempPushButton).holdTime) < 50)
                            ((ScreenFT.MomentaryButton)tempPushButton).holdTime = (Int16.Parse(((ScreenFT.MomentaryButton)tempPushButton).holdTime) * 1000).ToString();
                    }
                    else if (typeObject.Equals("MaintainedButton"))
                    {
                        // A maintained button reads only nextStateBasedOn beyond the shared button
                        // fields.
                        tempPushButton = new ScreenFT.MaintainedButton();
                        ((ScreenFT.MaintainedButton)tempPushButton).nextStateBasedOn = xmlPushButton.GetAttribute("nextStateBasedOn");
                    }
                    else if (typeObject.Equals("MultistateButton"))
                    {
                        // Multistate buttons and multistate indicators both read setLastStateId.
                        // Only the button reads the auto-repeat settings, and only the indicator
                        // reads triggerType.
                        tempPushButton = new ScreenFT.MultistateButton();
                        ((ScreenFT.MultistateButton)tempPushButton).autoRepeatDelay = xmlPushButton.GetAttribute("autoRepeatDelay");
                        ((ScreenFT.MultistateButton)tempPushButton).autoRepeatRate = xmlPushButton.GetAttribute("autoRepeatRate");
                        ((ScreenFT.MultistateButton)tempPushButton).setLastStateId = xmlPushButton.GetAttribute("setLastStateId");
                    }
                    else if (typeObject.Equals("LatchedButton"))
                    {
                        tempPushButton = new ScreenFT.LatchedButton();
                        ((ScreenFT.LatchedButton)tempPushButton).latchResetType = xmlPushButton.GetAttribute("latchResetType");
                    }
                    else if (typeObject.Equals("MultistateIndicator"))
                    {
                        tempPushButton = new ScreenFT.MultistateIndicator();
                        ((ScreenFT.MultistateIndicator)tempPushButton).triggerType = xmlPushButton.GetAttribute("triggerType");
                        ((ScreenFT.MultistateIndicator)tempPushButton).setLastStateId = xmlPushButton.GetAttribute("setLastStateId");
                    }
                    else if (typeObject.Equals("ShutdownButton"))
                    {
                        tempPushButton = new ScreenFT.ShutdownButton();
                        ((ScreenFT.ShutdownButton)tempPushButton).blink = xmlPushButton.GetAttribute("blink");
                        ((ScreenFT.ShutdownButton)tempPushButton).gradientStop = xmlPushButton.GetAttribute("gradientStop");
                        ((ScreenFT.ShutdownButton)tempPushButton).gradientShadingStyle = xmlPushButton.GetAttribute("gradientShadingStyle");
                        ((ScreenFT.ShutdownButton)tempPushButton).gradientDirection = xmlPushButton.GetAttribute("gradientDirection");
                    }

                    // Common fields are set after the subtype fields, on the same object.
                    tempPushButton.name = xmlPushButton.GetAttribute("name");
                    // The shared fields are the same for all six subtypes. They are written
                    // through the base PushButton reference after the subtype-specific ones.
                    tempPushButton.height = xmlPushButton.GetAttribute("height");
                    tempPushButton.width = xmlPushButton.GetAttribute("width");
                    tempPushButton.left = xmlPushButton.GetAttribute("left");
                    tempPushButton.top = xmlPushButton.GetAttribute("top");
                    tempPushButton.visible = xmlPushButton.GetAttribute("visible");
                    tempPushButton.wallpaper = xmlPushButton.GetAttribute("wallpaper");
                    tempPushButton.isReferenceObject = xmlPushButton.GetAttribute("isReferenceObject");
                    tempPushButton.audio = xmlPushButton.GetAttribute("audio");
                    tempPushButton.backStyle = xmlPushButton.GetAttribute("backStyle");
                    tempPushButton.borderUsesBackColor = xmlPushButton.GetAttribute("borderUsesBackColor");
                    // Border style and width go into a new Panel. The button has no border colour
                    // here, unlike the navigation buttons.
                    tempPushButton.panel = new ScreenFT.Panel();
                    tempPushButton.panel.borderStyle = xmlPushButton.GetAttribute("borderStyle");                    
                    tempPushButton.panel.borderWidth = xmlPushButton.GetAttribute("borderWidth");
                    tempPushButton.description = xmlPushButton.GetAttribute("description");
                    tempPushButton.highlightColor = xmlPushButton.GetAttribute("highlightColor");
                    tempPushButton.horizontalMargin = xmlPushButton.GetAttribute("horizontalMargin");
                    tempPushButton.verticalMargin = xmlPushButton.GetAttribute("verticalMargin");
                    tempPushButton.shape = xmlPushButton.GetAttribute("shape");
                    tempPushButton.touch = xmlPushButton.GetAttribute("touch");
                    // currentStateId is stored as text and is not matched against the stateId
                    // values read below.
                    tempPushButton.currentStateId = xmlPushButton.GetAttribute("currentStateId");
                    tempPushButton.captionOnBorder = xmlPushButton.GetAttribute("captionOnBorder");
                    tempPushButton.typeObject = typeObject;
                    // type is "MomentaryButton" for every subtype. Use typeObject to tell them
                    // apart.
                    tempPushButton.type = "MomentaryButton";
                    tempPushButton.states = new List<ScreenFT.State>();

                    try
                    {
                        // A missing states element leaves the list empty. A failing state stops
                        // the loop, and earlier states are kept.
                        foreach (XmlElement xmlState in xmlPushButton.SelectSingleNode("states").SelectNodes("state"))
                        {
                            ScreenFT.State tempState = new ScreenFT.State();
                            tempState.stateId = xmlState.GetAttribute("stateId");
                            tempState.backColor = xmlState.GetAttribute("backColor");
                            tempState.borderColor = xmlState.GetAttribute("borderColor");
                            tempState.patternColor = xmlState.GetAttribute("patternColor");
                            tempState.patternStyle = xmlState.GetAttribute("patternStyle");
                            tempState.blink = xmlState.GetAttribute("blink");
                            tempState.endColor = xmlState.GetAttribute("endColor");
                            tempState.gradientStop = xmlState.GetAttribute("gradientStop");
                            tempState.gradientDirection = xmlState.GetAttribute("gradientDirection");
                            tempState.gradientShadingStyle = xmlState.GetAttribute("gradientShadingStyle");
                            // Push button states also carry the value that selects them, unlike
                            // interlocked button states.
                            tempState.value = xmlState.GetAttribute("value");
                            foreach (XmlElement xmlCaption in xmlState.SelectNodes("caption"))
                            {
                                // Push button captions store their colour in color and also read
                                // blink, the same as interlocked button captions.
                                tempState.caption = new ScreenFT.Text();
                                tempState.caption.fontFamily = xmlCaption.GetAttribute("fontFamily");
                                tempState.caption.fontSize = xmlCaption.GetAttribute("fontSize") == string.Empty ? "10" : xmlCaption.GetAttribute("fontSize");
                                tempState.caption.bold = xmlCaption.GetAttribute("bold");
                                tempState.caption.italic = xmlCaption.GetAttribute("italic");
                                tempState.caption.underline = xmlCaption.GetAttribute("underline");
                                tempState.caption.strikethrough = xmlCaption.GetAttribute("strikethrough");
                                tempState.caption.caption = xmlCaption.GetAttribute("caption");
                                tempState.caption.color = xmlCaption.GetAttribute("color");
                                tempState.caption.backColor = xmlCaption.GetAttribute("backColor");
                                tempState.caption.backStyle = xmlCaption.GetAttribute("backStyle");
                                tempState.caption.alignment = xmlCaption.GetAttribute("alignment");
                                tempState.caption.wordWrap = xmlCaption.GetAttribute("wordWrap");
                                tempState.caption.blink = xmlCaption.GetAttribute("blink");
                            }
                            // A state is added after its caption loop. A state without a caption
                            // element is still added, with its caption unset.
                            tempPushButton.states.Add(tempState);
                        }
                    }
                    catch { }

                    tempPushButton.connections = new ScreenFT.Connections();
                    tempPushButton.connections.connection = new List<ScreenFT.Connection>();
                    try
                    {
                        foreach (XmlElement xmlConnection in xmlPushButton.SelectSingleNode("connections").SelectNodes("connection"))
                        {
                            ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                            tempConnection.name = xmlConnection.GetAttribute("name");
                            tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                            tempPushButton.connections.connection.Add(tempConnection);
                        }
                    }
                    catch { }

                    tempPushButton.animations = new ScreenFT.Animations();
                    tempPushButton.animations.count = xmlPushButton.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlPushButton, tempPushButton);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempPushButton);
                    else
                        tempObj.objects.Add(tempPushButton);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Push Button", "Invalid attribute", xmlPushButton.GetAttribute("name"));
                }
            }

            /// <summary>
            /// typeObject is passed through unchanged. With the default "MomentaryButton",
            /// ParsePushButton applies the hold-time scaling.
            /// </summary>
            public void ParseMomentaryButton(ScreenFT tempObj, XmlElement xmlMomentaryButton, XmlNode elementAnimations, string typeObject = "MomentaryButton", ScreenFT.Group tempGroup = null)
            {
                ParsePushButton(tempObj, xmlMomentaryButton, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// Forwards with "MaintainedButton" unless a caller overrides it. An unknown override
            /// makes the push-button parser log and drop the element.
            /// </summary>
            public void ParseMaintainedButton(ScreenFT tempObj, XmlElement xmlMaintainedButton, XmlNode elementAnimations, string typeObject = "MaintainedButton", ScreenFT.Group tempGroup = null)
            {
                ParsePushButton(tempObj, xmlMaintainedButton, elementAnimations, typeObject, tempGroup);
            }

            public void ParseMultistateButton(ScreenFT tempObj, XmlElement xmlMultistateButton, XmlNode elementAnimations, string typeObject = "MultistateButton", ScreenFT.Group tempGroup = null)
            {
                ParsePushButton(tempObj, xmlMultistateButton, elementAnimations, typeObject, tempGroup);
            }

            public void ParseLatchedButton(ScreenFT tempObj, XmlElement xmlLatchedButton, XmlNode elementAnimations, string typeObject = "LatchedButton", ScreenFT.Group tempGroup = null)
            {
                ParsePushButton(tempObj, xmlLatchedButton, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// The indicator is built by the push-button parser too. It therefore also gets a
            /// Panel, states and connections, with type "MomentaryButton".
            /// </summary>
            public void ParseMultistateIndicator(ScreenFT tempObj, XmlElement xmlMultistateIndicator, XmlNode elementAnimations, string typeObject = "MultistateIndicator", ScreenFT.Group tempGroup = null)
            {
                ParsePushButton(tempObj, xmlMultistateIndicator, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// Parses a shutdown button as its own object with a caption font and image settings.
            /// It has no connections.
            /// </summary>
            public void ParseShutdownButton(ScreenFT tempObj, XmlElement xmlShutdownButton, XmlNode elementAnimations, string typeObject = "ShutdownButton", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // This parser reads no states or connections. It builds the caption font and
                    // image from child elements, and its border settings go into a Panel.
                    ScreenFT.ShutdownButton tempShutdownButton = new ScreenFT.ShutdownButton();
                    tempShutdownButton.name = xmlShutdownButton.GetAttribute("name");
                    tempShutdownButton.height = xmlShutdownButton.GetAttribute("height");
                    tempShutdownButton.width = xmlShutdownButton.GetAttribute("width");
                    tempShutdownButton.left = xmlShutdownButton.GetAttribute("left");
                    tempShutdownButton.top = xmlShutdownButton.GetAttribute("top");
                    tempShutdownButton.visible = xmlShutdownButton.GetAttribute("visible");
                    tempShutdownButton.wallpaper = xmlShutdownButton.GetAttribute("wallpaper");
                    tempShutdownButton.isReferenceObject = xmlShutdownButton.GetAttribute("isReferenceObject");
                    tempShutdownButton.audio = xmlShutdownButton.GetAttribute("audio");
                    tempShutdownButton.backStyle = xmlShutdownButton.GetAttribute("backStyle");
                    tempShutdownButton.backColor = xmlShutdownButton.GetAttribute("backColor");
                    // The Panel is created before any of its three fields is assigned. The
                    // remaining assignments in this list do not depend on one another's order.
                    tempShutdownButton.panel = new ScreenFT.Panel();
                    tempShutdownButton.panel.borderStyle = xmlShutdownButton.GetAttribute("borderStyle");
                    tempShutdownButton.borderUsesBackColor = xmlShutdownButton.GetAttribute("borderUsesBackColor");
                    tempShutdownButton.panel.borderWidth = xmlShutdownButton.GetAttribute("borderWidth");
                    tempShutdownButton.description = xmlShutdownButton.GetAttribute("description");
                    tempShutdownButton.highlightColor = xmlShutdownButton.GetAttribute("highlightColor");
                    tempShutdownButton.panel.borderColor = xmlShutdownButton.GetAttribute("borderColor");
                    tempShutdownButton.patternStyle = xmlShutdownButton.GetAttribute("patternStyle");
                    tempShutdownButton.patternColor = xmlShutdownButton.GetAttribute("patternColor");
                    tempShutdownButton.horizontalMargin = xmlShutdownButton.GetAttribute("horizontalMargin");
                    tempShutdownButton.verticalMargin = xmlShutdownButton.GetAttribute("verticalMargin");
                    tempShutdownButton.shape = xmlShutdownButton.GetAttribute("shape");
                    tempShutdownButton.touch = xmlShutdownButton.GetAttribute("touch");
                    tempShutdownButton.blink = xmlShutdownButton.GetAttribute("blink");
                    tempShutdownButton.endColor = xmlShutdownButton.GetAttribute("endColor");
                    tempShutdownButton.gradientStop = xmlShutdownButton.GetAttribute("gradientStop");
                    tempShutdownButton.gradientDirection = xmlShutdownButton.GetAttribute("gradientDirection");
                    tempShutdownButton.gradientShadingStyle = xmlShutdownButton.GetAttribute("gradientShadingStyle");
                    tempShutdownButton.typeObject = typeObject;
                    // The caption string is cleared. The caption text is kept in font.caption.
                    tempShutdownButton.caption = string.Empty;
                    // The type is "Rectangle", so later stages treat it as a rectangle-based
                    // object. typeObject stays "ShutdownButton".
                    tempShutdownButton.type = "Rectangle";

                    try
                    {
                        // The font is only created when a caption element exists. Otherwise it
                        // stays unset.
                        foreach (XmlElement xmlCaption in xmlShutdownButton.SelectNodes("caption"))
                        {
                            tempShutdownButton.font = new ScreenFT.Text();
                            tempShutdownButton.font.fontFamily = xmlCaption.GetAttribute("fontFamily");
                            tempShutdownButton.font.fontSize = xmlCaption.GetAttribute("fontSize") == string.Empty ? "10" : xmlCaption.GetAttribute("fontSize");
                            tempShutdownButton.font.bold = xmlCaption.GetAttribute("bold");
                            tempShutdownButton.font.italic = xmlCaption.GetAttribute("italic");
                            tempShutdownButton.font.underline = xmlCaption.GetAttribute("underline");
                            tempShutdownButton.font.strikethrough = xmlCaption.GetAttribute("strikethrough");
                            tempShutdownButton.font.caption = xmlCaption.GetAttribute("caption");
                            // The colour goes into font.color, the same field the other button
                            // captions use.
                            tempShutdownButton.font.color = xmlCaption.GetAttribute("color");
                            tempShutdownButton.font.backColor = xmlCaption.GetAttribute("backColor");
                            tempShutdownButton.font.backStyle = xmlCaption.GetAttribute("backStyle");
                            tempShutdownButton.font.alignment = xmlCaption.GetAttribute("alignment");
                            tempShutdownButton.font.wordWrap = xmlCaption.GetAttribute("wordWrap");
                            tempShutdownButton.font.blink = xmlCaption.GetAttribute("blink");
                        }
                    }
                    catch { }

                    try
                    {
                        // The image is only created when imageSettings exists. With several, the
                        // last one wins.
                        foreach (XmlElement xmlImageSetting in xmlShutdownButton.SelectNodes("imageSettings"))
                        {
                            // A new Image is made for each imageSettings element, so fields
                            // missing from the last element end up empty rather than kept from an
                            // earlier one.
                            tempShutdownButton.image = new ScreenFT.Image();
                            tempShutdownButton.image.imageName = xmlImageSetting.GetAttribute("imageName");
                            tempShutdownButton.image.imageBackStyle = xmlImageSetting.GetAttribute("backStyle");
                            tempShutdownButton.image.imageColor = xmlImageSetting.GetAttribute("color");
                            tempShutdownButton.image.imageBackColor = xmlImageSetting.GetAttribute("backColor");
                            tempShutdownButton.image.imageBlink = xmlImageSetting.GetAttribute("blink");
                        }
                    }
                    catch { }

                    tempShutdownButton.animations = new ScreenFT.Animations();
                    tempShutdownButton.animations.count = xmlShutdownButton.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlShutdownButton, tempShutdownButton);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempShutdownButton);
                    else
                        tempObj.objects.Add(tempShutdownButton);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Shutdown Button", "Invalid attribute", xmlShutdownButton.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses keypad-style key buttons. All the key variants below share this parser and
            /// the "KeyButton" typeObject.
            /// </summary>
            public void ParseKeyButton(ScreenFT tempObj, XmlElement xmlKeyButton, XmlNode elementAnimations, string typeObject = "KeyButton", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // Every key kind shares this object type, and no stored field records which
                    // key the element was.
                    ScreenFT.KeyButton tempKeyButton = new ScreenFT.KeyButton();
                    tempKeyButton.name = xmlKeyButton.GetAttribute("name");
                    tempKeyButton.height = xmlKeyButton.GetAttribute("height");
                    tempKeyButton.width = xmlKeyButton.GetAttribute("width");
                    tempKeyButton.left = xmlKeyButton.GetAttribute("left");
                    tempKeyButton.top = xmlKeyButton.GetAttribute("top");
                    tempKeyButton.visible = xmlKeyButton.GetAttribute("visible");
                    tempKeyButton.wallpaper = xmlKeyButton.GetAttribute("wallpaper");
                    tempKeyButton.isReferenceObject = xmlKeyButton.GetAttribute("isReferenceObject");
                    tempKeyButton.audio = xmlKeyButton.GetAttribute("audio");
                    tempKeyButton.blink = xmlKeyButton.GetAttribute("blink");
                    tempKeyButton.description = xmlKeyButton.GetAttribute("description");
                    tempKeyButton.highlightColor = xmlKeyButton.GetAttribute("highlightColor");
                    tempKeyButton.shape = xmlKeyButton.GetAttribute("shape");
                    // linkedObject and sendPressTo are stored as raw names. They are not resolved
                    // to other objects here.
                    tempKeyButton.linkedObject = xmlKeyButton.GetAttribute("linkedObject");
                    // sendPressTo is kept beside linkedObject as the raw attribute text, with no
                    // check that it names an object on this screen.
                    tempKeyButton.sendPressTo = xmlKeyButton.GetAttribute("sendPressTo");
                    tempKeyButton.horizontalMargin = xmlKeyButton.GetAttribute("horizontalMargin");
                    tempKeyButton.verticalMargin = xmlKeyButton.GetAttribute("verticalMargin");
                    tempKeyButton.touch = xmlKeyButton.GetAttribute("touch");
                    // Border colour, style and width go into a Panel, while borderUsesBackColor
                    // stays on the button.
                    tempKeyButton.panel = new ScreenFT.Panel();
                    tempKeyButton.panel.borderColor = xmlKeyButton.GetAttribute("borderColor");
                    tempKeyButton.panel.borderStyle = xmlKeyButton.GetAttribute("borderStyle");
                    tempKeyButton.borderUsesBackColor = xmlKeyButton.GetAttribute("borderUsesBackColor");
                    tempKeyButton.panel.borderWidth = xmlKeyButton.GetAttribute("borderWidth");
                    tempKeyButton.backStyle = xmlKeyButton.GetAttribute("backStyle");
                    tempKeyButton.backColor = xmlKeyButton.GetAttribute("backColor");
                    tempKeyButton.patternColor = xmlKeyButton.GetAttribute("patternColor");
                    tempKeyButton.patternStyle = xmlKeyButton.GetAttribute("patternStyle");

                    tempKeyButton.endColor = xmlKeyButton.GetAttribute("endColor");
                    tempKeyButton.gradientStop = xmlKeyButton.GetAttribute("gradientStop");
                    tempKeyButton.gradientDirection = xmlKeyButton.GetAttribute("gradientDirection");
                    tempKeyButton.gradientShadingStyle = xmlKeyButton.GetAttribute("gradientShadingStyle");

                    tempKeyButton.typeObject = typeObject;
                    tempKeyButton.type = "KeyButton";

                    try
                    {
                        foreach (XmlElement xmlCaption in xmlKeyButton.SelectNodes("caption"))
                        {
                            // The font exists only when at least one caption element is present. A
                            // key button with no caption keeps font unset.
                            tempKeyButton.font = new ScreenFT.Text();
                            tempKeyButton.font.fontFamily = xmlCaption.GetAttribute("fontFamily");
                            tempKeyButton.font.fontSize = xmlCaption.GetAttribute("fontSize") == string.Empty ? "10" : xmlCaption.GetAttribute("fontSize");
                            tempKeyButton.font.bold = xmlCaption.GetAttribute("bold");
                            tempKeyButton.font.italic = xmlCaption.GetAttribute("italic");
                            tempKeyButton.font.underline = xmlCaption.GetAttribute("underline");
                            tempKeyButton.font.strikethrough = xmlCaption.GetAttribute("strikethrough");
                            tempKeyButton.font.caption = xmlCaption.GetAttribute("caption");
                            tempKeyButton.font.color = xmlCaption.GetAttribute("color");
                            tempKeyButton.font.backColor = xmlCaption.GetAttribute("backColor");
                            tempKeyButton.font.backStyle = xmlCaption.GetAttribute("backStyle");
                            tempKeyButton.font.alignment = xmlCaption.GetAttribute("alignment");
                            tempKeyButton.font.wordWrap = xmlCaption.GetAttribute("wordWrap");
                            tempKeyButton.font.blink = xmlCaption.GetAttribute("blink");
                        }
                    }
                    catch { }

                    try
                    {
                        foreach (XmlElement xmlImageSetting in xmlKeyButton.SelectNodes("imageSettings"))
                        {
                            tempKeyButton.image = new ScreenFT.Image();
                            tempKeyButton.image.imageName = xmlImageSetting.GetAttribute("imageName");
                            tempKeyButton.image.imageBackStyle = xmlImageSetting.GetAttribute("backStyle");
                            tempKeyButton.image.imageColor = xmlImageSetting.GetAttribute("color");
                            tempKeyButton.image.imageBackColor = xmlImageSetting.GetAttribute("backColor");
                            tempKeyButton.image.imageBlink = xmlImageSetting.GetAttribute("blink");
                        }
                    }
                    catch { }

                    tempKeyButton.animations = new ScreenFT.Animations();
                    tempKeyButton.animations.count = xmlKeyButton.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlKeyButton, tempKeyButton);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempKeyButton);
                    else
                        tempObj.objects.Add(tempKeyButton);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Key Button", "Invalid attribute", xmlKeyButton.GetAttribute("name"));
                }
            }

            /// <summary>
            /// The specific key (backspace, end, enter, and so on) is not recorded. Every key
            /// becomes a plain KeyButton.
            /// </summary>
            public void ParseBackspaceKeyButton(ScreenFT tempObj, XmlElement xmlBackspaceKeyButton, XmlNode elementAnimations, string typeObject = "KeyButton", ScreenFT.Group tempGroup = null)
            {
                ParseKeyButton(tempObj, xmlBackspaceKeyButton, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// All key wrappers default typeObject to "KeyButton". A caller may pass another value,
            /// and ParseKeyButton stores whatever it receives.
            /// </summary>
            public void ParseEndKeyButton(ScreenFT tempObj, XmlElement xmlEndKeyButton, XmlNode elementAnimations, string typeObject = "KeyButton", ScreenFT.Group tempGroup = null)
            {
                ParseKeyButton(tempObj, xmlEndKeyButton, elementAnimations, typeObject, tempGroup);
            }

            public void ParseEnterKeyButton(ScreenFT tempObj, XmlElement xmlEnterKeyButton, XmlNode elementAnimations, string typeObject = "KeyButton", ScreenFT.Group tempGroup = null)
            {
                ParseKeyButton(tempObj, xmlEnterKeyButton, elementAnimations, typeObject, tempGroup);
            }

            public void ParseHomeKeyButton(ScreenFT tempObj, XmlElement xmlHomeKeyButton, XmlNode elementAnimations, string typeObject = "KeyButton", ScreenFT.Group tempGroup = null)
            {
                ParseKeyButton(tempObj, xmlHomeKeyButton, elementAnimations, typeObject, tempGroup);
            }

            public void ParseMoveLeftKeyButton(ScreenFT tempObj, XmlElement xmlMoveLeftKeyButton, XmlNode elementAnimations, string typeObject = "KeyButton", ScreenFT.Group tempGroup = null)
            {
                ParseKeyButton(tempObj, xmlMoveLeftKeyButton, elementAnimations, typeObject, tempGroup);
            }

            public void ParseMoveRightKeyButton(ScreenFT tempObj, XmlElement xmlMoveRightKeyButton, XmlNode elementAnimations, string typeObject = "KeyButton", ScreenFT.Group tempGroup = null)
            {
                ParseKeyButton(tempObj, xmlMoveRightKeyButton, elementAnimations, typeObject, tempGroup);
            }
            public void ParseMoveDownKeyButton(ScreenFT tempObj, XmlElement xmlMoveDownKeyButton, XmlNode elementAnimations, string typeObject = "KeyButton", ScreenFT.Group tempGroup = null)
            {
                ParseKeyButton(tempObj, xmlMoveDownKeyButton, elementAnimations, typeObject, tempGroup);
            }
            public void ParseMoveUpKeyButton(ScreenFT tempObj, XmlElement xmlMoveUpKeyButton, XmlNode elementAnimations, string typeObject = "KeyButton", ScreenFT.Group tempGroup = null)
            {
                ParseKeyButton(tempObj, xmlMoveUpKeyButton, elementAnimations, typeObject, tempGroup);
            }
            public void ParsePageDownKeyButton(ScreenFT tempObj, XmlElement xmlPageDownKeyButton, XmlNode elementAnimations, string typeObject = "KeyButton", ScreenFT.Group tempGroup = null)
            {
                ParseKeyButton(tempObj, xmlPageDownKeyButton, elementAnimations, typeObject, tempGroup);
            }
            public void ParsePageUpKeyButton(ScreenFT tempObj, XmlElement xmlPageUpKeyButton, XmlNode elementAnimations, string typeObject = "KeyButton", ScreenFT.Group tempGroup = null)
            {
                // Like the other key wrappers, the page-up key becomes a KeyButton. Its only
                // key-specific data is whatever attributes the element carries, such as
                // linkedObject and sendPressTo.
                ParseKeyButton(tempObj, xmlPageUpKeyButton, elementAnimations, typeObject, tempGroup);
            }
            /// <summary>
            /// Parses a command button with up-state appearance, caption and image, and optional
            /// command and action.
            /// </summary>
            public void ParseButton(ScreenFT tempObj, XmlElement xmlButton, XmlNode elementAnimations, string typeObject = "Button", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // A command button has its own layout of data: optional command, action and up
                    // elements, each read in its own try so that one failing part does not block
                    // the others.
                    ScreenFT.Button tempButton = new ScreenFT.Button();
                    tempButton.name = xmlButton.GetAttribute("name");
                    tempButton.height = xmlButton.GetAttribute("height");
                    tempButton.width = xmlButton.GetAttribute("width");
                    tempButton.left = xmlButton.GetAttribute("left");
                    tempButton.top = xmlButton.GetAttribute("top");
                    tempButton.visible = xmlButton.GetAttribute("visible");
                    tempButton.wallpaper = xmlButton.GetAttribute("wallpaper");
                    tempButton.toolTipText = xmlButton.GetAttribute("toolTipText");
                    tempButton.exposeToVba = xmlButton.GetAttribute("exposeToVba");
                    tempButton.isReferenceObject = xmlButton.GetAttribute("isReferenceObject");
                    tempButton.style = xmlButton.GetAttribute("style");
                    tempButton.captureCursor = xmlButton.GetAttribute("captureCursor");
                    tempButton.highlightOnFocus = xmlButton.GetAttribute("highlightOnFocus");
                    tempButton.tabIndex = xmlButton.GetAttribute("tabIndex");
                    tempButton.typeObject = typeObject;
                    tempButton.type = "Button";

                    try
                    {
                        // The last command element wins.
                        foreach (XmlElement xmlCommand in xmlButton.SelectNodes("command"))
                        {
                            // Command actions are stored as text. Press, repeat and release
                            // actions are not parsed, and a missing one is just empty.
                            tempButton.command = new ScreenFT.Command();
                            tempButton.command.pressAction = xmlCommand.GetAttribute("pressAction");
                            tempButton.command.repeatAction = xmlCommand.GetAttribute("repeatAction");
                            tempButton.command.releaseAction = xmlCommand.GetAttribute("releaseAction");
                            tempButton.command.repeatRate = xmlCommand.GetAttribute("repeatRate");
                        }
                    }
                    catch { }

                    try
                    {
                        // action.tag is kept as written. It does not go through the tag-address
                        // lookup.
                        foreach (XmlElement xmlAction in xmlButton.SelectNodes("action"))
                        {
                            // action.type is the element's own type attribute. It is separate from
                            // the button's type, which is fixed to "Button".
                            tempButton.action = new ScreenFT.Action();
                            tempButton.action.type = xmlAction.GetAttribute("type");
                            tempButton.action.tag = xmlAction.GetAttribute("tag");
                        }
                    }
                    catch { }

                    try
                    {
                        // up is created only when an up element exists. The caption and image
                        // blocks below need it.
                        foreach (XmlElement xmlUp in xmlButton.SelectNodes("up"))
                        {
                            // A new Up is made per up element, so with several up elements the
                            // last one's colours are kept.
                            tempButton.up = new ScreenFT.Up();
                            tempButton.up.patternColor = xmlUp.GetAttribute("patternColor");
                            tempButton.up.patternStyle = xmlUp.GetAttribute("patternStyle");
                            tempButton.up.backColor = xmlUp.GetAttribute("backColor");
                            tempButton.up.backStyle = xmlUp.GetAttribute("backStyle");
                            tempButton.up.foreColor = xmlUp.GetAttribute("foreColor");
                            tempButton.up.endColor = xmlUp.GetAttribute("endColor");
                            tempButton.up.gradientStop = xmlUp.GetAttribute("gradientStop");
                            tempButton.up.gradientDirection = xmlUp.GetAttribute("gradientDirection");
                            tempButton.up.gradientShadingStyle = xmlUp.GetAttribute("gradientShadingStyle");
                        }
                    }
                    catch { }

                    try
                    {
                        // Without an up element, this throws and is swallowed, so no caption is
                        // read.
                        foreach (XmlElement xmlCaption in xmlButton.SelectSingleNode("up").SelectNodes("caption"))
                        {
                            // If up was not created above but the element exists, this throws and
                            // stops the caption parsing.
                            tempButton.up.caption = new ScreenFT.Text();
                            tempButton.up.caption.fontFamily = xmlCaption.GetAttribute("fontFamily");
                            tempButton.up.caption.fontSize = xmlCaption.GetAttribute("fontSize") == string.Empty ? "10" : xmlCaption.GetAttribute("fontSize");
                            tempButton.up.caption.bold = xmlCaption.GetAttribute("bold");
                            tempButton.up.caption.italic = xmlCaption.GetAttribute("italic");
                            tempButton.up.caption.underline = xmlCaption.GetAttribute("underline");
                            tempButton.up.caption.strikethrough = xmlCaption.GetAttribute("strikethrough");
                            // Up-state captions keep only the font style and the text. No colour,
                            // alignment, wrap or blink attributes are read.
                            tempButton.up.caption.caption = xmlCaption.GetAttribute("caption");
                        }
                    }
                    catch { }

                    try
                    {
                        // A missing up element makes this throw, and no image is read. The button
                        // is still added.
                        foreach (XmlElement xmlImageSetting in xmlButton.SelectSingleNode("up").SelectNodes("imageSettings"))
                        {
                            // The up image keeps its name, reference and scaling. Colours and
                            // blink are not read for this button.
                            tempButton.up.image = new ScreenFT.Image();
                            tempButton.up.image.imageName = xmlImageSetting.GetAttribute("imageName");
                            tempButton.up.image.imageReference = xmlImageSetting.GetAttribute("imageReference");
                            tempButton.up.image.scaled = xmlImageSetting.GetAttribute("scaled");
                        }
                    }
                    catch { }

                    tempButton.animations = new ScreenFT.Animations();
                    tempButton.animations.count = xmlButton.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlButton, tempButton);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempButton);
                    else
                        tempObj.objects.Add(tempButton);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Button", "Invalid attribute", xmlButton.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Shared parser for goto, close, return-to and print buttons, chosen by typeObject.
            /// Any other typeObject leaves the button null, so it is logged and dropped.
            /// </summary>
            public void ParseNavigationScreenButton(ScreenFT tempObj, XmlElement xmlNavigationScreenButton, XmlNode elementAnimations, string typeObject = "NavigationButton", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // Because the variable starts as null, only the four listed typeObjects create
                    // an object. The subtype decides which extra attributes are read.
                    ScreenFT.PushButton tempPushButton = null;
                    if (typeObject.Equals("GotoButton"))
                    {
                        // GotoButton is the only kind here with its own destination data: the
                        // display, its position and the parameter attributes, all as raw text.
                        tempPushButton = new ScreenFT.GotoButton();
                        ((ScreenFT.GotoButton)tempPushButton).displayPosition = xmlNavigationScreenButton.GetAttribute("displayPosition");
                        ((ScreenFT.GotoButton)tempPushButton).displayLeftPosition = xmlNavigationScreenButton.GetAttribute("displayLeftPosition");
                        ((ScreenFT.GotoButton)tempPushButton).displayTopPosition = xmlNavigationScreenButton.GetAttribute("displayTopPosition");
                        ((ScreenFT.GotoButton)tempPushButton).UseVariableDisplay = xmlNavigationScreenButton.GetAttribute("UseVariableDisplay");
                        ((ScreenFT.GotoButton)tempPushButton).UseVariableDisplayPosition = xmlNavigationScreenButton.GetAttribute("UseVariableDisplayPosition");
                        ((ScreenFT.GotoButton)tempPushButton).display = xmlNavigationScreenButton.GetAttribute("display");
                        ((ScreenFT.GotoButton)tempPushButton).parameterFile = xmlNavigationScreenButton.GetAttribute("parameterFile");
                        ((ScreenFT.GotoButton)tempPushButton).parameterList = xmlNavigationScreenButton.GetAttribute("parameterList");
                        ((ScreenFT.GotoButton)tempPushButton).parameterType = xmlNavigationScreenButton.GetAttribute("parameterType");
                    }
                    else if (typeObject.Equals("CloseButton"))
                    {
                        // CloseButton adds closeValue and writeOnClose as text. Neither value is
                        // parsed.
                        tempPushButton = new ScreenFT.CloseButton();
                        ((ScreenFT.CloseButton)tempPushButton).closeValue = xmlNavigationScreenButton.GetAttribute("closeValue");
                        ((ScreenFT.CloseButton)tempPushButton).writeOnClose = xmlNavigationScreenButton.GetAttribute("writeOnClose");
                    }
                    else if (typeObject.Equals("ReturnToButton"))
                    {
                        // ReturnToButton and PrintButton read no attributes beyond the shared ones
                        // below.
                        tempPushButton = new ScreenFT.ReturnToButton();
                    }
                    else if (typeObject.Equals("PrintButton"))
                    {
                        tempPushButton = new ScreenFT.PrintButton();
                    }

                    // The panel is created before any border field is assigned.
                    tempPushButton.panel = new ScreenFT.Panel();
                    tempPushButton.name = xmlNavigationScreenButton.GetAttribute("name");
                    tempPushButton.height = xmlNavigationScreenButton.GetAttribute("height");
                    tempPushButton.width = xmlNavigationScreenButton.GetAttribute("width");
                    tempPushButton.left = xmlNavigationScreenButton.GetAttribute("left");
                    tempPushButton.top = xmlNavigationScreenButton.GetAttribute("top");
                    tempPushButton.visible = xmlNavigationScreenButton.GetAttribute("visible");
                    tempPushButton.wallpaper = xmlNavigationScreenButton.GetAttribute("wallpaper");
                    tempPushButton.isReferenceObject = xmlNavigationScreenButton.GetAttribute("isReferenceObject");
                    tempPushButton.audio = xmlNavigationScreenButton.GetAttribute("audio");
                    tempPushButton.backColor = xmlNavigationScreenButton.GetAttribute("backColor");
                    tempPushButton.backStyle = xmlNavigationScreenButton.GetAttribute("backStyle");
                    tempPushButton.panel.borderStyle = xmlNavigationScreenButton.GetAttribute("borderStyle");
                    tempPushButton.borderUsesBackColor = xmlNavigationScreenButton.GetAttribute("borderUsesBackColor");
                    tempPushButton.panel.borderWidth = xmlNavigationScreenButton.GetAttribute("borderWidth");
                    tempPushButton.description = xmlNavigationScreenButton.GetAttribute("description");
                    tempPushButton.highlightColor = xmlNavigationScreenButton.GetAttribute("highlightColor");
                    tempPushButton.panel.borderColor = xmlNavigationScreenButton.GetAttribute("borderColor");
                    tempPushButton.patternStyle = xmlNavigationScreenButton.GetAttribute("patternStyle");
                    tempPushButton.patternColor = xmlNavigationScreenButton.GetAttribute("patternColor");
                    tempPushButton.horizontalMargin = xmlNavigationScreenButton.GetAttribute("horizontalMargin");
                    tempPushButton.verticalMargin = xmlNavigationScreenButton.GetAttribute("verticalMargin");
                    tempPushButton.shape = xmlNavigationScreenButton.GetAttribute("shape");
                    tempPushButton.touch = xmlNavigationScreenButton.GetAttribute("touch");
                    tempPushButton.blink = xmlNavigationScreenButton.GetAttribute("blink");
                    tempPushButton.captionOnBorder = xmlNavigationScreenButton.GetAttribute("captionOnBorder");
                    tempPushButton.endColor = xmlNavigationScreenButton.GetAttribute("endColor");
                    tempPushButton.gradientStop = xmlNavigationScreenButton.GetAttribute("gradientStop");
                    tempPushButton.gradientDirection = xmlNavigationScreenButton.GetAttribute("gradientDirection");
                    tempPushButton.gradientShadingStyle = xmlNavigationScreenButton.GetAttribute("gradientShadingStyle");
                    tempPushButton.typeObject = typeObject;
                    // type is "GotoButton" for all four kinds. Use typeObject to tell close,
                    // return-to and print apart.
                    tempPushButton.type = "GotoButton";

                    try
                    {
                        // The last caption element wins.
                        foreach (XmlElement xmlCaption in xmlNavigationScreenButton.SelectNodes("caption"))
                        {
                            tempPushButton.font = new ScreenFT.Text();
                            tempPushButton.font.fontFamily = xmlCaption.GetAttribute("fontFamily");
                            tempPushButton.font.fontSize = xmlCaption.GetAttribute("fontSize") == string.Empty ? "10" : xmlCaption.GetAttribute("fontSize");
                            tempPushButton.font.bold = xmlCaption.GetAttribute("bold");
                            tempPushButton.font.italic = xmlCaption.GetAttribute("italic");
                            tempPushButton.font.underline = xmlCaption.GetAttribute("underline");
                            tempPushButton.font.strikethrough = xmlCaption.GetAttribute("strikethrough");
                            tempPushButton.font.caption = xmlCaption.GetAttribute("caption");
                            tempPushButton.font.color = xmlCaption.GetAttribute("color");
                            tempPushButton.font.backColor = xmlCaption.GetAttribute("backColor");
                            tempPushButton.font.backStyle = xmlCaption.GetAttribute("backStyle");
                            tempPushButton.font.alignment = xmlCaption.GetAttribute("alignment");
                            tempPushButton.font.wordWrap = xmlCaption.GetAttribute("wordWrap");
                            tempPushButton.font.blink = xmlCaption.GetAttribute("blink");
                        }
                    }
                    catch { }

                    try
                    {
                        // Navigation images also keep alignment and scaling, unlike the shutdown
                        // and key button images.
                        foreach (XmlElement xmlImageSetting in xmlNavigationScreenButton.SelectNodes("imageSettings"))
                        {
                            tempPushButton.image = new ScreenFT.Image();
                            tempPushButton.image.imageName = xmlImageSetting.GetAttribute("imageName");
                            tempPushButton.image.alignment = xmlImageSetting.GetAttribute("alignment");
                            tempPushButton.image.imageBackStyle = xmlImageSetting.GetAttribute("backStyle");
                            tempPushButton.image.imageColor = xmlImageSetting.GetAttribute("color");
                            tempPushButton.image.imageBackColor = xmlImageSetting.GetAttribute("backColor");
                            tempPushButton.image.scaled = xmlImageSetting.GetAttribute("scaled");
                            tempPushButton.image.imageBlink = xmlImageSetting.GetAttribute("blink");
                        }
                    }
                    catch { }

                    tempPushButton.connections = new ScreenFT.Connections();
                    tempPushButton.connections.connection = new List<ScreenFT.Connection>();
                    try
                    {
                        // Goto parameters live in attributes. Only the connections are mapped from
                        // tag addresses to names.
                        foreach (XmlElement xmlConnection in xmlNavigationScreenButton.SelectSingleNode("connections").SelectNodes("connection"))
                        {
                            ScreenFT.Connection tempConnection = new ScreenFT.Connection();
                            tempConnection.name = xmlConnection.GetAttribute("name");
                            tempConnection.expression = GetTagNameFromExpression(xmlConnection.GetAttribute("expression"));
                            tempPushButton.connections.connection.Add(tempConnection);
                        }
                    }
                    catch { }

                    tempPushButton.animations = new ScreenFT.Animations();
                    tempPushButton.animations.count = xmlNavigationScreenButton.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlNavigationScreenButton, tempPushButton);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempPushButton);
                    else
                        tempObj.objects.Add(tempPushButton);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Navigation Screen Button", "Invalid attribute", xmlNavigationScreenButton.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Forwards with "GotoButton" as typeObject, which selects the branch that reads the
            /// display and parameter attributes.
            /// </summary>
            public void ParseGotoButton(ScreenFT tempObj, XmlElement xmlGotoButton, XmlNode elementAnimations, string typeObject = "GotoButton", ScreenFT.Group tempGroup = null)
            {
                ParseNavigationScreenButton(tempObj, xmlGotoButton, elementAnimations, typeObject, tempGroup);
            }

            public void ParseCloseButton(ScreenFT tempObj, XmlElement xmlCloseButton, XmlNode elementAnimations, string typeObject = "CloseButton", ScreenFT.Group tempGroup = null)
            {
                ParseNavigationScreenButton(tempObj, xmlCloseButton, elementAnimations, typeObject, tempGroup);
            }

            public void ParseReturnToButton(ScreenFT tempObj, XmlElement xmlReturnToButton, XmlNode elementAnimations, string typeObject = "ReturnToButton", ScreenFT.Group tempGroup = null)
            {
                ParseNavigationScreenButton(tempObj, xmlReturnToButton, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// ParseGroup reaches this wrapper for a displayPrintButton element and passes
            /// "PrintButton", which matches the print branch of the navigation parser.
            /// </summary>
            public void ParsePrintButton(ScreenFT tempObj, XmlElement xmlPrintButton, XmlNode elementAnimations, string typeObject = "PrintButton", ScreenFT.Group tempGroup = null)
            {
                ParseNavigationScreenButton(tempObj, xmlPrintButton, elementAnimations, typeObject, tempGroup);
            }

            /// <summary>
            /// Parses a tick scale. Its border settings go into a Panel, and it has no connections.
            /// </summary>
            public void ParseScale(ScreenFT tempObj, XmlElement xmlScale, XmlNode elementAnimations, string typeObject = "Scale", ScreenFT.Group tempGroup = null)
            {
                try
                {
                    // A scale gets a Panel for its border and reads line and tick settings. It has
                    // no font, caption or connections.
                    ScreenFT.Scale tempScale = new ScreenFT.Scale();
                    tempScale.name = xmlScale.GetAttribute("name");
                    tempScale.height = xmlScale.GetAttribute("height");
                    tempScale.width = xmlScale.GetAttribute("width");
                    tempScale.left = xmlScale.GetAttribute("left");
                    tempScale.top = xmlScale.GetAttribute("top");
                    tempScale.visible = xmlScale.GetAttribute("visible");
                    tempScale.wallpaper = xmlScale.GetAttribute("wallpaper");
                    tempScale.isReferenceObject = xmlScale.GetAttribute("isReferenceObject");
                    tempScale.backColor = xmlScale.GetAttribute("backColor");
                    tempScale.backStyle = xmlScale.GetAttribute("backStyle");
                    tempScale.panel = new ScreenFT.Panel();
                    tempScale.panel.borderStyle = xmlScale.GetAttribute("borderStyle");
                    tempScale.borderUsesBackColor = xmlScale.GetAttribute("borderUsesBackColor");
                    tempScale.panel.borderColor = xmlScale.GetAttribute("borderColor");
                    tempScale.panel.borderWidth = xmlScale.GetAttribute("borderWidth");
                    tempScale.tickDirection = xmlScale.GetAttribute("tickDirection");
                    tempScale.foreColor = xmlScale.GetAttribute("foreColor");
                    tempScale.lineStyle = xmlScale.GetAttribute("lineStyle");
                    tempScale.lineWidth = xmlScale.GetAttribute("lineWidth").Equals("") ? "0" : xmlScale.GetAttribute("lineWidth");
                    tempScale.majorTicks = xmlScale.GetAttribute("majorTicks");
                    tempScale.minorTicks = xmlScale.GetAttribute("minorTicks");
                    tempScale.description = xmlScale.GetAttribute("description");
                    tempScale.blink = xmlScale.GetAttribute("blink");
                    tempScale.endColor = xmlScale.GetAttribute("endColor");
                    tempScale.gradientStop = xmlScale.GetAttribute("gradientStop");
                    tempScale.gradientDirection = xmlScale.GetAttribute("gradientDirection");
                    tempScale.gradientShadingStyle = xmlScale.GetAttribute("gradientShadingStyle");
                    tempScale.typeObject = typeObject;
                    tempScale.type = "Scale";

                    tempScale.animations = new ScreenFT.Animations();
                    tempScale.animations.count = xmlScale.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlScale, tempScale);

                    if (tempGroup != null)
                        tempGroup.objects.Add(tempScale);
                    else
                        tempObj.objects.Add(tempScale);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Scale", "Invalid attribute", xmlScale.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Parses a group and its children. Top-level groups go on the screen. Nested groups
            /// (isSubGroup) go into the parent group passed in tempGroup, and they need a non-null
            /// tempGroup.
            /// </summary>
            public void ParseGroup(ScreenFT tempObj, XmlElement xmlGroup, XmlNode elementAnimations, string typeObject = "Group", bool isSubGroup = false, ScreenFT.Group tempGroup = null)
            {
                // One try covers both the nested and the top-level path, so a failure in either
                // produces the same "Parse Group" log entry with the group's name.
                try
                {
                    // In the nested case, tempGroup is the parent. In the top-level case, it is
                    // replaced below.
                    if (isSubGroup)
                    {
                        var tempNumber = tempGroup.objects.Count;                      
                        // The subgroup is filled completely before the parent sees it. It is added
                        // to the parent only after all its children are parsed.
                        ScreenFT.Group subGroup = new ScreenFT.Group();
                        subGroup.name = xmlGroup.GetAttribute("name");
                        subGroup.visible = xmlGroup.GetAttribute("visible");
                        subGroup.wallpaper = xmlGroup.GetAttribute("wallpaper");
                        // Groups read only visibility and reference flags. No height, width, left
                        // or top is taken from the group element.
                        subGroup.toolTipText = xmlGroup.GetAttribute("toolTipText");
                        subGroup.exposeToVba = xmlGroup.GetAttribute("exposeToVba");
                        subGroup.isReferenceObject = xmlGroup.GetAttribute("isReferenceObject");
                        subGroup.typeObject = "Group";
                        subGroup.animations = new ScreenFT.Animations();
                        subGroup.animations.count = xmlGroup.SelectNodes("animations").Count;
                        // The group's own animations are read before its children, from the group
                        // element, and are stored on the group rather than copied to the children.
                        ParseAnimations(elementAnimations, xmlGroup, subGroup);

                        // Enumerating ChildNodes as XmlElement throws on any non-element child,
                        // such as a comment. The catch then logs and drops the whole group.
                        foreach (XmlElement childNode in xmlGroup.ChildNodes)
                        {
                            // Element names are case-sensitive. Names not listed are skipped
                            // without a log entry.
                            switch (childNode.Name)
                            {
                                // Every case passes tempObj as the screen and subGroup as the
                                // target. Children land in the subgroup, while screen-level data
                                // such as projectType stays available to their parsers.
                                case "rectangle": ParseRectangle(tempObj, childNode, elementAnimations, "Rectangle", subGroup); break;
                                case "line": ParseLine(tempObj, childNode, elementAnimations, "Line", subGroup); break;
                                case "ellipse": ParseEllipse(tempObj, childNode, elementAnimations, "Ellipse", subGroup); break;
                                case "roundedRectangle": ParseRoundedRectangle(tempObj, childNode, elementAnimations, "RoundedRectangle", subGroup); break;
                                case "polyline": ParsePolyline(tempObj, childNode, elementAnimations, "Polyline", subGroup); break;
                                case "polygon": ParsePolygon(tempObj, childNode, elementAnimations, "Polygon", subGroup); break;
                                case "freehand": ParseFreehand(tempObj, childNode, elementAnimations, "Freehand", subGroup); break;
                                case "arc": ParseArc(tempObj, childNode, elementAnimations, "Arc", subGroup); break;
                                case "wedge": ParseWedge(tempObj, childNode, elementAnimations, "Wedge", subGroup); break;
                                case "panel": ParsePanel(tempObj, childNode, elementAnimations, "Panel", subGroup); break;
                                case "text": ParseText(tempObj, childNode, elementAnimations, "Text", subGroup); break;
                                case "image": ParseScreenImage(tempObj, childNode, elementAnimations, "Image", subGroup); break;
                                case "stringDisplay": ParseStringDisplay(tempObj, childNode, elementAnimations, "StringDisplay", subGroup); break;
                                // A numeric display inside a group is still routed by
                                // tempObj.projectType, so on SE projects it becomes a Text here
                                // too.
                                case "numericDisplay": ParseNumericDisplay(tempObj, childNode, elementAnimations, "NumericDisplay", subGroup); break;
                                case "stringInput": ParseStringInput(tempObj, childNode, elementAnimations, "StringInput", subGroup); break;
                                // For a string input enable inside a group, the Image part goes to
                                // the screen's top-level list, because ParseRectangle calls
                                // ParseScreenImage without a group. The rectangle and any Ellipse
                                // stay in this subgroup.
                                case "stringInputEnable": ParseStringInputEnable(tempObj, childNode, elementAnimations, "StringInputEnable", subGroup); break;
                                case "numericInput": ParseNumericInput(tempObj, childNode, elementAnimations, "NumericInput", subGroup); break;
                                // A numeric input enable's Image is given the group, so it stays
                                // in this subgroup with the rectangle.
                                case "numericInputEnable": ParseNumericInputEnable(tempObj, childNode, elementAnimations, "NumericInputEnable", subGroup); break;
                                case "interlockedButton": ParseInterlockedButton(tempObj, childNode, elementAnimations, "InterlockedButton", subGroup); break;
                                case "rampButton": ParseRampButton(tempObj, childNode, elementAnimations, "RampButton", subGroup); break;
                                case "barGraph": ParseBarGraph(tempObj, childNode, elementAnimations, "BarGraph", subGroup); break;
                                case "gauge": ParseGauge(tempObj, childNode, elementAnimations, "Gauge", subGroup); break;
                                case "timeAndDateDisplay": ParseTimeAndDateDisplay(tempObj, childNode, elementAnimations, "TimeAndDateDisplay", subGroup); break;
                                case "momentaryButton": ParseMomentaryButton(tempObj, childNode, elementAnimations, "MomentaryButton", subGroup); break;
                                case "maintainedButton": ParseMaintainedButton(tempObj, childNode, elementAnimations, "MaintainedButton", subGroup); break;
                                case "latchedButton": ParseLatchedButton(tempObj, childNode, elementAnimations, "LatchedButton", subGroup); break;
                                case "multistateButton": ParseMultistateButton(tempObj, childNode, elementAnimations, "MultistateButton", subGroup); break;
                                case "multistateIndicator": ParseMultistateIndicator(tempObj, childNode, elementAnimations, "MultistateIndicator", subGroup); break;
                                // shutdownButton goes to ParseShutdownButton, not to the shutdown
                                // branch of ParsePushButton. It gets a caption font and image, but
                                // no states or connections.
                                case "shutdownButton": ParseShutdownButton(tempObj, childNode, elementAnimations, "ShutdownButton", subGroup); break;
                                // All ten key element names map to KeyButton, so after parsing,
                                // the key kind survives only in the element's other attributes.
                                case "backspaceKey": ParseBackspaceKeyButton(tempObj, childNode, elementAnimations, "KeyButton", subGroup); break;
                                case "endKey": ParseEndKeyButton(tempObj, childNode, elementAnimations, "KeyButton", subGroup); break;
                                case "enterKey": ParseEnterKeyButton(tempObj, childNode, elementAnimations, "KeyButton", subGroup); break;
                                case "homeKey": ParseHomeKeyButton(tempObj, childNode, elementAnimations, "KeyButton", subGroup); break;
                                case "moveLeftKey": ParseMoveLeftKeyButton(tempObj, childNode, elementAnimations, "KeyButton", subGroup); break;
                                case "moveRightKey": ParseMoveRightKeyButton(tempObj, childNode, elementAnimations, "KeyButton", subGroup); break;
                                case "moveDownKey": ParseMoveDownKeyButton(tempObj, childNode, elementAnimations, "KeyButton", subGroup); break;
                                case "moveUpKey": ParseMoveUpKeyButton(tempObj, childNode, elementAnimations, "KeyButton", subGroup); break;
                                case "pageDownKey": ParsePageDownKeyButton(tempObj, childNode, elementAnimations, "KeyButton", subGroup); break;
                                case "pageUpKey": ParsePageUpKeyButton(tempObj, childNode, elementAnimations, "KeyButton", subGroup); break;
                                case "button": ParseButton(tempObj, childNode, elementAnimations, "Button", subGroup); break;
                                case "gotoButton": ParseGotoButton(tempObj, childNode, elementAnimations, "GotoButton", subGroup); break;
                                case "closeButton": ParseCloseButton(tempObj, childNode, elementAnimations, "CloseButton", subGroup); break;
                                case "returnToButton": ParseReturnToButton(tempObj, childNode, elementAnimations, "ReturnToButton", subGroup); break;
                                // The element name is displayPrintButton, while the typeObject
                                // stored is "PrintButton".
                                case "displayPrintButton": ParsePrintButton(tempObj, childNode, elementAnimations, "PrintButton", subGroup); break;
                                case "scale": ParseScale(tempObj, childNode, elementAnimations, "Scale", subGroup); break;
                                // Nested groups recurse with this subgroup as the parent, so there
                                // is no depth limit.
                                case "group": ParseGroup(tempObj, childNode, elementAnimations, "Group", true, subGroup); break;
                            }
                        }

                        // An empty subgroup is not added, so a group whose children all failed or
                        // were skipped disappears.
                        if (subGroup.objects.Count != 0)
                            tempGroup.objects.Add(subGroup);

                        // The return stops the nested case from falling through to the top-level
                        // path.
                        return;
                    }
                    // A top-level group ignores any tempGroup passed in and always starts fresh.
                    tempGroup = new ScreenFT.Group();
                    tempGroup.name = xmlGroup.GetAttribute("name");
                    tempGroup.visible = xmlGroup.GetAttribute("visible");
                    tempGroup.wallpaper = xmlGroup.GetAttribute("wallpaper");
                    tempGroup.toolTipText = xmlGroup.GetAttribute("toolTipText");
                    tempGroup.exposeToVba = xmlGroup.GetAttribute("exposeToVba");
                    tempGroup.isReferenceObject = xmlGroup.GetAttribute("isReferenceObject");
                    tempGroup.typeObject = "Group";
                    tempGroup.animations = new ScreenFT.Animations();
                    tempGroup.animations.count = xmlGroup.SelectNodes("animations").Count;
                    ParseAnimations(elementAnimations, xmlGroup, tempGroup);
                    // Children are added in document order, which keeps their drawing order within
                    // the group.
                    foreach (XmlElement childNode in xmlGroup.ChildNodes)
                    {
                        // A child that fails inside its own parser is logged and dropped, and the
                        // loop moves on. Only a throw from the loop itself, such as a non-element
                        // child, aborts the group. Children already parsed into tempGroup are then
                        // lost, because the add to the screen comes after the loop.
                        switch (childNode.Name)
                        {
                            case "rectangle": ParseRectangle(tempObj, childNode, elementAnimations, "Rectangle", tempGroup); break;
                            case "line": ParseLine(tempObj, childNode, elementAnimations, "Line", tempGroup); break;
                            case "ellipse": ParseEllipse(tempObj, childNode, elementAnimations, "Ellipse", tempGroup); break;
                            case "roundedRectangle": ParseRoundedRectangle(tempObj, childNode, elementAnimations, "RoundedRectangle", tempGroup); break;
                            case "polyline": ParsePolyline(tempObj, childNode, elementAnimations, "Polyline", tempGroup); break;
                            case "polygon": ParsePolygon(tempObj, childNode, elementAnimations, "Polygon", tempGroup); break;
                            case "freehand": ParseFreehand(tempObj, childNode, elementAnimations, "Freehand", tempGroup); break;
                            case "arc": ParseArc(tempObj, childNode, elementAnimations, "Arc", tempGroup); break;
                            case "wedge": ParseWedge(tempObj, childNode, elementAnimations, "Wedge", tempGroup); break;
                            case "panel": ParsePanel(tempObj, childNode, elementAnimations, "Panel", tempGroup); break;
                            case "text": ParseText(tempObj, childNode, elementAnimations, "Text", tempGroup); break;
                            case "image": ParseScreenImage(tempObj, childNode, elementAnimations, "Image", tempGroup); break;
                            case "stringDisplay": ParseStringDisplay(tempObj, childNode, elementAnimations, "StringDisplay", tempGroup); break;
                            case "numericDisplay": ParseNumericDisplay(tempObj, childNode, elementAnimations, "NumericDisplay", tempGroup); break;
                            case "stringInput": ParseStringInput(tempObj, childNode, elementAnimations, "StringInput", tempGroup); break;
                            case "stringInputEnable": ParseStringInputEnable(tempObj, childNode, elementAnimations, "StringInputEnable", tempGroup); break;
                            case "numericInput": ParseNumericInput(tempObj, childNode, elementAnimations, "NumericInput", tempGroup); break;
                            case "numericInputEnable": ParseNumericInputEnable(tempObj, childNode, elementAnimations, "NumericInputEnable", tempGroup); break;
                            case "interlockedButton": ParseInterlockedButton(tempObj, childNode, elementAnimations, "InterlockedButton", tempGroup); break;
                            case "rampButton": ParseRampButton(tempObj, childNode, elementAnimations, "RampButton", tempGroup); break;
                            case "barGraph": ParseBarGraph(tempObj, childNode, elementAnimations, "BarGraph", tempGroup); break;
                            case "gauge": ParseGauge(tempObj, childNode, elementAnimations, "Gauge", tempGroup); break;
                            case "timeAndDateDisplay": ParseTimeAndDateDisplay(tempObj, childNode, elementAnimations, "TimeAndDateDisplay", tempGroup); break;
                            case "momentaryButton": ParseMomentaryButton(tempObj, childNode, elementAnimations, "MomentaryButton", tempGroup); break;
                            case "maintainedButton": ParseMaintainedButton(tempObj, childNode, elementAnimations, "MaintainedButton", tempGroup); break;
                            case "latchedButton": ParseLatchedButton(tempObj, childNode, elementAnimations, "LatchedButton", tempGroup); break;
                            case "multistateButton": ParseMultistateButton(tempObj, childNode, elementAnimations, "MultistateButton", tempGroup); break;
                            case "multistateIndicator": ParseMultistateIndicator(tempObj, childNode, elementAnimations, "MultistateIndicator", tempGroup); break;
                            case "shutdownButton": ParseShutdownButton(tempObj, childNode, elementAnimations, "ShutdownButton", tempGroup); break;
                            case "backspaceKey": ParseBackspaceKeyButton(tempObj, childNode, elementAnimations, "KeyButton", tempGroup); break;
                            case "endKey": ParseEndKeyButton(tempObj, childNode, elementAnimations, "KeyButton", tempGroup); break;
                            case "enterKey": ParseEnterKeyButton(tempObj, childNode, elementAnimations, "KeyButton", tempGroup); break;
                            case "homeKey": ParseHomeKeyButton(tempObj, childNode, elementAnimations, "KeyButton", tempGroup); break;
                            case "moveLeftKey": ParseMoveLeftKeyButton(tempObj, childNode, elementAnimations, "KeyButton", tempGroup); break;
                            case "moveRightKey": ParseMoveRightKeyButton(tempObj, childNode, elementAnimations, "KeyButton", tempGroup); break;
                            case "moveDownKey": ParseMoveDownKeyButton(tempObj, childNode, elementAnimations, "KeyButton", tempGroup); break;
                            case "moveUpKey": ParseMoveUpKeyButton(tempObj, childNode, elementAnimations, "KeyButton", tempGroup); break;
                            case "pageDownKey": ParsePageDownKeyButton(tempObj, childNode, elementAnimations, "KeyButton", tempGroup); break;
                            case "pageUpKey": ParsePageUpKeyButton(tempObj, childNode, elementAnimations, "KeyButton", tempGroup); break;
                            case "button": ParseButton(tempObj, childNode, elementAnimations, "Button", tempGroup); break;
                            case "gotoButton": ParseGotoButton(tempObj, childNode, elementAnimations, "GotoButton", tempGroup); break;
                            case "closeButton": ParseCloseButton(tempObj, childNode, elementAnimations, "CloseButton", tempGroup); break;
                            case "returnToButton": ParseReturnToButton(tempObj, childNode, elementAnimations, "ReturnToButton", tempGroup); break;
                            case "displayPrintButton": ParsePrintButton(tempObj, childNode, elementAnimations, "PrintButton", tempGroup); break;
                            case "scale": ParseScale(tempObj, childNode, elementAnimations, "Scale", tempGroup); break;
                            // Nested groups take this top-level group as parent and call back in
                            // with isSubGroup true. Each level is added to the one above only if
                            // it ends up non-empty.
                            case "group": ParseGroup(tempObj, childNode, elementAnimations, "Group", true, tempGroup); break;
                        }
                    }
                    // An empty top-level group is not added to the screen.
                    if (tempGroup.objects.Count != 0)
                        tempObj.objects.Add(tempGroup);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Group", "Invalid attribute", xmlGroup.GetAttribute("name"));
                }
            }

            /// <summary>
            /// Reads the colour animation, if present. Any failure is swallowed and never affects
            /// whether the owning object is added.
            /// </summary>
            public void ParseAnimateColor(XmlNode xmlNode, XmlElement element, ScreenFT.Base obj)
            {
                // Only the first animations child is searched. With no animations element,
                // SelectSingleNode returns null, the chained call throws into the empty catch, and
                // animateColor stays unset.
                try
                {
                    // The xmlNode parameter is overwritten here, so whatever the caller passes is
                    // ignored. The same holds for every animation parser below.
                    xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateColor");
                    if (xmlNode != null)
                    {
                        // The animation object is created before its attributes are read. A
                        // missing attribute throws after this point and leaves a partly filled
                        // animation.
                        obj.animations.animateColor = new ScreenFT.AnimateColor();
                        obj.animations.animateColor.color = new List<ScreenFT.AnimateColor.Color>();
                        // GetNamedItem returns null for a missing attribute, so .Value throws.
                        // This is how a missing expression or blinkRate ends the parse.
                        obj.animations.animateColor.expression = GetTagNameFromExpression(xmlNode.Attributes.GetNamedItem("expression").Value);
                        // blinkRate is read after expression. When only blinkRate is missing, the
                        // expression is already stored and the colour list stays empty.
                        obj.animations.animateColor.blinkRate = xmlNode.Attributes.GetNamedItem("blinkRate").Value;
                        XmlNodeList xmlColorList = xmlNode.SelectNodes("color");
                        // Colour states are kept in document order. Their values are not converted
                        // through the tag lookup.
                        foreach (XmlElement xmlColor in xmlColorList)
                        {
                            // Each colour entry uses GetAttribute, so a missing attribute in a
                            // colour element gives "" instead of throwing, unlike the two
                            // animateColor attributes above.
                            ScreenFT.AnimateColor.Color tempColor = new ScreenFT.AnimateColor.Color();
                            tempColor.value = xmlColor.GetAttribute("value");
                            tempColor.foreBehavior = xmlColor.GetAttribute("foreBehavior");
                            tempColor.foreColor1 = xmlColor.GetAttribute("foreColor1");
                            tempColor.foreColor2 = xmlColor.GetAttribute("foreColor2");
                            tempColor.backBehavior = xmlColor.GetAttribute("backBehavior");
                            tempColor.backColor1 = xmlColor.GetAttribute("backColor1");
                            tempColor.backColor2 = xmlColor.GetAttribute("backColor2");
                            tempColor.fillColorMode = xmlColor.GetAttribute("fillColorMode");
                            obj.animations.animateColor.color.Add(tempColor);
                        }
                    }
                }
                catch { }
            }

            /// <summary>
            /// Reads the visibility animation. It needs both expression and expressionTrueState.
            /// </summary>
            public void ParseAnimateVisibility(XmlNode xmlNode, XmlElement element, ScreenFT.Base obj)
            {
                try
                {
                    xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateVisibility");
                    if (xmlNode != null)
                    {
                        // When expressionTrueState is missing, the object remains with its
                        // expression set but no true state.
                        obj.animations.animateVisibility = new ScreenFT.AnimateVisibility();
                        obj.animations.animateVisibility.expression = GetTagNameFromExpression(xmlNode.Attributes.GetNamedItem("expression").Value);
                        obj.animations.animateVisibility.expressionTrueState = xmlNode.Attributes.GetNamedItem("expressionTrueState").Value;
                    }
                }
                catch { }
            }

            /// <summary>
            /// Reads the horizontal position animation, its offsets, and how its expression range
            /// is set.
            /// </summary>
            public void ParseAnimateHorizontalPosition(XmlNode xmlNode, XmlElement element, ScreenFT.Base obj)
            {
                try
                {
                    xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHorizontalPosition");
                    if (xmlNode != null)
                    {
                        obj.animations.animateHorizontalPosition = new ScreenFT.AnimateHorizontalPosition();
                        obj.animations.animateHorizontalPosition.expression = GetTagNameFromExpression(xmlNode.Attributes.GetNamedItem("expression").Value);
                        // Offset limits are raw text. A min of "-50" and a max of "50" are stored
                        // as those strings.
                        obj.animations.animateHorizontalPosition.horizontalOffsetMin = xmlNode.Attributes.GetNamedItem("horizontalOffsetMin").Value;
                        obj.animations.animateHorizontalPosition.horizontalOffsetMax = xmlNode.Attributes.GetNamedItem("horizontalOffsetMax").Value;
                        // Range kinds are tried in the order default, constant, read-from-tag. The
                        // first one found wins, and typeExpressionRange names it. If none is
                        // present, typeExpressionRange stays unset.
                        if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHorizontalPosition").SelectSingleNode("defaultExpressionRange")) != null)
                        {
                            // The default range carries no values of its own; only
                            // typeExpressionRange records that it was chosen.
                            obj.animations.animateHorizontalPosition.typeExpressionRange = "defaultExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHorizontalPosition").SelectSingleNode("constantExpressionRange")) != null)
                        {
                            // If min is present but max is missing, min is stored, the next line
                            // throws, and typeExpressionRange is never set for this animation.
                            obj.animations.animateHorizontalPosition.constantExpressionRangeMin = xmlNode.Attributes.GetNamedItem("min").Value;
                            obj.animations.animateHorizontalPosition.constantExpressionRangeMax = xmlNode.Attributes.GetNamedItem("max").Value;
                            obj.animations.animateHorizontalPosition.typeExpressionRange = "constantExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHorizontalPosition").SelectSingleNode("readFromTagExpressionRange")) != null)
                        {
                            // The min and max tags are stored as written. They are not passed
                            // through the address-to-name lookup.
                            obj.animations.animateHorizontalPosition.readFromTagExpressionMin = xmlNode.Attributes.GetNamedItem("minTag").Value;
                            obj.animations.animateHorizontalPosition.readFromTagExpressionMax = xmlNode.Attributes.GetNamedItem("maxTag").Value;
                            obj.animations.animateHorizontalPosition.typeExpressionRange = "readFromTagExpressionRange";
                        }
                    }
                }
                catch { }
            }

            /// <summary>
            /// Reads the vertical position animation. Its vertical offsets are stored in the fields
            /// named horizontalOffsetMin and horizontalOffsetMax.
            /// </summary>
            public void ParseAnimateVerticalPosition(XmlNode xmlNode, XmlElement element, ScreenFT.Base obj)
            {
                try
                {
                    xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateVerticalPosition");
                    if (xmlNode != null)
                    {
                        obj.animations.animateVerticalPosition = new ScreenFT.AnimateVerticalPosition();
                        obj.animations.animateVerticalPosition.expression = GetTagNameFromExpression(xmlNode.Attributes.GetNamedItem("expression").Value);
                        obj.animations.animateVerticalPosition.horizontalOffsetMin = xmlNode.Attributes.GetNamedItem("verticalOffsetMin").Value;
                        obj.animations.animateVerticalPosition.horizontalOffsetMax = xmlNode.Attributes.GetNamedItem("verticalOffsetMax").Value;
                        // The range kind follows the same default, then constant, then
                        // read-from-tag priority.
                        if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateVerticalPosition").SelectSingleNode("defaultExpressionRange")) != null)
                        {
                            obj.animations.animateVerticalPosition.typeExpressionRange = "defaultExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateVerticalPosition").SelectSingleNode("constantExpressionRange")) != null)
                        {
                            obj.animations.animateVerticalPosition.constantExpressionRangeMin = xmlNode.Attributes.GetNamedItem("min").Value;
                            obj.animations.animateVerticalPosition.constantExpressionRangeMax = xmlNode.Attributes.GetNamedItem("max").Value;
                            obj.animations.animateVerticalPosition.typeExpressionRange = "constantExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateVerticalPosition").SelectSingleNode("readFromTagExpressionRange")) != null)
                        {
                            obj.animations.animateVerticalPosition.readFromTagExpressionMin = xmlNode.Attributes.GetNamedItem("minTag").Value;
                            obj.animations.animateVerticalPosition.readFromTagExpressionMax = xmlNode.Attributes.GetNamedItem("maxTag").Value;
                            obj.animations.animateVerticalPosition.typeExpressionRange = "readFromTagExpressionRange";
                        }
                    }
                }
                catch { }
            }

            /// <summary>
            /// Reads the width animation with its change limits and anchor. All four attributes
            /// must be present.
            /// </summary>
            public void ParseScreenAnimationWidth(XmlNode xmlNode, XmlElement element, ScreenFT.Base obj)
            {
                try
                {
                    xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateWidth");
                    if (xmlNode != null)
                    {
                        obj.animations.animateWidth = new ScreenFT.AnimateWidth();
                        obj.animations.animateWidth.expression = GetTagNameFromExpression(xmlNode.Attributes.GetNamedItem("expression").Value);
                        // horizontalChangeMin and horizontalChangeMax are kept as text, and
                        // nothing checks their order.
                        obj.animations.animateWidth.horizontalChangeMin = xmlNode.Attributes.GetNamedItem("horizontalChangeMin").Value;
                        obj.animations.animateWidth.horizontalChangeMax = xmlNode.Attributes.GetNamedItem("horizontalChangeMax").Value;
                        // anchor is required. If it is missing, the throw leaves the change limits
                        // set and skips the range detection below.
                        obj.animations.animateWidth.anchor = xmlNode.Attributes.GetNamedItem("anchor").Value;
                        // The range kind follows the same default, then constant, then
                        // read-from-tag priority.
                        if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateWidth").SelectSingleNode("defaultExpressionRange")) != null)
                        {
                            obj.animations.animateWidth.typeExpressionRange = "defaultExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateWidth").SelectSingleNode("constantExpressionRange")) != null)
                        {
                            // If both constantExpressionRange and readFromTagExpressionRange are
                            // present, only this branch runs, so the minTag and maxTag fields stay
                            // unset.
                            obj.animations.animateWidth.constantExpressionRangeMin = xmlNode.Attributes.GetNamedItem("min").Value;
                            obj.animations.animateWidth.constantExpressionRangeMax = xmlNode.Attributes.GetNamedItem("max").Value;
                            obj.animations.animateWidth.typeExpressionRange = "constantExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateWidth").SelectSingleNode("readFromTagExpressionRange")) != null)
                        {
                            obj.animations.animateWidth.readFromTagExpressionMin = xmlNode.Attributes.GetNamedItem("minTag").Value;
                            obj.animations.animateWidth.readFromTagExpressionMax = xmlNode.Attributes.GetNamedItem("maxTag").Value;
                            obj.animations.animateWidth.typeExpressionRange = "readFromTagExpressionRange";
                        }
                    }
                }
                catch { }
            }

            /// <summary>
            /// Reads the height animation with its change limits and anchor.
            /// </summary>
            public void ParseScreenAnimationHeight(XmlNode xmlNode, XmlElement element, ScreenFT.Base obj)
            {
                try
                {
                    xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHeight");
                    if (xmlNode != null)
                    {
                        obj.animations.animateHeight = new ScreenFT.AnimateHeight();
                        obj.animations.animateHeight.expression = GetTagNameFromExpression(xmlNode.Attributes.GetNamedItem("expression").Value);
                        // The height animation reads verticalChangeMin and verticalChangeMax into
                        // fields of the same name, unlike the vertical position animation.
                        obj.animations.animateHeight.verticalChangeMin = xmlNode.Attributes.GetNamedItem("verticalChangeMin").Value;
                        obj.animations.animateHeight.verticalChangeMax = xmlNode.Attributes.GetNamedItem("verticalChangeMax").Value;
                        obj.animations.animateHeight.anchor = xmlNode.Attributes.GetNamedItem("anchor").Value;
                        // The range kind follows the same default, then constant, then
                        // read-from-tag priority.
                        if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHeight").SelectSingleNode("defaultExpressionRange")) != null)
                        {
                            obj.animations.animateHeight.typeExpressionRange = "defaultExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHeight").SelectSingleNode("constantExpressionRange")) != null)
                        {
                            obj.animations.animateHeight.constantExpressionRangeMin = xmlNode.Attributes.GetNamedItem("min").Value;
                            obj.animations.animateHeight.constantExpressionRangeMax = xmlNode.Attributes.GetNamedItem("max").Value;
                            obj.animations.animateHeight.typeExpressionRange = "constantExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHeight").SelectSingleNode("readFromTagExpressionRange")) != null)
                        {
                            obj.animations.animateHeight.readFromTagExpressionMin = xmlNode.Attributes.GetNamedItem("minTag").Value;
                            obj.animations.animateHeight.readFromTagExpressionMax = xmlNode.Attributes.GetNamedItem("maxTag").Value;
                            obj.animations.animateHeight.typeExpressionRange = "readFromTagExpressionRange";
                        }
                    }
                }
                catch { }
            }

            /// <summary>
            /// Reads the fill animation. It needs fillMin, fillMax, fillDirection and insideOnly.
            /// </summary>
            public void ParseScreenAnimationFill(XmlNode xmlNode, XmlElement element, ScreenFT.Base obj)
            {
                try
                {
                    xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateFill");
                    if (xmlNode != null)
                    {
                        obj.animations.animateFill = new ScreenFT.AnimateFill();
                        obj.animations.animateFill.expression = GetTagNameFromExpression(xmlNode.Attributes.GetNamedItem("expression").Value);
                        // fillMin and fillMax stay as text, for example "0" and "100", with no
                        // numeric check.
                        obj.animations.animateFill.fillMin = xmlNode.Attributes.GetNamedItem("fillMin").Value;
                        obj.animations.animateFill.fillMax = xmlNode.Attributes.GetNamedItem("fillMax").Value;
                        obj.animations.animateFill.fillDirection = xmlNode.Attributes.GetNamedItem("fillDirection").Value;
                        // insideOnly is the last required attribute. If it is missing, the range
                        // detection below is skipped while the earlier fill fields remain set.
                        obj.animations.animateFill.insideOnly = xmlNode.Attributes.GetNamedItem("insideOnly").Value;
                        // The range kind follows the same default, then constant, then
                        // read-from-tag priority.
                        if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateFill").SelectSingleNode("defaultExpressionRange")) != null)
                        {
                            obj.animations.animateFill.typeExpressionRange = "defaultExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateFill").SelectSingleNode("constantExpressionRange")) != null)
                        {
                            obj.animations.animateFill.constantExpressionRangeMin = xmlNode.Attributes.GetNamedItem("min").Value;
                            obj.animations.animateFill.constantExpressionRangeMax = xmlNode.Attributes.GetNamedItem("max").Value;
                            obj.animations.animateFill.typeExpressionRange = "constantExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateFill").SelectSingleNode("readFromTagExpressionRange")) != null)
                        {
                            obj.animations.animateFill.readFromTagExpressionMin = xmlNode.Attributes.GetNamedItem("minTag").Value;
                            obj.animations.animateFill.readFromTagExpressionMax = xmlNode.Attributes.GetNamedItem("maxTag").Value;
                            obj.animations.animateFill.typeExpressionRange = "readFromTagExpressionRange";
                        }
                    }
                }
                catch { }
            }

            /// <summary>
            /// Reads the rotation animation with its angle limits and centre of rotation.
            /// </summary>
            public void ParseScreenAnimationRotation(XmlNode xmlNode, XmlElement element, ScreenFT.Base obj)
            {
                try
                {
                    xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateRotation");
                    if (xmlNode != null)
                    {
                        obj.animations.animateRotation = new ScreenFT.AnimateRotation();
                        obj.animations.animateRotation.expression = GetTagNameFromExpression(xmlNode.Attributes.GetNamedItem("expression").Value);
                        // rotationMin and rotationMax are stored as written, so a range such as
                        // "-90" to "90" is kept as two strings with no conversion.
                        obj.animations.animateRotation.rotationMin = xmlNode.Attributes.GetNamedItem("rotationMin").Value;
                        obj.animations.animateRotation.rotationMax = xmlNode.Attributes.GetNamedItem("rotationMax").Value;
                        // centerOfRotation is copied as one string and is not split into
                        // coordinates.
                        obj.animations.animateRotation.centerOfRotation = xmlNode.Attributes.GetNamedItem("centerOfRotation").Value;
                        // The range kind follows the same default, then constant, then
                        // read-from-tag priority.
                        if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateRotation").SelectSingleNode("defaultExpressionRange")) != null)
                        {
                            obj.animations.animateRotation.typeExpressionRange = "defaultExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateRotation").SelectSingleNode("constantExpressionRange")) != null)
                        {
                            obj.animations.animateRotation.constantExpressionRangeMin = xmlNode.Attributes.GetNamedItem("min").Value;
                            obj.animations.animateRotation.constantExpressionRangeMax = xmlNode.Attributes.GetNamedItem("max").Value;
                            obj.animations.animateRotation.typeExpressionRange = "constantExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateRotation").SelectSingleNode("readFromTagExpressionRange")) != null)
                        {
                            obj.animations.animateRotation.readFromTagExpressionMin = xmlNode.Attributes.GetNamedItem("minTag").Value;
                            obj.animations.animateRotation.readFromTagExpressionMax = xmlNode.Attributes.GetNamedItem("maxTag").Value;
                            obj.animations.animateRotation.typeExpressionRange = "readFromTagExpressionRange";
                        }
                    }
                }
                catch { }
            }

            /// <summary>
            /// Reads the horizontal slider animation with its offset limits.
            /// </summary>
            public void ParseScreenAnimationHorizontalSlider(XmlNode xmlNode, XmlElement element, ScreenFT.Base obj)
            {
                try
                {
                    xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHorizontalSlider");
                    if (xmlNode != null)
                    {
                        obj.animations.animateHorizontalSlider = new ScreenFT.AnimateHorizontalSlider();
                        obj.animations.animateHorizontalSlider.expression = GetTagNameFromExpression(xmlNode.Attributes.GetNamedItem("expression").Value);
                        obj.animations.animateHorizontalSlider.horizontalOffsetMin = xmlNode.Attributes.GetNamedItem("horizontalOffsetMin").Value;
                        obj.animations.animateHorizontalSlider.horizontalOffsetMax = xmlNode.Attributes.GetNamedItem("horizontalOffsetMax").Value;
                        // The range kind follows the same default, then constant, then
                        // read-from-tag priority.
                        if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHorizontalSlider").SelectSingleNode("defaultExpressionRange")) != null)
                        {
                            obj.animations.animateHorizontalSlider.typeExpressionRange = "defaultExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHorizontalSlider").SelectSingleNode("constantExpressionRange")) != null)
                        {
                            obj.animations.animateHorizontalSlider.constantExpressionRangeMin = xmlNode.Attributes.GetNamedItem("min").Value;
                            obj.animations.animateHorizontalSlider.constantExpressionRangeMax = xmlNode.Attributes.GetNamedItem("max").Value;
                            obj.animations.animateHorizontalSlider.typeExpressionRange = "constantExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateHorizontalSlider").SelectSingleNode("readFromTagExpressionRange")) != null)
                        {
                            obj.animations.animateHorizontalSlider.readFromTagExpressionMin = xmlNode.Attributes.GetNamedItem("minTag").Value;
                            obj.animations.animateHorizontalSlider.readFromTagExpressionMax = xmlNode.Attributes.GetNamedItem("maxTag").Value;
                            obj.animations.animateHorizontalSlider.typeExpressionRange = "readFromTagExpressionRange";
                        }
                    }
                }
                catch { }
            }

            /// <summary>
            /// Reads the vertical slider animation with its offset limits.
            /// </summary>
            public void ParseScreenAnimationVerticalSlider(XmlNode xmlNode, XmlElement element, ScreenFT.Base obj)
            {
                try
                {
                    xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateVerticalSlider");
                    if (xmlNode != null)
                    {
                        obj.animations.animateVerticalSlider = new ScreenFT.AnimateVerticalSlider();
                        obj.animations.animateVerticalSlider.expression = GetTagNameFromExpression(xmlNode.Attributes.GetNamedItem("expression").Value);
                        obj.animations.animateVerticalSlider.verticalOffsetMin = xmlNode.Attributes.GetNamedItem("verticalOffsetMin").Value;
                        obj.animations.animateVerticalSlider.verticalOffsetMax = xmlNode.Attributes.GetNamedItem("verticalOffsetMax").Value;
                        // The range kind follows the same default, then constant, then
                        // read-from-tag priority.
                        if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateVerticalSlider").SelectSingleNode("defaultExpressionRange")) != null)
                        {
                            obj.animations.animateVerticalSlider.typeExpressionRange = "defaultExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateVerticalSlider").SelectSingleNode("constantExpressionRange")) != null)
                        {
                            obj.animations.animateVerticalSlider.constantExpressionRangeMin = xmlNode.Attributes.GetNamedItem("min").Value;
                            obj.animations.animateVerticalSlider.constantExpressionRangeMax = xmlNode.Attributes.GetNamedItem("max").Value;
                            obj.animations.animateVerticalSlider.typeExpressionRange = "constantExpressionRange";
                        }
                        else if ((xmlNode = element.SelectSingleNode("animations").SelectSingleNode("animateVerticalSlider").SelectSingleNode("readFromTagExpressionRange")) != null)
                        {
                            obj.animations.animateVerticalSlider.readFromTagExpressionMin = xmlNode.Attributes.GetNamedItem("minTag").Value;
                            obj.animations.animateVerticalSlider.readFromTagExpressionMax = xmlNode.Attributes.GetNamedItem("maxTag").Value;
                            obj.animations.animateVerticalSlider.typeExpressionRange = "readFromTagExpressionRange";
                        }
                    }
                }
                catch { }
            }

            /// <summary>
            /// Runs every animation parser on the element. Each one looks for its own child of the
            /// first "animations" element. When there is no "animations" element, each parser
            /// throws internally and adds nothing. obj.animations must already exist.
            /// </summary>
            public void ParseAnimations(XmlNode xmlNode, XmlElement element, ScreenFT.Base obj)
            {
                // The readers run one after another on the same element and object. Each writes
                // only its own member of obj.animations, so their order does not change the
                // result.
                ParseAnimateColor(xmlNode, element, obj);
                ParseAnimateVisibility(xmlNode, element, obj);
                ParseAnimateHorizontalPosition(xmlNode, element, obj);
                ParseAnimateVerticalPosition(xmlNode, element, obj);
                ParseScreenAnimationWidth(xmlNode, element, obj);
                ParseScreenAnimationHeight(xmlNode, element, obj);
                ParseScreenAnimationFill(xmlNode, element, obj);
                ParseScreenAnimationRotation(xmlNode, element, obj);
                ParseScreenAnimationHorizontalSlider(xmlNode, element, obj);
                // All ten readers run even when the element has no animations child. Each then
                // fails inside its own try and sets nothing.
                ParseScreenAnimationVerticalSlider(xmlNode, element, obj);
            }
        }
    }
}
