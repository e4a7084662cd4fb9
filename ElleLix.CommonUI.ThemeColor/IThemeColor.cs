namespace ElleLix.CommonUI.ThemeColor
{
    using System.Drawing;

    /// <summary>
    /// Gives the colors of the current theme.
    /// </summary>
    public interface IThemeColor
    {
        Color GetColor(EUserInterfacePart part);

        void OnThemeChanged();

        bool IsApplicationThemed();
    }
}
