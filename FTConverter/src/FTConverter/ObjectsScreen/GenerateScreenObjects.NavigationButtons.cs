/*
 * Converts parsed screen button elements into the target screen object model by filling an
 * ObjectBase that the caller passes by ref. GenerateScreenButton fills a ButtonType from a
 * button's up-state caption, colors, image and animations. GenerateScreenNavigationButton fills a
 * RectangleType from a PushButton's font, colors, alignment, border and animations, and the goto,
 * close, return-to and print methods all route through it. Both convert position and size text to
 * edge coordinates, read colors as either #-prefixed HTML notation or color names, and place
 * animations into fixed array slots. Any exception is logged against
 * FtGlobal.currentFileGenerating and the caller's reference is set to null, so callers get either
 * a filled object or null.
 */
using System;
using System.IO;
using System.Linq;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        /// <summary>
        /// Fills ObjectsList in place, and it must already be a ButtonType instance. On any failure
        /// the reference is set to null rather than left half filled, so the caller sees either a
        /// complete button or null.
        /// </summary>
        public void GenerateScreenButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.Button button)
        {
            // Every step below runs inside this try. A missing attribute (a null string reaching
            // StartsWith or Equals), an unparsable font size, a bad HTML color or a failed
            // ButtonType cast all end in the catch block instead of propagating.
            try
            {
                // If ObjectsList arrives null, this assignment throws and the catch leaves it
                // null.
                ObjectsList.Position = new PositionType();
                int top;
                // TryParse leaves the value at 0 when the text is missing or not a whole number,
                // so "40.5" or an empty attribute gives 0 rather than an exception.
                int.TryParse(button.top, out top);
                int height;
                int.TryParse(button.height, out height);
                int left;
                int.TryParse(button.left, out left);
                int width;
                int.TryParse(button.width, out width);
                ObjectsList.Position.top = top.ToString();
                ObjectsList.Position.left = left.ToString();
                // The source stores origin plus size, while the target stores four edges. For
                // example, top 40, height 30, left 100 and width 80 give bottom 70 and right 180.
                ObjectsList.Position.bottom = (top + height).ToString();
                ObjectsList.Position.right = (left + width).ToString(); 
                ObjectsList.Font = new FontType();
                ObjectsList.Font.FontColor = new ColorType();
                ObjectsList.Font.Name = button.up.caption.fontFamily;

                // Only the exact lowercase text "true" counts. The style text comes from
                // FontStyle.ToString, so bold together with italic is stored as "Bold, Italic".
                if (button.up.caption.bold == "true")
                {
                    if (button.up.caption.italic == "true")
                        ObjectsList.Font.Style = (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic).ToString();
                    else
                        ObjectsList.Font.Style = System.Drawing.FontStyle.Bold.ToString();
                }
                else if (button.up.caption.italic == "true")
                    ObjectsList.Font.Style = System.Drawing.FontStyle.Italic.ToString();
                else ObjectsList.Font.Style = System.Drawing.FontStyle.Regular.ToString();

                ObjectsList.Font.GdiCharSetSpecified = true;
                ObjectsList.Font.GdiCharSet = 0;
                // The size is parsed as a decimal with the invariant culture, so "10.5" reads the
                // same on any machine locale, and the int cast truncates toward zero, so "10.75"
                // becomes 10. Text that is not a number throws here and discards the whole button
                // through the catch.
                ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(button.up.caption.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();

                System.Drawing.Color findColor;
                // A leading # selects HTML notation through ColorTranslator.FromHtml. Anything
                // else is looked up with Color.FromName, which gives 0,0,0 components for a name
                // it does not know. Only R, G and B are copied, so alpha is dropped.
                if (button.up.foreColor.StartsWith("#"))
                    findColor = System.Drawing.ColorTranslator.FromHtml(button.up.foreColor);
                else findColor = System.Drawing.Color.FromName(button.up.foreColor);

                ObjectsList.Font.FontColor.r = findColor.R.ToString();
                ObjectsList.Font.FontColor.g = findColor.G.ToString();
                ObjectsList.Font.FontColor.b = findColor.B.ToString();

                // The background color is always filled from backColor, even when the style below
                // turns out to be transparent.
                ObjectsList.Background = new ColorExType();
                ObjectsList.Background.Color = new ColorType();

                // Same HTML-or-name rule as the font color, reusing findColor.
                if (button.up.backColor.StartsWith("#"))
                    findColor = System.Drawing.ColorTranslator.FromHtml(button.up.backColor);
                else findColor = System.Drawing.Color.FromName(button.up.backColor);

                ObjectsList.Background.Color.r = findColor.R.ToString();
                ObjectsList.Background.Color.g = findColor.G.ToString();
                ObjectsList.Background.Color.b = findColor.B.ToString();

                // Three background styles are recognised: solid, gradient, and transparent, which
                // maps to None. Any other text leaves Style at the fresh ColorExType's default
                // while the color stays set.
                switch (button.up.backStyle)
                {
                    case "solid":
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;
                    case "gradient":
                        // endColor is read only in the gradient case, so it may be absent when
                        // backStyle is anything else.
                        if (button.up.endColor.StartsWith("#"))
                            findColor = System.Drawing.ColorTranslator.FromHtml(button.up.endColor);
                        else findColor = System.Drawing.Color.FromName(button.up.endColor);

                        ObjectsList.Background.End = new ColorType();
                        ObjectsList.Background.End.r = findColor.R.ToString();
                        ObjectsList.Background.End.g = findColor.G.ToString();
                        ObjectsList.Background.End.b = findColor.B.ToString();

                        // The gradient style is chosen in two steps: the direction picks the
                        // family and the shading style picks the variant. A shading name from
                        // another family, such as gradientVerticalFromTop under
                        // gradientDirectionHorizontal, matches nothing and leaves Style unchanged,
                        // although End is already set.
                        switch (button.up.gradientDirection)
                        {
                            case "gradientDirectionHorizontal":
                                switch (button.up.gradientShadingStyle)
                                {
                                    // These pairings are repeated case for case in
                                    // GenerateScreenNavigationButton, so a mapping change belongs
                                    // in both places to keep the two button kinds rendering alike.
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
                                switch (button.up.gradientShadingStyle)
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
                                switch (button.up.gradientShadingStyle)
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
                                switch (button.up.gradientShadingStyle)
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

                ((ButtonType)ObjectsList).Caption = AnalyzeCaption(button.up.caption.caption);
                // The null check keeps Contains from throwing if AnalyzeCaption yields null.
                if (((ButtonType)ObjectsList).Caption != null && ((ButtonType)ObjectsList).Caption.Contains('\n'))
                {
                    ((ButtonType)ObjectsList).MultilineSpecified = true;
                    ((ButtonType)ObjectsList).Multiline = true;
                }

                ((ButtonType)ObjectsList).ButtonStyleSpecified = true;
                ((ButtonType)ObjectsList).ButtonStyle = ButtonTypeButtonStyle.Standard;
                ((ButtonType)ObjectsList).AlignSpecified = true;
                ((ButtonType)ObjectsList).Align = AlignType.Center;
                ((ButtonType)ObjectsList).TranslateSpecified = true;
                ((ButtonType)ObjectsList).Translate = true;
                ((ButtonType)ObjectsList).MultilineSpecified = true;
                ((ButtonType)ObjectsList).Multiline = true;
                ((ButtonType)ObjectsList).WrapTextSpecified = true;
                ((ButtonType)ObjectsList).WrapText = true;
                ((ButtonType)ObjectsList).AutoGrayOutSpecified = true;
                ((ButtonType)ObjectsList).AutoGrayOut = true;
                ((ButtonType)ObjectsList).AutoFormatSpecified = true;
                ((ButtonType)ObjectsList).AutoFormat = true;
                ((ButtonType)ObjectsList).Margin = "5";
                // Image settings are read only when the up state uses an image reference. Equals
                // is called on imageReference itself, so a null value throws and the button is
                // discarded.
                if (button.up.image.imageReference.Equals("useImageReference"))
                {
                    // With no image folder configured, no file lookup is done and ImageFilePath
                    // stays unassigned, but the scaling settings below still apply.
                    if (FtGlobal.pathImages != String.Empty)
                    {
                        // GetFiles lists only the top level of the folder and throws if the folder
                        // is missing, which also ends in the catch.
                        string[] imageFiles = Directory.GetFiles(FtGlobal.pathImages);

                        // Once a file matches, imageName becomes that full file name, so later
                        // files match only if their names contain it. For example, with the name
                        // "pump" and the files "Pump.bmp" then "pump_on.bmp", the first match sets
                        // "Pump.bmp" and the second no longer matches. The result therefore
                        // depends on the order GetFiles returns.
                        for (int i = 0; i < imageFiles.Length; i++)
                        {
                            // The match is a case-insensitive substring test on the file name
                            // only. Because of this, a short
                            // image name can match several files. An empty image name is never
                            // replaced.
                            if (Path.GetFileName(imageFiles[i]).
                                            IndexOf(button.up.image.imageName, StringComparison.OrdinalIgnoreCase) != -1 && !(button.up.image.imageName.Equals("")))
                                button.up.image.imageName = Path.GetFileName(imageFiles[i]);
                        }

                        ((ButtonType)ObjectsList).ImageFilePath = button.up.image.imageName;
                    }
                    // Only the exact text "false" is treated as unscaled; any other value,
                    // including empty, takes the custom-size branch.
                    if (button.up.image.scaled.Equals("false"))
                    {
                        // For an unscaled image, ImageGap changes only when the caption text is
                        // empty; with a caption it keeps its default. The custom branch instead
                        // copies the raw width and height text and sets the gap to minus half the
                        // parsed height using integer division, so a height of 45 gives "-22".
                        if (button.up.caption.caption.Equals("")) ((ButtonType)ObjectsList).ImageGap = "-11";
                    }
                    else
                    {
                        ((ButtonType)ObjectsList).ImgSizeTypeSpecified = true;
                        ((ButtonType)ObjectsList).ImgSizeType = ButtonTypeImgSizeType.Custom;
                        ((ButtonType)ObjectsList).ImageCustomWidth = button.width;
                        ((ButtonType)ObjectsList).ImageCustomHeight = button.height;
                        ((ButtonType)ObjectsList).ImageGap = "-" + (height / 2).ToString();
                    }
                }
                //Add Animations

                ObjectsList.AnimationsList = new AnimationBase[4];

                // AnimationsList has four fixed slots: 0 color, 1 visibility and position, 2 size,
                // 3 command. A slot stays null when its source animation is absent. Only the color
                // generator also receives ObjectsList itself.
                if (button.animations.animateColor != null)
                {
                    GenerateScreenAnimationColors(ref ObjectsList.AnimationsList[0], button, facTalkParser, ObjectsList);
                }

                // Any one of the five visibility, position or slider animations is enough to
                // generate slot 1. The whole button is passed, not the single animation that
                // triggered the call.
                if (button.animations.animateVisibility != null || button.animations.animateHorizontalPosition != null ||
                    button.animations.animateVerticalPosition != null || button.animations.animateHorizontalSlider != null ||
                    button.animations.animateVerticalSlider != null)
                {
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[1], button, facTalkParser);
                }

                if (button.animations.animateWidth != null)
                {
                    // Width goes into slot 2.
                    GenerateScreenAnimationWidth(ref ObjectsList.AnimationsList[2], button, facTalkParser);
                }

                if (button.animations.animateHeight != null)
                {
                    // Height is also given slot 2 by reference. When both width and height
                    // animations exist, the height generator receives the slot after the width
                    // generator has filled it.
                    GenerateScreenAnimationHeight(ref ObjectsList.AnimationsList[2], button, facTalkParser);
                }


                // The command animation is requested unconditionally into slot 3; what it produces
                // is decided inside GenerateScreenAnimationCommand.
                GenerateScreenAnimationCommand(ref ObjectsList.AnimationsList[3], button, facTalkParser); 
            }
            catch (Exception)
            {
                // The log entry records the file being generated, the operation label and the
                // button name. Nothing is rethrown, so the caller continues with a null object.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Button", "Invalid attribute", button.name);
                // Setting null through the ref discards everything filled so far, including any
                // animations already generated.
                ObjectsList = null;
            }
        }

        /// <summary>
        /// Converts a PushButton into a RectangleType held in ObjectsList. The caption and font
        /// come from the font element rather than an up state, alignment is taken from the source
        /// instead of fixed to center, and a border is built from the panel element. The
        /// null-on-failure contract is the same as for GenerateScreenButton.
        /// </summary>
        public void GenerateScreenNavigationButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.PushButton navigationButton)
        {
            try
            {
                // ObjectsList must be a RectangleType; the casts further down throw otherwise, and
                // the catch nulls it.
                ObjectsList.Position = new PositionType();
                int top;
                int.TryParse(navigationButton.top, out top);
                int height;
                int.TryParse(navigationButton.height, out height);
                int left;
                int.TryParse(navigationButton.left, out left);
                int width;
                int.TryParse(navigationButton.width, out width);
                ObjectsList.Position.top = top.ToString();
                ObjectsList.Position.left = left.ToString();
                // This is the same edge conversion as for plain buttons, so a missing width leaves
                // right equal to left.
                ObjectsList.Position.bottom = (top + height).ToString();
                ObjectsList.Position.right = (left + width).ToString();
                ObjectsList.Font = new FontType();
                ObjectsList.Font.FontColor = new ColorType();
                ObjectsList.Font.Name = navigationButton.font.fontFamily;

                if (navigationButton.font.bold == "true")
                {
                    if (navigationButton.font.italic == "true")
                        ObjectsList.Font.Style = (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic).ToString();
                    else
                        ObjectsList.Font.Style = System.Drawing.FontStyle.Bold.ToString();
                }
                else if (navigationButton.font.italic == "true")
                    ObjectsList.Font.Style = System.Drawing.FontStyle.Italic.ToString();
                else ObjectsList.Font.Style = System.Drawing.FontStyle.Regular.ToString();

                ObjectsList.Font.GdiCharSetSpecified = true;
                ObjectsList.Font.GdiCharSet = 0;
                // This is the same invariant-culture parse and truncation as for plain buttons; a
                // non-numeric size discards the object.
                ObjectsList.Font.SizeInPoints = ((int)Convert.ToDecimal(navigationButton.font.fontSize, System.Globalization.CultureInfo.InvariantCulture)).ToString();

                System.Drawing.Color findColor;
                // The text color here comes from font.color, not from a foreColor attribute as in
                // GenerateScreenButton.
                if (navigationButton.font.color.StartsWith("#"))
                    findColor = System.Drawing.ColorTranslator.FromHtml(navigationButton.font.color);
                else findColor = System.Drawing.Color.FromName(navigationButton.font.color);

                ObjectsList.Font.FontColor.r = findColor.R.ToString();
                ObjectsList.Font.FontColor.g = findColor.G.ToString();
                ObjectsList.Font.FontColor.b = findColor.B.ToString();

                ObjectsList.Background = new ColorExType();
                ObjectsList.Background.Color = new ColorType();

                if (navigationButton.backColor.StartsWith("#"))
                    findColor = System.Drawing.ColorTranslator.FromHtml(navigationButton.backColor);
                else findColor = System.Drawing.Color.FromName(navigationButton.backColor);

                ObjectsList.Background.Color.r = findColor.R.ToString();
                ObjectsList.Background.Color.g = findColor.G.ToString();
                ObjectsList.Background.Color.b = findColor.B.ToString();

                // An unrecognised backStyle leaves Style at the ColorExType default, as in
                // GenerateScreenButton.
                switch (navigationButton.backStyle)
                {
                    case "solid":
                        ObjectsList.Background.Style = ColorExTypeStyle.Solid;
                        break;
                    case "gradient":
                        if (navigationButton.endColor.StartsWith("#"))
                            findColor = System.Drawing.ColorTranslator.FromHtml(navigationButton.endColor);
                        else findColor = System.Drawing.Color.FromName(navigationButton.endColor);

                        ObjectsList.Background.End = new ColorType();
                        ObjectsList.Background.End.r = findColor.R.ToString();
                        ObjectsList.Background.End.g = findColor.G.ToString();
                        ObjectsList.Background.End.b = findColor.B.ToString();

                        // The direction and shading pairings mirror GenerateScreenButton exactly,
                        // so edits should be kept in step.
                        switch (navigationButton.gradientDirection)
                        {
                            case "gradientDirectionHorizontal":
                                switch (navigationButton.gradientShadingStyle)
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
                                switch (navigationButton.gradientShadingStyle)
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
                                switch (navigationButton.gradientShadingStyle)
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
                                switch (navigationButton.gradientShadingStyle)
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

                ((RectangleType)ObjectsList).Caption = AnalyzeCaption(navigationButton.font.caption);
                // Unlike GenerateScreenButton, Multiline is set here only for captions that
                // contain a line break; single-line captions leave it at its default.
                if (((RectangleType)ObjectsList).Caption != null && ((RectangleType)ObjectsList).Caption.Contains('\n'))
                {
                    ((RectangleType)ObjectsList).MultilineSpecified = true;
                    ((RectangleType)ObjectsList).Multiline = true;
                }

                ((RectangleType)ObjectsList).AlignSpecified = true;
                // Nine source alignment names map onto the nine AlignType positions.
                // AlignSpecified is already true, so an unknown or missing alignment keeps Align
                // at its default value while it is still marked as specified.
                switch (navigationButton.font.alignment)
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
                }
                
                // The border is stored in the general Item property, so every access casts it back
                // to BorderType.
                ObjectsList.Item = new BorderType();
                ((BorderType)ObjectsList.Item).StyleSpecified = true;
                
                // Reading borderStyle requires panel to be present; a null panel throws here and
                // the object is discarded. An empty string means no line, while any unlisted
                // value, null included, falls to a solid line.
                switch (navigationButton.panel.borderStyle)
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

                // A non-empty border width is copied as text without parsing, and an empty one
                // becomes 2. A null borderWidth makes Equals throw, which discards the object.
                if (navigationButton.panel != null && !navigationButton.panel.borderWidth.Equals(""))
                {
                    ((BorderType)ObjectsList.Item).Width = navigationButton.panel.borderWidth;
                }
                else
                {
                    ((BorderType)ObjectsList.Item).Width = "2";
                }

                // The border color follows the same HTML-or-name rule, and alpha is again dropped.
                if (navigationButton.panel.borderColor.StartsWith("#"))
                    findColor = System.Drawing.ColorTranslator.FromHtml(navigationButton.panel.borderColor);
                else findColor = System.Drawing.Color.FromName(navigationButton.panel.borderColor);

                ((BorderType)ObjectsList.Item).Color = new ColorType();
                ((BorderType)ObjectsList.Item).Color.r = findColor.R.ToString();
                ((BorderType)ObjectsList.Item).Color.g = findColor.G.ToString();
                ((BorderType)ObjectsList.Item).Color.b = findColor.B.ToString();

                //Add Animations
                ObjectsList.AnimationsList = new AnimationBase[2];

                // Navigation buttons use only two slots, 0 for visibility and position and 1 for
                // command; no color or size animation is generated for them.
                if (navigationButton.animations.animateVisibility != null || navigationButton.animations.animateHorizontalPosition != null ||
                    navigationButton.animations.animateVerticalPosition != null || navigationButton.animations.animateHorizontalSlider != null ||
                    navigationButton.animations.animateVerticalSlider != null)
                {
                    GenerateScreenAnimationVisibilityPosition(ref ObjectsList.AnimationsList[0], navigationButton, facTalkParser);
                }

                // The command slot is always requested, whatever the other animations are.
                GenerateScreenAnimationCommand(ref ObjectsList.AnimationsList[1], navigationButton, facTalkParser);
            }
            catch
            {
                // The separate operation label lets navigation-button failures be told apart from
                // plain-button failures in the log; the bare catch also nulls the object for any
                // thrown value.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Navigation Button", "Invalid attribute", navigationButton.name);
                ObjectsList = null;
            }
        }

        /// <summary>
        /// Goto buttons are passed where a ScreenFT.PushButton is expected and converted exactly
        /// like one, so nothing specific to goto buttons is set in this file.
        /// </summary>
        public void GenerateScreenGotoButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.GotoButton gotoButton)
        {
            GenerateScreenNavigationButton(ref ObjectsList, facTalkParser, gotoButton);            
        }

        public void GenerateScreenCloseButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.CloseButton closeButton)
        {
            // Close buttons take the same navigation-button path, including its null-on-failure
            // behavior.
            GenerateScreenNavigationButton(ref ObjectsList, facTalkParser, closeButton);
        }

        public void GenerateScreenReturnToButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.ReturnToButton returnToButton)
        {
            // Return-to buttons are converted through the same shared navigation-button code.
            GenerateScreenNavigationButton(ref ObjectsList, facTalkParser, returnToButton);
        }

        public void GenerateScreenPrintButton(ref ObjectBase ObjectsList, FactoryTalkParser facTalkParser, ScreenFT.PrintButton printButton)
        {
            // Print buttons likewise add no settings of their own here.
            GenerateScreenNavigationButton(ref ObjectsList, facTalkParser, printButton);
        }
    }
}
