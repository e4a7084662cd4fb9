using System.Diagnostics.CodeAnalysis;

namespace ElleLix.Visualization.CommonUI.Themes
{
    /// <summary>
    /// To define common used resource key.
    /// </summary>
    public static class Keys
    {
        /// <summary>
        /// Initializes static members of the <see cref="Keys"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static Keys()
        {
            // static constructor is used to initial an API for external developers to use, and to initial some system required resource.
            SkylinePrimaryColor = "UI.Primary.Color";
            // Each string must equal an x:Key in a loaded dictionary exactly; string keys are
            // case-sensitive. A mismatch raises no error, and BrushHelper.TryFindBrush returns
            // null, so the brush silently keeps its previous color. The properties are get-only,
            // so only this constructor assigns them and the values stay fixed for the process
            // lifetime.
            SkylinePrimaryForeground = "UI.Primary.Foreground";
            SkylinePrimaryDividers = "UI.Primary.Dividers";
            SkylinePrimaryText = "UI.Primary.Text";
            SkylinePrimaryTextStatic = "UI.Primary.Text.Static";
            SkylinePrimaryTextDisabled = "UI.Primary.Text.Disabled";
            // The primary group has a Selected key; the accent group below has none, so accent
            // lookups cannot rely on a matching selection entry.
            SkylinePrimarySelected = "UI.Primary.Selected";

            // The accent keys follow the same "UI.*" naming as the primary keys above, with
            // "Primary" replaced by "Accent". Code that builds a key name from a group name
            // depends on this pattern.
            SkylineAccentColor = "UI.Accent.Color";
            SkylineAccentForeground = "UI.Accent.Foreground";
            SkylineAccentDividers = "UI.Accent.Dividers";
            SkylineAccentText = "UI.Accent.Text";
            SkylineAccentTextStatic = "UI.Accent.Text.Static";
            SkylineAccentTextDisabled = "UI.Accent.Text.Disabled";

            // From here on the strings are resource key names used by MaterialDesignThemes. They
            // must stay identical to the keys that library registers; otherwise lookups through
            // them find nothing.
            BrushPrimaryHueLight = "PrimaryHueLightBrush";
            BrushPrimaryHueLightForeground = "PrimaryHueLightForegroundBrush";
            BrushPrimaryHueMid = "PrimaryHueMidBrush";
            BrushPrimaryHueMidForeground = "PrimaryHueMidForegroundBrush";
            BrushPrimaryHueDark = "PrimaryHueDarkBrush";
            BrushPrimaryHueDarkForeground = "PrimaryHueDarkForegroundBrush";
            // The accent brushes use the "Secondary" prefix in their key names, while the property
            // names here say "Accent".
            BrushSecondaryAccent = "SecondaryAccentBrush";
            BrushSecondaryAccentForeground = "SecondaryAccentForegroundBrush";

            // The property name has the MaterialDesign prefix, but the key itself is
            // "ValidationErrorBrush" without it.
            MaterialDesignValidationErrorBrush = "ValidationErrorBrush";
            // For the remaining keys, each property name is identical to its key string.
            MaterialDesignBackground = "MaterialDesignBackground";
            MaterialDesignPaper = "MaterialDesignPaper";
            MaterialDesignBody = "MaterialDesignBody";
            MaterialDesignBodyLight = "MaterialDesignBodyLight";
            MaterialDesignColumnHeader = "MaterialDesignColumnHeader";
            MaterialDesignCheckBoxOff = "MaterialDesignCheckBoxOff";
            MaterialDesignCheckBoxDisabled = "MaterialDesignCheckBoxDisabled";
            MaterialDesignTextBoxBorder = "MaterialDesignTextBoxBorder";
            MaterialDesignDivider = "MaterialDesignDivider";
            MaterialDesignSelection = "MaterialDesignSelection";
            MaterialDesignFlatButtonClick = "MaterialDesignFlatButtonClick";
            MaterialDesignFlatButtonRipple = "MaterialDesignFlatButtonRipple";
            // These are static properties rather than constants, so they work with x:Static in
            // XAML but cannot be used in attribute arguments or switch case labels.
            MaterialDesignToolTipBackground = "MaterialDesignToolTipBackground";
        }
        /// <summary>
        /// Gets interpolated skyline primary theme background color
        /// </summary>
        public static string SkylinePrimaryColor { get; }

        /// <summary>
        /// Gets interpolated skyline primary theme foreground color
        /// </summary>
        public static string SkylinePrimaryForeground { get; }

        /// <summary>
        /// Gets interpolated skyline primary theme divider color
        /// </summary>
        public static string SkylinePrimaryDividers { get; }

        /// <summary>
        /// Gets interpolated skyline primary theme mutable text foreground color
        /// </summary>
        public static string SkylinePrimaryText { get; }

        /// <summary>
        /// Gets interpolated skyline primary theme static text foreground color
        /// </summary>
        public static string SkylinePrimaryTextStatic { get; }

        /// <summary>
        /// Gets interpolated skyline primary theme disabled text foreground color
        /// </summary>
        public static string SkylinePrimaryTextDisabled { get; }

        /// <summary>
        /// Gets interpolated skyline primary theme selection color
        /// </summary>
        public static string SkylinePrimarySelected { get; }

        /// <summary>
        /// Gets interpolated skyline accent theme background color
        /// </summary>
        public static string SkylineAccentColor { get; }

        /// <summary>
        /// Gets interpolated skyline accent theme foreground color
        /// </summary>
        public static string SkylineAccentForeground { get; }

        /// <summary>
        /// Gets interpolated skyline accent theme divider color
        /// </summary>
        public static string SkylineAccentDividers { get; }

        /// <summary>
        /// Gets interpolated skyline accent theme mutable text foreground color
        /// </summary>
        public static string SkylineAccentText { get; }

        /// <summary>
        /// Gets interpolated skyline accent theme static text foreground color
        /// </summary>
        public static string SkylineAccentTextStatic { get; }

        /// <summary>
        /// Gets interpolated skyline accent theme disabled text foreground color
        /// </summary>
        public static string SkylineAccentTextDisabled { get; }

        /// <summary>
        /// Gets primary light theme brush color. also called AccentBrush
        /// </summary>
        public static string BrushPrimaryHueLight { get; }

        /// <summary>
        /// Gets primary light theme brush foreground color
        /// </summary>
        public static string BrushPrimaryHueLightForeground { get; }

        /// <summary>
        /// Gets primary mid theme brush color. also called PrimaryBrush
        /// </summary>
        public static string BrushPrimaryHueMid { get; }

        /// <summary>
        /// Gets primary mid theme brush foreground color
        /// </summary>
        public static string BrushPrimaryHueMidForeground { get; }

        /// <summary>
        /// Gets primary dark theme brush color
        /// </summary>
        public static string BrushPrimaryHueDark { get; }

        /// <summary>
        /// Gets primary dark theme brush foreground color
        /// </summary>
        public static string BrushPrimaryHueDarkForeground { get; }

        /// <summary>
        /// Gets accent theme brush color
        /// </summary>
        public static string BrushSecondaryAccent { get; }

        /// <summary>
        /// Gets accent theme brush foreground color
        /// </summary>
        public static string BrushSecondaryAccentForeground { get; }

        /// <summary>
        /// Gets the key that material design uses to get validation error brush.
        /// </summary>
        public static string MaterialDesignValidationErrorBrush { get; }
        
        /// <summary>
        /// Gets the key that material design uses to get window, never well use.
        /// </summary>
        public static string MaterialDesignBackground { get; }

        /// <summary>
        /// Gets the key that material design uses to get material background, commonly called paper
        /// </summary>
        public static string MaterialDesignPaper { get; }
        
        /// <summary>
        /// Gets the key that material design uses to get normal content brush
        /// </summary>
        public static string MaterialDesignBody { get; }

        /// <summary>
        /// Gets the key that material design uses to get light font color
        /// </summary>
        public static string MaterialDesignBodyLight { get; }

        /// <summary>
        /// Gets the key that material design uses to get column header foreground color
        /// </summary>
        public static string MaterialDesignColumnHeader { get; }

        /// <summary>
        /// Gets the key that material design uses to get checkbox border brush
        /// </summary>
        public static string MaterialDesignCheckBoxOff { get; }

        /// <summary>
        /// Gets the key that material design uses to get checkbox disable brush
        /// </summary>
        public static string MaterialDesignCheckBoxDisabled { get; }

        /// <summary>
        /// Gets the key that material design uses to get textbox border brush, with the brush has some transparency, commonly called divider
        /// </summary>
        public static string MaterialDesignTextBoxBorder { get; }

        /// <summary>
        /// Gets the key that material design uses to get divider brush
        /// </summary>
        public static string MaterialDesignDivider { get; }

        /// <summary>
        /// Gets the key that material design uses to get selection brush
        /// </summary>
        public static string MaterialDesignSelection { get; }

        /// <summary>
        /// Gets the key that material design uses to get button click color
        /// </summary>
        public static string MaterialDesignFlatButtonClick { get; }

        /// <summary>
        /// Gets the key that material design uses to get button ripple feedback brush
        /// </summary>
        public static string MaterialDesignFlatButtonRipple { get; }

        /// <summary>
        /// Gets the key that material design uses to get tooltip border brush
        /// </summary>
        public static string MaterialDesignToolTipBackground { get; }
    }
}
