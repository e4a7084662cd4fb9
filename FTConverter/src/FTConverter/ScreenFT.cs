/*
 * Holds an in-memory model of one screen: screen-level settings plus a list of graphic objects,
 * each an instance of the nested Base or one of its subclasses. The object classes form an
 * inheritance tree, such as MomentaryButton from PushButton from Rectangle from Base. They also
 * share building blocks like Text, Connections, Animations, Panel, State and Transform. Apart from
 * Animations.count, every value is a string field, so values stay as text with no parsing or
 * checks here. Only ScreenFT.objects and Group.objects start as lists; every other list and
 * nested-object field is null until assigned.
 */
using System;
using System.Xml.Serialization; 
using System.Collections.Generic;

#pragma warning disable 1591

namespace FTConverter
{
    public class ScreenFT
    {
        /// <summary>
        /// Screen-level settings, stored as text exactly as supplied.
        /// </summary>
        public string displayType;
        public string position;
        public string securityCode;
        public string backColor;
        public string titleBar;
        public string titleBarText;
        public string maximumTagUpdateRate;
        public string focusHighlightColor;
        public string disableFocusHighlight;
        /// <summary>
        /// size is kept alongside width and height, and position alongside positionX and positionY.
        /// Nothing here keeps these values in agreement.
        /// </summary>
        public string size;
        public string width;
        public string height;
        public string allowMultipleRunningCopies;
        public string cacheAfterDisplaying;
        public string systemMenu;
        public string minimizeButton;
        public string maximizeButton;
        public string sizeToMainWindow;
        public string showLastAcquiredValue;
        public string TrackScreenForNavigation;
        public string TrackName;
        public string allowResizing;
        public string whenResized;
        public string beepOnPress;
        public string highlightWhenCursorPassesOver;
        public string interactiveHighlightColor;
        public string displayOnScreenKeyboard;
        public string allowButtonActionOnError;
        public string fieldNotSelectedTextColor;
        public string fieldNotSelectedFillColor;
        public string fieldSelectedTextColor;
        public string fieldSelectedFillColor;
        public string fieldInErrorNotSelectedTextColor;
        public string fieldInErrorNotSelectedFillColor;
        public string fieldInErrorSelectedTextColor;
        public string fieldInErrorSelectedFillColor;
        public string startupCommand;
        public string shutdownCommand;
        public string useGradientStyle;
        public string endColor;
        public string gradientStop;
        public string gradientDirection;
        public string gradientShadingStyle;
        public string positionX;
        public string positionY;
        public string projectType;

        /// <summary>
        /// Typed as Base, so any object subclass can be stored. Because the constructor creates it,
        /// Add works without a null check, but as a public field it can still be replaced or set to
        /// null.
        /// </summary>
        public List<Base> objects;

        public ScreenFT()
        {
            this.objects = new List<Base>();
        }

        public partial class Base
        {
            /// <summary>
            /// These fields are inherited by every object class below that derives from Base,
            /// including Text, Image and the input-enable classes used as parts.
            /// </summary>
            public string type;
            public string typeObject;
            public string name;
            public string height;
            public string width;
            public string left;
            public string top;
            public string visible;
            public string wallpaper;
            public string exposeToVba;
            public string toolTipText;
            public string isReferenceObject;
            public string backStyle;
            public string backColor;
            public string foreColor;
            public string lineStyle;
            public string lineWidth;

            /// <summary>
            /// font is a Text, and Text itself derives from Base, so a font also carries its own
            /// full set of Base fields. The animations part starts null.
            /// </summary>
            public Text font;
            public Animations animations;
        }

        public partial class Rectangle : Base
        {
            /// <summary>
            /// Rectangle's fill, caption and input parts are inherited by RoundedRectangle,
            /// LocalMessageDisplay, PushButton and every button class derived from PushButton.
            /// </summary>
            public string patternStyle;
            public string patternColor;
            public string endColor;
            public string gradientStop;
            public string gradientDirection;
            public string gradientShadingStyle;
            public string blink;
            public string description;
            public string borderUsesBackColor;
            public string caption;
            public string alignment;
            public string timeAndDateFormat;

            public StringInputEnable stringInputEnable;
            public NumericInputEnable numericInputEnable;
            public Panel panel;
            public Connections connections;
        }

        public partial class RoundedRectangle : Rectangle
        {
            /// <summary>
            /// Rounding sizes are held as text, like the inherited width and height.
            /// </summary>
            public string roundingWidth;
            public string roundingHeight;
        }

        public partial class Line : Base
        {
            /// <summary>
            /// Line adds a single string field named line. Its format is not fixed by this class.
            /// </summary>
            public string line;
        }

        public partial class Polygon : Base
        {
            /// <summary>
            /// Polyline, Ellipse, Freehand and Arc (through Polyline) and Wedge (directly) all
            /// inherit path and these fill fields.
            /// </summary>
            public string path;
            public string patternStyle;
            public string patternColor;
            public string endColor;
            public string gradientStop;
            public string gradientDirection;
            public string gradientShadingStyle;
        }

        public partial class Polyline : Polygon
        {
        }

        public partial class Ellipse : Polyline
        {
            /// <summary>
            /// These six names repeat fields Polygon already declares, so Ellipse's copies hide the
            /// inherited ones. A value set through an Ellipse-typed reference is not seen through a
            /// Polygon- or Polyline-typed reference to the same object, and the reverse also holds.
            /// </summary>
            public string patternStyle;
            public string patternColor;
            public string endColor;
            public string gradientStop;
            public string gradientDirection;
            public string gradientShadingStyle;
            public string borderUsesBackColor;

            /// <summary>
            /// Ellipse is the only Polygon descendant with panel and connections.
            /// </summary>
            public Panel panel;
            public Connections connections;
            public Transform transform;
        }

        public partial class Freehand : Polyline
        {
        }

        public partial class Arc : Polyline
        {
            /// <summary>
            /// Angles are kept as text. Arc also inherits path and the fill fields through
            /// Polyline.
            /// </summary>
            public string startAngle;
            public string endAngle;

            public Transform transform;
        }

        public partial class Wedge : Polygon
        {
            /// <summary>
            /// Wedge derives directly from Polygon, so a test for Polyline matches Arc but not
            /// Wedge.
            /// </summary>
            public string startAngle;
            public string endAngle;

            public Transform transform;
        }

        public partial class Group : Base
        {
            /// <summary>
            /// The element type is object rather than Base, so any value can be added and readers
            /// must type-test each item. The list starts empty.
            /// </summary>
            public List<object> objects = new List<object>();
        }

        public partial class Text : Base
        {
            /// <summary>
            /// Text serves both as an object and as a font or caption part, through Base.font,
            /// captionText, State.caption, RampButton.caption and Up.caption. fontSize is stored
            /// separately from charHeight and charWidth.
            /// </summary>
            public string wordWrap;
            public string sizeToFit;
            public string alignment;
            public string fontFamily;
            public string charHeight;
            public string charWidth;
            public string bold;
            public string italic;
            public string underline;
            public string strikethrough;
            public string caption;
            public string fontSize;
            public string decimalPlaces;
            public string numberOfDigits;
            public string fillLeftWith;
            public string blink;
            public string color;

            public StringInputEnable stringInputEnable;
            public NumericInputEnable numericInputEnable;
            /// <summary>
            /// Only Text carries this numeric display part.
            /// </summary>
            public NumericDisplaySE numericDisplaySE;
            public Connections connections;
        }

        public partial class NumericDisplaySE
        {
            /// <summary>
            /// NumericDisplaySE does not derive from Base, so it has no position or size of its
            /// own.
            /// </summary>
            public string justification;
            public string fieldLength;
            public string showDigitGrouping;
            public string decimalPlaces;
            public string format;
            public string overflow;
            public string leadingCharacter;
        }

        public partial class StringInput : Base
        {
            /// <summary>
            /// dimensionsWidth and dimensionsHeight are separate from the width and height
            /// inherited from Base.
            /// </summary>
            public string dimensionsWidth;
            public string dimensionsHeight;
            public string justification;
            public string tabIndex;
            public string continuouslyUpdate;
            public string discardInputOnFocusLost;
            public string defaultData;

            public Connections connections;
        }

        public partial class NumericInput : Base
        {
            /// <summary>
            /// Same idea as StringInput, with extra numeric formatting fields.
            /// </summary>
            public string fieldLength;
            public string justification;
            public string tabIndex;
            public string continuouslyUpdate;
            public string defaultData;
            public string decimalPlaces;
            public string format;
            public string overflow;
            public string leadingCharacter;

            public Connections connections;
        }

        public partial class StringInputEnable : Base
        {
            /// <summary>
            /// Used as a part of Rectangle and Text. Because it also derives from Base, it has a
            /// position and size of its own.
            /// </summary>
            public string audio;
            public string description;
            public string highlightColor;
            public string horizontalMargin;
            public string verticalMargin;
            public string shape;
            public string touch;
            public string enterKeyControlDelay;
            public string enterKeyHandshakeTime;
            public string enterKeyHoldTime;
            public string handshakeReset;
            public string numberOfInputCharacters;
            public string fillCharacter;
            public string stringPopup;
            public string captionOnBorder;

            /// <summary>
            /// The caption is a nested Text, so it has its own font fields and its own Base fields.
            /// </summary>
            public Text captionText;
            public Connections connections;
        }

        public partial class NumericInputEnable : Base
        {
            public string audio;
            public string description;
            public string highlightColor;
            public string horizontalMargin;
            public string verticalMargin;
            public string shape;
            public string touch;
            public string enterKeyControlDelay;
            public string enterKeyHandshakeTime;
            public string enterKeyHoldTime;
            public string handshakeReset;
            public string captionOnBorder;
            public string keyNavigation;
            public string decimalPoint;
            public string numericPopup;
            public string rampValue;
            public string useVariableMinMax;
            /// <summary>
            /// Range limits are held as text; useVariableMinMax sits beside them.
            /// </summary>
            public string minValue;
            public string maxValue;

            public Text captionText;
            public Connections connections;
            /// <summary>
            /// image is an Image, which also derives from Base.
            /// </summary>
            public Image image;
        }

        public partial class Panel
        {
            /// <summary>
            /// Shared by Rectangle, Ellipse and Scale. Panel does not derive from Base.
            /// </summary>
            public string borderColor;
            public string borderStyle;
            public string borderWidth;
            public string justification;
            public string format;
        }

        public partial class Connections
        {
            /// <summary>
            /// Null until assigned. Each entry pairs a name with an expression string.
            /// </summary>
            public List<Connection> connection;
        }

        public partial class Connection
        {
            public string name;
            public string expression;
        }

        public partial class Animations
        {
            /// <summary>
            /// count is the only int field in these classes. Nothing here ties it to how many of
            /// the ten animation fields below are set.
            /// </summary>
            public int count;

            public AnimateColor animateColor;
            public AnimateVisibility animateVisibility;
            public AnimateHorizontalPosition animateHorizontalPosition;
            public AnimateVerticalPosition animateVerticalPosition;
            public AnimateWidth animateWidth;
            public AnimateHeight animateHeight;
            public AnimateFill animateFill;
            public AnimateRotation animateRotation;
            public AnimateHorizontalSlider animateHorizontalSlider;
            public AnimateVerticalSlider animateVerticalSlider;
        }

        public partial class AnimateColor
        {
            public string expression;
            public string blinkRate;
            /// <summary>
            /// Null until assigned. Color is nested inside AnimateColor, so outside it the type is
            /// named AnimateColor.Color.
            /// </summary>
            public List<Color> color;

            public partial class Color
            {
                /// <summary>
                /// Each entry pairs a value with a fore and a back behaviour, each having two
                /// colours.
                /// </summary>
                public string value;
                public string foreBehavior;
                public string foreColor1;
                public string foreColor2;
                public string backBehavior;
                public string backColor1;
                public string backColor2;
                public string fillColorMode;
            }
        }

        public partial class AnimateVisibility
        {
            public string expression;
            public string expressionTrueState;
        }

        public partial class AnimateHorizontalPosition
        {
            /// <summary>
            /// Both a constant range and a read-from-tag range are stored side by side with
            /// typeExpressionRange. This class does not decide which pair applies.
            /// </summary>
            public string expression;
            public string horizontalOffsetMin;
            public string horizontalOffsetMax;
            public string constantExpressionRangeMin;
            public string constantExpressionRangeMax;
            public string readFromTagExpressionMin;
            public string readFromTagExpressionMax;
            public string typeExpressionRange;
        }

        public partial class AnimateVerticalPosition
        {
            /// <summary>
            /// The offset fields here are named horizontalOffsetMin and horizontalOffsetMax, the
            /// same as in AnimateHorizontalPosition. AnimateVerticalSlider uses verticalOffsetMin
            /// and verticalOffsetMax, so mapping code must use each class's names as declared.
            /// </summary>
            public string expression;
            public string horizontalOffsetMin;
            public string horizontalOffsetMax;
            public string constantExpressionRangeMin;
            public string constantExpressionRangeMax;
            public string readFromTagExpressionMin;
            public string readFromTagExpressionMax;
            public string typeExpressionRange;
        }

        public partial class AnimateWidth
        {
            /// <summary>
            /// Same layout as the position animations, with change limits and an anchor.
            /// </summary>
            public string expression;
            public string horizontalChangeMin;
            public string horizontalChangeMax;
            public string anchor;
            public string constantExpressionRangeMin;
            public string constantExpressionRangeMax;
            public string readFromTagExpressionMin;
            public string readFromTagExpressionMax;
            public string typeExpressionRange;
        }

        public partial class AnimateHeight
        {
            /// <summary>
            /// Vertical counterpart of AnimateWidth, also with an anchor.
            /// </summary>
            public string expression;
            public string verticalChangeMin;
            public string verticalChangeMax;
            public string anchor;
            public string constantExpressionRangeMin;
            public string constantExpressionRangeMax;
            public string readFromTagExpressionMin;
            public string readFromTagExpressionMax;
            public string typeExpressionRange;

        }

        public partial class AnimateFill
        {
            /// <summary>
            /// Fill limits, direction and insideOnly, plus the shared range fields.
            /// </summary>
            public string expression;
            public string fillMin;
            public string fillMax;
            public string fillDirection;
            public string insideOnly;
            public string constantExpressionRangeMin;
            public string constantExpressionRangeMax;
            public string readFromTagExpressionMin;
            public string readFromTagExpressionMax;
            public string typeExpressionRange;
        }

        public partial class AnimateRotation
        {
            /// <summary>
            /// Rotation limits and a centre of rotation, plus the shared range fields.
            /// </summary>
            public string expression;
            public string rotationMin;
            public string rotationMax;
            public string centerOfRotation;
            public string constantExpressionRangeMin;
            public string constantExpressionRangeMax;
            public string readFromTagExpressionMin;
            public string readFromTagExpressionMax;
            public string typeExpressionRange;
        }

        public partial class AnimateHorizontalSlider
        {
            /// <summary>
            /// Same field set as AnimateHorizontalPosition.
            /// </summary>
            public string expression;
            public string horizontalOffsetMin;
            public string horizontalOffsetMax;
            public string constantExpressionRangeMin;
            public string constantExpressionRangeMax;
            public string readFromTagExpressionMin;
            public string readFromTagExpressionMax;
            public string typeExpressionRange;
        }

        public partial class AnimateVerticalSlider
        {
            /// <summary>
            /// Same layout as AnimateVerticalPosition, but with vertical offset names.
            /// </summary>
            public string expression;
            public string verticalOffsetMin;
            public string verticalOffsetMax;
            public string constantExpressionRangeMin;
            public string constantExpressionRangeMax;
            public string readFromTagExpressionMin;
            public string readFromTagExpressionMax;
            public string typeExpressionRange;

        }

        public partial class Image : Base
        {
            /// <summary>
            /// Image derives from Base. It is used as a standalone object and as a part of
            /// NumericInputEnable, PushButton and Up. imageName and imageReference are stored
            /// separately.
            /// </summary>
            public string imageBackStyle;
            public string imageBackColor;
            public string imageColor;
            public string imageBlink;
            public string description;
            public string imageName;
            public string imageReference;
            public string scaled;
            public string alignment;

        }

        public partial class LocalMessageDisplay : Rectangle
        {
            /// <summary>
            /// Inherits all of Rectangle's fields and adds only a message file string.
            /// </summary>
            public string messageFile;
        }

        public partial class InterlockedButton : Base
        {
            /// <summary>
            /// InterlockedButton derives directly from Base rather than PushButton, so it has none
            /// of Rectangle's fields and a PushButton type test does not match it.
            /// </summary>
            public string audio;
            public string borderStyle;
            public string borderUsesBackColor;
            public string borderWidth;
            public string description;
            public string highlightColor;
            public string horizontalMargin;
            public string verticalMargin;
            public string shape;
            public string touch;
            public string buttonValue;
            public string currentStateId;
            public string captionOnBorder;

            /// <summary>
            /// Null until assigned.
            /// </summary>
            public List<State> states;

            public Connections connections;
        }

        public partial class State
        {
            /// <summary>
            /// State holds one button state's look: colours, fill style, blink, caption Text and
            /// value. It is used by InterlockedButton and PushButton.
            /// </summary>
            public string stateId;
            public string backColor;
            public string borderColor;
            public string patternColor;
            public string patternStyle;
            public string blink;
            public string endColor;
            public string gradientStop;
            public string gradientDirection;
            public string gradientShadingStyle;
            public string value;

            public Text caption;
        }

        public partial class RampButton : Base
        {
            /// <summary>
            /// Derives directly from Base, so it is outside the PushButton family.
            /// </summary>
            public string audio;
            public string borderStyle;
            public string borderUsesBackColor;
            public string borderWidth;
            public string description;
            public string highlightColor;
            public string borderColor;
            public string patternColor;
            public string horizontalMargin;
            public string verticalMargin;
            public string shape;
            public string touch;
            public string autoRepeatDelay;
            public string autoRepeatRate;
            public string blink;
            public string limitValue;
            public string rampType;
            public string rampValue;
            public string useVariableLimit;
            public string useVariableRamp;
            public string endColor;
            public string gradientStop;
            public string gradientDirection;
            public string gradientShadingStyle;
            public string captionOnBorder;

            public Connections connections;
            public Text caption;
        }

        public partial class BarGraph : Base
        {
            /// <summary>
            /// Two threshold gradient sets are stored alongside numberOfThresholds and
            /// thresholdType as text. This class does not link how many sets are used.
            /// </summary>
            public string borderColor;
            public string borderStyle;
            public string borderUsesBackColor;
            public string borderWidth;
            public string description;
            public string endColor;
            public string gradientStop;
            public string gradientDirection;
            public string gradientShadingStyle;
            public string fillStyle;
            public string fillEndColor;
            public string fillGradientStop;
            public string fillGradientDirection;
            public string fillGradientShadingStyle;
            public string thresh1EndColor;
            public string thresh1GradientStop;
            public string thresh1GradientDirection;
            public string thresh1GradientShadingStyle;
            public string thresh2EndColor;
            public string thresh2GradientStop;
            public string thresh2GradientDirection;
            public string thresh2GradientShadingStyle;
            public string fillColor;
            public string fillDirection;
            public string minValue;
            public string maxValue;
            public string thresholdType;
            public string numberOfThresholds;

            public Connections connections;
        }

        public partial class Gauge : Base
        {
            /// <summary>
            /// Same threshold fields as BarGraph, plus needle, legend and tick settings, but
            /// without border fields.
            /// </summary>
            public string needleWidth;
            public string endColor;
            public string gradientStop;
            public string gradientDirection;
            public string gradientShadingStyle;
            public string fillEndColor;
            public string fillGradientStop;
            public string fillGradientDirection;
            public string fillGradientShadingStyle;
            public string thresh1EndColor;
            public string thresh1GradientStop;
            public string thresh1GradientDirection;
            public string thresh1GradientShadingStyle;
            public string thresh2EndColor;
            public string thresh2GradientStop;
            public string thresh2GradientDirection;
            public string thresh2GradientShadingStyle;
            public string fillColor;
            public string legendColor;
            public string needleColor;
            public string showLegend;
            public string sweepStyle;
            public string minValue;
            public string maxValue;
            public string majorTicks;
            public string minorTicks;
            public string digitsAfterDecimalPoint;
            public string description;
            public string thresholdType;
            public string numberOfThresholds;

            public Connections connections;
        }

        public partial class PushButton : Rectangle
        {
            /// <summary>
            /// The button classes below that extend PushButton inherit these fields, the states
            /// list and the image on top of Rectangle's fields. states starts null.
            /// </summary>
            public string audio;
            public string highlightColor;
            public string horizontalMargin;
            public string verticalMargin;
            public string shape;
            public string touch;
            public string currentStateId;
            public string captionOnBorder;

            public List<State> states;
            public Image image;
        }

        public partial class MomentaryButton : PushButton
        {
            /// <summary>
            /// MomentaryButton adds press behaviour and hold time.
            /// </summary>
            public string buttonAction;
            public string holdTime;
        }

        public partial class MaintainedButton : PushButton
        {
            /// <summary>
            /// MultistateButton derives from MaintainedButton, so a test for MaintainedButton also
            /// matches it. Test for the more derived type first.
            /// </summary>
            public string nextStateBasedOn;
        }

        public partial class MultistateButton : MaintainedButton
        {
            public string autoRepeatDelay;
            public string autoRepeatRate;
            /// <summary>
            /// setLastStateId is declared separately here and on MultistateIndicator, since neither
            /// class derives from the other.
            /// </summary>
            public string setLastStateId;
        }

        public partial class LatchedButton : PushButton
        {
            /// <summary>
            /// Adds only the latch reset type.
            /// </summary>
            public string latchResetType;
        }

        public partial class MultistateIndicator : PushButton
        {
            /// <summary>
            /// Adds only triggerType and its own setLastStateId.
            /// </summary>
            public string triggerType;
            public string setLastStateId;
        }

        public partial class ShutdownButton : PushButton
        {

        }

        public partial class KeyButton : PushButton
        {
            /// <summary>
            /// KeyButton adds a linked object name and a press target, both as text.
            /// </summary>
            public string linkedObject;
            public string sendPressTo;
        }

        public partial class Button : Base
        {
            /// <summary>
            /// Button derives from Base and is unrelated to PushButton. Its behaviour and look sit
            /// in the Action, Command and Up parts, all null until assigned.
            /// </summary>
            public string style;
            public string captureCursor;
            public string highlightOnFocus;
            public string tabIndex;

            /// <summary>
            /// Inside ScreenFT, the name Action refers to this nested class, not System.Action,
            /// even though System is imported.
            /// </summary>
            public Action action;
            public Command command;
            public Up up;
        }

        public partial class Action
        {
            /// <summary>
            /// Holds an action type and a tag name as text.
            /// </summary>
            public string type;
            public string tag;
        }

        public partial class Command
        {
            /// <summary>
            /// Holds press, repeat and release actions plus a repeat rate, all as text.
            /// </summary>
            public string pressAction;
            public string repeatAction;
            public string releaseAction;
            public string repeatRate;
        }

        public partial class Up
        {
            /// <summary>
            /// Up holds appearance settings with its own caption Text and Image.
            /// </summary>
            public string patternColor;
            public string patternStyle;
            public string backColor;
            public string backStyle;
            public string foreColor;
            public string endColor;
            public string gradientStop;
            public string gradientDirection;
            public string gradientShadingStyle;
            public Text caption;
            public Image image;
        }

        public partial class GotoButton : PushButton
        {
            /// <summary>
            /// GotoButton stores position as three separate fields plus two use-variable flags. It
            /// also stores the target display and its parameter file, list and type.
            /// </summary>
            public string displayPosition;
            public string displayLeftPosition;
            public string displayTopPosition;
            public string UseVariableDisplay;
            public string UseVariableDisplayPosition;
            public string display;
            public string parameterFile;
            public string parameterList;
            public string parameterType;
        }

        public partial class CloseButton : PushButton
        {
            /// <summary>
            /// CloseButton adds a value and a write-on-close setting.
            /// </summary>
            public string closeValue;
            public string writeOnClose;
        }

        public partial class ReturnToButton : PushButton
        {

        }

        public partial class PrintButton : PushButton
        {

        }

        public partial class Scale : Base
        {
            public string tickDirection;
            public string majorTicks;
            public string minorTicks;

            /// <summary>
            /// Scale is the only class here that declares its own fields after a nested part.
            /// </summary>
            public Panel panel;
            public string borderUsesBackColor;
            public string description;
            public string blink;
            public string endColor;
            public string gradientStop;
            public string gradientDirection;
            public string gradientShadingStyle;
        }

        /// <summary>
        /// Parameters holds one "#" line from a .par file: the source file name, the number text
        /// including its "#" (for example "#1"), and the value with spaces removed. Program fills
        /// it through the parameterless constructor and direct field assignment.
        /// </summary>
        public class Parameters
        {
            public Parameters() { }

            /// <summary>
            /// Sets the same three fields in one call.
            /// </summary>
            public Parameters(string fileName, string number, string value)
            {
                this.fileName = fileName;
                this.number = number;
                this.value = value;
            }

            public string fileName;
            public string number;
            public string value;
        }

        public partial class Transform
        {
            /// <summary>
            /// Transform holds scale, shear and offset pairs as text. It is used by Ellipse, Arc
            /// and Wedge.
            /// </summary>
            public string scaleWidth;
            public string scaleHeight;
            public string shearWidth;
            public string shearHeight;
            public string offsetWidth;
            public string offsetHeight;
        }
    }
}
