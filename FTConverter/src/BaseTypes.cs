/*
 * Declares the XML data model for screen objects and their animations, read and written with
 * XmlSerializer. ObjectBase is the root for drawable items and AnimationBase the root for
 * animations. Each object carries its position, pen or border, colors, font and an AnimationsList,
 * and SymbolType nests further objects, so a screen forms a tree. The XmlInclude lists on the base
 * classes let a field or array typed as a base hold the listed subclasses, which the serializer
 * marks with xsi:type. Optional value-type members are paired with an ignored XSpecified bool that
 * decides whether the element is written and reports whether it was read.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;

/// <summary>
/// One line of ScreenLogicType's built-in script, pairing a Tag with an Expression.
/// </summary>
public class BuiltInCommandLineType
{
    public string Tag;
    public string Expression;
}

/// <summary>
/// This list is what lets AnimationsList hold these subclasses; a subclass missing here cannot be
/// serialized through an AnimationBase reference, and XmlSerializer rejects it as an unexpected
/// type.
/// </summary>
[XmlInclude(typeof(AnimationColorType))]
[XmlInclude(typeof(BargraphType))]
[XmlInclude(typeof(HyperLinkType))]
[XmlInclude(typeof(ResizeType))]
[XmlInclude(typeof(RotationType))]
[XmlInclude(typeof(AnimationPositionType))]
[XmlInclude(typeof(TextDataLinkType))]
[XmlInclude(typeof(CommandType))]
public class AnimationBase
{
    public bool GestureEnable;

    /// <summary>
    /// XmlSerializer pattern used throughout: while false, GestureEnable is left out of the output,
    /// and on reading it is set true only if the element was present, which tells an absent value
    /// from an explicit false.
    /// </summary>
    [XmlIgnore]
    public bool GestureEnableSpecified;

    public bool GestureInertia;

    [XmlIgnore]
    public bool GestureInertiaSpecified;

    public string GestureDisable;


    /// <summary>
    /// Held as a string but typed xs:integer in the XML, so the value round-trips as the exact text
    /// read instead of being parsed into a number.
    /// </summary>
    [XmlElement(DataType = "integer")]
    public string Security;
}

/// <summary>
/// Rotation animation; its range, start, end and offset settings are strings, so they round-trip as
/// the exact text read.
/// </summary>
public class RotationType : AnimationBase
{
    public string TagExpression;
    public string RangeMinimum;
    public string RangeMaximum;
    public string Start;
    public string End;
    public RotationTypeReference Reference;

    /// <summary>
    /// Code that assigns Reference must also set this to true, or the element is dropped on output.
    /// </summary>
    [XmlIgnore]
    public bool ReferenceSpecified;

    public string OffSetXAxis;
    public string OffSetYAxis;
    public bool CounterClockwise;

    [XmlIgnore]
    public bool CounterClockwiseSpecified;
}

/// <summary>
/// Listing AnimationPositionType here lets a ResizeType-typed reference carry the position
/// subclass.
/// </summary>
[XmlInclude(typeof(AnimationPositionType))]
public class ResizeType : AnimationBase
{
    public string HorizontalTagExpression;
    public string HorizontalValueRangeFrom;
    public string HorizontalValueRangeTo;

    public string HorizontalFrom;
    public string HorizontalTo;
    public AlignHorizontalType HorizontalReference;

    /// <summary>
    /// Only when true is HorizontalReference written; the enum's default would otherwise look like
    /// a deliberate Left.
    /// </summary>
    [XmlIgnore]
    public bool HorizontalReferenceSpecified;

    public string VerticalTagExpression;
    public string VerticalValueRangeFrom;
    public string VerticalValueRangeTo;

    public string VerticalFrom;
    public string VerticalTo;
    public AlignVerticalType VerticalReference;

    [XmlIgnore]
    public bool VerticalReferenceSpecified;
}

/// <summary>
/// Adds only Visibility; XmlSerializer writes base-class fields first, so Visibility follows all
/// the horizontal and vertical elements.
/// </summary>
public class AnimationPositionType : ResizeType
{
    public string Visibility;
}

public class AnimationColorType : AnimationBase
{
    public AnimationColorTypeType Type;

    [XmlIgnore]
    public bool TypeSpecified;

    public string LimitExpr;

    /// <summary>
    /// Written as a Limits element wrapping one ChangeLimit element per entry; a null array leaves
    /// Limits out entirely.
    /// </summary>
    [XmlArrayItem("ChangeLimit", IsNullable = false)]
    public ColorLimitType[] Limits;
}

public class TextDataLinkType : AnimationBase
{
    public string TagExpression;
    public OutputFormatType Format;

    [XmlIgnore]
    public bool FormatSpecified;

    public bool InputEnabled;

    [XmlIgnore]
    public bool InputEnabledSpecified;

    public string Min;
    public string Max;
    public string Disable;

    public bool Password;

    [XmlIgnore]
    public bool PasswordSpecified;

    public bool AutoSize;

    [XmlIgnore]
    public bool AutoSizeSpecified;

    public bool ESign;

    [XmlIgnore]
    public bool ESignSpecified;

    public bool RequireConfirmation;

    [XmlIgnore]
    public bool RequireConfirmationSpecified;

    /// <summary>
    /// VirtualKeyboard follows the same Specified pattern as the bools above it.
    /// </summary>
    public VirtualKeyboardType VirtualKeyboard;

    [XmlIgnore]
    public bool VirtualKeyboardSpecified;
}

public class BargraphType : AnimationBase
{
    public string TagExpression;
    public string MinimumValue;
    public string MaximumValue;
    public ColorExType ForegroundColor;
    public BargraphTypeDirection Direction;

    [XmlIgnore]
    public bool DirectionSpecified;

    /// <summary>
    /// Orientation and Direction are independent; each is written only when its own flag is set.
    /// </summary>
    public BargraphTypeOrientation Orientation;

    [XmlIgnore]
    public bool OrientationSpecified;
}

public class HyperLinkType : AnimationBase
{
    public string URL;
    public string Disable;

    public bool ESign;

    [XmlIgnore]
    public bool ESignSpecified;
}

public class CommandType : AnimationBase
{

    public CommandEventType OnDown;
    public CommandEventType OnWhile;
    public CommandEventType OnUp;
    public CommandEventType OnRightDown;
    public CommandEventType OnRightUp;
    public CommandEventType OnDoubleClick;
    public CommandEventType OnTouch;
    public CommandEventType OnTouchStart;
    public CommandEventType OnTouchDelta;
    public CommandEventType OnTouchComplete;

    /// <summary>
    /// Every bool in this class has a Specified partner, so a newly built CommandType writes none
    /// of them until the flags are set.
    /// </summary>
    public bool EnableFocus;

    [XmlIgnore]
    public bool EnableFocusSpecified;

    public bool Force;

    [XmlIgnore]
    public bool ForceSpecified;

    public bool Beep;

    [XmlIgnore]
    public bool BeepSpecified;

    public bool Release;

    [XmlIgnore]
    public bool ReleaseSpecified;

    public bool RequireConfirmation;

    [XmlIgnore]
    public bool RequireConfirmationSpecified;

    public bool ESign;

    [XmlIgnore]
    public bool ESignSpecified;

    public bool KeyOnly;

    [XmlIgnore]
    public bool KeyOnlySpecified;

    public string Disable;

    public KeyType Key;
}

public class FontType
{
    public string Name;
    public string Style;
    /// <summary>
    /// A byte, so only 0 to 255 fit; written only when GdiCharSetSpecified is true.
    /// </summary>
    public byte GdiCharSet;

    [XmlIgnore]
    public bool GdiCharSetSpecified;

    /// <summary>
    /// Integer-typed text, kept as the string read.
    /// </summary>
    [XmlElement(DataType = "integer")]
    public string SizeInPoints;
    public ColorType FontColor;
}

/// <summary>
/// Same shape as PenType; ObjectBase.Item holds one or the other.
/// </summary>
public class BorderType
{
    public BorderTypeStyle Style;

    [XmlIgnore]
    public bool StyleSpecified;

    [XmlElement(DataType = "integer")]
    public string Width;

    public ColorType Color;
}

public class PenType
{
    public PenTypeStyle Style;

    [XmlIgnore]
    public bool StyleSpecified;

    [XmlElement(DataType = "integer")]
    public string Width;

    public ColorType Color;
}

/// <summary>
/// The lowercase field names become the element names left, top, right and bottom, so renaming a
/// field changes the XML it reads and writes.
/// </summary>
public class PositionType
{
    [XmlElement(DataType = "integer")]
    public string left;

    [XmlElement(DataType = "integer")]
    public string top;

    [XmlElement(DataType = "integer")]
    public string right;

    [XmlElement(DataType = "integer")]
    public string bottom;
}

/// <summary>
/// Needed wherever an ObjectBase reference or array, such as SymbolType.ObjectsList, holds a
/// concrete object; each subclass must appear here to be serialized that way.
/// </summary>
[XmlInclude(typeof(OpenPolygonType))]
[XmlInclude(typeof(SmartMessageType))]
[XmlInclude(typeof(SymbolType))]
[XmlInclude(typeof(GroupType))]
[XmlInclude(typeof(LinkedSymbolType))]
[XmlInclude(typeof(LinkedPictureType))]
[XmlInclude(typeof(ComboBoxType))]
[XmlInclude(typeof(CheckRadioBase))]
[XmlInclude(typeof(RadioButtonType))]
[XmlInclude(typeof(CheckBoxType))]
[XmlInclude(typeof(ButtonType))]
[XmlInclude(typeof(TextBoxType))]
[XmlInclude(typeof(TextType))]
[XmlInclude(typeof(RoundedRectangleType))]
[XmlInclude(typeof(EllipseType))]
[XmlInclude(typeof(RectangleType))]
[XmlInclude(typeof(ClosedPolygonType))]
[XmlInclude(typeof(LineType))]
public class ObjectBase
{
    public PositionType Position;
    public string Hint;
    /// <summary>
    /// Item can hold a PenType or a BorderType: on output the runtime type picks the element name
    /// Pen or Border, and on reading the element name picks the type to create. Any other type
    /// cannot be serialized.
    /// </summary>
    [XmlElement("Pen", typeof(PenType))]
    [XmlElement("Border", typeof(BorderType))]
    public object Item;
    public ColorExType Background;
    public FontType Font;

    public bool Translate;

    /// <summary>
    /// Translate is written only while this is true.
    /// </summary>
    [XmlIgnore]
    public bool TranslateSpecified;

    [XmlElement(DataType = "integer")]
    public string TabOrder;

    /// <summary>
    /// Written as an AnimationsList element with one Animation element per entry; the concrete
    /// animation class travels in xsi:type, which is why AnimationBase lists its subclasses.
    /// </summary>
    [XmlArrayItem("Animation", IsNullable = false)]
    public AnimationBase[] AnimationsList;
}

/// <summary>
/// Listing GroupType here lets a SymbolType-typed reference hold a group.
/// </summary>
[XmlInclude(typeof(GroupType))]
public class SymbolType : ObjectBase
{
    /// <summary>
    /// Children may themselves be symbols or groups, giving a recursive tree. With IsNullable true,
    /// a null entry is written as an Object element marked xsi:nil rather than dropped, so list
    /// positions survive a round trip.
    /// </summary>
    [XmlArrayItem("Object", IsNullable = true)]
    public ObjectBase[] ObjectsList;
}

/// <summary>
/// Adds no members; as a separate type it gets its own xsi:type, so a group stays distinct from a
/// symbol while both share ObjectsList.
/// </summary>
public class GroupType : SymbolType
{

}

public class LinkedSymbolType : ObjectBase
{
    /// <summary>
    /// Written as a Properties element wrapping one Property element per entry.
    /// </summary>
    [XmlArrayItem("Property", IsNullable = false)]
    public LinkedSymbolPropertyType[] Properties;

    public string SourceSymbolName;

    public bool UseLinkedSize;

    [XmlIgnore]
    public bool UseLinkedSizeSpecified;
}

public class LinkedPictureType : ObjectBase
{
    public string PicturePath;
    public LinkedPictureTypeTransparentColor TransparentColor;

    /// <summary>
    /// TransparentColor is written only when this is true; TransparentColorCode and the tracker
    /// point are written independently of it.
    /// </summary>
    [XmlIgnore]
    public bool TransparentColorSpecified;

    public string TransparentColorCode;
    public PointType TransparentColorTrackerPoint;
}

public class SmartMessageType : ObjectBase
{
    public SmartMessageTypeType Type;

    [XmlIgnore]
    public bool TypeSpecified;

    public SmartMessageTypeValueType ValueType;

    [XmlIgnore]
    public bool ValueTypeSpecified;

    public SmartMessageTypeSwitchEvent SwitchEvent;

    [XmlIgnore]
    public bool SwitchEventSpecified;

    /// <summary>
    /// XmlElement on an array drops the wrapper: each entry becomes its own Messages element
    /// directly inside the object, in array order.
    /// </summary>
    [XmlElement("Messages")]
    public MessageType[] Messages;

    public AlignType Align;

    [XmlIgnore]
    public bool AlignSpecified;

    public string ReadTagExpression;
    public string WriteTag;

    public bool ESign;

    [XmlIgnore]
    public bool ESignSpecified;

    public bool HideBorder;

    [XmlIgnore]
    public bool HideBorderSpecified;

    [XmlElement(DataType = "integer")]
    public string BorderWeight;

    /// <summary>
    /// SmartMessageType declares its own Security as integer-typed text, like
    /// AnimationBase.Security, because it does not derive from AnimationBase.
    /// </summary>
    [XmlElement(DataType = "integer")]
    public string Security;

    public KeyType Key;
}

public class ComboBoxType : ObjectBase
{
    public string Label;
    public string ComboPosition;
    public string Disable;

    [XmlElement(DataType = "integer")]
    public string Security;

    public bool RequireConfirmation;

    [XmlIgnore]
    public bool RequireConfirmationSpecified;

    public bool ESign;

    [XmlIgnore]
    public bool ESignSpecified;

    public bool EnableTranslation;

    [XmlIgnore]
    public bool EnableTranslationSpecified;

    public bool InputEnabled;

    [XmlIgnore]
    public bool InputEnabledSpecified;

    public bool Sort;

    [XmlIgnore]
    public bool SortSpecified;

    public VirtualKeyboardType VirtualKeyboard;
    public ComboBoxTypeDataSourceType DataSourceType;

    [XmlIgnore]
    public bool DataSourceTypeSpecified;

    /// <summary>
    /// Written as an ItemList element wrapping one Item string per entry.
    /// </summary>
    [XmlArrayItem("Item", IsNullable = false)]
    public string[] ItemList;

    public string ArrayTag;

    /// <summary>
    /// Integer-typed text, as are DropListsize and the other integer elements in this file.
    /// </summary>
    [XmlElement(DataType = "integer")]
    public string ArrayTagNumberOfItems;

    public string Field;
    public string Reload;
    public AlignHorizontalType AlignAdvanced;

    [XmlIgnore]
    public bool AlignAdvancedSpecified;

    public ColorType ColorAdvanced;
    [XmlElement(DataType = "integer")]
    public string DropListsize;

    public bool DecimalPointsAutoFormat;

    [XmlIgnore]
    public bool DecimalPointsAutoFormatSpecified;

    public string DecimalPointsCustom;
}

/// <summary>
/// Listing both subclasses lets a CheckRadioBase reference carry either one.
/// </summary>
[XmlInclude(typeof(CheckBoxType))]
[XmlInclude(typeof(RadioButtonType))]
public class CheckRadioBase : ObjectBase
{
    public string Caption;
    public string Tag;
    public string TrueValue;
    public string Disable;

    public bool TriState;

    [XmlIgnore]
    public bool TriStateSpecified;

    public string TriStateValue;
    public string Feedback;

    public bool EnableTranslation;

    [XmlIgnore]
    public bool EnableTranslationSpecified;

    public bool EnableFocus;

    [XmlIgnore]
    public bool EnableFocusSpecified;

    public bool AutoFormat;

    [XmlIgnore]
    public bool AutoFormatSpecified;

    public bool AutoGrayout;

    [XmlIgnore]
    public bool AutoGrayoutSpecified;

    public bool PushLike;

    [XmlIgnore]
    public bool PushLikeSpecified;

    public bool Force;

    [XmlIgnore]
    public bool ForceSpecified;

    [XmlElement(DataType = "integer")]
    public string Security;

    public bool ESign;

    [XmlIgnore]
    public bool ESignSpecified;

    public bool RequireConfirmation;

    [XmlIgnore]
    public bool RequireConfirmationSpecified;

    public KeyType Key;
}

/// <summary>
/// Empty subclass; its only role is the distinct xsi:type name.
/// </summary>
public class RadioButtonType : CheckRadioBase
{
}

/// <summary>
/// Empty like RadioButtonType; the type name alone tells a check box from a radio button.
/// </summary>
public class CheckBoxType : CheckRadioBase
{
}

public class ButtonType : ObjectBase
{
    public string Caption;
    public ColorExType Color;
    public AlignType Align;

    [XmlIgnore]
    public bool AlignSpecified;

    public bool Multiline;

    [XmlIgnore]
    public bool MultilineSpecified;
    
    public bool AutoGrayOut;

    [XmlIgnore]
    public bool AutoGrayOutSpecified;

    public bool WrapText;

    [XmlIgnore]
    public bool WrapTextSpecified;

    public bool AutoFormat;

    [XmlIgnore]
    public bool AutoFormatSpecified;

    public ButtonTypeButtonStyle ButtonStyle;

    [XmlIgnore]
    public bool ButtonStyleSpecified;

    public string ImageFilePath;
    public ButtonTypeImageAlignment ImageAlignment;

    [XmlIgnore]
    public bool ImageAlignmentSpecified;

    /// <summary>
    /// ImageGap, ImageCustomHeight, ImageCustomWidth and Margin are integer-typed text.
    /// </summary>
    [XmlElement(DataType = "integer")]
    public string ImageGap;
    public ColorType ImageTransparentColor;
    public ButtonTypeImgSizeType ImgSizeType;

    [XmlIgnore]
    public bool ImgSizeTypeSpecified;

    [XmlElement(DataType = "integer")]
    public string ImageCustomHeight;
    [XmlElement(DataType = "integer")]
    public string ImageCustomWidth;
    [XmlElement(DataType = "integer")]
    public string Margin;
}

public class TextBoxType : ObjectBase
{
    /// <summary>
    /// Each bool and enum below is paired with its Specified flag, so each is written only when
    /// that flag is true.
    /// </summary>
    public bool InputEnabled;
    [XmlIgnore]
    public bool InputEnabledSpecified;
    public bool RequireConfirmation;
    [XmlIgnore]
    public bool RequireConfirmationSpecified;
    public OutputFormatType Format;
    [XmlIgnore]
    public bool FormatSpecified;
    public bool ESign;
    [XmlIgnore]
    public bool ESignSpecified;
    public string Disable;
    [XmlElement(DataType = "integer")]
    public string Security;
    public bool EnableTranslation;
    [XmlIgnore]
    public bool EnableTranslationSpecified;
    public string Tag;
    public string MaskCount;
    public string Min;
    public string Max;
    public bool MultiLine;
    [XmlIgnore]
    public bool MultiLineSpecified;
    public bool Password;
    [XmlIgnore]
    public bool PasswordSpecified;
    public bool ScroolBar;
    [XmlIgnore]
    public bool ScroolBarSpecified;
    public bool WordWrap;
    [XmlIgnore]
    public bool WordWrapSpecified;
    public bool RTL;
    [XmlIgnore]
    public bool RTLSpecified;
    public VirtualKeyboardType VirtualKeyboard;
    [XmlIgnore]
    public bool VirtualKeyboardSpecified;
}

public class TextType : ObjectBase
{
    public string Caption;
    /// <summary>
    /// Uses AlignHorizontalType, so only Left, Center or Right are allowed here, unlike the
    /// AlignType used by buttons and rectangles.
    /// </summary>
    public AlignHorizontalType Align;

    [XmlIgnore]
    public bool AlignSpecified;
}

/// <summary>
/// Listing EllipseType lets a RoundedRectangleType reference hold an ellipse.
/// </summary>
[XmlInclude(typeof(EllipseType))]
public class RoundedRectangleType : ObjectBase
{
    public PointType Roundness;
}

/// <summary>
/// Inherits Roundness from RoundedRectangleType; Type and StylePosition are written only when their
/// flags are set.
/// </summary>
public class EllipseType : RoundedRectangleType
{
    public EllipseTypeType Type;

    [XmlIgnore]
    public bool TypeSpecified;

    public EllipseTypeStylePosition StylePosition;

    [XmlIgnore]
    public bool StylePositionSpecified;
}

public class RectangleType : ObjectBase
{
    public string Caption;
    public AlignType Align;

    [XmlIgnore]
    public bool AlignSpecified;

    public bool Multiline;

    [XmlIgnore]
    public bool MultilineSpecified;

    public bool AutoGrayOut;

    [XmlIgnore]
    public bool AutoGrayOutSpecified;

    public bool WrapText;

    [XmlIgnore]
    public bool WrapTextSpecified;

    public bool AutoFormat;

    [XmlIgnore]
    public bool AutoFormatSpecified;
}

public class ClosedPolygonType : ObjectBase
{
    /// <summary>
    /// Points is written as a Points element wrapping one Point element per vertex, in array order.
    /// </summary>
    [XmlArrayItem("Point", IsNullable = false)]
    public PointType[] Points;
}

public class OpenPolygonType : ObjectBase
{
    /// <summary>
    /// Same Points layout as ClosedPolygonType.
    /// </summary>
    [XmlArrayItem("Point", IsNullable = false)]
    public PointType[] Points;
}

public class LineType : ObjectBase
{
    /// <summary>
    /// Same Points layout again; LineType is a separate direct subclass, so it keeps its own
    /// xsi:type.
    /// </summary>
    [XmlArrayItem("Point", IsNullable = false)]
    public PointType[] Points;
}


/// <summary>
/// Not part of the ObjectBase tree; Enable follows the Specified pattern.
/// </summary>
public class ScreenLogicType
{
    public bool Enable;

    [XmlIgnore]
    public bool EnableSpecified;

    /// <summary>
    /// Written as a BuiltInScript element wrapping one Line element per script line, in array
    /// order.
    /// </summary>
    [XmlArrayItem("Line", IsNullable = false)]
    public BuiltInCommandLineType[] BuiltInScript;

    public string Trigger;
}
