/*
 * XmlSerializer model of an alarm worksheet. Root holds the sheet settings, tag references, colors
 * and an array of Line entries. Each Line carries its own Tag and Type arrays, so a line can hold
 * several of each. Integer elements are stored as strings marked DataType="integer", so their text
 * is written as given.
 */
using System.Xml.Serialization;

namespace alarm {

  [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
  public class Root {
    public string Description;
    public RootWorkSheetID WorkSheetID;
    /// <summary>
    /// XmlSerializer leaves out a member whose value equals its DefaultValueAttribute, so each flag
    /// marked this way appears in the XML only when true.
    /// </summary>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool DocProtection;
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string NumberOfLines;
    public string GroupName;
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool Beep;
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool SaveToDisk;
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool Summary;
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool SendToPrinter;
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool AckMessages;
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string NormMessages;
    public TagType TotalActive;
    public TagType TotalUnack;
    public TagType Disable;
    public TagType RemoteAck;
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool Ack;
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool EnableColor;
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool CustomColors;
    public ColorType ForegroundColorStart;
    public ColorType BackgroundColorStart;
    public ColorType ForegroundColorAck;
    public ColorType BackgroundColorAck;
    public ColorType ForegroundColorNorm;
    public ColorType BackgroundColorNorm;
    public string ConstantString;
    /// <summary>
    /// Because of XmlElementAttribute, each array entry is written as its own Line element directly
    /// under Root, with no wrapping element; a null array writes none.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Line")]
    public AlarmWorkSheetLineType[] Line;
    /// <summary>
    /// The initializer matches the default of "0", so version is omitted from the output unless it
    /// is set to another value. AccessLevel below works the same way.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    [System.ComponentModel.DefaultValueAttribute("0")]
    public string version= "0";
    [System.ComponentModel.DefaultValueAttribute("0")]
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string AccessLevel= "0";
  }

  public class TagType {
    public string TagName;
  }

  public class AlarmTypeEnumeratorType {
    public AlarmTypeEnumeratorTypeAlarmTypeValues AlarmTypeValues;
  }

  public class AlarmWorkSheetLineType {
    /// <summary>
    /// Tag and Type are repeated as sibling elements inside the line. Nothing here ties their
    /// counts together.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Tag")]
    public TagType[] Tag;
    [System.Xml.Serialization.XmlElementAttribute("Type")]
    public AlarmTypeEnumeratorType[] Type;
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Limit;
    public string Message;
    public string Priority;
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Selection;
  }

  /// <summary>
  /// Each channel is stored as a string and typed as an XML integer. No range is checked here.
  /// </summary>
  public class ColorType {
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Red;
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Green;
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Blue;
  }
}
