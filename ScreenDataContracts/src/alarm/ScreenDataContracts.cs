namespace ScreenDataContracts.alarm {
    
    
    public enum AlarmTypeEnumeratorTypeAlarmTypeValues {
        
        HiHi,
        
        Hi,
        
        Lo,
        
        LoLo,
        
        Rate,
        
        [System.Xml.Serialization.XmlEnumAttribute("Dev+")]
        Dev,
        
        [System.Xml.Serialization.XmlEnumAttribute("Dev-")]
        Dev1,
    }
    
    public enum RootWorkSheetID {
        
        alarm,
    }
}

namespace ScreenDataContracts
{
    
    
    public enum ItemsChoiceType {
        
        Height,
        
        Size,
        
        Width,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum TagParametersTypeSmoothing {
        
        Disabled,
        
        Enabled,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum TagParametersTypeRetentiveParameters {
        
        Disabled,
        
        Enabled,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum TagParametersTypeRetentiveValue {
        
        Disabled,
        
        Enabled,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum TagParametersTypeEnableDeadBand {
        
        Disabled,
        
        Enabled,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum TagPropertiesTypeScope {
        
        Local,
        
        Server,
    }
    
    public enum ColorGradientStyle {
        
        None = 0,
        
        Solid = 1,
        
        HorizontalTopToBottom = 1002,
        
        HorizontalBottomToTop = 1003,
        
        HorizontalTopBottomToCenter = 1010,
        
        HorizontalCenterToTopBottom = 1011,
        
        VerticalLeftToRight = 1000,
        
        VerticalRightToLeft = 1001,
        
        VerticalLeftRightToCenter = 1008,
        
        VerticalCenterToLeftRight = 1009,
        
        DiagonalUpLeftTopToRightBottom = 1004,
        
        DiagonalUpRightBottomToLeftTop = 1007,
        
        DiagonalUpCornersToCenter = 1012,
        
        DiagonalUpCenterToCorners = 1013,
        
        DiagonalDownRightTopToLeftBottom = 1006,
        
        DiagonalDownLeftBottomToRightTop = 1005,
        
        DiagonalDownCornersToCenter = 1014,
        
        DiagonalDownCenterToCorners = 1015,
        
        FromCornerLeftTop = 2004,
        
        FromCornerRightTop = 2005,
        
        FromCornerLeftBottom = 2006,
        
        FromCornerRightBottom = 2007,
        
        FromCenterRectangle = 3000,
        
        FromCenterToRectangle = 3001,
        
        FromCenterEllipse = 4000,
        
        FromCenterToEllipse = 4001,
        
        ConicalLeft = 5000,
        
        ConicalTop = 5002,
        
        ConicalRight = 5001,
        
        ConicalBottom = 5003,
        
        ConicalCornerLeftTop = 5004,
        
        ConicalCornerRightTop = 5006,
        
        ConicalCornerLeftBottom = 5005,
        
        ConicalCornerRightBottom = 5007,
    }
    
    public enum DataSourceSettingsTypeDataBaseType {
        
        Primary,
        
        Secondary,
    }
    
    public enum DataSourceSettingsTypeDataBaseAdvancedMilisenconds {
        
        Default,
        
        Disable,
        
        Enable,
        
        SeparateColumn,
    }
    
    public enum DataSourceSettingsTypeDataSourceType {
        
        Batch,
        
        DataBase,
        
        TextFile,
    }
    
    public enum ComboBoxTypeDataSourceType {
        
        ArrayTag,
        
        StaticLabels,
        
        TextFile,
        
        Database,
    }
    
    public enum EllipseTypeStyle {
        
        Ellipse,
        
        Chord,
        
        Arc,
        
        Ring,
    }
    
    public enum EllipseTypeStylePosition {
        
        LeftBottom,
        
        LeftTop,
        
        RightTop,
        
        RightBottom,
    }
    
    public enum GridColumnsTypeColumnType {
        
        Text,
        
        Numeric,
        
        Picture,
        
        CheckBox,
    }
    
    public enum HyperLinkTypeHyperLinkPrefix {
        
        other,
        
        file,
        
        ftp,
        
        gopher,
        
        http,
        
        https,
        
        mailto,
        
        news,
        
        telnet,
        
        wais,
    }
    
    public enum KeyEnumeratorType {
        
        F1,
        
        F2,
        
        F3,
        
        F4,
        
        F5,
        
        F6,
        
        F7,
        
        F8,
        
        F9,
        
        F10,
        
        F11,
        
        F12,
        
        F13,
        
        F14,
        
        F15,
        
        F16,
        
        F17,
        
        F18,
        
        F19,
        
        F20,
        
        [System.Xml.Serialization.XmlEnumAttribute("+")]
        Item,
        
        [System.Xml.Serialization.XmlEnumAttribute("-")]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("/")]
        Item2,
        
        [System.Xml.Serialization.XmlEnumAttribute("*")]
        Item3,
        
        HOME,
        
        END,
        
        INSERT,
        
        DELETE,
        
        DOWN,
        
        UP,
        
        LEFT,
        
        RIGHT,
        
        PAGEUP,
        
        PAGEDOWN,
        
        SPACE,
        
        RETURN,
        
        BACKSPACE,
        
        ESCAPE,
    }
    
    public enum LinkedPictureTypeTransparentColor {
        
        None,
        
        ColorCode,
        
        Tracker,
    }
    
    public enum ListBoxTypeValueType {
        
        Integer,
        
        Boolean,
        
        LSB,
    }
    
    public enum OutputFormatType {
        
        Decimal,
        
        Hexadecimal,
        
        Binary,
        
        Auto,
    }
    
    public enum PenTypeStyle {
        
        NoLine = -1,
        
        SolidLine = 0,
        
        DashedLine = 1,
    }
    
    public enum RotationTypeReference {
        
        LeftTop,
        
        LeftBottom,
        
        Center,
        
        RightTop,
        
        RightBottom,
    }
    
    public enum ScreenAttributesTypeBackGround {
        
        BMP,
        
        PCX,
        
        TIF,
        
        DXF,
        
        EPS,
        
        WMF,
        
        IMG,
        
        JPG,
        
        WPG,
        
        PCD,
        
        PNG,
        
        FMF,
        
        FPX,
        
        FAX,
        
        PGA,
    }
    
    public enum ScreenAttributesTypeBorderScreen {
        
        None,
        
        Thin,
        
        Resizing,
    }
    
    public enum ScreenAttributesTypeStyle {
        
        Overlapped,
        
        Popup,
        
        ReplacePartial,
        
        Dialog,
        
        ReplaceComplete,
    }
    
    public enum SpecialKeyType {
        
        Disabled,
        
        LeftOrRight,
        
        Left,
        
        Right,
    }
    
    public enum TrendLegendTypeNameLegend {
        
        Average,
        
        Count,
        
        Description,
        
        [System.Xml.Serialization.XmlEnumAttribute("Eng.Units")]
        EngUnits,
        
        [System.Xml.Serialization.XmlEnumAttribute("Max Scale")]
        MaxScale,
        
        [System.Xml.Serialization.XmlEnumAttribute("Max Value")]
        MaxValue,
        
        [System.Xml.Serialization.XmlEnumAttribute("Min Scale")]
        MinScale,
        
        [System.Xml.Serialization.XmlEnumAttribute("Min Value")]
        MinValue,
        
        [System.Xml.Serialization.XmlEnumAttribute("Std Dev")]
        StdDev,
        
        Selection,
        
        Remove,
        
        Hide,
        
        [System.Xml.Serialization.XmlEnumAttribute("Pen Style")]
        PenStyle,
        
        Scale,
        
        Label,
        
        Current,
        
        Cursor,
    }
    
    public enum TrendPeriodType {
        
        BeforeNow,
        
        StartDateTime,
        
        Auto,
    }
    
    public enum VirtualKeyboardType {
        
        UseDefault,
        
        AlphaNumeric,
        
        EnhKeypad,
        
        Keypad,
    }
}
