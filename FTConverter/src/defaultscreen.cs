/*
 * Defines the types that XmlSerializer maps to a Screen XML document. Screen is the root element
 * and holds a VBScript string, the Attributes settings, and an ObjectsList array. Many bool and
 * other value-type members come with an XmlIgnore flag named after them plus "Specified".
 * XmlSerializer writes such a member only when its flag is true and sets the flag when the element
 * is read. Numeric elements are held as strings marked with DataType="integer", so they must
 * contain integer text.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// The root element is named Screen, after the class, and is in no namespace. IsNullable=false
/// means it is never written as xsi:nil.
/// </summary>
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class Screen {
    
    public string VBScript;
    
    public ScreenAttributesType Attributes;
    
    /// <summary>
    /// Each array entry becomes a child element named Object inside ObjectsList. Null entries are
    /// not written as nil elements.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("Object", IsNullable=false)]
    public ObjectBase[] ObjectsList;
}

/// <summary>
/// Flag example: EnableTitleBar=true with EnableTitleBarSpecified=false leaves the EnableTitleBar
/// element out entirely. String members are left out when null.
/// </summary>
public class ScreenAttributesType {
    
    public string Description;
    
    public bool EnableBackGround;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnableBackGroundSpecified;
    
    public ScreenAttributesTypeBackGround BackGround;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BackGroundSpecified;
    
    public bool EnableSharedImage;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnableSharedImageSpecified;
    
    public string SharedImage;
    
    public MultiTouchSettingsType MultiTouchSettings;
    
    /// <summary>
    /// These hold integer text such as "120". A null string leaves the element out.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string LocationTop;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string LocationLeft;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Security;
    
    public bool HideScreenInsteadOfClosingIt;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool HideScreenInsteadOfClosingItSpecified;
    
    public bool KeepScreenFileInMemory;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool KeepScreenFileInMemorySpecified;
    
    public bool EnableTitleBar;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnableTitleBarSpecified;
    
    public string TitleBar;
    
    public bool SystemMenu;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SystemMenuSpecified;
    
    public bool MaximizeBox;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaximizeBoxSpecified;
    
    public bool MinimizeBox;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MinimizeBoxSpecified;
    
    /// <summary>
    /// The Specified pattern applies to the non-bool members BorderScreen and Style too, so setting
    /// them without their flags has no effect on output.
    /// </summary>
    public ScreenAttributesTypeBorderScreen BorderScreen;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BorderScreenSpecified;
    
    public ScreenAttributesTypeStyle Style;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool StyleSpecified;
    
    public ScreenLogicType LogicOnOpen;
    
    public ScreenLogicType LogicWhileOpen;
    
    public ScreenLogicType LogicOnClose;
    
    public string OnWhileTrigger;
    
    public string DontRedraw;
    
    public string DisableCommands;
    
    public bool RecieveFocusOnOpen;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RecieveFocusOnOpenSpecified;
    
    public bool ShareTabOrder;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ShareTabOrderSpecified;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string TabOrder;
    
    /// <summary>
    /// Background and BackGround are different elements because XML names are case-sensitive. Both
    /// can be present.
    /// </summary>
    public ColorExType Background;
    
    public bool BackgroundScreen;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BackgroundScreenSpecified;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string SizeWidth;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string SizeHeight;
}

public class MultiTouchSettingsType {
    
    /// <summary>
    /// Only UseProjectDefault has a Specified flag. The remaining settings are strings and are left
    /// out when null.
    /// </summary>
    public bool UseProjectDefault;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UseProjectDefaultSpecified;
    
    public string Enable;
    
    public string Mode;
    
    public string MaxInnerZoom;
    
    public string MinOuterZoom;
    
    public string MaxOuterZoom;
    
    public string Deceleration;
    
    public string AngularDeceleration;
    
    public string ExpansionDeceleration;
}

public class LinkedSymbolPropertyType {
    
    public string Name;
    
    public string Value;
}

/// <summary>
/// X and Y are integer text, for example "10" and "20".
/// </summary>
public class PointType {
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string X;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Y;
}

/// <summary>
/// Blink is written only when BlinkSpecified is true. Color is omitted when null.
/// </summary>
public class ColorLimitType {
    
    public string ChangeLimit;
    
    public ColorExType Color;
    
    public BlinkType Blink;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BlinkSpecified;
}

public class ColorExType {
    
    public ColorExTypeStyle Style;
    
    public ColorType Color;
    
    public ColorType End;
}

/// <summary>
/// State and Value must hold integer text. The three bool members each depend on their Specified
/// flag to appear in output.
/// </summary>
public class MessageType {
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string State;
    
    public string Message;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Value;
    
    public ColorType TextForeground;
    
    public ColorType TextBackground;
    
    public bool TextBlink;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TextBlinkSpecified;
    
    public ColorType RectangleForeground;
    
    public ColorType RectangleBackground;
    
    public bool RectangleBlink;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RectangleBlinkSpecified;
    
    public string GraphicFile;
    
    public ColorType Transparent;
    
    public bool EnableTransparent;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnableTransparentSpecified;
}

/// <summary>
/// Each channel is a separate integer element, for example
/// &lt;r&gt;255&lt;/r&gt;&lt;g&gt;0&lt;/g&gt;&lt;b&gt;0&lt;/b&gt;.
/// </summary>
public class ColorType {
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string r;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string g;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string b;
}

/// <summary>
/// The field is named Item, but the element is named Key. The Shift, Alt and Ctrl modifiers appear
/// only when their Specified flags are set.
/// </summary>
public class KeyType {
    
    [System.Xml.Serialization.XmlElementAttribute("Key")]
    public string Item;
    
    public SpecialKeyType Shift;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ShiftSpecified;
    
    public SpecialKeyType Alt;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AltSpecified;
    
    public SpecialKeyType Ctrl;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CtrlSpecified;
}

/// <summary>
/// Item holds one of seven possible elements. BuiltInScript maps to a BuiltInCommandLineType array,
/// and the other six are all strings. Because those six share a type, XmlSerializer uses
/// ItemElementName to choose the element name, so it must be set to the matching choice before
/// serializing.
/// </summary>
public class CommandEventType {
    
    [System.Xml.Serialization.XmlElementAttribute("BuiltInScript", typeof(BuiltInCommandLineType[]))]
    [System.Xml.Serialization.XmlElementAttribute("CloseScreen", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("OpenScreen", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("ResetTag", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("SetTag", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("ToggleTag", typeof(string))]
    [System.Xml.Serialization.XmlElementAttribute("VBScript", typeof(string))]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
    public object Item;
    
    /// <summary>
    /// Not written as an element itself. On reading, XmlSerializer sets it to tell which of the
    /// seven elements filled Item.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType ItemElementName;
}
