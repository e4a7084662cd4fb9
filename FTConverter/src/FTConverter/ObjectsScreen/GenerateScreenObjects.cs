/*
 * Converts parsed screen elements into the target's screen object model. One method handles
 * rectangle-like sources: rectangles, panels, numeric, string and time-and-date displays, and
 * numeric and string input fields. The other handles straight lines. Both take by ref a target
 * object that the caller has already created with the type their casts expect. They fill its
 * geometry, border or pen, background, caption, alignment and font from the source's string
 * attributes, then pass each animation to a GenerateScreenAnimation helper together with one slot
 * of a six-element AnimationsList. Every step runs inside one try block, so any exception logs the
 * source name through FtGlobal.Log and replaces the caller's reference with null.
 */
using System;
using System.Globalization;
using FTConverter;
using System.Drawing;

using FTConverter.ObjectsScreen;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        /// <summary>
        /// Fills ObjectsList from a Rectangle, Panel, NumericDisplay, StringDisplay,
        /// TimeAndDateDisplay, NumericInputEnable or StringInputEnable source. Any exception is
        /// logged and ObjectsList is set to null, so callers must check for null before using the
        /// result. The caption and alignment steps cast ObjectsList to RectangleType, so
        /// text-bearing types must arrive as that type.
        /// </summary>
        public void GenerateScreenRectangle(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, FTConverter.ScreenFT.Rectangle rectangles)
        {
            // top and left are written out directly, while heightGen and widthGen serve only to
            // compute the bottom and right edges.
            int top, topGen, left, leftGen, width, widthGen, height, heightGen;
            // Every conversion step, animations included, runs inside this single try block, so a
            // failure at any point drops the whole object rather than leaving a half-filled one.
            // The input-field caption steps and the StringDisplay caption step are the only ones
            // that catch their own failures.
            try
            {
                // The source name is stored in shared global state before any step can fail, so it
                // is already set when a later step or a helper called from here throws. The catch
                // below logs rectangles.name directly instead of reading it back.
                FtGlobal.currentObjectGenerating = rectangles.name;
                // A fresh PositionType replaces any position the target already held, and it must
                // exist before the edge values below are written into it.
                ObjectsList.Position = new PositionType();

                // TryParse leaves the value at 0 when parsing fails, so a missing or non-numeric
                // coordinate yields 0 rather than an exception.
                Int32.TryParse(rectangles.top, out top);
                Int32.TryParse(rectangles.height, out heightGen);
                Int32.TryParse(rectangles.left, out left);
                Int32.TryParse(rectangles.width, out widthGen);                
                //*******************************************************
                //  Desc: Position
                //*******************************************************
                ObjectsList.Position.top = top.ToString();
                // Writing the parsed integers rather than the source text normalises the output. A
                // source top of "abc" is written as "0", and " 12" with surrounding spaces is
                // written as "12".
                ObjectsList.Position.left = left.ToString();
                // The target stores edges, not a size. For example, top 10 with height 40 gives
                // bottom 50, and left 5 with width 100 gives right 105.
                ObjectsList.Position.bottom = (top + heightGen).ToString();
                ObjectsList.Position.right = (left + widthGen).ToString();


                //*******************************************************
                //  Desc: Stroke
                //*******************************************************
                ObjectsList.Item = new BorderType();
                ((BorderType)ObjectsList.Item).StyleSpecified = true;
                String penStyle;

                // Only "Rectangle" reads its own lineStyle. Every other type reads
                // panel.borderStyle, so a null panel throws here and the whole object is dropped.
                if (rectangles.typeObject.Equals("Rectangle"))
                    penStyle = rectangles.lineStyle;
                else
                    penStyle = rectangles.panel.borderStyle;

                // Matching is exact and case-sensitive, so a value such as "Dash" or "None" is not
                // recognised and ends in the solid-line default. A null penStyle matches no case
                // and also becomes a solid line.
                switch (penStyle)
                {
                    case "none":
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.NoLine;
                        break;
                    case "dash":
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.DashedLine;
                        break;
                    // The three 3D source styles map onto the target's 3D borders: "raised" to
                    // Raised, "inset" to Sunken and "raisedInset" to Etched.
                    case "raised":
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.Raised;
                        break;
                    case "inset":
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.Sunken;
                        break;
                    case "raisedInset":
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.Etched;
                        break;
                    // An empty style means the source had no line style, so no border is drawn.
                    // Any unrecognised value falls through to a solid line.
                    case "": // If LineStyle.Exists = False.
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.NoLine;
                        break;

                    default:
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.SolidLine;
                        break;
                }

                // In both branches the width is copied as text with no parsing, so a non-numeric
                // value reaches the target unchanged.
                if (rectangles.typeObject.Equals("Rectangle"))
                    ((BorderType)ObjectsList.Item).Width = rectangles.lineWidth;
                else
                {
                    // The default width of "2" applies only to non-Rectangle types whose panel is
                    // missing or has no border width. Rectangles copy lineWidth as is.
                    if (rectangles.panel != null && !rectangles.panel.borderWidth.Equals(""))
                        ((BorderType)ObjectsList.Item).Width = rectangles.panel.borderWidth;
                    else
                        ((BorderType)ObjectsList.Item).Width = "2";
                }

                String hColor;
                // The colour chosen here becomes the final border colour unless the
                // borderUsesBackColor check further down overwrites it with the background colour.
                // A null string throws at StartsWith and drops the object.
                if (rectangles.typeObject.Equals("Rectangle"))
                    hColor = rectangles.foreColor;
                else
                    hColor = rectangles.panel.borderColor;

                // oColor is reused for every colour in this method: border, background, gradient
                // end and font. Each step assigns it before reading it, except the
                // borderUsesBackColor copy, which relies on the background value still being held.
                Color oColor;

                // A value starting with "#" is parsed as an HTML hex colour. Anything else is
                // looked up as a known colour name. An unknown name gives a colour whose R, G and
                // B are all 0.
                if (hColor.StartsWith("#"))
                    oColor = ColorTranslator.FromHtml(hColor);
                else
                    oColor = Color.FromName(hColor);

                ((BorderType)ObjectsList.Item).Color = new ColorType();
                ((BorderType)ObjectsList.Item).Color.r = oColor.R.ToString();
                ((BorderType)ObjectsList.Item).Color.g = oColor.G.ToString();
                ((BorderType)ObjectsList.Item).Color.b = oColor.B.ToString();


                //*******************************************************
                //  Desc: Background
                //*******************************************************
                ObjectsList.Background = new ColorExType();
                // Background and its Color are always created, so every rectangle-like object
                // carries a background colour even when the style is transparent or unrecognised.
                ObjectsList.Background.Color = new ColorType();

                // A null backColor throws at StartsWith and the object is dropped.
                if (rectangles.backColor.StartsWith("#"))
                    oColor = ColorTranslator.FromHtml(rectangles.backColor);
                else
                    oColor = Color.FromName(rectangles.backColor);

                // Each channel is a byte written as a decimal string from 0 to 255, and alpha is
                // not carried over. For example, backColor "#FF8000" gives r "255", g "128" and b
                // "0".
                ObjectsList.Background.Color.r = oColor.R.ToString();
                ObjectsList.Background.Color.g = oColor.G.ToString();
                ObjectsList.Background.Color.b = oColor.B.ToString();

                // At this point oColor still holds the background colour. This copy must stay
                // before the gradient branch below, which overwrites oColor with the end colour. A
                // transparent background keeps the border colour read above.
                if (rectangles.borderUsesBackColor.Equals("true") && !rectangles.backStyle.Equals("transparent"))
                {
                    ((BorderType)ObjectsList.Item).Color.r = oColor.R.ToString();
                    ((BorderType)ObjectsList.Item).Color.g = oColor.G.ToString();
                    ((BorderType)ObjectsList.Item).Color.b = oColor.B.ToString();
                }

                // A backStyle not listed here leaves Background.Style unset, while the background
                // colour is still written.
                switch (rectangles.backStyle)
                {
                    case "solid":
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;
                    // Background.Color keeps backColor and End receives endColor, so a gradient
                    // object carries both colours. A null endColor throws and drops the object.
                    case "gradient":
                        //***************************************************
                        //  Desc: convert color to RGB
                        //***************************************************
                        if (rectangles.endColor.StartsWith("#"))
                            oColor = ColorTranslator.FromHtml(rectangles.endColor);
                        else
                            oColor = Color.FromName(rectangles.endColor);

                        // The end colour is written only for gradients. For other styles
                        // Background.End stays unset.
                        ObjectsList.Background.End = new ColorType();
                        ObjectsList.Background.End.r = oColor.R.ToString();
                        ObjectsList.Background.End.g = oColor.G.ToString();
                        ObjectsList.Background.End.b = oColor.B.ToString();

                        // A direction or shading style not matched here leaves Background.Style
                        // unset, even though End has been filled in.
                        switch (rectangles.gradientDirection)
                        {
                            // Each direction has its own inner switch, so a shading style is
                            // matched only under its own direction. For example,
                            // gradientVerticalFromTop paired with gradientDirectionHorizontal
                            // matches nothing and leaves Style unset.
                            case "gradientDirectionHorizontal":
                                switch (rectangles.gradientShadingStyle)
                                {
                                    case "gradientHorizontalFromRight":
                                        ObjectsList.Background.Style = ColorExTypeStyle.HorizontalBottomToTop;
                                        break;
                                    case "gradientHorizontalFromLeft":
                                        ObjectsList.Background.Style = ColorExTypeStyle.HorizontalTopToBottom;
                                        break;
                                    case "gradientHorizontalFromOutside":
                                        ObjectsList.Background.Style = ColorExTypeStyle.HorizontalTopBottomToCenter;
                                        break;
                                    case "gradientHorizontalFromInside":
                                        ObjectsList.Background.Style = ColorExTypeStyle.HorizontalCenterToTopBottom;
                                        break;
                                }
                                break;
                            case "gradientDirectionVertical":
                                switch (rectangles.gradientShadingStyle)
                                {
                                    case "gradientVerticalFromBottom":
                                        ObjectsList.Background.Style = ColorExTypeStyle.VerticalRightToLeft;
                                        break;
                                    case "gradientVerticalFromTop":
                                        ObjectsList.Background.Style = ColorExTypeStyle.VerticalLeftToRight;
                                        break;
                                    case "gradientVerticalFromInside":
                                        ObjectsList.Background.Style = ColorExTypeStyle.VerticalCenterToLeftRight;
                                        break;
                                    case "gradientVerticalFromOutside":
                                        ObjectsList.Background.Style = ColorExTypeStyle.VerticalLeftRightToCenter;
                                        break;
                                }
                                break;
                            // In both diagonal directions, FromInside maps to the target's
                            // center-to-corners style and FromOutside to its corners-to-center
                            // style. Only the FromLeft and FromRight cases differ between up and
                            // down.
                            case "gradientDirectionDiagonalUp":
                                switch (rectangles.gradientShadingStyle)
                                {
                                    case "gradientDiagonalUpFromRight":
                                        ObjectsList.Background.Style = ColorExTypeStyle.DiagonalUpLeftTopToRightBottom;
                                        break;
                                    case "gradientDiagonalUpFromLeft":
                                        ObjectsList.Background.Style = ColorExTypeStyle.DiagonalUpRightBottomToLeftTop;
                                        break;
                                    case "gradientDiagonalUpFromInside":
                                        ObjectsList.Background.Style = ColorExTypeStyle.DiagonalUpCenterToCorners;
                                        break;
                                    case "gradientDiagonalUpFromOutside":
                                        ObjectsList.Background.Style = ColorExTypeStyle.DiagonalUpCornersToCenter;
                                        break;
                                }
                                break;
                            case "gradientDirectionDiagonalDown":
                                switch (rectangles.gradientShadingStyle)
                                {
                                    case "gradientDiagonalDownFromLeft":
                                        ObjectsList.Background.Style = ColorExTypeStyle.DiagonalDownRightTopToLeftBottom;
                                        break;
                                    case "gradientDiagonalDownFromRight":
                                        ObjectsList.Background.Style = ColorExTypeStyle.DiagonalDownLeftBottomToRightTop;
                                        break;
                                    case "gradientDiagonalDownFromInside":
                                        ObjectsList.Background.Style = ColorExTypeStyle.DiagonalDownCenterToCorners;
                                        break;
                                    case "gradientDiagonalDownFromOutside":
                                        ObjectsList.Background.Style = ColorExTypeStyle.DiagonalDownCornersToCenter;
                                        break;
                                }
                                break;
                        }
                        break;
                    case "transparent":
                        // This is the only case that writes ColorExTypeStyle.None. The background
                        // colour above is still filled in, and the borderUsesBackColor copy was
                        // skipped for this style, so the border keeps its own colour.
                        ObjectsList.Background.Style = ColorExTypeStyle.None;
                        break;
                        
                        default:
                        break;
                }

                //*******************************************************
                //  Desc: Content Text
                //*******************************************************
                if (!rectangles.typeObject.Equals("Rectangle") && !rectangles.typeObject.Equals("Panel"))
                {
                    // Captions wrap converted expressions in braces, either bare as {X} or inside
                    // a Format call, where X is the text ConvertExpression returns with both flags
                    // false. A null connections block throws here and drops the object.
                    if (rectangles.typeObject.Equals("NumericDisplay"))
                    {
                        // With two or more connections panel.format is never consulted, so the
                        // caption is always floating point with decimalPlaces. Only the first two
                        // connections are read, and any further ones are ignored.
                        if (rectangles.connections.connection.Count > 1)
                        {
                            // The second connection's expression is read as a number using the
                            // invariant culture, so "0.5" parses the same on any machine. A value
                            // of 0.5 or more puts a minus sign before the converted first
                            // expression. For example, with decimalPlaces 2 the caption becomes
                            // {Format("%.2f",-expr)}. A non-numeric value throws here and the
                            // object is dropped.
                            if (Double.Parse(rectangles.connections.connection[1].expression, CultureInfo.InvariantCulture) >= 0.5)
                                ((RectangleType)ObjectsList).Caption = "{Format(\"%." + rectangles.font.decimalPlaces + "f\",-" + ConvertExpression(rectangles.connections.connection[0].expression, false, false) + ")}";
                            else
                                ((RectangleType)ObjectsList).Caption = "{Format(\"%." + rectangles.font.decimalPlaces + "f\"," + ConvertExpression(rectangles.connections.connection[0].expression, false, false) + ")}";
                        }
                        else
                        {
                            // With no connections Caption stays null, yet the object is kept and
                            // still gets alignment and font below. With one connection, a null
                            // panel or format throws at the empty check and drops the object.
                            if (rectangles.connections.connection.Count > 0)
                            {
                                // An empty format falls back to the floating-point caption built
                                // from decimalPlaces. A format not listed leaves Caption unset.
                                if (!rectangles.panel.format.Equals(""))
                                {
                                    // Format names are matched exactly. For example, "hexadecimal"
                                    // with a converted expression X gives {Format("%x",X)}, and
                                    // "octal" gives {Format("%o",X)}.
                                    switch (rectangles.panel.format)
                                    {
                                        case "decimal":
                                            ((RectangleType)ObjectsList).Caption = "{" + ConvertExpression(rectangles.connections.connection[0].expression, false, false) + "}";
                                            break;
                                        case "hexadecimal":
                                            ((RectangleType)ObjectsList).Caption = "{Format(\"%x\"," + ConvertExpression(rectangles.connections.connection[0].expression, false, false) + ")}";
                                            break;
                                        case "octal":
                                            ((RectangleType)ObjectsList).Caption = "{Format(\"%o\"," + ConvertExpression(rectangles.connections.connection[0].expression, false, false) + ")}";
                                            break;
                                        case "binary":
                                            ((RectangleType)ObjectsList).Caption = "{Format(\"%b\"," + ConvertExpression(rectangles.connections.connection[0].expression, false, false) + ")}";
                                            break;
                                        // floatingPoint builds the same caption as the
                                        // empty-format fallback. With decimalPlaces 3 it becomes
                                        // {Format("%.3f",X)}, and an empty decimalPlaces gives
                                        // "%.f".
                                        case "floatingPoint":
                                            ((RectangleType)ObjectsList).Caption = "{Format(\"%." + rectangles.font.decimalPlaces + "f\"," + ConvertExpression(rectangles.connections.connection[0].expression, false, false) + ")}";
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                    ((RectangleType)ObjectsList).Caption = "{Format(\"%." + rectangles.font.decimalPlaces + "f\"," + ConvertExpression(rectangles.connections.connection[0].expression, false, false) + ")}";
                            }
                        }
                    }
                    else
                        if (rectangles.typeObject.Equals("NumericInputEnable"))
                        {
                            // Errors while reading the caption are swallowed, so the input field
                            // is still generated, just without a caption. The alignment is taken
                            // from captionText so that the alignment switch below uses the
                            // caption's alignment.
                            try
                            {
                                ((RectangleType)ObjectsList).Caption = AnalyzeCaption(rectangles.numericInputEnable.captionText.caption);
                                rectangles.alignment = rectangles.numericInputEnable.captionText.alignment;
                            }
                            catch (Exception) { }
                        }
                        else
                            if (rectangles.typeObject.Equals("StringInputEnable"))
                            {
                                // The steps match the numeric input field but read
                                // stringInputEnable.captionText. A missing block is swallowed here
                                // but fails again in the font step below, which has no local
                                // catch.
                                try
                                {
                                    ((RectangleType)ObjectsList).Caption = AnalyzeCaption(rectangles.stringInputEnable.captionText.caption);
                                    rectangles.alignment = rectangles.stringInputEnable.captionText.alignment;
                                }
                                catch (Exception) { }
                            }
                            else
                            {
                                // A StringDisplay without a first connection throws here. That
                                // exception is swallowed and Caption stays null.
                                try
                                {
                                    // Types not named in the branches above, other than
                                    // StringDisplay and TimeAndDateDisplay, also reach this block.
                                    // They leave Caption null, yet still get an alignment and a
                                    // font.
                                    if (rectangles.typeObject.Equals("StringDisplay"))
                                        ((RectangleType)ObjectsList).Caption = "{" + ConvertExpression(rectangles.connections.connection[0].expression, false, false) + "}";
                                }
                                catch { }
                                // Both shortDate and longDate map to "{Date}". Any unlisted format
                                // gets the same "{Time} - {Date}" text as timeLongDate.
                                if (rectangles.typeObject.Equals("TimeAndDateDisplay"))
                                {
                                    // Short forms join time and date with a space and long forms
                                    // with a dash. For example, "shortDateTime" gives "{Date}
                                    // {Time}" and "longDateTime" gives "{Date} - {Time}".
                                    switch (rectangles.timeAndDateFormat)
                                    {
                                        case "shortDate":
                                            ((RectangleType)ObjectsList).Caption = "{Date}";
                                            break;
                                        case "time":
                                            ((RectangleType)ObjectsList).Caption = "{Time}";
                                            break;
                                        case "timeShortDate":
                                            ((RectangleType)ObjectsList).Caption = "{Time} {Date}";
                                            break;
                                        case "timeLongDate":
                                            ((RectangleType)ObjectsList).Caption = "{Time} - {Date}";
                                            break;
                                        case "shortDateTime":
                                            ((RectangleType)ObjectsList).Caption = "{Date} {Time}";
                                            break;
                                        case "longDate":
                                            ((RectangleType)ObjectsList).Caption = "{Date}";
                                            break;
                                        case "longDateTime":
                                            ((RectangleType)ObjectsList).Caption = "{Date} - {Time}";
                                            break;
                                        default:
                                            ((RectangleType)ObjectsList).Caption = "{Time} - {Date}";
                                            break;

                                    }
                                }
                            }

                    // A caption containing a newline, for example from an input field's caption
                    // text, turns on multiline display. Otherwise Multiline stays unspecified.
                    if(((RectangleType)ObjectsList).Caption != null && ((RectangleType)ObjectsList).Caption.Contains("\n"))
                    {
                        ((RectangleType)ObjectsList).MultilineSpecified = true;
                        ((RectangleType)ObjectsList).Multiline = true;
                    }


                    ((RectangleType)ObjectsList).AlignSpecified = true;
                    // AlignSpecified is set before the switch, so every text-bearing object
                    // carries an alignment even when the source names none.
                    switch (rectangles.alignment)
                    {
                        case "topLeft":
                            ((RectangleType)ObjectsList).Align = AlignType.TopLeft;
                            break;
                        case "topCenter":
                            ((RectangleType)ObjectsList).Align = AlignType.TopCenter;
                            break;
                        case "topRight":
                            ((RectangleType)ObjectsList).Align = AlignType.TopRight;
                            break;
                        // The source's middle row maps to the target's Center forms: middleLeft
                        // gives CenterLeft, middleCenter gives Center and middleRight gives
                        // CenterRight.
                        case "middleLeft":
                            ((RectangleType)ObjectsList).Align = AlignType.CenterLeft;
                            break;
                        case "middleCenter":
                            ((RectangleType)ObjectsList).Align = AlignType.Center;
                            break;
                        case "middleRight":
                            ((RectangleType)ObjectsList).Align = AlignType.CenterRight;
                            break;
                        case "bottomLeft":
                            ((RectangleType)ObjectsList).Align = AlignType.BottomLeft;
                            break;
                        case "bottomCenter":
                            ((RectangleType)ObjectsList).Align = AlignType.BottomCenter;
                            break;
                        case "bottomRight":
                            ((RectangleType)ObjectsList).Align = AlignType.BottomRight;
                            break;
                        default:
                            // When the alignment is not one of the names above,
                            // panel.justification decides the alignment, and it is always a top
                            // alignment. Any value other than "left" or "center", including empty,
                            // gives TopRight. A null panel throws and the object is dropped.
                            if (rectangles.panel.justification.Equals("left"))
                                ((RectangleType)ObjectsList).Align = AlignType.TopLeft;
                            else
                                if (rectangles.panel.justification.Equals("center"))
                                    ((RectangleType)ObjectsList).Align = AlignType.TopCenter;
                                else ((RectangleType)ObjectsList).Align = AlignType.TopRight;
                            break;
                    }
                }
                //*******************************************************
                //  Desc: Font
                //*******************************************************
                if (!rectangles.typeObject.Equals("Rectangle") && !rectangles.typeObject.Equals("Panel")
                    && !rectangles.typeObject.Equals("StringInputEnable") && !rectangles.typeObject.Equals("NumericInputEnable"))
                {
                    // Display types, and any type not excluded above, read the shared font block,
                    // so a null font or foreColor throws and drops the object. Rectangle and Panel
                    // get no font at all.
                    ObjectsList.Font = new FontType();
                    ObjectsList.Font.FontColor = new ColorType();
                    ObjectsList.Font.Name = rectangles.font.fontFamily;

                    // Bold and italic are combined: bold with italic keeps both, and italic
                    // without bold gives Italic.
                    if (rectangles.font.bold == "true")
                    {
                        if (rectangles.font.italic == "true")
                        {
                            // FontStyle is a flags enum, so the combined value's ToString gives
                            // "Bold, Italic". Bold alone gives "Bold", and neither gives
                            // "Regular".
                            ObjectsList.Font.Style = (FontStyle.Bold | FontStyle.Italic).ToString();
                        }
                        else
                        {
                            ObjectsList.Font.Style = FontStyle.Bold.ToString();
                        }
                    }
                    else
                    {
                        ObjectsList.Font.Style = (rectangles.font.italic == "true" ? FontStyle.Italic : FontStyle.Regular).ToString();
                    }

                    // GdiCharSet 0 is the value GDI defines as ANSI_CHARSET, and it is set the
                    // same way in each of the three font branches.
                    ObjectsList.Font.GdiCharSet = 0;
                    // The size is converted with the invariant culture and then truncated toward
                    // zero. For example, "10.75" becomes 10.
                    ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(rectangles.font.fontSize, CultureInfo.InvariantCulture)).ToString();

                    if (rectangles.font.foreColor.StartsWith("#"))
                        oColor = ColorTranslator.FromHtml(rectangles.font.foreColor);
                    else
                        oColor = Color.FromName(rectangles.font.foreColor);

                    ObjectsList.Font.FontColor.r = oColor.R.ToString();
                    ObjectsList.Font.FontColor.g = oColor.G.ToString();
                    ObjectsList.Font.FontColor.b = oColor.B.ToString();

                    // An empty wordWrap leaves WrapText unspecified. Boolean.Parse accepts only
                    // "true" or "false", ignoring case. Any other text throws and the object is
                    // dropped.
                    if (!rectangles.font.wordWrap.Equals(""))
                    {
                        ((RectangleType)ObjectsList).WrapTextSpecified = true;
                        ((RectangleType)ObjectsList).WrapText = Boolean.Parse(rectangles.font.wordWrap);
                    }
                }
                else
                {
                    // The same font rules as above apply, but they read the input field's
                    // captionText instead of font.
                    if (rectangles.typeObject.Equals("NumericInputEnable"))
                    {
                        ObjectsList.Font = new FontType();
                        ObjectsList.Font.FontColor = new ColorType();
                        // A null numericInputEnable or captionText throws here, outside any local
                        // try, so the object is dropped even though the caption step above
                        // swallowed the same failure.
                        ObjectsList.Font.Name = rectangles.numericInputEnable.captionText.fontFamily;

                        if (rectangles.numericInputEnable.captionText.bold == "true")
                        {
                            if (rectangles.numericInputEnable.captionText.italic == "true")
                            {
                                ObjectsList.Font.Style = (FontStyle.Bold | FontStyle.Italic).ToString();
                            }
                            else
                            {
                                ObjectsList.Font.Style = FontStyle.Bold.ToString();
                            }
                        }
                        else
                        {
                            ObjectsList.Font.Style = (rectangles.numericInputEnable.captionText.italic == "true" ? FontStyle.Italic : FontStyle.Regular).ToString();
                        }

                        ObjectsList.Font.GdiCharSet = 0;
                        // The size is truncated as for display fonts, so "8.9" gives "8". A value
                        // that does not parse as a decimal throws and drops the object.
                        ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(rectangles.numericInputEnable.captionText.fontSize, CultureInfo.InvariantCulture)).ToString();

                        if (rectangles.numericInputEnable.captionText.foreColor.StartsWith("#"))
                            oColor = ColorTranslator.FromHtml(rectangles.numericInputEnable.captionText.foreColor);
                        else
                            oColor = Color.FromName(rectangles.numericInputEnable.captionText.foreColor);

                        ObjectsList.Font.FontColor.r = oColor.R.ToString();
                        ObjectsList.Font.FontColor.g = oColor.G.ToString();
                        ObjectsList.Font.FontColor.b = oColor.B.ToString();

                        if (!rectangles.numericInputEnable.captionText.wordWrap.Equals(""))
                        {
                            ((RectangleType)ObjectsList).WrapTextSpecified = true;
                            ((RectangleType)ObjectsList).WrapText = Boolean.Parse(rectangles.numericInputEnable.captionText.wordWrap);
                        }
                    }
                    else
                    {
                        // Font steps for the string input field, reading
                        // stringInputEnable.captionText with the same rules.
                        if (rectangles.typeObject.Equals("StringInputEnable"))
                        {
                            ObjectsList.Font = new FontType();
                            ObjectsList.Font.FontColor = new ColorType();
                            // As with the numeric input field, a null stringInputEnable or
                            // captionText throws here and drops the object, although the caption
                            // step swallowed it.
                            ObjectsList.Font.Name = rectangles.stringInputEnable.captionText.fontFamily;

                            if (rectangles.stringInputEnable.captionText.bold == "true")
                            {
                                if (rectangles.stringInputEnable.captionText.italic == "true")
                                {
                                    ObjectsList.Font.Style = (FontStyle.Bold | FontStyle.Italic).ToString();
                                }
                                else
                                {
                                    ObjectsList.Font.Style = FontStyle.Bold.ToString();
                                }
                            }
                            else
                            {
                                ObjectsList.Font.Style = (rectangles.stringInputEnable.captionText.italic == "true" ? FontStyle.Italic : FontStyle.Regular).ToString();
                            }

                            ObjectsList.Font.GdiCharSet = 0;
                            ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(rectangles.stringInputEnable.captionText.fontSize, CultureInfo.InvariantCulture)).ToString();

                            if (rectangles.stringInputEnable.captionText.foreColor.StartsWith("#"))
                                oColor = ColorTranslator.FromHtml(rectangles.stringInputEnable.captionText.foreColor);
                            else
                                oColor = Color.FromName(rectangles.stringInputEnable.captionText.foreColor);

                            ObjectsList.Font.FontColor.r = oColor.R.ToString();
                            ObjectsList.Font.FontColor.g = oColor.G.ToString();
                            ObjectsList.Font.FontColor.b = oColor.B.ToString();

                            if (!rectangles.stringInputEnable.captionText.wordWrap.Equals(""))
                            {
                                ((RectangleType)ObjectsList).WrapTextSpecified = true;
                                ((RectangleType)ObjectsList).WrapText = Boolean.Parse(rectangles.stringInputEnable.captionText.wordWrap);
                            }
                        }
                    }

                }

                //*******************************************************
                //  Desc: Animations
                //*******************************************************
                if (rectangles.animations.animateColor != null || rectangles.animations.animateVisibility != null
                    || rectangles.animations.animateHorizontalPosition != null || rectangles.animations.animateVerticalPosition != null
                    || rectangles.animations.animateHorizontalSlider != null || rectangles.animations.animateVerticalSlider != null
                    || rectangles.animations.animateWidth != null || rectangles.animations.animateHeight != null || rectangles.animations.animateFill != null
                    || rectangles.typeObject.Equals("NumericInputEnable") || rectangles.typeObject.Equals("StringInputEnable"))
                    ObjectsList.AnimationsList = new AnimationBase[6];

                // Slots used by this method are colour 0, visibility and position 1, width and
                // height 2, fill 3 and command 4. Slot 5 is never filled here. A null animations
                // block makes the check above throw and drops the object.
                if (rectangles.animations.animateColor != null)
                {
                    // Unlike the other helpers, the colour helper also receives the target object
                    // itself, not only its slot.
                    GenerateScreenAnimationColors(ref ObjectsList.AnimationsList[0], rectangles, facTalkParser, ObjectsList);
                }

                // Visibility and every position or slider animation share slot 1, so one call
                // handles all of them.
                if (rectangles.animations.animateVisibility != null || rectangles.animations.animateHorizontalPosition != null
                    || rectangles.animations.animateVerticalPosition != null || rectangles.animations.animateHorizontalSlider != null
                    || rectangles.animations.animateVerticalSlider != null)
                {
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], rectangles, facTalkParser);
                }

                // Width writes slot 2, the slot height may overwrite just below.
                if (rectangles.animations.animateWidth != null)
                {
                    GenerateScreenAnimationWidth(ref ObjectsList.AnimationsList[2], rectangles, facTalkParser);
                }

                if (rectangles.animations.animateHeight != null)
                {
                    // Height uses the same slot 2 as width and runs after it, so when both exist,
                    // this call is the last to write that slot.
                    GenerateScreenAnimationHeight(ref ObjectsList.AnimationsList[2], rectangles, facTalkParser);
                }

                // Fill uses slot 3. GenerateScreenLine never checks animateFill, so only
                // rectangle-like objects get a fill animation.
                if (rectangles.animations.animateFill != null)
                {
                    GenerateScreenAnimationFill(ref ObjectsList.AnimationsList[3], rectangles, facTalkParser);
                }

                if (rectangles.typeObject.Equals("NumericInputEnable") || rectangles.typeObject.Equals("StringInputEnable"))
                {
                    // Input fields always get the command animation in slot 4, whether or not the
                    // source lists any animation. That is why their type alone forces the list to
                    // be created above.
                    GenerateScreenAnimationCommand(ref ObjectsList.AnimationsList[4], rectangles, facTalkParser);
                }

            }
            catch (Exception)
            {
                // The log entry names the source object. The null result tells the caller that the
                // object was skipped.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Rectangle", "Invalid attribute", rectangles.name);
                ObjectsList = null;
            }
        }

        /// <summary>
        /// Fills ObjectsList, which must be a LineType, from a source line. Any exception is logged
        /// and ObjectsList is set to null.
        /// </summary>
        public void GenerateScreenLine(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, FTConverter.ScreenFT.Line line)
        {
            // Unlike GenerateScreenRectangle, this sets neither FtGlobal.currentObjectGenerating
            // nor Position. Geometry is carried only by two points split from line.line on single
            // spaces as x1 y1 x2 y2. For example, "10 20 110 20" gives points (10,20) and
            // (110,20). Coordinates are copied as text without parsing. Extra parts are ignored,
            // fewer than four throw and drop the line, and a doubled space yields an empty part
            // that shifts the later values.
            try
            {
                // The pen width is copied as text with no default, unlike the rectangle border's
                // fallback of "2".
                ObjectsList.Item = new PenType();
                ((PenType)ObjectsList.Item).Width = line.lineWidth;
                ((PenType)ObjectsList.Item).StyleSpecified = true;

                // Only "none" and "dash" are mapped. Every other style, including empty, becomes a
                // solid line.
                switch (line.lineStyle)
                {
                    case "none":
                        ((PenType)ObjectsList.Item).Style = PenTypeStyle.NoLine;
                        break;
                    case "dash":
                        ((PenType)ObjectsList.Item).Style = PenTypeStyle.DashedLine;
                        break;
                    // A null lineStyle also matches no case and becomes SolidLine.
                    default:
                        ((PenType)ObjectsList.Item).Style = PenTypeStyle.SolidLine;
                        break;
                }

                //*******************************************************
                //  Desc: Stroke
                //*******************************************************
                String[] arrayLine = line.line.Split(' ');

                ((LineType)ObjectsList).Points = new PointType[2];
                ((LineType)ObjectsList).Points[0] = new PointType();
                ((LineType)ObjectsList).Points[1] = new PointType();

                ((LineType)ObjectsList).Points[0].X = arrayLine[0];
                ((LineType)ObjectsList).Points[0].Y = arrayLine[1];
                ((LineType)ObjectsList).Points[1].X = arrayLine[2];
                ((LineType)ObjectsList).Points[1].Y = arrayLine[3];

                Color oColor;
                // Same colour rule as for rectangles: "#" means hex, anything else is looked up as
                // a colour name.
                if (line.foreColor.StartsWith("#"))
                    oColor = ColorTranslator.FromHtml(line.foreColor);
                else
                    oColor = Color.FromName(line.foreColor);

                ((PenType)ObjectsList.Item).Color = new ColorType();
                ((PenType)ObjectsList.Item).Color.r = oColor.R.ToString();
                ((PenType)ObjectsList.Item).Color.g = oColor.G.ToString();
                ((PenType)ObjectsList.Item).Color.b = oColor.B.ToString();


                //*******************************************************
                //  Desc: Animations
                //*******************************************************
                Boolean flagNoAnimations = true;
                // Lines have no fill or command animation. Rotation takes slot 4 instead.
                if (line.animations.animateColor != null || line.animations.animateVisibility != null
                    || line.animations.animateHorizontalPosition != null || line.animations.animateVerticalPosition != null
                    || line.animations.animateHorizontalSlider != null || line.animations.animateVerticalSlider != null
                    || line.animations.animateWidth != null || line.animations.animateHeight != null || line.animations.animateRotation != null)
                    ObjectsList.AnimationsList = new AnimationBase[6];

                // Line slots are colour 0, visibility and position 1, width and height 2 and
                // rotation 4. Slots 3 and 5 stay null. Each branch clears flagNoAnimations so the
                // list created above is kept.
                if (line.animations.animateColor != null)
                {
                    flagNoAnimations = false;
                    GenerateScreenAnimationColors(ref ObjectsList.AnimationsList[0], line, facTalkParser, ObjectsList);
                }

                if (line.animations.animateVisibility != null || line.animations.animateHorizontalPosition != null
                    || line.animations.animateVerticalPosition != null || line.animations.animateHorizontalSlider != null
                    || line.animations.animateVerticalSlider != null)
                {
                    flagNoAnimations = false;
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], line, facTalkParser);
                }

                if (line.animations.animateWidth != null)
                {
                    GenerateScreenAnimationWidth(ref ObjectsList.AnimationsList[2], line, facTalkParser);
                    flagNoAnimations = false;
                }

                if (line.animations.animateHeight != null)
                {
                    // Height shares slot 2 with width and runs after it, as for rectangles.
                    GenerateScreenAnimationHeight(ref ObjectsList.AnimationsList[2], line, facTalkParser);
                    flagNoAnimations = false;
                }

                if (line.animations.animateRotation != null)
                {
                    // Rotation is checked only for lines and uses slot 4, which for rectangle-like
                    // objects holds the input-field command.
                    GenerateScreenAnimationRotation(ref ObjectsList.AnimationsList[4], line, facTalkParser);
                    flagNoAnimations = false;
                }

                // The list is discarded when no animation call ran, so the object is written
                // without an empty animation array.
                if (flagNoAnimations == true)
                    ObjectsList.AnimationsList = null;
            }
            catch
            {
                // The log names "Generate Line" and the source line's name. Setting the ref to
                // null tells the caller the line was skipped.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Line", "Invalid attribute", line.name);
                ObjectsList = null; //Non-generated object
            }
        }
    }
}
