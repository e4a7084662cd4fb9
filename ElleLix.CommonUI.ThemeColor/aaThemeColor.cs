/*
 * Maps each interface part to a Windows Forms system color and hands out one shared provider per
 * process. ThemeColorProvider creates that provider on first use under a lock on the type. The
 * static GetColor goes through it to the explicit interface method, which reads the dictionary
 * that Load fills. Load runs in the constructor and again on OnThemeChanged, so colors read from
 * SystemColors stay as they are until a caller reports a theme change.
 */
namespace ElleLix.CommonUI.ThemeColor
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The theme colors, taken from the system colors: backgrounds from the control and window
    /// colors, borders and lines from the dark control color, selections from the highlight color.
    /// OnThemeChanged reads the system colors again.
    /// </summary>
    public class aaThemeColor : IThemeColor
    {
        private static aaThemeColor s_provider;
        /// <summary>
        /// Refilled in place by Load; each part holds the color of the last Set call that named it.
        /// </summary>
        private readonly Dictionary<EUserInterfacePart, Color> m_colors = new Dictionary<EUserInterfacePart, Color>();

        public aaThemeColor()
        {
            Load();
        }

        /// <summary>
        /// The theme color provider of the process.
        /// </summary>
        public static IThemeColor ThemeColorProvider
        {
            get
            {
                // The lock makes concurrent first callers share a single instance instead of each
                // creating one.
                lock (typeof(aaThemeColor))
                {
                    if (s_provider == null)
                        s_provider = new aaThemeColor();
                    return s_provider;
                }
            }
        }

        /// <summary>
        /// The color of a part in the current theme.
        /// </summary>
        public static Color GetColor(EUserInterfacePart part)
        {
            return ThemeColorProvider.GetColor(part);
        }

        Color IThemeColor.GetColor(EUserInterfacePart part)
        {
            Color color;
            // A part with no entry, such as an integer cast to the enum outside its range, gets
            // SystemColors.Control instead of throwing.
            return m_colors.TryGetValue(part, out color) ? color : SystemColors.Control;
        }

        public void OnThemeChanged()
        {
            Load();
        }

        public bool IsApplicationThemed()
        {
            // Reports the Windows Forms visual-style state; it does not depend on m_colors.
            return Application.RenderWithVisualStyles;
        }

        private void Load()
        {
            // Clearing first means a part left out of every Set call after a reload falls back to
            // Control rather than keeping its old color.
            m_colors.Clear();
            Set(SystemColors.Window, EUserInterfacePart.AnimationListBackGround, EUserInterfacePart.ControlBackColor, EUserInterfacePart.FormBoxFill,
                EUserInterfacePart.ggGIConnectionPropertiesBackColor, EUserInterfacePart.aaMenuBackGround, EUserInterfacePart.ColorPicker1,
                EUserInterfacePart.GradientTopColor, EUserInterfacePart.GradientStart, EUserInterfacePart.ggScriptEditUiDownLightColor,
                EUserInterfacePart.DialogBackColor1, EUserInterfacePart.aaUserInputDialogBackGround1, EUserInterfacePart.PartFigureCornerBackground,
                EUserInterfacePart.TitleBackGround);
            Set(SystemColors.Control, EUserInterfacePart.Control, EUserInterfacePart.ToolStrip, EUserInterfacePart.ToolBarBackgroundBottom,
                EUserInterfacePart.GalaxyBrowserToolbarBackground, EUserInterfacePart.GalaxyBrowserToolbarBackgroundGradient,
                EUserInterfacePart.GradientBottomColor, EUserInterfacePart.GradientEnd, EUserInterfacePart.ggScriptEditUiDownColor,
                EUserInterfacePart.DialogBackColor2, EUserInterfacePart.aaUserInputDialogBackGround2, EUserInterfacePart.PartFigureCornerBackgroundEnd,
                EUserInterfacePart.TitleBackGround2, EUserInterfacePart.ColorPicker2);
            Set(SystemColors.ControlDark, EUserInterfacePart.ControlBorderColor, EUserInterfacePart.FormLine, EUserInterfacePart.GalaxyBrowserWindowBorder,
                EUserInterfacePart.MalcolmBoarder, EUserInterfacePart.PanelBorderGeneral, EUserInterfacePart.PanelBorderGeneralEnd,
                EUserInterfacePart.aaMenu, EUserInterfacePart.ggGIConnectionPropertiesBorderColor);
            Set(SystemColors.Highlight, EUserInterfacePart.ControlSelected, EUserInterfacePart.MenuItemSelected, EUserInterfacePart.TextSelected,
                EUserInterfacePart.UserCtrlSelected, EUserInterfacePart.BHReferencedObjectElementX, EUserInterfacePart.BHReferencedObjectElementY,
                EUserInterfacePart.BHCurrentTreeLocationBrush, EUserInterfacePart.BHSelectedLine);
            // The two font colors pair with the Highlight selections above: HighlightText for the
            // selected item and ControlText when it is inactive.
            Set(SystemColors.HighlightText, EUserInterfacePart.BHSelectedItemFontColor);
            Set(SystemColors.ControlText, EUserInterfacePart.BHSelectedItemFontColorInactive);
        }

        /// <summary>
        /// When two calls name the same part, the later one wins; an empty parts list sets nothing.
        /// </summary>
        private void Set(Color color, params EUserInterfacePart[] parts)
        {
            foreach (EUserInterfacePart part in parts)
                m_colors[part] = color;
        }
    }
}
