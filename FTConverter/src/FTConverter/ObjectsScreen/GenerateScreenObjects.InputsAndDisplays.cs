/*
 * Converts parsed screen elements (text, images, numeric displays, string and numeric inputs, and
 * local message displays) into the target screen object model. Each method fills an object that
 * the caller has already created and passes by ref, and casts it to the subtype it expects:
 * TextType, LinkedPictureType, TextBoxType or SmartMessageType. The methods share one pattern.
 * They turn top, left, width and height into top, left, bottom and right edges, then fill border,
 * background, font, alignment and type-specific properties. The two text-based methods also fill a
 * six-slot animation array through the shared GenerateScreenAnimation helpers. Any exception
 * inside a method, including a failed cast, is logged with FtGlobal.currentFileGenerating and the
 * element's name, and the caller's reference becomes null, so callers must check for null before
 * using the result.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        /// <summary>
        /// Builds a text object from a parsed text element, including elements whose typeObject
        /// marks them as input-enabled string or numeric fields. The caller must pass a TextType,
        /// because alignment and caption are set through that cast.
        /// </summary>
        public void GenerateTextInput(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Text text)
        {
            try
            {
                // The border is created first because its Width is read back further down, when
                // input-enabled text is shifted right.
                ObjectsList.Item = new BorderType();

                ((BorderType)ObjectsList.Item).StyleSpecified = true;
                ((BorderType)ObjectsList.Item).Width = "2";
                ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.NoLine;

                //Posicion
                ObjectsList.Position = new PositionType();

                // TryParse leaves a variable at 0 when a value is missing or unparsable, so a bad
                // coordinate moves or shrinks the object instead of aborting it. Example: top
                // "10", height "20", left "5", width "abc" give top 10, bottom 30, left 5, right
                // 5.
                int top, height, left, width;
                int.TryParse(text.top, out top);
                int.TryParse(text.height, out height);
                int.TryParse(text.left, out left);
                int.TryParse(text.width, out width);

                ObjectsList.Position.top = top.ToString();
                ObjectsList.Position.left = left.ToString();
                ObjectsList.Position.bottom = (top + height).ToString();
                ObjectsList.Position.right = (left + width).ToString();

                //centra el texto del SE
                if (text.typeObject.Equals("StringInputEnable") || text.typeObject.Equals("NumericInputEnable"))
                {
                    // Places the text near the vertical middle using top plus half the height
                    // (integer division) minus the font size. Example: top 100, height 41,
                    // fontSize 12 give 100 + 20 - 12 = 108. The size goes through int.Parse here,
                    // so an empty or fractional size such as "10.5" throws and the whole object is
                    // nulled, unlike the size handling further down.
                    ObjectsList.Position.top = (top + (height / 2) - int.Parse(text.fontSize)).ToString();
                    // Forcing middleLeft makes the alignment switch below pick Left for every
                    // input-enabled text, whatever alignment the element had.
                    text.alignment = "middleLeft";
                    // Shifts the text right by the border width set above, which is 2, so a left
                    // of 50 becomes 52.
                    ObjectsList.Position.left = (left + int.Parse(((BorderType)ObjectsList.Item).Width)).ToString();
                }

                //Background
                ObjectsList.Background = new ColorExType();
                // This is an exact, case-sensitive comparison; any other value, including null,
                // takes the solid branch.
                if (text.backStyle == "transparent")
                    ObjectsList.Background.Style = ColorExTypeStyle.None;
                else
                {
                    ObjectsList.Background.Color = new ColorType();

                    ObjectsList.Background.Style = ColorExTypeStyle.Solid;

                    Color colorFont;

                    // A value starting with "#" is read as an HTML hex color and anything else as
                    // a color name; Color.FromName gives all-zero components for an unknown name,
                    // so such a background comes out black. Only R, G and B are copied and alpha
                    // is dropped. A null backColor makes StartsWith throw, which nulls the object.
                    if (text.backColor.StartsWith("#"))
                        colorFont = ColorTranslator.FromHtml(text.backColor);
                    else
                        colorFont = Color.FromName(text.backColor);

                    ObjectsList.Background.Color.r = colorFont.R.ToString();
                    ObjectsList.Background.Color.g = colorFont.G.ToString();
                    ObjectsList.Background.Color.b = colorFont.B.ToString();
                }

                //Font
                ObjectsList.Font = new FontType();
                ObjectsList.Font.FontColor = new ColorType();
                ObjectsList.Font.Name = text.fontFamily;
                // Bold and italic count only when exactly "true". FontStyle is a flags enum, so
                // ToString writes "Bold, Italic", "Bold", "Italic" or "Regular".
                if (text.bold == "true")
                {
                    if (text.italic == "true")
                        ObjectsList.Font.Style = (FontStyle.Bold | FontStyle.Italic).ToString();
                    else
                        ObjectsList.Font.Style = FontStyle.Bold.ToString();
                }
                else
                {
                    ObjectsList.Font.Style = (text.italic == "true" ? FontStyle.Italic : FontStyle.Regular).ToString();
                }
                // The Specified flag marks the character set of 0 as present so the serializer
                // writes it out.
                ObjectsList.Font.GdiCharSetSpecified = true;
                ObjectsList.Font.GdiCharSet = 0;

                // An empty size falls back to 10 points. Otherwise the size is parsed as an
                // invariant-culture decimal and truncated, so "10.75" becomes "10". A null size is
                // not covered, because calling Equals on null throws.
                if (text.fontSize.Equals(""))
                    ObjectsList.Font.SizeInPoints = "10";
                else
                    ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(text.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();

                Color color;

                // The text color follows the same rule as the background: hex when it starts with
                // "#", otherwise a color name, with only RGB kept.
                if (text.foreColor.StartsWith("#"))
                    color = ColorTranslator.FromHtml(text.foreColor);
                else
                    color = Color.FromName(text.foreColor);

                ObjectsList.Font.FontColor.r = color.R.ToString();
                ObjectsList.Font.FontColor.g = color.G.ToString();
                ObjectsList.Font.FontColor.b = color.B.ToString();

                ((TextType)ObjectsList).AlignSpecified = true;

                // Only the three middle values are recognized; top and bottom variants and any
                // other value fall to Left.
                switch (text.alignment)
                {
                    case "middleCenter":
                        ((TextType)ObjectsList).Align = AlignHorizontalType.Center;
                        break;
                    case "middleRight":
                        ((TextType)ObjectsList).Align = AlignHorizontalType.Right;
                        break;
                    case "middleLeft":
                        ((TextType)ObjectsList).Align = AlignHorizontalType.Left;
                        break;
                    default:
                        ((TextType)ObjectsList).Align = AlignHorizontalType.Left;
                        break;
                }

                // Translate is set together with its Specified flag so the value is serialized.
                ObjectsList.TranslateSpecified = true;
                ObjectsList.Translate = true;

                //Animations

                ObjectsList.AnimationsList = new AnimationBase[6];
                // Each animation kind has a fixed slot: 0 for color, 1 for visibility, position or
                // slider, 2 for width or height, and 5 for the text data link. Slots 3 and 4 are
                // not filled here. Each helper receives its slot by ref, and the color helper also
                // receives the object being built.
                if (text.animations.animateColor != null)
                    GenerateScreenAnimationColors(ref ObjectsList.AnimationsList[0], text, facTalkParser, ObjectsList);
                if (text.animations.animateVisibility != null || text.animations.animateHorizontalPosition != null || text.animations.animateVerticalPosition != null || text.animations.animateHorizontalSlider != null || text.animations.animateVerticalSlider != null)
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], text, facTalkParser);
                if (text.animations.animateWidth != null)
                    GenerateScreenAnimationWidth(ref ObjectsList.AnimationsList[2], text, facTalkParser);
                // Width and height both target slot 2, so when an element has both, the height
                // helper runs second on that same slot.
                if (text.animations.animateHeight != null)
                    GenerateScreenAnimationHeight(ref ObjectsList.AnimationsList[2], text, facTalkParser);

                // The text data link helper runs for every element, whatever animations it
                // declares.
                GenerateScreenAnimationTextDataLink(ref ObjectsList.AnimationsList[5], text, facTalkParser);

                ((TextType)ObjectsList).Caption = text.caption;
            }
            catch
            {
                // Setting the ref to null is how failure reaches the caller; everything already
                // assigned on the discarded object is lost.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Text Input", "Invalid attribute", text.name);
                ObjectsList = null;
            }
        }

        /// <summary>
        /// Builds a linked picture from an image element, positioned by the element's bounds. When
        /// an image folder is configured, the picture name is resolved against the files in that
        /// folder. ObjectsList must be a LinkedPictureType.
        /// </summary>
        public void GenerateScreenImage(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Image image)
        {
            try
            {
                //Posicion
                ObjectsList.Position = new PositionType();
                // Same edge conversion as for text: a failed parse yields 0, and bottom and right
                // are top plus height and left plus width.
                int top, height, left, width;
                int.TryParse(image.top, out top);
                int.TryParse(image.height, out height);
                int.TryParse(image.left, out left);
                int.TryParse(image.width, out width);
                ObjectsList.Position.top = top.ToString();
                ObjectsList.Position.left = left.ToString();
                ObjectsList.Position.bottom = (top + height).ToString();
                ObjectsList.Position.right = (left + width).ToString();

                //Transparent
                ((LinkedPictureType)ObjectsList).TransparentColorSpecified = true;
                // "transparent" maps to the Tracker transparency value and anything else turns
                // transparency off; TransparentColorSpecified is true in both cases.
                if (image.imageBackStyle == "transparent")
                    ((LinkedPictureType)ObjectsList).TransparentColor = LinkedPictureTypeTransparentColor.Tracker;
                else
                    ((LinkedPictureType)ObjectsList).TransparentColor = LinkedPictureTypeTransparentColor.None;

                //Image


                if (FtGlobal.pathImages != string.Empty)
                {
                    // When FtGlobal.pathImages is empty there is no lookup and PicturePath stays
                    // unset. If the folder does not exist, Directory.GetFiles throws, which lands
                    // in the catch and nulls the image.
                    string[] Root = Directory.GetFiles(FtGlobal.pathImages);
                    
                    // imageName is overwritten inside the loop, so every file after a match is
                    // compared against the matched file name, extension included, not the original
                    // name. Example: with "tank" and the files "tank.bmp" then "tank.bmp.old", the
                    // result is "tank.bmp.old". The parsed element itself keeps the resolved name
                    // after the call. A null imageName makes IndexOf throw and nulls the image.
                    for (int i = 0; i < Root.Length; i++)
                    {
                        // The file name is matched case-insensitively
                        // against the image name as a substring. On a match, the image name is
                        // replaced by the real file name, extension included. The loop keeps
                        // going, so a later matching file replaces an earlier one. An empty image
                        // name never matches.
                        if (Path.GetFileName(Root[i]).IndexOf(image.imageName, StringComparison.OrdinalIgnoreCase) != -1 && !image.imageName.Equals(""))
                            image.imageName = Path.GetFileName(Root[i]);
                    }
                    ((LinkedPictureType)ObjectsList).PicturePath = image.imageName;
                }
            }
            catch
            {
                // A failure anywhere, including the folder scan, discards the picture.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Image", "Invalid attribute", image.name);
                ObjectsList = null;
            }
        }

        /// <summary>
        /// Builds a numeric display from a text element, which must be passed as a TextType. It
        /// works like the text builder but never centers the text or shifts it right, always gives
        /// a transparent background, and takes alignment from numericDisplaySE.justification.
        /// </summary>
        public void GenerateScreenNumericDisplaySE(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Text text)
        {
            try
            {
                //Posicion
                ObjectsList.Position = new PositionType();
                // Edges follow the same rule as the other builders, with a 0 for any value that
                // does not parse.
                int top, height, left, width;
                int.TryParse(text.top, out top);
                int.TryParse(text.height, out height);
                int.TryParse(text.left, out left);
                int.TryParse(text.width, out width);
                ObjectsList.Position.top = top.ToString();
                ObjectsList.Position.left = left.ToString();
                ObjectsList.Position.bottom = (top + height).ToString();
                ObjectsList.Position.right = (left + width).ToString();

                //Border
                ObjectsList.Item = new BorderType();

                ((BorderType)ObjectsList.Item).StyleSpecified = true;
                ((BorderType)ObjectsList.Item).Width = "2";
                ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.NoLine;

                //Background
                ObjectsList.Background = new ColorExType();
                // The background is always None; the element's backStyle and backColor are not
                // read.
                ObjectsList.Background.Style = ColorExTypeStyle.None;

                //Font
                ObjectsList.Font = new FontType();
                ObjectsList.Font.FontColor = new ColorType();
                // Font name, bold and italic are handled as in the text builder, producing "Bold,
                // Italic", "Bold", "Italic" or "Regular".
                ObjectsList.Font.Name = text.fontFamily;
                if (text.bold == "true")
                {
                    if (text.italic == "true")
                        ObjectsList.Font.Style = (FontStyle.Bold | FontStyle.Italic).ToString();
                    else
                        ObjectsList.Font.Style = FontStyle.Bold.ToString();
                }
                else
                {
                    ObjectsList.Font.Style = (text.italic == "true" ? FontStyle.Italic : FontStyle.Regular).ToString();
                }
                ObjectsList.Font.GdiCharSetSpecified = true;
                ObjectsList.Font.GdiCharSet = 0;

                // Same size rule: an empty size gives 10 points and a decimal size is truncated; a
                // null size throws.
                if (text.fontSize.Equals(""))
                    ObjectsList.Font.SizeInPoints = "10";
                else
                    ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(text.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();

                Color color;

                // The font color is read as hex or a color name, with unknown names giving black.
                if (text.foreColor.StartsWith("#"))
                    color = ColorTranslator.FromHtml(text.foreColor);
                else
                    color = Color.FromName(text.foreColor);

                ObjectsList.Font.FontColor.r = color.R.ToString();
                ObjectsList.Font.FontColor.g = color.G.ToString();
                ObjectsList.Font.FontColor.b = color.B.ToString();

                //Justification
                ((TextType)ObjectsList).AlignSpecified = true;
                // Justification uses lowercase single words, unlike the middle alignment names of
                // the text builder. Unknown values and a null string fall to Left, but a null
                // numericDisplaySE throws and nulls the object.
                switch (text.numericDisplaySE.justification)
                {
                    case "center":
                        ((TextType)ObjectsList).Align = AlignHorizontalType.Center;
                        break;
                    case "right":
                        ((TextType)ObjectsList).Align = AlignHorizontalType.Right;
                        break;
                    case "left":
                        ((TextType)ObjectsList).Align = AlignHorizontalType.Left;
                        break;
                    default:
                        ((TextType)ObjectsList).Align = AlignHorizontalType.Left;
                        break;
                }

                //Translate
                ObjectsList.TranslateSpecified = true;
                ObjectsList.Translate = true;

                //Animations

                ObjectsList.AnimationsList = new AnimationBase[6];
                // Uses the same fixed animation slot layout as the text builder, with width and
                // height sharing slot 2 and the data link always in slot 5.
                if (text.animations.animateColor != null)
                    GenerateScreenAnimationColors(ref ObjectsList.AnimationsList[0], text, facTalkParser, ObjectsList);
                if (text.animations.animateVisibility != null || text.animations.animateHorizontalPosition != null || text.animations.animateVerticalPosition != null || text.animations.animateHorizontalSlider != null || text.animations.animateVerticalSlider != null)
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], text, facTalkParser);
                if (text.animations.animateWidth != null)
                    GenerateScreenAnimationWidth(ref ObjectsList.AnimationsList[2], text, facTalkParser);
                if (text.animations.animateHeight != null)
                    GenerateScreenAnimationHeight(ref ObjectsList.AnimationsList[2], text, facTalkParser);

                // The caption is assigned only after the animations, so an exception in an
                // animation helper leaves it unset, though the object is nulled in that case
                // anyway.
                GenerateScreenAnimationTextDataLink(ref ObjectsList.AnimationsList[5], text, facTalkParser);

                ((TextType)ObjectsList).Caption = text.caption;
            }
            catch
            {
                // The log category names the numeric display, so failures can be told apart from
                // text input failures.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Numeric Display SE", "Invalid attribute", text.name);
                ObjectsList = null;
            }
        }

        /// <summary>
        /// Builds an input-enabled text box from a string input element, bound to the converted
        /// expression of its first connection. ObjectsList must be a TextBoxType.
        /// </summary>
        public void GenerateScreenStringInput(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.StringInput stringInput)
        {
            try
            {
                // Stores the element name in shared FtGlobal state before any conversion step
                // runs; the text, image and display builders do not set it.
                FtGlobal.currentObjectGenerating = stringInput.name;
                //Posicion
                ObjectsList.Position = new PositionType();
                // Edge conversion is the same as elsewhere, with unparsable values treated as 0.
                int top, height, left, width;
                int.TryParse(stringInput.top, out top);
                int.TryParse(stringInput.height, out height);
                int.TryParse(stringInput.left, out left);
                int.TryParse(stringInput.width, out width);

                ObjectsList.Position.top = top.ToString();
                ObjectsList.Position.left = left.ToString();
                ObjectsList.Position.bottom = (top + height).ToString();
                ObjectsList.Position.right = (left + width).ToString();

                //Font
                ObjectsList.Font = new FontType();
                ObjectsList.Font.FontColor = new ColorType();
                ObjectsList.Font.Name = stringInput.font.fontFamily;
                if (stringInput.font.bold == "true")
                {
                    if (stringInput.font.italic == "true")
                        ObjectsList.Font.Style = (FontStyle.Bold | FontStyle.Italic).ToString();
                    else
                        ObjectsList.Font.Style = FontStyle.Bold.ToString();
                }
                else
                {
                    ObjectsList.Font.Style = (stringInput.font.italic == "true" ? FontStyle.Italic : FontStyle.Regular).ToString();
                }
                // The font color is fixed to black and the element's own color is not read.
                // GdiCharSet is set without its Specified flag here, unlike in the text builders.
                ObjectsList.Font.FontColor.r = "0";
                ObjectsList.Font.FontColor.g = "0";
                ObjectsList.Font.FontColor.b = "0";
                ObjectsList.Font.GdiCharSet = 0;

                // There is no empty-size fallback here: an empty size makes Convert.ToDecimal
                // throw and nulls the whole box. A fractional size is truncated, so "9.5" gives
                // "9".
                ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(stringInput.font.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();

                ((TextBoxType)ObjectsList).InputEnabledSpecified = true;
                ((TextBoxType)ObjectsList).InputEnabled = true;

                // The inner catch means a missing connection list or connection does not discard
                // the box; it is produced with no Tag.
                try
                {
                    ((TextBoxType)ObjectsList).Tag = ConvertExpression(stringInput.connections.connection[0].expression, false, false);
                }
                catch
                {
                }

                ((TextBoxType)ObjectsList).Translate = true;
                ((TextBoxType)ObjectsList).EnableTranslation = true;
                ((TextBoxType)ObjectsList).EnableTranslationSpecified = true;
                ((TextBoxType)ObjectsList).FormatSpecified = true;
                ((TextBoxType)ObjectsList).Format = OutputFormatType.Auto;
                ((TextBoxType)ObjectsList).RTLSpecified = true;
                ((TextBoxType)ObjectsList).RTL = false;
            }
            catch
            {
                // Reached only by failures outside the guarded tag lookup, such as a bad font size
                // or a wrong subtype.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate String Input", "Invalid attribute", stringInput.name);
                ObjectsList = null;
            }
        }

        /// <summary>
        /// Builds a numeric text box from a numeric input element. The tag and limits come from its
        /// connections, and the output format from the element's format. ObjectsList must be a
        /// TextBoxType.
        /// </summary>
        public void GenerateScreenNumericInput(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.NumericInput numericInput)
        {
            try
            {
                // As in the string input builder, the element name goes into shared state before
                // anything else.
                FtGlobal.currentObjectGenerating = numericInput.name;
                //Posicion
                ObjectsList.Position = new PositionType();
                // Edges are computed the same way as the other builders, with 0 for unparsable
                // values.
                int top, height, left, width;
                int.TryParse(numericInput.top, out top);
                int.TryParse(numericInput.height, out height);
                int.TryParse(numericInput.left, out left);
                int.TryParse(numericInput.width, out width);

                ObjectsList.Position.top = top.ToString();
                ObjectsList.Position.left = left.ToString();
                ObjectsList.Position.bottom = (top + height).ToString();
                ObjectsList.Position.right = (left + width).ToString();

                //Font
                ObjectsList.Font = new FontType();
                ObjectsList.Font.FontColor = new ColorType();
                ObjectsList.Font.Name = numericInput.font.fontFamily;
                if (numericInput.font.bold == "true")
                {
                    if (numericInput.font.italic == "true")
                        ObjectsList.Font.Style = (FontStyle.Bold | FontStyle.Italic).ToString();
                    else
                        ObjectsList.Font.Style = FontStyle.Bold.ToString();
                }
                else
                {
                    ObjectsList.Font.Style = (numericInput.font.italic == "true" ? FontStyle.Italic : FontStyle.Regular).ToString();
                }
                // The font color is fixed to black, as in the string input.
                ObjectsList.Font.FontColor.r = "0";
                ObjectsList.Font.FontColor.g = "0";
                ObjectsList.Font.FontColor.b = "0";
                ObjectsList.Font.GdiCharSet = 0;

                // The size must be a parseable decimal; it is truncated to whole points, and an
                // empty value nulls the box.
                ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(numericInput.font.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();

                ((TextBoxType)ObjectsList).InputEnabledSpecified = true;
                ((TextBoxType)ObjectsList).InputEnabled = true;

                // Connections are read by position, not looked up by name. A leading "Value"
                // expects Minimum and Maximum at indexes 1 and 2, and a leading "Minimum" expects
                // the maximum at index 1; any other first name sets nothing. An index out of range
                // ends the block silently and keeps what was already assigned, for example the Tag
                // alone when only one connection exists.
                try
                {
                    switch (numericInput.connections.connection[0].name)
                    {
                        case "Value":
                            ((TextBoxType)ObjectsList).Tag = numericInput.connections.connection[0].expression;
                            if (numericInput.connections.connection[1].name.Equals("Minimum"))
                            {
                                ((TextBoxType)ObjectsList).Min = numericInput.connections.connection[1].expression;
                                ((TextBoxType)ObjectsList).Max = numericInput.connections.connection[2].expression;
                            }
                            break;
                        case "Minimum":
                            ((TextBoxType)ObjectsList).Min = numericInput.connections.connection[0].expression;
                            ((TextBoxType)ObjectsList).Max = numericInput.connections.connection[1].expression;
                            break;
                    }
                }
                catch
                {
                }

                ((TextBoxType)ObjectsList).RTLSpecified = true;
                ((TextBoxType)ObjectsList).RTL = false;

                ((TextBoxType)ObjectsList).Translate = true;
                ((TextBoxType)ObjectsList).EnableTranslation = true;
                ((TextBoxType)ObjectsList).EnableTranslationSpecified = true;
                ((TextBoxType)ObjectsList).FormatSpecified = true;
                // decimal, hexadecimal and binary map directly and keep the raw Tag; any other
                // format, octal included, becomes Auto.
                switch (numericInput.format)
                {
                    case "decimal":
                        ((TextBoxType)ObjectsList).Format = OutputFormatType.Decimal;
                        break;
                    case "hexadecimal":
                        ((TextBoxType)ObjectsList).Format = OutputFormatType.Hexadecimal;
                        break;
                    case "binary":
                        ((TextBoxType)ObjectsList).Format = OutputFormatType.Binary;
                        break;
                    default:
                        ((TextBoxType)ObjectsList).Format = OutputFormatType.Auto;
                        // Unless the format is octal or the Tag is empty, the Tag is wrapped in a
                        // Format call built from decimalPlaces and the converted expression.
                        // Example: decimalPlaces "2" and a converted expression E give
                        // Format("%.2f",E).
                        if (!numericInput.format.Equals("octal") && !((TextBoxType)ObjectsList).Tag.Equals(""))
                            ((TextBoxType)ObjectsList).Tag = "Format(\"%." + numericInput.decimalPlaces + "f\"," + ConvertExpression(((TextBoxType)ObjectsList).Tag, false, false) + ")";
                        break;
                }
            }
            catch
            {
                // A failure here, including one thrown by the Tag check in the format branch,
                // leaves the caller with null.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Numeric Input", "Invalid attribute", numericInput.name);
                ObjectsList = null;
            }
        }

        /// <summary>
        /// Builds a message display from a local message display element. It uses one message entry
        /// pointing at the element's message file and an integer read tag. ObjectsList must be a
        /// SmartMessageType.
        /// </summary>
        public void GenerateScreenLocalMessageDisplay(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.LocalMessageDisplay localMessageDisplay)
        {
            try
            {
                //Posicion
                ObjectsList.Position = new PositionType();
                // The same edge conversion applies, with any unparsable value taken as 0.
                int top, height, left, width;
                int.TryParse(localMessageDisplay.top, out top);
                int.TryParse(localMessageDisplay.height, out height);
                int.TryParse(localMessageDisplay.left, out left);
                int.TryParse(localMessageDisplay.width, out width);
                ObjectsList.Position.top = top.ToString();
                ObjectsList.Position.left = left.ToString();
                ObjectsList.Position.bottom = (top + height).ToString();
                ObjectsList.Position.right = (left + width).ToString();

                //Type
                ((SmartMessageType)ObjectsList).TypeSpecified = true;
                ((SmartMessageType)ObjectsList).Type = SmartMessageTypeType.MessageDisplay;
                ((SmartMessageType)ObjectsList).ValueTypeSpecified = true;
                ((SmartMessageType)ObjectsList).ValueType = SmartMessageTypeValueType.Integer;
                ((SmartMessageType)ObjectsList).SwitchEventSpecified = true;
                ((SmartMessageType)ObjectsList).SwitchEvent = SmartMessageTypeSwitchEvent.OnDown;

                //message 
                ((SmartMessageType)ObjectsList).Messages = new MessageType[1];
                ((SmartMessageType)ObjectsList).Messages[0] = new MessageType();
                ((SmartMessageType)ObjectsList).Messages[0].GraphicFile = localMessageDisplay.messageFile;

                //Align
                ((SmartMessageType)ObjectsList).AlignSpecified = true;
                // The nine top, middle and bottom names map one to one, with middle becoming
                // Center. There is no default branch, so an unrecognized value leaves Align
                // untouched while AlignSpecified is already true.
                switch (localMessageDisplay.alignment)
                {
                    case "topLeft":
                        ((SmartMessageType)ObjectsList).Align = AlignType.TopLeft;
                        break;
                    case "topCenter":
                        ((SmartMessageType)ObjectsList).Align = AlignType.TopCenter;
                        break;
                    case "topRight":
                        ((SmartMessageType)ObjectsList).Align = AlignType.TopRight;
                        break;
                    case "middleLeft":
                        ((SmartMessageType)ObjectsList).Align = AlignType.CenterLeft;
                        break;
                    case "middleCenter":
                        ((SmartMessageType)ObjectsList).Align = AlignType.Center;
                        break;
                    case "middleRight":
                        ((SmartMessageType)ObjectsList).Align = AlignType.CenterRight;
                        break;
                    case "bottomLeft":
                        ((SmartMessageType)ObjectsList).Align = AlignType.BottomLeft;
                        break;
                    case "bottomCenter":
                        ((SmartMessageType)ObjectsList).Align = AlignType.BottomCenter;
                        break;
                    case "bottomRight":
                        ((SmartMessageType)ObjectsList).Align = AlignType.BottomRight;
                        break;
                }

                //ReadTagExpression
                try
                {
                    ((SmartMessageType)ObjectsList).ReadTagExpression = localMessageDisplay.connections.connection[0].expression;
                }
                catch
                {
                }

                ((SmartMessageType)ObjectsList).ESignSpecified = true;
                ((SmartMessageType)ObjectsList).ESign = false;
                ((SmartMessageType)ObjectsList).HideBorderSpecified = true;
                ((SmartMessageType)ObjectsList).HideBorder = false;

                ((SmartMessageType)ObjectsList).BorderWeight = localMessageDisplay.panel.borderWidth;

                //Font
                ObjectsList.Font = new FontType();
                // The font is filled after the message settings; a null panel, read just before,
                // throws first and nulls the object.
                ObjectsList.Font.FontColor = new ColorType();
                ObjectsList.Font.Name = localMessageDisplay.font.fontFamily;
                if (localMessageDisplay.font.bold == "true")
                {
                    if (localMessageDisplay.font.italic == "true")
                        ObjectsList.Font.Style = (FontStyle.Bold | FontStyle.Italic).ToString();
                    else
                        ObjectsList.Font.Style = FontStyle.Bold.ToString();
                }
                else
                {
                    ObjectsList.Font.Style = (localMessageDisplay.font.italic == "true" ? FontStyle.Italic : FontStyle.Regular).ToString();
                }
                // The font color is fixed to black, as in the input boxes.
                ObjectsList.Font.FontColor.r = "0";
                ObjectsList.Font.FontColor.g = "0";
                ObjectsList.Font.FontColor.b = "0";
                ObjectsList.Font.GdiCharSet = 0;

                // The size must parse as a decimal and is truncated; an empty size throws and
                // discards the whole display.
                ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(localMessageDisplay.font.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();
            }
            catch
            {
                // All settings made above, including messages and alignment, are lost when this
                // handler nulls the reference.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Local Message Display", "Invalid attribute", localMessageDisplay.name);
                ObjectsList = null;
            }
        }

    }
}
