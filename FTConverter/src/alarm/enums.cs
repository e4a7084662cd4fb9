using System.Xml;
using System.Xml.Serialization;
using alarm;

namespace alarm
{
    public enum RootWorkSheetID {
        alarm,
    }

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
}

public enum AnimationColorTypeType {
    ByLimit,
    ByColor,
}
[System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false)]
public enum ItemChoiceType {
    BuiltInScript,
    SetTag,
    ToggleTag,
    OpenScreen,
    ResetTag,
    CloseScreen,
    VBScript,
}
public enum ButtonTypeButtonStyle {
    Sharp3D,
    Soft3D,
    OSLike,
    Standard,
}
public enum ButtonTypeImageAlignment {
    Top,
    Bottom,
    Left,
    Right,
}
public enum ButtonTypeImgSizeType {
    Auto,
    Custom,
}
public enum BlinkType {
    None,
    Slow,
    Fast,
}
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Serializable()]
public enum TagParametersTypeEnableDeadBand {
    Disabled,
    Enabled,
}

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Serializable()]
public enum TagParametersTypeRetentiveParameters {
    Disabled,
    Enabled,
}

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Serializable()]
public enum TagParametersTypeRetentiveValue {
    Disabled,
    Enabled,
}

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Serializable()]
public enum TagParametersTypeSmoothing {
    Disabled,
    Enabled,
}

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Serializable()]
public enum TagPropertiesTypeScope {
    Local,
    Server,
}
public enum ComboBoxTypeDataSourceType {
    ArrayTag,
    StaticLabels,
    TextFile,
    Database,
}
public enum LinkedPictureTypeTransparentColor {
    None,
    ColorCode,
    Tracker,
}
public enum OutputFormatType {
    Decimal,
    Hexadecimal,
    Binary,
    Auto,
}
public enum VirtualKeyboardType {
    UseDefault,
    AlphaNumeric,
    EnhKeypad,
    Keypad,
}
public enum BargraphTypeDirection {
    Vertical,
    Horizontal,
}
public enum BargraphTypeOrientation {
    Up,
    Center,
    Down,
}

public enum SmartMessageTypeSwitchEvent {
    OnDown,
    OnWhile,
    OnUp,
}
public enum SmartMessageTypeType {
    MessageDisplay,
    MultistateIndicator,
    MultistatePushButton,
}
public enum SmartMessageTypeValueType {
    Integer,
    Boolean,
    LSB,
}
public enum BorderTypeStyle {
    NoLine,
    SolidLine,
    DashedLine,
    Etched,
    Raised,
    Sunken,
}
public enum ColorExTypeStyle {
    None,
    Solid,
    HorizontalTopToBottom,
    HorizontalBottomToTop,
    HorizontalTopBottomToCenter,
    HorizontalCenterToTopBottom,
    VerticalLeftToRight,
    VerticalRightToLeft,
    VerticalLeftRightToCenter,
    VerticalCenterToLeftRight,
    DiagonalUpLeftTopToRightBottom,
    DiagonalUpRightBottomToLeftTop,
    DiagonalUpCornersToCenter,
    DiagonalUpCenterToCorners,
    DiagonalDownRightTopToLeftBottom,
    DiagonalDownLeftBottomToRightTop,
    DiagonalDownCornersToCenter,
    DiagonalDownCenterToCorners,
    FromCornerLeftTop,
    FromCornerRightTop,
    FromCornerLeftBottom,
    FromCornerRightBottom,
    FromCenterRectangle,
    FromCenterToRectangle,
    FromCenterEllipse,
    FromCenterToEllipse,
    ConicalLeft,
    ConicalTop,
    ConicalRight,
    ConicalBottom,
    ConicalCornerLeftTop,
    ConicalCornerRightTop,
    ConicalCornerLeftBottom,
    ConicalCornerRightBottom,
}
public enum PenTypeStyle {
    NoLine,
    SolidLine,
    DashedLine,
}
public enum SpecialKeyType {
    No,
    LeftOrRight,
    Left,
    Right,
}
public enum AlignVerticalType {
    Top,
    Center,
    Bottom,
}
public enum AlignType {
    TopLeft,
    TopCenter,
    TopRight,
    CenterLeft,
    Center,
    CenterRight,
    BottomLeft,
    BottomCenter,
    BottomRight,
}
public enum ScreenAttributesTypeStyle {
    Overlapped,
    Popup,
    ReplacePartial,
    Dialog,
    ReplaceComplete,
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
public enum EllipseTypeStylePosition {
    LeftBottom,
    LeftTop,
    RightBottom,
    RightTop,
}
public enum EllipseTypeType {
    Ellipse,
    Chord,
    Arc,
    Ring,
}
public enum RotationTypeReference {
    LeftTop,
    LeftBottom,
    Center,
    RightTop,
    RightBottom,
}
