using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;

namespace ScreenDataContracts
{
    /// <summary>
    /// A base class for animations.
    /// </summary>
    [DataContract(Name = "Animation")]
    public class AnimationBase
    {
        /// <summary>
        /// Gets or sets a value indicating whether gestures including touch and mouse are enabled.
        /// Default is false.
        /// </summary>
        [DataMember(Order=0)]
        public bool GestureEnable;

        /// <summary>
        /// Gets or sets a value indicating whether gesture inertia is included in touch.
        /// Default is true.
        /// </summary>
        [DataMember(Order=1)]
        public bool GestureInertia;

        /// <summary>
        /// Gets or sets a value indicating the gestures where animations should be disabled (e.g., "TOUCH;TOUCH_START").
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string GestureDisable;

        /// <summary>
        /// Gets or sets a value that indicates the required user privilege to be able to interact with a dynamic.
        /// Default is 0.
        /// </summary>
        [DataMember(Order=3)]
        public uint Security;
    }

    /// <summary>
    /// Defines a color change limit.
    /// </summary>
    [DataContract(Name = "ChangeLimit")]
    public class ColorLimitType
    {
        /// <summary>
        /// Gets or sets a value containing the changelimit string representation.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string ChangeLimit;
        /// <summary>
        /// Gets or sets a value indicating the color.
        /// </summary>
        [DataMember(Order=1)]
        public ColorExType Color;
        /// <summary>
        /// Gets or sets a value indicating the blinking color(s).
        /// </summary>
        [DataMember(Order=2)]
        public BlinkType Blink;
    }

    /// <summary>
    /// Defines a color change animation.
    /// </summary>
    [DataContract]
    public class AnimationColorType : AnimationBase
    {
        /// <summary>
        /// Gets or sets a value containing the parsed <see cref="ChangeLimit">ChangeLimit</see>.
        /// </summary>
        [DataMember(Order=0)]
        public AnimationColorTypeType Type;

        /// <summary>
        /// Gets or sets a value indicating the expression that determines the color.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string LimitExpr;

        /// <summary>
        /// Gets or sets a value indicating the color change limit.
        /// Deprecated.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public List<ColorLimitType> Limits;
    }

    /// <summary>
    /// Defines a resize animation.
    /// </summary>
    [DataContract]
    public class ResizeType : AnimationBase
    {
        /// <summary>
        /// Gets or sets a value indicating the tag or expression used together with <see cref="HorizontalValueRangeFrom">HorizontalValueRangeFrom</see> and <see cref="HorizontalValueRangeTo">HorizontalValueRangeTo</see> to determine the horizontal resize.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string HorizontalTagExpression;

        /// <summary>
        /// Gets or sets a value indicating the the valuerange from value to resize against.
        /// This value can be a tag/expression, or a fixed value as a double string.
        /// </summary>
        [DataMember(Order=1)]
        public string HorizontalValueRangeFrom;

        /// <summary>
        /// Gets or sets a value indicating the the valuerange to value to resize against.
        /// This value can be a tag/expression, or a fixed value as a double string.
        /// </summary>
        [DataMember(Order=2)]
        public string HorizontalValueRangeTo;

        /// <summary>
        /// Gets or sets a value indicating the <see cref="HorizontalValueRangeFrom">HorizontalValueRangeFrom</see> in pixels that determines the horizontal resize.
        /// </summary>
        [DataMember(Order=3)]
        public string HorizontalFrom;

        /// <summary>
        /// Gets or sets a value indicating the <see cref="HorizontalValueRangeTo">HorizontalValueRangeTo</see> in pixels that determines the horizontal resize.
        /// </summary>
        [DataMember(Order=4)]
        public string HorizontalTo;

        /// <summary>
        /// Gets or sets a value indicating the the alignment of resizable object.
        /// </summary>
        [DataMember(Order=5)]
        public AlignHorizontalType HorizontalReference;

        /// <summary>
        /// Gets or sets a value indicating the tag or expression used together with <see cref="VerticalValueRangeFrom">VerticalValueRangeFrom</see> and <see cref="VerticalValueRangeTo">VerticalValueRangeTo</see> to determine the vertical resize.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=6)]
        public string VerticalTagExpression;

        /// <summary>
        /// Gets or sets a value indicating the the valuerange from value to resize against.
        /// This value can be a tag/expression, or a fixed value as a double string. 
        /// </summary>
        [DataMember(Order=7)]
        public string VerticalValueRangeFrom;

        /// <summary>
        /// Gets or sets a value indicating the the valuerange to value to resize against.
        /// This value can be a tag/expression, or a fixed value as a double string. 
        /// </summary>
        [DataMember(Order=8)]
        public string VerticalValueRangeTo;

        /// <summary>
        /// Gets or sets a value indicating the <see cref="VerticalValueRangeFrom">VerticalValueRangeFrom</see> in pixels that determines the vertical resize.
        /// </summary>
        [DataMember(Order=9)]
        public string VerticalFrom;

        /// <summary>
        /// Gets or sets a value indicated the <see cref="VerticalValueRangeTo">VerticalValueRangeTo</see> in pixels that determines the vertical resize.
        /// </summary>
        [DataMember(Order=10)]
        public string VerticalTo;

        /// <summary>
        /// Gets or sets a value indicating the the alignment of resizable object.
        /// </summary>
        [DataMember(Order=11)]
        public AlignVerticalType VerticalReference;
    }

    /// <summary>
    /// Defines a size and/or position change animation.
    /// </summary>
    [DataContract]
    public class AnimationPositionType : ResizeType
    {
        /// <summary>
        /// Gets or sets a value containing the <see cref="VisibilityType">VisibilityType</see> that determines when the animation is active.
        /// Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string Visibility;
    }

    /// <summary>
    /// Defines a bar graph.
    /// </summary>
    [DataContract]
    public class BargraphType : AnimationBase
    {
        /// <summary>
        /// Gets or sets a value indicating the tag or expression to fetch the measured value from.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string TagExpression;

        /// <summary>
        /// Gets or sets a value indicating the minimum value of the measured tag value ranges.
        /// This value can be a tag/expression, or a fixed value as a double string. 
        /// </summary>
        [DataMember(Order=1)]
        public string MinimumValue;

        /// <summary>
        /// Gets or sets a value indicating the maximum value of the measured tag value ranges.
        /// This value can be a tag/expression, or a fixed value as a double string. 
        /// </summary>
        [DataMember(Order=2)]
        public string MaximumValue;

        /// <summary>
        /// Gets or sets a value containing the color of the bar itself in the bargraph.
        /// </summary>
        [DataMember(Order=3)]
        public ColorExType ForegroundColor;

        /// <summary>
        /// Gets or sets a value indicating the direction of grow of the bargraph bar.
        /// This is default Left for horizontal bargraphs and default Up for vertical bargraphs.
        /// </summary>
        [DataMember(Order=4)]
        public BargraphTypeDirection Direction;

        /// <summary>
        /// Gets or sets a value telling if the bargraph orientation is horizontal or vertical.
        /// </summary>
        [DataMember(Order=5)]
        public BargraphTypeOrientation Orientation;
    }

    /// <summary>
    /// Base class for GraphObjects.
    /// </summary>
    [DataContract(Name = "Object")]
    public class ObjectBase
    {
        /// <summary>
        /// Gets or sets a value indicating the position and size of the object.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PositionType Position;

        /// <summary>
        /// Gets or sets a value containing a short tip to provide on mouse hover.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Hint;

        /// <summary>
        /// Gets or sets a value indicating pen color, type and width.
        /// Default is black, continous and 1 pixel.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public PenType Pen;

        /// <summary>
        /// Gets or sets a value indicating border type and width.
        /// Default is none and 0 pixels.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public BorderType Border;

        /// <summary>
        /// Gets or sets a value indicating background color.
        /// Default is empty fill.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public ColorExType Background;

        /// <summary>
        /// Gets or sets a value indicating font typeface, size and style.
        /// Default is Tahoma 8pt regular.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public FontType Font;

        /// <summary>
        /// Gets or sets a value indicating whether to try to translate the string at runtime.
        /// Default is false.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=6)]
        public bool Translate;

        /// <summary>
        /// Gets or sets a value indicating the Tab order.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=7)]
        public int TabOrder;

        /// <summary>
        /// Gets or sets a value indicating a list of animations.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=8)]
        public List<AnimationBase> AnimationsList;
    }

    /// <summary>
    /// Defines a rectangle.
    /// </summary>
    [DataContract]
    public class RectangleType : ObjectBase
    {
        /// <summary>
        /// Gets or sets a value indicating the displayed string.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string Caption;

        /// <summary>
        /// Gets or sets a value indicating the alignment of <see cref="Caption">Caption</see>.
        /// Default is left top.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public AlignType Align;

        /// <summary>
        /// Gets or sets a value indicating whether the caption is multiline.
        /// Default is False and it is obsolete and will be ignored.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public bool Multiline;

        /// <summary>
        /// Gets or sets a value indicating whether the clients Text should be automatically grayed out if the associated Graph Object is disabled. Default is True. This works only during Runtime.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public bool AutoGrayOut;

        /// <summary>
        /// Gets or sets a value indicating whether the Text should wrap. Default is True.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public bool WrapText;

        /// <summary>
        /// Gets or sets a value indicating whether auto format should be activated.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public bool AutoFormat;
    }

    /// <summary>
    /// Defines a button.
    /// </summary>
    [DataContract]
    public class ButtonType : RectangleType
    {
        /// <summary>
        /// Gets or sets a value indicating the Button Style.
        /// Default is Default.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ButtonTypeButtonStyle ButtonStyle;

        /// <summary>
        /// Gets or sets a value indicating the Path to Image File. Can be C:\, a URL or an Expression.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string ImageFilePath;

        /// <summary>
        /// Gets or sets a value indicating the Alignment of Image within Button. Default is Left.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public ButtonTypeImageAlignment ImageAlignment;

        /// <summary>
        /// Gets or sets a value indicating the Space between Image and Text in Button. Default is 1.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public string ImageGap;

        /// <summary>
        /// Gets or sets a value indicating the the Background Color of Image to be made transparent. Default is FF00FF.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public ColorType ImageTransparentColor;

        /// <summary>
        /// Gets or sets a value indicating the the Display Format of Image within Button. Default is AutoFill.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public ButtonTypeImgSizeType ImgSizeType;

        /// <summary>
        /// Gets or sets a value indicating the Height of Image for Format of 'CustomHeight'.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=6)]
        public uint ImageCustomHeight;

        /// <summary>
        /// Gets or sets a value indicating the the Width of Image for Format of 'CustomWidth'.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=7)]
        public string ImageCustomWidth;

        /// <summary>
        /// Gets or sets a value indicating the Margins between Button Frame and Image/Text. Default is 4.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=8)]
        public uint Margin;
    }

    /// <summary>
    /// Base class for Check and RadioBoxes.
    /// </summary>
    [DataContract]
    public class CheckRadioBase : ObjectBase
    {
        /// <summary>
        /// Gets or sets a value indicating the displayed string.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string Caption;

        /// <summary>
        /// Gets or sets a value indicating the TagName/Expression that is controlled.
        /// If a Range is required enter tagname or expression.the(from value).the(to value)
        /// If Range is set, Expression is not allowed, just tagname followed by range.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Tag;

        /// <summary>
        /// Gets or sets a value indicating a Tag value Range in which the controlled level is fulfilled by reading this tags value.
        /// This string can include expression.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string TrueValue;

        /// <summary>
        /// Gets or sets a value indicating an Expression string or a simple Tag that if true, disables the object.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public string Disable;

        /// <summary>
        /// Gets or sets whether the object is assigned for tristate.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public bool TriState;

        /// <summary>
        /// Gets or sets a value indicating tristate valuerange in which the value is 
        /// to be undefined.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public string TriStateValue;

        /// <summary>
        /// Gets or sets a value indicating a feedback Tag.
        /// or a value of true and false if the state change should not be done by user (read-only).
        /// If this key need to be changed based on an expression, just write an expression.
        /// if this tag is used to display the state of another tag when this object cannot
        /// be manipulated, write a feedback tag string using a "$" before the tagname,
        /// and connect a tag of type boolean.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=6)]
        public string Feedback;

        /// <summary>
        /// Gets or sets a value indicating whether the clients String should be able to multilanguage.
        /// For this to work also the translate key must be true.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=7)]
        public bool EnableTranslation;

        /// <summary>
        /// Gets or sets a value indicating whether this object can take focus.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=8)]
        public bool EnableFocus;

        /// <summary>
        /// Gets or sets a value indicating whether included text is translated
        /// through the translation text files.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=9)]
        public bool AutoFormat;

        /// <summary>
        /// Gets or sets a value indicating whether the clients Text should be automatically grayed out if the associated Graph Object is disabled. Default is True. This works only during Runtime.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=10)]
        public bool AutoGrayout;

        /// <summary>
        /// Gets or sets a value indicating if object should be drawn similar to a pushbutton.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=11)]
        public bool PushLike;

        /// <summary>
        /// Gets or sets a value indicating whether a value should be written when the object is clicked.
        /// Default is true.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=12)]
        public bool Force;

        /// <summary>
        /// Gets or sets a value indicating whether an electronic signature is required for manipulating the object.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=13)]
        public bool ESign;

        /// <summary>
        /// Gets or sets a value that indicates the required user privilege to be able to interact with this object.
        /// Default is 0.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=14)]
        public uint Security;

        /// <summary>
        /// Gets or sets a value indicating whether a secondary confirmation is required for manipulating the object.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=15)]
        public bool RequireConfirmation;

        /// <summary>
        /// Gets or sets a value indicating the keyboard shortcut.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=16)]
        public KeyType Key;
    }

    /// <summary>
    /// Defines a check box.
    /// </summary>
    [DataContract]
    public class CheckBoxType : CheckRadioBase
    {
    }

    /// <summary>
    /// Defines a line or a polygon.
    /// </summary>
    [DataContract]
    public class LineType : ObjectBase
    {
        /// <summary>
        /// Gets or sets a value indicating the points of the line.
        /// </summary>
        [DataMember(Order=0)]
        public List<PointType> Points = new List<PointType>();
    }

    /// <summary>
    /// Defines a closed polygon.
    /// </summary>
    [DataContract]
    public class ClosedPolygonType : LineType
    {
    }

    /// <summary>
    /// Defines a list of items.
    /// </summary>
    [CollectionDataContract(ItemName = "Item")]
    public class ItemList : List<string>
    {
    }

    /// <summary>
    /// Defines a combo box.
    /// </summary>
    [DataContract]
    public class ComboBoxType : ObjectBase
    {
        /// <summary>
        /// Gets or sets a value indicating the label.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string Label;

        /// <summary>
        /// Gets or sets a value indicating the position of the combo box.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string ComboPosition;

        /// <summary>
        /// Gets or sets a value indicating an expression or tag that if true, disables the object.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string Disable;

        /// <summary>
        /// Gets or sets a value that indicates the required user privilege to be able to interact with this object.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public int Security;

        /// <summary>
        /// Gets or sets a value indicating whether a secondary confirmation is required for manipulating the object.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public bool RequireConfirmation;

        /// <summary>
        /// Gets or sets a value indicating whether an electronic signature is required for manipulating the object.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public bool ESign;

        /// <summary>
        /// Gets or sets a value indicating whether the items should be translated.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=6)]
        public bool EnableTranslation;

        /// <summary>
        /// Gets or sets a value indicating whether input is enabled.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=7)]
        public bool InputEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether the items are sorted.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=8)]
        public bool Sort;

        /// <summary>
        /// Gets or sets a value indicating the virtual keyboard.
        /// </summary>
        [DataMember(Order=9)]
        public VirtualKeyboardType VirtualKeyboard;

        /// <summary>
        /// Gets or sets a value indicating the source of the items.
        /// </summary>
        [DataMember(Order=10)]
        public ComboBoxTypeDataSourceType DataSourceType;

        /// <summary>
        /// Gets or sets a value indicating the static items.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=11)]
        public ItemList ItemList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the array tag holding the items.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=12)]
        public string ArrayTag;

        /// <summary>
        /// Gets or sets a value indicating the number of items in the array tag.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=13)]
        public string ArrayTagNumberOfItems;

        /// <summary>
        /// Gets or sets a value indicating the field name.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=14)]
        public string Field;

        /// <summary>
        /// Gets or sets a value indicating the reload tag name or expression.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=15)]
        public string Reload;

        /// <summary>
        /// Gets or sets a value indicating the horizontal alignment.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=16)]
        public AlignHorizontalType AlignAdvanced;

        /// <summary>
        /// Gets or sets a value indicating the color.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=17)]
        public ColorType ColorAdvanced;

        /// <summary>
        /// Gets or sets a value indicating the size of the drop list.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=18)]
        public int DropListsize;

        /// <summary>
        /// Gets or sets a value indicating whether decimal points are formatted automatically.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=19)]
        public bool DecimalPointsAutoFormat;

        /// <summary>
        /// Gets or sets a value indicating a custom decimal points format.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=20)]
        public string DecimalPointsCustom;

        /// <summary>
        /// Gets or sets a value indicating the table name.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=21)]
        public string TableName;
    }

    /// <summary>
    /// Defines a builtin command line.
    /// </summary>
    [DataContract(Name = "Line")]
    public class BuiltInCommandLineType
    {
        /// <summary>
        /// Gets or sets a value indicating the name of a tag.
        /// Either tag or expression must be set. Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string Tag;

        /// <summary>
        /// Gets or sets a value indicating a string that evaluates to a boolean.
        /// Either tag or expression must be set. Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Expression;
    }

    /// <summary>
    /// Defines a keyboard shortcut.
    /// More help on keycodes can be obtained from <seealso cref="http://cgit.freedesktop.org/xorg/proto/x11proto/tree/keysymdef.h"/>.
    /// </summary>
    [DataContract]
    public class KeyType
    {
        /// <summary>
        /// Gets or sets a value indicating the <seealso cref="http://cgit.freedesktop.org/xorg/proto/x11proto/tree/keysymdef.h">keycode</seealso>.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string Key;

        /// <summary>
        /// Gets or sets a value indicating whether shift must be pressed.
        /// Default is dontcare.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public SpecialKeyType Shift;

        /// <summary>
        /// Gets or sets a value indicating whether alt must be pressed.
        /// Default is dontcare.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public SpecialKeyType Alt;

        /// <summary>
        /// Gets or sets a value indicating whether control must be pressed.
        /// Default is dontcare.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public SpecialKeyType Ctrl;
    }

    /// <summary>
    /// Defines a command event. 
    /// </summary>
    [DataContract]
    public class CommandEventType
    {
        /// <summary>
        /// Gets or sets a value indicating builtin commands.
        /// Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public List<BuiltInCommandLineType> BuiltInScript;

        /// <summary>
        /// Gets or sets a value indicating whether to close the active screen.
        /// Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string CloseScreen;

        /// <summary>
        /// Gets or sets a value indicating whether to open a screen.
        /// Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string OpenScreen;

        /// <summary>
        /// Gets or sets a value indicating the name of a tag to reset.
        /// Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public string ResetTag;

        /// <summary>
        /// Gets or sets a value indicating the name of a tag to set.
        /// Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public string SetTag;

        /// <summary>
        /// Gets or sets a value indicating the tag to toggle.
        /// Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public string ToggleTag;

        /// <summary>
        /// Gets or sets a value indicating a URI or expression to a VBScript file.
        /// Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=6)]
        public string VBScript;
    }

    /// <summary>
    /// Definies a command.
    /// </summary>
    [DataContract]
    public class CommandType : AnimationBase
    {
        /// <summary>
        /// Gets or sets a value indicating a command to be executed when a mouse button or touch start occurs.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public CommandEventType OnDown;

        /// <summary>
        /// Gets or sets a value indicating a command to be continously executed while left mouse button is pressed or touch ongoing.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public CommandEventType OnWhile;

        /// <summary>
        /// Gets or sets a value indicating a command to be executed when a mouse button or touch ends.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public CommandEventType OnUp;

        /// <summary>
        /// Gets or sets a value indicating a command to be executed when a right mouse button occurs.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public CommandEventType OnRightDown;

        /// <summary>
        /// Gets or sets a value indicating a command to be executed when a right mouse button ends.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public CommandEventType OnRightUp;

        /// <summary>
        /// Gets or sets a value indicating a command to be executed when a double click occurs.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public CommandEventType OnDoubleClick;

        /// <summary>
        /// Gets or sets a value indicating a command to be executed whenever a touch occurs (similar to single click).
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=6)]
        public CommandEventType OnTouch;

        /// <summary>
        /// Gets or sets a value indicating a command to be executed when a touch starts (similar to mouse down).
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=7)]
        public CommandEventType OnTouchStart;

        /// <summary>
        /// Gets or sets a value indicating a command to be continously executed while touching (similar to mouse while down).
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=8)]
        public CommandEventType OnTouchDelta;

        /// <summary>
        /// Gets or sets a value indicating a command to be executed when the touch ends (similar to mouse up).
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=9)]
        public CommandEventType OnTouchComplete;

        /// <summary>
        /// Gets or sets a value indicating whether this object can take focus.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=10)]
        public bool EnableFocus;

        /// <summary>
        /// Gets or sets a value indicating whether a value should be written when the object is clicked.
        /// Default is false.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=11)]
        public bool Force;

        /// <summary>
        /// Gets or sets a value indicating whether a beep should sound when clicked.
        /// Default is false.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=12)]
        public bool Beep;

        /// <summary>
        /// Gets or sets a value indicating whether a OnWhile event should be executed repeatedly while mouse button is down.
        /// Default is false.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=13)]
        public bool Release;

        /// <summary>
        /// Gets or sets a value indicating whether a secondary confirmation is required for manipulating the object.
        /// Default is false.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=14)]
        public bool RequireConfirmation;

        /// <summary>
        /// Gets or sets a value indicating whether an electronic signature is required for manipulating the object.
        /// Default is false.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=15)]
        public bool ESign;

        /// <summary>
        /// Gets or sets a value indicating whether events should ocurr when mouse is clicked or only when a key is pressed.
        /// Default is false.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=16)]
        public bool KeyOnly;

        /// <summary>
        /// Gets or sets a value indicating an expression or tag that if true, disables the command.
        /// Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=17)]
        public string Disable;

        /// <summary>
        /// Gets or sets a value indicating a the keyboard shortcut.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=19)]
        public KeyType Key;
    }

    /// <summary>
    /// Defines a dynamic property.
    /// </summary>
    [DataContract(Name = "Property")]
    public class CustomExpressionType
    {
        /// <summary>
        /// Gets or sets a value indicating the name of the property.
        /// Default is empty.
        /// </summary>
        [DataMember(Order=0)]
        public string Name;

        /// <summary>
        /// Gets or sets a value indicating the expression or tag for the property.
        /// Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string Expression;

        /// <summary>
        /// Gets or sets a value indicating whether the property supports write-back (optional).
        /// Default is True.
        /// </summary>
        [DataMember(Order=2)]
        public bool Writable;

        /// <summary>
        /// Gets or sets a value indicating the security level (optional).
        /// Default is 0.
        /// </summary>
        [DataMember(Order=3)]
        public uint Security;

        /// <summary>
        /// Gets or sets a value indicating whether the Expression should be evaluated dynamically (optional).
        /// If true, the Expression will be a string expression, otherwise it will be an arithmetic expression.
        /// Note: Logical (boolean) treatment of string expressions is no longer supported.
        /// Default is False.
        /// </summary>
        [DataMember(Order=4)]
        public bool IsStringExpression;
    }

    /// <summary>
    /// Defines a dynamic event.
    /// </summary>
    [DataContract(Name = "Event")]
    public class CustomCommandType
    {
        /// <summary>
        /// Gets or sets a value indicating the name of the property.
        /// Default is empty.
        /// </summary>
        [DataMember(Order=0)]
        public string Name;

        /// <summary>
        /// Gets or sets a value indicating the expression or statement to execute.
        /// Default is empty.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public CommandEventType Script;

        /// <summary>
        /// Gets or sets a value indicating an expression or tag that if true, disables the event.
        /// Default is empty.
        /// </summary>
        [DataMember(Order=2)]
        public string Disable;

        /// <summary>
        /// Gets or sets a value indicating the security level (optional).
        /// Default is 0.
        /// </summary>
        [DataMember(Order=3)]
        public uint Security;
    }

    /// <summary>
    /// Defines a custom widget.
    /// </summary>
    [DataContract]
    public class CustomWidgetType : ObjectBase
    {
        /// <summary>
        /// Gets or sets a value indicating the class name of the widget.
        /// Default is empty.
        /// </summary>
        [DataMember(Order=0)]
        public string Name;

        /// <summary>
        /// Gets or sets a value indicating a URI that points to the resources to be loaded together with the constructor.
        /// Default is empty.
        /// </summary>
        [DataMember(Order=1)]
        public string Url;

        /// <summary>
        /// Gets or sets a value indicating the security level (optional).
        /// Default is 0.
        /// </summary>
        [DataMember(Order=2)]
        public uint Security;

        /// <summary>
        /// Gets or sets a value indicating the index of the placement of the widget.
        /// If zero, the widget will be in front of all other parts in the screen.
        /// Otherwise inserted before the referenced index.
        /// </summary>
        [DataMember(Order=3)]
        public int InsertAfter;

        /// <summary>
        /// Gets or sets a value indicating dynamic properties that may be controlled or registered.
        /// Default is empty.
        /// </summary>
        [DataMember(Order = 4)]
        public List<CustomExpressionType> Properties;

        /// <summary>
        /// Gets or sets a value indicating dynamic events that may be executed.
        /// Default is empty.
        /// </summary>
        [DataMember(Order = 5)]
        public List<CustomCommandType> Events;
    }
}
