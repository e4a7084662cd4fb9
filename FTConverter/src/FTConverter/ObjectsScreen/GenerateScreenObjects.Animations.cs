/*
 * Translates the animation settings of one parsed screen object into target animation objects:
 * color changes by limit, visibility and position, width and height resizing, fill bargraphs,
 * rotation, sliders and text data links. Each method receives the target through a ref parameter
 * and records the object's name in FtGlobal.currentObjectGenerating. It then fills fields from
 * ftObject.animations, or from the Text caption and connections, and logs through FtGlobal.Log
 * instead of throwing when a step fails. Value ranges come either from constants on the object or
 * from minAnalog and maxAnalog in the parser's tag dictionary. Width, height, fill, rotation and
 * the sliders add to a target that is passed in and create their own only on null; the color,
 * visibility/position and text methods replace it, visibility/position only when one of its five
 * animations is present. The target is assigned through ref before its fields are set, so a
 * failure part way leaves a partly filled object with the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        /// <summary>
        /// Builds a by-limit color animation with one ColorLimitType per entry in
        /// animateColor.color, in the same order. Each limit takes its change value from the
        /// entry's value and its color from backColor1. The exception is surface mode, where the
        /// background of a non-group container takes precedence. ObjectsList is only read, for its
        /// runtime type name and its Background.
        /// </summary>
        public void GenerateScreenAnimationColors(ref AnimationBase animationList, ScreenFT.Base ftObject, FactoryTalkParser facTalkParser, ObjectBase ObjectsList)
        {
            try
            {
                // Recorded first so the shared global names the object in progress before any
                // later step can throw.
                FtGlobal.currentObjectGenerating = ftObject.name;

                // Always replaces whatever animation was passed in. The limit expression and Type
                // are set before the color list is read, so a missing color list leaves this
                // object with an expression but no limits when the catch logs.
                animationList = new AnimationColorType();

                //Insert Tag Expression into the Animation -------------------------
                (animationList as AnimationColorType).LimitExpr = this.ConvertExpression(ftObject.animations.animateColor.expression, false, false);
                (animationList as AnimationColorType).Type = AnimationColorTypeType.ByLimit;

                // One limit per color entry; with an empty list the Limits array has length zero
                // and the loop body never runs.
                int colorSize = ftObject.animations.animateColor.color.Count;

                (animationList as AnimationColorType).Limits = new ColorLimitType[colorSize];

                for (int ct = 0; ct < colorSize; ct++)
                {
                    (animationList as AnimationColorType).Limits[ct] = new ColorLimitType();

                    (animationList as AnimationColorType).Limits[ct].Blink = BlinkType.None;
                    (animationList as AnimationColorType).Limits[ct].BlinkSpecified = true;
                    // Blink starts as None with its Specified flag set; only entries whose
                    // backBehavior is exactly "blink" get a blink speed.
                    if (ftObject.animations.animateColor.color[ct].backBehavior != "blink") 
                    { 
                        (animationList as AnimationColorType).Limits[ct].Blink = BlinkType.None; 
                    }
                    else
                    {
                        // The object's blinkRate is overwritten with "0" before parsing, so the
                        // parsed rate is 0, the 1.0 test fails and every blinking limit gets
                        // BlinkType.Slow. The overwrite also changes the source object.
                        ftObject.animations.animateColor.blinkRate = "0"; //no definition
                        float blinkRate = float.Parse(ftObject.animations.animateColor.blinkRate);

                        if (blinkRate > 1.0f)
                            (animationList as AnimationColorType).Limits[ct].Blink = BlinkType.Fast;
                        else
                            (animationList as AnimationColorType).Limits[ct].Blink = BlinkType.Slow;
                    }

                    (animationList as AnimationColorType).Limits[ct].ChangeLimit = ftObject.animations.animateColor.color[ct].value;

                    (animationList as AnimationColorType).Limits[ct].Color = new ColorExType();
                    (animationList as AnimationColorType).Limits[ct].Color.Color = new ColorType();

                    // Assigned in each case from backColor1 before use. A string starting with "#"
                    // goes through ColorTranslator.FromHtml, e.g. "#FF8000" gives r "255", g
                    // "128", b "0", and malformed hex throws into the outer catch. Anything else
                    // is looked up as a known color name by Color.FromName, where an unknown name
                    // yields zero components. Components are stored as decimal strings.
                    System.Drawing.Color color;

                    switch (ftObject.animations.animateColor.color[ct].fillColorMode)
                    {
                        // Surface mode: for a container whose runtime type name is not exactly
                        // "GroupType", a non-null Background is copied channel by channel and the
                        // break leaves the switch. Groups, and containers without a background,
                        // fall through to the backColor1 parse below.
                        case "1": //Surface (Interior)

                            if (!ObjectsList.GetType().Name.Equals("GroupType"))
                            {
                                if (ObjectsList.Background != null)
                                {
                                    (animationList as AnimationColorType).Limits[ct].Color.Color.r = ObjectsList.Background.Color.r;
                                    (animationList as AnimationColorType).Limits[ct].Color.Color.g = ObjectsList.Background.Color.g;
                                    (animationList as AnimationColorType).Limits[ct].Color.Color.b = ObjectsList.Background.Color.b;
                                    (animationList as AnimationColorType).Limits[ct].Color.Style = ColorExTypeStyle.Solid;
                                    break;
                                }
                            }

                            if (ftObject.animations.animateColor.color[ct].backColor1.StartsWith("#"))
                            {
                                color = System.Drawing.ColorTranslator.FromHtml(ftObject.animations.animateColor.color[ct].backColor1);
                            }
                            else
                            {
                                color = System.Drawing.Color.FromName(ftObject.animations.animateColor.color[ct].backColor1);
                            }

                            (animationList as AnimationColorType).Limits[ct].Color.Color.r = color.R.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.Color.g = color.G.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.Color.b = color.B.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.Style = ColorExTypeStyle.Solid;
                            break;

                        // Gradient mode: backColor1 becomes the start color and the end is fixed
                        // to white, so "#000080" fades from top to bottom towards r, g and b all
                        // "255".
                        case "3": //Surface (Gradient)

                            if (ftObject.animations.animateColor.color[ct].backColor1.StartsWith("#"))
                            {
                                color = System.Drawing.ColorTranslator.FromHtml(ftObject.animations.animateColor.color[ct].backColor1);
                            }
                            else
                            {
                                color = System.Drawing.Color.FromName(ftObject.animations.animateColor.color[ct].backColor1);
                            }

                            (animationList as AnimationColorType).Limits[ct].Color.Color.r = color.R.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.Color.g = color.G.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.Color.b = color.B.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.End = new ColorType();
                            (animationList as AnimationColorType).Limits[ct].Color.End.r = System.Drawing.Color.White.R.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.End.g = System.Drawing.Color.White.G.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.End.b = System.Drawing.Color.White.B.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.Style = ColorExTypeStyle.HorizontalTopToBottom;

                            break;

                        // Every other mode, including a null mode string, is a solid fill of
                        // backColor1.
                        default:
                            if (ftObject.animations.animateColor.color[ct].backColor1.StartsWith("#"))
                            {
                                color = System.Drawing.ColorTranslator.FromHtml(ftObject.animations.animateColor.color[ct].backColor1);
                            }
                            else
                            {
                                color = System.Drawing.Color.FromName(ftObject.animations.animateColor.color[ct].backColor1);
                            }

                            (animationList as AnimationColorType).Limits[ct].Color.Color.r = color.R.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.Color.g = color.G.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.Color.b = color.B.ToString();
                            (animationList as AnimationColorType).Limits[ct].Color.Style = ColorExTypeStyle.Solid;
                            break;

                    }
                }//for (int ct = 0; ct < colorSize; ct++)
            }
            catch { FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Color", "Invalid attribute", ftObject.name); }
        }

        /// <summary>
        /// Creates a position animation only when at least one of visibility, horizontal or
        /// vertical position, or horizontal or vertical slider is defined; otherwise the passed
        /// animation is left as it was. Visibility and position are written directly. Each slider
        /// is delegated to its own method and runs only when neither position animation exists, so
        /// position takes precedence over sliders.
        /// </summary>
        public void GenerateScreenAnimationVisibilityPosition(ref AnimationBase animationList, ScreenFT.Base ftObject, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = ftObject.name;


                if (ftObject.animations.animateVisibility != null || ftObject.animations.animateHorizontalPosition != null || ftObject.animations.animateVerticalPosition != null || ftObject.animations.animateHorizontalSlider != null || ftObject.animations.animateVerticalSlider != null)
                {
                    // Replaces any passed animation. The visibility, position and slider parts
                    // below all write into this one object.
                    animationList = new AnimationPositionType();

                    //---Visibility-----------------------------------------
                    if (ftObject.animations.animateVisibility != null)
                    {
                        // Any true state other than "visible" wraps the converted expression, so
                        // an expression converting to X becomes "Toggle( X )"; "visible" keeps it
                        // unwrapped.
                        if (ftObject.animations.animateVisibility.expressionTrueState != "visible")
                        {
                            (animationList as AnimationPositionType).Visibility = string.Format("Toggle( {0} )", this.ConvertExpression(ftObject.animations.animateVisibility.expression, false, false));
                        }
                        else
                        {
                            (animationList as AnimationPositionType).Visibility = this.ConvertExpression(ftObject.animations.animateVisibility.expression, false, false);
                        }
                    }

                    //---Horizontal Position------------------------
                    if (ftObject.animations.animateHorizontalPosition != null)
                    {
                        (animationList as ResizeType).HorizontalTagExpression = this.ConvertExpression(ftObject.animations.animateHorizontalPosition.expression, false, false);
                        (animationList as ResizeType).HorizontalFrom = ftObject.animations.animateHorizontalPosition.horizontalOffsetMin;
                        (animationList as ResizeType).HorizontalTo = ftObject.animations.animateHorizontalPosition.horizontalOffsetMax;

                        // The position fields above go through a cast to ResizeType; if that cast
                        // yields null, the assignment throws and the outer catch logs the object.
                        // The value range comes either from the tag dictionary, keyed by the raw
                        // unconverted expression text, or from the object's constant min and max.
                        // Any other typeExpressionRange leaves the range unset.
                        switch (ftObject.animations.animateHorizontalPosition.typeExpressionRange)
                        {
                            case "defaultExpressionRange":
                                string tag = ftObject.animations.animateHorizontalPosition.expression;

                                // Any exception from the lookup is swallowed, leaving the range
                                // fields unset while the offsets and expression above stay.
                                try
                                {
                                    (animationList as ResizeType).HorizontalValueRangeFrom = facTalkParser.factTalkApp.tagDictionaryFT[tag].minAnalog;
                                    (animationList as ResizeType).HorizontalValueRangeTo = facTalkParser.factTalkApp.tagDictionaryFT[tag].maxAnalog;
                                }
                                catch { }

                                break;

                            case "constantExpressionRange":
                                (animationList as ResizeType).HorizontalValueRangeFrom = ftObject.animations.animateHorizontalPosition.constantExpressionRangeMin;
                                (animationList as ResizeType).HorizontalValueRangeTo = ftObject.animations.animateHorizontalPosition.constantExpressionRangeMax;
                                break;
                        }
                    }

                    //---Vertical Position--------------------------
                    if (ftObject.animations.animateVerticalPosition != null)
                    {
                        (animationList as ResizeType).VerticalTagExpression = this.ConvertExpression(ftObject.animations.animateVerticalPosition.expression, false, false);
                        (animationList as ResizeType).VerticalFrom = ftObject.animations.animateVerticalPosition.horizontalOffsetMin;
                        (animationList as ResizeType).VerticalTo = ftObject.animations.animateVerticalPosition.horizontalOffsetMax;

                        // Same range selection as for the horizontal position, writing the
                        // vertical range fields instead.
                        switch (ftObject.animations.animateVerticalPosition.typeExpressionRange)
                        {
                            case "defaultExpressionRange":
                                string tag = ftObject.animations.animateVerticalPosition.expression;

                                try
                                {
                                    (animationList as ResizeType).VerticalValueRangeFrom = facTalkParser.factTalkApp.tagDictionaryFT[tag].minAnalog;
                                    (animationList as ResizeType).VerticalValueRangeTo = facTalkParser.factTalkApp.tagDictionaryFT[tag].maxAnalog;
                                }
                                catch { }

                                break;

                            case "constantExpressionRange":
                                (animationList as ResizeType).VerticalValueRangeFrom = ftObject.animations.animateVerticalPosition.constantExpressionRangeMin;
                                (animationList as ResizeType).VerticalValueRangeTo = ftObject.animations.animateVerticalPosition.constantExpressionRangeMax;
                                break;
                        }
                    }

                    //---Horizontal Slider--------------------------
                    if (ftObject.animations.animateHorizontalSlider != null && ftObject.animations.animateHorizontalPosition == null && ftObject.animations.animateVerticalPosition == null)
                    {
                        // At this point the target is already the AnimationPositionType created
                        // above, so the slider method adds its fields to it instead of creating
                        // one. If both sliders are present, both write into the same object.
                        GenerateScreenAnimationHorizontalSlider(ref animationList, ftObject, facTalkParser);
                    }

                    //---Vertical Slider----------------------------
                    if (ftObject.animations.animateVerticalSlider != null && ftObject.animations.animateHorizontalPosition == null && ftObject.animations.animateVerticalPosition == null)
                    {
                        GenerateScreenAnimationVerticalSlider(ref animationList, ftObject, facTalkParser);
                    }
                }
            }
            catch { FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Visibility/Position", "Invalid attribute", ftObject.name);}
        }

        /// <summary>
        /// Adds width resizing to the passed animation, or to a new ResizeType when it is null, so
        /// a preceding height call and this one can share a single object. From and To take
        /// horizontalChangeMin and horizontalChangeMax, the reference follows the anchor, and the
        /// value range follows typeExpressionRange.
        /// </summary>
        public void GenerateScreenAnimationWidth(ref AnimationBase animationList, ScreenFT.Base ftObject, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = ftObject.name;

                // A non-null target is kept as is; if it is not a ResizeType, the casts give null,
                // the first assignment throws and the catch logs the object.
                if (animationList == null) { animationList = new ResizeType(); }

                (animationList as ResizeType).HorizontalTagExpression = this.ConvertExpression(ftObject.animations.animateWidth.expression, false, false);
                (animationList as ResizeType).HorizontalFrom = ftObject.animations.animateWidth.horizontalChangeMin;
                (animationList as ResizeType).HorizontalTo = ftObject.animations.animateWidth.horizontalChangeMax;
                (animationList as ResizeType).HorizontalReferenceSpecified = true;

                // Maps anchors "center", "left" and "right". Any other anchor leaves
                // HorizontalReference at its current value even though
                // HorizontalReferenceSpecified is already true.
                switch (ftObject.animations.animateWidth.anchor)
                {
                    case "center":
                        (animationList as ResizeType).HorizontalReference = AlignHorizontalType.Center;
                        break;

                    case "left":
                        (animationList as ResizeType).HorizontalReference = AlignHorizontalType.Left;
                        break;

                    case "right":
                        (animationList as ResizeType).HorizontalReference = AlignHorizontalType.Right;
                        break;
                }

                // An unrecognized typeExpressionRange leaves the range fields untouched. The
                // dictionary lookup uses the raw expression text, and its failure is swallowed.
                switch (ftObject.animations.animateWidth.typeExpressionRange)
                {
                    case "defaultExpressionRange":
                        string tag = ftObject.animations.animateWidth.expression;

                        try
                        {
                            (animationList as ResizeType).HorizontalValueRangeFrom = facTalkParser.factTalkApp.tagDictionaryFT[tag].minAnalog;
                            (animationList as ResizeType).HorizontalValueRangeTo = facTalkParser.factTalkApp.tagDictionaryFT[tag].maxAnalog;
                        }
                        catch { }

                        break;

                    case "constantExpressionRange":
                        (animationList as ResizeType).HorizontalValueRangeFrom = ftObject.animations.animateWidth.constantExpressionRangeMin;
                        (animationList as ResizeType).HorizontalValueRangeTo = ftObject.animations.animateWidth.constantExpressionRangeMax;
                        break;
                }
            }
            catch { FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Width", "Invalid attribute", ftObject.name); }
        }

        /// <summary>
        /// Vertical counterpart of the width method: it takes verticalChangeMin and
        /// verticalChangeMax and writes the vertical fields of a shared or new ResizeType.
        /// </summary>
        public void GenerateScreenAnimationHeight(ref AnimationBase animationList, ScreenFT.Base ftObject, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = ftObject.name;

                if (animationList == null) { animationList = new ResizeType(); }

                (animationList as ResizeType).VerticalTagExpression = this.ConvertExpression(ftObject.animations.animateHeight.expression, false, false);
                (animationList as ResizeType).VerticalFrom = ftObject.animations.animateHeight.verticalChangeMin;
                (animationList as ResizeType).VerticalTo = ftObject.animations.animateHeight.verticalChangeMax;
                (animationList as ResizeType).VerticalReferenceSpecified = true;

                // The "middle" anchor maps to AlignVerticalType.Center. Other anchors leave
                // VerticalReference unchanged while its Specified flag is set.
                switch (ftObject.animations.animateHeight.anchor)
                {
                    case "top":
                        (animationList as ResizeType).VerticalReference = AlignVerticalType.Top;
                        break;

                    case "middle":
                        (animationList as ResizeType).VerticalReference = AlignVerticalType.Center;
                        break;

                    case "bottom":
                        (animationList as ResizeType).VerticalReference = AlignVerticalType.Bottom;
                        break;
                }

                switch (ftObject.animations.animateHeight.typeExpressionRange)
                {
                    case "defaultExpressionRange":
                        string tag = ftObject.animations.animateHeight.expression;

                        try
                        {
                            (animationList as ResizeType).VerticalValueRangeFrom = facTalkParser.factTalkApp.tagDictionaryFT[tag].minAnalog;
                            (animationList as ResizeType).VerticalValueRangeTo = facTalkParser.factTalkApp.tagDictionaryFT[tag].maxAnalog;
                        }
                        catch { }

                        break;

                    case "constantExpressionRange":
                        (animationList as ResizeType).VerticalValueRangeFrom = ftObject.animations.animateHeight.constantExpressionRangeMin;
                        (animationList as ResizeType).VerticalValueRangeTo = ftObject.animations.animateHeight.constantExpressionRangeMax;
                        break;
                }
            }
            catch { FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Height", "Invalid attribute", ftObject.name); }
        }

        /// <summary>
        /// Turns a fill animation into a bargraph on the passed target or on a new BargraphType.
        /// Direction and orientation come from fillDirection, and the minimum and maximum come from
        /// the tag dictionary or from constants.
        /// </summary>
        public void GenerateScreenAnimationFill(ref AnimationBase animationList, ScreenFT.Base ftObject, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = ftObject.name;

                if (animationList == null) { animationList = new BargraphType(); }

                (animationList as BargraphType).TagExpression = this.ConvertExpression(ftObject.animations.animateFill.expression, false, false);
                (animationList as BargraphType).DirectionSpecified = true;
                (animationList as BargraphType).OrientationSpecified = true;

                // Each fill direction becomes an axis and a side. "up" and "right" use Orientation
                // Up, "down" and "left" use Down; up and down are Vertical, left and right
                // Horizontal, so "left" gives Horizontal and Down. Any other value leaves both
                // unchanged while their Specified flags are set.
                switch (ftObject.animations.animateFill.fillDirection)
                {
                    case "up":
                        (animationList as BargraphType).Direction = BargraphTypeDirection.Vertical;
                        (animationList as BargraphType).Orientation = BargraphTypeOrientation.Up;
                        break;

                    case "down":
                        (animationList as BargraphType).Direction = BargraphTypeDirection.Vertical;
                        (animationList as BargraphType).Orientation = BargraphTypeOrientation.Down;
                        break;

                    case "right":
                        (animationList as BargraphType).Direction = BargraphTypeDirection.Horizontal;
                        (animationList as BargraphType).Orientation = BargraphTypeOrientation.Up;
                        break;

                    case "left":
                        (animationList as BargraphType).Direction = BargraphTypeDirection.Horizontal;
                        (animationList as BargraphType).Orientation = BargraphTypeOrientation.Down;
                        break;
                }

                // If the tag lookup throws, MinimumValue and MaximumValue keep whatever they held
                // before.
                switch (ftObject.animations.animateFill.typeExpressionRange)
                {
                    case "defaultExpressionRange":
                        string tag = ftObject.animations.animateFill.expression;

                        try
                        {
                            (animationList as BargraphType).MinimumValue = facTalkParser.factTalkApp.tagDictionaryFT[tag].minAnalog;
                            (animationList as BargraphType).MaximumValue = facTalkParser.factTalkApp.tagDictionaryFT[tag].maxAnalog;
                        }
                        catch { }

                        break;

                    case "constantExpressionRange":
                        (animationList as BargraphType).MinimumValue = ftObject.animations.animateFill.constantExpressionRangeMin;
                        (animationList as BargraphType).MaximumValue = ftObject.animations.animateFill.constantExpressionRangeMax;
                        break;
                }
            }
            catch { FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Fill", "Invalid attribute", ftObject.name); }
        }

        /// <summary>
        /// Writes a rotation animation onto the passed target or a new RotationType. The expression
        /// drives an angle between rotationMin and rotationMax around a named corner, around the
        /// center, or around an explicit "(x,y)" point. The value range follows
        /// typeExpressionRange.
        /// </summary>
        public void GenerateScreenAnimationRotation(ref AnimationBase animationList, ScreenFT.Base ftObject, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = ftObject.name;

                if (animationList == null) { animationList = new RotationType(); }

                (animationList as RotationType).TagExpression = this.ConvertExpression(ftObject.animations.animateRotation.expression, false, false);
                (animationList as RotationType).Start = ftObject.animations.animateRotation.rotationMin;
                (animationList as RotationType).End = ftObject.animations.animateRotation.rotationMax;
                (animationList as RotationType).ReferenceSpecified = true;

                // Named centers map to RotationTypeReference values. A custom "(x,y)" center
                // matches no case and leaves Reference unchanged, with ReferenceSpecified still
                // set.
                switch (ftObject.animations.animateRotation.centerOfRotation)
                {
                    case "topLeft":
                        (animationList as RotationType).Reference = RotationTypeReference.LeftTop;
                        break;

                    case "bottomLeft":
                        (animationList as RotationType).Reference = RotationTypeReference.LeftBottom;
                        break;

                    case "middleCenter":
                        (animationList as RotationType).Reference = RotationTypeReference.Center;
                        break;

                    case "topRight":
                        (animationList as RotationType).Reference = RotationTypeReference.RightTop;
                        break;

                    case "bottomRight":
                        (animationList as RotationType).Reference = RotationTypeReference.RightBottom;
                        break;
                }

                // A center such as "(10,20)" splits on the comma into "(10" and "20)". Removing
                // the first character of the first part and the last character of the second gives
                // offsets "10" and "20". Spaces around the numbers are kept. Without a comma, the
                // second index throws and the outer catch logs the object.
                if (ftObject.animations.animateRotation.centerOfRotation.StartsWith("("))
                {
                    string[] xyAxis = ftObject.animations.animateRotation.centerOfRotation.Split(',');
                    (animationList as RotationType).OffSetXAxis = xyAxis[0].Remove(0, 1);
                    (animationList as RotationType).OffSetYAxis = xyAxis[1].Remove(xyAxis[1].Length - 1);
                }

                switch (ftObject.animations.animateRotation.typeExpressionRange)
                {
                    case "defaultExpressionRange":
                        string tag = ftObject.animations.animateRotation.expression;

                        // Unlike the resize methods, a failed lookup here falls back to the
                        // rotation angles themselves as the value range. For example, rotationMin
                        // 0 and rotationMax 360 give a range of 0 to 360.
                        try
                        {
                            (animationList as RotationType).RangeMinimum = facTalkParser.factTalkApp.tagDictionaryFT[tag].minAnalog;
                            (animationList as RotationType).RangeMaximum = facTalkParser.factTalkApp.tagDictionaryFT[tag].maxAnalog;
                        }
                        catch {
                            (animationList as RotationType).RangeMinimum = ftObject.animations.animateRotation.rotationMin;
                            (animationList as RotationType).RangeMaximum = ftObject.animations.animateRotation.rotationMax;
                        }

                        break;

                    case "constantExpressionRange":
                        (animationList as RotationType).RangeMinimum = ftObject.animations.animateRotation.constantExpressionRangeMin;
                        (animationList as RotationType).RangeMaximum = ftObject.animations.animateRotation.constantExpressionRangeMax;
                        break;
                }
            }
            catch { FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Rotation", "Invalid attribute", ftObject.name); }
        }

        /// <summary>
        /// Adds a horizontal slider to the passed target or a new AnimationPositionType; it is also
        /// reached from the visibility/position method. The expression is set through
        /// AnimationPositionType, while offsets, range and gesture fields go through ResizeType
        /// casts. GestureEnable is set to true together with its Specified flag.
        /// </summary>
        public void GenerateScreenAnimationHorizontalSlider(ref AnimationBase animationList, ScreenFT.Base ftObject, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = ftObject.name;

                if (animationList == null) { animationList = new AnimationPositionType(); }

                (animationList as AnimationPositionType).HorizontalTagExpression = this.ConvertExpression(ftObject.animations.animateHorizontalSlider.expression, false, false);
                (animationList as ResizeType).HorizontalFrom = ftObject.animations.animateHorizontalSlider.horizontalOffsetMin;
                (animationList as ResizeType).HorizontalTo = ftObject.animations.animateHorizontalSlider.horizontalOffsetMax;
                (animationList as ResizeType).GestureEnable = true;
                (animationList as ResizeType).GestureEnableSpecified = true;

                switch (ftObject.animations.animateHorizontalSlider.typeExpressionRange)
                {
                    case "defaultExpressionRange":
                        string tag = ftObject.animations.animateHorizontalSlider.expression;

                        try
                        {
                            (animationList as ResizeType).HorizontalValueRangeFrom = facTalkParser.factTalkApp.tagDictionaryFT[tag].minAnalog;
                            (animationList as ResizeType).HorizontalValueRangeTo = facTalkParser.factTalkApp.tagDictionaryFT[tag].maxAnalog;
                        }
                        catch { }

                        break;

                    case "constantExpressionRange":
                        (animationList as ResizeType).HorizontalValueRangeFrom = ftObject.animations.animateHorizontalSlider.constantExpressionRangeMin;
                        (animationList as ResizeType).HorizontalValueRangeTo = ftObject.animations.animateHorizontalSlider.constantExpressionRangeMax;
                        break;
                }
            }
            catch { FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Horizontal Slider", "Invalid attribute", ftObject.name); }
        }

        /// <summary>
        /// Vertical counterpart of the horizontal slider: it reads verticalOffsetMin and
        /// verticalOffsetMax and writes the vertical fields.
        /// </summary>
        public void GenerateScreenAnimationVerticalSlider(ref AnimationBase animationList, ScreenFT.Base ftObject, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = ftObject.name;

                if (animationList == null) { animationList = new AnimationPositionType(); }

                (animationList as AnimationPositionType).VerticalTagExpression = this.ConvertExpression(ftObject.animations.animateVerticalSlider.expression, false, false);
                (animationList as ResizeType).VerticalFrom = ftObject.animations.animateVerticalSlider.verticalOffsetMin;
                (animationList as ResizeType).VerticalTo = ftObject.animations.animateVerticalSlider.verticalOffsetMax;
                (animationList as ResizeType).GestureEnable = true;
                (animationList as ResizeType).GestureEnableSpecified = true;

                switch (ftObject.animations.animateVerticalSlider.typeExpressionRange)
                {
                    case "defaultExpressionRange":
                        string tag = ftObject.animations.animateVerticalSlider.expression;

                        try
                        {
                            (animationList as ResizeType).VerticalValueRangeFrom = facTalkParser.factTalkApp.tagDictionaryFT[tag].minAnalog;
                            (animationList as ResizeType).VerticalValueRangeTo = facTalkParser.factTalkApp.tagDictionaryFT[tag].maxAnalog;
                        }
                        catch { }

                        break;

                    case "constantExpressionRange":
                        (animationList as ResizeType).VerticalValueRangeFrom = ftObject.animations.animateVerticalSlider.constantExpressionRangeMin;
                        (animationList as ResizeType).VerticalValueRangeTo = ftObject.animations.animateVerticalSlider.constantExpressionRangeMax;
                        break;
                }
            }
            catch { FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Vertical Slider", "Invalid attribute", ftObject.name); }
        }

        public void GenerateScreenAnimationTextDataLink(ref AnimationBase animationList, ScreenFT.Base ftObject, FactoryTalkParser facTalkParser)
        {
            try
            {
                FtGlobal.currentObjectGenerating = ftObject.name;

                // This always replaces the animation passed in. If ftObject is not a
                // ScreenFT.Text, the cast below gives null, and the outer catch logs the
                // exception.
                animationList = new TextDataLinkType();

                //Verify macros in aphanumeric object - if not have input enabled
                if ((ftObject as ScreenFT.Text).caption.Contains("/*") && (ftObject as ScreenFT.Text).caption.Contains("*/")
                    && !ftObject.typeObject.Equals("StringInputEnable")
                    )
                {
                    string[] preform = (ftObject as ScreenFT.Text).caption.Split(new string[] { "/*", "*/" }, StringSplitOptions.RemoveEmptyEntries);

                    (ftObject as ScreenFT.Text).caption = string.Empty;
                
                    // Pieces that are exactly "SD", "LD", "SDT", "LDT", "T" or "TLD" set a
                    // date-and-time expression with a four-character auto-size placeholder. Those
                    // branches have no break, so the loop continues. Any other non-macro piece is
                    // copied back into the caption as plain text.
                    for (int cr = 0; cr < preform.Length; cr++)
                    {
                        // A macro is identified by the prefix it starts with: "LN:", "LS:", "N:"
                        // or "S:".
                        if (preform[cr].StartsWith("LN:") || preform[cr].StartsWith("LS:") || preform[cr].StartsWith("N:") || preform[cr].StartsWith("S:"))
                        {
                            // The macro splits on single spaces. Token 0 carries the prefix and
                            // the width, token 1 the tag or literal, and token 3 the value after
                            // "DP:", which becomes the precision in the Format string.
                            string[] macroPref = preform[cr].Split(' ');

                            // Order matters: "LN:" and "LS:" are removed before "N:" and "S:",
                            // otherwise "LN:5" would become "L5" and int.Parse would fail. For
                            // example, "N:5" becomes "5".
                            macroPref[0] = macroPref[0].Replace("LN:", "").Replace("LS:", "").Replace("N:", "").Replace("S:", "");
                            

                            // With fewer than four tokens this throws and is ignored. The LN: and
                            // N: branches then fail on macroPref[3] and the outer catch logs,
                            // while LS: and S: do not read it.
                            try
                            {
                                macroPref[3] = macroPref[3].Replace("DP:", "");
                            }
                            catch { }

                            // Declared outside the loop so the count reached is still available
                            // for the zero-width test below.
                            int ct;
                            // Appends one "#" per unit of width, so width 5 gives "#####". A width
                            // that is not an integer makes int.Parse throw into the outer catch.
                            for (ct = 0; ct < int.Parse(macroPref[0]); ct++)
                            {
                                (ftObject as ScreenFT.Text).caption += "#";
                            }


                            // A width of 0 writes four placeholder characters and switches on auto
                            // size instead.
                            if (ct == 0)
                            {
                                (ftObject as ScreenFT.Text).caption += "####";
                                (animationList as TextDataLinkType).AutoSizeSpecified = true;
                                (animationList as TextDataLinkType).AutoSize = true;
                            }

                            // LN: is tested before N: because any piece containing "LN:" also
                            // contains "N:". LN: puts token 1 into the Format call unconverted,
                            // e.g. Format("%.2f",Tag1) for DP:2.
                            if (preform[cr].Contains("LN:"))
                            {
                                (animationList as TextDataLinkType).TagExpression = "Format(\"%." + macroPref[3] + "f\"," + macroPref[1] + ")";
                                break;
                            }

                            // N: runs token 1 through ConvertExpression before wrapping it in the
                            // same Format call.
                            if (preform[cr].Contains("N:"))
                            {
                                (animationList as TextDataLinkType).TagExpression = "Format(\"%." + macroPref[3] + "f\"," + this.ConvertExpression(macroPref[1], false, false) + ")";
                                break;
                            }

                            // LS: emits token 1 as a quoted string literal. A plain S: macro falls
                            // through to the converted expression below.
                            if (preform[cr].Contains("LS:"))
                            {
                                (animationList as TextDataLinkType).TagExpression = "\"" + macroPref[1] + "\"";
                                break;
                            }

                            (animationList as TextDataLinkType).TagExpression = this.ConvertExpression(macroPref[1],false,false);
                            // Each macro branch breaks out of the piece loop, so only the first
                            // macro is converted and later pieces are not added back. In the
                            // example above, " C" is dropped and the caption ends as "Temp #####".
                            break;
                        } //if (preform[cr].Contains("LN:") || preform[cr].Contains("LS:") || preform[cr].Contains("N:") || preform[cr].Contains("S:"))
                        else if (preform[cr].Equals("SD") || preform[cr].Equals("LD") || preform[cr].Equals("SDT") || preform[cr].Equals("LDT") || preform[cr].Equals("T") || preform[cr].Equals("TLD"))
                        {
                            (animationList as TextDataLinkType).TagExpression = "Date + \" \" + Time";
                            (ftObject as ScreenFT.Text).caption += "####";
                            (animationList as TextDataLinkType).AutoSizeSpecified = true;
                            (animationList as TextDataLinkType).AutoSize = true;
                        }
                        else
                        {
                            (ftObject as ScreenFT.Text).caption += preform[cr];
                        }
                    }
                
                }


                //Verify numeric display
                if (ftObject.typeObject.Equals("NumericDisplaySE"))
                {
                    // For numeric displays, connections named Value, Minimum and Maximum are
                    // applied. A Value connection overrides any expression set from a caption
                    // macro, and Minimum and Maximum are copied without conversion. A failure in
                    // one connection is swallowed and the loop moves on to the next.
                    for (int cr = 0; cr < (ftObject as ScreenFT.Text).connections.connection.Count; cr++)
                    {
                        try
                        {
                            switch ((ftObject as ScreenFT.Text).connections.connection[cr].name)
                            {
                                case "Value":
                                    (animationList as TextDataLinkType).TagExpression = this.ConvertExpression((ftObject as ScreenFT.Text).connections.connection[cr].expression, false, false);
                                    break;

                                case "Minimum":
                                    (animationList as TextDataLinkType).Min = (ftObject as ScreenFT.Text).connections.connection[cr].expression;
                                    break;

                                case "Maximum":
                                    (animationList as TextDataLinkType).Max = (ftObject as ScreenFT.Text).connections.connection[cr].expression;
                                    break;
                            }
                        }
                        catch { }
                    }

                    (animationList as TextDataLinkType).InputEnabledSpecified = true;
                    (animationList as TextDataLinkType).InputEnabled = false;
                    (animationList as TextDataLinkType).FormatSpecified = true;

                    // Known format names map to their output formats; any other value, including
                    // null, gives Auto.
                    switch ((ftObject as ScreenFT.Text).numericDisplaySE.format)
                    {
                        case "decimal":
                            (animationList as TextDataLinkType).Format = OutputFormatType.Decimal;
                            break;

                        case "hexadecimal":
                            (animationList as TextDataLinkType).Format = OutputFormatType.Hexadecimal;
                            break;

                        case "binary":
                            (animationList as TextDataLinkType).Format = OutputFormatType.Binary;
                            break;

                        default:
                            (animationList as TextDataLinkType).Format = OutputFormatType.Auto;
                            break;
                    }

                    (animationList as TextDataLinkType).AutoSizeSpecified = true;
                    (animationList as TextDataLinkType).AutoSize = true;

                    // The field length becomes that many "#" characters, appended after whatever
                    // the caption already holds; for example "6" adds "######". A non-integer
                    // length throws, and the outer catch logs it after the link fields above have
                    // already been set.
                    int maxLength = int.Parse((ftObject as ScreenFT.Text).numericDisplaySE.fieldLength);

                    for (int ct = 0; ct < maxLength; ct++)
                    {
                        (ftObject as ScreenFT.Text).caption += "#";
                    }
                }//if (ftObject.typeObject.Equals("NumericDisplaySE"))
            }
            catch { FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Text Data Link", "Invalid attribute", ftObject.name); }
        }
    }
}
