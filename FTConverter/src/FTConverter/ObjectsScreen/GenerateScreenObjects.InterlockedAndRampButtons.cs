/*
 * Converts two kinds of parsed source screen objects, an interlocked button and a ramp button,
 * into target screen objects by filling in the ObjectBase that the caller passes by reference.
 * Both methods follow the same path: the rectangle from top/left/width/height, then the font, the
 * caption colour, the background colour and the background style, and then the properties specific
 * to the type. The caller must already have created ObjectsList as the right subtype, because the
 * code casts it to RadioButtonType for the interlocked button and to ButtonType for the ramp
 * button. Any exception in a method is caught; it writes a log entry and sets the caller's
 * reference to null. The ramp button also fills a two-slot animation array through the shared
 * animation generators.
 */
using System;
using System.Drawing;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        #region---Interlocked Button---

        /// <summary>
        /// Maps an interlocked button onto a RadioButtonType. All caption, colour and gradient data
        /// are read from states[0], so a button with no states throws, is logged, and comes back as
        /// null. The button itself supplies only the geometry, backStyle, buttonValue and
        /// connections.
        /// </summary>
        public void GenerateScreenInterLockedButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, FTConverter.ScreenFT.InterlockedButton interLockedButton)
        {
            try
            {
                // The name is recorded before any parsing, so the global holds this object's name
                // even when a later step throws.
                FtGlobal.currentObjectGenerating = interLockedButton.name;
                ObjectsList.Position = new PositionType();
                // int.TryParse leaves its out value at 0 when the text is missing or not an
                // integer. A bad coordinate or size therefore becomes 0 rather than failing the
                // button.
                int PositionTopInt, PositionHeightInt, PositionLeftInt, PositionWidthInt;
                int.TryParse(interLockedButton.top, out PositionTopInt);
                int.TryParse(interLockedButton.height, out PositionHeightInt);

                int.TryParse(interLockedButton.left, out PositionLeftInt);
                int.TryParse(interLockedButton.width, out PositionWidthInt);

                ObjectsList.Position.top = PositionTopInt.ToString();
                ObjectsList.Position.left = PositionLeftInt.ToString();
                // The target stores edges rather than a size. For example, top "10" and height
                // "30" give bottom "40", and left "5" and width "100" give right "105".
                ObjectsList.Position.bottom = (PositionTopInt + PositionHeightInt).ToString();
                ObjectsList.Position.right = (PositionLeftInt + PositionWidthInt).ToString();

                ObjectsList.Font = new FontType();
                ObjectsList.Font.FontColor = new ColorType();
                // This is the first read of states[0]. An empty states collection throws here,
                // before anything type-specific is set.
                ObjectsList.Font.Name = interLockedButton.states[0].caption.fontFamily;

                // Bold and italic are combined, so bold plus italic keeps both and italic alone
                // maps to Italic.
                if (interLockedButton.states[0].caption.bold == "true")
                {
                    if (interLockedButton.states[0].caption.italic == "true")
                    {
                        // The flags combination turns into the text "Bold, Italic", so the style
                        // holds both flag names as one comma-separated string.
                        ObjectsList.Font.Style = (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic).ToString();
                    }
                    else
                    {
                        ObjectsList.Font.Style = System.Drawing.FontStyle.Bold.ToString();
                    }
                }
                else
                {
                    ObjectsList.Font.Style = (interLockedButton.states[0].caption.italic == "true" ? System.Drawing.FontStyle.Italic : System.Drawing.FontStyle.Regular).ToString();
                }

                ObjectsList.Font.GdiCharSetSpecified = true;
                ObjectsList.Font.GdiCharSet = 0;
                // The size is parsed with the invariant culture so that a "." decimal point works
                // under any system locale. The cast to int then truncates it: "10.5" becomes 10
                // and "8.9" becomes 8.
                ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(interLockedButton.states[0].caption.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();

                Color _colorTranslator;
                // A colour starting with "#" is read as an HTML hex colour, for example "#FF8000"
                // gives R 255, G 128, B 0. Any other text is looked up as a colour name. A null
                // colour throws at StartsWith and sends the whole button to the outer catch.
                if (interLockedButton.states[0].caption.color.StartsWith("#"))
                {
                    _colorTranslator = ColorTranslator.FromHtml(interLockedButton.states[0].caption.color);
                }
                else
                {
                    // If the text is not a recognised colour name, the result has R, G and B of 0,
                    // so the caption comes out black instead of failing.
                    _colorTranslator = Color.FromName(interLockedButton.states[0].caption.color);
                }


                // Only the red, green and blue channels are copied, as decimal strings. Any alpha
                // from the source colour is dropped.
                ObjectsList.Font.FontColor.r = _colorTranslator.R.ToString();
                ObjectsList.Font.FontColor.g = _colorTranslator.G.ToString();
                ObjectsList.Font.FontColor.b = _colorTranslator.B.ToString();

                ((RadioButtonType)ObjectsList).Caption = interLockedButton.states[0].caption.caption;

                // The same local Color variable is reused for the background and later for the
                // gradient end colour. Each use reassigns it before its channels are read.
                ObjectsList.Background = new ColorExType();
                ObjectsList.Background.Color = new ColorType();

                if (interLockedButton.states[0].backColor.StartsWith("#"))
                {
                    _colorTranslator = ColorTranslator.FromHtml(interLockedButton.states[0].backColor);
                }
                else
                {
                    _colorTranslator = Color.FromName(interLockedButton.states[0].backColor);
                }

                ObjectsList.Background.Color.r = _colorTranslator.R.ToString();
                ObjectsList.Background.Color.g = _colorTranslator.G.ToString();
                ObjectsList.Background.Color.b = _colorTranslator.B.ToString();

                // A backStyle other than "solid", "gradient" or "transparent" matches no case.
                // Background.Style then stays at whatever default ColorExType gives it.
                switch (interLockedButton.backStyle)
                {
                    case "solid":
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;
                    // The end colour and the gradient settings for the interlocked button come
                    // from states[0], not from the button itself. Background.End is created only
                    // in this branch, so solid and transparent backgrounds have no end colour.
                    case "gradient":
                        if (interLockedButton.states[0].endColor.StartsWith("#"))
                        {
                            _colorTranslator = ColorTranslator.FromHtml(interLockedButton.states[0].endColor);
                        }
                        else
                        {
                            _colorTranslator = Color.FromName(interLockedButton.states[0].endColor);
                        }

                        ObjectsList.Background.End = new ColorType();

                        ObjectsList.Background.End.r = _colorTranslator.R.ToString();
                        ObjectsList.Background.End.g = _colorTranslator.G.ToString();
                        ObjectsList.Background.End.b = _colorTranslator.B.ToString();

                        // The style is chosen in two steps, first by gradient direction and then
                        // by shading style within that direction. If either value matches no case,
                        // the end colour has already been set but Style keeps its earlier value.
                        switch (interLockedButton.states[0].gradientDirection)
                        {
                            case "gradientDirectionHorizontal":
                                switch (interLockedButton.states[0].gradientShadingStyle)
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
                                switch (interLockedButton.states[0].gradientShadingStyle)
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
                                switch (interLockedButton.states[0].gradientShadingStyle)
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
                                switch (interLockedButton.states[0].gradientShadingStyle)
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
                    // A transparent background still gets its Color channels filled above; only
                    // the style marks it as having no fill.
                    case "transparent":
                        ObjectsList.Background.Style = ColorExTypeStyle.None;
                        break;
                }
                ((RadioButtonType)ObjectsList).TranslateSpecified = true;
                ((RadioButtonType)ObjectsList).Translate = true;
                ((RadioButtonType)ObjectsList).EnableTranslationSpecified = true;
                ((RadioButtonType)ObjectsList).EnableTranslation = true;
                ((RadioButtonType)ObjectsList).TrueValue = ConvertExpression(interLockedButton.buttonValue, false, false);
                ((RadioButtonType)ObjectsList).TriStateSpecified = true;
                ((RadioButtonType)ObjectsList).TriState = false;
                ((RadioButtonType)ObjectsList).EnableFocusSpecified = true;
                ((RadioButtonType)ObjectsList).EnableFocus = true;
                ((RadioButtonType)ObjectsList).AutoFormatSpecified = true;
                ((RadioButtonType)ObjectsList).AutoFormat = true;
                ((RadioButtonType)ObjectsList).AutoGrayoutSpecified = true;
                ((RadioButtonType)ObjectsList).AutoGrayout = true;
                ((RadioButtonType)ObjectsList).PushLikeSpecified = true;
                ((RadioButtonType)ObjectsList).PushLike = true;
                // The tag binding has its own try, so a button with no connections or an empty
                // connection list is still produced, just without a Tag. Any failure in this step
                // is swallowed and not logged.
                try
                {
                    ((RadioButtonType)ObjectsList).Tag = ConvertExpression(interLockedButton.connections.connection[0].expression, false, false);
                }
                catch { }
            }
            catch
            {
                // The error is logged under the file currently being generated and this button's
                // name. The log does not say which attribute failed.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Interlocked Button", "Invalid attribute", interLockedButton.name);
                // Because ObjectsList is passed by ref, this sets the caller's variable to null.
                // Whatever was filled in before the exception is dropped along with the object.
                ObjectsList = null;
            }
        }

        #endregion

        #region---Ramp Button---

        /// <summary>
        /// Maps a ramp button onto a ButtonType. Unlike the interlocked button, it takes its
        /// caption, colours and gradient settings straight from the button and its single caption,
        /// and it adds caption alignment, word wrap and animations.
        /// </summary>
        public void GenerateScreenRampButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, FTConverter.ScreenFT.RampButton rampButton)
        {
            try
            {
                // This method does not update FtGlobal.currentObjectGenerating. The global keeps
                // whatever name was last written to it.
                ObjectsList.Position = new PositionType();

                int PositionTopInt, PositionHeightInt, PositionLeftInt, PositionWidthInt;
                int.TryParse(rampButton.top, out PositionTopInt);
                int.TryParse(rampButton.height, out PositionHeightInt);

                int.TryParse(rampButton.left, out PositionLeftInt);
                int.TryParse(rampButton.width, out PositionWidthInt);

                ObjectsList.Position.top = PositionTopInt.ToString();
                ObjectsList.Position.left = PositionLeftInt.ToString();
                ObjectsList.Position.bottom = (PositionTopInt + PositionHeightInt).ToString();
                ObjectsList.Position.right = (PositionLeftInt + PositionWidthInt).ToString();

                ObjectsList.Font = new FontType();
                ObjectsList.Font.FontColor = new ColorType();
                // A null caption throws here and the whole button is logged and returned as null.
                // The font size later goes through the same invariant-culture parse and truncation
                // as the interlocked button.
                ObjectsList.Font.Name = rampButton.caption.fontFamily;

                // Same style rule as for the interlocked button: bold plus italic keeps both,
                // and italic alone gives Italic.
                if (rampButton.caption.bold == "true")
                {
                    if (rampButton.caption.italic == "true")
                    {
                        ObjectsList.Font.Style = (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic).ToString();
                    }
                    else
                    {
                        ObjectsList.Font.Style = System.Drawing.FontStyle.Bold.ToString();
                    }
                }
                else
                {
                    ObjectsList.Font.Style = (rampButton.caption.italic == "true" ? System.Drawing.FontStyle.Italic : System.Drawing.FontStyle.Regular).ToString();
                }

                ObjectsList.Font.GdiCharSetSpecified = true;
                ObjectsList.Font.GdiCharSet = 0;
                ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(rampButton.caption.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();
                Color _colorTranslator;


                // Colour handling is the same as for the interlocked button. Hex text goes through
                // FromHtml, and anything else goes through FromName, where an unknown name gives
                // black.
                if (rampButton.caption.color.StartsWith("#"))
                {
                    _colorTranslator = ColorTranslator.FromHtml(rampButton.caption.color);
                }
                else
                {
                    _colorTranslator = Color.FromName(rampButton.caption.color);
                }

                ObjectsList.Font.FontColor.r = _colorTranslator.R.ToString();
                ObjectsList.Font.FontColor.g = _colorTranslator.G.ToString();
                ObjectsList.Font.FontColor.b = _colorTranslator.B.ToString();

                ObjectsList.Background = new ColorExType();
                ObjectsList.Background.Color = new ColorType();

                if (rampButton.backColor.StartsWith("#"))
                {
                    _colorTranslator = ColorTranslator.FromHtml(rampButton.backColor);
                }
                else
                {
                    _colorTranslator = Color.FromName(rampButton.backColor);
                }

                ObjectsList.Background.Color.r = _colorTranslator.R.ToString();
                ObjectsList.Background.Color.g = _colorTranslator.G.ToString();
                ObjectsList.Background.Color.b = _colorTranslator.B.ToString();

                // The background style is chosen the same way as for the interlocked button. The
                // difference is that endColor, gradientDirection and gradientShadingStyle are read
                // from the ramp button itself.
                switch (rampButton.backStyle)
                {
                    case "solid":
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;
                    case "gradient":
                        // The end colour is read only when backStyle is "gradient". For solid or
                        // transparent buttons, a missing endColor is never touched.
                        if (rampButton.endColor.StartsWith("#"))
                        {
                            _colorTranslator = ColorTranslator.FromHtml(rampButton.endColor);
                        }
                        else
                        {
                            _colorTranslator = Color.FromName(rampButton.endColor);
                        }

                        ObjectsList.Background.End = new ColorType();

                        ObjectsList.Background.End.r = _colorTranslator.R.ToString();
                        ObjectsList.Background.End.g = _colorTranslator.G.ToString();
                        ObjectsList.Background.End.b = _colorTranslator.B.ToString();

                        switch (rampButton.gradientDirection)
                        {
                            case "gradientDirectionHorizontal":
                                switch (rampButton.gradientShadingStyle)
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
                                switch (rampButton.gradientShadingStyle)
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
                                switch (rampButton.gradientShadingStyle)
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
                                switch (rampButton.gradientShadingStyle)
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

                ((ButtonType)ObjectsList).Caption = rampButton.caption.caption;
                ((ButtonType)ObjectsList).AlignSpecified = true;
                // AlignSpecified is already true at this point. An alignment value matching none
                // of the nine cases, including null, leaves Align at its default value rather than
                // leaving it unspecified. The "middle" names in the source map to the Center
                // values in the target.
                switch (rampButton.caption.alignment)
                {
                    case "topLeft":
                        ((ButtonType)ObjectsList).Align = AlignType.TopLeft;
                        break;

                    case "topCenter":
                        ((ButtonType)ObjectsList).Align = AlignType.TopCenter;
                        break;

                    case "topRight":
                        ((ButtonType)ObjectsList).Align = AlignType.TopRight;
                        break;

                    case "middleLeft":
                        ((ButtonType)ObjectsList).Align = AlignType.CenterLeft;
                        break;

                    case "middleCenter":
                        ((ButtonType)ObjectsList).Align = AlignType.Center;
                        break;

                    case "middleRight":
                        ((ButtonType)ObjectsList).Align = AlignType.CenterRight;
                        break;

                    case "bottomLeft":
                        ((ButtonType)ObjectsList).Align = AlignType.BottomLeft;
                        break;

                    case "bottomCenter":
                        ((ButtonType)ObjectsList).Align = AlignType.BottomCenter;
                        break;

                    case "bottomRight":
                        ((ButtonType)ObjectsList).Align = AlignType.BottomRight;
                        break;
                }

                ((ButtonType)ObjectsList).TranslateSpecified = true;
                ((ButtonType)ObjectsList).Translate = true;
                ((ButtonType)ObjectsList).MultilineSpecified = true;
                ((ButtonType)ObjectsList).Multiline = true;
                ((ButtonType)ObjectsList).WrapTextSpecified = true;
                // The comparison is exact and case-sensitive, so only "true" turns wrapping on:
                // "True" or "yes" give false. A null wordWrap throws and fails the whole button.
                if (rampButton.caption.wordWrap.Equals("true"))
                {
                    ((ButtonType)ObjectsList).WrapText = true;
                }
                else
                {
                    ((ButtonType)ObjectsList).WrapText = false;
                }
                ((ButtonType)ObjectsList).AutoGrayOutSpecified = true;
                ((ButtonType)ObjectsList).AutoGrayOut = true;
                ((ButtonType)ObjectsList).AutoFormatSpecified = true;
                ((ButtonType)ObjectsList).AutoFormat = true;

                ((ButtonType)ObjectsList).Margin = "5";

                // Slot 0 holds the visibility/position animation and slot 1 holds the command
                // animation. Each slot is passed by ref so the generator can fill in the array
                // element directly.
                ObjectsList.AnimationsList = new AnimationBase[2];
                // Slot 0 is generated only when at least one of the five visibility, position or
                // slider animations is present; otherwise it stays null. A null animations object
                // throws here and sends the button to the catch.
                if (rampButton.animations.animateVisibility != null || rampButton.animations.animateHorizontalPosition != null ||
                    rampButton.animations.animateVerticalPosition != null || rampButton.animations.animateHorizontalSlider != null ||
                    rampButton.animations.animateVerticalSlider != null)
                {
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[0], rampButton, facTalkParser);
                }
                // The command animation is always generated, whether or not any other animation
                // exists.
                GenerateScreenAnimationCommand(ref ObjectsList.AnimationsList[1], rampButton, facTalkParser);
            }
            catch
            {
                // Same failure rule as the interlocked button. The problem is logged with the ramp
                // button's name, and the caller's reference is nulled so the caller sees that no
                // button was produced.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Ramp Button", "Invalid attribute", rampButton.name);
                ObjectsList = null;
            }
        }
        #endregion
    }
}
