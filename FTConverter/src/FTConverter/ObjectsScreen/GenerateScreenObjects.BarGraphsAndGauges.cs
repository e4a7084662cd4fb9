/*
 * Converts a parsed bar graph or gauge into the output screen object that the caller passes in by
 * reference. Each method first records the object's name in FtGlobal.currentObjectGenerating, then
 * fills in position, styling and animation or symbol data on ObjectsList in place. The bar graph
 * path sets the border, the background (solid, gradient or transparent) and a BargraphType
 * animation in slot 0, with an optional visibility animation in slot 1. The gauge path copies a
 * fixed meter symbol file next to the output folder and sets the object's Max, Min and TagName
 * properties. On any exception, either method logs the object and sets the caller's reference to
 * null, so a half-built object is never returned.
 */
using System;
using System.Drawing;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        #region Bar Graph
        /// <summary>
        /// Fills the caller's ObjectsList from the bar graph's attributes. ObjectsList must be
        /// non-null on entry. Because it is passed by ref, the catch at the end can replace it with
        /// null, and the caller sees that as a failed conversion.
        /// </summary>
        public void GenerateScreenBarGraph(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.BarGraph barGraph)
        {
            try
            {
                // Stored in shared global state before any other step, so the name is already set
                // if a later step fails.
                FtGlobal.currentObjectGenerating = barGraph.name;

                ObjectsList.Position = new PositionType();
                // TryParse writes 0 when an attribute is missing or not numeric, so bad geometry
                // yields zeros instead of an exception.
                int intTop, intHeight, intLeft, intWidth;
                int.TryParse(barGraph.top, out intTop);
                int.TryParse(barGraph.height, out intHeight);
                int.TryParse(barGraph.left, out intLeft);
                int.TryParse(barGraph.width, out intWidth);
                ObjectsList.Position.top = intTop.ToString();
                ObjectsList.Position.left = intLeft.ToString();
                // The output stores edges rather than sizes, so bottom and right are derived: top
                // "40" and height "25" give bottom "65"; left "10" and width "100" give right
                // "110".
                ObjectsList.Position.bottom = (intTop + intHeight).ToString();
                ObjectsList.Position.right = (intLeft + intWidth).ToString();

                // The border goes in Item as a BorderType. StyleSpecified is set so that the Style
                // chosen below counts as present.
                ObjectsList.Item = new BorderType();
                ((BorderType)ObjectsList.Item).StyleSpecified = true;
                // Both "none" and the empty string map to NoLine. Any other unlisted value,
                // including null (a string switch with no null case falls to default), becomes
                // SolidLine.
                switch (barGraph.borderStyle)
                {
                    case "none":
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.NoLine;
                        break;
                    case "dash":
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.DashedLine;
                        break;
                    case "raised":
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.Raised;
                        break;
                    case "inset":
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.Sunken;
                        break;
                    case "raisedInset":
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.Etched;
                        break;
                    case "":
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.NoLine;
                        break;
                    default:
                        ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.SolidLine;
                        break;
                }
                ((BorderType)ObjectsList.Item).Width = barGraph.borderWidth;


                // Values starting with "#" are parsed as HTML hex colors, and anything else as a
                // known color name. An unknown name gives a color whose components are all zero,
                // so r/g/b become "0". A null attribute throws on StartsWith and an invalid hex
                // string throws in FromHtml; both end in the outer catch. Only R, G and B are
                // copied, so alpha is dropped.
                Color color;
                if (barGraph.borderColor.StartsWith("#"))
                {
                    color = ColorTranslator.FromHtml(barGraph.borderColor);
                }
                else
                {
                    color = Color.FromName(barGraph.borderColor);
                }
                ((BorderType)ObjectsList.Item).Color = new ColorType();
                ((BorderType)ObjectsList.Item).Color.r = color.R.ToString();
                ((BorderType)ObjectsList.Item).Color.g = color.G.ToString();
                ((BorderType)ObjectsList.Item).Color.b = color.B.ToString();



                // Background and its Color are created before backStyle is checked, so they exist
                // for every style, including unlisted ones.
                ObjectsList.Background = new ColorExType();
                ObjectsList.Background.Color = new ColorType();
                if (barGraph.backColor.StartsWith("#"))
                {
                    color = ColorTranslator.FromHtml(barGraph.backColor);
                }
                else
                {
                    color = Color.FromName(barGraph.backColor);
                }
                ObjectsList.Background.Color.r = color.R.ToString();
                ObjectsList.Background.Color.g = color.G.ToString();
                ObjectsList.Background.Color.b = color.B.ToString();


                // At this point color still holds the parsed backColor. That is why this override
                // must run before the backStyle switch, whose gradient branch replaces color with
                // endColor. The comparisons are exact and case-sensitive: only "true" enables it,
                // and a "transparent" background keeps the border's own color.
                if (barGraph.borderUsesBackColor.Equals("true") && !barGraph.backStyle.Equals("transparent"))
                {
                    ((BorderType)ObjectsList.Item).Color.r = color.R.ToString();
                    ((BorderType)ObjectsList.Item).Color.g = color.G.ToString();
                    ((BorderType)ObjectsList.Item).Color.b = color.B.ToString();
                }


                // If backStyle is not one of the three listed values, Background.Style is left
                // unassigned.
                switch (barGraph.backStyle)
                {
                    case "solid":
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;

                    // A gradient needs a second color, End, taken from endColor. The style comes
                    // from the pair of direction and shading values. A pair with no matching case
                    // leaves Style unassigned, while End is still set.
                    case "gradient":                       
                        if (barGraph.endColor.StartsWith("#"))
                        {
                            color = ColorTranslator.FromHtml(barGraph.endColor);
                        }
                        else
                        {
                            color = Color.FromName(barGraph.endColor);
                        }
                        ObjectsList.Background.End = new ColorType();
                        ObjectsList.Background.End.r = color.R.ToString();
                        ObjectsList.Background.End.g = color.G.ToString();
                        ObjectsList.Background.End.b = color.B.ToString();
                        switch (barGraph.gradientDirection)
                        {
                            // Horizontal shading names map onto the output's Top/Bottom-named
                            // styles. For example, "gradientHorizontalFromRight" becomes
                            // HorizontalBottomToTop.
                            case "gradientDirectionHorizontal":
                                switch (barGraph.gradientShadingStyle)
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
                            // Vertical shading names map onto the output's Left/Right-named
                            // styles. For example, "gradientVerticalFromBottom" becomes
                            // VerticalRightToLeft.
                            case "gradientDirectionVertical":
                                switch (barGraph.gradientShadingStyle)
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
                            // Diagonal-up values map to the DiagonalUp styles. "FromRight" becomes
                            // LeftTopToRightBottom and "FromLeft" becomes RightBottomToLeftTop.
                            case "gradientDirectionDiagonalUp":
                                switch (barGraph.gradientShadingStyle)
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
                            // Diagonal-down values map to the DiagonalDown styles. "FromLeft"
                            // becomes RightTopToLeftBottom and "FromRight" becomes
                            // LeftBottomToRightTop.
                            case "gradientDirectionDiagonalDown":
                                switch (barGraph.gradientShadingStyle)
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
                    // Transparent maps to None. The border override above is skipped in this case.
                    case "transparent":
                        ObjectsList.Background.Style = ColorExTypeStyle.None;
                        break;
                }


                // Slot 0 always holds the bar graph animation. A second slot is allocated only
                // when animations.count is above zero, and the visibility step below writes into
                // that slot, so it depends on this length.
                if (barGraph.animations.count > 0)
                {
                    ObjectsList.AnimationsList = new AnimationBase[2];
                }
                else
                {
                    ObjectsList.AnimationsList = new AnimationBase[1];
                }


                // The array was created just above, so slot 0 is always null here and a new
                // BargraphType is always stored.
                if (ObjectsList.AnimationsList[0] == null)
                    ObjectsList.AnimationsList[0] = new BargraphType();


                // Reading connection[0] throws when connections or its array is missing or empty.
                // The empty catch lets the rest of the bar graph convert with TagExpression left
                // unset.
                try
                {
                    ((BargraphType)ObjectsList.AnimationsList[0]).TagExpression = ConvertExpression(barGraph.connections.connection[0].expression, false, false);
                }
                catch
                {
                    
                }
                ((BargraphType)ObjectsList.AnimationsList[0]).DirectionSpecified = true;
                ((BargraphType)ObjectsList.AnimationsList[0]).OrientationSpecified = true;
                // The fill direction splits into an axis and a sense: "bottomToTop" and
                // "leftToRight" give Up, and "topToBottom" and "rightToLeft" give Down. An
                // unlisted value leaves Direction and Orientation at their existing values, even
                // though both Specified flags are already true.
                switch (barGraph.fillDirection)
                {
                    case "bottomToTop":
                        ((BargraphType)ObjectsList.AnimationsList[0]).Direction = BargraphTypeDirection.Vertical;
                        ((BargraphType)ObjectsList.AnimationsList[0]).Orientation = BargraphTypeOrientation.Up;
                        break;
                    case "topToBottom":
                        ((BargraphType)ObjectsList.AnimationsList[0]).Direction = BargraphTypeDirection.Vertical;
                        ((BargraphType)ObjectsList.AnimationsList[0]).Orientation = BargraphTypeOrientation.Down;
                        break;
                    case "leftToRight":
                        ((BargraphType)ObjectsList.AnimationsList[0]).Direction = BargraphTypeDirection.Horizontal;
                        ((BargraphType)ObjectsList.AnimationsList[0]).Orientation = BargraphTypeOrientation.Up;
                        break;
                    case "rightToLeft":
                        ((BargraphType)ObjectsList.AnimationsList[0]).Direction = BargraphTypeDirection.Horizontal;
                        ((BargraphType)ObjectsList.AnimationsList[0]).Orientation = BargraphTypeOrientation.Down;
                        break;
                }

                ((BargraphType)ObjectsList.AnimationsList[0]).MinimumValue = barGraph.minValue;
                ((BargraphType)ObjectsList.AnimationsList[0]).MaximumValue = barGraph.maxValue;

                //Style
                if (barGraph.fillColor.StartsWith("#"))
                {
                    // The fill color is parsed with the same "#" hex or color-name rule as the
                    // border and background. The result becomes the animation's foreground rather
                    // than the object's background.
                    color = ColorTranslator.FromHtml(barGraph.fillColor);
                }
                else
                {
                    color = Color.FromName(barGraph.fillColor);
                }
                ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor = new ColorExType();
                ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Color = new ColorType();
                ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Color.r = color.R.ToString();
                ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Color.g = color.G.ToString();
                ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Color.b = color.B.ToString();
                // The fill gets its own style switch. An unlisted fillStyle leaves
                // ForegroundColor.Style unassigned.
                switch (barGraph.fillStyle)
                {
                    case "solid":
                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.Solid;
                        break;
                    // A fill gradient reads the same endColor attribute as the background
                    // gradient, so a bar graph with both gradients gives them the same end color.
                    case "gradient":                        
                        if (barGraph.endColor.StartsWith("#"))
                        {
                            color = ColorTranslator.FromHtml(barGraph.endColor);
                        }
                        else
                        {
                            color = Color.FromName(barGraph.endColor);
                        }
                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.End = new ColorType();
                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.End.r = color.R.ToString();
                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.End.g = color.G.ToString();
                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.End.b = color.B.ToString();
                        // The direction and shading mapping is the same table as for the
                        // background, but it reads the fill-specific attributes
                        // fillGradientDirection and fillGradientShadingStyle.
                        switch (barGraph.fillGradientDirection)
                        {
                            case "gradientDirectionHorizontal":
                                switch (barGraph.fillGradientShadingStyle)
                                {
                                    case "gradientHorizontalFromRight":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.HorizontalBottomToTop;
                                        break;
                                    case "gradientHorizontalFromLeft":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.HorizontalTopToBottom;
                                        break;
                                    case "gradientHorizontalFromOutside":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.HorizontalTopBottomToCenter;
                                        break;
                                    case "gradientHorizontalFromInside":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.HorizontalCenterToTopBottom;
                                        break;
                                }
                                break;
                            case "gradientDirectionVertical":
                                switch (barGraph.fillGradientShadingStyle)
                                {
                                    case "gradientVerticalFromBottom":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.VerticalRightToLeft;
                                        break;
                                    case "gradientVerticalFromTop":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.VerticalLeftToRight;
                                        break;
                                    case "gradientVerticalFromInside":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.VerticalCenterToLeftRight;
                                        break;
                                    case "gradientVerticalFromOutside":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.VerticalLeftRightToCenter;
                                        break;
                                }
                                break;
                            case "gradientDirectionDiagonalUp":
                                switch (barGraph.fillGradientShadingStyle)
                                {
                                    case "gradientDiagonalUpFromRight":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.DiagonalUpLeftTopToRightBottom;
                                        break;
                                    case "gradientDiagonalUpFromLeft":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.DiagonalUpRightBottomToLeftTop;
                                        break;
                                    case "gradientDiagonalUpFromInside":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.DiagonalUpCenterToCorners;
                                        break;
                                    case "gradientDiagonalUpFromOutside":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.DiagonalUpCornersToCenter;
                                        break;
                                }
                                break;
                            case "gradientDirectionDiagonalDown":
                                switch (barGraph.fillGradientShadingStyle)
                                {
                                    case "gradientDiagonalDownFromLeft":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.DiagonalDownRightTopToLeftBottom;
                                        break;
                                    case "gradientDiagonalDownFromRight":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.DiagonalDownLeftBottomToRightTop;
                                        break;
                                    case "gradientDiagonalDownFromInside":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.DiagonalDownCenterToCorners;
                                        break;
                                    case "gradientDiagonalDownFromOutside":
                                        ((BargraphType)ObjectsList.AnimationsList[0]).ForegroundColor.Style = ColorExTypeStyle.DiagonalDownCornersToCenter;
                                        break;
                                }
                                break;
                        }
                        break;
                }


                // Slot 1 is passed by ref so the called method can store the animation it builds
                // in the array. If animateVisibility is set while animations.count is zero, the
                // array has one slot and this index throws, which sends control to the outer
                // catch.
                if (barGraph.animations.animateVisibility != null)
                {
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], barGraph, facTalkParser);
                }
            }
            catch
            {
                // Reached on any exception above that is not caught by an inner handler. It logs
                // the file being generated and the bar graph's name, then drops the partly filled
                // object by nulling the caller's reference.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate BarGraph", "Invalid attribute", barGraph.name);
                ObjectsList = null;
            }
        }
        #endregion

        #region Gauge
        /// <summary>
        /// Renders the gauge as a linked meter symbol rather than a native control. ObjectsList
        /// must actually be a LinkedSymbolType: the casts below throw otherwise, and the catch then
        /// nulls it. The position is set before the first cast, so it is discarded along with
        /// everything else on failure.
        /// </summary>
        public void GenerateScreenGauge(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Gauge gauge)
        {
            try
            {
                // Recorded in shared global state before any step that can fail, as in the bar
                // graph method.
                FtGlobal.currentObjectGenerating = gauge.name;

                // The position is derived exactly as for the bar graph: unparsable values become
                // 0, and bottom and right are top plus height and left plus width.
                ObjectsList.Position = new PositionType();
                int intTop, intHeight, intLeft, intWidth;
                int.TryParse(gauge.top, out intTop);
                int.TryParse(gauge.height, out intHeight);
                int.TryParse(gauge.left, out intLeft);
                int.TryParse(gauge.width, out intWidth);
                ObjectsList.Position.top = intTop.ToString();
                ObjectsList.Position.left = intLeft.ToString();
                ObjectsList.Position.bottom = (intTop + intHeight).ToString();
                ObjectsList.Position.right = (intLeft + intWidth).ToString();


                // The source symbol is resolved one folder above the application's base directory,
                // and the destination one folder above the XML output folder. GetFullPath
                // collapses the "..". The relative part ends in a separator, which is what allows
                // the file name to be appended by plain concatenation below.
                string srcFile = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\Symbol\Meters\Half_round_black_02.sym"));
                string destFile = System.IO.Path.GetFullPath(System.IO.Path.Combine(FtGlobal.pathOutXMLs, @"..\Symbol\Meters\"));
                // Creating the folder first is needed because File.Copy does not create missing
                // folders. CreateDirectory also creates any missing parent folders.
                if (!System.IO.Directory.Exists(destFile))
                {
                    System.IO.Directory.CreateDirectory(destFile);
                }
                // The copy overwrites any existing file. Any failure, such as a missing source or
                // a locked target, is swallowed, so the gauge is still produced and still points
                // at the symbol name even when the file was not copied.
                try
                {
                    System.IO.File.Copy(srcFile, destFile + "Half_round_black_02.sym", true);
                }
                catch { }


                ((LinkedSymbolType)ObjectsList).SourceSymbolName = "Meters\\Half_round_black_02.sym";
                ((LinkedSymbolType)ObjectsList).UseLinkedSizeSpecified = true;
                ((LinkedSymbolType)ObjectsList).UseLinkedSize = true;

                ((LinkedSymbolType)ObjectsList).Properties = new LinkedSymbolPropertyType[3];
                ((LinkedSymbolType)ObjectsList).Properties[0] = new LinkedSymbolPropertyType();
                ((LinkedSymbolType)ObjectsList).Properties[0].Name = "Max";
                ((LinkedSymbolType)ObjectsList).Properties[0].Value = gauge.maxValue;

                ((LinkedSymbolType)ObjectsList).Properties[1] = new LinkedSymbolPropertyType();
                ((LinkedSymbolType)ObjectsList).Properties[1].Name = "Min";
                ((LinkedSymbolType)ObjectsList).Properties[1].Value = gauge.minValue;

                ((LinkedSymbolType)ObjectsList).Properties[2] = new LinkedSymbolPropertyType();
                ((LinkedSymbolType)ObjectsList).Properties[2].Name = "TagName";
                // The first connection's expression becomes the symbol's TagName. When there is no
                // connection to read, the literal "AnalogValue_" is used instead, so the property
                // is never left empty. Max and Min above are copied as raw strings without
                // parsing.
                try
                {
                    ((LinkedSymbolType)ObjectsList).Properties[2].Value = ConvertExpression(gauge.connections.connection[0].expression, false, false);
                }
                catch
                {
                    ((LinkedSymbolType)ObjectsList).Properties[2].Value = "AnalogValue_";
                }
            }
            catch
            {
                // Any uncaught failure, including an invalid cast of ObjectsList, is logged with
                // the gauge's name. The caller's reference is then set to null, the same contract
                // as the bar graph method.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Screen Gauge", "Invalid attribute", gauge.name);
                ObjectsList = null;
            }
        }
        #endregion
    }
}
