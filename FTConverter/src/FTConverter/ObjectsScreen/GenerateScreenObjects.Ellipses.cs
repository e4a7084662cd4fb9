/*
 * Fills a shape object that the caller already created, and passes by reference, from a parsed
 * ellipse or rounded rectangle of a source screen. It sets the edge box, border, background fill
 * or gradient, roundness and animation slots. Both methods follow the same path: they parse four
 * geometry strings into integers, turn hex or named colour strings into R, G and B text, and map
 * style keywords onto the target enums. Each animation that is present then goes to its generator
 * with a fixed array slot. Any exception is logged with the shape's name and the caller's
 * reference is set to null.
 */
using System;
using System.Drawing;


namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        /// <summary>
        /// Expects ObjectsList to be an existing EllipseType instance, because the later cast to
        /// EllipseType throws for any other type, and that path ends in the catch. Keywords are
        /// compared with exact, case-sensitive literals. A null typeObject, foreColor, backColor,
        /// borderUsesBackColor or animations throws and takes the same catch path.
        /// </summary>
        public void GenerateScreenEllipse(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Ellipse ellipse)
        {
            try
            {
               
                // Position is stored as edges rather than as a size. Writing to ObjectsList first
                // means a null ObjectsList fails at once into the catch.
                ObjectsList.Position = new PositionType();
                // A field that is missing or not an integer becomes 0 instead of failing, so a
                // shape with an unreadable height gets a bottom equal to its top.
                int top = 0; int.TryParse(ellipse.top, out top);
                int height = 0; int.TryParse(ellipse.height, out height);
                int left = 0; int.TryParse(ellipse.left, out left);
                int width = 0; int.TryParse(ellipse.width, out width);

                ObjectsList.Position.top = top.ToString();
                ObjectsList.Position.left = left.ToString();
                // Edges are origin plus extent: top 10 and height 40 give bottom 50, and left 20
                // and width 30 give right 50.
                ObjectsList.Position.bottom = (top + height).ToString();
                ObjectsList.Position.right = (left + width).ToString();

                // A new border replaces any Item already on the object, and every later
                // ((BorderType)ObjectsList.Item) cast relies on this assignment.
                ObjectsList.Item = new BorderType();
                // Objects typed StringInputEnable take their border width and style from the
                // attached panel rather than from the shape's own line settings. The keyword
                // mapping is the same in both branches.
                if (!ellipse.typeObject.Equals("StringInputEnable"))
                {
                    ((BorderType)ObjectsList.Item).Width = ellipse.lineWidth;
                    ((BorderType)ObjectsList.Item).StyleSpecified = true;
                    // Only the exact keywords none and dash are recognised. Any other value,
                    // including null or a differently cased None, falls to SolidLine.
                    switch (ellipse.lineStyle)
                    {
                        case "none": ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.NoLine; break;
                        case "dash": ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.DashedLine; break;
                        default: ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.SolidLine; break;
                    }
                }
                else
                {
                    ((BorderType)ObjectsList.Item).Width = ellipse.panel.borderWidth;
                    ((BorderType)ObjectsList.Item).StyleSpecified = true;
                    // Same keyword mapping, read from panel.borderStyle; a null panel throws
                    // before this point and ends in the catch.
                    switch (ellipse.panel.borderStyle)
                    {
                        case "none": ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.NoLine; break;
                        case "dash": ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.DashedLine; break;
                        default: ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.SolidLine; break;
                    }
                }
                
                // colorName is reused for the foreground, then the background, then the gradient
                // end colour, so each read of its channels depends on which assignment ran last.
                Color colorName;
                // A leading # selects HTML hex parsing, so #FF8000 yields R 255, G 128, B 0, while
                // a malformed hex string throws into the catch. Other text goes to Color.FromName,
                // which returns a colour with all channels 0 for a name it does not know.
                if (ellipse.foreColor.StartsWith("#"))
                    // Is it a hexadecimal value ?
                    colorName = ColorTranslator.FromHtml(ellipse.foreColor);
                else
                    colorName = Color.FromName(ellipse.foreColor);

                ((BorderType)ObjectsList.Item).Color = new ColorType();
                ((BorderType)ObjectsList.Item).Color.r = colorName.R.ToString();
                ((BorderType)ObjectsList.Item).Color.g = colorName.G.ToString();
                ((BorderType)ObjectsList.Item).Color.b = colorName.B.ToString();

                // Only R, G and B are copied into the target colours, so any transparency held in
                // the source colour's alpha is dropped.
                ObjectsList.Background = new ColorExType();
                ObjectsList.Background.Color = new ColorType();
                if (ellipse.backColor.StartsWith("#"))
                    // Is it a hexadecimal value ?
                    colorName = ColorTranslator.FromHtml(ellipse.backColor);
                else
                    colorName = Color.FromName(ellipse.backColor);
                ObjectsList.Background.Color.r = colorName.R.ToString();
                ObjectsList.Background.Color.g = colorName.G.ToString();
                ObjectsList.Background.Color.b = colorName.B.ToString();

                // Must run before the backStyle switch, because colorName still holds the
                // background colour here and the gradient case overwrites it with endColor. Both
                // tests are exact matches, so True, or a transparent back style, keeps the
                // foreground border colour.
                if (ellipse.borderUsesBackColor.Equals("true") && !ellipse.backStyle.Equals("transparent"))
                {
                  ((BorderType)ObjectsList.Item).Color.r = colorName.R.ToString();
                  ((BorderType)ObjectsList.Item).Color.g = colorName.G.ToString();
                  ((BorderType)ObjectsList.Item).Color.b = colorName.B.ToString();
                }
               
                // Only solid, gradient and transparent are handled. Any other backStyle leaves
                // Background.Style at whatever a new ColorExType starts with, while the background
                // colour above is still written.
                switch (ellipse.backStyle)
                {
                    case "solid":
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;
                    case "gradient":
                        // The end colour is parsed only for gradients, by the same hex-or-name
                        // rule, so End stays unset for every other back style.
                        if (ellipse.endColor.StartsWith("#"))
                            // Is it a hexadecimal value ?
                            colorName = ColorTranslator.FromHtml(ellipse.endColor);
                        else
                            colorName = Color.FromName(ellipse.endColor);
                        ObjectsList.Background.End = new ColorType();
                        ObjectsList.Background.End.r = colorName.R.ToString();
                        ObjectsList.Background.End.g = colorName.G.ToString();
                        ObjectsList.Background.End.b = colorName.B.ToString();
                        // Direction and shading style are matched as a pair. An unknown direction,
                        // or a shading keyword that belongs to another direction, sets no style
                        // even though End has already been filled.
                        switch (ellipse.gradientDirection)
                        {
                            // Source horizontal shadings are written as the target's top/bottom
                            // horizontal styles; for example, gradientHorizontalFromLeft becomes
                            // HorizontalTopToBottom.
                            case "gradientDirectionHorizontal":
                                switch (ellipse.gradientShadingStyle)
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
                            // Source vertical shadings become the target's left/right vertical
                            // styles; for example, gradientVerticalFromTop becomes
                            // VerticalLeftToRight.
                            case "gradientDirectionVertical":
                                switch (ellipse.gradientShadingStyle)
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
                            // For diagonal up, FromRight maps to LeftTopToRightBottom and FromLeft
                            // to RightBottomToLeftTop, while Inside and Outside map to the centre
                            // and corner styles.
                            case "gradientDirectionDiagonalUp":
                                switch (ellipse.gradientShadingStyle)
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
                            // For diagonal down, FromLeft maps to RightTopToLeftBottom and
                            // FromRight to LeftBottomToRightTop.
                            case "gradientDirectionDiagonalDown":
                                switch (ellipse.gradientShadingStyle)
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
                    // Transparent maps to style None, but the background colour parsed above stays
                    // on the object.
                    case "transparent":
                        ObjectsList.Background.Style = ColorExTypeStyle.None;
                        break;
                }

                ((EllipseType)ObjectsList).Roundness = new PointType();
                ((EllipseType)ObjectsList).Roundness.X = "0";
                ((EllipseType)ObjectsList).Roundness.Y = "0";
                ((EllipseType)ObjectsList).Type = EllipseTypeType.Ellipse;

                // The array is created only when at least one of the nine animation kinds is
                // present; otherwise AnimationsList is left as the object already had it. Six
                // slots are allocated, and the calls below write only indices 0 to 3.
                if ((ellipse.animations.animateColor != null) || (ellipse.animations.animateVisibility != null) || (ellipse.animations.animateHorizontalPosition != null) || (ellipse.animations.animateVerticalPosition != null) || (ellipse.animations.animateHorizontalSlider != null) ||
                       (ellipse.animations.animateVerticalSlider != null) || (ellipse.animations.animateWidth != null) || (ellipse.animations.animateHeight != null) || (ellipse.animations.animateFill != null))
                    ObjectsList.AnimationsList = new AnimationBase[6];

                // Slot 0 takes the colour animation, and this generator, unlike the others, also
                // receives ObjectsList itself.
                if (ellipse.animations.animateColor != null)
                    GenerateScreenAnimationColors(ref ObjectsList.AnimationsList[0], ellipse, facTalkParser, ObjectsList);

                // Visibility, both position animations and both sliders are combined into one
                // generator that fills slot 1.
                if ((ellipse.animations.animateVisibility != null) || (ellipse.animations.animateHorizontalPosition != null) || (ellipse.animations.animateVerticalPosition != null) || (ellipse.animations.animateHorizontalSlider != null) ||
                   (ellipse.animations.animateVerticalSlider != null))
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], ellipse, facTalkParser);
                // Width and height share slot 2. When both are present, the height generator is
                // called after the width one with the same slot by reference.
                if (ellipse.animations.animateWidth != null)
                    GenerateScreenAnimationWidth(ref ObjectsList.AnimationsList[2], ellipse, facTalkParser);
                if (ellipse.animations.animateHeight != null)
                    GenerateScreenAnimationHeight(ref ObjectsList.AnimationsList[2], ellipse, facTalkParser);
                // The fill animation goes to slot 3.
                if (ellipse.animations.animateFill != null)
                    GenerateScreenAnimationFill(ref ObjectsList.AnimationsList[3], ellipse, facTalkParser);
            }
            catch
            {
                // Any exception from parsing, casting or an animation generator lands here. The
                // log entry carries FtGlobal.currentFileGenerating and the shape's name.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Ellipse", "Invalid attribute", ellipse.name);
                // ObjectsList is a ref parameter, so this clears the caller's variable, and the
                // partly filled object is no longer reachable through it.
                ObjectsList = null;
            }
        }

        /// <summary>
        /// Follows the ellipse conversion for an existing RoundedRectangleType instance, with three
        /// differences. The border always uses the shape's own line settings, there is no
        /// borderUsesBackColor override, and the roundness is copied unparsed from roundingWidth
        /// and roundingHeight, so any text there passes through unchanged.
        /// </summary>
        public void GenerateScreenRoundedRectangle(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.RoundedRectangle roundedRectangle)
        {
            try
            {
                // Same edge derivation as the ellipse: top 5 and height 20 give bottom 25, and any
                // unparsable field counts as 0.
                ObjectsList.Position = new PositionType();
                int top = 0; int.TryParse(roundedRectangle.top, out top);
                int height = 0; int.TryParse(roundedRectangle.height, out height);
                int left = 0; int.TryParse(roundedRectangle.left, out left);
                int width = 0; int.TryParse(roundedRectangle.width, out width);

                ObjectsList.Position.top = top.ToString();
                ObjectsList.Position.left = left.ToString();
                ObjectsList.Position.bottom = (top + height).ToString();
                ObjectsList.Position.right = (left + width).ToString();

                ObjectsList.Item = new BorderType();
                ((BorderType)ObjectsList.Item).StyleSpecified = true;
                // Here Style is set before Width, and the two assignments do not depend on each
                // other. none and dash are the only keywords recognised, and everything else, null
                // included, becomes SolidLine.
                switch (roundedRectangle.lineStyle)
                {
                    case "none": ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.NoLine; break;
                    case "dash": ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.DashedLine; break;
                    default: ((BorderType)ObjectsList.Item).Style = BorderTypeStyle.SolidLine; break;
                }
                ((BorderType)ObjectsList.Item).Width = roundedRectangle.lineWidth;

                Color colorName;
                // Strings starting with # are parsed as HTML hex colours. Others are resolved by
                // name, and an unknown name gives zero in every channel.
                if (roundedRectangle.foreColor.StartsWith("#"))
                    // Is it a hexadecimal value ?
                    colorName = ColorTranslator.FromHtml(roundedRectangle.foreColor);
                else
                    colorName = Color.FromName(roundedRectangle.foreColor);

                ((BorderType)ObjectsList.Item).Color = new ColorType();
                ((BorderType)ObjectsList.Item).Color.r = colorName.R.ToString();
                ((BorderType)ObjectsList.Item).Color.g = colorName.G.ToString();
                ((BorderType)ObjectsList.Item).Color.b = colorName.B.ToString();

                ObjectsList.Background = new ColorExType();
                ObjectsList.Background.Color = new ColorType();
                // The background colour is always written, even when the back style turns out to
                // be transparent or unrecognised.
                if (roundedRectangle.backColor.StartsWith("#"))
                    // Is it a hexadecimal value ?
                    colorName = ColorTranslator.FromHtml(roundedRectangle.backColor);
                else
                    colorName = Color.FromName(roundedRectangle.backColor);
                ObjectsList.Background.Color.r = colorName.R.ToString();
                ObjectsList.Background.Color.g = colorName.G.ToString();
                ObjectsList.Background.Color.b = colorName.B.ToString();

                // Same backStyle mapping as the ellipse; an unrecognised back style leaves
                // Background.Style at its initial value.
                switch (roundedRectangle.backStyle)
                {
                    case "solid":
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;
                    case "gradient":
                        // colorName is overwritten with the end colour only on the gradient path.
                        if (roundedRectangle.endColor.StartsWith("#"))
                            // Is it a hexadecimal value ?
                            colorName = ColorTranslator.FromHtml(roundedRectangle.endColor);
                        else
                            colorName = Color.FromName(roundedRectangle.endColor);
                        ObjectsList.Background.End = new ColorType();
                        ObjectsList.Background.End.r = colorName.R.ToString();
                        ObjectsList.Background.End.g = colorName.G.ToString();
                        ObjectsList.Background.End.b = colorName.B.ToString();
                        // A direction or shading keyword outside the pairs below leaves the style
                        // unset while End stays filled.
                        switch (roundedRectangle.gradientDirection)
                        {
                            case "gradientDirectionHorizontal":
                                switch (roundedRectangle.gradientShadingStyle)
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
                                switch (roundedRectangle.gradientShadingStyle)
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
                            case "gradientDirectionDiagonalUp":
                                switch (roundedRectangle.gradientShadingStyle)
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
                                switch (roundedRectangle.gradientShadingStyle)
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
                    // Transparent becomes None, with the background colour still present on the
                    // object.
                    case "transparent":
                        ObjectsList.Background.Style = ColorExTypeStyle.None;
                        break;
                }

                ((RoundedRectangleType)ObjectsList).Roundness = new PointType();
                ((RoundedRectangleType)ObjectsList).Roundness.X = roundedRectangle.roundingWidth;
                ((RoundedRectangleType)ObjectsList).Roundness.Y = roundedRectangle.roundingHeight;

                // Creates the six-slot array only when at least one animation exists, so a shape
                // with none keeps AnimationsList as it was.
                if ((roundedRectangle.animations.animateColor != null) || (roundedRectangle.animations.animateVisibility != null) || (roundedRectangle.animations.animateHorizontalPosition != null) || (roundedRectangle.animations.animateVerticalPosition != null) || (roundedRectangle.animations.animateHorizontalSlider != null) ||
                    (roundedRectangle.animations.animateVerticalSlider != null) || (roundedRectangle.animations.animateWidth != null) || (roundedRectangle.animations.animateHeight != null) || (roundedRectangle.animations.animateFill != null))
                    ObjectsList.AnimationsList = new AnimationBase[6];
                // The colour animation fills slot 0 and, as for the ellipse, is also given the
                // shape object itself.
                if (roundedRectangle.animations.animateColor != null)
                    GenerateScreenAnimationColors(ref ObjectsList.AnimationsList[0], roundedRectangle, facTalkParser, ObjectsList);
                // The visibility, position and slider animations share slot 1 through a single
                // generator call.
                if ((roundedRectangle.animations.animateVisibility != null) || (roundedRectangle.animations.animateHorizontalPosition != null) || (roundedRectangle.animations.animateVerticalPosition != null) || (roundedRectangle.animations.animateHorizontalSlider != null) ||
                    (roundedRectangle.animations.animateVerticalSlider != null))
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], roundedRectangle, facTalkParser);
                // Width and height share slot 2, and the height generator runs second when both
                // are present.
                if (roundedRectangle.animations.animateWidth != null)
                    GenerateScreenAnimationWidth(ref ObjectsList.AnimationsList[2], roundedRectangle, facTalkParser);
                if (roundedRectangle.animations.animateHeight != null)
                    GenerateScreenAnimationHeight(ref ObjectsList.AnimationsList[2], roundedRectangle, facTalkParser);
                // The fill animation takes slot 3, and slots 4 and 5 are not written here.
                if (roundedRectangle.animations.animateFill != null)
                    GenerateScreenAnimationFill(ref ObjectsList.AnimationsList[3], roundedRectangle, facTalkParser);
            }
            catch
            {
                // Logs the failure under the rounded-rectangle context with the shape's name, for
                // the file held in FtGlobal.currentFileGenerating.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Rounded Rectangle", "Invalid attribute", roundedRectangle.name);
                // Clears the caller's reference, just as the ellipse method does on failure.
                ObjectsList = null;
            }
        }
    }
}
