/*
 * Declares four enums of named options for VK layout, layout language, dialog size and theme; they
 * hold values only, no logic.
 */
namespace MobileAccessConfiguration
{
    public enum VKLayouts
    {
        AlphaNumeric,
        EnhKeypad,
        Keypad
    }

    public enum VKLayoutsLanguage
    {
        English,
        French,
        German,
        Chinese,
        Japanese,
        Russian,
        Korean,
        Other
    }

    public enum VKDialogSizeType
    {
        /// <summary>
        /// Auto comes first, so it is this enum's default value, zero.
        /// </summary>
        Auto,
        Size_100,
        Size_125,
        Size_150,
        Size_200,
        Size_300,
        Size_400
    }

    public enum VKThemeType
    {
        Light,
        Dark
    }
}
