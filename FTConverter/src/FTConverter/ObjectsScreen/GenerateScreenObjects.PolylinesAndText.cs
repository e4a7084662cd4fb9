/*
 * Converts FactoryTalk polyline, polygon and text screen elements into an output object supplied
 * by the caller, filling its position, pen or border, background, point list or caption, font and
 * animation slots from the element's string attributes. Each public method writes into that object
 * through the ref parameter, so the caller chooses the concrete output type and the casts inside
 * must match it. Freehand and arc elements are passed unchanged to the polygon and polyline
 * converters. Animation details are delegated to the GenerateScreenAnimation methods, and each
 * kind gets a fixed slot in a six-entry array. An exception in any conversion is caught, logged
 * against the current file and element name, and leaves the caller's reference set to null.
 */
using System;

using System.Drawing;

using FTConverter;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {

        /// <summary>
        /// Generate an iSIGHT Polyline object.
        /// </summary>
        /// <param name="ObjectsList">A reference to the ObjectBase class.</param>
        /// <param name="facTalkParser">FactoryTalk håndtering,HMI Alarm, License, etc. .</param>
        /// <param name="polyline">The FactoryTalk Polyline object to generate.</param>
        public void GenerateScreenPolyline(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Polyline polyline)
        {
            // All steps below run inside one try block, so any failure, from a null attribute to
            // an unparseable colour or coordinate, skips the remaining steps and lands in the
            // catch at the end.
            try
            {
                // set the screen object position
                ObjectsList.Position = new PositionType();

                // Each TryParse leaves its out value at 0 when the attribute is null or not an
                // integer, so a missing or malformed coordinate becomes 0 instead of aborting the
                // conversion.
                int polyline_top;
                int.TryParse(polyline.top, out polyline_top);
                int polyline_height;
                int.TryParse(polyline.height, out polyline_height);
                int polyline_left;
                int.TryParse(polyline.left, out polyline_left);
                int polyline_width;
                int.TryParse(polyline.width, out polyline_width);


                // The output position is stored as edges rather than size: bottom is top plus
                // height and right is left plus width. For top "10", height "20", left "5" and
                // width "40" this gives top 10, left 5, bottom 30 and right 45.
                ObjectsList.Position.top = polyline_top.ToString();
                ObjectsList.Position.left = polyline_left.ToString();
                ObjectsList.Position.bottom = (polyline_top + polyline_height).ToString();
                ObjectsList.Position.right = (polyline_left + polyline_width).ToString();

                // Create the outline using the iGS line
                ObjectsList.Item = new PenType();

                // Set the outline width
                (ObjectsList.Item as PenType).Width = polyline.lineWidth;

                // Only "none" and "dash" are matched; "solid" and any other or unknown value fall
                // to the default solid pen.
                switch (polyline.lineStyle)
                {
                    case "none":
                        (ObjectsList.Item as PenType).Style = PenTypeStyle.NoLine;
                        (ObjectsList.Item as PenType).StyleSpecified = true;
                        break;

                    case "dash":
                        (ObjectsList.Item as PenType).Style = PenTypeStyle.DashedLine;
                        (ObjectsList.Item as PenType).StyleSpecified = true;
                        break;

                    default:
                        (ObjectsList.Item as PenType).Style = PenTypeStyle.SolidLine;
                        break;
                }

                // Set the outline color
                Color colourValue;

                // A value starting with "#" is read as an HTML colour code, so "#FF8000" gives R
                // 255, G 128, B 0; anything else is looked up by Color.FromName, which yields zero
                // components for a name it does not know. A malformed "#" code throws, and a null
                // foreColor throws on StartsWith; both end in the catch. Only R, G and B are
                // copied, as decimal strings, so alpha is dropped.
                if (polyline.foreColor.StartsWith("#"))
                    colourValue = System.Drawing.ColorTranslator.FromHtml(polyline.foreColor);
                else
                    colourValue = System.Drawing.Color.FromName(polyline.foreColor);

                (ObjectsList.Item as PenType).Color = new ColorType();
                (ObjectsList.Item as PenType).Color.r = colourValue.R.ToString();
                (ObjectsList.Item as PenType).Color.g = colourValue.G.ToString();
                (ObjectsList.Item as PenType).Color.b = colourValue.B.ToString();

                
                // Set the background color
                ObjectsList.Background = new ColorExType();
                // The single colourValue variable is reused for the back colour and, in the
                // gradient case, for the end colour, so each parse must happen just before its
                // components are copied out.
                ObjectsList.Background.Color = new ColorType();

                // The back colour follows the same "#"-or-name rule as the line colour.
                if (polyline.backColor.StartsWith("#"))
                    colourValue = System.Drawing.ColorTranslator.FromHtml(polyline.backColor);
                else
                    colourValue = System.Drawing.Color.FromName(polyline.backColor);

                ObjectsList.Background.Color.r = colourValue.R.ToString();
                ObjectsList.Background.Color.g = colourValue.G.ToString();
                ObjectsList.Background.Color.b = colourValue.B.ToString();

                // Set the bacground style
                switch (polyline.backStyle)
                {
                    // A backStyle other than "solid", "gradient" or "transparent" matches no case
                    // and leaves Background.Style unassigned here.
                    case ("solid"):
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;

                    // A gradient keeps the back colour as its start and stores endColor in
                    // Background.End, then picks the style from the direction and shading pair. A
                    // direction or shading name that matches no case leaves Style unassigned while
                    // End is still filled in.
                    case "gradient":
                        // Processing a gradient...      
                        if (polyline.endColor.StartsWith("#"))
                            colourValue = System.Drawing.ColorTranslator.FromHtml(polyline.endColor);
                        else
                            colourValue = System.Drawing.Color.FromName(polyline.endColor);

                        ObjectsList.Background.End = new ColorType();
                        ObjectsList.Background.End.r = colourValue.R.ToString();
                        ObjectsList.Background.End.g = colourValue.G.ToString();
                        ObjectsList.Background.End.b = colourValue.B.ToString();

                        switch (polyline.gradientDirection)
                        {
                            // Shading names map onto output styles that do not read alike:
                            // horizontal "from right" becomes HorizontalBottomToTop and "from
                            // left" becomes HorizontalTopToBottom, so keep each pair together when
                            // editing.
                            case ("gradientDirectionHorizontal"):
                                switch (polyline.gradientShadingStyle)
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

                            // Vertical shading maps by position in the same way: "from bottom"
                            // gives VerticalRightToLeft and "from top" gives VerticalLeftToRight,
                            // while inside and outside map to the centre styles.
                            case "gradientDirectionVertical":
                                switch (polyline.gradientShadingStyle)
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

                            // Diagonal-up "from right" maps to DiagonalUpLeftTopToRightBottom and
                            // "from left" to DiagonalUpRightBottomToLeftTop; inside and outside
                            // map to the centre-to-corners and corners-to-centre styles.
                            case "gradientDirectionDiagonalUp":
                                switch (polyline.gradientShadingStyle)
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

                            // Diagonal-down "from left" maps to DiagonalDownRightTopToLeftBottom
                            // and "from right" to DiagonalDownLeftBottomToRightTop; inside and
                            // outside again map to the centre and corner styles.
                            case "gradientDirectionDiagonalDown":
                                switch (polyline.gradientShadingStyle)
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

                    // Transparent selects the None background style, while the colour fields
                    // filled above stay in place.
                    case "transparent":
                        ObjectsList.Background.Style = ColorExTypeStyle.None;
                        break;
                }


                // Set the polygon path.
                string[] polylinePoints = polyline.path.Split(' ');

                // The path is a space-separated list of alternating X and Y values. Fewer than
                // four tokens still gets a two-point array, so the output never has fewer than two
                // slots; otherwise there is one point per pair and an odd trailing token is
                // dropped, so "0 0 10 10 20" gives 2 points and "20" is ignored. If the caller's
                // object is not an OpenPolygonType the cast yields null and this assignment throws
                // into the catch.
                if (polylinePoints.Length < 4)
                    (ObjectsList as OpenPolygonType).Points = new PointType[2];
                else
                    (ObjectsList as OpenPolygonType).Points = new PointType[polylinePoints.Length / 2];

                // These two counters index the X and the Y token of the current pair; both advance
                // by two for each point.
                int arrayEven2 = 0;
                int arrayValues2 = 1;
                // A single-token path such as "5" has no complete pair, so both points are set to
                // (0, 0).
                if (polylinePoints.Length < 2)
                {
                    (ObjectsList as OpenPolygonType).Points[0] = new PointType();
                    (ObjectsList as OpenPolygonType).Points[0].X = "0";
                    (ObjectsList as OpenPolygonType).Points[0].Y = "0";
                    (ObjectsList as OpenPolygonType).Points[1] = new PointType();
                    (ObjectsList as OpenPolygonType).Points[1].X = "0"; 
                    (ObjectsList as OpenPolygonType).Points[1].Y = "0";

                }
                else
                {
                    // Each pair of tokens is copied as text without checking that it is numeric;
                    // Split(' ') turns repeated spaces into empty tokens, which then take part in
                    // the pairing.
                    for (int j = 0; j < polylinePoints.Length / 2; j++)
                    {
                        (ObjectsList as OpenPolygonType).Points[j] = new PointType();
                        (ObjectsList as OpenPolygonType).Points[j].X = polylinePoints[arrayEven2];
                        (ObjectsList as OpenPolygonType).Points[j].Y = polylinePoints[arrayValues2];
                        // With exactly one pair (two or three tokens) the loop runs once and fills
                        // the second slot with a point one unit to the right at the same Y, so "10
                        // 20" gives (10, 20) and (11, 20). Convert.ToInt32 throws here when X is
                        // not an integer, which sends the element to the catch.
                        if (polylinePoints.Length/2 < 2)
                        {
                            (ObjectsList as OpenPolygonType).Points[j+1] = new PointType();
                            (ObjectsList as OpenPolygonType).Points[j+1].X = (Convert.ToInt32((ObjectsList as OpenPolygonType).Points[j].X) + 1).ToString();
                            (ObjectsList as OpenPolygonType).Points[j+1].Y = (ObjectsList as OpenPolygonType).Points[j].Y;
                        }
                        arrayEven2 = arrayEven2 + 2;
                        arrayValues2 = arrayValues2 + 2;
                    }
                }

                // Stays true unless at least one animation generator below is called; it decides
                // the reset of AnimationsList at the end.
                bool bAnimationsListNull = true;

                // Reading polyline.animations throws if it is null, ending in the catch. The array
                // is created only when some animation exists, and this condition is the union of
                // the branch conditions below, so a created array always gets at least one
                // generator call.
                if (
                    (polyline.animations.animateColor != null) ||
                    (polyline.animations.animateVisibility != null) ||
                    (polyline.animations.animateHorizontalPosition != null) ||
                    (polyline.animations.animateVerticalPosition != null) ||
                    (polyline.animations.animateHorizontalSlider != null) ||
                    (polyline.animations.animateVerticalSlider != null) ||
                    (polyline.animations.animateWidth != null) ||
                    (polyline.animations.animateHeight != null) ||
                    (polyline.animations.animateRotation != null)
                    )
                {
                    // Slots are fixed by kind: 0 colour, 1 visibility and position, 2 width and
                    // height, 3 fill, 4 rotation; no call in this file writes slot 5.
                    ObjectsList.AnimationsList = new AnimationBase[6];
                }

                if (polyline.animations.animateColor != null)
                {
                    bAnimationsListNull = false;
                    // The colour generator also receives the output object itself, while the other
                    // generators get only the element and the parser.
                    GenerateScreenAnimationColors(ref ObjectsList.AnimationsList[0], polyline, facTalkParser, ObjectsList);
                }

                if ((polyline.animations.animateVisibility != null) ||
                    (polyline.animations.animateHorizontalPosition != null) ||
                    (polyline.animations.animateVerticalPosition != null) ||
                    (polyline.animations.animateHorizontalSlider != null) ||
                    (polyline.animations.animateVerticalSlider != null))
                {
                    bAnimationsListNull = false;
                    // Visibility, both position animations and both slider animations share slot 1
                    // and one generator call.
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], polyline, facTalkParser);
                }

                if (polyline.animations.animateWidth != null)
                {
                    bAnimationsListNull = false;
                    // Width and height both pass slot 2; when both exist, the height call comes
                    // second and receives whatever the width call left in that slot.
                    GenerateScreenAnimationWidth(ref ObjectsList.AnimationsList[2], polyline, facTalkParser);
                }

                if (polyline.animations.animateHeight != null)
                {
                    bAnimationsListNull = false;
                    GenerateScreenAnimationHeight(ref ObjectsList.AnimationsList[2], polyline, facTalkParser);
                }

                if (polyline.animations.animateRotation != null)
                {
                    bAnimationsListNull = false;
                    GenerateScreenAnimationRotation(ref ObjectsList.AnimationsList[4], polyline, facTalkParser);
                }

                if (bAnimationsListNull == true)
                {
                    // With no animation at all, the list is set to null, so any value it held on
                    // entry is dropped.
                    ObjectsList.AnimationsList = null;
                }

            }
            catch
            {

                // The log entry carries the current file, the step label and the element name;
                // then the caller's variable is set to null through ref, so callers must check for
                // null before using the object, since the partly filled object is no longer
                // reachable through it.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Polyline", "Invalid attribute", polyline.name);
                ObjectsList = null;

            }
        }

        /// <summary>
        /// Generate an iSIGHT Polygon object.
        /// </summary>
        /// <param name="ObjectsList">A reference to the ObjectBase class.</param>
        /// <param name="facTalkParser">FactoryTalk håndtering,HMI Alarm, License, etc. .</param>
        /// <param name="polygon">The FactoryTalk Polygon object to generate.</param>
        public void GenerateScreenPolygon(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Polygon polygon)
        {
            // Runs the same steps as the polyline converter, except that points go to a
            // ClosedPolygonType, fill animations are handled, and AnimationsList is not reset when
            // no animation exists.
            try
            {
                ObjectsList.Position = new PositionType();

                // Missing or unparseable coordinates again become 0 through TryParse.
                int polygon_top;
                int.TryParse(polygon.top, out polygon_top);
                int polygon_height;
                int.TryParse(polygon.height, out polygon_height);
                int polygon_left;
                int.TryParse(polygon.left, out polygon_left);
                int polygon_width;
                int.TryParse(polygon.width, out polygon_width);

                // No check rejects negative sizes, so a negative height puts bottom above top;
                // left "0" with width "100" gives right "100".
                ObjectsList.Position.top = polygon_top.ToString();
                ObjectsList.Position.left = polygon_left.ToString();
                ObjectsList.Position.bottom = (polygon_top + polygon_height).ToString();
                ObjectsList.Position.right = (polygon_left + polygon_width).ToString();

                ObjectsList.Item = new PenType();
                (ObjectsList.Item as PenType).Width = polygon.lineWidth;

                // Same line-style mapping as for polylines: only "none" and "dash" are recognised
                // and everything else becomes solid.
                switch (polygon.lineStyle)
                {
                    case "none":
                        (ObjectsList.Item as PenType).Style = PenTypeStyle.NoLine;
                        (ObjectsList.Item as PenType).StyleSpecified = true;
                        break;

                    case "dash":
                        (ObjectsList.Item as PenType).Style = PenTypeStyle.DashedLine;
                        (ObjectsList.Item as PenType).StyleSpecified = true;
                        break;

                    default:
                        (ObjectsList.Item as PenType).Style = PenTypeStyle.SolidLine;
                        break;
                }

                Color colourValue;

                // An unknown colour name gives the components "0", "0", "0" through
                // Color.FromName, while a bad "#" code throws into the catch.
                if (polygon.foreColor.StartsWith("#"))
                    colourValue = System.Drawing.ColorTranslator.FromHtml(polygon.foreColor);
                else
                    colourValue = System.Drawing.Color.FromName(polygon.foreColor);

                (ObjectsList.Item as PenType).Color = new ColorType();
                (ObjectsList.Item as PenType).Color.r = colourValue.R.ToString();
                (ObjectsList.Item as PenType).Color.g = colourValue.G.ToString();
                (ObjectsList.Item as PenType).Color.b = colourValue.B.ToString();

                // Background is created before the style switch so that the gradient branch can
                // attach End to it.
                ObjectsList.Background = new ColorExType();
                ObjectsList.Background.Color = new ColorType();

                if (polygon.backColor.StartsWith("#"))
                    colourValue = System.Drawing.ColorTranslator.FromHtml(polygon.backColor);
                else
                    colourValue = System.Drawing.Color.FromName(polygon.backColor);

                ObjectsList.Background.Color.r = colourValue.R.ToString();
                ObjectsList.Background.Color.g = colourValue.G.ToString();
                ObjectsList.Background.Color.b = colourValue.B.ToString();

                switch (polygon.backStyle)
                {
                    case ("solid"):
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;

                    // The gradient branch overwrites colourValue with endColor only after the back
                    // colour has been copied, so the order of these two copies matters.
                    case "gradient":
                        // Processing a gradient...      
                        if (polygon.endColor.StartsWith("#"))
                            colourValue = System.Drawing.ColorTranslator.FromHtml(polygon.endColor);
                        else
                            colourValue = System.Drawing.Color.FromName(polygon.endColor);

                        ObjectsList.Background.End = new ColorType();
                        ObjectsList.Background.End.r = colourValue.R.ToString();
                        ObjectsList.Background.End.g = colourValue.G.ToString();
                        ObjectsList.Background.End.b = colourValue.B.ToString();

                        // Direction and shading names are compared exactly and case-sensitively,
                        // as in every string switch here; the mapping is the same as for
                        // polylines.
                        switch (polygon.gradientDirection)
                        {
                            case ("gradientDirectionHorizontal"):
                                switch (polygon.gradientShadingStyle)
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
                                switch (polygon.gradientShadingStyle)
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
                                switch (polygon.gradientShadingStyle)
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
                                switch (polygon.gradientShadingStyle)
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
                        ObjectsList.Background.Style = ColorExTypeStyle.None;
                        break;
                }

                // Set the polygon path.
                string[] polygonPoints = polygon.path.Split(' ');

                // The output must be a ClosedPolygonType or the cast yields null and this
                // assignment throws into the catch. Sizing follows the polyline rule: two points
                // for fewer than four tokens, otherwise one per pair.
                if (polygonPoints.Length < 4)
                    (ObjectsList as ClosedPolygonType).Points = new PointType[2];
                else
                    (ObjectsList as ClosedPolygonType).Points = new PointType[polygonPoints.Length / 2];

                int arrayEven = 0;
                int arrayValues = 1;
                // A one-token path gets two points at (0, 0).
                if (polygonPoints.Length < 2)
                {
                    (ObjectsList as ClosedPolygonType).Points[0] = new PointType();
                    (ObjectsList as ClosedPolygonType).Points[0].X = "0";
                    (ObjectsList as ClosedPolygonType).Points[0].Y = "0";
                    (ObjectsList as ClosedPolygonType).Points[1] = new PointType();
                    (ObjectsList as ClosedPolygonType).Points[1].X = "0"; 
                    (ObjectsList as ClosedPolygonType).Points[1].Y = "0";
                }
                else
                {
                    // For "0 0 50 0 50 50" the loop runs three times and builds (0,0), (50,0) and
                    // (50,50); no closing point back to the first one is added here.
                    for (int j = 0; j < polygonPoints.Length / 2; j++)
                    {
                        (ObjectsList as ClosedPolygonType).Points[j] = new PointType();
                        (ObjectsList as ClosedPolygonType).Points[j].X = polygonPoints[arrayEven];
                        (ObjectsList as ClosedPolygonType).Points[j].Y = polygonPoints[arrayValues];
                        // Only a single-pair path adds a synthetic second point at X plus one with
                        // the same Y.
                        if (polygonPoints.Length/2 < 2)
                        {
                            (ObjectsList as ClosedPolygonType).Points[j+1] = new PointType();
                            (ObjectsList as ClosedPolygonType).Points[j+1].X = (Convert.ToInt32((ObjectsList as ClosedPolygonType).Points[j].X) + 1).ToString();
                            (ObjectsList as ClosedPolygonType).Points[j+1].Y = (ObjectsList as ClosedPolygonType).Points[j].Y;
                        }
                        arrayEven = arrayEven + 2;
                        arrayValues = arrayValues + 2;
                    }
                }

                // Unlike the polyline condition, this one includes fill, which uses slot 3.
                if ((polygon.animations.animateColor != null) ||
                    (polygon.animations.animateVisibility != null) ||
                    (polygon.animations.animateHorizontalPosition != null) ||
                    (polygon.animations.animateVerticalPosition != null) ||
                    (polygon.animations.animateHorizontalSlider != null) ||
                    (polygon.animations.animateVerticalSlider != null) ||
                    (polygon.animations.animateWidth != null) ||
                    (polygon.animations.animateHeight != null) ||
                    (polygon.animations.animateFill != null) ||
                    (polygon.animations.animateRotation != null)
                    )
                {
                    ObjectsList.AnimationsList = new AnimationBase[6];
                }

                // No flag records whether a generator ran, so when no animation exists
                // AnimationsList keeps whatever value it had on entry.
                if (polygon.animations.animateColor != null)
                {
                    // As with polylines, the colour generator is also given the output object.
                    GenerateScreenAnimationColors(ref ObjectsList.AnimationsList[0], polygon, facTalkParser, ObjectsList);
                }

                if ((polygon.animations.animateVisibility != null) ||
                    (polygon.animations.animateHorizontalPosition != null) ||
                    (polygon.animations.animateVerticalPosition != null) ||
                    (polygon.animations.animateHorizontalSlider != null) ||
                    (polygon.animations.animateVerticalSlider != null))
                {
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], polygon, facTalkParser);
                }

                if (polygon.animations.animateWidth != null)
                {
                    GenerateScreenAnimationWidth(ref ObjectsList.AnimationsList[2], polygon, facTalkParser);
                }

                if (polygon.animations.animateHeight != null)
                {
                    // Height shares slot 2 with width and runs after it, receiving whatever the
                    // width call left there.
                    GenerateScreenAnimationHeight(ref ObjectsList.AnimationsList[2], polygon, facTalkParser);
                }

                if (polygon.animations.animateFill != null)
                {
                    // Fill is the only animation written to slot 3.
                    GenerateScreenAnimationFill(ref ObjectsList.AnimationsList[3], polygon, facTalkParser);
                }

                if (polygon.animations.animateRotation != null)
                {
                    GenerateScreenAnimationRotation(ref ObjectsList.AnimationsList[4], polygon, facTalkParser);
                }

            }
            catch
            {

                // Failures are logged under the "Generate Polygon" label and the caller's
                // reference becomes null.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Polygon", "Invalid attribute", polygon.name);
                ObjectsList = null;

            }
        }

        /// <summary>
        /// Generate an iSIGHT Freehand object.
        /// </summary>
        /// <param name="ObjectsList">A reference to the ObjectBase class.</param>
        /// <param name="facTalkParser">FactoryTalk håndtering,HMI Alarm, License, etc. .</param>
        /// <param name="freehand">The FactoryTalk Polygon object to generate.</param>
        public void GenerateScreenFreehand(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Polygon freehand)
        {
            // Freehand elements have the polygon type and are converted exactly as polygons, so
            // the output object must be a ClosedPolygonType and failures are logged under the
            // polygon label.
            GenerateScreenPolygon(ref ObjectsList, facTalkParser, freehand);
        }

        /// <summary>
        /// Generate an iSIGHT Arc object.
        /// </summary>
        /// <param name="ObjectsList">A reference to the ObjectBase class.</param>
        /// <param name="facTalkParser">FactoryTalk håndtering,HMI Alarm, License, etc. .</param>
        /// <param name="arc">The FactoryTalk Arc object to generate.</param>
        public void GenerateArc(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Arc arc)
        {
            // Arcs go through the polyline converter, so an arc gets an open point list from its
            // path, the polyline animation slots and the polyline log label on failure; the output
            // object must be an OpenPolygonType.
            GenerateScreenPolyline(ref ObjectsList, facTalkParser, arc);
        }

        /// <summary>
        /// Generate an iSIGHT Text object.
        /// </summary>
        /// <param name="ObjectsList">A reference to the ObjectBase class.</param>
        /// <param name="facTalkParser">FactoryTalk håndtering,HMI Alarm, License, etc. .</param>
        /// <param name="text">The FactoryTalk Text object to generate.</param>
        public void GenerateText(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Text text)
        {
            // Text fills the same position and background as the shapes but uses a border instead
            // of a pen, and adds caption, alignment, font and wrap settings to a RectangleType
            // output.
            try
            {
                // The element name is stored before any other step, so it is already set while
                // ConvertExpression and AnalyzeCaption run further down.
                FtGlobal.currentObjectGenerating = text.name;

                ObjectsList.Position = new PositionType();
                int text_top;
                int.TryParse(text.top, out text_top);
                int text_height;
                int.TryParse(text.height, out text_height);
                int text_left;
                int.TryParse(text.left, out text_left);
                int text_width;
                int.TryParse(text.width, out text_width);

                ObjectsList.Position.top = text_top.ToString();
                ObjectsList.Position.left = text_left.ToString();
                // Bottom and right get 4 more than top plus height and left plus width, so top 10
                // with height 20 gives bottom 34.
                ObjectsList.Position.bottom = (text_top + text_height + 4).ToString();
                ObjectsList.Position.right = (text_left + text_width + 4).ToString();

                Color colourValue;

                // Every text gets a border of width "2" whose style is NoLine, whatever the source
                // element specifies.
                ObjectsList.Item = new BorderType();
                (ObjectsList.Item as BorderType).StyleSpecified = true;
                (ObjectsList.Item as BorderType).Width = "2";
                (ObjectsList.Item as BorderType).Style = BorderTypeStyle.NoLine;

                // Set the background color
                ObjectsList.Background = new ColorExType();
                ObjectsList.Background.Color = new ColorType();

                // The back colour uses the "#"-or-name rule; alpha is dropped.
                if (text.backColor.StartsWith("#"))
                    colourValue = System.Drawing.ColorTranslator.FromHtml(text.backColor);
                else
                    colourValue = System.Drawing.Color.FromName(text.backColor);

                ObjectsList.Background.Color.r = colourValue.R.ToString();
                ObjectsList.Background.Color.g = colourValue.G.ToString();
                ObjectsList.Background.Color.b = colourValue.B.ToString();

                // Set the bacground style
                switch (text.backStyle)
                {
                    // Only "solid" and "transparent" are handled; text has no gradient case, so
                    // any other backStyle leaves Style unassigned.
                    case ("solid"):
                        {
                            ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                            break;
                        }
                    case "transparent":
                        {
                            ObjectsList.Background.Style = ColorExTypeStyle.None;
                            break;
                        }
                }

                // For a NumericDisplaySE element with a first connection, the caption comes from
                // that connection's expression through ConvertExpression; otherwise it comes from
                // the caption attribute through AnalyzeCaption. A null typeObject, or a null or
                // empty connection array, throws here and ends in the catch, and so does an output
                // that is not a RectangleType.
                if ((text.typeObject.Equals("NumericDisplaySE")) && (text.connections.connection[0] != null))
                {
                    // Message display
                    (ObjectsList as RectangleType).Caption = ConvertExpression(text.connections.connection[0].expression, false, false);
                }
                else
                {
                    // Message display
                    (ObjectsList as RectangleType).Caption = AnalyzeCaption(text.caption);
                }
                (ObjectsList as RectangleType).AlignSpecified = true;
                // Source names use "middle" where the output uses Center; an unknown or missing
                // alignment falls back to Center.
                switch (text.alignment)
                {
                    case "topLeft":
                        (ObjectsList as RectangleType).Align = AlignType.TopLeft;
                        break;

                    case "topCenter":
                        (ObjectsList as RectangleType).Align = AlignType.TopCenter;
                        break;

                    case "topRight":
                        (ObjectsList as RectangleType).Align = AlignType.TopRight;
                        break;

                    case "middleLeft":
                        (ObjectsList as RectangleType).Align = AlignType.CenterLeft;
                        break;

                    case "middleCenter":
                        (ObjectsList as RectangleType).Align = AlignType.Center;
                        break;

                    case "middleRight":
                        (ObjectsList as RectangleType).Align = AlignType.CenterRight;
                        break;

                    case "bottomLeft":
                        (ObjectsList as RectangleType).Align = AlignType.BottomLeft;
                        break;

                    case "bottomCenter":
                        (ObjectsList as RectangleType).Align = AlignType.BottomCenter;
                        break;

                    case "bottomRight":
                        (ObjectsList as RectangleType).Align = AlignType.BottomRight;
                        break;

                    default:
                        (ObjectsList as RectangleType).Align = AlignType.Center;
                        break;
                }

                // The font and its colour object are created before any of their fields are
                // filled.
                ObjectsList.Font = new FontType();
                ObjectsList.Font.FontColor = new ColorType();

                // Set font name
                ObjectsList.Font.Name = text.fontFamily;

                // A text that is both bold and italic gets Bold and Italic. Italic without bold gets
                // Italic.
                if (text.bold == "true")
                {
                    // FontStyle is a flags enum, so the combined value's ToString gives "Bold,
                    // Italic"; the other branches give "Bold", "Italic" or "Regular". Only the
                    // exact string "true" counts as set.
                    if (text.italic == "true")
                        ObjectsList.Font.Style = (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic).ToString();
                    else
                        ObjectsList.Font.Style = System.Drawing.FontStyle.Bold.ToString();
                }
                else if (text.italic == "true")
                    ObjectsList.Font.Style = System.Drawing.FontStyle.Italic.ToString();
                else
                    ObjectsList.Font.Style = System.Drawing.FontStyle.Regular.ToString();

                // GdiCharSet is fixed at 0. The size below is parsed with the invariant culture,
                // so "10.5" always uses a dot as its decimal separator, and the int cast truncates
                // it to "10"; a non-numeric size throws into the catch.
                ObjectsList.Font.GdiCharSet = 0;

                // Set the font size
                ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(text.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();

                // Set the font colour
                if (text.foreColor.StartsWith("#"))
                    colourValue = System.Drawing.ColorTranslator.FromHtml(text.foreColor);
                else
                    colourValue = System.Drawing.Color.FromName(text.foreColor);

                // The font colour follows the "#"-or-name rule, so an unknown name yields "0",
                // "0", "0".
                ObjectsList.Font.FontColor.r = colourValue.R.ToString();
                ObjectsList.Font.FontColor.g = colourValue.G.ToString();
                ObjectsList.Font.FontColor.b = colourValue.B.ToString();

                // An empty wordWrap leaves WrapText unspecified; any other value must parse as
                // "true" or "false" in any letter case, or Boolean.Parse throws into the catch, as
                // a null wordWrap does on Equals.
                if (!text.wordWrap.Equals(""))
                {
                    (ObjectsList as RectangleType).WrapTextSpecified = true;
                    (ObjectsList as RectangleType).WrapText = Boolean.Parse(text.wordWrap);
                }

                (ObjectsList as RectangleType).MultilineSpecified = true;
                (ObjectsList as RectangleType).Multiline = true;

                // Text has no rotation branch, and the condition covers fill; the slot layout
                // matches the shape converters.
                if ((text.animations.animateColor != null) ||
                    (text.animations.animateVisibility != null) ||
                    (text.animations.animateHorizontalPosition != null) ||
                    (text.animations.animateVerticalPosition != null) ||
                    (text.animations.animateHorizontalSlider != null) ||
                    (text.animations.animateVerticalSlider != null) ||
                    (text.animations.animateWidth != null) ||
                    (text.animations.animateHeight != null) ||
                    (text.animations.animateFill != null)
                    )
                {
                    ObjectsList.AnimationsList = new AnimationBase[6];
                }

                if (text.animations.animateColor != null)
                {
                    // The colour generator gets the output object as well as the text element.
                    GenerateScreenAnimationColors(ref ObjectsList.AnimationsList[0], text, facTalkParser, ObjectsList);
                }

                if ((text.animations.animateVisibility != null) ||
                    (text.animations.animateHorizontalPosition != null) ||
                    (text.animations.animateVerticalPosition != null) ||
                    (text.animations.animateHorizontalSlider != null) ||
                    (text.animations.animateVerticalSlider != null))
                {
                    // All visibility, position and slider animations are handled by one call into
                    // slot 1.
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], text, facTalkParser);
                }

                if (text.animations.animateWidth != null)
                {
                    GenerateScreenAnimationWidth(ref ObjectsList.AnimationsList[2], text, facTalkParser);
                }

                if (text.animations.animateHeight != null)
                {
                    // Height follows width into the same slot 2.
                    GenerateScreenAnimationHeight(ref ObjectsList.AnimationsList[2], text, facTalkParser);
                }

                if (text.animations.animateFill != null)
                {
                    // Fill goes to slot 3, as for polygons; slots 4 and 5 stay empty for text.
                    GenerateScreenAnimationFill(ref ObjectsList.AnimationsList[3], text, facTalkParser);
                }

            }
            catch
            {

                // Failures are logged under the "Generate Text" label and the caller's reference
                // is set to null.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Text", "Invalid attribute", text.name);
                ObjectsList = null;

            }
        }
        
    }
}
