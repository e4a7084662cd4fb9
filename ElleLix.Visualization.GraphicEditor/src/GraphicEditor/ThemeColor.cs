using System;
using System.Drawing;

namespace ElleLix.Visualization.GraphicEditor
{
    using CommonThemeColor = ElleLix.CommonUI.ThemeColor;

    /// <summary>
    /// This class defines GraphicEditor theme colors base on the
    /// aaCommonUITheme.dll and provides fallback colors when  
    /// aaCommonUITheme.dll is not availabe.
    /// </summary>
    /// <remarks>
    /// This class is not suposed to be instantiated.
    /// </remarks>
    public sealed class ThemeColor
    {
        #region Public Members
        /// <summary>
        /// Get the instance of IThemeColor.
        /// </summary>
        public static ElleLix.CommonUI.ThemeColor.IThemeColor ThemeColorProvider
        {
            get
            {
                // The lock on the type makes the lazy creation run one caller at a time, so only
                // one provider is kept.
                lock (typeof(ThemeColor))
                {
                    if (m_themeColorProvider == null)
                    {
                        // If the theme library cannot be loaded, the exception is swallowed and
                        // the field stays null. Every later access tries again.
                        try
                        {
                            m_themeColorProvider = new ElleLix.CommonUI.ThemeColor.aaThemeColor();
                        }

                        catch (Exception)
                        {
                            //ThemeColorProvider = null and use the default settings
                        }
                    }
                    // A null return means callers use fixed or system fallback colours.
                    return m_themeColorProvider;
                }
            }
        }

        /// <summary>
        /// The background color of the new Themed current menu item. 
        /// It provides fail-over behavior by using a fixed color.
        /// </summary>
        public static Color MenuBackgroundColor
        {
            // Neither this colour nor BorderColor consults the theme provider.
            get
            {
                //returns Color.FromArgb("#F6F6F6") color
                return Color.FromArgb(246, 246, 246);
            }
        }

        /// <summary>
        /// Get the system-defined border color. This color is used to 
        /// define the color of the control border when the user moves 
        /// the pointer over a menu item. It provides fail-over behavior 
        /// by using a fixed color.
        /// </summary>
        public static Color BorderColor
        {
            get
            {
                //returns Color.FromArgb("#919B9C") color
                return Color.FromArgb(145, 155, 156);
            }
        }

        /// <summary>
        /// Get the color of the specified part of the user interface. 
        /// </summary>
        /// <param name="part">Part of the user interface whose color is returned</param>
        /// <returns>The color assigned to the specified part of the user interface.</returns>
        public static Color GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart part)
        {
            // The property is read once, so the null check and the call use the same instance.
            ElleLix.CommonUI.ThemeColor.IThemeColor providerRef = ThemeColorProvider;
            if (providerRef != null)
            {
                Color color = Color.Empty;
                // When a provider exists, its failure yields Color.Empty, not the system colours
                // in the switch below.
                try
                {
                    color = providerRef.GetColor(part);
                }
                catch (Exception)
                {
                    // Just return the empty color
                }

                return color;
            }
            
            // Without a provider, selection-related parts fall back to SystemColors.Highlight and
            // every other part to SystemColors.Window.
            switch (part)
            {
                case CommonThemeColor.EUserInterfacePart.ControlSelected:
                case CommonThemeColor.EUserInterfacePart.MenuItemSelected:
                case CommonThemeColor.EUserInterfacePart.TextSelected:
                case CommonThemeColor.EUserInterfacePart.UserCtrlSelected:
                case CommonThemeColor.EUserInterfacePart.BHReferencedObjectElementX:
                case CommonThemeColor.EUserInterfacePart.BHReferencedObjectElementY:
                case CommonThemeColor.EUserInterfacePart.BHCurrentTreeLocationBrush:
                case CommonThemeColor.EUserInterfacePart.BHSelectedItemFontColor:
                case CommonThemeColor.EUserInterfacePart.BHSelectedItemFontColorInactive:
                case CommonThemeColor.EUserInterfacePart.BHSelectedLine: return SystemColors.Highlight;

                default: return SystemColors.Window;
            }
        }

        /// <summary>
        /// Reloads the theme color info after theme changed
        /// </summary>
        public static void OnThemeChanged()
        {
            // This only forwards when a provider has already been created. Before the first
            // ThemeColorProvider access there is nothing to reload.
            if (m_themeColorProvider != null)
            {
                m_themeColorProvider.OnThemeChanged();
            }
        }

        /// <summary>
        /// This property is introduced to pass style guide checking.
        /// Please keep this property until we switch to .net 4.0.
        /// </summary>
        public static bool IsAppThemed
        {
            get
            {
                ElleLix.CommonUI.ThemeColor.IThemeColor providerRef = ThemeColorProvider;
                // Returns false whenever the provider is unavailable.
                return providerRef != null && providerRef.IsApplicationThemed();
            }
        }
        #endregion

        #region Private members
        /// <summary>
        /// theme color provider
        /// </summary>
        private static CommonUI.ThemeColor.IThemeColor m_themeColorProvider;
        #endregion
    }
}
