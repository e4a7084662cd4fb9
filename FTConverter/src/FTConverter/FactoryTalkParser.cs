/*
 * Reads exported project files into one FactoryTalkAplication model that later generation steps
 * use. Tag rows from a CSV become TagFT entries keyed by a sanitized, de-duplicated name; each
 * screen XML file becomes a ScreenFT whose objects are built by ParseScreenObjects.
 * ParseScreenObjects is handed the same tag dictionary object, so tags should be parsed before
 * screens. The alarm file is read as XML or CSV into a fresh AlarmFT that replaces the model's
 * one, and a fixed device file fills the device list. Most failures are logged through
 * FtGlobal.Log or silently skip the offending line rather than stopping the run.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using FTConverter.ObjectsScreen;
using System.Linq;

namespace FTConverter
{
    public class FactoryTalkParser
    {
        /// <summary>
        /// Model that every Parse method writes into; it is created once here, so repeated calls
        /// add to the same dictionary and lists, except the alarm object, which is replaced on each
        /// call.
        /// </summary>
        public FactoryTalkAplication factTalkApp;
        /// <summary>
        /// Screen object parser; it is given the tag dictionary at the start of ParseScreenFile and
        /// is called once per supported element of each screen.
        /// </summary>
        public ParseScreenObjects parseObjects;

        public FactoryTalkParser()
        {
            factTalkApp = new FactoryTalkAplication();
            parseObjects = new ParseScreenObjects();
        }
        //-------------------------------------------------------------------------------------
        #region Parse Tag File
        /// <summary>
        /// Parse a tag file csv, create tag FT objects and add it to the dictionary tagDictionaryFT.
        /// </summary>
        /// <param name="sPathTagCSV">Path to csv Tag file.</param>
        public void ParseTagFile(string sPathTagCSV)
        {
            //open tag's csv file
            System.IO.StreamReader sr = null;
            // An open failure, such as a missing file, is logged and leaves sr null, so the method
            // ends without adding any tags.
            try
            {
                sr = new System.IO.StreamReader(sPathTagCSV);
            }
            catch (Exception e)
            {
                // The log entry names only the file, not the full path.
                FtGlobal.Log(Path.GetFileName(sPathTagCSV), "ParseTagFile", e.Message, "");
            }

            // Reused for every line; oldTagName keeps the raw CSV name so it can be compared with
            // the sanitized name and recorded when a suffix is added.
            string[] lineSplitted = null;
            string line = null;
            string oldTagName = null;

            if (sr != null)
            {
                // Reads to the end of the file; every accepted line yields one dictionary entry,
                // even when it has fewer columns than expected.
                while ((line = sr.ReadLine()) != null)
                {
                    //ignore the params in the first lines
                    if (line.Length > 0 && !line.StartsWith(";") && !line.StartsWith("\"F\""))
                    {
                        // Blank lines, lines starting with ; and lines starting with "F" (with its
                        // quotes) were skipped by the check above. Splitting is left to
                        // FtGlobal.SplitCsvLine, and each field is then used by its position.
                        lineSplitted = FtGlobal.SplitCsvLine(line).ToArray();

                        for (int i = 0; i < lineSplitted.Length; i++)
                        {
                           // Quotes are removed only after splitting, and every quote character
                           // inside a field is dropped, not just the surrounding pair.
                           lineSplitted[i] = lineSplitted[i].Replace("\"", "");
                        }

                        // A fresh object per line; any field that a short line never reaches stays
                        // null.
                        TagFT tag = new TagFT();
                        // Columns 0 to 22 map one-to-one onto TagFT fields. If a line has fewer
                        // than 23 columns, the index error is swallowed and the tag is still added
                        // with the fields read so far.
                        try
                        {
                            //atribute all the values to the tag object
                            tag.type = lineSplitted[0];

                            //For the lReplacedTags Structure
                            oldTagName = lineSplitted[1];

                            // The dictionary key is a sanitized name: backslash becomes _, slash
                            // becomes __, braces are removed and hyphen becomes _. Example:
                            // {Area}\Pump-1 becomes Area_Pump_1.
                            tag.name = lineSplitted[1].Replace("\\", "_").Replace("/" , "__").Replace("{", "").Replace("}", "").Replace("-", "_");
                            tag.description = lineSplitted[2];
                            tag.readOnly = lineSplitted[3];
                            tag.dataSource = lineSplitted[4];
                            tag.securityCode = lineSplitted[5];
                            tag.alarmed = lineSplitted[6];
                            tag.nativeType = lineSplitted[7];
                            tag.valueType = lineSplitted[8];
                            tag.minAnalog = lineSplitted[9];
                            tag.maxAnalog = lineSplitted[10];
                            tag.initialAnalog = lineSplitted[11];
                            tag.scale = lineSplitted[12];
                            tag.offset = lineSplitted[13];
                            tag.deadBand = lineSplitted[14];
                            tag.units = lineSplitted[15];
                            tag.offLabelDigital = lineSplitted[16];
                            tag.onLabelDigital = lineSplitted[17];
                            tag.initialDigital = lineSplitted[18];
                            tag.lengthString = lineSplitted[19];
                            tag.initialString = lineSplitted[20];
                            tag.retentive = lineSplitted[21];
                            tag.address = lineSplitted[22];
                        }
                        catch
                        {

                        }
                        //verify if the tag was added before or not
                        if (factTalkApp.tagDictionaryFT.ContainsKey(tag.name))
                        {
                            // Appends a counter until the name is free. i starts at 1, and len
                            // holds the length of the sanitized name before any suffix, so a
                            // suffix from an earlier attempt can be cut off again.
                            int i = 1;
                            int len = tag.name.Length;
                            bool isReplaced = false;
                            while (factTalkApp.tagDictionaryFT.ContainsKey(tag.name))
                            {
                                // From the second attempt on, the previous suffix is removed
                                // first, so suffixes replace each other instead of piling up.
                                // Example: with Pump and Pump1 both taken, the loop tries Pump1,
                                // then cuts back to Pump and tries Pump2.
                                if(i != 1) 
                                {
                                    // Remove(len) truncates to the base name, dropping the suffix
                                    // added in the previous pass.
                                    tag.name = tag.name.Remove(len);
                                }
                                // The counter is appended as text, so the tenth attempt adds 10
                                // rather than changing a single digit.
                                tag.name = tag.name + i;
                                i++;
                                isReplaced = true;
                            }

                            // Only names that received a numeric suffix are recorded in
                            // FtGlobal.lReplacedTags, keyed by the raw CSV name; names changed
                            // only by the character replacements are not recorded there.
                            if (isReplaced)
                                FtGlobal.lReplacedTags.Add(oldTagName, tag.name);
                        }

                        // Runs for any difference from the raw name, whether it came from
                        // character replacement or from a suffix, so the original name remains
                        // visible in the description.
                        if (!tag.name.Equals(oldTagName))
                        {
                            if (tag.description != "")
                            {
                                // Example: description Motor speed with raw name Line/Speed gives
                                // Motor speed - [FactoryTalk name: Line/Speed].
                                tag.description = tag.description + " - [FactoryTalk name: " + oldTagName + "]";
                            }
                            else
                            {
                                tag.description = "[FactoryTalk name: " + oldTagName + "]";
                            }
                        }
                        //add to the dictionary of the tags
                        factTalkApp.tagDictionaryFT.Add(tag.name, tag);

                        //clean
                        tag = null;
                    }
                }
                //close file
                sr.Close();
                sr.Dispose();
            }
        }
        #endregion

        #region ParseScreenFile
        /// <summary>
        /// Parse the screen file, group the objects that are inside a GROUP and add then to the objectsDictionary if they are FactoryTalk objects.
        /// </summary>
        /// <param name="sPathScreenFT">Path to the Screen file.</param>
        public void ParseScreenFile(List<string> sPathScreenFT)
        {
            //parse the screen file
            parseObjects.TagDictionaryFT = factTalkApp.tagDictionaryFT;

            // Each path yields one ScreenFT, added at the end of the pass even when loading or
            // parsing failed, so the screen list keeps the order of the input paths.
            for (int j = 0; j < sPathScreenFT.Count; j++)
            {
                // Set first so that every log entry written for this screen names its file.
                FtGlobal.currentFileGenerating = Path.GetFileName(sPathScreenFT[j]);

                // Created before loading so that a screen still exists for the list if the file
                // cannot be read.
                ScreenFT screenFT = new ScreenFT();
                XmlDocument xmlDocScreenFT = new XmlDocument();
                try
                {
                    // If loading fails, the failure is logged and the empty document is kept; the
                    // later steps then fail on it, log their own entries, and an empty screen is
                    // still added.
                    xmlDocScreenFT.Load(sPathScreenFT[j]);
                }
                catch
                {
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Load XML", "Invalid File", "");
                }
                // Top-level elements have no parent group, so null is passed to every parser call
                // below.
                XmlNode group = null;
                
                //Catch the display settings
                try
                {
                    //SE or ME project
                    XmlNode g = xmlDocScreenFT.SelectSingleNode("//gfx");
                    // The project type comes from the schema location attribute of the gfx
                    // element: any value containing SE gives SE, everything else gives ME. A
                    // missing gfx element or attribute throws, which skips all display settings
                    // for this screen and writes one log entry.
                    if (g.Attributes["xsi:noNamespaceSchemaLocation"].Value.Contains("SE"))
                    {
                        screenFT.projectType = "SE";
                    }
                    else
                    {
                        screenFT.projectType = "ME";
                    }

                    // If several displaySettings elements exist, each overwrites the values of the
                    // previous one, so the last one wins.
                    foreach (XmlElement a in xmlDocScreenFT.SelectNodes("//gfx/displaySettings"))
                    {
                        // Values are kept as raw attribute strings with no parsing or checks;
                        // GetAttribute returns an empty string for a missing attribute, so unset
                        // settings become empty rather than null.
                        screenFT.displayType = a.GetAttribute("displayType");
                        screenFT.position = a.GetAttribute("position");
                        screenFT.securityCode = a.GetAttribute("securityCode");
                        screenFT.backColor = a.GetAttribute("backColor");
                        screenFT.titleBar = a.GetAttribute("titleBar");
                        screenFT.titleBarText = a.GetAttribute("titleBarText");
                        screenFT.maximumTagUpdateRate = a.GetAttribute("maximumTagUpdateRate");
                        screenFT.focusHighlightColor = a.GetAttribute("focusHighlightColor");
                        screenFT.disableFocusHighlight = a.GetAttribute("disableFocusHighlight");
                        screenFT.size = a.GetAttribute("size");
                        screenFT.width = a.GetAttribute("width");
                        screenFT.height = a.GetAttribute("height");
                        screenFT.allowMultipleRunningCopies = a.GetAttribute("allowMultipleRunningCopies");
                        screenFT.cacheAfterDisplaying = a.GetAttribute("cacheAfterDisplaying");
                        screenFT.systemMenu = a.GetAttribute("systemMenu");
                        screenFT.minimizeButton = a.GetAttribute("minimizeButton");
                        screenFT.maximizeButton = a.GetAttribute("maximizeButton");
                        screenFT.sizeToMainWindow = a.GetAttribute("sizeToMainWindow");
                        screenFT.showLastAcquiredValue = a.GetAttribute("showLastAcquiredValue");
                        screenFT.TrackScreenForNavigation = a.GetAttribute("TrackScreenForNavigation");
                        screenFT.TrackName = a.GetAttribute("TrackName");
                        screenFT.allowResizing = a.GetAttribute("allowResizing");
                        screenFT.whenResized = a.GetAttribute("whenResized");
                        screenFT.beepOnPress = a.GetAttribute("beepOnPress");
                        screenFT.highlightWhenCursorPassesOver = a.GetAttribute("highlightWhenCursorPassesOver");
                        screenFT.interactiveHighlightColor = a.GetAttribute("interactiveHighlightColor");
                        screenFT.displayOnScreenKeyboard = a.GetAttribute("displayOnScreenKeyboard");
                        screenFT.allowButtonActionOnError = a.GetAttribute("allowButtonActionOnError");
                        screenFT.fieldNotSelectedTextColor = a.GetAttribute("fieldNotSelectedTextColor");
                        screenFT.fieldNotSelectedFillColor = a.GetAttribute("fieldNotSelectedFillColor");
                        screenFT.fieldSelectedTextColor = a.GetAttribute("fieldSelectedTextColor");
                        screenFT.fieldSelectedFillColor = a.GetAttribute("fieldSelectedFillColor");
                        screenFT.fieldInErrorNotSelectedTextColor = a.GetAttribute("fieldInErrorNotSelectedTextColor");
                        screenFT.fieldInErrorNotSelectedFillColor = a.GetAttribute("fieldInErrorNotSelectedFillColor");
                        screenFT.fieldInErrorSelectedTextColor = a.GetAttribute("fieldInErrorSelectedTextColor");
                        screenFT.fieldInErrorSelectedFillColor = a.GetAttribute("fieldInErrorSelectedFillColor");
                        screenFT.startupCommand = a.GetAttribute("startupCommand");
                        screenFT.shutdownCommand = a.GetAttribute("shutdownCommand");
                        screenFT.useGradientStyle = a.GetAttribute("useGradientStyle");
                        screenFT.endColor = a.GetAttribute("endColor");
                        screenFT.gradientStop = a.GetAttribute("gradientStop");
                        screenFT.gradientDirection = a.GetAttribute("gradientDirection");
                        screenFT.gradientShadingStyle = a.GetAttribute("gradientShadingStyle");

                        // Pixel coordinates are read only when the position mode equals
                        // specifyPositionInPixels under a case-sensitive comparison; otherwise
                        // positionX and positionY are never set.
                        if (String.Compare(screenFT.position, "specifyPositionInPixels") == 0 )
                        {
                            screenFT.positionX = a.GetAttribute("positionX");
                            screenFT.positionY = a.GetAttribute("positionY");
                        }    
                    }
                }
                catch
                {
                    // One log entry covers any display-setting failure, and values assigned before
                    // the failure are kept.
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Display Settings", "Invalid attribute", "");
                }
                
                //Create all the children node and parse the objects
                try
                {
                    // Walks the children of the document's second top-level node, which is the
                    // root element when the file begins with an XML declaration. The foreach casts
                    // each child to XmlElement.
                    foreach (XmlElement a in xmlDocScreenFT.ChildNodes[1].ChildNodes)
                    {  
                        // Dispatches on the element name to the matching parser, passing the
                        // screen to fill, the element, the null group and a type name string.
                        // Element names not listed here are ignored without a log entry.
                        switch (a.Name)
                        {
                            //If FactoryTalk has the object, the parser should call the method to return a FT object
                            case "rectangle":
                                // Every case passes the same screenFT, which is the object added
                                // to the screen list after the loop.
                                parseObjects.ParseRectangle(screenFT, a, group, "Rectangle", null);
                                break;
                            case "line":
                                parseObjects.ParseLine(screenFT, a, group, "Line", null);
                                break;
                            case "ellipse":
                                parseObjects.ParseEllipse(screenFT, a, group, "Ellipse", null);
                                break;
                            case "roundedRectangle":
                                parseObjects.ParseRoundedRectangle(screenFT, a, group, "RoundedRectangle", null);
                                break;
                            case "polyline":
                                parseObjects.ParsePolyline(screenFT, a, group, "Polyline", null);
                                break;
                            case "polygon":
                                parseObjects.ParsePolygon(screenFT, a, group, "Polygon", null);
                                break;
                            case "freehand":
                                parseObjects.ParseFreehand(screenFT, a, group, "Freehand", null);
                                break;
                            case "arc":
                                parseObjects.ParseArc(screenFT, a, group, "Arc", null);
                                break;
                            case "wedge":
                                parseObjects.ParseWedge(screenFT, a, group, "Wedge", null);
                                break;
                            case "panel":
                                parseObjects.ParsePanel(screenFT, a, group, "Panel", null);
                                break;
                            case "text":
                                parseObjects.ParseText(screenFT, a, group, "Text", null);
                                break;
                            case "image":
                                parseObjects.ParseScreenImage(screenFT, a, group, "Image", null);
                                break;
                            case "stringDisplay":
                                parseObjects.ParseStringDisplay(screenFT, a, group, "StringDisplay", null);
                                break;
                            case "numericDisplay":
                                parseObjects.ParseNumericDisplay(screenFT, a, group, "NumericDisplay", null);
                                break;
                            case "stringInput":
                                parseObjects.ParseStringInput(screenFT, a, group, "StringInput", null);
                                break;
                            case "stringInputEnable":
                                parseObjects.ParseStringInputEnable(screenFT, a, group, "StringInputEnable", null);
                                break;
                            case "numericInput":
                                parseObjects.ParseNumericInput(screenFT, a, group, "NumericInput", null);
                                break;
                            case "numericInputEnable":
                                parseObjects.ParseNumericInputEnable(screenFT, a, group, "NumericInputEnable", null);
                                break;
                            case "interlockedButton":
                                parseObjects.ParseInterlockedButton(screenFT, a, group, "InterlockedButton", null);
                                break;
                            case "rampButton":
                                parseObjects.ParseRampButton(screenFT, a, group, "RampButton", null);
                                break;
                            case "barGraph":
                                parseObjects.ParseBarGraph(screenFT, a, group, "BarGraph", null);
                                break;
                            case "gauge":
                                parseObjects.ParseGauge(screenFT, a, group, "Gauge", null);
                                break;
                            case "timeAndDateDisplay":
                                parseObjects.ParseTimeAndDateDisplay(screenFT, a, group, "TimeAndDateDisplay", null);
                                break;
                            case "momentaryButton":
                                parseObjects.ParseMomentaryButton(screenFT, a, group, "MomentaryButton", null);
                                break;
                            case "maintainedButton":
                                parseObjects.ParseMaintainedButton(screenFT, a, group, "MaintainedButton", null);
                                break;
                            case "latchedButton":
                                parseObjects.ParseLatchedButton(screenFT, a, group, "LatchedButton", null);
                                break;
                            case "multistateButton":
                                parseObjects.ParseMultistateButton(screenFT, a, group, "MultistateButton", null);
                                break;
                            case "multistateIndicator":
                                parseObjects.ParseMultistateIndicator(screenFT, a, group, "MultistateIndicator", null);
                                break;
                            case "shutdownButton":
                                parseObjects.ParseShutdownButton(screenFT, a, group, "ShutdownButton", null);
                                break;
                            case "backspaceKey":
                                // All ten navigation-key elements share the type name KeyButton
                                // and differ only in the parser method called.
                                parseObjects.ParseBackspaceKeyButton(screenFT, a, group, "KeyButton", null);
                                break;
                            case "endKey":
                                parseObjects.ParseEndKeyButton(screenFT, a, group, "KeyButton", null);
                                break;
                            case "enterKey":
                                parseObjects.ParseEnterKeyButton(screenFT, a, group, "KeyButton", null);
                                break;
                            case "homeKey":
                                parseObjects.ParseHomeKeyButton(screenFT, a, group, "KeyButton", null);
                                break;
                            case "moveLeftKey":
                                parseObjects.ParseMoveLeftKeyButton(screenFT, a, group, "KeyButton", null);
                                break;
                            case "moveRightKey":
                                parseObjects.ParseMoveRightKeyButton(screenFT, a, group, "KeyButton", null);
                                break;
                            case "moveDownKey":
                                parseObjects.ParseMoveDownKeyButton(screenFT, a, group, "KeyButton", null);
                                break;
                            case "moveUpKey":
                                parseObjects.ParseMoveUpKeyButton(screenFT, a, group, "KeyButton", null);
                                break;
                            case "pageDownKey":
                                parseObjects.ParsePageDownKeyButton(screenFT, a, group, "KeyButton", null);
                                break;
                            case "pageUpKey":
                                parseObjects.ParsePageUpKeyButton(screenFT, a, group, "KeyButton", null);
                                break;
                            case "button":
                                parseObjects.ParseButton(screenFT, a, group, "Button", null);
                                break;
                            case "gotoButton":
                                parseObjects.ParseGotoButton(screenFT, a, group, "GotoButton", null);
                                break;
                            case "closeButton":
                                parseObjects.ParseCloseButton(screenFT, a, group, "CloseButton", null);
                                break;
                            case "returnToButton":
                                parseObjects.ParseReturnToButton(screenFT, a, group, "ReturnToButton", null);
                                break;
                            case "displayPrintButton":
                                parseObjects.ParsePrintButton(screenFT, a, group, "PrintButton", null);
                                break;
                            case "scale":
                                parseObjects.ParseScale(screenFT, a, group, "Scale", null);
                                break;
                            case "group":
                                // Groups are the only case that passes an extra false argument.
                                parseObjects.ParseGroup(screenFT, a, group, "Group", false, null);
                                break;
                        }
                    }
                }
                catch
                {
                    // An exception from any element ends the loop for this screen, so later
                    // elements of the file are not parsed; the screen is still added below.
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Parse Objects", "Failed to parse object", "");
                }
  
                //add the screen to the list of screens
                factTalkApp.screenListFT.Add(screenFT);
            }
        }
        #endregion

        #region Parse Alarm File
        /// <summary>
        /// Parse the .xml or .csv file that contains all the configurations of the alarms of the application.
        /// </summary>
        /// <param name="sPathAlarmFT"> The path of the alarm file</param>
        public void ParseAlarmFile(string sPathAlarmFT)
        {
            // A new AlarmFT is built on every call and assigned to the model at the end, so a
            // second call replaces the first result rather than merging with it.
            AlarmFT alarmFT = new AlarmFT();
            
            // If it's an XML alarm file
            if (Path.GetExtension(sPathAlarmFT).Equals(".xml"))
            {
                // The extension check above is case-sensitive, so only .xml takes this branch, and
                // anything else, including .XML, is read as CSV. Load errors in this branch are
                // not caught and reach the caller.
                XmlDocument xmlAlarmFT = new XmlDocument();
                xmlAlarmFT.Load(sPathAlarmFT);
                // Each alarm element writes the same fields of the single AlarmFT, so with several
                // alarm elements the attributes of the last one remain.
                XmlNodeList nodeList = xmlAlarmFT.SelectNodes("//alarms/alarm");
                foreach (XmlElement a in nodeList)
                {
                    // Attribute names in the XML are hyphenated forms of the field names; a
                    // missing attribute becomes an empty string.
                    alarmFT.historySize = a.GetAttribute("history-size");
                    alarmFT.displayName = a.GetAttribute("display-name");
                    alarmFT.holdTime = a.GetAttribute("hold-time");
                    alarmFT.maxUpdateRate = a.GetAttribute("max-update-rate");
                    alarmFT.embeddedServerUpdateRate = a.GetAttribute("embedded-server-update-rate");
                    alarmFT.silenceTag = a.GetAttribute("silence-tag");
                    alarmFT.remoteSilenceExp = a.GetAttribute("remote-silence-exp");
                    alarmFT.remoteAckAllExp = a.GetAttribute("remote-ack-all-exp");
                    alarmFT.statusResetTag = a.GetAttribute("status-reset-tag");
                    alarmFT.remoteStatusReseteExp = a.GetAttribute("remote-status-reset-exp");
                    alarmFT.closeDisplayTag = a.GetAttribute("close-display-tag");
                    alarmFT.RemoteCloseDisplayExp = a.GetAttribute("remote-close-display-exp");

                    //Get the triggers
                    nodeList = a.SelectNodes("//alarms/alarm/triggers/trigger");
                    // The path begins with //, so the search starts from the document root; each
                    // trigger element found becomes one Trigger, added in document order.
                    foreach (XmlElement b in nodeList)
                    {
                        // Create an instance for the class Trigger to set the trigger attributes 
                        Trigger trigFT = new Trigger();

                        // Set the trigger attributes
                        trigFT.id = b.GetAttribute("id");
                        trigFT.type = b.GetAttribute("type");
                        trigFT.ackAllValue = b.GetAttribute("ack-all-value");
                        trigFT.useAckAll = b.GetAttribute("use-ack-all");
                        trigFT.ackTag = b.GetAttribute("ack-tag");
                        trigFT.exp = b.GetAttribute("exp");
                        trigFT.messageTag = b.GetAttribute("message-tag");
                        trigFT.messageHandshakeExp = b.GetAttribute("message-handshake-exp");
                        trigFT.messageNotificationTag = b.GetAttribute("message-notification-tag");
                        trigFT.remoteAckExp = b.GetAttribute("remote-ack-exp");
                        trigFT.remoteAckHandshakeTag = b.GetAttribute("remote-ack-handshake-tag");
                        trigFT.label = b.GetAttribute("label");
                        trigFT.handshakeTag = b.GetAttribute("handshake-tag");
                        // Add trigger to triggers list
                        alarmFT.Triggers.Add(trigFT);
                    }
                    //Get the messages
                    nodeList = a.SelectNodes("//alarms/alarm/messages/message");
                    // Same search from the document root for message elements, each becoming one
                    // Message in document order.
                    foreach (XmlElement c in nodeList)
                    {
                        //Create an instance for the class Message to set the messages attributes
                        Message messageFT = new Message();

                        //Set the attributes
                        messageFT.id = c.GetAttribute("id");
                        messageFT.triggerValue = c.GetAttribute("trigger-value");
                        messageFT.trigger = c.GetAttribute("trigger");
                        messageFT.backColor = c.GetAttribute("backcolor");
                        messageFT.foreColor = c.GetAttribute("forecolor");
                        messageFT.audio = c.GetAttribute("audio");
                        messageFT.display = c.GetAttribute("display");
                        messageFT.print = c.GetAttribute("print");
                        messageFT.messageToTag = c.GetAttribute("message-to-tag");
                        messageFT.text = c.GetAttribute("text");

                        //Add to messages list
                        alarmFT.Messages.Add(messageFT);

                    }
                }
            }
            else // If it's a CSV alarm file
            {
                //open alarm's csv file
                System.IO.StreamReader sr = null;
                // As with the tag file, an unopenable file is logged and leaves sr null; the empty
                // AlarmFT is still assigned to the model below.
                try
                {
                    sr = new System.IO.StreamReader(sPathAlarmFT);
                }
                catch (Exception e)
                {
                    FtGlobal.Log(Path.GetFileName(sPathAlarmFT), "ParseAlarmFile", e.Message, "");
                }

                string[] lineSplitted = null;
                string line = null;

                if (sr != null)
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        //ignore the params in the first lines
                        if (line.Length > 0 && !line.StartsWith(";"))
                        {
                            // Only empty lines and lines starting with ; are skipped, so every
                            // other row, including any header row, is treated as an alarm row.
                            lineSplitted = FtGlobal.SplitCsvLine(line).ToArray();

                            // Quotes are stripped after splitting, as in the tag file.
                            for (int j = 0; j < lineSplitted.Length; j++)
                            {
                                lineSplitted[j] = lineSplitted[j].Replace("\"", "");
                            }

                            // Each row is read inside one try: a row with too few columns throws
                            // before its Add call and is dropped without a log entry, unlike the
                            // tag file, where short rows are still added.
                            try
                            {
                                // Column 0 chooses the kind of alarm: exactly A gives an analog
                                // alarm, and any other value gives a digital alarm.
                                if (lineSplitted[0].Equals("A"))
                                {
                                    AnalogAlarms alarmAn = new AnalogAlarms();

                                    // Columns 0 to 15 hold the per-tag settings of an analog
                                    // alarm; the eight threshold groups follow.
                                    alarmAn.analogOrDigital = lineSplitted[0];
                                    alarmAn.tagName = lineSplitted[1];
                                    alarmAn.handShakeTagName = lineSplitted[2];
                                    alarmAn.handShakeAutoReset = lineSplitted[3];
                                    alarmAn.ackTagName = lineSplitted[4];
                                    alarmAn.ackAutoReset = lineSplitted[5];
                                    alarmAn.deadBandValue = lineSplitted[6];
                                    alarmAn.deadBandType = lineSplitted[7];
                                    alarmAn.outOfAlarmLabel = lineSplitted[8];
                                    alarmAn.alarmIdentification = lineSplitted[9];
                                    alarmAn.ackFileMsg = lineSplitted[10];
                                    alarmAn.ackPrinterMessage = lineSplitted[11];
                                    alarmAn.ackMessageSource = lineSplitted[12];
                                    alarmAn.outOfAlmFileMsg = lineSplitted[13];
                                    alarmAn.outOfAlmPrinterMsg = lineSplitted[14];
                                    alarmAn.outOfAlmMessageSource = lineSplitted[15];

                                    // Threshold k occupies columns 16 + 8k to 23 + 8k, in the
                                    // order type, threshold, label, message source, file message,
                                    // printer message, direction, severity. Example: threshold 3
                                    // starts at column 40, and its severity is column 47. A full
                                    // analog row therefore needs 80 columns.
                                    alarmAn.thresholds[0].type = lineSplitted[16];
                                    alarmAn.thresholds[0].threshold = lineSplitted[17];
                                    alarmAn.thresholds[0].label = lineSplitted[18];
                                    alarmAn.thresholds[0].messageSource = lineSplitted[19];
                                    alarmAn.thresholds[0].fileMsg = lineSplitted[20];
                                    alarmAn.thresholds[0].printerMsg = lineSplitted[21];
                                    alarmAn.thresholds[0].direction = lineSplitted[22];
                                    // An empty severity defaults to 9; the same rule is applied to
                                    // each of the eight thresholds.
                                    alarmAn.thresholds[0].severity = (lineSplitted[23] == "") ? "9" : lineSplitted[23];

                                    alarmAn.thresholds[1].type = lineSplitted[24];
                                    alarmAn.thresholds[1].threshold = lineSplitted[25];
                                    alarmAn.thresholds[1].label = lineSplitted[26];
                                    alarmAn.thresholds[1].messageSource = lineSplitted[27];
                                    alarmAn.thresholds[1].fileMsg = lineSplitted[28];
                                    alarmAn.thresholds[1].printerMsg = lineSplitted[29];
                                    alarmAn.thresholds[1].direction = lineSplitted[30];
                                    alarmAn.thresholds[1].severity = (lineSplitted[31] == "") ? "9" : lineSplitted[31];

                                    alarmAn.thresholds[2].type = lineSplitted[32];
                                    alarmAn.thresholds[2].threshold = lineSplitted[33];
                                    alarmAn.thresholds[2].label = lineSplitted[34];
                                    alarmAn.thresholds[2].messageSource = lineSplitted[35];
                                    alarmAn.thresholds[2].fileMsg = lineSplitted[36];
                                    alarmAn.thresholds[2].printerMsg = lineSplitted[37];
                                    alarmAn.thresholds[2].direction = lineSplitted[38];
                                    alarmAn.thresholds[2].severity = (lineSplitted[39] == "") ? "9" : lineSplitted[39];

                                    alarmAn.thresholds[3].type = lineSplitted[40];
                                    alarmAn.thresholds[3].threshold = lineSplitted[41];
                                    alarmAn.thresholds[3].label = lineSplitted[42];
                                    alarmAn.thresholds[3].messageSource = lineSplitted[43];
                                    alarmAn.thresholds[3].fileMsg = lineSplitted[44];
                                    alarmAn.thresholds[3].printerMsg = lineSplitted[45];
                                    alarmAn.thresholds[3].direction = lineSplitted[46];
                                    alarmAn.thresholds[3].severity = (lineSplitted[47] == "") ? "9" : lineSplitted[47];

                                    alarmAn.thresholds[4].type = lineSplitted[48];
                                    alarmAn.thresholds[4].threshold = lineSplitted[49];
                                    alarmAn.thresholds[4].label = lineSplitted[50];
                                    alarmAn.thresholds[4].messageSource = lineSplitted[51];
                                    alarmAn.thresholds[4].fileMsg = lineSplitted[52];
                                    alarmAn.thresholds[4].printerMsg = lineSplitted[53];
                                    alarmAn.thresholds[4].direction = lineSplitted[54];
                                    alarmAn.thresholds[4].severity = (lineSplitted[55] == "") ? "9" : lineSplitted[55];

                                    alarmAn.thresholds[5].type = lineSplitted[56];
                                    alarmAn.thresholds[5].threshold = lineSplitted[57];
                                    alarmAn.thresholds[5].label = lineSplitted[58];
                                    alarmAn.thresholds[5].messageSource = lineSplitted[59];
                                    alarmAn.thresholds[5].fileMsg = lineSplitted[60];
                                    alarmAn.thresholds[5].printerMsg = lineSplitted[61];
                                    alarmAn.thresholds[5].direction = lineSplitted[62];
                                    alarmAn.thresholds[5].severity = (lineSplitted[63] == "") ? "9" : lineSplitted[63];

                                    alarmAn.thresholds[6].type = lineSplitted[64];
                                    alarmAn.thresholds[6].threshold = lineSplitted[65];
                                    alarmAn.thresholds[6].label = lineSplitted[66];
                                    alarmAn.thresholds[6].messageSource = lineSplitted[67];
                                    alarmAn.thresholds[6].fileMsg = lineSplitted[68];
                                    alarmAn.thresholds[6].printerMsg = lineSplitted[69];
                                    alarmAn.thresholds[6].direction = lineSplitted[70];
                                    alarmAn.thresholds[6].severity = (lineSplitted[71] == "") ? "9" : lineSplitted[71];

                                    alarmAn.thresholds[7].type = lineSplitted[72];
                                    alarmAn.thresholds[7].threshold = lineSplitted[73];
                                    alarmAn.thresholds[7].label = lineSplitted[74];
                                    alarmAn.thresholds[7].messageSource = lineSplitted[75];
                                    alarmAn.thresholds[7].fileMsg = lineSplitted[76];
                                    alarmAn.thresholds[7].printerMsg = lineSplitted[77];
                                    alarmAn.thresholds[7].direction = lineSplitted[78];
                                    alarmAn.thresholds[7].severity = (lineSplitted[79] == "") ? "9" : lineSplitted[79];

                                    // Added only after all eight thresholds were read, so rows
                                    // shorter than 80 columns never reach the list.
                                    alarmFT.analogAlarms.Add(alarmAn);
                                }
                                else
                                {
                                    DigitalAlarms alarmDig;
                                    alarmDig = new DigitalAlarms();

                                    // Digital rows use a different column order from analog rows,
                                    // and column 0 is not copied, so analogOrDigital stays null
                                    // for them. Twenty columns, 0 to 19, are needed.
                                    alarmDig.tagName = lineSplitted[1];
                                    alarmDig.type = lineSplitted[2];
                                    alarmDig.label = lineSplitted[3];
                                    alarmDig.severity = lineSplitted[4];
                                    alarmDig.messageSource = lineSplitted[5];
                                    alarmDig.fileMsg = lineSplitted[6];
                                    alarmDig.printerMsg = lineSplitted[7];
                                    alarmDig.outOfAlmMsgSource = lineSplitted[8];
                                    alarmDig.outOfAlmFileMsg = lineSplitted[9];
                                    alarmDig.outOfAlmPrinterMsg = lineSplitted[10];
                                    alarmDig.ackMessageSource = lineSplitted[11];
                                    alarmDig.ackFileMsg = lineSplitted[12];
                                    alarmDig.ackPrinterMessage = lineSplitted[13];
                                    alarmDig.alarmIdentify = lineSplitted[14];
                                    alarmDig.outOfAlarmLabel = lineSplitted[15];
                                    alarmDig.ackTagName = lineSplitted[16];
                                    alarmDig.ackAutoReset = lineSplitted[17];
                                    alarmDig.handShakeTagName = lineSplitted[18];
                                    alarmDig.handShakeAutoReset = lineSplitted[19];

                                    // Reached only when all twenty columns were present.
                                    alarmFT.digitalAlarms.Add(alarmDig);
                                }
                            }
                            catch
                            { 
                            }
                        }
                    }
                    //close file
                    sr.Close();
                    sr.Dispose();
                }
            }
            // Assigned for both XML and CSV input, and also when the CSV file could not be opened,
            // in which case the model gets an empty AlarmFT.
            factTalkApp.alarmFT = alarmFT;
        }
        #endregion

        #region Parse Driver File
        /// <summary>
        /// Parse a device csv file, create a DriverFT object and add it to the driverList.
        /// </summary>
        public void ParseDriverFile()
        {
            //open device's csv file
            System.IO.StreamReader sr = null;
            // The path is fixed, relative to FtGlobal.pathOutXMLs; an open failure is logged with
            // the full path and no devices are added.
            try
            {
                sr = new System.IO.StreamReader(FtGlobal.pathOutXMLs + "Drivers\\DevicesConf.txt");
            }
            catch (Exception e)
            {
                FtGlobal.Log(FtGlobal.pathOutXMLs + "Drivers\\DevicesConf.txt", "ParseDriverFile", e.Message, "");
            }

            string[] lineSplitted = null;
            string line;

            if (sr != null)
            {
                // One DriverFT per accepted line, in file order.
                while ((line = sr.ReadLine()) != null)
                {
                    //ignore the params in the first lines
                    line = line.Replace("\0", "");
                    // Null characters were stripped just above, so they neither make a line count
                    // as non-empty nor hide a leading //; empty lines and lines starting with //
                    // are skipped.
                    if (line.Length > 0 && !line.StartsWith("//"))
                    {
                        // Every semicolon is removed before splitting, including any inside a
                        // field's value; the split itself is done by FtGlobal.SplitCsvLine.
                        line = line.Replace(";", "");
                        lineSplitted = FtGlobal.SplitCsvLine(line).ToArray();
                        DriverFT driver = new DriverFT();
                        // Columns 0 to 2 are read as device name, driver type and station.
                        try
                        {
                            driver.deviceName = lineSplitted[0];
                            driver.driverType = lineSplitted[1];
                            driver.station = lineSplitted[2];

                            // Set only when the line had at least three columns; for shorter lines
                            // the index error is swallowed and the field keeps its default of
                            // false anyway.
                            driver.wasSpecifiedByCustomer = false;

                        }
                        catch
                        {
                        }
                        // Added outside the try, so a short line still produces a device holding
                        // the fields read before the error, with the rest null.
                        factTalkApp.devicesListFT.Add(driver);
                    }
                }
                //close file
                sr.Close();
                sr.Dispose();
            }
        }
        #endregion
    }
}
