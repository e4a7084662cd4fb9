/*
 * Names the 44 interface parts that a theme color provider maps to colors; they are the key passed
 * to IThemeColor.GetColor. No member is given a value, so they are numbered from 0 in declaration
 * order, and inserting one before others changes the number of every member after it wherever a
 * part is stored or passed as a number.
 */
namespace ElleLix.CommonUI.ThemeColor
{
    /// <summary>
    /// The parts of the user interface that take their color from the theme.
    /// </summary>
    public enum EUserInterfacePart
    {
        /// <summary>
        /// A member added here but not named in aaThemeColor.Load gets SystemColors.Control from
        /// its GetColor fallback.
        /// </summary>
        AnimationListBackGround,
        BHCurrentTreeLocationBrush,
        BHReferencedObjectElementX,
        BHReferencedObjectElementY,
        BHSelectedItemFontColor,
        BHSelectedItemFontColorInactive,
        BHSelectedLine,
        ColorPicker1,
        ColorPicker2,
        Control,
        ControlBackColor,
        ControlBorderColor,
        ControlSelected,
        DialogBackColor1,
        DialogBackColor2,
        FormBoxFill,
        FormLine,
        GalaxyBrowserToolbarBackground,
        GalaxyBrowserToolbarBackgroundGradient,
        GalaxyBrowserWindowBorder,
        GradientBottomColor,
        GradientEnd,
        GradientStart,
        GradientTopColor,
        MalcolmBoarder,
        MenuItemSelected,
        PanelBorderGeneral,
        PanelBorderGeneralEnd,
        PartFigureCornerBackground,
        PartFigureCornerBackgroundEnd,
        TextSelected,
        TitleBackGround,
        TitleBackGround2,
        ToolBarBackgroundBottom,
        ToolStrip,
        UserCtrlSelected,
        aaMenu,
        aaMenuBackGround,
        aaUserInputDialogBackGround1,
        aaUserInputDialogBackGround2,
        ggGIConnectionPropertiesBackColor,
        ggGIConnectionPropertiesBorderColor,
        ggScriptEditUiDownColor,
        ggScriptEditUiDownLightColor
    }
}
