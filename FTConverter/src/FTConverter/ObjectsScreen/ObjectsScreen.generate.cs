/*
 * Converts a parsed push-button description into a group object for the target screen format,
 * covering momentary, maintained, latched, multistate button and multistate indicator variants.
 * GenerateScreenPushButton sets the group's position and animations, then builds one rectangle per
 * state plus a trailing frame with no line and no fill. Each state rectangle gets its border,
 * background, caption, font and a visibility expression tied to the button's Indicator or Value
 * tag, while the group's command animation receives the press and release scripts. The momentary
 * and maintained entry points only delegate; the latched one calls the shared method first and
 * then edits the screen's script text to declare a tracking variable and insert reset logic into
 * the while-open routine. FtGlobal.currentObjectGenerating names the object being built, and on
 * failure the ref parameter is set to null.
 */
using System;
using System.Linq;
using System.Drawing;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        /// <summary>
        /// Fills the caller's object in place and may replace it with null; the object must already
        /// be a GroupType, because the state rectangles are stored through that cast, and a failed
        /// cast lands in the outer catch.
        /// </summary>
        public void GenerateScreenPushButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.PushButton pushButton)
        {
            // Any exception not swallowed by one of the inner catch blocks ends in the outer
            // catch, such as a failed cast, a null string property, or bool.Parse on something
            // other than true or false.
            try
            {
                // Records in shared state which object is being generated; the latched wrapper
                // sets the same value again.
                FtGlobal.currentObjectGenerating = pushButton.name;
                int top,
                    height,
                    left,
                    width;

                // The group's own bounds come from the source top, left, height and width strings.
                ObjectsList.Position = new PositionType();
                // A value that fails to parse leaves its variable at 0, so a missing width or
                // height collapses that edge onto left or top instead of failing.
                int.TryParse(pushButton.top, out top);
                int.TryParse(pushButton.height, out height);
                int.TryParse(pushButton.left, out left);
                int.TryParse(pushButton.width, out width);
                ObjectsList.Position.top = top.ToString();
                ObjectsList.Position.left = left.ToString();
                // Bounds are stored as edges: for top "10" and height "30" the bottom becomes
                // "40"; right is left plus width in the same way.
                ObjectsList.Position.bottom = (top + height).ToString();
                ObjectsList.Position.right = (left + width).ToString();
                // Slot 0 holds the optional visibility/position animation and stays null when none
                // of the five animations below is present; slot 1 always holds the command
                // animation, which later code casts to CommandType.
                ObjectsList.AnimationsList = new AnimationBase[2];

                // Slot 0 is filled only if at least one visibility, position or slider animation
                // exists on the source button.
                if (pushButton.animations.animateVisibility != null ||
                    pushButton.animations.animateHorizontalPosition != null ||
                    pushButton.animations.animateVerticalPosition != null ||
                    pushButton.animations.animateHorizontalSlider != null ||
                    pushButton.animations.animateVerticalSlider != null)
                {
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[0], pushButton, facTalkParser);
                }
                // Generated unconditionally because the press and release scripts written for each
                // button type further down are stored in this animation's OnUp and OnDown items.
                GenerateScreenAnimationCommand(ref ObjectsList.AnimationsList[1], pushButton, facTalkParser);                    
                ((CommandType)ObjectsList.AnimationsList[1]).BeepSpecified = true;
                // BeepSpecified is set even when audio is empty, which leaves Beep at its default;
                // a non-empty value must parse as a boolean (bool.Parse ignores case), otherwise
                // the whole button is dropped through the outer catch.
                if (!pushButton.audio.Equals(""))
                {
                    ((CommandType)ObjectsList.AnimationsList[1]).Beep = bool.Parse(pushButton.audio);
                }

                //group
                ((GroupType)ObjectsList).ObjectsList = new ObjectBase[pushButton.states.Count + 1];
                // Shared scratch value for every color parse in the loop; each use reads only the
                // value parsed just before it.
                Color customColor;
                // Runs states.Count + 1 times: indexes below states.Count map one-to-one onto
                // states, and the final index builds a plain frame and breaks. With three states,
                // rectangles 0 to 2 are states and rectangle 3 is the frame.
                for (int i = 0; i < pushButton.states.Count + 1; i ++)
                {
                    ((GroupType)ObjectsList).ObjectsList[i] = new RectangleType(); //Create border of button
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Position = new PositionType(); //position border of each button
                    // Re-parsed on every pass with the same inputs, so every rectangle gets the
                    // same bounds as the group.
                    int.TryParse(pushButton.top, out top);
                    int.TryParse(pushButton.height, out height);
                    int.TryParse(pushButton.left, out left);
                    int.TryParse(pushButton.width, out width);
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Position.top = top.ToString();
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Position.left = left.ToString();
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Position.bottom = (top + height).ToString();
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Position.right = (left + width).ToString();

                    //border
                    if (i == pushButton.states.Count)
                    {
                        //border
                        ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item = new BorderType();
                        ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).StyleSpecified = true;
                        ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Style = BorderTypeStyle.NoLine;
                        //fundo
                        ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background = new ColorExType();
                        ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.None;
                        // This is the last index anyway, so the break only skips the state styling
                        // below, which would otherwise read states[i] one past the end of the
                        // list.
                        break;
                    }
                    //border
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item = new BorderType(); //selects border style
                    ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).StyleSpecified = true;
                    // Maps the panel border style onto the target styles. Recognised names get
                    // their counterpart, the empty string means no line, and any other value falls
                    // back to a solid line. The same style and width apply to every state
                    // rectangle.
                    switch (pushButton.panel.borderStyle)
                    {
                        case "none":
                            ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Style = BorderTypeStyle.NoLine;
                            break;
                        case "dash":
                            ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Style = BorderTypeStyle.DashedLine;
                            break;
                        case "raised":
                            ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Style = BorderTypeStyle.Raised;
                            break;
                        case "inset":
                            ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Style = BorderTypeStyle.Sunken;
                            break;
                        case "raisedInset":
                            ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Style = BorderTypeStyle.Etched;
                            break;
                        case "":
                            ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Style = BorderTypeStyle.NoLine;
                            break;                        
                        default:
                            ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Style = BorderTypeStyle.SolidLine;
                        break;
                    }
                    ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Width = pushButton.panel.borderWidth;

                    // Colors starting with '#' are parsed as HTML hex, for example "#FF0000" gives
                    // r 255, g 0, b 0. Anything else is looked up as a known color name, and a
                    // name that is not known yields 0 for all three components.
                    string color = pushButton.states[i].borderColor;
                    if (color.StartsWith("#"))
                        customColor = System.Drawing.ColorTranslator.FromHtml(color);
                    else
                        customColor = Color.FromName(color);
                    ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Color = new ColorType();
                    ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Color.r = customColor.R.ToString();
                    ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Color.g = customColor.G.ToString();
                    ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Color.b = customColor.B.ToString();
                    //background type
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background = new ColorExType();
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Color = new ColorType();
                    // The background uses the same hex-or-name rule as the border; only the red,
                    // green and blue components are copied, so any alpha in the source color is
                    // dropped.
                    if (pushButton.states[i].backColor.StartsWith("#"))
                        customColor = System.Drawing.ColorTranslator.FromHtml(pushButton.states[i].backColor);
                    else
                        customColor = Color.FromName(pushButton.states[i].backColor);
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Color.r = customColor.R.ToString();
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Color.g = customColor.G.ToString();
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Color.b = customColor.B.ToString();
                    //try disable border of the object
                    if (pushButton.borderUsesBackColor.Equals("true") && !pushButton.backStyle.Equals("transparent"))
                    {
                        ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Color.r = customColor.R.ToString();
                        ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Color.g = customColor.G.ToString();
                        ((BorderType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Item).Color.b = customColor.B.ToString();
                    }
                    // At this point customColor still holds the back color, which is why the
                    // border override just above must run before this switch: the gradient case
                    // replaces customColor with the end color. Back styles other than the three
                    // handled here leave the background style unassigned.
                    switch (pushButton.backStyle)
                    {
                        case "solid":
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.Solid;
                            break;
                        case "gradient":
                            // For a gradient the back color becomes the start and endColor the
                            // end; the end color follows the same hex-or-name rule.
                            if (pushButton.states[i].endColor.StartsWith("#"))
                                customColor = System.Drawing.ColorTranslator.FromHtml(pushButton.states[i].endColor);
                            else
                                customColor = Color.FromName(pushButton.states[i].endColor);
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.End = new ColorType();
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.End.r = customColor.R.ToString();
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.End.g = customColor.G.ToString();
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.End.b = customColor.B.ToString();
                            // The direction selects one inner switch, and the shading style inside
                            // it picks the target style; for example, horizontal with
                            // gradientHorizontalFromLeft gives HorizontalTopToBottom. A direction
                            // or shading name that is not listed, or a shading name belonging to
                            // another direction, leaves the style unassigned.
                            switch (pushButton.states[i].gradientDirection)
                            {
                                case "gradientDirectionHorizontal":
                                    switch (pushButton.states[i].gradientShadingStyle)
                                    {
                                        case "gradientHorizontalFromRight":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.HorizontalBottomToTop;
                                            break;
                                        case "gradientHorizontalFromLeft":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.HorizontalTopToBottom;
                                            break;
                                        case "gradientHorizontalFromOutside":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.HorizontalTopBottomToCenter;
                                            break;
                                        case "gradientHorizontalFromInside":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.HorizontalCenterToTopBottom;
                                            break;
                                    }
                                    break;
                                case "gradientDirectionVertical":
                                    switch (pushButton.states[i].gradientShadingStyle)
                                    {
                                        case "gradientVerticalFromBottom":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.VerticalRightToLeft;
                                            break;
                                        case "gradientVerticalFromTop":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.VerticalLeftToRight;
                                            break;
                                        case "gradientVerticalFromInside":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.VerticalCenterToLeftRight;
                                            break;
                                        case "gradientVerticalFromOutside":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.VerticalLeftRightToCenter;
                                            break;
                                    }
                                    break;
                                case "gradientDirectionDiagonalUp":
                                    switch (pushButton.states[i].gradientShadingStyle)
                                    {
                                        case "gradientDiagonalUpFromRight":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.DiagonalUpLeftTopToRightBottom;
                                            break;
                                        case "gradientDiagonalUpFromLeft":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.DiagonalUpRightBottomToLeftTop;
                                            break;
                                        case "gradientDiagonalUpFromInside":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.DiagonalUpCenterToCorners;
                                            break;
                                        case "gradientDiagonalUpFromOutside":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.DiagonalUpCornersToCenter;
                                            break;
                                    }
                                    break;
                                case "gradientDirectionDiagonalDown":
                                    switch (pushButton.states[i].gradientShadingStyle)
                                    {
                                        case "gradientDiagonalDownFromLeft":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.DiagonalDownRightTopToLeftBottom;
                                            break;
                                        case "gradientDiagonalDownFromRight":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.DiagonalDownLeftBottomToRightTop;
                                            break;
                                        case "gradientDiagonalDownFromInside":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.DiagonalDownCenterToCorners;
                                            break;
                                        case "gradientDiagonalDownFromOutside":
                                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.DiagonalDownCornersToCenter;
                                            break;
                                    }
                                    break;
                            }
                            break;
                        // Transparent keeps the parsed color values but turns the fill off with
                        // style None.
                        case "transparent":
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Background.Style = ColorExTypeStyle.None;
                            break;
                    }
                    //Caption
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Caption = AnalyzeCaption(pushButton.states[i].caption.caption);
                    //Tags used by the visibility animations
                    string button_readtag = string.Empty;
                    // Both tags are collected again on every pass of the state loop, with the same
                    // result each time.
                    string button_indicatortag = string.Empty;
                    // Connections are matched by name, not by position. If a name appears more
                    // than once the last entry wins, and names other than Value and Indicator are
                    // ignored.
                    for (int j = 0; j < pushButton.connections.connection.Count; j++)
                    {
                        // A failing entry is skipped silently so that the remaining connections
                        // are still read.
                        try
                        {
                            switch (pushButton.connections.connection[j].name)
                            {
                                case "Value":
                                    button_readtag = pushButton.connections.connection[j].expression;
                                    break;
                                case "Indicator":
                                    button_indicatortag = pushButton.connections.connection[j].expression;
                                    break;
                            }
                        }
                        catch
                        { }
                    }
                    //Align caption
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AlignSpecified = true;
                    // The nine source alignments map onto the target's nine; an unrecognised value
                    // leaves Align at its default even though AlignSpecified has already been set.
                    switch (pushButton.states[i].caption.alignment)
                    {
                        case "topLeft":
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Align = AlignType.TopLeft;
                            break;
                        case "topCenter":
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Align = AlignType.TopCenter;
                            break;
                        case "topRight":
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Align = AlignType.TopRight;
                            break;
                        case "middleLeft":
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Align = AlignType.CenterLeft;
                            break;
                        case "middleCenter":
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Align = AlignType.Center;
                            break;
                        case "middleRight":
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Align = AlignType.CenterRight;
                            break;
                        case "bottomLeft":
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Align = AlignType.BottomLeft;
                            break;
                        case "bottomCenter":
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Align = AlignType.BottomCenter;
                            break;
                        case "bottomRight":
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Align = AlignType.BottomRight;
                            break;
                    }
                    //Font Properties
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Font = new FontType();
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Font.FontColor = new ColorType();
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Font.Name = pushButton.states[i].caption.fontFamily;
                    // Bold and italic are combined: bold with italic keeps both, and italic
                    // without bold gives Italic.
                    if (pushButton.states[i].caption.bold == "true")
                    {
                        // Font.Style stores the enum's text form, so bold plus italic is written
                        // as the combined flags text "Bold, Italic".
                        if (pushButton.states[i].caption.italic == "true")
                        {
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Font.Style = (FontStyle.Bold | FontStyle.Italic).ToString();
                        }
                        else {
                            ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Font.Style = FontStyle.Bold.ToString();
                        }
                    }
                    else 
                    {
                        ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Font.Style = (pushButton.states[i].caption.italic == "true" ? FontStyle.Italic : FontStyle.Regular).ToString();
                    }
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Font.GdiCharSet = 0;
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Font.SizeInPoints = ((int)Convert.ToDecimal(pushButton.states[i].caption.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();
                    // The size just above is read as a decimal in the invariant culture and
                    // truncated, so "10.75" becomes "10", and a non-numeric size throws to the
                    // outer catch. The caption color then follows the same hex-or-name rule.
                    if (pushButton.states[i].caption.color.StartsWith("#"))
                        customColor = System.Drawing.ColorTranslator.FromHtml(pushButton.states[i].caption.color);
                    else
                        customColor = Color.FromName(pushButton.states[i].caption.color);
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Font.FontColor.r = customColor.R.ToString();
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Font.FontColor.g = customColor.G.ToString();
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).Font.FontColor.b = customColor.B.ToString();
                    //WordWrap
                    if (!pushButton.states[i].caption.wordWrap.Equals(""))
                    {
                        ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).WrapTextSpecified = true;
                        ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).WrapText = bool.Parse(pushButton.states[i].caption.wordWrap);
                    }
                    //Create animations
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList = new AnimationBase[1];
                    ((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0] = new AnimationPositionType();
                    // Chooses the tag whose value drives state visibility. Indicator wins when it
                    // is set, Value is used only when Indicator is empty, and with neither the
                    // expression falls back to a quoted empty-string literal.
                    string button_readtag_final = "\"\"";
                    if (button_indicatortag.Equals("") && !button_readtag.Equals(""))
                    {
                        button_readtag_final = button_readtag;
                    }
                    else if(!button_indicatortag.Equals(""))
                    {
                        button_readtag_final = button_indicatortag;
                    }
                        
                    // Rectangle 0 is visible only while the chosen tag reads as an empty string;
                    // the multistate indicator branch later overwrites this with "1".
                    if (i == 0)
                    {
                        ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " = \"\", 1, 0)";
                    }
                    else
                    {
                        // Each button type is tested by its own if, so only the branch whose name
                        // matches typeObject runs; a type that matches none of them leaves the
                        // visibility of rectangles 1 and up unassigned.
                        if (pushButton.typeObject == "MomentaryButton")
                        {
                            // With a value action, release writes states[1].value and press waits
                            // holdTime before writing states[2].value to the first connection's
                            // tag. Both scripts are rebuilt identically on every pass. If
                            // states[1] or states[2] is missing, the catch leaves this rectangle's
                            // visibility unassigned.
                            if (((ScreenFT.MomentaryButton)pushButton).buttonAction == "value")
                            {
                                try
                                {
                                    ((CommandType)ObjectsList.AnimationsList[1]).OnUp.Item = ConvertExpression(pushButton.connections.connection[0].expression, true, false) + " = " + pushButton.states[1].value;
                                    ((CommandType)ObjectsList.AnimationsList[1]).OnDown.Item = "$Wait(" + ((ScreenFT.MomentaryButton)pushButton).holdTime + ")\n" + ConvertExpression(pushButton.connections.connection[0].expression, true, false) + " = " + pushButton.states[2].value;
                                    // Rectangle 1 is the fallback state, shown while the tag is
                                    // non-empty and differs from states[2].value; every higher
                                    // rectangle is shown only when the tag equals its own state's
                                    // value. With states[2].value of 1, rectangle 1 shows for a
                                    // tag of 0 and rectangle 2 for a tag of 1.
                                    if (i == 1)
                                    {
                                        ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " <> \"\"" + " AND " + ConvertExpression(button_readtag_final, false, false) + " <> " + pushButton.states[i + 1].value + ", 1, 0)";
                                    }
                                    else
                                    {
                                        ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " = " + pushButton.states[i].value + ", 1, 0)";
                                    }
                                }
                                catch { }
                            }
                            else
                            {
                                // Without a value action the conditions use state indexes instead
                                // of state values. Rectangle i for i above 1 shows when the tag
                                // equals i - 1, so rectangle 2 shows at 1 and rectangle 3 at 2,
                                // while rectangle 1 shows for any non-empty value other than 1. No
                                // press or release script is written here.
                                if (i == 1)
                                {
                                    ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " <> \"\"" + " AND " + ConvertExpression(button_readtag_final, false, false) + " <> " + i + ", 1, 0)";
                                }
                                else
                                {
                                    ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " = " + (i - 1) + ", 1, 0)";
                                }
                            }
                        }
                        // Press toggles the first connection's tag. If it already equals
                        // states[2].value it is set back to states[1].value, otherwise to
                        // states[2].value, so with values 0 and 1 each press flips between them.
                        // Visibility follows the same fallback-then-match rule as the momentary
                        // value case.
                        if (pushButton.typeObject == "MaintainedButton")
                        {
                            try
                            {
                                ((CommandType)ObjectsList.AnimationsList[1]).OnDown.Item = "If " + ConvertExpression(pushButton.connections.connection[0].expression, true, false) + " = " + pushButton.states[2].value + " Then\n   " + ConvertExpression(pushButton.connections.connection[0].expression, true, false) + " = " + pushButton.states[1].value + "\nElse\n   " + ConvertExpression(pushButton.connections.connection[0].expression, true, false) + " = " + pushButton.states[2].value + "\nEnd If";
                                if (i == 1)
                                {
                                    ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " <> \"\"" + " AND " + ConvertExpression(button_readtag_final, false, false) + " <> " + pushButton.states[i + 1].value + ", 1, 0)";
                                }
                                else
                                {
                                    ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " = " + pushButton.states[i].value + ", 1, 0)";
                                }
                            }
                            catch { }
                        }
                        // Press only writes states[2].value; returning the tag to states[1].value
                        // is left to the script that GenerateScreenLatchedButton inserts into the
                        // screen's while-open routine.
                        if (pushButton.typeObject == "LatchedButton")
                        {
                            try
                            {
                                ((CommandType)ObjectsList.AnimationsList[1]).OnDown.Item = ConvertExpression(pushButton.connections.connection[0].expression, true, false) + " = " + pushButton.states[2].value;
                                if (i == 1)
                                {
                                    ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " <> \"\"" + " AND " + ConvertExpression(button_readtag_final, false, false) + " <> " + pushButton.states[i + 1].value + ", 1, 0)";
                                }
                                else
                                {
                                    ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " = " + pushButton.states[i].value + ", 1, 0)";
                                }

                            }
                            catch { }
                        }
                        // The Select Case script is built by appending across passes, so it relies
                        // on the loop visiting i = 1 first and the last state last. With state
                        // values 0, 1 and 2 at indexes 1 to 3 the result is: Select Case tag, Case
                        // 0 sets 1, Case 1 sets 2, Case 2 sets 0, Case Else sets 0, End Select.
                        // Each press therefore advances to the next state and wraps around.
                        if (pushButton.typeObject == "MultistateButton")
                        {
                            try
                            {
                                // Rectangle 1 is always visible, and the script header is appended
                                // only on this first state pass.
                                if (i == 1)
                                {
                                    ((CommandType)ObjectsList.AnimationsList[1]).OnDown.Item += "Select Case " + ConvertExpression(pushButton.connections.connection[0].expression, true, false);
                                    ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "1";
                                }
                                else
                                {
                                    ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " = " + pushButton.states[i].value + ", 1, 0)";
                                }
                                // The last state wraps to states[1].value, and Case Else sends any
                                // unlisted tag value there too; every earlier state advances to
                                // the next state's value.
                                if (i == pushButton.states.Count - 1)
                                {
                                    ((CommandType)ObjectsList.AnimationsList[1]).OnDown.Item += "\nCase " + pushButton.states[i].value + "\n " + ConvertExpression(pushButton.connections.connection[0].expression, true, false) + " = " + pushButton.states[1].value;
                                    ((CommandType)ObjectsList.AnimationsList[1]).OnDown.Item += "\nCase Else\n" + ConvertExpression(pushButton.connections.connection[0].expression, true, false) + " = " + pushButton.states[1].value + "\nEnd Select";
                                }
                                else
                                    ((CommandType)ObjectsList.AnimationsList[1]).OnDown.Item += "\nCase " + pushButton.states[i].value + "\n " + ConvertExpression(pushButton.connections.connection[0].expression, true, false) + " = " + pushButton.states[i + 1].value;
                            }
                            catch { }
                        }
                        // An indicator gets no press script, only visibility. On the first state
                        // pass it also makes rectangle 0 always visible, replacing the empty-tag
                        // condition set earlier.
                        if (pushButton.typeObject == "MultistateIndicator")
                        {
                            try
                            {
                                // Rectangle 0 is reachable only here at i - 1, because the loop's
                                // own index is already past it.
                                if (i == 1)
                                {
                                    ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i-1]).AnimationsList[0]).Visibility = "1";
                                    ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " = " + pushButton.states[i].value + ", 1, 0)";
                                }
                                else
                                {
                                    ((AnimationPositionType)((RectangleType)((GroupType)ObjectsList).ObjectsList[i]).AnimationsList[0]).Visibility = "if(" + ConvertExpression(button_readtag_final, false, false) + " = " + pushButton.states[i].value + ", 1, 0)";
                                }
                            }
                            catch { }
                        }

                    }
                }
            }
            catch
            {
                // Logs under the current file and hands null back through the ref parameter, so
                // the caller receives no partly built button.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Push Button", "Invalid attribute", pushButton.name);
                ObjectsList = null;
            }
        }

        /// <summary>
        /// Momentary buttons need nothing beyond the shared generation, which reaches the hold time
        /// and button action by casting once typeObject matches.
        /// </summary>
        public void GenerateScreenMomentaryButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.MomentaryButton momentaryButton)
        {
            GenerateScreenPushButton(ref ObjectsList, facTalkParser, momentaryButton);
        }
        /// <summary>
        /// Maintained buttons likewise rely entirely on the shared generation, which picks their
        /// toggle script by typeObject.
        /// </summary>
        public void GenerateScreenMaintainedButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.MaintainedButton maintainedButton)
        {
            GenerateScreenPushButton(ref ObjectsList, facTalkParser, maintainedButton);
        }
        /// <summary>
        /// Generates the button, then patches data.VBScript so the screen's script resets the
        /// latched tag. The first connection is treated as the button's tag and the second as its
        /// reset tag; the converted reset-tag expression also forms the suffix of the tracking
        /// variable's name.
        /// </summary>
        public void GenerateScreenLatchedButton(ref ObjectBase ObjectsList, Screen data, FactoryTalkParser facTalkParser, ScreenFT.LatchedButton latchedButton)
        {
            // Runs first and may already have set ObjectsList to null; the script edits below go
            // ahead regardless.
            GenerateScreenPushButton(ref ObjectsList, facTalkParser, latchedButton);
            try
            {
                // Keeps the shared object name on this button for the duration of the script
                // edits.
                FtGlobal.currentObjectGenerating = latchedButton.name;
                int init = 0;
                int end = 0;
                bool varAvailable = false;
                try
                {
                    // The declaration is searched for first, so that several latched buttons
                    // sharing one reset tag declare the tracking variable only once. If the lookup
                    // throws, varAvailable stays false and insertion is attempted.
                    varAvailable = data.VBScript.Contains("Dim lastValue" + ConvertExpression(latchedButton.connections.connection[1].expression, false, false));
                }
                catch
                { }
                if (!varAvailable)
                {
                    try
                    {
                        // The declaration goes right after the marker comment; the marker's start
                        // index plus its length is the position just past it.
                        init = "'Variables available on this screen can be declared and initialized here.".Length;
                        end = data.VBScript.IndexOf("'Variables available on this screen can be declared and initialized here.");
                        data.VBScript = data.VBScript.Insert(end + init, "\nDim lastValue" + ConvertExpression(latchedButton.connections.connection[1].expression, false, false) + "    'Variable reset Latched Button");
                    }
                    catch {}
                }
                // Reset logic goes right after the while-open routine's header, located the same
                // way. Every latched button inserts at this same spot, so a block from a later
                // button ends up above the blocks inserted earlier.
                init = "Sub Screen_WhileOpen()".Length;
                end = data.VBScript.IndexOf("Sub Screen_WhileOpen()");
                try
                {
                    // nonZeroValue writes states[1].value to the button tag each time the inserted
                    // code runs while the reset tag is non-zero, holding it there for as long as
                    // the reset tag stays non-zero.
                    if (latchedButton.latchResetType.Equals("nonZeroValue")) //latch reset type
                    {
                        data.VBScript = data.VBScript.Insert(end + init, "\n\n'--------------------- Latched Button Non-zero Value ----------------------\n" +
                                                                            "If $" + ConvertExpression(latchedButton.connections.connection[1].expression, false, false) + " <> 0 Then\n" +
                                                                            "   $" + ConvertExpression(latchedButton.connections.connection[0].expression, false, false) + " = " + latchedButton.states[1].value + "\n" +
                                                                            "End If\n" +
                                                                            "'------------------------------------------------------------------------------------------\n"
                                                                        );
                    }
                    else
                    {
                        // Any other reset type fires only when the reset tag changes from 0 to
                        // non-zero. The stored lastValue is compared with the current value and
                        // then updated, so a reset tag held at 5 triggers once instead of on every
                        // run.
                        data.VBScript = data.VBScript.Insert(end + init, "\n\n'------------- Latched Button - Zero to Non-zero transition -----------\n" +
                                                                            "If lastValue" + ConvertExpression(latchedButton.connections.connection[1].expression, false, false) + " = 0 And $" + ConvertExpression(latchedButton.connections.connection[1].expression, false, false) + " <> 0 Then\n" +
                                                                            "   $" + ConvertExpression(latchedButton.connections.connection[0].expression, false, false) + " = " + latchedButton.states[1].value + "\n" +
                                                                            "End If\n" +
                                                                            "lastValue" + ConvertExpression(latchedButton.connections.connection[1].expression, false, false) + " = $" + ConvertExpression(latchedButton.connections.connection[1].expression, false, false) + "\n" +
                                                                            "'-----------------------------------------------------------------------------------------\n"
                                                                        );
                    }
                }
                catch { }
            }
            catch
            {
                // Failures not caught by the inner blocks are logged under the latched-button
                // heading and null the caller's object, discarding the button even if its
                // generation succeeded.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Latched Button", "Invalid attribute", latchedButton.name);
                ObjectsList = null;
            }
        }
    }
}
