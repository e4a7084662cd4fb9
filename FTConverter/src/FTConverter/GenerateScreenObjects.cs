/*
 * Converts one source group and its children into an output symbol object, calling itself for
 * nested groups. It first fills up to four of six animation slots from the group's animations,
 * then sizes the child array, with one spare slot when any animation exists. A type switch over
 * the source children picks an output type and a generator for each, and widens a running bounding
 * box, mostly from each converted child's position strings. Polyline, Freehand and filled Arc
 * children take two slots, so the array grows during the loop. Afterwards a 1 by 1 placeholder
 * fills the spare slot, null slots are removed, and any exception logs the group name and nulls
 * the caller's reference.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace FTConverter
{
    namespace ObjectsScreen
    {
        ///<summary>
        ///Class GenerateScreenObjects
        ///</summary>
        public partial class GenerateScreenObjects
        {

            /// <summary>
            /// Generates the screen group.
            /// </summary>
            /// <param name="ObjectsList">The objects list.</param>
            /// <param name="facTalkParser">The fac talk parser.</param>
            /// <param name="group">The group.</param>
            /// <param name="iObjIND">The i obj IND.</param>
            /// <param name="data">The data.</param>
            public void GenerateScreenGroup(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Group group, int iObjIND, Screen data)
            {
                // Every step below, including the recursion for nested groups, shares this single
                // handler.
                try
                {
                    // minL and minT start at the largest int, so the first child always sets them.
                    // maxR and maxB grow from zero.
                    int minL = int.MaxValue;
                    // The fallback to 0 for top and left happens in the position rebuild, not
                    // here, so minT and minL keep the sentinel until some child sets them. If the
                    // group has no children, the loop body never runs and the group's Position is
                    // not rebuilt at all.
                    int minT = int.MaxValue;
                    // Because maxR starts at 0 and only grows, children lying wholly at negative x
                    // still leave a right edge of 0. For example, rights of -20 and -5 never beat
                    // 0.
                    int maxR = 0;
                    // maxB behaves like maxR on the vertical axis: bottoms of 40 and 25 end at 40,
                    // and bottoms that are all negative end at 0.
                    int maxB = 0;
                    // The flag is read twice more: once to size the child array with a spare slot,
                    // and once after the loop to add the placeholder in that slot.
                    bool bHasAnimArray = false;

                    // This is the source child count. It grows during the loop each time a source
                    // adds a second output object.
                    int iObjCnt = group.objects.Count;
                    // cnt only ever indexes group.objects, while iCnt indexes the output array and
                    // is reused after the loop as the placeholder's index.
                    int iCnt = 0, cnt = 0;


                    // The animation array is created only if at least one of these nine animations
                    // exists. That flag also decides whether the extra placeholder slot is
                    // reserved.
                    if (group.animations.animateColor != null || group.animations.animateVisibility != null || group.animations.animateHorizontalPosition != null || group.animations.animateVerticalPosition != null || group.animations.animateHorizontalSlider != null || group.animations.animateVerticalSlider != null || group.animations.animateWidth != null || group.animations.animateHeight != null || group.animations.animateFill != null)
                    {
                        // The six slots are fixed by meaning. Slot 0 holds colour, 1 holds
                        // visibility and position, 2 holds size and 3 holds fill. Slots 4 and 5
                        // are never written here and stay null.
                        ObjectsList.AnimationsList = new AnimationBase[6];
                        // Later code checks this flag rather than the array's contents, so the
                        // spare slot and the placeholder depend only on which source animations
                        // are present, not on what the generators store.
                        bHasAnimArray = true;
                    }

                    // The colour generator also receives the group object itself, unlike the
                    // others.
                    if (group.animations.animateColor != null)
                        GenerateScreenAnimationColors(ref ObjectsList.AnimationsList[0], group, facTalkParser, ObjectsList);

                    // Visibility, both positions and both sliders all share a single generator and
                    // slot 1.
                    if (group.animations.animateVisibility != null || group.animations.animateHorizontalPosition != null || group.animations.animateVerticalPosition != null || group.animations.animateHorizontalSlider != null || group.animations.animateVerticalSlider != null)
                        GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], group, facTalkParser);

                    // Width and height animations both target slot 2. When both are present, the
                    // later call is the one that writes the slot.
                    if (group.animations.animateWidth != null)
                        GenerateScreenAnimationWidth(ref ObjectsList.AnimationsList[2], group, facTalkParser);

                    // The slot is passed by ref, so when width ran first, the height generator
                    // receives whatever the width generator stored there.
                    if (group.animations.animateHeight != null)
                        GenerateScreenAnimationHeight(ref ObjectsList.AnimationsList[2], group, facTalkParser);

                    // No other step in this method writes slot 3, so the fill result stands as
                    // generated.
                    if (group.animations.animateFill != null)
                        GenerateScreenAnimationFill(ref ObjectsList.AnimationsList[3], group, facTalkParser);

                    // When animations exist, one extra slot is reserved at the end for the
                    // placeholder rectangle added after the loop. Without it, that rectangle would
                    // overwrite the last real child.
                    if (bHasAnimArray)
                    {
                        ((SymbolType)ObjectsList).ObjectsList = new ObjectBase[iObjCnt + 1];
                    }
                    else
                    {
                        ((SymbolType)ObjectsList).ObjectsList = new ObjectBase[iObjCnt];
                    }


                    // iCnt is the index in the output array and cnt is the index in the source
                    // list. They start together but drift apart when a Polyline, Freehand or
                    // filled Arc writes two output objects. Each time that happens, iObjCnt grows
                    // by one with iCnt, so the loop still visits every source object. For example,
                    // three sources where the first is a filled polyline give output slots 0 and 1
                    // for it, then 2 and 3 for the others.
                    for (iCnt = 0, cnt = 0; iCnt < iObjCnt; iCnt++, cnt++)
                    {
                        // The switch compares the typeObject string exactly and has no default
                        // case. A name that is not listed, or is cased differently, matches
                        // nothing: its slot keeps the null the new array started with, the bounds
                        // stay as they were, and the sweep at the end removes the slot. A source
                        // whose cast to ScreenFT.Base fails throws here and fails the whole group.
                        switch (((ScreenFT.Base)group.objects[cnt]).typeObject)
                        {
                            // Rectangle shows the pattern most cases follow: one new output object
                            // in slot iCnt, one generator call that fills it from the source, then
                            // the shared tab order and four bounds checks. With iObjIND 4, every
                            // child's tab order is "5".
                            case "Rectangle":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                // Every child gets the same tab order, one more than the group's
                                // index.
                                GenerateScreenRectangle(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Rectangle)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                // The bounds use int.Parse on the converted object's position
                                // strings. A non-integer value throws and fails the whole group.
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                // Right and bottom are compared with > and left and top with <, so
                                // the four values form the smallest box holding every child's box.
                                // For example, children at 10,10 to 50,40 and 30,5 to 80,20 give
                                // left 10, top 5, right 80 and bottom 40.
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                // minL and minT start at the largest int, so the first child
                                // always sets them. For example, lefts of 30 and then 10 give 10.
                                // maxR and maxB start at zero and only grow.
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                // A child whose top is 0 sets minT to 0. That is the same value
                                // the fallback gives when no child set it, so the two cases cannot
                                // be told apart afterwards.
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                // The break leads to the position rebuild after the switch. That
                                // rebuild runs on every iteration, including those whose slot
                                // ended up null.
                                break;
                            // Line is the one case that takes its bounds from the source data
                            // instead of from the converted object's Position.
                            case "Line":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new LineType();
                                // The converted line's Position is never read in this case, so
                                // these bounds do not depend on what the line generator writes
                                // there.
                                GenerateScreenLine(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Line)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                // The line string is read as four space-separated integers, x1 y1
                                // x2 y2. The smaller coordinate on each axis feeds left and top,
                                // and the larger feeds right and bottom.
                                string[] Points = ((ScreenFT.Line)group.objects[cnt]).line.Split(' ');
                                // Split uses single spaces, so each of the first four pieces must
                                // be an integer. Doubled spaces give an empty piece, which
                                // int.Parse rejects, and the exception fails the whole group.
                                // Pieces after the fourth are ignored.
                                if (Math.Min(int.Parse(Points[0]), int.Parse(Points[2])) < minL)
                                    minL = Math.Min(int.Parse(Points[0]), int.Parse(Points[2]));
                                // Points[1] and Points[3] are the y values, and the smaller of the
                                // two competes for minT.
                                if (Math.Min(int.Parse(Points[1]), int.Parse(Points[3])) < minT)
                                    minT = Math.Min(int.Parse(Points[1]), int.Parse(Points[3]));
                                // Ordering each pair first makes a line drawn right to left count
                                // the same as one drawn left to right. For example, "80 10 20 60"
                                // gives left 20, top 10, right 80 and bottom 60.
                                if (Math.Max(int.Parse(Points[0]), int.Parse(Points[2])) > maxR)
                                    maxR = Math.Max(int.Parse(Points[0]), int.Parse(Points[2]));
                                // The larger y is the lower end on screen, since screen y grows
                                // downward, so it is the one compared with maxB.
                                if (Math.Max(int.Parse(Points[1]), int.Parse(Points[3])) > maxB)
                                    maxB = Math.Max(int.Parse(Points[1]), int.Parse(Points[3]));
                                // The line takes one slot, so iCnt and cnt stay in step.
                                break;
                            // Ellipse has two outcomes: a ClosedPolygonType traced from the
                            // transform, or an EllipseType. Both take one slot and share the tab
                            // order and bounds steps after the branch.
                            case "Ellipse":
                                // An ellipse only takes the polygon route when all six transform
                                // values are present. Otherwise it is emitted as a plain ellipse.
                                if ((((ScreenFT.Ellipse)group.objects[cnt]).transform != null) && (((ScreenFT.Ellipse)group.objects[cnt]).transform.shearHeight != null)
                                    && (((ScreenFT.Ellipse)group.objects[cnt]).transform.shearWidth != null) && (((ScreenFT.Ellipse)group.objects[cnt]).transform.scaleHeight != null)
                                    && (((ScreenFT.Ellipse)group.objects[cnt]).transform.scaleWidth != null) && (((ScreenFT.Ellipse)group.objects[cnt]).transform.offsetHeight != null)
                                    && (((ScreenFT.Ellipse)group.objects[cnt]).transform.offsetWidth != null))
                                {

                                    // The point list is replaced by the generator's result below.
                                    List<Point> pnts = new List<Point>();

                                    // Nothing changes these before the call. Unlike Wedge and Arc,
                                    // the ellipse reads no angles from its source.
                                    double startAngle = 0;
                                    // The end equals the start at the call, with both at 0.
                                    double endAngle = 0;
                                    // These transform values are parsed with the invariant
                                    // culture, as in the Wedge and Arc cases below.
                                    double scaleHeight = double.Parse(((ScreenFT.Ellipse)group.objects[cnt]).transform.scaleHeight, System.Globalization.CultureInfo.InvariantCulture);
                                    // The null checks above rule out a missing value, so only a
                                    // malformed number throws here. The ellipse case has no try of
                                    // its own, so that exception reaches the outer catch and the
                                    // whole group becomes null.
                                    double scaleWidth = double.Parse(((ScreenFT.Ellipse)group.objects[cnt]).transform.scaleWidth, System.Globalization.CultureInfo.InvariantCulture);
                                    // The parse order here does not matter, but the call below
                                    // takes each pair width first, then height.
                                    double shearHeight = double.Parse(((ScreenFT.Ellipse)group.objects[cnt]).transform.shearHeight, System.Globalization.CultureInfo.InvariantCulture);
                                    // The shear values fill the fifth and sixth argument positions
                                    // in the call below.
                                    double shearWidth = double.Parse(((ScreenFT.Ellipse)group.objects[cnt]).transform.shearWidth, System.Globalization.CultureInfo.InvariantCulture);
                                    // Offsets are doubles like the other transform values, so a
                                    // value such as "12.5" is accepted here, while the Position
                                    // strings read for bounds must be whole numbers.
                                    double offsetHeight = double.Parse(((ScreenFT.Ellipse)group.objects[cnt]).transform.offsetHeight, System.Globalization.CultureInfo.InvariantCulture);
                                    // offsetWidth is the seventh argument and offsetHeight the
                                    // eighth, just before the flag.
                                    double offsetWidth = double.Parse(((ScreenFT.Ellipse)group.objects[cnt]).transform.offsetWidth, System.Globalization.CultureInfo.InvariantCulture);

                                    // The generator is built with null only to use its arc-point
                                    // calculation.
                                    ZalvelioXMLGenerator zalvelioGenerator = new ZalvelioXMLGenerator(null);

                                    // Start and end angle are both 0 here, and the last argument
                                    // is false, unlike the Wedge call, which passes true.
                                    pnts = zalvelioGenerator.CalculateArcPoints(startAngle, endAngle, scaleWidth, scaleHeight, shearWidth, shearHeight, offsetWidth, offsetHeight, false);

                                    // Each point is appended to whatever path text the source
                                    // object already holds, as "X Y " pairs.
                                    foreach (Point point in pnts)
                                    {
                                        ((ScreenFT.Ellipse)group.objects[cnt]).path += point.X + " ";
                                        ((ScreenFT.Ellipse)group.objects[cnt]).path += point.Y + " ";
                                    }

                                    ((SymbolType)ObjectsList).ObjectsList[iCnt] = new ClosedPolygonType();
                                    // The ellipse is passed on in its Polygon form, so the
                                    // generated path above becomes its outline.
                                    GenerateScreenPolygon(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Polygon)group.objects[cnt]);
                                }
                                else
                                {
                                    ((SymbolType)ObjectsList).ObjectsList[iCnt] = new EllipseType();
                                    // Without a full transform, the ellipse keeps its own type and
                                    // position.
                                    GenerateScreenEllipse(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Ellipse)group.objects[cnt]);
                                }

                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                // These checks read the Position of whichever object was built,
                                // polygon or ellipse, so they rely on that generator having set
                                // all four edges. A missing edge makes int.Parse throw and fails
                                // the group.
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // RoundedRectangle keeps its own output type and generator and follows
                            // the single-slot pattern.
                            case "RoundedRectangle":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RoundedRectangleType();
                                GenerateScreenRoundedRectangle(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.RoundedRectangle)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // Polyline writes an OpenPolygonType outline in the current slot. A
                            // second, closed slot may follow, depending on backStyle.
                            case "Polyline":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new OpenPolygonType();
                                // The outline is generated before lineStyle is changed, so it
                                // keeps the source's own line style. After a fill copy is made,
                                // the source object is left with lineStyle "none".
                                GenerateScreenPolyline(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Polyline)group.objects[cnt]);
                                // A polyline with a visible background becomes two objects. The
                                // outline goes in the current slot, and a closed polygon with no
                                // line goes in the next slot, so the fill can be drawn. The array
                                // grows by one and both counters advance. The bounds are then read
                                // from the filled copy.
                                if (((ScreenFT.Polyline)group.objects[cnt]).backStyle != "transparent")
                                {
                                    // Raising the bound keeps the loop reaching the last source.
                                    // With 3 sources and a filled polyline first, the bound
                                    // becomes 4, so iCnt runs 0 to 3 while cnt runs 0 to 2.
                                    iObjCnt += 1;

                                    // iCnt now names the slot the resize is about to create.
                                    // Nothing is written to it until after the resize.
                                    iCnt += 1;
                                    // Array.Resize copies the entries into a longer array and
                                    // stores it back through the ref, so the outline at the
                                    // previous index is kept. The spare placeholder slot, if any,
                                    // still ends up last, because the placeholder index is taken
                                    // from the final length after the loop.
                                    Array.Resize(ref ((SymbolType)ObjectsList).ObjectsList, ((SymbolType)ObjectsList).ObjectsList.Length + 1);

                                    ((SymbolType)ObjectsList).ObjectsList[iCnt] = new ClosedPolygonType();
                                    ((ScreenFT.Polyline)group.objects[cnt]).lineStyle = "none";
                                    // The same source object is passed as a Polygon, now with
                                    // lineStyle "none", so this copy carries only the fill.
                                    GenerateScreenPolygon(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Polygon)group.objects[cnt]);
                                }

                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                // When a fill copy was added, iCnt points at it, so these bounds
                                // are read from the filled polygon.
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                // For this source, cnt advanced by one and iCnt by one or two.
                                break;
                            // A Polygon source takes one ClosedPolygonType slot, the same output
                            // type used for the fill copies.
                            case "Polygon":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new ClosedPolygonType();
                                GenerateScreenPolygon(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Polygon)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // Freehand reads the source as ScreenFT.Polyline for the outline and
                            // as ScreenFT.Polygon for the fill, so it must be castable to both. A
                            // failed cast throws and fails the group.
                            case "Freehand":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new OpenPolygonType();
                                // Freehand is handled exactly like Polyline, including the extra
                                // filled copy.
                                GenerateScreenPolyline(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Polyline)group.objects[cnt]);
                                // Any backStyle other than the exact string "transparent",
                                // including null, adds the fill copy.
                                if (((ScreenFT.Polyline)group.objects[cnt]).backStyle != "transparent")
                                {
                                    // The bound and the output index both advance, exactly as in
                                    // Polyline.
                                    iObjCnt += 1;

                                    iCnt += 1;
                                    // The new slot is appended at the end, so earlier entries keep
                                    // their indices.
                                    Array.Resize(ref ((SymbolType)ObjectsList).ObjectsList, ((SymbolType)ObjectsList).ObjectsList.Length + 1);

                                    ((SymbolType)ObjectsList).ObjectsList[iCnt] = new ClosedPolygonType();
                                    ((ScreenFT.Polyline)group.objects[cnt]).lineStyle = "none";
                                    // The fill copy lands at the new iCnt, right after the
                                    // outline.
                                    GenerateScreenPolygon(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Polygon)group.objects[cnt]);
                                }

                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // Angles are fed straight to Math.Cos and Math.Sin, so they are taken
                            // as radians. Any exception in this case is logged, the slot is set
                            // to null, and the null sweep later removes it.
                            case "Wedge":
                                // Since the catch is local, the outer handler is not reached, so
                                // the group keeps its other children and bounds.
                                try
                                {
                                    // Parsing here uses the invariant culture, so a comma decimal
                                    // separator in the source fails and is logged.
                                    double startAngle = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).startAngle, System.Globalization.CultureInfo.InvariantCulture);
                                    // Both angles are parsed before the transform check, so a
                                    // malformed angle fails the wedge even when the generator path
                                    // would be used.
                                    double endAngle = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).endAngle, System.Globalization.CultureInfo.InvariantCulture);
                                    // In the transformed branch this list is replaced. In the
                                    // fallback branch it is filled point by point.
                                    List<Point> pnts = new List<Point>();
                                    // All six transform strings must be present for the generator
                                    // path. One missing value sends the wedge to the manual
                                    // calculation below.
                                    if ((((ScreenFT.Wedge)group.objects[cnt]).transform != null) && (((ScreenFT.Wedge)group.objects[cnt]).transform.shearHeight != null)
                                    && (((ScreenFT.Wedge)group.objects[cnt]).transform.shearWidth != null) && (((ScreenFT.Wedge)group.objects[cnt]).transform.scaleHeight != null)
                                    && (((ScreenFT.Wedge)group.objects[cnt]).transform.scaleWidth != null) && (((ScreenFT.Wedge)group.objects[cnt]).transform.offsetHeight != null)
                                    && (((ScreenFT.Wedge)group.objects[cnt]).transform.offsetWidth != null))
                                    {
                                        // As for the ellipse, the six values are passed width
                                        // first within each pair, not in the order they are parsed
                                        // here.
                                        double scaleHeight = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).transform.scaleHeight, System.Globalization.CultureInfo.InvariantCulture);
                                        double scaleWidth = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).transform.scaleWidth, System.Globalization.CultureInfo.InvariantCulture);
                                        double shearHeight = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).transform.shearHeight, System.Globalization.CultureInfo.InvariantCulture);
                                        // Shear is used by the generator only. The manual branch
                                        // below reads just the signs of the two scales and ignores
                                        // shear and offsets entirely.
                                        double shearWidth = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).transform.shearWidth, System.Globalization.CultureInfo.InvariantCulture);
                                        // A malformed value here lands in this case's catch, not
                                        // the group's.
                                        double offsetHeight = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).transform.offsetHeight, System.Globalization.CultureInfo.InvariantCulture);
                                        double offsetWidth = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).transform.offsetWidth, System.Globalization.CultureInfo.InvariantCulture);

                                        // A fresh generator is built for each wedge and dropped
                                        // after the call.
                                        ZalvelioXMLGenerator zalvelioGenerator = new ZalvelioXMLGenerator(null);

                                        // Passing true here, unlike the Ellipse and Arc calls,
                                        // marks the shape as a wedge.
                                        pnts = zalvelioGenerator.CalculateArcPoints(startAngle, endAngle, scaleWidth, scaleHeight, shearWidth, shearHeight,offsetWidth,offsetHeight, true);
                                    }
                                    else
                                    {
                                        // A negative vertical scale mirrors the shape top to
                                        // bottom. The angles are negated and swapped so the sweep
                                        // still runs from the smaller angle to the larger. For
                                        // example, 0.5 to 1.0 becomes -1.0 to -0.5.
                                        if (((ScreenFT.Wedge)group.objects[cnt]).transform.scaleHeight != null)
                                        {
                                            // Parsing uses the invariant culture, so "-1" is read
                                            // the same way on every machine.
                                            double height = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).transform.scaleHeight, System.Globalization.CultureInfo.InvariantCulture);
                                            // Only a strictly negative value mirrors. A scale of 0
                                            // or a positive scale leaves the angles as parsed.
                                            if (height < 0)
                                            {
                                                // aux and aux1 keep the original pair, so each new
                                                // angle is built from unmodified values.
                                                double aux = startAngle;
                                                double aux1 = endAngle;
                                                // Negating reverses direction, so the old end
                                                // becomes the new start. For 0.5 to 1.0, the new
                                                // start is -1.0, not -0.5.
                                                startAngle = -aux1;
                                                endAngle = -aux;
                                            }
                                        }

                                        // A negative horizontal scale mirrors the shape left to
                                        // right, using the angle π minus a, with the ends swapped.
                                        // For example, 0.5 to 1.0 becomes π−1.0 to π−0.5, about
                                        // 2.14 to 2.64.
                                        if (((ScreenFT.Wedge)group.objects[cnt]).transform.scaleWidth != null)
                                        {
                                            // Width is checked after height, so a scale that is
                                            // negative on both axes applies both mirrors in turn.
                                            // For example, 0.5 to 1.0 becomes -1.0 to -0.5, then
                                            // π+0.5 to π+1.0, about 3.64 to 4.14, which is a half
                                            // turn.
                                            double width = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).transform.scaleWidth, System.Globalization.CultureInfo.InvariantCulture);
                                            // A negative width changes only the angles. The
                                            // source's own left and width are still used unchanged
                                            // below.
                                            if (width < 0)
                                            {
                                                double aux = startAngle;
                                                double aux1 = endAngle;
                                                startAngle = Math.PI - aux1;
                                                endAngle = Math.PI - aux;
                                            }
                                        }

                                        // This keeps the sweep positive by wrapping the end past
                                        // the start. For a Wedge, equal angles stay equal and give
                                        // no sweep. The Arc case uses <= instead, so there equal
                                        // angles become a full circle.
                                        if (endAngle < startAngle)
                                            endAngle += 2.0 * Math.PI;

                                        // These unit-circle coordinates serve only to find the box
                                        // and are never drawn.
                                        List<double> pntsx = new List<double>();
                                        List<double> pntsy = new List<double>();
                                        // The start point is always included, whether or not it is
                                        // an extreme.
                                        pntsx.Add(Math.Cos(startAngle));
                                        pntsy.Add(Math.Sin(startAngle));

                                        // The box of a unit-circle arc is set by its end points
                                        // plus any multiple of π/2 inside the sweep, where cos or
                                        // sin reaches ±1. The loop starts at the first such
                                        // multiple at or after the start angle. For example, a
                                        // sweep from 0.3 to 2.0 adds π/2, giving x from cos 2.0 ≈
                                        // -0.42 to cos 0.3 ≈ 0.96, and y up to 1.
                                        for (double a = (double)(Math.PI / 2.0) * Math.Ceiling(startAngle / (double)(Math.PI / 2.0)); a < endAngle; a += (double)(Math.PI / 2.0))
                                        {
                                            // This skips a quadrant point equal to the start
                                            // angle, which was already added above.
                                            if (a != startAngle)
                                            {
                                                // Each added quadrant point has one coordinate at ±1
                                                // and the other at about 0.
                                                pntsx.Add(Math.Cos(a));
                                                pntsy.Add(Math.Sin(a));
                                            }
                                        }
                                        // The end point is added last. Order does not matter for
                                        // the min and max pass.
                                        pntsx.Add(Math.Cos(endAngle));
                                        pntsy.Add(Math.Sin(endAngle));
                                        // For a wedge, the centre (0,0) is part of the outline, so
                                        // it also bounds the box. In the example above, that moves
                                        // the y minimum from about 0.30 down to 0.
                                        pntsx.Add(0);
                                        pntsy.Add(0);

                                        // The starting values of ±2 lie outside the unit circle's
                                        // range of -1 to 1, so the first point always replaces
                                        // them.
                                        double xMin = 2, xMax = -2, yMin = 2, yMax = -2;
                                        // One pass takes all four extremes from the paired lists,
                                        // which stay the same length because every add goes to
                                        // both.
                                        for (int i = 0; i < pntsx.Count; i++)
                                        {
                                            xMin = Math.Min(xMin, pntsx[i]);
                                            xMax = Math.Max(xMax, pntsx[i]);
                                            yMin = Math.Min(yMin, pntsy[i]);
                                            yMax = Math.Max(yMax, pntsy[i]);
                                        }
                                        // These are the arc's box extents on the unit circle, each
                                        // between 0 and 2.
                                        double xLen = xMax - xMin;
                                        double yLen = yMax - yMin;

                                        // Position and size come from the source object's own
                                        // left, top, width and height, not from the transform.
                                        double left = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).left, System.Globalization.CultureInfo.InvariantCulture);
                                        // width1 and height1 are the target size in pixels, kept
                                        // apart from width and height, which hold the scale values
                                        // in the blocks above.
                                        double width1 = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).width, System.Globalization.CultureInfo.InvariantCulture);
                                        double top = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).top, System.Globalization.CultureInfo.InvariantCulture);
                                        double height1 = double.Parse(((ScreenFT.Wedge)group.objects[cnt]).height, System.Globalization.CultureInfo.InvariantCulture);

                                        // This maps the unit box onto the object's rectangle.
                                        // Screen y grows downward, so the centre sits yMax scaled
                                        // heights below the top. For example, left 100, width 200,
                                        // xMin -1 and xLen 2 give axisX 200 and semiSizeX 100.
                                        double axisX = left - (xMin * width1 / xLen);
                                        // For the y centre, top 50, height 100, yMax 1 and yLen 2
                                        // give axisY = 50 + 1·100/2 = 100.
                                        double axisY = top + (yMax * height1 / yLen);
                                        // These are the ellipse radii in pixels: the target size
                                        // divided by the unit extent.
                                        double semiSizeX = width1 / (xLen);
                                        // In that example semiSizeY is 100/2 = 50, so the full
                                        // circle's diameter fills the 100-pixel height.
                                        double semiSizeY = height1 / (yLen);
                                        // The step is 200·π/180 radians divided by the larger
                                        // radius in pixels, which gives an arc length of roughly
                                        // 3.5 pixels between points at any size. For example, a
                                        // radius of 100 gives a step of about 0.035 radians, or 2
                                        // degrees.
                                        double step = (200.0 * Math.PI / 180.0) / Math.Max(semiSizeX, semiSizeY);

                                        ((ScreenFT.Wedge)group.objects[cnt]).path += ((int)axisX).ToString() + " ";
                                        ((ScreenFT.Wedge)group.objects[cnt]).path += ((int)axisY).ToString() + " ";

                                        // The end angle is added after the loop so the outline
                                        // always reaches it exactly, even when the step overshoots
                                        // it.
                                        for (double angle = startAngle; angle < endAngle; angle += step)
                                        {
                                            // The y value is subtracted because the screen axis
                                            // points down while the sine axis points up.
                                            pnts.Add(new Point((int)(axisX + semiSizeX * Math.Cos(angle)), (int)(axisY - semiSizeY * Math.Sin(angle))));

                                        }
                                        // The closing point lands exactly on the end angle,
                                        // avoiding a gap left by the last step.
                                        pnts.Add(new Point((int)(axisX + semiSizeX * Math.Cos(endAngle)), (int)(axisY - semiSizeY * Math.Sin(endAngle))));
                                    }

                                    // In the manual branch the centre pair was appended first, so
                                    // the path runs from the centre along the arc, and the closed
                                    // polygon returns to the centre. In the generator branch only
                                    // the generator's points are appended.
                                    foreach (Point point in pnts)
                                    {
                                        ((ScreenFT.Wedge)group.objects[cnt]).path += point.X.ToString() + " ";
                                        ((ScreenFT.Wedge)group.objects[cnt]).path += point.Y.ToString() + " ";
                                    }

                                    ((SymbolType)ObjectsList).ObjectsList[iCnt] = new ClosedPolygonType();
                                    // The wedge always becomes a closed polygon, whatever its
                                    // background style.
                                    GenerateScreenPolygon(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Polygon)group.objects[cnt]);
                                    ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                    // Unlike Line, the wedge's bounds come from the Position the
                                    // polygon generator wrote, not from the angles or the source
                                    // rectangle.
                                    if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                        maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                    if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                        maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                    if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                        minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                    if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                        minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);

                                    // The break is inside the try, so a successful wedge never
                                    // reaches the catch.
                                    break;
                                }
                                catch
                                {
                                    // This logs using the Polygon view of the source object's
                                    // name, then nulls the slot so the sweep removes it.
                                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Wedge - Group", "Error generating object", ((ScreenFT.Polygon)group.objects[cnt]).name);
                                    ((SymbolType)ObjectsList).ObjectsList[iCnt] = null;
                                    // Control then reaches the position rebuild with the bounds
                                    // untouched, so a failed wedge does not widen the group.
                                    break;
                                }
                            // A filled arc produces two slots, fill then outline, while an
                            // unfilled one produces only the outline.
                            case "Arc":
                                // Angles are handled as in Wedge. An Arc has no centre point, so
                                // its outline stays open.
                                try
                                {
                                    // Parsing uses the invariant culture, so "1.5" reads as one
                                    // and a half on any machine, and a comma decimal fails into
                                    // this case's catch.
                                    double startAngle = double.Parse(((ScreenFT.Arc)group.objects[cnt]).startAngle, System.Globalization.CultureInfo.InvariantCulture);
                                    double endAngle = double.Parse(((ScreenFT.Arc)group.objects[cnt]).endAngle, System.Globalization.CultureInfo.InvariantCulture);
                                    // The list is filled either by the generator or by the manual
                                    // loop, then appended to the path.
                                    List<Point> pnts = new List<Point>();
                                    // The generator path needs all six transform strings, as in
                                    // Wedge.
                                    if ((((ScreenFT.Arc)group.objects[cnt]).transform != null) && (((ScreenFT.Arc)group.objects[cnt]).transform.shearHeight != null)
                                    && (((ScreenFT.Arc)group.objects[cnt]).transform.shearWidth != null) && (((ScreenFT.Arc)group.objects[cnt]).transform.scaleHeight != null)
                                    && (((ScreenFT.Arc)group.objects[cnt]).transform.scaleWidth != null) && (((ScreenFT.Arc)group.objects[cnt]).transform.offsetHeight != null)
                                    && (((ScreenFT.Arc)group.objects[cnt]).transform.offsetWidth != null))
                                    {
                                        double scaleHeight = double.Parse(((ScreenFT.Arc)group.objects[cnt]).transform.scaleHeight, System.Globalization.CultureInfo.InvariantCulture);
                                        double scaleWidth = double.Parse(((ScreenFT.Arc)group.objects[cnt]).transform.scaleWidth, System.Globalization.CultureInfo.InvariantCulture);
                                        double shearHeight = double.Parse(((ScreenFT.Arc)group.objects[cnt]).transform.shearHeight, System.Globalization.CultureInfo.InvariantCulture);
                                        double shearWidth = double.Parse(((ScreenFT.Arc)group.objects[cnt]).transform.shearWidth, System.Globalization.CultureInfo.InvariantCulture);
                                        double offsetHeight = double.Parse(((ScreenFT.Arc)group.objects[cnt]).transform.offsetHeight, System.Globalization.CultureInfo.InvariantCulture);
                                        double offsetWidth = double.Parse(((ScreenFT.Arc)group.objects[cnt]).transform.offsetWidth, System.Globalization.CultureInfo.InvariantCulture);

                                        ZalvelioXMLGenerator zalvelioGenerator = new ZalvelioXMLGenerator(null);

                                        // false matches the ellipse call. Only the Wedge call
                                        // passes true.
                                        pnts = zalvelioGenerator.CalculateArcPoints(startAngle, endAngle, scaleWidth, scaleHeight, shearWidth, shearHeight, offsetWidth, offsetHeight,false);
                                    }
                                    else
                                    {
                                        // The mirroring rules are those of Wedge: a negative
                                        // vertical scale negates the angles and swaps them.
                                        if (((ScreenFT.Arc)group.objects[cnt]).transform.scaleHeight != null)
                                        {
                                            double height = double.Parse(((ScreenFT.Arc)group.objects[cnt]).transform.scaleHeight, System.Globalization.CultureInfo.InvariantCulture);
                                            if (height < 0)
                                            {
                                                double aux = startAngle;
                                                double aux1 = endAngle;
                                                startAngle = -aux1;
                                                endAngle = -aux;
                                            }
                                        }

                                        // A negative horizontal scale maps each angle a to π minus
                                        // a, with the ends swapped.
                                        if (((ScreenFT.Arc)group.objects[cnt]).transform.scaleWidth != null)
                                        {
                                            double width = double.Parse(((ScreenFT.Arc)group.objects[cnt]).transform.scaleWidth, System.Globalization.CultureInfo.InvariantCulture);
                                            if (width < 0)
                                            {
                                                double aux = startAngle;
                                                double aux1 = endAngle;
                                                startAngle = Math.PI - aux1;
                                                endAngle = Math.PI - aux;
                                            }
                                        }

                                        // Here equal start and end angles turn into a full turn of
                                        // 2π.
                                        if (endAngle <= startAngle)
                                            endAngle += 2.0 * Math.PI;

                                        // Without the centre point, the box covers only the curve.
                                        // For a sweep from 0.3 to 2.0, y runs from sin 0.3 ≈ 0.30
                                        // up to 1, where the wedge would reach down to 0.
                                        List<double> pntsx = new List<double>();
                                        List<double> pntsy = new List<double>();
                                        pntsx.Add(Math.Cos(startAngle));
                                        pntsy.Add(Math.Sin(startAngle));

                                        // For a full turn from 0 to 2π this adds π/2, π and 3π/2
                                        // but not 0, which equals the start, so the box spans -1
                                        // to 1 on both axes.
                                        for (double a = (double)(Math.PI / 2.0) * Math.Ceiling(startAngle / (double)(Math.PI / 2.0)); a < endAngle; a += (double)(Math.PI / 2.0))
                                        {
                                            if (a != startAngle)
                                            {
                                                pntsx.Add(Math.Cos(a));
                                                pntsy.Add(Math.Sin(a));
                                            }
                                        }
                                        pntsx.Add(Math.Cos(endAngle));
                                        pntsy.Add(Math.Sin(endAngle));

                                        // The ±2 sentinels are replaced by the first point, as in
                                        // Wedge.
                                        double xMin = 2, xMax = -2, yMin = 2, yMax = -2;
                                        for (int i = 0; i < pntsx.Count; i++)
                                        {
                                            xMin = Math.Min(xMin, pntsx[i]);
                                            xMax = Math.Max(xMax, pntsx[i]);
                                            yMin = Math.Min(yMin, pntsy[i]);
                                            yMax = Math.Max(yMax, pntsy[i]);
                                        }
                                        // For a full circle both lengths are 2, so each radius
                                        // below is half the target size.
                                        double xLen = xMax - xMin;
                                        double yLen = yMax - yMin;

                                        double left = double.Parse(((ScreenFT.Arc)group.objects[cnt]).left, System.Globalization.CultureInfo.InvariantCulture);
                                        double width1 = double.Parse(((ScreenFT.Arc)group.objects[cnt]).width, System.Globalization.CultureInfo.InvariantCulture);
                                        double top = double.Parse(((ScreenFT.Arc)group.objects[cnt]).top, System.Globalization.CultureInfo.InvariantCulture);
                                        double height1 = double.Parse(((ScreenFT.Arc)group.objects[cnt]).height, System.Globalization.CultureInfo.InvariantCulture);

                                        // With left 100, width 200 and a full circle, xMin -1 and
                                        // xLen 2 give axisX = 100 + 200/2 = 200, the centre of the
                                        // rectangle.
                                        double axisX = left - (xMin * width1 / xLen);
                                        // For a half arc from 0 to π, yMax is 1 and yLen about 1.
                                        // With top 50 and height 100, axisY is 150, the bottom
                                        // edge, where the flat side of the half circle lies.
                                        double axisY = top + (yMax * height1 / yLen);
                                        // For a quarter arc from 0 to π/2, xMin is about 0 and
                                        // xLen is 1, so the whole width holds one radius. A width
                                        // of 200 gives semiSizeX 200, with axisX at the left edge.
                                        double semiSizeX = width1 / (xLen);
                                        // In the half-arc example semiSizeY is 100/1 = 100, so the
                                        // top of the curve reaches 150 − 100 = 50, the rectangle's
                                        // top.
                                        double semiSizeY = height1 / (yLen);
                                        // This uses the same step rule as Wedge, which aims at
                                        // about 3.5 pixels between points.
                                        double step = (200.0 * Math.PI / 180.0) / Math.Max(semiSizeX, semiSizeY);

                                        // Angles advance by step while they are below endAngle, so
                                        // the last loop point is at most one step short of the
                                        // end.
                                        for (double angle = startAngle; angle < endAngle; angle += step)
                                        {
                                            // Casting to int truncates toward zero, so 150.9
                                            // becomes 150.
                                            pnts.Add(new Point((int)(axisX + semiSizeX * Math.Cos(angle)), (int)(axisY - semiSizeY * Math.Sin(angle))));
                                        }
                                        // The closing point lands exactly on the end angle.
                                        pnts.Add(new Point((int)(axisX + semiSizeX * Math.Cos(endAngle)), (int)(axisY - semiSizeY * Math.Sin(endAngle))));
                                    }
                                    // Points are appended to the arc's existing path text as "X Y
                                    // " pairs.
                                    foreach (Point point in pnts)
                                    {
                                        ((ScreenFT.Arc)group.objects[cnt]).path += point.X.ToString() + " ";
                                        ((ScreenFT.Arc)group.objects[cnt]).path += point.Y.ToString() + " ";
                                    }
                                    // The original line style is saved because the fill copy below
                                    // is generated with no line. It is then restored for the
                                    // outline.
                                    string lineStyle = ((ScreenFT.Arc)group.objects[cnt]).lineStyle;
                                    // A filled arc puts the closed fill polygon in the current
                                    // slot first and the outline in the next slot, so the outline
                                    // is drawn over the fill. The array grows by one, and iCnt
                                    // moves only after the fill is written.
                                    if (((ScreenFT.Arc)group.objects[cnt]).backStyle != "transparent")
                                    {
                                        // As with the polyline copy, raising the bound keeps the
                                        // remaining sources in reach.
                                        iObjCnt += 1;

                                        // Only the array and the source count grow here. iCnt
                                        // advances below, after the fill is written.
                                        Array.Resize(ref ((SymbolType)ObjectsList).ObjectsList, ((SymbolType)ObjectsList).ObjectsList.Length + 1);

                                        ((SymbolType)ObjectsList).ObjectsList[iCnt] = new ClosedPolygonType();
                                        ((ScreenFT.Arc)group.objects[cnt]).lineStyle = "none";
                                        // The arc is passed as a Polygon so its generated path
                                        // becomes the fill shape.
                                        GenerateScreenPolygon(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Polygon)group.objects[cnt]);
                                        // With 2 sources where the first is a filled arc, the fill
                                        // lands in slot 0, the outline in slot 1, and the second
                                        // source in slot 2.
                                        iCnt += 1;
                                    }
                                    ((ScreenFT.Arc)group.objects[cnt]).lineStyle = lineStyle;
                                    ((SymbolType)ObjectsList).ObjectsList[iCnt] = new OpenPolygonType();
                                    // The arc is passed as a Polyline so the same path becomes the
                                    // open outline.
                                    GenerateScreenPolyline(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Polyline)group.objects[cnt]);

                                    ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                    // For a filled arc, the bounds come from the outline only. The
                                    // fill shares the same points.
                                    if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                        maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                    if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                        maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                    if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                        minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                    if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                        minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                    // A successful arc leaves through this break. The catch's own
                                    // break runs only after an exception.
                                    break;
                                }
                                catch
                                {
                                    // This logs using the Polyline view of the name. The slot at
                                    // the current iCnt is nulled, and the sweep removes it.
                                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Arc - Group", "Error generating object", ((ScreenFT.Polyline)group.objects[cnt]).name);
                                    ((SymbolType)ObjectsList).ObjectsList[iCnt] = null;
                                    // If the exception comes after the fill copy was written, iCnt
                                    // already points past it, so only the outline slot is emptied
                                    // and the fill remains.
                                    break;
                                }
                            // A panel is emitted as a plain rectangle.
                            case "Panel":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                // Panel is read through ScreenFT.Rectangle, so the source must be
                                // castable to that type.
                                GenerateScreenRectangle(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Rectangle)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // Image is the only case that produces a LinkedPictureType.
                            case "Image":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new LinkedPictureType();
                                GenerateScreenImage(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Image)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // Text and NumericDisplaySE both read the source as ScreenFT.Text but
                            // build different output types: RectangleType here and TextType there.
                            case "Text":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                // Text is converted by GenerateText into a rectangle-typed slot.
                                GenerateText(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Text)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // StringDisplay, NumericDisplay, StringInputEnable,
                            // NumericInputEnable, TimeAndDateDisplay and Panel all go through
                            // GenerateScreenRectangle with a Rectangle cast, so each becomes a
                            // plain rectangle.
                            case "StringDisplay":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                GenerateScreenRectangle(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Rectangle)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "NumericDisplay":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                GenerateScreenRectangle(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Rectangle)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // Unlike NumericDisplay, NumericDisplaySE has its own generator and a
                            // TextType output.
                            case "NumericDisplaySE":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new TextType();
                                GenerateScreenNumericDisplaySE(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Text)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // StringInput and NumericInput both produce a TextBoxType, each with
                            // its own generator and source type.
                            case "StringInput":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new TextBoxType();
                                GenerateScreenStringInput(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.StringInput)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // The Enable variant skips the input generator and becomes a rectangle
                            // only.
                            case "StringInputEnable":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                GenerateScreenRectangle(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Rectangle)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "NumericInput":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new TextBoxType();
                                GenerateScreenNumericInput(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.NumericInput)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // As with StringInputEnable, only a rectangle is produced.
                            case "NumericInputEnable":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                GenerateScreenRectangle(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Rectangle)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // InterlockedButton is the only case that produces a RadioButtonType.
                            case "InterlockedButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RadioButtonType();
                                GenerateScreenInterLockedButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.InterlockedButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // RampButton, KeyButton, Button and PrintButton all produce a
                            // ButtonType, each through its own generator.
                            case "RampButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new ButtonType();
                                GenerateScreenRampButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.RampButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // BarGraph has its own generator, but its slot is a RectangleType.
                            case "BarGraph":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                GenerateScreenBarGraph(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.BarGraph)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // Gauge and ShutdownButton are the two cases that produce a
                            // LinkedSymbolType.
                            case "Gauge":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new LinkedSymbolType();
                                GenerateScreenGauge(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Gauge)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // TimeAndDateDisplay is another case that becomes a rectangle only.
                            case "TimeAndDateDisplay":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                GenerateScreenRectangle(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Rectangle)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // MomentaryButton, MaintainedButton, LatchedButton, MultistateButton,
                            // MultistateIndicator, Scale and nested Group each start from a
                            // GroupType passed by ref to their generator.
                            case "MomentaryButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new GroupType();
                                GenerateScreenMomentaryButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.MomentaryButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "MaintainedButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new GroupType();
                                GenerateScreenMaintainedButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.MaintainedButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // This generator takes the screen data as its second argument, before
                            // the parser.
                            case "LatchedButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new GroupType();
                                // Only the latched button also receives the screen data.
                                GenerateScreenLatchedButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], data, facTalkParser, (ScreenFT.LatchedButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "MultistateButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new GroupType();
                                GenerateScreenMultistateButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.MultistateButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "MultistateIndicator":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new GroupType();
                                GenerateScreenMultistateIndicator(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.MultistateIndicator)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "ShutdownButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new LinkedSymbolType();
                                GenerateScreenShutdownButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.ShutdownButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "KeyButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new ButtonType();
                                GenerateScreenKeyButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.KeyButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "Button":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new ButtonType();
                                GenerateScreenButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Button)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // GotoButton, CloseButton and ReturnToButton each have their own
                            // generator, but all produce a RectangleType.
                            case "GotoButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                GenerateScreenGotoButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.GotoButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "CloseButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                GenerateScreenCloseButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.CloseButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "ReturnToButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                                GenerateScreenReturnToButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.ReturnToButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "PrintButton":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new ButtonType();
                                GenerateScreenPrintButton(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.PrintButton)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            case "Scale":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new GroupType();
                                GenerateScreenScale(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Scale)group.objects[cnt]);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);
                                break;
                            // The nested group's own TabOrder is set from the outer iObjIND, while
                            // its children take its output index plus one. For example, a nested
                            // group in output slot 2 gives its children "3".
                            case "Group":
                                ((SymbolType)ObjectsList).ObjectsList[iCnt] = new GroupType();
                                // A nested group is converted recursively, and its output index is
                                // passed as its own index. If it fails, the recursive call sets
                                // the slot to null, and the Position read that follows then
                                // throws. That exception is caught below, so the whole outer group
                                // becomes null.
                                GenerateScreenGroup(ref ((SymbolType)ObjectsList).ObjectsList[iCnt], facTalkParser, (ScreenFT.Group)group.objects[cnt], iCnt, data);
                                ((SymbolType)ObjectsList).ObjectsList[iCnt].TabOrder = (iObjIND + 1).ToString();
                                // The nested group's Position is the union box of its children, so
                                // it widens the outer box as one unit.
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right) > maxR)
                                    maxR = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.right);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom) > maxB)
                                    maxB = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.bottom);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left) < minL)
                                    minL = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.left);
                                if (int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top) < minT)
                                    minT = int.Parse(((SymbolType)ObjectsList).ObjectsList[iCnt].Position.top);

                                break;
                        }

                        // The group position is rebuilt after every child, so the value left after
                        // the loop is the union of all children seen. The placeholder rectangle is
                        // added after the loop and never widens it.
                        ObjectsList.Position = new PositionType();
                        // When every child failed or matched no case, minT is still the sentinel
                        // and top becomes 0. Since right and bottom are also still 0, the box is
                        // 0,0,0,0.
                        ObjectsList.Position.top = (minT == int.MaxValue ? 0 : minT).ToString();
                        // A new PositionType is assigned on every pass, so any Position the group
                        // had before this call is replaced once the loop runs.
                        ObjectsList.Position.right = maxR.ToString();
                        // Left uses the same sentinel fallback as top.
                        ObjectsList.Position.left = (minL == int.MaxValue ? 0 : minL).ToString();
                        // Bottom, like right, needs no fallback because it starts at 0.
                        ObjectsList.Position.bottom = maxB.ToString();
                    }

                    // Adds the placeholder only when the extra slot was reserved.
                    if (bHasAnimArray)
                    {
                        // The placeholder is a 1 by 1 rectangle at 0,0 with no border and no
                        // background. It always sits in the last slot, which is the slot reserved
                        // above.
                        iCnt = ((SymbolType)ObjectsList).ObjectsList.Length - 1;
                        ((SymbolType)ObjectsList).ObjectsList[iCnt] = new RectangleType();
                        ((RectangleType)((SymbolType)ObjectsList).ObjectsList[iCnt]).Position = new PositionType();
                        ((RectangleType)((SymbolType)ObjectsList).ObjectsList[iCnt]).Position.top = "0";
                        ((RectangleType)((SymbolType)ObjectsList).ObjectsList[iCnt]).Position.left = "0";
                        ((RectangleType)((SymbolType)ObjectsList).ObjectsList[iCnt]).Position.bottom = "1";
                        ((RectangleType)((SymbolType)ObjectsList).ObjectsList[iCnt]).Position.right = "1";
                        ((RectangleType)((SymbolType)ObjectsList).ObjectsList[iCnt]).Item = new BorderType();
                        ((BorderType)((RectangleType)((SymbolType)ObjectsList).ObjectsList[iCnt]).Item).StyleSpecified = true;
                        ((BorderType)((RectangleType)((SymbolType)ObjectsList).ObjectsList[iCnt]).Item).Style = BorderTypeStyle.NoLine;
                        ((RectangleType)((SymbolType)ObjectsList).ObjectsList[iCnt]).Background = new ColorExType();
                        ((RectangleType)((SymbolType)ObjectsList).ObjectsList[iCnt]).Background.Style = ColorExTypeStyle.None;
                    }

                    // PART 3 CHECKING NULL OBJECTS
                    for (int i = 0, j = ((SymbolType)ObjectsList).ObjectsList.Length; i < j; i++)
                    {
                        // This sweep drops slots left null, such as a Wedge or Arc whose
                        // conversion failed, and shrinks the array each time. i and j step back so
                        // the element shifted into index i is checked, and the loop bound follows
                        // the new length.
                        if (((SymbolType)ObjectsList).ObjectsList[i] == null)
                        {
                            ((SymbolType)ObjectsList).ObjectsList = FtGlobal.RemoveIndiceFromArray(((SymbolType)ObjectsList).ObjectsList, i);
                            // The index steps back so the element now at i is examined next.
                            i--;
                            // The bound shrinks to match the shortened array.
                            j--;
                        }

                    }
                }
                catch
                {
                    // Any failure in any step of the group is reported once, under the group's
                    // name.
                    FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Group", "Invalid attribute", group.name);
                    // The caller's reference is cleared, so no partially built group is returned.
                    ObjectsList = null;
                }
            }
        }
    }// END ObjectsScreen NAMESPACE
} // END FTConverter NAMESPACE
