/*
 * Prepares and shows the fill selection dialog in one of two modes and mirrors the user's choice
 * onto the selected graphic elements while the dialog is open. ShowColorDialog strips the form
 * down to its first tab for a single solid color. ShowStyleDialog keeps the style tabs and can, in
 * the editor's silent mode, apply requested settings and press OK or Cancel without ever showing
 * the form. Both entry points set the mode fields first, then seed the color controls through
 * SetNewColor, and only then raise m_previewUpdate and call UpdatePreview. UpdatePreview writes to
 * the panels and, when real-time preview is on, to the selected elements, recording their prior
 * values on the first push. The flags m_previewUpdate, m_suspendInvalidate, m_showColorOnly and
 * m_firstPreviewCompleted, plus selectedElementList, are shared by all of these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.Common;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using aaCommonControls = ElleLix.Visualization.GraphicLibrary.CommonControls;
using ElleLix.Visualization.GraphicEditor.Properties;
using ElleLix.Visualization.GraphicEditor.CommonControls.ColorEditing;
using ElleLix.Visualization.GraphicEditor.CommonControls;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    public partial class aaFillStyleSelectionDialog : Form
    {
        #region Public Methods

        /// <summary>
        /// This method launches the color dialog. The color change type is loaded with the
        /// corrct parameter values. There are cases like image transparent color, where the
        /// transparency slider need not be shown. Based on that, the showtransparency flag
        /// is passed to this method.
        /// </summary>
        /// <param name="color"></param>
        /// <param name="p_solidColorChangeType"></param>
        /// <param name="showTransparency"></param>
        /// <param name="p_colorNumber"></param>
        /// <returns></returns>
        internal DialogResult ShowColorDialog(Color color,
            aaSolidColorChangeType p_solidColorChangeType,
            bool showTransparency, int p_colorNumber)
        {
            // These two fields must be set before delegating, because UpdatePreview reads them to
            // pick which property of each selected element is saved and overwritten. A color
            // number of 1 targets Color1, 2 targets Color2, and any other value, such as 0 or 3,
            // falls through to Color3.
            m_solidColorChangeType = p_solidColorChangeType;
            m_colorNumber = p_colorNumber;
            return ShowColorDialog(color, showTransparency);
        }

        /// <summary>
        /// This method shows the color dialog.
        /// </summary>
        /// <param name="color"></param>
        /// <param name="showTransparency"></param>
        /// <returns></returns>
        internal DialogResult ShowColorDialog(Color color,
            bool showTransparency)
        {
            // m_color1 holds the color being edited and is the seed for the standard, custom,
            // wheel and brightness panels further down.
            m_color1 = color;

            m_showTransparency = showTransparency;
            // Alpha is turned into a transparency percentage, where 255 is opaque and 0 is fully
            // clear. For example, A = 128 gives (127 / 255) * 100 = 49.8, which rounds to 50; A =
            // 255 gives 0 and A = 0 gives 100. When the slider is hidden, alpha is ignored and the
            // fill style is built with 0.
            int transparency = (showTransparency == true) ? aaMath.Round((
                (255 - color.A)   / 255.0) * 100) : 0;
            // The aaColor only serves to build the fill style and is disposed as soon as the fill
            // style has been constructed from it.
            aaColor aac = new aaColor(color);

            aaFillStyle fillStyle = new aaFillStyle(aac,transparency);

            if (aac != null)
            {
                aac.Dispose();
            }

            // The loop starts at index 1, so controls on the first tab stay visible and every
            // control on each later tab is hidden before those tabs are removed.
            for (int i = 1; i < this.m_tabControl1.TabPages.Count; i++)
            {
                for (int j = 0; j < this.m_tabControl1.TabPages[i].Controls.Count; j++)
                {
                    System.Windows.Forms.Control control = this.m_tabControl1.TabPages[i].Controls[j];
                    if (control != null)
                    {
                        control.Visible = false;
                    }
                }
            }            

            // This flag switches UpdatePreview into the per-color branch, which edits one color
            // slot of the chosen property instead of replacing a whole style.
            m_showColorOnly = true;

            // The first page is saved, the collection is cleared and that page is added back,
            // leaving a single tab on the form.
            TabPage tabPage = m_tabControl1.TabPages[0];
            m_tabControl1.TabPages.Clear();
            m_tabControl1.TabPages.Add(tabPage);

            // All four transparency controls follow the same flag, so the slider, its label, the
            // number box and m_label3 are shown or hidden together.
            m_trackBarTransparency.Visible = m_showTransparency;
            m_lblTransparency.Visible = m_showTransparency;
            m_nudTransparency.Visible = m_showTransparency;
            m_label3.Visible = m_showTransparency;

            // m_color1 is assigned again after the FillStyle setter, so the panels below are
            // seeded with the requested color whatever the setter left in that field.
            this.FillStyle = fillStyle;
            this.m_color1 = color;
            if (fillStyle != null)
            {
                // The current-color panel receives a clone because the local fill style is
                // disposed a few steps later.
                m_pnlCurrentColor.FillStyle = fillStyle.Clone();
            }
            
            if(fillStyle != null)
            {
            fillStyle.Dispose();
            fillStyle = null;
            }
            // SetSelectedColor reports whether the standard palette contains the color; only when
            // it returns false is the custom palette asked to select it.
            bool localColor = m_standardColorPanel.SetSelectedColor(m_color1);
            if (localColor == false)
            {
                m_customColorPanel.SetSelectedColor(m_color1);
            }
            UpdateCustomColorButtonsState();
            //When the dialog is launched, the new color to be shown is
            //the same as the current color.
            SetNewColor(m_color1);
            // The current-color panel's back color is set as well, alongside the fill style
            // assigned above.
            m_pnlCurrentColor.BackColor = m_color1;
            m_pnlColorWheel.SelectedColor = m_color1;
            m_pnlBrightness.SelectedColor = m_color1;

            // Raising the flag only after every control is seeded means the single UpdatePreview
            // call below runs against the final state. That call may already push the color onto
            // the selected elements before the modal loop starts.
            m_previewUpdate = true;
            UpdatePreview();

            // ShowDialog blocks until the form closes and its result is returned unchanged to the
            // caller.
            return ShowDialog();
        }

        /// <summary>
        /// Called to display the fill Dialog
        /// </summary>
        /// <returns></returns>
        internal DialogResult ShowStyleDialog(aaFillStyle fillStyle, aaFillStyleChangeType p_fillStyleChangeType, aaFillType fillType)
        {
            // Style mode turns off the color-only branch of UpdatePreview, and the transparency
            // controls become editable unless the dialog is read-only.
            m_showColorOnly = false;
            m_trackBarTransparency.Enabled = m_readOnly ? false : true;
            m_lblTransparency.Enabled = m_readOnly ? false : true;
            m_nudTransparency.Enabled = m_readOnly ? false : true;
            m_label3.Enabled = m_readOnly ? false : true;

            // The change type decides which element property (fill, unfilled, text or line)
            // UpdatePreview saves and replaces.
            m_fillStyleChangeType = p_fillStyleChangeType;

            //Hook the event handler for the dialog validating event on each tab
            foreach (TabPage tabPage in this.m_tabControl1.TabPages)
            {
                // The handler is attached to every tab present at this point, before the last tab
                // may be removed below.
                tabPage.Validating += new System.ComponentModel.CancelEventHandler(this.tabPage_Validating);
            }

            // The last tab is removed unless the change type is Fill or Unfill and m_allowNoFill
            // is true. A Text or Line change always loses it, and so does a Fill change when
            // m_allowNoFill is false. The removal assumes the No Fill tab is the final page.
            if ((m_fillStyleChangeType != aaFillStyleChangeType.Fill &&
                m_fillStyleChangeType != aaFillStyleChangeType.Unfill) || !m_allowNoFill)
            {
                // m_suspendTabUpdate is raised around the tab removal and the FillStyle
                // assignment, so code in the class that checks it sees these changes as suspended.
                this.m_suspendTabUpdate = true;

                //Remove NoFill Tab
                this.m_tabControl1.TabPages.RemoveAt(m_tabControl1.TabPages.Count - 1);
                this.m_suspendTabUpdate = false;
            }

            m_suspendTabUpdate = true;
            this.FillStyle = fillStyle;
            m_suspendTabUpdate = false;

            // The passed fill style may be null; in that case the current-color panel keeps
            // whatever style it already had.
            if (fillStyle != null)
            {
                m_pnlCurrentColor.FillStyle = fillStyle.Clone();
            }

            // The seed color is read from m_color1 after the FillStyle assignment, so the
            // palettes, wheel and brightness bar reflect that field's value at this point.
            Color selectedColor = this.m_color1;
            bool localColor = m_standardColorPanel.SetSelectedColor(selectedColor);
            if (localColor == false)
            {
                m_customColorPanel.SetSelectedColor(selectedColor);
            }
            UpdateCustomColorButtonsState();
            // m_fillType is assigned before SetNewColor and UpdatePreview run, because
            // UpdatePreview checks it to refresh the gradient preview and its variant squares.
            m_fillType = fillType;
            
            SetNewColor(selectedColor);
            m_pnlColorWheel.SelectedColor = selectedColor;
            m_pnlBrightness.SelectedColor = selectedColor;

            // As in ShowColorDialog, the preview is enabled only after seeding, so a single
            // refresh reflects the final state.
            m_previewUpdate = true;
            UpdatePreview();

            // In silent mode with accessible properties present, the form is never shown. The
            // requested settings are applied, the OK or Cancel handler is run directly, and the
            // requested result is returned; otherwise execution falls through to ShowDialog.
            if (m_graphicEditor != null)
            {
                if (m_graphicEditor.LaunchStyleDialogSilentMode == true)
                {
                    aaAccessibleStyleProperties accessibleStyleProperties = m_graphicEditor.AccessibleStyleProperties;

                    if(accessibleStyleProperties != null)
                    {
                        //Check for Fill Type if user has specified a fill type switch to that tab.
                        if (accessibleStyleProperties.m_fillTypeUseDefault == false)
                        {
                            // Each fill type maps to its tab index constant, and an unrecognised
                            // value leaves the current tab selected.
                            switch (accessibleStyleProperties.FillType)
                            {
                                case aaFillType.Solid:
                                    m_tabControl1.SelectedIndex = StyleSelectionTabIndexForSolid;
                                    break;
                                case aaFillType.Gradient:
                                    m_tabControl1.SelectedIndex = StyleSelectionTabIndexForGradient;
                                    break;
                                case aaFillType.Pattern:
                                    m_tabControl1.SelectedIndex = StyleSelectionTabIndexForPattern;
                                    break;
                                case aaFillType.Picture:
                                    m_tabControl1.SelectedIndex = StyleSelectionTabIndexForTexture;
                                    break;
                                case aaFillType.None:
                                    m_tabControl1.SelectedIndex = StyleSelectionTabIndexForNoFill;
                                    break;
                                default:
                                    break;
                            }
                        }

                        // The selection handler is called directly so it runs even when
                        // SelectedIndex was not changed, because Windows Forms raises no
                        // SelectedIndexChanged event when the index stays the same or
                        // m_fillTypeUseDefault skipped the switch.
                        m_tabControl1_SelectedIndexChanged(this, new EventArgs());

                        // Update the RGB related values
                        if (accessibleStyleProperties.FillType == aaFillType.Solid)
                        {
                            // For a solid fill the requested RGB color replaces m_color1, and
                            // SetNewColor pushes it to the number boxes, wheel, brightness bar and
                            // preview.
                            m_color1 = accessibleStyleProperties.RGBColor;
                            SetNewColor(m_color1);
                        }
                        
                        if (accessibleStyleProperties.FillType == aaFillType.Gradient)
                        {
                            // Update gradient shape if needed.
                            if (accessibleStyleProperties.m_gradientTypeUseDefault == false)
                            {
                                // Checking a radio button selects the gradient shape in the same
                                // way a user click would set that button; an unrecognised type
                                // leaves the current choice in place.
                                switch (accessibleStyleProperties.GradientType)
                                {
                                    case aaGradientType.Horizontal:
                                        m_rbHorizontal.Checked = true;
                                        break;
                                    case aaGradientType.Vertical:
                                        m_rbVertical.Checked = true;
                                        break;
                                    case aaGradientType.Custom:
                                        m_rbCustom.Checked = true;
                                        break;
                                    case aaGradientType.Radial:
                                        m_rbRadial.Checked = true;
                                        break;
                                    case aaGradientType.PointBased:
                                        m_rbPointBased.Checked = true;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        // Click OK or Cancel depending upon what the user has specified.
                        if (accessibleStyleProperties.Result == DialogResult.OK)
                        {
                            // Any result other than OK, for example Cancel or Abort, takes the
                            // cancel handler path, and that same result is what the caller
                            // receives.
                            btnOK_Click(this, new EventArgs());
                        }
                        else
                        {
                            m_btnCancel_Click(this, new EventArgs());
                        }
                        return accessibleStyleProperties.Result;
                    }
                }
            }
            // The normal path shows the dialog modally once all state has been prepared.
            return ShowDialog();
        }
        
        #endregion

        #region Private Methods

        private void tabPage_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Refreshing of the preview is paused and invalidation suppressed while six number boxes
        /// are written, so handlers that check these flags do not react to each intermediate value.
        /// The saved preview flag is then restored and UpdatePreview runs once. NumericUpDown.Value
        /// throws if a value lies outside the control's Minimum to Maximum range, so the H, S and L
        /// values must fit those boxes.
        /// </summary>
        private void SetNewColor(Color cr)
        {
            bool previewUpdateFlag = m_previewUpdate;
            m_previewUpdate = false;
            m_suspendInvalidate = true;
            m_nudRed.Value = cr.R;
            m_nudGreen.Value = cr.G;
            m_nudBlue.Value = cr.B;

            // The color is converted to integer hue, saturation and lightness so the HSL boxes
            // match the RGB boxes set just above.
            RGBHSL.HSLInt hslInt = RGBHSL.RGB_to_HSLInt(cr);
            m_nudHue.Value = hslInt.H;
            m_nudSat.Value = hslInt.S;
            m_nudLum.Value = hslInt.L;
            m_color1 = cr;
            m_suspendInvalidate = false;
            // The wheel and brightness panel are updated only after m_suspendInvalidate is
            // cleared, so they repaint with the new color.
            m_pnlColorWheel.SelectedColor = cr;
            m_pnlBrightness.SelectedColor = cr;
            m_previewUpdate = previewUpdateFlag;
            UpdatePreview();
        }

        /// <summary>
        /// Only the RGB boxes are rewritten, since the HSL values are the source here. The new
        /// color is announced through OnColorChanged together with the current transparency slider
        /// value.
        /// </summary>
        private void SetNewHSLColor(int hue, int sat, int lum)
        {
            bool previewUpdateFlag = m_previewUpdate;
            m_previewUpdate = false;
            m_suspendInvalidate = true;
            // The color comes from the m_hue, m_saturation and m_luminance fields.
            Color cr = RGBHSL.HSLToRGB(m_hue, m_saturation, m_luminance);
            m_nudRed.Value = cr.R;
            m_nudGreen.Value = cr.G;
            m_nudBlue.Value = cr.B;
            m_color1 = cr;
            OnColorChanged(new ColorChangedEventArgs(cr,
                                                   m_trackBarTransparency.Value));
            m_suspendInvalidate = false;
            m_previewUpdate = previewUpdateFlag;            
            UpdatePreview();
        }

        /// <summary>
        /// Lightness is scaled by 100 and rounded onto the one-color brightness slider; a lightness
        /// of 0.5, for example, sets it to 50. TrackBar.Value throws if the result is outside the
        /// slider's range.
        /// </summary>
        private void SetBrightness(Color clr)
        {
            RGBHSL.HSL hsl = RGBHSL.RGB_to_HSL(clr);
            double dblLightness = hsl.L;
            m_trackBarOneColorBrightness.Value = aaMath.Round(dblLightness * 100);
        }

        internal void UpdatePatternLabel(String str)
        {
            m_labelPatternName.Text = str;
        }

        /// <summary>
        /// OK becomes available once a pattern is chosen, except in read-only mode.
        /// </summary>
        internal void PatternSelected()
        {
            m_btnOK.Enabled = (m_readOnly == true) ? false : true;
        }

        /// <summary>
        /// The preview checkbox is always cleared first. previewState then sets both whether
        /// real-time preview is allowed and whether the checkbox can be toggled; with false,
        /// UpdatePreview never pushes changes onto elements.
        /// </summary>
        internal void EnablePreview(bool previewState)
        {
            m_checkBoxPreview.Checked = false;
            m_realtimePreviewEnabled = previewState;
            m_checkBoxPreview.Enabled = previewState;
        }

        //Preview stuff
        internal void UpdatePreview()
        {            
            // When m_previewUpdate is false the whole method does nothing, which is what
            // SetNewColor and SetNewHSLColor rely on while they change several controls.
            if (m_previewUpdate == true)
            {
                
                // The object read here is disposed at the end of this method, so everything kept
                // by panels or elements is a clone of it.
                aaFillStyle fillStyle = FillStyle;
                

                if (fillStyle != null)
                {
                    // The new-color panel gets its own clone and is repainted.
                    m_pnlNewColor.FillStyle = fillStyle.Clone();
                    m_pnlNewColor.Invalidate();
                }
                else if (m_pnlCurrentColor != null)
                {
                    // When FillStyle is null, the current panel's style is cloned twice: once for
                    // the new-color panel and once as the local fillStyle. This lets the element
                    // push below proceed and the final dispose remain valid.
                    if (m_pnlCurrentColor.FillStyle != null)
                    {
                        m_pnlNewColor.FillStyle = m_pnlCurrentColor.FillStyle.Clone();
                        fillStyle = m_pnlCurrentColor.FillStyle.Clone();
                        m_pnlNewColor.Invalidate();
                    }
                }

                // Gradient fills also repaint the gradient preview panel and, when present,
                // refresh the variant squares.
                if (m_fillType == aaFillType.Gradient)
                {
                    m_previewPanel.Invalidate();
                    if(panelVariant != null)
                    {
                        panelVariant.UpdateVariantSquares();
                    }
                }

                // The gradient color count is read once before the loop. Fewer than 3 colors means
                // peak and falloff are applied as a bell or triangular blend; 3 or more means the
                // ColorBlend is applied instead.
                int newGradientColorCount = this.GradientColorCount;
                // Elements are changed only when real-time preview is enabled, the editor preview
                // flag is set and a fill style is available.
                if ((m_realtimePreviewEnabled == true) && (this.UpdateEditorPreview == true) && fillStyle != null)
                {
                    // The selection is gathered only on the first push and reused afterwards. Two
                    // passes are needed because the array is sized before it is filled: for three
                    // selected components of which two are aaGraphicElement, the array has length
                    // 2. If either service is missing, the list stays null and nothing is pushed.
                    if (selectedElementList == null)
                    {
                        int selectedElementCount = 0;
                        //Code to update the selected element list
                        if (m_selectionService != null && m_changeService != null)
                        {
                            //Object selection changed
                            ICollection objectList = m_selectionService.GetSelectedComponents();

                            foreach (object obj in objectList)
                            {
                                if (obj != null && obj is aaGraphicElement)
                                {
                                    selectedElementCount++;
                                }
                            }

                            selectedElementList = new aaGraphicElement[selectedElementCount];

                            int i = 0;
                            foreach (object obj in objectList)
                            {
                                if (obj != null && obj is aaGraphicElement)
                                {
                                    selectedElementList[i] = obj as aaGraphicElement;
                                    i++;
                                }
                            }
                        }
                    }
                    // Every element change below happens between SuspendPropertyChangeEvents and
                    // the ResumePropertyChangeEvents call at the end of this block.
                    if (selectedElementList != null)
                    {
                        //This is where the changes will be pushed to the runtime object
                        m_changeService.SuspendPropertyChangeEvents();

                        //Save the previous fil style of the element to use it in canceling
                        if (m_firstPreviewCompleted == false)
                        {
                            // Values are recorded in selection order, but only for elements that
                            // have the targeted property. The saved lists can therefore be shorter
                            // than selectedElementList, and their positions need not match it.
                            foreach (aaGraphicElement element in selectedElementList)
                            {
                                if (m_showColorOnly == true)
                                {
                                    if (m_solidColorChangeType == aaSolidColorChangeType.FillStyleColor)
                                    {
                                        aaFillStyleData fillStyleData = element.FillStyleData;
                                        if (fillStyleData != null && fillStyleData.FillStyle != null)
                                        {
                                            aaFillStyle localFillStyle = fillStyleData.FillStyle;

                                            // The slot rule is the same as in the write loop
                                            // further down: 1 gives Color1, 2 gives Color2 and any
                                            // other number gives Color3.
                                            if (m_colorNumber == 1)
                                            {
                                                m_originalColorList.Add(localFillStyle.Color1);
                                            }
                                            else if (m_colorNumber == 2)
                                            {
                                                m_originalColorList.Add(localFillStyle.Color2);
                                            }
                                            else
                                            {
                                                m_originalColorList.Add(localFillStyle.Color3);
                                            }
                                        }
                                    }
                                    else if (m_solidColorChangeType == aaSolidColorChangeType.UnfilledStyleColor)
                                    {
                                        aaFillStyleData fillStyleData = element.FillStyleData;
                                        if (fillStyleData != null && fillStyleData.UnfilledStyle != null)
                                        {
                                            aaFillStyle unfilledStyle = fillStyleData.UnfilledStyle;

                                            if (m_colorNumber == 1)
                                            {
                                                m_originalColorList.Add(unfilledStyle.Color1);
                                            }
                                            else if (m_colorNumber == 2)
                                            {
                                                m_originalColorList.Add(unfilledStyle.Color2);
                                            }
                                            else
                                            {
                                                m_originalColorList.Add(unfilledStyle.Color3);
                                            }
                                        }
                                    }
                                    else if (m_solidColorChangeType == aaSolidColorChangeType.TextStyleColor)
                                    {
                                        aaTextStyleData aatextStyleData = element.TextStyleData;
                                        if (aatextStyleData != null && aatextStyleData.TextStyle != null)
                                        {
                                            if (m_colorNumber == 1)
                                            {
                                                m_originalColorList.Add(aatextStyleData.TextStyle.Color1);
                                            }
                                            else if (m_colorNumber == 2)
                                            {
                                                m_originalColorList.Add(aatextStyleData.TextStyle.Color2);
                                            }
                                            else
                                            {
                                                m_originalColorList.Add(aatextStyleData.TextStyle.Color3);
                                            }
                                        }
                                    }
                                    else if (m_solidColorChangeType == aaSolidColorChangeType.LineStyleColor)
                                    {
                                        aaLineStyleData aalineStyleData = element.LineStyleData;
                                        if (aalineStyleData != null)
                                        {
                                            aaFillStyle lineColor = aalineStyleData.LineColor;
                                            if (lineColor != null)
                                            {
                                                if (m_colorNumber == 1)
                                                {
                                                    m_originalColorList.Add(lineColor.Color1);
                                                }
                                                else if (m_colorNumber == 2)
                                                {
                                                    m_originalColorList.Add(lineColor.Color2);
                                                }
                                                else
                                                {
                                                    m_originalColorList.Add(lineColor.Color3);
                                                }
                                            }
                                        }
                                    }
                                    else if (m_solidColorChangeType == aaSolidColorChangeType.ImageTransparentColor)
                                    {
                                        // Image entries add to two lists in step: the transparent
                                        // color and whether the image had one. Their indexes match
                                        // each other, but elements that are not images add to
                                        // neither list.
                                        if (element is aaImage)
                                        {
                                            m_originalColorList.Add((element as aaImage).TransparentColor);
                                            m_originalHasTransparentColorList.Add((element as aaImage).HasTransparentColor);
                                        }
                                    }
                                    else if (m_solidColorChangeType == aaSolidColorChangeType.TrailingTextColor)
                                    {
                                        // Only calendar controls contribute to the three calendar
                                        // color kinds; other elements in the selection are
                                        // skipped.
                                        if (element is aaCommonControls.aaCalendarControl)
                                        {
                                            m_originalColorList.Add((element as aaCommonControls.aaCalendarControl).TrailingTextColor);
                                        }
                                    }
                                    else if (m_solidColorChangeType == aaSolidColorChangeType.TitleTextColor)
                                    {
                                        if (element is aaCommonControls.aaCalendarControl)
                                        {
                                            m_originalColorList.Add((element as aaCommonControls.aaCalendarControl).TitleTextColor);
                                        }
                                    }
                                    else if (m_solidColorChangeType == aaSolidColorChangeType.TitleFillColor)
                                    {
                                        if (element is aaCommonControls.aaCalendarControl)
                                        {
                                            m_originalColorList.Add((element as aaCommonControls.aaCalendarControl).TitleFillColor);
                                        }
                                    }
                                }
                                else
                                {
                                    // In style mode, whole styles are recorded as clones, which
                                    // are separate objects from the live styles that the preview
                                    // then edits or replaces.
                                    if (m_fillStyleChangeType == aaFillStyleChangeType.Fill)
                                    {
                                        aaFillStyleData fillStyleData = element.FillStyleData;
                                        if (fillStyleData != null)
                                        {
                                            aaFillStyle localFillStyle = fillStyleData.FillStyle;

                                            if (localFillStyle != null)
                                            {
                                                if (m_firstPreviewCompleted == false)
                                                    m_originalFillStyleList.Add(localFillStyle.Clone());
                                            }
                                        }
                                    }
                                    else if (m_fillStyleChangeType == aaFillStyleChangeType.Unfill)
                                    {
                                        aaFillStyleData fillStyleData = element.FillStyleData;
                                        if (fillStyleData != null)
                                        {
                                            aaFillStyle unfilledStyle = fillStyleData.UnfilledStyle;

                                            if (unfilledStyle != null)
                                            {
                                                if (m_firstPreviewCompleted == false)
                                                    m_originalFillStyleList.Add(unfilledStyle.Clone());
                                            }
                                        }
                                    }
                                    else if (m_fillStyleChangeType == aaFillStyleChangeType.Text)
                                    {
                                        aaTextStyleData textStyleData = element.TextStyleData;
                                        if (textStyleData != null)
                                        {
                                            if (textStyleData.TextStyle != null)
                                            {
                                                if (m_firstPreviewCompleted == false)
                                                    m_originalFillStyleList.Add(textStyleData.TextStyle.Clone());
                                            }
                                        }
                                    }
                                    else if (m_fillStyleChangeType == aaFillStyleChangeType.Line)
                                    {
                                        aaLineStyleData lineStyleData = element.LineStyleData;
                                        if (lineStyleData != null)
                                        {
                                            aaFillStyle lineColor = lineStyleData.LineColor;
                                            if(lineColor != null)
                                            {
                                                // Line colors are recorded as clones, like the other
                                                // style kinds.
                                                m_originalFillStyleList.Add(lineColor.Clone());
                                            }
                                        }
                                    }
                                }
                            }
                            // Once the flag is set, later pushes skip recording, so the saved
                            // values always describe the elements as they were before the first
                            // preview.
                            if (m_firstPreviewCompleted == false)
                                m_firstPreviewCompleted = true;
                        }

                        if (m_showColorOnly == true)
                        {
                            // NewColor is read once and written to every element, always into the
                            // slot chosen by m_colorNumber.
                            Color newColor = this.NewColor;
                            foreach (aaGraphicElement element in selectedElementList)
                            {
                                if (m_solidColorChangeType == aaSolidColorChangeType.FillStyleColor)
                                {
                                    aaFillStyleData fillStyleData = element.FillStyleData;
                                    if (fillStyleData != null)
                                    {
                                        aaFillStyle localFillStyle = fillStyleData.FillStyle;

                                        if (localFillStyle != null)
                                        {
                                            if (m_colorNumber == 1)
                                            {
                                                localFillStyle.Color1 = newColor;
                                            }
                                            else if (m_colorNumber == 2)
                                            {
                                                localFillStyle.Color2 = newColor;
                                            }
                                            else
                                            {
                                                localFillStyle.Color3 = newColor;
                                            }
                                        }
                                    }
                                }
                                else if (m_solidColorChangeType == aaSolidColorChangeType.UnfilledStyleColor)
                                {
                                    aaFillStyleData fillStyleData = element.FillStyleData;
                                    if (fillStyleData != null)
                                    {
                                        aaFillStyle unfilledStyle = fillStyleData.UnfilledStyle;

                                        if (unfilledStyle != null)
                                        {
                                            if (m_colorNumber == 1)
                                            {
                                                unfilledStyle.Color1 = newColor;
                                            }
                                            else if (m_colorNumber == 2)
                                            {
                                                unfilledStyle.Color2 = newColor;
                                            }
                                            else
                                            {
                                                unfilledStyle.Color3 = newColor;
                                            }
                                        }
                                    }
                                }
                                else if (m_solidColorChangeType == aaSolidColorChangeType.TextStyleColor)
                                {
                                    aaTextStyleData aatextStyleData = element.TextStyleData;
                                    if (aatextStyleData != null)
                                    {
                                        if (aatextStyleData.TextStyle != null)
                                        {
                                            if (m_colorNumber == 1)
                                            {
                                                aatextStyleData.TextStyle.Color1 = newColor;
                                            }
                                            else if (m_colorNumber == 2)
                                            {
                                                aatextStyleData.TextStyle.Color2 = newColor;
                                            }
                                            else
                                            {
                                                aatextStyleData.TextStyle.Color3 = newColor;
                                            }
                                        }
                                    }
                                }
                                else if (m_solidColorChangeType == aaSolidColorChangeType.LineStyleColor)
                                {
                                    aaLineStyleData aalineStyleData = element.LineStyleData;
                                    if (aalineStyleData != null)
                                    {
                                        aaFillStyle lineColor = aalineStyleData.LineColor;
                                        if (lineColor != null)
                                        {
                                            if (m_colorNumber == 1)
                                            {
                                                lineColor.Color1 = newColor;
                                            }
                                            else if (m_colorNumber == 2)
                                            {
                                                lineColor.Color2 = newColor;
                                            }
                                            else
                                            {
                                                lineColor.Color3 = newColor;
                                            }
                                        }
                                    }
                                }
                                else if (m_solidColorChangeType == aaSolidColorChangeType.ImageTransparentColor)
                                {
                                    // HasTransparentColor is switched on before the color is set,
                                    // so an image that had no transparent color gains one during
                                    // preview.
                                    if (element is aaImage)
                                    {
                                        (element as aaImage).HasTransparentColor = true;
                                        (element as aaImage).TransparentColor = newColor;
                                    }
                                }
                                else if (m_solidColorChangeType == aaSolidColorChangeType.TrailingTextColor)
                                {
                                    if (element is aaCommonControls.aaCalendarControl)
                                    {
                                        aaCommonControls.aaCalendarControl calendar = (element as aaCommonControls.aaCalendarControl);
                                        if (calendar != null)
                                        {
                                            calendar.TrailingTextColor = newColor;
                                        }
                                    }
                                }
                                else if (m_solidColorChangeType == aaSolidColorChangeType.TitleTextColor)
                                {
                                    if (element is aaCommonControls.aaCalendarControl)
                                    {
                                        aaCommonControls.aaCalendarControl calendar = (element as aaCommonControls.aaCalendarControl);
                                        if (calendar != null)
                                        {
                                            calendar.TitleTextColor = newColor;
                                        }
                                    }
                                }
                                else if (m_solidColorChangeType == aaSolidColorChangeType.TitleFillColor)
                                {
                                    if (element is aaCommonControls.aaCalendarControl)
                                    {
                                        aaCommonControls.aaCalendarControl calendar = (element as aaCommonControls.aaCalendarControl);
                                        if (calendar != null)
                                        {
                                            calendar.TitleFillColor = newColor;
                                        }
                                    }
                                }
                                // Each element is invalidated so it repaints with the previewed
                                // color.
                                element.Invalidate();
                            }
                        }
                        else
                        {
                            foreach (aaGraphicElement element in selectedElementList)
                            {
                                // When a gradient parameter changed, the element's current brush
                                // is adjusted in place rather than replacing its style. Without a
                                // gradient change, or for non-gradient fills, the else branch
                                // swaps in a clone of the whole style.
                                if (m_fillType == aaFillType.Gradient && (m_gradientChange != aaGradientChangeType.None))
                                {
                                    System.Drawing.Brush brush = null;
                                    // The brush is taken from the property matching the change
                                    // type. Only the line brush is cloned; it is handed back
                                    // through UpdatePenBrush below, while the other brushes are
                                    // edited as returned.
                                    if (m_fillStyleChangeType == aaFillStyleChangeType.Fill &&
                                        element.FillStyleData != null)
                                    {
                                        brush = element.FillBrush;
                                    }
                                    else if (m_fillStyleChangeType == aaFillStyleChangeType.Unfill &&
                                        element.FillStyleData != null)
                                    {
                                        brush = element.UnfillBrush;
                                    }
                                    else if (m_fillStyleChangeType == aaFillStyleChangeType.Text &&
                                        element.TextStyleData != null)
                                    {
                                        brush = element.TextBrush;
                                    }
                                    else if (m_fillStyleChangeType == aaFillStyleChangeType.Line &&
                                        element.LineBrush != null)
                                    {
                                        brush = element.LineBrush.Clone() as System.Drawing.Brush;
                                    }

                                    if (brush != null && m_gradientFill != null)
                                    {
                                        if ((m_gradientChange == aaGradientChangeType.PeakPosition) ||
                                            (m_gradientChange == aaGradientChangeType.FallOffRate))
                                        {
                                            // For fewer than 3 colors, peak and falloff set a
                                            // sigma bell or triangular blend on the brush,
                                            // according to the gradient shape. GDI+ expects both
                                            // values between 0 and 1 and rejects others.
                                            // Connectors also receive the falloff rate directly.
                                            if ((newGradientColorCount < 3))
                                            {
                                                float peakPosition = m_gradientFill.PeakPosition;
                                                float fallOffRate = m_gradientFill.FallOffRate;
                                                //defect id:1203038 connectors rate related to lilnear gradient
                                                if (element is aaConnector)
                                                {
                                                    aaConnector cnt = element as aaConnector;
                                                    cnt.FallOffRate = fallOffRate;
                                                }
                                                if (m_gradientFill.GradientShape == aaGradientShape.Bell)
                                                {
                                                    if (brush is PathGradientBrush)
                                                    {
                                                        (brush as PathGradientBrush).SetSigmaBellShape(peakPosition, fallOffRate);
                                                    }
                                                    else if (brush is LinearGradientBrush)
                                                    {
                                                        (brush as LinearGradientBrush).SetSigmaBellShape(peakPosition, fallOffRate);
                                                    }
                                                }
                                                else
                                                {
                                                    if (brush is PathGradientBrush)
                                                    {
                                                        (brush as PathGradientBrush).SetBlendTriangularShape(peakPosition, fallOffRate);
                                                    }
                                                    else if (brush is LinearGradientBrush)
                                                    {
                                                        (brush as LinearGradientBrush).SetBlendTriangularShape(peakPosition, fallOffRate);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (brush is PathGradientBrush)
                                                {
                                                    (brush as PathGradientBrush).InterpolationColors = m_gradientFill.ColorBlend;
                                                }
                                                else if (brush is LinearGradientBrush)
                                                {
                                                    (brush as LinearGradientBrush).InterpolationColors = m_gradientFill.ColorBlend;
                                                }
                                            }
                                        }
                                        else if (m_gradientChange == aaGradientChangeType.CenterPoint)
                                        {
                                            // The center is the rectangle's midpoint plus an
                                            // offset scaled by its size. For X = 10 and Width =
                                            // 100 (Right = 110) with CenterPoint.X = 0.25, the
                                            // result is (10 + 110) / 2 + 0.25 * 100 = 85.
                                            // Point-based gradients ask GetGradientRect for their
                                            // own rectangle.
                                            aaRectangleStruct gradientRect = element.GetGradientRect(m_gradientFill.GradientType == aaGradientType.PointBased);
                                            if (brush is PathGradientBrush)
                                            {
                                                (brush as PathGradientBrush).CenterPoint = new PointF((gradientRect.X + gradientRect.Right) / 2f + m_gradientFill.CenterPoint.X * gradientRect.Width,
                                                (gradientRect.Y + gradientRect.Bottom) / 2f + m_gradientFill.CenterPoint.Y * gradientRect.Height);
                                            }
                                        }
                                        else if (m_gradientChange == aaGradientChangeType.FocusScale)
                                        {
                                            // Focus scales exist only on path gradient brushes, so
                                            // linear brushes are left unchanged for this change
                                            // type.
                                            if (brush is PathGradientBrush)
                                            {
                                                (brush as PathGradientBrush).FocusScales = m_gradientFill.FocusScale;
                                            }
                                        }
                                        else if (m_gradientChange == aaGradientChangeType.GammaCorrection)
                                        {
                                            // Gamma correction is a linear gradient brush
                                            // property, so path brushes are left unchanged.
                                            if (brush is LinearGradientBrush)
                                            {
                                                (brush as LinearGradientBrush).GammaCorrection = m_gradientFill.GammaCorrection;
                                            }
                                        }
                                    }

                                    // Only the cloned line brush is written back through
                                    // UpdatePenBrush; the other brushes were already edited
                                    // directly.
                                    if (m_fillStyleChangeType == aaFillStyleChangeType.Line &&
                                        element.LineStyleData != null && brush != null)
                                    {
                                            element.UpdatePenBrush(brush);
                                    }
                                }
                                else
                                {
                                    // Each element receives its own clone, because the local fill
                                    // style is disposed at the end of this method. A line style is
                                    // replaced only if it already has a LineColor.
                                    if (m_fillStyleChangeType == aaFillStyleChangeType.Fill)
                                    {
                                        aaFillStyleData fillStyleData = element.FillStyleData;
                                        if (fillStyleData != null)
                                        {
                                            fillStyleData.FillStyle = fillStyle.Clone();
                                        }
                                    }
                                    else if (m_fillStyleChangeType == aaFillStyleChangeType.Unfill)
                                    {
                                        aaFillStyleData fillStyleData = element.FillStyleData;
                                        if (fillStyleData != null)
                                        {
                                            fillStyleData.UnfilledStyle = fillStyle.Clone();
                                        }
                                    }
                                    else if (m_fillStyleChangeType == aaFillStyleChangeType.Text)
                                    {
                                        aaTextStyleData textStyleData = element.TextStyleData;
                                        if (textStyleData != null)
                                        {
                                            textStyleData.TextStyle = fillStyle.Clone();
                                        }
                                    }
                                    else if (m_fillStyleChangeType == aaFillStyleChangeType.Line)
                                    {
                                        aaLineStyleData lineStyleData = element.LineStyleData;
                                        if (lineStyleData != null)
                                        {
                                            if (lineStyleData.LineColor != null)
                                            {
                                                lineStyleData.LineColor = fillStyle.Clone();
                                            }
                                        }
                                    }
                                }
                                // Each element is invalidated so the replaced or adjusted style is
                                // repainted.
                                element.Invalidate();
                            }
                        }

                        // Change events resume after every selected element has been updated.
                        m_changeService.ResumePropertyChangeEvents();
                    }
                }

                // The local fill style is disposed whichever way it was obtained, since the panels
                // and elements hold only clones of it.
                if (fillStyle != null)
                {
                    fillStyle.Dispose();
                    fillStyle = null;
                }
            }
        }
        #endregion
    }
}
