/*
 * Handles the fill style dialog's control events. Each page sets m_fillType, the gradient page
 * rebuilds m_gradientFill from its controls through GradientChanged, and the pattern and texture
 * pages keep their own fills; changes are then previewed through UpdatePreview. The color controls
 * (RGB and HSL boxes, wheel, brightness strip, standard and custom swatches, eyedropper) feed
 * SetNewColor (the HSL boxes feed SetNewHSLColor), and all but the HSL boxes then raise
 * ColorChanged. The flags m_textChanging, m_valueChanging and m_disableTransparencyEvents stop
 * paired controls from updating each other in a loop, and m_uiUpdate keeps gradient rebuilds off
 * until Load. OK and Cancel end any eyedropper pick and, where needed, put back the styles saved
 * before the preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;

using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicEditor.CommonControls.ColorEditing;
using ElleLix.Visualization.GraphicLibrary;
using aaCommonControls = ElleLix.Visualization.GraphicLibrary.CommonControls;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The dialog's event handlers: the pages (solid color, gradient, pattern, texture, no fill),
    /// the color boxes, wheel and swatches, the custom palette, the eyedropper, and OK/Cancel
    /// (Cancel takes back what the preview put on the elements).
    /// </summary>
    public partial class aaFillStyleSelectionDialog : Form
    {
        /// <summary>
        /// True while the eyedropper picks a color from the screen.
        /// </summary>
        private bool m_picking;

        #region Pages

        /// <summary>
        /// Until this runs, GradientChanged returns at once, so control values set while the dialog
        /// is prepared neither rebuild nor preview the gradient.
        /// </summary>
        private void aaFillStyleSelectionDialog_Load(object sender, EventArgs e)
        {
            // From here on the page controls update the fill they stand for.
            m_uiUpdate = true;
            m_emptyCustomColorLabel.Visible = (m_customColorPanel.ColorCount == 0);
            UpdateCustomColorButtonsState();
            UpdateGradientUI();
        }

        private void m_tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While m_suspendTabUpdate is set, a page switch leaves the fill type as it is and
            // previews nothing.
            if (m_suspendTabUpdate)
                return;

            // The page now selected decides the fill type that the dialog previews and returns.
            TabPage page = m_tabControl1.SelectedTab;
            if (page == m_tabPageColors)
            {
                m_fillType = aaFillType.Solid;
            }
            else if (page == m_tabPageGradient)
            {
                m_fillType = aaFillType.Gradient;
                // The gradient is built from the current controls the first time the page is
                // shown; after that the existing gradient, with any variant set on it, is kept.
                if (m_gradientFill == null)
                    BuildGradientFill();
                UpdateGradientUI();
            }
            else if (page == m_tabPagePattern)
            {
                m_fillType = aaFillType.Pattern;
                if (m_patternFill == null)
                {
                    // The first pattern until one is picked.
                    using (aaColor fore = new aaColor(PatternForeColor))
                    using (aaColor back = new aaColor(PatternBackColor))
                    {
                        m_patternFill = new aaPatternFill(HatchStyle.Horizontal, fore, back);
                    }
                    // The pattern panel is told about the default horizontal hatch so that its
                    // selection matches the fill.
                    m_patternPanel.SetSelectedPattern(m_patternFill.PatternType);
                }
            }
            else if (page == m_tabPageTexture)
            {
                m_fillType = aaFillType.Texture;
            }
            else if (page == m_tabPageNoFill)
            {
                m_fillType = aaFillType.NoFill;
            }

            // A texture page without a picture has nothing to give back yet.
            m_btnOK.Enabled = !m_readOnly && (m_fillType != aaFillType.Texture || m_textureFill != null);
            // Previews with the fill type just set for the page.
            UpdatePreview();
        }

        private void m_tabControl1_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // Leaving a page ends a color pick still under way.
            if (m_picking)
                EndColorPick(null);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A pick still running is ended first, so mouse capture and the mouse hook are
            // released before the dialog closes.
            if (m_picking)
                EndColorPick(null);
            // A color picked alone is given to the elements by the caller (the grid's color
            // editor sets it as a step to undo), so its preview is taken back.
            if (m_showColorOnly)
                RestoreOriginalStyles();
            // When the full fill style was chosen, nothing is restored, so the elements keep what
            // the preview put on them.
            DialogResult = DialogResult.OK;
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            if (m_picking)
                EndColorPick(null);
            // Cancel restores in both modes, taking back every preview applied since the dialog
            // opened.
            RestoreOriginalStyles();
            DialogResult = DialogResult.Cancel;
        }

        private void m_checkBoxPreview_CheckedChanged(object sender, EventArgs e)
        {
            // Turning preview on applies the current choice at once; turning it off leaves the
            // elements as last previewed until a restore puts the originals back.
            m_realtimePreviewEnabled = m_checkBoxPreview.Checked;
            if (m_realtimePreviewEnabled)
                UpdatePreview();
        }

        /// <summary>
        /// Gives the previewed elements back the styles and colors they had before the preview.
        /// </summary>
        private void RestoreOriginalStyles()
        {
            // Until a first preview has completed nothing has been changed, and without a
            // selection there is nothing to restore.
            if (!m_firstPreviewCompleted || selectedElementList == null)
                return;

            if (m_changeService != null)
                m_changeService.SuspendPropertyChangeEvents();
            // The two indexes walk their saved lists separately, and each advances only for an
            // element that takes an entry, so the entries must have been saved in the same element
            // order and under the same conditions.
            int colorIndex = 0;
            int styleIndex = 0;
            foreach (aaGraphicElement element in selectedElementList)
            {
                if (m_showColorOnly)
                {
                    RestoreOriginalColor(element, ref colorIndex);
                }
                else
                {
                    RestoreOriginalStyle(element, ref styleIndex);
                }
                // Each element is invalidated, even one on which nothing was restored.
                element.Invalidate();
            }
            if (m_changeService != null)
                m_changeService.ResumePropertyChangeEvents();
        }

        private void RestoreOriginalColor(aaGraphicElement element, ref int index)
        {
            // Past the end of the saved colors the element is left as it is.
            if (index >= m_originalColorList.Count)
                return;
            // The style whose color is restored follows m_solidColorChangeType; m_colorNumber then
            // picks the color slot: 1, 2, or the third for any other value.
            aaFillStyle style = null;
            if (m_solidColorChangeType == aaSolidColorChangeType.FillStyleColor && element.FillStyleData != null)
                style = element.FillStyleData.FillStyle;
            else if (m_solidColorChangeType == aaSolidColorChangeType.UnfilledStyleColor && element.FillStyleData != null)
                style = element.FillStyleData.UnfilledStyle;
            else if (m_solidColorChangeType == aaSolidColorChangeType.TextStyleColor && element.TextStyleData != null)
                style = element.TextStyleData.TextStyle;
            else if (m_solidColorChangeType == aaSolidColorChangeType.LineStyleColor && element.LineStyleData != null)
                style = element.LineStyleData.LineColor;

            if (style != null)
            {
                Color original = (Color)m_originalColorList[index++];
                if (m_colorNumber == 1)
                    style.Color1 = original;
                else if (m_colorNumber == 2)
                    style.Color2 = original;
                else
                    style.Color3 = original;
            }
            else if (m_solidColorChangeType == aaSolidColorChangeType.ImageTransparentColor && element is aaImage)
            {
                // The has-transparent-color list is read at the same position as the color list,
                // so both hold one entry per image in the same order.
                int hasIndex = index;
                (element as aaImage).TransparentColor = (Color)m_originalColorList[index++];
                if (hasIndex < m_originalHasTransparentColorList.Count)
                    (element as aaImage).HasTransparentColor = (bool)m_originalHasTransparentColorList[hasIndex];
            }
            else if (element is aaCommonControls.aaCalendarControl)
            {
                aaCommonControls.aaCalendarControl calendar = (aaCommonControls.aaCalendarControl)element;
                // A calendar consumes a saved color even when the change type is none of its three
                // colors, which keeps later elements paired with their entries.
                Color original = (Color)m_originalColorList[index++];
                if (m_solidColorChangeType == aaSolidColorChangeType.TrailingTextColor)
                    calendar.TrailingTextColor = original;
                else if (m_solidColorChangeType == aaSolidColorChangeType.TitleTextColor)
                    calendar.TitleTextColor = original;
                else if (m_solidColorChangeType == aaSolidColorChangeType.TitleFillColor)
                    calendar.TitleFillColor = original;
            }
        }

        private void RestoreOriginalStyle(aaGraphicElement element, ref int index)
        {
            if (index >= m_originalFillStyleList.Count)
                return;
            // The entry is read before the element is checked, but the index moves on only when
            // the element has the style being changed, so elements without it do not shift the
            // pairing.
            aaFillStyle original = (aaFillStyle)m_originalFillStyleList[index];
            if (m_fillStyleChangeType == aaFillStyleChangeType.Fill && element.FillStyleData != null && element.FillStyleData.FillStyle != null)
            {
                // A clone is given to the element, so the saved copy stays unchanged and a later
                // restore can use it again.
                element.FillStyleData.FillStyle = original.Clone();
                index++;
            }
            else if (m_fillStyleChangeType == aaFillStyleChangeType.Unfill && element.FillStyleData != null && element.FillStyleData.UnfilledStyle != null)
            {
                element.FillStyleData.UnfilledStyle = original.Clone();
                index++;
            }
            else if (m_fillStyleChangeType == aaFillStyleChangeType.Text && element.TextStyleData != null && element.TextStyleData.TextStyle != null)
            {
                element.TextStyleData.TextStyle = original.Clone();
                index++;
            }
            else if (m_fillStyleChangeType == aaFillStyleChangeType.Line && element.LineStyleData != null && element.LineStyleData.LineColor != null)
            {
                element.LineStyleData.LineColor = original.Clone();
                index++;
            }
        }

        #endregion

        #region Solid color

        private void OnColorChanged(ColorChangedEventArgs e)
        {
            if (ColorChanged != null)
                ColorChanged(this, e);
        }

        private void RGBTextChanged(object sender, EventArgs e)
        {
            // Either flag makes the handler do nothing; m_textChanging stays set while the new
            // color is applied, so change events raised on the way do not run it again.
            if (m_suspendInvalidate || m_textChanging)
                return;
            m_textChanging = true;
            try
            {
                SetNewColor(Color.FromArgb((int)m_nudRed.Value, (int)m_nudGreen.Value, (int)m_nudBlue.Value));
                // The transparency track bar's value goes with the color, so listeners get both at
                // once.
                OnColorChanged(new ColorChangedEventArgs(m_color1, m_trackBarTransparency.Value));
            }
            finally
            {
                m_textChanging = false;
            }
        }

        private void HSLTextChanged(object sender, EventArgs e)
        {
            if (m_suspendInvalidate || m_textChanging)
                return;
            m_textChanging = true;
            try
            {
                // The HSL values are stored in fields before the color is made from them, and the
                // wheel and brightness strip are then moved to the new color; no ColorChanged is
                // raised on this path.
                m_hue = (int)m_nudHue.Value;
                m_saturation = (int)m_nudSat.Value;
                m_luminance = (int)m_nudLum.Value;
                SetNewHSLColor(m_hue, m_saturation, m_luminance);
                m_pnlColorWheel.SelectedColor = m_color1;
                m_pnlBrightness.SelectedColor = m_color1;
            }
            finally
            {
                m_textChanging = false;
            }
        }

        private void ColorWheel_HSVChanged(object sender, HSVChangedEventArgs e)
        {
            // The wheel supplies hue and saturation, and lightness comes from the luminance box,
            // so moving the wheel keeps the current lightness.
            SetNewColor(RGBHSL.HSLToRGB(e.Hue, e.Saturation, (int)m_nudLum.Value));
            OnColorChanged(new ColorChangedEventArgs(m_color1, m_trackBarTransparency.Value));
        }

        private void m_brightness_BrightnessChanged(object sender, BrightnessChangedEventArgs e)
        {
            // The strip supplies only the lightness; hue and saturation come from the HSL boxes.
            SetNewColor(RGBHSL.HSLToRGB((int)m_nudHue.Value, (int)m_nudSat.Value, e.Brightness));
            OnColorChanged(new ColorChangedEventArgs(m_color1, m_trackBarTransparency.Value));
        }

        private void standardColorPanel_ColorChanged(object sender, ColorChangedEventArgs e)
        {
            // Picking a standard swatch clears the custom selection, so only one swatch panel
            // shows a selection, and the remove button follows that state.
            m_customColorPanel.SelectedColorSquare = null;
            SetNewColor(e.Color);
            UpdateCustomColorButtonsState();
            OnColorChanged(new ColorChangedEventArgs(m_color1, m_trackBarTransparency.Value));
        }

        private void customColorPanel_ColorChanged(object sender, ColorChangedEventArgs e)
        {
            // Likewise, a custom swatch clears the standard selection.
            m_standardColorPanel.SelectedColorSquare = null;
            SetNewColor(e.Color);
            UpdateCustomColorButtonsState();
            OnColorChanged(new ColorChangedEventArgs(m_color1, m_trackBarTransparency.Value));
        }

        private void TransparencyTextChanged(object sender, EventArgs e)
        {
            // The flag keeps the box and the track bar from setting each other back and forth, and
            // the preview still runs once for each change.
            if (m_disableTransparencyEvents)
                return;
            m_disableTransparencyEvents = true;
            try
            {
                // The typed value is clamped into the track bar's range; with a range of 0 to 100,
                // a value of 120 sets the bar to 100.
                m_trackBarTransparency.Value = (int)Math.Max(m_trackBarTransparency.Minimum, Math.Min(m_trackBarTransparency.Maximum, m_nudTransparency.Value));
            }
            finally
            {
                m_disableTransparencyEvents = false;
            }
            UpdatePreview();
        }

        private void trackBarTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (m_disableTransparencyEvents)
                return;
            m_disableTransparencyEvents = true;
            try
            {
                m_nudTransparency.Value = m_trackBarTransparency.Value;
            }
            finally
            {
                m_disableTransparencyEvents = false;
            }
            UpdatePreview();
        }

        #endregion

        #region Custom colors

        private void UpdateCustomColorButtonsState()
        {
            // Read-only mode alone blocks adding; removing also needs a selected custom swatch.
            m_btnAddCustomColor.Enabled = !m_readOnly;
            m_removeCustomColor.Enabled = !m_readOnly && m_customColorPanel.SelectedColorSquare != null;
        }

        private void btnAddCustomColor_Click(object sender, EventArgs e)
        {
            // The current solid color is added, and the palette counts as unsaved until it is
            // saved or replaced by a load.
            m_customColorPanel.AddColor(m_color1);
            m_standardColorPanel.SelectedColorSquare = null;
            m_customPaletteDirty = true;
            m_emptyCustomColorLabel.Visible = (m_customColorPanel.ColorCount == 0);
            UpdateCustomColorButtonsState();
        }

        private void m_removeCustomColor_Click(object sender, EventArgs e)
        {
            // The palette is marked unsaved only when a swatch was actually removed.
            if (m_customColorPanel.RemoveSelectedColor())
                m_customPaletteDirty = true;
            m_emptyCustomColorLabel.Visible = (m_customColorPanel.ColorCount == 0);
            UpdateCustomColorButtonsState();
        }

        private List<Color> CustomColors
        {
            get
            {
                // With an editor, its own color settings hold the list, so loaded colors reach it;
                // without one, a default settings object holds them.
                if (m_graphicEditor != null)
                    return m_graphicEditor.ColorSettings.CustomColors;
                return m_defaultColorSettings.CustomColors;
            }
        }

        /// <summary>
        /// Writes the custom colors as a Windows palette (RIFF "PAL " with one "data" chunk).
        /// </summary>
        private void m_btnSavePalette_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = PaletteFilter;
                dialog.DefaultExt = PaletteExt;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    using (BinaryWriter w = new BinaryWriter(File.Create(dialog.FileName)))
                    {
                        List<Color> colors = CustomColors;
                        // Each color takes four bytes, plus four for the version and count words,
                        // so 3 colors give a dataSize of 16.
                        int dataSize = 4 + colors.Count * 4;
                        w.Write(Encoding.ASCII.GetBytes("RIFF"));
                        // The RIFF size counts everything after itself: the form type (4), the
                        // data chunk id and its size word (8), then the data, so 3 colors give 28.
                        w.Write(4 + 8 + dataSize);
                        // One write gives both the form type and the data chunk id.
                        w.Write(Encoding.ASCII.GetBytes("PAL data"));
                        w.Write(dataSize);
                        // A 16-bit version value, which ReadPalette skips, and then the entry
                        // count, also 16 bits.
                        w.Write((short)0x0300);
                        w.Write((short)colors.Count);
                        foreach (Color color in colors)
                        {
                            w.Write(color.R);
                            w.Write(color.G);
                            w.Write(color.B);
                            // The fourth byte of each entry is written as 0 and skipped on
                            // reading, so alpha is not stored.
                            w.Write((byte)0);
                        }
                    }
                    // Only a completed write clears the unsaved mark; an IOException leaves it set
                    // and is logged and shown.
                    m_customPaletteDirty = false;
                }
                catch (IOException ex)
                {
                    Logger.LogError("Error: the palette could not be saved: " + ex.Message);
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Replaces the custom colors with those of a Windows palette.
        /// </summary>
        private void m_btnLoadPalette_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = PaletteFilter;
                dialog.DefaultExt = PaletteExt;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    // The file is read before anything is cleared, so a file that cannot be read
                    // leaves the custom colors as they were.
                    List<Color> colors = ReadPalette(dialog.FileName);
                    // The list is cleared and refilled in place, so any holder of the same list
                    // sees the loaded colors; the swatch panel is then rebuilt from it.
                    CustomColors.Clear();
                    CustomColors.AddRange(colors);
                    m_customColorPanel.Initialize(CustomColors, true);
                    m_customPaletteDirty = false;
                    m_emptyCustomColorLabel.Visible = (m_customColorPanel.ColorCount == 0);
                    UpdateCustomColorButtonsState();
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error: the palette could not be loaded: " + ex.Message);
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private static List<Color> ReadPalette(string fileName)
        {
            using (BinaryReader r = new BinaryReader(File.OpenRead(fileName)))
            {
                // The file must begin with "RIFF" and carry "PAL data" after the size word;
                // otherwise InvalidDataException is thrown, which the load handler reports.
                if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "RIFF")
                    throw new InvalidDataException(fileName + " is not a palette file.");
                // The RIFF size is read only to step over it, as are the chunk size and version
                // below.
                r.ReadInt32();
                if (Encoding.ASCII.GetString(r.ReadBytes(8)) != "PAL data")
                    throw new InvalidDataException(fileName + " is not a palette file.");
                r.ReadInt32();
                r.ReadInt16();
                // The count is a signed 16-bit value: one that reads as negative makes the List
                // constructor throw, and a file that ends early gives a short entry array whose
                // indexing throws; the caller's catch reports either case.
                int count = r.ReadInt16();
                List<Color> colors = new List<Color>(count);
                for (int i = 0; i < count; i++)
                {
                    byte[] entry = r.ReadBytes(4);
                    // Each entry supplies R, G and B, its fourth byte is ignored, and every color
                    // comes back opaque.
                    colors.Add(Color.FromArgb(entry[0], entry[1], entry[2]));
                }
                return colors;
            }
        }

        #endregion

        #region Eyedropper

        private void m_btnColorPicker_Click(object sender, EventArgs e)
        {
            // The pick starts with mouse capture and the eyedropper cursor, a floating swatch
            // showing the current color at the pointer, and the mouse hook that tracks the pointer
            // until EndColorPick stops it.
            m_picking = true;
            Capture = true;
            Cursor = m_eyedropperCursor;
            m_floatingColorSwatch = new aaFloatingColorSwatch();
            m_floatingColorSwatch.ShowColor(m_color1, Control.MousePosition);
            m_floatingColorSwatch.Show(this);
            m_actHook.StartMouseHook();
        }

        private void MouseMoved(object sender, MouseEventArgs e)
        {
            // The swatch follows the pointer and shows the screen pixel at the location the hook
            // reports.
            if (m_picking && m_floatingColorSwatch != null)
                m_floatingColorSwatch.ShowColor(ColorAt(e.Location), e.Location);
        }

        private void aaFillStyleSelectionDialog_MouseUp(object sender, MouseEventArgs e)
        {
            // Under capture the location is in client coordinates, so it is converted to a screen
            // point before the pixel is read.
            if (m_picking)
                EndColorPick(ColorAt(PointToScreen(e.Location)));
        }

        /// <summary>
        /// Ends the color pick; a color picked becomes the new color.
        /// </summary>
        private void EndColorPick(Color? picked)
        {
            // Release, page change, OK and Cancel all end a pick here; null ends it without
            // changing the color.
            m_picking = false;
            m_actHook.StopMouseHook();
            Capture = false;
            Cursor = Cursors.Default;
            if (m_floatingColorSwatch != null)
            {
                // The swatch is closed, disposed and cleared, so the next pick makes a fresh one.
                m_floatingColorSwatch.Close();
                m_floatingColorSwatch.Dispose();
                m_floatingColorSwatch = null;
            }
            if (picked.HasValue)
            {
                SetNewColor(picked.Value);
                OnColorChanged(new ColorChangedEventArgs(m_color1, m_trackBarTransparency.Value));
            }
        }

        private static Color ColorAt(Point screenLocation)
        {
            // One screen pixel is copied into a 1x1 bitmap, and alpha is forced to 255, so the
            // picked color is opaque.
            using (Bitmap pixel = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(pixel))
                {
                    g.CopyFromScreen(screenLocation, Point.Empty, new Size(1, 1));
                }
                return Color.FromArgb(255, pixel.GetPixel(0, 0));
            }
        }

        #endregion

        #region Gradient

        /// <summary>
        /// Makes the dialog's gradient from the gradient page: its colors, type, shape, peak,
        /// fall-off, angle, center and focus.
        /// </summary>
        private void BuildGradientFill()
        {
            GraphicLibrary.aaGradientStop[] stops;
            // Three colors put the second one at the middle (stops at 0, 0.5 and 1); one color
            // blends color 1 into its brightness color; otherwise colors 1 and 2 run from 0 to 1.
            if (m_rbThreeColors.Checked)
            {
                stops = new GraphicLibrary.aaGradientStop[] { new GraphicLibrary.aaGradientStop(new aaColor(m_color1), 0f), new GraphicLibrary.aaGradientStop(new aaColor(m_color2), 0.5f), new GraphicLibrary.aaGradientStop(new aaColor(m_color3), 1f) };
            }
            else if (m_rbOneColor.Checked)
            {
                stops = new GraphicLibrary.aaGradientStop[] { new GraphicLibrary.aaGradientStop(new aaColor(m_color1), 0f), new GraphicLibrary.aaGradientStop(new aaColor(m_brightnessGradientColor), 1f) };
            }
            else
            {
                stops = new GraphicLibrary.aaGradientStop[] { new GraphicLibrary.aaGradientStop(new aaColor(m_color1), 0f), new GraphicLibrary.aaGradientStop(new aaColor(m_color2), 1f) };
            }

            // The existing gradient is reused with only these settings replaced, so a variant
            // chosen in the variant panel survives a rebuild.
            if (m_gradientFill == null)
                m_gradientFill = new aaGradientFill();
            m_gradientFill.GradientStops = stops;
            m_gradientFill.GradientType = SelectedGradientType;
            m_gradientFill.OneColorOption = m_rbOneColor.Checked;
            m_gradientFill.GradientShape = m_rbBell.Checked ? aaGradientShape.Bell : aaGradientShape.Triangular;
            // The up-down values are percentages: a peak of 50 becomes 0.5f, and a center of 50,
            // 50 becomes (0.5, 0.5).
            m_gradientFill.PeakPosition = (float)m_upDownPeakPosition.Value / 100f;
            m_gradientFill.FallOffRate = (float)m_upDownFallOffRate.Value / 100f;
            m_gradientFill.Angle = (float)m_upDownAngle.Value;
            m_gradientFill.CenterPoint = new PointF((float)m_upDownCenterX.Value / 100f, (float)m_upDownCenterY.Value / 100f);
            m_gradientFill.FocusScale = new PointF((float)m_upDownFocusWidth.Value / 100f, (float)m_upDownFocusHeight.Value / 100f);
        }

        private aaGradientType SelectedGradientType
        {
            get
            {
                // The radio buttons are tested in this order, and when none of these is checked
                // the gradient is horizontal.
                if (m_rbVertical.Checked)
                    return aaGradientType.Vertical;
                if (m_rbRadial.Checked)
                    return aaGradientType.RadialCenter;
                if (m_rbPointBased.Checked)
                    return aaGradientType.PointBased;
                if (m_rbCustom.Checked)
                    return aaGradientType.Custom;
                return aaGradientType.Horizontal;
            }
        }

        /// <summary>
        /// Shows the gradient controls that fit its colors and type: the brightness slider for one
        /// color, the second and third color buttons, the angle for a custom gradient, and the
        /// center and focus for a radial or point-based one.
        /// </summary>
        private void UpdateGradientUI()
        {
            bool one = m_rbOneColor.Checked;
            m_trackBarOneColorBrightness.Visible = one;
            m_nudOneColorBrightness.Visible = one;
            m_labelDark.Visible = one;
            m_labelLight.Visible = one;
            m_gradientColor2.Visible = !one;
            m_lblColor2.Visible = !one;
            m_gradientColor3.Visible = m_rbThreeColors.Checked;
            m_lblColor3.Visible = m_rbThreeColors.Checked;

            aaGradientType type = SelectedGradientType;
            bool custom = type == aaGradientType.Custom;
            // The angle applies only to a custom gradient, and center and focus only to radial and
            // point-based ones; in read-only mode the labels still follow the type while the
            // inputs stay disabled.
            bool centered = type == aaGradientType.RadialCenter || type == aaGradientType.PointBased;
            m_labelAngle.Enabled = custom;
            m_upDownAngle.Enabled = custom && !m_readOnly;
            m_lblCenter.Enabled = centered;
            m_upDownCenterX.Enabled = centered && !m_readOnly;
            m_upDownCenterY.Enabled = centered && !m_readOnly;
            m_groupBoxFocus.Enabled = centered && !m_readOnly;
            // Shape, peak and fall-off shape a blend of two colors.
            m_groupBoxShape.Enabled = !m_rbThreeColors.Checked && !m_readOnly;

            // The preview panel takes the angle in degrees and the center as whole percentages.
            m_previewPanel.Angle = (float)m_upDownAngle.Value;
            m_previewPanel.Center = new Point((int)m_upDownCenterX.Value, (int)m_upDownCenterY.Value);
            m_previewPanel.Invalidate();
        }

        /// <summary>
        /// Makes the gradient again after a change on the gradient page, when the page controls
        /// are live, and previews it. change names a single setting that changed, if any.
        /// </summary>
        private void GradientChanged(aaGradientChangeType change)
        {
            // Before Load this returns at once, so setting up the controls neither builds nor
            // previews a gradient.
            if (!m_uiUpdate)
                return;
            // m_gradientChange names the change only during the rebuild and preview below, and is
            // set back to None afterwards.
            m_gradientChange = change;
            BuildGradientFill();
            UpdateGradientUI();
            // The variant squares are redrawn, so they show the new colors and settings.
            if (panelVariant != null)
                panelVariant.UpdateVariantSquares();
            UpdatePreview();
            m_gradientChange = aaGradientChangeType.None;
        }

        private void Colors_CheckedChanged(object sender, EventArgs e)
        {
            // The color-count buttons decide which controls show before the gradient is rebuilt
            // from them.
            UpdateGradientUI();
            GradientChanged(aaGradientChangeType.None);
        }

        private void GenericColorChanged(object sender, ColorChangedEventArgs e)
        {
            // The pattern color buttons share this handler; they update the pattern fill, when one
            // exists, and never touch the gradient.
            if (sender == m_patternForeColor || sender == m_patternBackColor)
            {
                if (m_patternFill != null)
                {
                    m_patternFill.ForeColor = new aaColor(m_patternForeColor.Color);
                    m_patternFill.BackColor = new aaColor(m_patternBackColor.Color);
                }
                m_patternPanel.UpdatePatternSquares();
                UpdatePreview();
                return;
            }

            // Any other sender is a gradient color button: all three colors are read again, and in
            // one-color mode the brightness color is recomputed from the new first color.
            m_color1 = m_gradientColor1.Color;
            m_color2 = m_gradientColor2.Color;
            m_color3 = m_gradientColor3.Color;
            if (m_rbOneColor.Checked)
                m_brightnessGradientColor = BrightnessColor(m_color1, m_trackBarOneColorBrightness.Value);
            GradientChanged(aaGradientChangeType.None);
        }

        /// <summary>
        /// The color's hue and saturation at a lightness of percent.
        /// </summary>
        private static Color BrightnessColor(Color color, int percent)
        {
            // Hue and saturation are kept and lightness becomes percent / 100, so 75 gives 0.75;
            // the input's alpha is kept as well.
            RGBHSL.HSL hsl = RGBHSL.RGB_to_HSL(color);
            hsl.L = percent / 100.0;
            return Color.FromArgb(color.A, RGBHSL.HSL_to_RGB(hsl));
        }

        private void m_trackBarOneColorBrightness_ValueChanged(object sender, EventArgs e)
        {
            // The flag stops the track bar and the box from updating each other in a loop, and the
            // brightness color and gradient are updated once per change.
            if (m_valueChanging)
                return;
            m_valueChanging = true;
            // The value is clamped into the box's range; with a range of 0 to 100, 130 becomes
            // 100.
            m_nudOneColorBrightness.Value = Clamp(m_nudOneColorBrightness, m_trackBarOneColorBrightness.Value);
            m_valueChanging = false;
            m_brightnessGradientColor = BrightnessColor(m_color1, m_trackBarOneColorBrightness.Value);
            GradientChanged(aaGradientChangeType.None);
        }

        private void OneColorBrightnessTextChanged(object sender, EventArgs e)
        {
            if (m_valueChanging)
                return;
            m_valueChanging = true;
            m_trackBarOneColorBrightness.Value = ClampTrack(m_trackBarOneColorBrightness, m_nudOneColorBrightness.Value);
            m_valueChanging = false;
            m_brightnessGradientColor = BrightnessColor(m_color1, m_trackBarOneColorBrightness.Value);
            GradientChanged(aaGradientChangeType.None);
        }

        private void m_rbHorizontal_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being cleared as well as for the one being set,
            // so acting only on the set one rebuilds once per switch.
            if (m_rbHorizontal.Checked)
                GradientChanged(aaGradientChangeType.None);
        }

        private void m_rbVertical_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rbVertical.Checked)
                GradientChanged(aaGradientChangeType.None);
        }

        private void m_rbRadial_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rbRadial.Checked)
                GradientChanged(aaGradientChangeType.None);
        }

        private void m_rbPointBased_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rbPointBased.Checked)
                GradientChanged(aaGradientChangeType.None);
        }

        private void m_rbCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rbCustom.Checked)
                GradientChanged(aaGradientChangeType.None);
        }

        private void m_rbBell_CheckedChanged(object sender, EventArgs e)
        {
            // Bell and triangular shapes are reported as a fall-off change.
            if (m_rbBell.Checked)
                GradientChanged(aaGradientChangeType.FallOffRate);
        }

        private void m_rbTriangular_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rbTriangular.Checked)
                GradientChanged(aaGradientChangeType.FallOffRate);
        }

        private void m_upDownAngle_ValueChanged(object sender, EventArgs e)
        {
            GradientChanged(aaGradientChangeType.None);
        }

        private void m_upDownAngle_TextChanged(object sender, EventArgs e)
        {
            // Text changes rebuild as well as value changes, so a typed angle shows while it is
            // being entered.
            GradientChanged(aaGradientChangeType.None);
        }

        private void m_upDownCenterX_TextChanged(object sender, EventArgs e)
        {
            // A center change is tagged CenterPoint, and the rebuild reads both center boxes.
            GradientChanged(aaGradientChangeType.CenterPoint);
        }

        private void m_upDownCenterY_TextChanged(object sender, EventArgs e)
        {
            GradientChanged(aaGradientChangeType.CenterPoint);
        }

        private void m_upDownFallOffRate_ValueChanged(object sender, EventArgs e)
        {
            // The track bar follows the box, and the rebuild happens here rather than in the track
            // bar's handler.
            SyncTrack(m_trackBarFallOffrate, m_upDownFallOffRate);
            GradientChanged(aaGradientChangeType.FallOffRate);
        }

        private void m_upDownFallOffRate_TextChanged(object sender, EventArgs e)
        {
            // A text edit takes the same path as a value change.
            m_upDownFallOffRate_ValueChanged(sender, e);
        }

        private void m_trackBarFallOffrate_ValueChanged(object sender, EventArgs e)
        {
            // The track bar only moves its box; the box's ValueChanged handler then rebuilds the
            // gradient.
            SyncUpDown(m_upDownFallOffRate, m_trackBarFallOffrate);
        }

        private void m_upDownPeakPosition_ValueChanged(object sender, EventArgs e)
        {
            SyncTrack(m_trackBarPeakPosition, m_upDownPeakPosition);
            GradientChanged(aaGradientChangeType.PeakPosition);
        }

        private void m_upDownPeakPosition_TextChanged(object sender, EventArgs e)
        {
            m_upDownPeakPosition_ValueChanged(sender, e);
        }

        private void m_trackBarPeakPosition_ValueChanged(object sender, EventArgs e)
        {
            SyncUpDown(m_upDownPeakPosition, m_trackBarPeakPosition);
        }

        private void m_upDownFocusWidth_ValueChanged(object sender, EventArgs e)
        {
            SyncTrack(m_trackBarFocusWidth, m_upDownFocusWidth);
            // With the lock on, the height follows the width, clamped to its range; the height's
            // own handler then copies the equal value back, which leaves the width unchanged.
            if (m_lockWidthHeight.Checked)
                m_upDownFocusHeight.Value = Clamp(m_upDownFocusHeight, (int)m_upDownFocusWidth.Value);
            GradientChanged(aaGradientChangeType.FocusScale);
        }

        private void m_upDownFocusWidth_TextChanged(object sender, EventArgs e)
        {
            m_upDownFocusWidth_ValueChanged(sender, e);
        }

        private void m_trackBarFocusWidth_ValueChanged(object sender, EventArgs e)
        {
            SyncUpDown(m_upDownFocusWidth, m_trackBarFocusWidth);
        }

        private void m_upDownFocusHeight_ValueChanged(object sender, EventArgs e)
        {
            SyncTrack(m_trackBarFocusHeight, m_upDownFocusHeight);
            if (m_lockWidthHeight.Checked)
                m_upDownFocusWidth.Value = Clamp(m_upDownFocusWidth, (int)m_upDownFocusHeight.Value);
            GradientChanged(aaGradientChangeType.FocusScale);
        }

        private void m_upDownFocusHeight_TextChanged(object sender, EventArgs e)
        {
            m_upDownFocusHeight_ValueChanged(sender, e);
        }

        private void m_trackBarFocusHeight_ValueChanged(object sender, EventArgs e)
        {
            SyncUpDown(m_upDownFocusHeight, m_trackBarFocusHeight);
        }

        private void m_lockWidthHeight_CheckedChanged(object sender, EventArgs e)
        {
            // Turning the lock on makes the height equal the width at once; turning it off changes
            // nothing.
            if (m_lockWidthHeight.Checked)
                m_upDownFocusHeight.Value = Clamp(m_upDownFocusHeight, (int)m_upDownFocusWidth.Value);
        }

        private void m_previewPanel_GradientAngleChanged(object sender, GradientAngleChangedEventArgs e)
        {
            // A drag on the preview sets the angle box, whose handler rebuilds the gradient; the
            // angle is rounded and clamped first, so 44.6 becomes 45.
            m_upDownAngle.Value = Clamp(m_upDownAngle, (int)Math.Round(e.Angle));
        }

        private void m_previewPanel_GradientCenterChanged(object sender, GradientCenterChangedEventArgs e)
        {
            // Each center coordinate is clamped to its box's range before it is set.
            m_upDownCenterX.Value = Clamp(m_upDownCenterX, e.Center.X);
            m_upDownCenterY.Value = Clamp(m_upDownCenterY, e.Center.Y);
        }

        private void panelVariant_GradientVariantChanged(object sender, GradientVariantChangedEventArgs e)
        {
            // The variant is set on the existing gradient without a rebuild; BuildGradientFill
            // never sets it, so it lasts through later changes.
            if (m_gradientFill == null)
                return;
            m_gradientFill.GradientVariant = e.Variant;
            UpdatePreview();
        }

        private void SyncTrack(TrackBar track, NumericUpDown upDown)
        {
            if (m_valueChanging)
                return;
            m_valueChanging = true;
            track.Value = ClampTrack(track, upDown.Value);
            m_valueChanging = false;
        }

        private void SyncUpDown(NumericUpDown upDown, TrackBar track)
        {
            // While SyncTrack is setting the track bar, the bar's ValueChanged ends up here and
            // returns, so the value is not written back to the box.
            if (m_valueChanging)
                return;
            // No flag is set here, so the box's ValueChanged handler runs and rebuilds the
            // gradient, and its SyncTrack puts the same value back on the track bar.
            upDown.Value = Clamp(upDown, track.Value);
        }

        private static decimal Clamp(NumericUpDown upDown, int value)
        {
            // Clamps into the up-down's range: with a range of 0 to 100, 150 gives 100 and -5
            // gives 0.
            return Math.Max(upDown.Minimum, Math.Min(upDown.Maximum, value));
        }

        private static int ClampTrack(TrackBar track, decimal value)
        {
            // The same for a track bar; the decimal is cut to an int after clamping.
            return (int)Math.Max(track.Minimum, Math.Min(track.Maximum, value));
        }

        #endregion

        #region Texture

        private void m_btnSelectTexture_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico|All files|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    // The image from the file is copied into a new Bitmap and the original is then
                    // disposed, so the file is not held open while the texture lives.
                    using (Image image = Image.FromFile(dialog.FileName))
                    {
                        // The previous texture is disposed only once the new file has been read as
                        // an image.
                        if (m_textureFill != null)
                            m_textureFill.Dispose();
                        // The wrap mode comes from the radio buttons, so a choice made before any
                        // picture was loaded applies now.
                        m_textureFill = new aaTextureFill(new Bitmap(image), m_rbTile.Checked ? aaWrapMode.Tile : aaWrapMode.Stretch);
                    }
                    m_textureMapConfigured = true;
                    m_texturePanel.Invalidate();
                    // A picture now exists, so OK is enabled unless the dialog is read-only.
                    m_btnOK.Enabled = !m_readOnly;
                    UpdatePreview();
                }
                catch (Exception ex)
                {
                    // Image.FromFile also reports an unreadable picture as an exception, so any
                    // failure is logged and shown rather than passed on.
                    Logger.LogError("Error: the picture could not be loaded: " + ex.Message);
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void WrapMode_CheckedChanged(object sender, EventArgs e)
        {
            // Without a texture only the radio buttons change, and their choice is read when a
            // picture is loaded.
            if (m_textureFill == null)
                return;
            m_textureFill.WrapMode = m_rbTile.Checked ? aaWrapMode.Tile : aaWrapMode.Stretch;
            m_texturePanel.Invalidate();
            UpdatePreview();
        }

        #endregion
    }
}
