/*
 * Translates between an aaFillStyle and the dialog's controls. The FillStyle getter builds a new
 * style from the current fill type, a cached gradient, texture or pattern fill, and the
 * transparency track bar. Its setter does the reverse: it clones the incoming fill into a private
 * field, disposes the previous one, selects the matching tab and loads the controls. Gradient and
 * pattern colour properties write the same m_color1 and m_color2 fields, so the last one set wins.
 * The setter then records the transparency and tab as the baseline values.
 */
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// Provides mechanism for user to select a fill-style.
    /// </summary>
    public partial class aaFillStyleSelectionDialog : Form
    {
        internal aaFillStyle FillStyle
        {
            get
            {
                aaFillStyle fillStyle = null;

                // Returns null when the fill type matches no case, or when the cached fill for the
                // selected type is null.
                switch (m_fillType)
                {
                    case aaFillType.SolidFill:

                        // The temporary aaColor is disposed once the style has been built, so the
                        // dialog keeps no reference to it.
                        aaColor color = new aaColor(m_color1);

                        if (color != null)
                        {
                            fillStyle = new aaFillStyle(
                                            color,
                                            m_trackBarTransparency.Value);

                            color.Dispose();
                        }
                        break;

                    case aaFillType.GradientFill:

                        if (m_gradientFill != null)
                        {
                            // The slider value is written into the cached fill itself before it is
                            // wrapped. The current slider always overrides the fill's stored
                            // transparency, and the cast assumes the track bar's range fits in 0
                            // to 255.
                            m_gradientFill.Transparency = (byte)m_trackBarTransparency.Value;
                            fillStyle = new aaFillStyle(m_gradientFill);
                        }
                        break;

                    case aaFillType.TextureFill:

                        if (m_textureFill != null)
                        {
                            m_textureFill.Transparency = (byte)m_trackBarTransparency.Value;
                            fillStyle = new aaFillStyle(m_textureFill);
                        }
                        break;

                    case aaFillType.PatternFill:
                        if (m_patternFill != null)
                        {
                            m_patternFill.Transparency = (byte)m_trackBarTransparency.Value;
                            fillStyle = new aaFillStyle(m_patternFill);
                        }
                        break;

                    case aaFillType.NoFill:
                        // No fill needs no cached data, only the type.
                        fillStyle = new aaFillStyle (aaFillType.NoFill); 
                        break;
                }

                return fillStyle;
            }

            set
            {
                // A null value changes nothing, including the stored baseline transparency and
                // tab.
                if (value == null)
                {
                    return;
                }

                // The type is stored before the sub-fill is checked. If the matching sub-fill is
                // null, the type changes but the controls and cached fill keep their old contents.
                m_fillType = value.FillType;

                switch (m_fillType)
                {
                    case aaFillType.SolidFill:

                        aaSolidFill solidFill = value.SolidFill;

                        if (solidFill != null)
                        {
                            // The flag is raised only while the tab index changes, so tab-change
                            // handling that reads it can tell this is a programmatic change.
                            m_suspendTabUpdate = true;
                            m_tabControl1.SelectedIndex = StyleSelectionTabIndexForSolid;
                            m_suspendTabUpdate = false;
                            // The track bar and the numeric box get the same value, so the two
                            // transparency controls agree.
                            m_trackBarTransparency.Value = solidFill.Transparency;
                            m_nudTransparency.Value = solidFill.Transparency;
                            m_rbOneColor.Checked = true;
                            m_color1 = solidFill.Color.RGBAColor;
                        }
                        break;

                    case aaFillType.GradientFill:

                        if (value.GradientFill != null)
                        {
                            // m_uiUpdate stays false while the gradient controls are loaded and is
                            // set back to true once the tab is selected.
                            m_uiUpdate = false;

                            // The previous copy is disposed before it is replaced. Cloning keeps
                            // the caller's fill apart from the getter's later transparency writes.
                            if (m_gradientFill != null)
                            {
                                m_gradientFill.Dispose();
                                m_gradientFill = null;
                            }

                            m_gradientFill = value.GradientFill.Clone() as aaGradientFill;

                            if (m_gradientFill != null)
                            { 
                                GraphicLibrary.aaGradientStop[] gradientStops = m_gradientFill.GradientStops;

                                switch (m_gradientFill.GradientType)
                                {
                                    case aaGradientType.RadialCenter:
                                        m_rbRadial.Checked = true;
                                        break;
                                    case aaGradientType.PointBased:
                                        m_rbPointBased.Checked = true;
                                        break;
                                    case aaGradientType.Horizontal:
                                        m_rbHorizontal.Checked = true;
                                        break;
                                    case aaGradientType.Vertical:
                                        m_rbVertical.Checked = true;
                                        break;
                                    case aaGradientType.Custom:
                                        m_rbCustom.Checked = true;
                                        break;
                                }

                                // With three or more stops, the first three colours load and Three
                                // Colours is chosen. With exactly two, OneColorOption picks
                                // between One Colour and Two Colours. With fewer than two stops,
                                // the colour radios are left as they were.
                                if ((gradientStops != null) && (gradientStops.Length > 1))
                                {
                                    // The GradientColor1 setter also overwrites m_color1, so
                                    // loading a gradient changes the colour a later solid fill
                                    // would use.
                                    GradientColor1 = gradientStops[0].Color.RGBAColor;
                                    GradientColor2 = gradientStops[1].Color.RGBAColor;
                                    if (gradientStops.Length > 2)
                                    {
                                        GradientColor3 = gradientStops[2].Color.RGBAColor;
                                        m_rbThreeColors.Checked = true;
                                    }
                                    else if (m_gradientFill.OneColorOption)
                                    {
                                        m_rbOneColor.Checked = true;
                                        // In one-colour mode the brightness is derived from the
                                        // second stop's colour.
                                        SetBrightness(m_gradientColor2.Color);
                                    }
                                    else
                                    {
                                        m_rbTwoColors.Checked = true;
                                    }
                                }
                                m_trackBarTransparency.Value = m_gradientFill.Transparency;
                                m_nudTransparency.Value = m_gradientFill.Transparency;
                            }

                            // The gradient controls are refreshed only after the type radio, the
                            // colours and the transparency are all in place.
                            UpdateGradientUI();

                            panelVariant.SelectVariant(m_gradientFill.GradientVariant);
                            panelVariant.UpdateVariantSquares();

                            m_suspendTabUpdate = true;
                            m_tabControl1.SelectedIndex = StyleSelectionTabIndexForGradient;
                            m_suspendTabUpdate = false;

                            m_uiUpdate = true;
                        }
                        break;

                    case aaFillType.TextureFill:

                        if (value.TextureFill != null)
                        {
                            if (m_textureFill != null)
                            {
                                m_textureFill.Dispose();
                                m_textureFill = null;
                            }

                            m_textureFill = value.TextureFill.Clone() as aaTextureFill;

                            if (m_textureFill != null)
                            {

                                m_suspendTabUpdate = true;
                                m_tabControl1.SelectedIndex = StyleSelectionTabIndexForTexture;
                                m_suspendTabUpdate = false;
                                m_trackBarTransparency.Value = m_textureFill.Transparency;
                                m_nudTransparency.Value = m_textureFill.Transparency;
                                // Marks that the texture was loaded from an existing fill.
                                m_textureMapConfigured = true;

                                 // Any wrap mode other than Tile is shown as Stretch.
                                 if (m_textureFill.WrapMode == aaWrapMode.Tile)
                                 {
                                     m_rbTile.Checked = true;
                                 }
                                 else
                                 {
                                     m_rbStretch.Checked = true;
                                 }
                            }
                        }
                        break;

                    case aaFillType.PatternFill:

                        if (value.PatternFill != null)
                        {
                            if (m_patternFill != null)
                            {
                                m_patternFill.Dispose();
                                m_patternFill = null;
                            }

                            m_patternFill = value.PatternFill.Clone() as aaPatternFill;

                            if (m_patternFill != null)
                            {
                                m_suspendTabUpdate = true;
                                m_tabControl1.SelectedIndex = StyleSelectionTabIndexForPattern;
                                m_suspendTabUpdate = false;
                                // These setters also overwrite m_color2 and m_color1, which the
                                // gradient colours share.
                                PatternBackColor = m_patternFill.BackColor.RGBAColor;
                                PatternForeColor = m_patternFill.ForeColor.RGBAColor;

                                m_patternPanel.UpdatePatternSquares();

                                m_trackBarTransparency.Value = m_patternFill.Transparency;
                                m_nudTransparency.Value = m_patternFill.Transparency;

                                if (m_patternPanel != null)
                                {
                                    m_patternPanel.SetSelectedPattern(m_patternFill.PatternType);
                                }
                            }
                        }
                        break;

                    case aaFillType.NoFill:

                        // Here the tab changes without the suspend flag, so tab-change handling
                        // runs as if the user had clicked it.
                        m_tabControl1.SelectedIndex = StyleSelectionTabIndexForNoFill;
                        break;
                }

                // The baseline is taken after everything has loaded, so it reflects the incoming
                // style. For no fill, it is whatever the track bar already held.
                m_originalTransparency = m_trackBarTransparency.Value;
                m_originalTabIndex = m_tabControl1.SelectedIndex;
            }
        }

        public bool OneColorGradient
        {
            get { return m_rbOneColor.Checked; }
        }

        /// <summary>
        /// Returns 3 only when Three Colours is checked. One-colour mode still reports 2, because
        /// it is built from two stops.
        /// </summary>
        public int GradientColorCount
        {
            get
            {
                if (m_rbThreeColors.Checked)
                {
                    return 3;
                }
            
                return 2;
            }
        }

        /// <summary>
        /// Returns m_color1, which GradientColor1 and PatternForeColor also write, so it holds
        /// whichever of these was set last.
        /// </summary>
        public Color NewColor
        {
            get { return m_color1; }
        }

        public Color GradientColor1
        {
            get { return m_gradientColor1.Color; }

            set 
            { 
                // The colour swatch and m_color1 are updated together, so the solid-fill path sees
                // the same colour.
                m_gradientColor1.Color = value;
                m_color1 = value;
            }
        }

        public Color BrightnessGradientColor
        {
            get { return m_brightnessGradientColor; }
        }

        public Color GradientColor2
        {
            get { return m_gradientColor2.Color; }

            set 
            { 
                // m_color2 is also written by PatternBackColor.
                m_gradientColor2.Color = value;
                m_color2 = value;
            }
        }

        public Color GradientColor3
        {
            get { return m_gradientColor3.Color; }

            set 
            { 
                m_gradientColor3.Color = value;
                // Only the three-colour gradient writes m_color3.
                m_color3 = value;
            }
        }

        /// <summary>
        /// The getter returns the dialog's own instance, not a copy, so callers see later
        /// transparency writes made by FillStyle.
        /// </summary>
        public aaPatternFill PatternFill
        {
            get 
            { 
                return m_patternFill; 
            }

            set
            {
                if (m_patternFill != null)
                {
                    m_patternFill.Dispose();
                    m_patternFill = null;
                }

                // value must not be null; a private clone is stored, and the old one is disposed
                // first.
                m_patternFill = value.Clone() as aaPatternFill;
            }
        }

        public aaGradientFill GradientFill
        {
            get { return m_gradientFill; }

            set
            {
                if (m_gradientFill != null)
                {
                    m_gradientFill.Dispose();
                    m_gradientFill = null;
                }

                // As with PatternFill, the incoming gradient is cloned so the caller's instance is
                // never disposed or changed here.
                m_gradientFill = value.Clone() as aaGradientFill;
            }
        }

        public aaTextureFill TextureFill
        {
            get { return m_textureFill; }

            set
            {
                if (m_textureFill != null)
                {
                    m_textureFill.Dispose();
                    m_textureFill = null;
                }

                // The previous texture is disposed before the clone replaces it, so only one
                // cached texture is held at a time.
                m_textureFill = value.Clone() as aaTextureFill;
            }
        }

        public Color PatternForeColor
        {
            get { return m_patternForeColor.Color; }

            set
            {
                m_patternForeColor.Color = value;
                // The swatch and m_color1 change together, so NewColor afterwards returns the
                // pattern foreground colour.
                m_color1 = value;
            }
        }

        public Color PatternBackColor
        {
            get { return m_patternBackColor.Color; }

            set
            {
                m_patternBackColor.Color = value;
                // The background colour shares m_color2 with the second gradient colour.
                m_color2 = value;
            }
        }

        /// <summary>
        /// Reads the slider directly, so it reflects unconfirmed changes, unlike the baseline
        /// captured by the FillStyle setter.
        /// </summary>
        public int Transparency
        {
            get { return m_trackBarTransparency.Value; }
        }
    }
}
