/*
 * Converts FactoryTalk screen buttons, whose attributes all arrive as strings, into target screen
 * objects by filling in an ObjectBase passed by reference. Multistate buttons and indicators go
 * straight to GenerateScreenPushButton. Shutdown and key buttons are built here in a fixed order:
 * position, border (shutdown only), background, caption and font, alignment, then a two-slot
 * animation list whose second slot holds the button's command. Each builder expects the caller to
 * have created the object with the right concrete type already. Any exception inside a builder is
 * logged against the FactoryTalk element's name and sets the caller's reference to null.
 */
using System;
using System.Linq;
using System.Drawing;

namespace FTConverter.ObjectsScreen
{
    /*
     * This is code is used to convert FactoryTalk Screen Language Objects to CSK(tm) Screen Objects
     **/
    public partial class GenerateScreenObjects
    {
        /// <summary>
        /// Delegates entirely to GenerateScreenPushButton with the same reference, parser and
        /// element, so the caller gets back whatever that method leaves in ObjectsList.
        /// </summary>
        public void GenerateScreenMultistateButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.MultistateButton multistateButton)
        {
            GenerateScreenPushButton(ref ObjectsList, facTalkParser, multistateButton);
        }

        /// <summary>
        /// Uses the same push button path as the multistate button, so any change to
        /// GenerateScreenPushButton changes indicator output as well.
        /// </summary>
        public void GenerateScreenMultistateIndicator(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.MultistateIndicator multistateIndicator)
        {
            GenerateScreenPushButton(ref ObjectsList, facTalkParser, multistateIndicator);
        }

        #region GenerateScreenShutdownButton
        /**
         * This method generates an screen object of type GenerateScreenShutdownButton
         * --------------------------------------------------
         **/
        public void GenerateScreenShutdownButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.ShutdownButton shutdownButton)
        {
            // The whole conversion runs in one try block. A failed cast, a missing sub-element, or
            // a value that Boolean.Parse, Convert.ToDecimal or ColorTranslator rejects stops the
            // build part way. The catch then logs it and nulls the reference, so callers must
            // check for null before using the object.
            try
            {
                // Position is rebuilt from scratch, replacing any earlier one. FactoryTalk gives
                // top, left, width and height, and the target wants four edges. Example: top "20",
                // height "40", left "100", width "60" gives top 20, bottom 60, left 100, right
                // 160.
                ObjectsList.Position = new PositionType();
                Int32 Pos;
                Int32 Height;
                Int32 Size;

                // TryParse leaves the output at 0 when the text is null or not an integer. A bad
                // top or left therefore puts that edge at 0, and a bad height or width makes the
                // object zero-sized on that axis, rather than failing.
                Int32.TryParse(shutdownButton.top, out Pos);
                Int32.TryParse(shutdownButton.height, out Height);
                ObjectsList.Position.top = (Pos).ToString();
                // Pos is reused for left only after top has been written out as a string, so these
                // reads must stay in this order.
                Int32.TryParse(shutdownButton.left, out Pos);
                Int32.TryParse(shutdownButton.width, out Size);
                ObjectsList.Position.left = Pos.ToString();
                // Parsing the top string back to an integer cannot fail here, because it was just
                // produced by Int32.ToString.
                ObjectsList.Position.bottom = (Int32.Parse(ObjectsList.Position.top) + Height).ToString();
                ObjectsList.Position.right = (Int32.Parse(ObjectsList.Position.left) + Size).ToString();

                Color color;
                String theColor;


                // Item holds the border description, and every later cast of Item depends on it
                // being this BorderType.
                ObjectsList.Item = new BorderType();
                ((BorderType)ObjectsList.Item).StyleSpecified = true;
                // Maps FactoryTalk border style names to target styles. An empty style and "none"
                // both give no line. Any other unlisted name, including one that differs only in
                // case, falls through to a solid line.
                switch (shutdownButton.panel.borderStyle)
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
                // When the panel has no width, or there is no panel, the width defaults to "2". A
                // width that is present is copied as the original string without checking that it
                // is a number.
                if (shutdownButton.panel != null)
                {
                    if (!shutdownButton.panel.borderWidth.Equals(""))
                    {
                        ((BorderType)ObjectsList.Item).Width = (shutdownButton.panel.borderWidth);
                    }
                    else
                    {
                        ((BorderType)ObjectsList.Item).Width = "2";
                    }
                }
                else
                {
                    ((BorderType)ObjectsList.Item).Width = ("2");
                }


                // A colour starting with "#" is read as an HTML code, so "#FF8000" gives r 255, g
                // 128, b 0. Anything else is looked up as a colour name such as "Red". Only red,
                // green and blue are kept, so alpha is dropped.
                theColor = shutdownButton.panel.borderColor;
                       if (theColor.StartsWith("#"))
                       {
                           color = ColorTranslator.FromHtml(theColor);
                       }
                       else
                       {
                           color = Color.FromName(theColor);
                       }
                ((BorderType)ObjectsList.Item).Color = new ColorType();
                ((BorderType)ObjectsList.Item).Color.r = (color.R).ToString();
                ((BorderType)ObjectsList.Item).Color.g = (color.G).ToString();
                ((BorderType)ObjectsList.Item).Color.b = (color.B).ToString();


                // The background colour is always written, even when the style later turns out to
                // be transparent. After this block the local color holds the background value
                // until the gradient branch reuses the variable.
                ObjectsList.Background = new ColorExType();
                ObjectsList.Background.Color = new ColorType();
                if (shutdownButton.backColor.StartsWith("#"))
                {
                    color = ColorTranslator.FromHtml(shutdownButton.backColor);
                }
                else
                {
                    color = Color.FromName(shutdownButton.backColor);
                }
                // Each channel is stored as a decimal string from 0 to 255, the same form used for
                // the border and font colours.
                ObjectsList.Background.Color.r = (color.R).ToString();
                ObjectsList.Background.Color.g = (color.G).ToString();
                ObjectsList.Background.Color.b = (color.B).ToString();

                // When FactoryTalk says the border uses the back colour, the border colour set
                // above is overwritten with the background colour. This step must come before the
                // backStyle switch, because the gradient case reassigns color to the end colour.
                // Both comparisons are exact and case-sensitive, so "True" does not count. A
                // transparent background keeps the panel's own border colour.
                if (shutdownButton.borderUsesBackColor.Equals("true") && (!shutdownButton.backStyle.Equals("transparent")))
                {
                    ((BorderType)ObjectsList.Item).Color.r = (color.R).ToString();
                    ((BorderType)ObjectsList.Item).Color.g = (color.G).ToString();
                    ((BorderType)ObjectsList.Item).Color.b = (color.B).ToString();
                }


                // Solid and transparent map directly to a style. Gradient also records an end
                // colour and then picks a direction. A backStyle outside these three leaves
                // Background.Style at whatever value it already has.
                switch (shutdownButton.backStyle)
                {
                    case "solid":
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;
                    case "gradient":
                        // The end colour uses the same "#" code or colour name rule, and it is
                        // stored in End only in this gradient case.
                        if (shutdownButton.endColor.StartsWith("#"))
                        {
                            color = ColorTranslator.FromHtml(shutdownButton.endColor);
                        }
                        else
                        {
                            color = Color.FromName(shutdownButton.endColor);
                        }
                        ObjectsList.Background.End = new ColorType();
                        ObjectsList.Background.End.r = (color.R).ToString();
                        ObjectsList.Background.End.g = (color.G).ToString();
                        ObjectsList.Background.End.b = (color.B).ToString();
                        // The style is chosen first by direction and then by shading style within
                        // that direction. An unknown direction, or a shading name that belongs to
                        // a different direction, matches nothing and leaves Style unchanged.
                        switch (shutdownButton.gradientDirection)
                        {
                            // For horizontal shading, "from right" pairs with
                            // HorizontalBottomToTop and "from left" with HorizontalTopToBottom.
                            // Outside and inside map to the top-bottom and centre styles.
                            case "gradientDirectionHorizontal":
                                switch (shutdownButton.gradientShadingStyle)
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

                            // For vertical shading, "from bottom" pairs with VerticalRightToLeft
                            // and "from top" with VerticalLeftToRight. Inside and outside map to
                            // the centre and edge styles.
                            case "gradientDirectionVertical":
                                switch (shutdownButton.gradientShadingStyle)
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
                            // For diagonal up, "from right" pairs with
                            // DiagonalUpLeftTopToRightBottom and "from left" with
                            // DiagonalUpRightBottomToLeftTop. Inside and outside map to the centre
                            // and corner styles.
                            case "gradientDirectionDiagonalUp":
                                switch (shutdownButton.gradientShadingStyle)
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

                            // For diagonal down, "from left" pairs with
                            // DiagonalDownRightTopToLeftBottom and "from right" with
                            // DiagonalDownLeftBottomToRightTop. The inside and outside cases
                            // follow the same centre and corner scheme as diagonal up.
                            case "gradientDirectionDiagonalDown":
                                switch (shutdownButton.gradientShadingStyle)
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
                    // Transparent maps to no fill. The background colour written earlier stays in
                    // the object but is not used by this style.
                    case "transparent":
                        ObjectsList.Background.Style = ColorExTypeStyle.None;
                        break;

                }



                ((RectangleType)(ObjectsList)).Caption = shutdownButton.font.caption;
                // The caption is stored through a cast to RectangleType, so the caller must pass a
                // rectangle-type object or the cast throws into the catch. Multiline is turned on
                // only when the caption contains a newline. Otherwise MultilineSpecified stays
                // unset and no multiline value is emitted.
                if (((RectangleType)(ObjectsList)).Caption != null)
                {
                    if (((RectangleType)(ObjectsList)).Caption.Contains("\n"))
                    {
                        ((RectangleType)(ObjectsList)).MultilineSpecified = true;
                        ((RectangleType)(ObjectsList)).Multiline = true;
                    }
                }

                // The font family name is copied as given. Bold and italic each count only when
                // exactly "true", and they are combined into a flags FontStyle. Its ToString gives
                // "Bold", "Italic", "Bold, Italic" or "Regular".
                ObjectsList.Font = new FontType();
                ObjectsList.Font.FontColor = new ColorType();
                ObjectsList.Font.Name = shutdownButton.font.fontFamily;
                if (shutdownButton.font.bold == "true")
                {
                    if (shutdownButton.font.italic == "true")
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
                    ObjectsList.Font.Style = (shutdownButton.font.italic == "true" ? FontStyle.Italic : FontStyle.Regular).ToString();
                }
                // The character set is always 0.
                ObjectsList.Font.GdiCharSet = 0;
                // The size is read with the invariant culture, so "11.5" parses the same on any
                // machine. The cast to Int32 then truncates toward zero: "11.5" becomes "11" and
                // "8.9" becomes "8". Text that is not a number throws and ends the build through
                // the catch.
                ObjectsList.Font.SizeInPoints = ((Int32)Convert.ToDecimal(shutdownButton.font.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();
                // The font colour uses the same "#" code or colour name rule as the border and
                // background.
                if (shutdownButton.font.color.StartsWith("#"))
                {
                    color = ColorTranslator.FromHtml(shutdownButton.font.color);
                }
                else
                {
                    color = Color.FromName(shutdownButton.font.color);
                }
                ObjectsList.Font.FontColor.r = (color.R).ToString();
                ObjectsList.Font.FontColor.g = (color.G).ToString();
                ObjectsList.Font.FontColor.b = (color.B).ToString();

                // Wrap is set only when the attribute is non-empty. Boolean.Parse accepts "true"
                // or "false" in any case and throws on any other text, which nulls the object
                // through the catch. With an empty value, WrapTextSpecified stays false.
                if (!shutdownButton.font.wordWrap.Equals(""))
                {
                    ((RectangleType)(ObjectsList)).WrapTextSpecified = true;
                    ((RectangleType)(ObjectsList)).WrapText = Boolean.Parse(shutdownButton.font.wordWrap);
                }
                ((RectangleType)(ObjectsList)).AlignSpecified = true;
                // Align is marked specified before this switch, so an alignment name that is not
                // listed still emits Align, carrying its existing default value.
                switch (shutdownButton.font.alignment)
                {
                    case "topLeft":
                        ((RectangleType)(ObjectsList)).Align = AlignType.TopLeft;
                        break;
                    case "topCenter":
                        ((RectangleType)(ObjectsList)).Align = AlignType.TopCenter;
                        break;
                    case "topRight":
                        ((RectangleType)(ObjectsList)).Align = AlignType.TopRight;
                        break;
                    case "middleLeft":
                        ((RectangleType)(ObjectsList)).Align = AlignType.CenterLeft;
                        break;
                    case "middleCenter":
                        ((RectangleType)(ObjectsList)).Align = AlignType.Center;
                        break;
                    case "middleRight":
                        ((RectangleType)(ObjectsList)).Align = AlignType.CenterRight;
                        break;
                    case "bottomLeft":
                        ((RectangleType)(ObjectsList)).Align = AlignType.BottomLeft;
                        break;
                    case "bottomCenter":
                        ((RectangleType)(ObjectsList)).Align = AlignType.BottomCenter;
                        break;
                    case "bottomRight":
                        ((RectangleType)(ObjectsList)).Align = AlignType.BottomRight;
                        break;
                }

                // Animation Tags
                // ------------------------

                ObjectsList.AnimationsList = new AnimationBase[2];

                // Slot 0 holds the visibility and position animation, and it is filled through the
                // ref only when at least one of these five animations is present; otherwise it
                // stays null. Slot 1 is always given the command animation, so consumers of
                // AnimationsList must allow for a null first slot.
                if (shutdownButton.animations.animateVisibility != null || shutdownButton.animations.animateHorizontalPosition != null || shutdownButton.animations.animateVerticalPosition != null || shutdownButton.animations.animateHorizontalSlider != null || shutdownButton.animations.animateVerticalSlider != null)
                {
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[0], shutdownButton, facTalkParser);
                }
                // Command Animation Tag
                // -------------------------
                GenerateScreenAnimationCommand(ref ObjectsList.AnimationsList[1], shutdownButton, facTalkParser);
                ((CommandType)(ObjectsList.AnimationsList[1])).BeepSpecified = true;
                // A non-empty audio value goes through Boolean.Parse, so "True" works and any
                // other text throws. After this, the release event gets the script $Shutdown().
                // Its ItemElementName is assigned twice, and the second value, VBScript, is the
                // one that stays.
                if (!shutdownButton.audio.Equals(""))
                {
                    ((CommandType)(ObjectsList.AnimationsList[1])).Beep = Boolean.Parse(shutdownButton.audio);
                }

                ((CommandType)(ObjectsList.AnimationsList[1])).OnUp = new CommandEventType();
                ((CommandType)(ObjectsList.AnimationsList[1])).OnUp.ItemElementName = ItemChoiceType.BuiltInScript;
                ((CommandType)(ObjectsList.AnimationsList[1])).OnUp.ItemElementName = ItemChoiceType.VBScript;
                ((CommandType)(ObjectsList.AnimationsList[1])).OnUp.Item = "$Shutdown()";
            }
            catch
            {
                // The log entry records the file being generated and the FactoryTalk element's
                // name, so a failed conversion can be traced to one source object.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Shutdown Button", "Invalid attribute", shutdownButton.name);
                // Because ObjectsList is passed by reference, this null reaches the caller's
                // variable. Everything filled in before the failure is discarded along with it.
                ObjectsList = null;
            }
        }
        #endregion

        #region GenerateScreenKeyButton
        /**
        * This method generates an screen object of type GenerateScreenKeyButton
        * --------------------------------------------------
        **/
        public void GenerateScreenKeyButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.KeyButton keyButton)
        {
            // Key buttons follow the same contract as shutdown buttons: the caller must pass a
            // ButtonType, and any exception logs the element and nulls the reference. The steps
            // run in this order: position, font, background, fixed button settings, image lookup,
            // and finally a command that sends one named key.
            try
            {
                // Uses the same edge arithmetic as the shutdown button. Unparsable numbers become
                // 0, bottom is top plus height, and right is left plus width.
                ObjectsList.Position = new PositionType();
                Int32 Pos;
                Int32 Height;
                Int32 Size;

                Int32.TryParse(keyButton.top, out Pos);
                Int32.TryParse(keyButton.height, out Height);
                ObjectsList.Position.top = (Pos).ToString();
                Int32.TryParse(keyButton.left, out Pos);
                Int32.TryParse(keyButton.width, out Size);
                ObjectsList.Position.left = Pos.ToString();
                ObjectsList.Position.bottom = (Int32.Parse(ObjectsList.Position.top) + Height).ToString();
                ObjectsList.Position.right = (Int32.Parse(ObjectsList.Position.left) + Size).ToString();

                Color color;

                // Here the font is built before the background, unlike the shutdown button. The
                // order has no effect on the result, because each block assigns color before
                // reading it.
                ObjectsList.Font = new FontType();
                ObjectsList.Font.FontColor = new ColorType();
                ObjectsList.Font.Name = keyButton.font.fontFamily;
                if (keyButton.font.bold == "true")
                {
                    if (keyButton.font.italic == "true")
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
                    ObjectsList.Font.Style = (keyButton.font.italic == "true" ? FontStyle.Italic : FontStyle.Regular).ToString();
                }
                // The character set is fixed at 0 and marked specified, so it is always written
                // out for key buttons.
                ObjectsList.Font.GdiCharSetSpecified = true;
                ObjectsList.Font.GdiCharSet = 0;
                // The same invariant-culture parse and truncation apply: "12.75" becomes "12", and
                // non-numeric text aborts through the catch.
                ObjectsList.Font.SizeInPoints = ((Int32)Convert.ToDecimal(keyButton.font.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();

                if (keyButton.font.color.StartsWith("#"))
                {
                    color = ColorTranslator.FromHtml(keyButton.font.color);
                }
                else
                {
                    color = Color.FromName(keyButton.font.color);
                }
                ObjectsList.Font.FontColor.r = (color.R).ToString();
                ObjectsList.Font.FontColor.g = (color.G).ToString();
                ObjectsList.Font.FontColor.b = (color.B).ToString();

                // Key buttons have no border, so the background colour feeds only the background.
                // No border colour follows it here.
                ObjectsList.Background = new ColorExType();

                ObjectsList.Background.Color = new ColorType();
                if (keyButton.backColor.StartsWith("#"))
                {
                    color = ColorTranslator.FromHtml(keyButton.backColor);
                }
                else
                {
                    color = Color.FromName(keyButton.backColor);
                }
                ObjectsList.Background.Color.r = (color.R).ToString();
                ObjectsList.Background.Color.g = (color.G).ToString();
                ObjectsList.Background.Color.b = (color.B).ToString();

                // Solid and transparent map directly. Gradient records End and picks a style. Any
                // other backStyle leaves Style unchanged.
                switch (keyButton.backStyle)
                {
                    case "solid":
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;
                    case "gradient":
                        if (keyButton.endColor.StartsWith("#"))
                        {
                            color = ColorTranslator.FromHtml(keyButton.endColor);
                        }
                        else
                        {
                            color = Color.FromName(keyButton.endColor);
                        }
                        ObjectsList.Background.End = new ColorType();
                        ObjectsList.Background.End.r = (color.R).ToString();
                        ObjectsList.Background.End.g = (color.G).ToString();
                        ObjectsList.Background.End.b = (color.B).ToString();
                        // These direction and shading pairings are the same as in the shutdown
                        // button, case for case. Any name they do not list leaves the style
                        // unchanged.
                        switch (keyButton.gradientDirection)
                        {
                            case "gradientDirectionHorizontal":
                                switch (keyButton.gradientShadingStyle)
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
                                switch (keyButton.gradientShadingStyle)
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
                                switch (keyButton.gradientShadingStyle)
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
                                switch (keyButton.gradientShadingStyle)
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

                /* Configuration Information */

                ((ButtonType)(ObjectsList)).Caption = AnalyzeCaption(keyButton.font.caption);
                ((ButtonType)(ObjectsList)).AlignSpecified = true;
                // As with the shutdown button, Align is marked specified before the switch, so an
                // unknown alignment name still emits Align with its default value.
                switch (keyButton.font.alignment)
                {
                    case "topLeft":
                        ((ButtonType)(ObjectsList)).Align = AlignType.TopLeft;
                        break;
                    case "topCenter":
                        ((ButtonType)(ObjectsList)).Align = AlignType.TopCenter;
                        break;
                    case "topRight":
                        ((ButtonType)(ObjectsList)).Align = AlignType.TopRight;
                        break;
                    case "middleLeft":
                        ((ButtonType)(ObjectsList)).Align = AlignType.CenterLeft;
                        break;
                    case "middleCenter":
                        ((ButtonType)(ObjectsList)).Align = AlignType.Center;
                        break;
                    case "middleRight":
                        ((ButtonType)(ObjectsList)).Align = AlignType.CenterRight;
                        break;
                    case "bottomLeft":
                        ((ButtonType)(ObjectsList)).Align = AlignType.BottomLeft;
                        break;
                    case "bottomCenter":
                        ((ButtonType)(ObjectsList)).Align = AlignType.BottomCenter;
                        break;
                    case "bottomRight":
                        ((ButtonType)(ObjectsList)).Align = AlignType.BottomRight;
                        break;
                }

                ((ButtonType)(ObjectsList)).TranslateSpecified = true;
                ((ButtonType)(ObjectsList)).Translate = true;

                ((ButtonType)(ObjectsList)).MultilineSpecified = true;
                ((ButtonType)(ObjectsList)).Multiline = true;

                ((ButtonType)(ObjectsList)).WrapTextSpecified = true;
                // Only an exact lowercase "true" turns wrapping on. Any other value, including
                // empty or "True", gives false without throwing, unlike the Boolean.Parse used for
                // shutdown buttons. Translate, multiline, auto gray-out, auto format, a margin of
                // 5 and the standard style are set unconditionally just after this.
                if (keyButton.font.wordWrap.Equals("true"))
                {
                    ((ButtonType)(ObjectsList)).WrapText = true;
                }
                else
                {
                    ((ButtonType)(ObjectsList)).WrapText = false;
                }

                ((ButtonType)(ObjectsList)).AutoGrayOutSpecified = true;
                ((ButtonType)(ObjectsList)).AutoGrayOut = true;

                ((ButtonType)(ObjectsList)).AutoFormatSpecified = true;
                ((ButtonType)(ObjectsList)).AutoFormat = true;

                ((ButtonType)(ObjectsList)).Margin = "5";

                ((ButtonType)(ObjectsList)).ButtonStyleSpecified = true;
                ((ButtonType)(ObjectsList)).ButtonStyle = ButtonTypeButtonStyle.Standard;

                // The image lookup runs only when an image folder is configured. Without one,
                // ImageFilePath is never set. When the lookup runs but nothing matches,
                // ImageFilePath gets the original imageName unchanged.
                if (FtGlobal.pathImages != String.Empty)
                {
                    // GetFiles lists only the top level of the folder and returns full paths, so
                    // each entry is reduced to its file name before matching.
                    String[] files = System.IO.Directory.GetFiles(FtGlobal.pathImages);
                    for (int i = 0; i < files.Length; i++)
                    {
                        // This compares only the file name, without
                        // case, so "pump" matches "Pump_On.png". The loop does not stop at the
                        // first hit, so when several files match, the last one returned by
                        // GetFiles is used.
                        if (System.IO.Path.GetFileName(files[i]).IndexOf(keyButton.image.imageName, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            // An empty imageName matches every file, because IndexOf with an empty
                            // string returns 0. This check keeps the name empty instead of taking
                            // whichever file comes last.
                            if (!keyButton.image.imageName.Equals(""))
                            {
                                // The matched file name replaces imageName on the input element
                                // itself, so the caller's keyButton is changed too. Later files
                                // are then compared against this full name rather than the
                                // original fragment, so further hits must contain the whole chosen
                                // file name.
                                keyButton.image.imageName = System.IO.Path.GetFileName(files[i]);
                            }
                        }
                    }

                    ((ButtonType)(ObjectsList)).ImageFilePath = keyButton.image.imageName;
                }

                // This tests the raw FactoryTalk caption rather than the value stored in Caption
                // by AnalyzeCaption. An empty source caption sets the image gap to -11.
                if (keyButton.font.caption.Equals(""))
                {
                    ((ButtonType)(ObjectsList)).ImageGap = "-11";
                }

                // Uses the same two-slot layout as the shutdown button: slot 0 for visibility or
                // position, slot 1 for the command.
                ObjectsList.AnimationsList = new AnimationBase[2];

                // Slot 0 is filled only when one of the five visibility, position or slider
                // animations exists; otherwise it stays null.
                if (keyButton.animations.animateVisibility != null || keyButton.animations.animateHorizontalPosition != null || keyButton.animations.animateVerticalPosition != null || keyButton.animations.animateHorizontalSlider != null || keyButton.animations.animateVerticalSlider != null)
                {
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[0], keyButton, facTalkParser);
                }

                // Command Animation Tag
                // -------------------------
                GenerateScreenAnimationCommand(ref ObjectsList.AnimationsList[1], keyButton, facTalkParser);
                ((CommandType)(ObjectsList.AnimationsList[1])).EnableFocusSpecified = true;
                ((CommandType)(ObjectsList.AnimationsList[1])).EnableFocus = false;
                ((CommandType)(ObjectsList.AnimationsList[1])).KeyOnlySpecified = true;
                ((CommandType)(ObjectsList.AnimationsList[1])).KeyOnly = true;

                ((CommandType)(ObjectsList.AnimationsList[1])).Key = new KeyType();
                // The command is configured as key-only with focus disabled, and the FactoryTalk
                // type name then selects the key it sends. For example, "EnterKeyButton" sends
                // "RETURN" and "PageUpKeyButton" sends "PAGEUP". A type name not listed leaves the
                // Key object created but with no Item.
                switch (keyButton.typeObject)
                {
                    case "BackspaceKeyButton":
                        ((CommandType)(ObjectsList.AnimationsList[1])).Key.Item = "BACKSPACE";
                        break;
                    case "EndKeyButton":
                        ((CommandType)(ObjectsList.AnimationsList[1])).Key.Item = "END";
                        break;
                    case "EnterKeyButton":
                        ((CommandType)(ObjectsList.AnimationsList[1])).Key.Item = "RETURN";
                        break;
                    case "HomeKeyButton":
                        ((CommandType)(ObjectsList.AnimationsList[1])).Key.Item = "HOME";
                        break;
                    case "MoveLeftKeyButton":
                        ((CommandType)(ObjectsList.AnimationsList[1])).Key.Item = "LEFT";
                        break;
                    case "MoveRightKeyButton":
                        ((CommandType)(ObjectsList.AnimationsList[1])).Key.Item = "RIGHT";
                        break;
                    case "MoveDownKeyButton":
                        ((CommandType)(ObjectsList.AnimationsList[1])).Key.Item = "DOWN";
                        break;
                    case "MoveUpKeyButton":
                        ((CommandType)(ObjectsList.AnimationsList[1])).Key.Item = "UP";
                        break;
                    case "PageDownKeyButton":
                        ((CommandType)(ObjectsList.AnimationsList[1])).Key.Item = "PAGEDOWN";
                        break;
                    case "PageUpKeyButton":
                        ((CommandType)(ObjectsList.AnimationsList[1])).Key.Item = "PAGEUP";
                        break;
                }
            }
            catch
            {
                // As for the shutdown button, the entry records the current output file and the
                // element's name.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Key Button", "Invalid attribute", keyButton.name);
                // The caller's reference becomes null. Any change already made to
                // keyButton.image.imageName by the lookup above is not undone.
                ObjectsList = null;
            }
        }
        #endregion
    }
}
