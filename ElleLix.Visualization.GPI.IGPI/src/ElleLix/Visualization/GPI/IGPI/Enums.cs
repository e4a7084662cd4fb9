using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ElleLix.Visualization.GPI.IGPI
{
    /// <summary>
    /// Has no members; the enums below are declared at namespace level, not inside it.
    /// </summary>
    public class Enums
    {
        public Enums()
        {
        }
    }

    #region Enums
    /// <summary>
    /// This enum defines profile type, which indicates the target of
    /// performance consideration.
    /// </summary>
    public enum ProfileType : byte
    {
        /// <summary>
        /// Explicit values keep each target's number fixed when members are added; the byte base
        /// keeps every value within 0 to 255.
        /// </summary>
        InTouch = 0,
        GRM = 1,
        /// <summary>
        /// Gets 2, one past the last target, so it can bound loops over profile types; new targets
        /// go before it.
        /// </summary>
        ProfileTypeEnd
    }

    /// <summary>
    /// This enum defines different item can be considered to calculate
    /// performance.
    /// </summary>
    public enum GPCounterItemType : byte
    {
        /// <summary>
        /// Regions only group the source; values do not follow category. TrendPen (79) sits with
        /// the elements, 75 to 78 are animations, and 54 to 74 run from styles through scripts, so
        /// a numeric range cannot give the category. Zero is also what a default CounterItem holds.
        /// </summary>
        None = 0,
        #region Elements
        /// <summary>
        /// Line
        /// </summary>
        Line = 1,

        /// <summary>
        /// Rectangle
        /// </summary>
        Rectangle = 2,

        /// <summary>
        /// RoundRectangle
        /// </summary>
        RoundRectangle = 3,

        /// <summary>
        /// Ellipse
        /// </summary>
        Ellipse = 4,

        /// <summary>
        /// Button
        /// </summary>
        Button = 5,

        /// <summary>
        /// PolyLine
        /// </summary>
        PolyLine = 6,

        /// <summary>
        /// Curve
        /// </summary>
        Curve = 7,

        /// <summary>
        /// Polygon
        /// </summary>
        Polygon = 8,

        /// <summary>
        /// ClosedCurve
        /// </summary>
        ClosedCurve = 9,

        /// <summary>
        /// Image
        /// </summary>
        Image = 10,

        /// <summary>
        /// Arc
        /// </summary>
        Arc = 11,

        /// <summary>
        /// Pie
        /// </summary>
        Pie = 12,

        /// <summary>
        /// Chord
        /// </summary>
        Chord = 13,

        /// <summary>
        /// Text
        /// </summary>
        Text = 14,

        /// <summary>
        /// Text Box
        /// </summary>
        TextBox = 15,

        /// <summary>
        /// Status
        /// </summary>
        Status = 16,

        /// <summary>
        /// Radio Button
        /// </summary>
        RadioButton = 17,

        /// <summary>
        /// Check Box
        /// </summary>
        CheckBox = 18,

        /// <summary>
        /// Edit Box
        /// </summary>
        EditBox = 19,

        /// <summary>
        /// Combo Box
        /// </summary>
        ComboBox = 20,

        /// <summary>
        /// Calendar
        /// </summary>
        Calendar = 21,

        /// <summary>
        /// Date and Time
        /// </summary>
        DateTime = 22,

        /// <summary>
        /// List Box
        /// </summary>
        ListBox = 23,

        /// <summary>
        /// EmbeddedSymbol
        /// </summary>
        EmbeddedSymbol = 24,

        /// <summary>
        /// Group
        /// </summary>
        Group = 25,

        /// <summary>
        /// Path
        /// </summary>
        Path = 26,

        /// <summary>
        /// ClientControl
        /// </summary>
        ClientControl = 27,

        /// <summary>
        /// Trend Pen
        /// </summary>
        TrendPen = 79,
        #endregion Elements

        #region Animations
        /// <summary>
        /// User Input
        /// </summary>
        UserInput = 28,

        /// <summary>
        /// Line Style
        /// </summary>
        LineStyle = 29,

        /// <summary>
        /// Fill Style
        /// </summary>
        FillStyle = 30,

        /// <summary>
        /// Text Style
        /// </summary>
        TextStyle = 31,

        /// <summary>
        /// Percent Fill
        /// </summary>
        PercentFill = 32,

        /// <summary>
        /// Value Display
        /// </summary>
        ValueDisplay = 33,

        /// <summary>
        /// Orientation
        /// </summary>
        Orientation = 34,

        /// <summary>
        /// Visibility
        /// </summary>
        Visibility = 35,

        /// <summary>
        /// Disable
        /// </summary>
        Disable = 36,

        /// <summary>
        /// Show Graphic
        /// </summary>
        ShowGraphic = 37,

        /// <summary>
        /// Hide Graphic
        /// </summary>
        HideGraphic = 38,

        /// <summary>
        /// Location
        /// </summary>
        Location = 39,

        /// <summary>
        /// Size
        /// </summary>
        Size = 40,

        /// <summary>
        /// Action Script
        /// </summary>
        ActionScript = 41,

        /// <summary>
        /// Slider
        /// </summary>
        Slider = 42,

        /// <summary>
        /// Tooltip
        /// </summary>
        Tooltip = 43,

        /// <summary>
        /// PushButton
        /// </summary>
        PushButton = 44,

        /// <summary>
        /// Blink
        /// </summary>
        Blink = 45,

        /// <summary>
        /// Data Status
        /// </summary>
        DataStatusAnimation = 46,

        /// <summary>
        /// Radio Button Group
        /// </summary>
        RadioButtonGroupAnimation = 47,

        /// <summary>
        /// Check Box
        /// </summary>
        CheckBoxAnimation = 48,

        /// <summary>
        /// Edit Box
        /// </summary>
        EditBoxAnimation = 49,

        /// <summary>
        /// Combo Box
        /// </summary>
        ComboBoxAnimation = 50,

        /// <summary>
        /// Calendar
        /// </summary>
        CalendarAnimation = 51,

        /// <summary>
        /// DateTime Picker
        /// </summary>
        DateTimePickerAnimation = 52,

        /// <summary>
        /// List Box
        /// </summary>
        ListBoxAnimation = 53,

        /// <summary>
        /// Point
        /// </summary>
        PointAnimation = 75,

        /// <summary>
        /// Named Style
        /// </summary>
        NamedStyle = 76,

        /// <summary>
        /// Alarm
        /// </summary>
        AlarmAnimation = 77,

        /// <summary>
        /// Trend Pen Animation
        /// </summary>
        TrendPenAnimation = 78,


        #endregion Animations

        #region Styles
        /// <summary>
        /// Solid Fill
        /// </summary>
        SolidFill = 54,

        /// <summary>
        /// Pattern Fill
        /// </summary>
        PatternFill = 55,

        /// <summary>
        /// Texture Fill
        /// </summary>
        TextureFill = 56,

        /// <summary>
        /// Linear Gradient
        /// </summary>
        LinearGradient = 57,

        /// <summary>
        /// Radial Gradient
        /// </summary>
        RadialGradient = 58,

        /// <summary>
        /// Transparencies
        /// </summary>
        Transparencies = 59,

        /// <summary>
        /// Line Pattern
        /// </summary>
        LinePattern = 60,

        /// <summary>
        /// Line End
        /// </summary>
        LineEnd = 61,
        #endregion Styles

        #region Expressions
        /// <summary>
        /// Constant
        /// </summary>
        ConstantExpression = 62,

        /// <summary>
        /// Reference
        /// </summary>
        ReferenceExpression = 63,

        /// <summary>
        /// Compound 
        /// </summary>
        CompoundExpression = 64,
        #endregion Expressions

        #region Reference
        /// <summary>
        /// External reference 
        /// </summary>
        ExternalReference = 65,

        /// <summary>
        /// CustomProperty Reference
        /// </summary>
        CustomPropReference = 66,

        /// <summary>
        /// Runtime Property Reference
        /// </summary>
        RuntimePropReference = 67,
        #endregion Reference

        #region CustomProperty
        /// <summary>
        /// Custom property
        /// </summary>
        CustomProperty = 68,

        /// <summary>
        /// Custom property Overriden
        /// </summary>
        CustomPropertyOverridden = 69,
        #endregion CustomProperty

        #region Scripts
        /// <summary>
        /// On show small script 
        /// </summary>
        OnShowSmallScript = 70,

        /// <summary>
        /// On show medium script
        /// </summary>
        OnShowMediumScript = 71,

        /// <summary>
        /// On show large script
        /// </summary>
        OnShowLargeScript = 72,

        /// <summary>
        /// Action scripts
        /// </summary>
        ActionScripts = 73,

        /// <summary>
        /// Container scripts
        /// </summary>
        ContainerScripts = 74,

        
        #endregion Scripts        

        /// <summary>
        /// Set to 80, one past the highest member (TrendPen, 79), so it can bound loops over
        /// counter item types. The byte base keeps every member at or below 255.
        /// </summary>
        GPCounterItemTypeEnd = 80

    }

    /// <summary>
    /// This enum defines different category types
    /// </summary>
    public enum CategoryType : byte
    {
        /// <summary>
        /// None and Elements share 0, so a cast from 0 matches both and Enum.ToString may return
        /// either name. Later members count on from it: Animations 1, Styles 2, up to Scripts 6 and
        /// CategoryTypeEnd 7.
        /// </summary>
        None = 0,

        /// <summary>
        /// Elements
        /// </summary>
        Elements = 0,

        /// <summary>
        /// Animations
        /// </summary>
        Animations,

        /// <summary>
        /// Styles
        /// </summary>
        Styles,

        /// <summary>
        /// Expressions
        /// </summary>
        Expressions,

        /// <summary>
        /// Reference
        /// </summary>
        Reference,

        /// <summary>
        /// CustomProperty
        /// </summary>
        CustomProperty,

        /// <summary>
        /// Scripts
        /// </summary>
        Scripts,

        /// <summary>
        /// CategoryTypeEnd
        /// </summary>
        CategoryTypeEnd
    }

    /// <summary>
    /// This enum defines the mode for the symbol
    /// wizard
    /// </summary>
    public enum SymbolWizardMode : byte
    {
        /// <summary>
        /// The editing mode 
        /// </summary>
        Normal,

        /// <summary>
        /// The preview mode
        /// </summary>
        Preview
    }
     #endregion Enums
}
