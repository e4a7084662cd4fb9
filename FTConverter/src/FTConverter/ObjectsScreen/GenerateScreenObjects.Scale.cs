/*
 * Turns one parsed scale element into a group of straight line objects sized to its bounding box.
 * GenerateScreenScale writes the group's position first. It then fills the group's child array in
 * one pass: each full-length major tick line is followed by its shorter minor tick lines, and
 * after the last major tick a single baseline along one edge goes into the final slot. The
 * tickDirection string picks both the axis the ticks are spread along and the edge that carries
 * the baseline and minor ticks. Animation output is delegated to
 * GenerateScreenAnimationVisibilityPosition. Any exception makes the method log the scale's name
 * and hand back null through the ref argument.
 */
using System;
using System.Drawing.Text;
using System.Drawing;
using System.Security.Cryptography;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        /// <summary>
        /// ObjectsList must already be a GroupType, because its child array is set through a cast
        /// further down. On any failure the caller's reference is replaced with null rather than
        /// left half-built.
        /// </summary>
        public void GenerateScreenScale(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Scale scale)
        {
            // Every exception below lands in the catch at the end. That includes bad numeric text
            // in majorTicks, minorTicks, width or height, a null foreColor, or a null animations
            // block.
            try
            {
                ObjectsList.Position = new PositionType();
                int Top;
                // TryParse leaves 0 on unparsable text, so a bad top, left, width or height does
                // not fail here; the value simply becomes 0.
                int.TryParse(scale.top, out Top);
                int Height;
                int.TryParse(scale.height, out Height);
                int Left;
                int.TryParse(scale.left, out Left);
                int Width;
                int.TryParse(scale.width, out Width);
                

                ObjectsList.Position.top = Top.ToString();
                ObjectsList.Position.left = Left.ToString();
                // Bottom and right are derived as edges: top 10 with height 40 gives bottom 50.
                ObjectsList.Position.bottom = (Top + Height).ToString();
                ObjectsList.Position.right = (Left + Width).ToString();

                // Unlike the TryParse calls above, Int16.Parse throws on null, empty or
                // non-numeric text, or on values outside -32768..32767. That sends control to the
                // catch.
                int majorTicks = Int16.Parse(scale.majorTicks); //cantidad de lineas /divisiones mayores
                int minorTicks = Int16.Parse(scale.minorTicks); //divisiones menores

                //medimos los tamaños para calcular el gap 

                int index = 0;
                float gapMajor;
                float gapMinor;
                // Ticks on a horizontal strip ("up" or "down") are spaced across the width. Every
                // other direction, including unrecognised strings, spaces them down the height.
                if ( scale.tickDirection.Equals("up") ||  scale.tickDirection.Equals("down"))
                { 
                    // Major ticks include both ends, so there are majorTicks - 1 gaps: width 400
                    // with 5 major ticks gives 100 pixels. Width is parsed again here with
                    // Int16.Parse, so this line can throw even when the TryParse above did not.
                    gapMajor = (float)Int16.Parse(scale.width) / (majorTicks - 1); //valor en pixel entre lineas mayores
                }
                else
                {
                    gapMajor = (float)Int16.Parse(scale.height) / (majorTicks-1); //valor en pixel entre lineas mayores
                }
                // The minorTicks lines split each major gap into minorTicks + 1 parts: 100 / (3 +
                // 1) = 25 pixels.
                gapMinor = gapMajor / (minorTicks + 1); //valor en pixel entre lineas menores
                
                ((GroupType)ObjectsList).ObjectsList = new ObjectBase[majorTicks + (minorTicks * majorTicks - minorTicks) + 1];
                // The array holds majorTicks major lines, minorTicks lines in each of the
                // majorTicks - 1 gaps, and one baseline. For example, 5 major and 3 minor ticks
                // give 5 + 12 + 1 = 18 slots, so the baseline goes in slot 17.
                int indexGeneral = ((GroupType)ObjectsList).ObjectsList.Length - 1;
                
                // tempGapMajor is the running offset of the next major line from Left or Top. It
                // starts at 0 so the first line sits on the edge, while tempGapMinor starts one
                // minor gap in, at the first minor position.
                float tempGapMajor = 0;
                float tempGapMinor = gapMinor;
                // index2 always points at a major-line slot and jumps to index, which the minor
                // loop leaves just past the minor lines it wrote. With 5 major and 3 minor ticks
                // the major lines land in slots 0, 4, 8, 12 and 16.
                for (int index2 = 0; index2 < indexGeneral; index2 = index)
                {
                    //agregamos lineas con colores predeterminados originales               
                    ((GroupType)ObjectsList).ObjectsList[index2] = new LineType();
                    ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Item = new PenType();
                    ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Item).Width = scale.lineWidth;
                    ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Item).StyleSpecified = true;
                    // Any lineStyle other than "none" or "dash", including null, falls to a solid
                    // pen.
                    switch (scale.lineStyle)
                    {
                        case "none":
                            ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Item).Style = PenTypeStyle.NoLine; 
                            break;
                        case "dash":
                            ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Item).Style = PenTypeStyle.DashedLine;
                            break;
                        default:
                            ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Item).Style = PenTypeStyle.SolidLine;
                            break;
                    }


                    System.Drawing.Color color;
                    // A leading # is read as an HTML-style colour string, and anything else is
                    // looked up as a colour name, where an unknown name yields 0, 0, 0. Only R, G
                    // and B are copied into the ColorType, so any alpha is dropped.
                    if (scale.foreColor.StartsWith("#")) 
                        color = System.Drawing.ColorTranslator.FromHtml(scale.foreColor);
                    else
                    color =  System.Drawing.Color.FromName(scale.foreColor);

                    ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Item).Color = new ColorType();
                    ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Item).Color.r = color.R.ToString();
                    ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Item).Color.g = color.G.ToString();
                    ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Item).Color.b = color.B.ToString();

                    //escala
                    ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Points = new PointType[2];
                    ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Points[0] = new PointType();
                    ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Points[1] = new PointType();

                    // Major lines run the full depth of the box: vertical at Left + offset for
                    // "up" and "down", horizontal at Top + offset otherwise. Offsets are rounded,
                    // so with a 33.3 pixel gap the second line lands at Left + 33.
                    if (scale.tickDirection.Equals("up") || scale.tickDirection.Equals("down"))
                    {
                        ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Points[0].X = (Math.Round(Left + tempGapMajor)).ToString();
                        ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Points[0].Y = scale.top;
                 
                        ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Points[1].X =  (Math.Round(Left + tempGapMajor)).ToString();
                       ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Points[1].Y = (Top + Height).ToString();
                    }
                    else
                    {
                        ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Points[0].X = scale.left;
                        ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Points[0].Y = (Math.Round(Top + tempGapMajor)).ToString();
                        ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Points[1].X = (Left + Width).ToString();
                        ((LineType)((GroupType)ObjectsList).ObjectsList[index2]).Points[1].Y = ( Math.Round(Top + tempGapMajor)).ToString();
                    }
                    // The offset advances after drawing so the next major line sits one gap
                    // further along: 0, 100, 200, 300, 400 in the example.
                    tempGapMajor = tempGapMajor + gapMajor;

                    //ultima línea de la escala
                    if (index2 == ((GroupType)ObjectsList).ObjectsList.Length - 2)
                    {
                        //agregamos lineas en los colores encontrados en la propiedad de la escala
                        ((GroupType)ObjectsList).ObjectsList[indexGeneral] = new LineType();
                        ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Item = new PenType();
                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Item).Width = scale.lineWidth;
                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Item).StyleSpecified = true;
                        
                        // Reached only when the major line just written is in the second-to-last
                        // slot, which is the last major tick. In the example that is slot 16, and
                        // the baseline goes into slot 17 with the same pen settings as the major
                        // lines.
                        switch (scale.lineStyle)
                        {
                            case "none":
                                ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Item).Style = PenTypeStyle.NoLine; 
                                break;
                            case "dash":
                                ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Item).Style = PenTypeStyle.DashedLine;
                                break;
                            default:
                                ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Item).Style = PenTypeStyle.SolidLine;
                                break;
                        }
                        // The colour is resolved from foreColor again, the same way as for the
                        // major lines.
                        if (scale.foreColor.StartsWith("#"))
                            color = System.Drawing.ColorTranslator.FromHtml(scale.foreColor);
                        else
                        color =  System.Drawing.Color.FromName(scale.foreColor);

                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Item).Color = new ColorType();
                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Item).Color.r = color.R.ToString();
                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Item).Color.g = color.G.ToString();
                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Item).Color.b = color.B.ToString();


                        //escala
                        ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points = new PointType[2];
                        ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[0] = new PointType();
                        ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[1] = new PointType();

                        // The baseline lies on the edge the minor ticks grow from: the bottom for
                        // "up", the top for "down", the left edge for "right" and the right edge
                        // for "left". For any other tickDirection no case matches, and both points
                        // stay as freshly constructed PointType objects.
                        switch (scale.tickDirection)
                        {
                            case "up":
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[0].X = scale.left;
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[0].Y = (Top + Height).ToString();
           
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[1].X = (Left + Width).ToString();
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[1].Y = (Top + Height).ToString();
                                break;
                            case "down":
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[0].X = scale.left;
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[0].Y = scale.top;
                               ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[1].X = (Left + Width).ToString();
                               ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[1].Y = scale.top;
                                break;
                            case "right":
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[0].X = scale.left;
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[0].Y = scale.top;

                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[1].X = scale.left;
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[1].Y = (Top + Height).ToString();
                                break;
                            case "left":
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[0].X = (Left + Width).ToString();
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[0].Y = scale.top;
                                
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[1].X = (Left + Width).ToString();
                                ((LineType)((GroupType)ObjectsList).ObjectsList[indexGeneral]).Points[1].Y = (Top + Height).ToString();
                                break;

                        }

                        // Leaving here ends the outer loop, so no minor lines follow the last
                        // major tick. With a single major tick the array has two slots and this is
                        // reached on the first pass.
                        break;
                    }

                    // Minor lines fill the minorTicks slots straight after the current major line;
                    // with minorTicks 0 the inner loop does not run at all.
                    index = index2 + 1;
                    // The iterator moves tempGapMinor one minor gap forward after each line, while
                    // the body advances index.
                    for (; index <= minorTicks + index2; tempGapMinor = tempGapMinor + gapMinor)
                    {
                        ((GroupType)ObjectsList).ObjectsList[index] = new LineType();
                        ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Item = new PenType();
                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index]).Item).Width = scale.lineWidth;
                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index]).Item).StyleSpecified = true;
                       
                        switch (scale.lineStyle)
                        {
                            case "none":
                                ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index]).Item).Style = PenTypeStyle.NoLine; 
                                break;
                            case "dash":
                                ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index]).Item).Style = PenTypeStyle.DashedLine;
                                break;
                            default:
                                ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index]).Item).Style = PenTypeStyle.SolidLine;
                                break;
                        }

                        if (scale.foreColor.StartsWith("#"))
                            color = System.Drawing.ColorTranslator.FromHtml(scale.foreColor);
                        else
                        color =  System.Drawing.Color.FromName(scale.foreColor);

                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index]).Item).Color = new ColorType();
                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index]).Item).Color.r = color.R.ToString();
                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index]).Item).Color.g = color.G.ToString();
                        ((PenType)((LineType)((GroupType)ObjectsList).ObjectsList[index]).Item).Color.b = color.B.ToString();

                        //escala
                        ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points = new PointType[2];
                        ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[0] = new PointType();
                        ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[1] = new PointType();

                        // Minor lines are half length and anchored on the baseline edge: "up" runs
                        // from mid-height to the bottom, "down" from mid-height to the top,
                        // "right" from the left edge to mid-width, and "left" from the right edge
                        // to mid-width. Height / 2 and Width / 2 are integer divisions, so a
                        // height of 15 puts the midpoint 7 below Top.
                        switch (scale.tickDirection)
                        {
                            case "up":
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[0].X =  (Math.Round(Left + tempGapMinor)).ToString();
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[0].Y = (Top + Height / 2).ToString();

                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[1].X = (Math.Round(Left + tempGapMinor)).ToString();
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[1].Y = (Top + Height).ToString();
                                break;
                            case "down":
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[0].X = (Math.Round(Left + tempGapMinor)).ToString();
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[0].Y = (Top + Height / 2).ToString();

                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[1].X = (Math.Round(Left + tempGapMinor)).ToString();
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[1].Y = scale.top;
                                break;
                            case "right":
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[0].X = scale.left;
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[0].Y = (Math.Round(Top + tempGapMinor)).ToString();

                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[1].X = (Left + Width / 2).ToString();
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[1].Y = (Math.Round(Top + tempGapMinor)).ToString();
                                break;
                            case "left":
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[0].X = (Left + Width).ToString();
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[0].Y = (Math.Round(Top + tempGapMinor)).ToString();

                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[1].X = (Left + Width / 2).ToString();
                                ((LineType)((GroupType)ObjectsList).ObjectsList[index]).Points[1].Y = (Math.Round(Top + tempGapMinor)).ToString();
                                break;

                        }

                        // Only this increment moves index toward the inner loop's bound, since the
                        // for iterator advances tempGapMinor instead.
                        ++index;
                    }
                    // This skips the minor position that coincides with the next major line. With
                    // 25 pixel minors the inner loop leaves tempGapMinor at 100, so this moves it
                    // to 125 and the next group draws at 125, 150 and 175.
                    tempGapMinor = tempGapMinor + gapMinor;
                }



    
                //animations
                if(scale.animations.animateVisibility != null ||
                scale.animations.animateHorizontalPosition != null ||
                scale.animations.animateVerticalPosition != null ||
                scale.animations.animateHorizontalSlider != null ||
                scale.animations.animateVerticalSlider != null)
                {
                    // A single animation slot is reserved whenever any of the five visibility,
                    // position or slider animations is present; the next block fills it under the
                    // same condition.
                    ObjectsList.AnimationsList  = new AnimationBase[1];
                }

                if (scale.animations.animateVisibility != null ||
                scale.animations.animateHorizontalPosition != null ||
                scale.animations.animateVerticalPosition != null ||
                scale.animations.animateHorizontalSlider != null ||
                scale.animations.animateVerticalSlider != null)
                {
                    // The array slot is passed by ref, so the callee stores its animation object
                    // directly into AnimationsList[0]. That requires the array allocated just
                    // above.
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[0], scale, facTalkParser);
                }
            }
            catch
            {
                // The error is logged against the file currently being generated, with the scale's
                // name. The caller's reference is then nulled, so it receives null instead of a
                // partly filled group.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Scale", "Invalid attribute", scale.name);
                (ObjectsList) = null;

            }
        }

    }
}
