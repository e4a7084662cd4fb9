/*
 * Describes an alarm worksheet as an object graph for XmlSerializer. Root holds the sheet-wide
 * settings, the shared tag references and the colors. Its Line array holds one
 * AlarmWorkSheetLineType per alarm line, each with its tags, types, limit, message, priority and
 * selection. Each tag reference is a TagType object, and XmlSerializer leaves out the element of
 * any one left null. Root, TagType and ColorType are declared inside this namespace, so code here
 * binds to these types and not to like-named types elsewhere. Here a color is three integer-typed
 * strings.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ScreenDataContracts.alarm {
  /// <summary>
  /// Maps Root to an unqualified Root document element. Members marked DefaultValue are not written
  /// while they equal that default, so false flags and a version or AccessLevel of "0" are absent
  /// from the output. When a file lacks those elements, the field initializers keep version and
  /// AccessLevel at "0". Line is flattened: each entry becomes its own Line element directly under
  /// Root, with no wrapper element.
  /// </summary>
  [System.Xml.Serialization.XmlRootAttribute("Root", Namespace="", IsNullable=false)]
  public class Root {
    /// <remarks/>
    public string Description;

    /// <remarks/>
    public RootWorkSheetID WorkSheetID;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool DocProtection;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string NumberOfLines;

    /// <remarks/>
    public string GroupName;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool Beep;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool SaveToDisk;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool Summary;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool SendToPrinter;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool AckMessages;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string NormMessages;

    /// <remarks/>
    public TagType TotalActive;

    /// <remarks/>
    public TagType TotalUnack;

    /// <remarks/>
    public TagType Disable;

    /// <remarks/>
    public TagType RemoteAck;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool Ack;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool EnableColor;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool CustomColors;

    /// <remarks/>
    public ColorType ForegroundColorStart;

    /// <remarks/>
    public ColorType BackgroundColorStart;

    /// <remarks/>
    public ColorType ForegroundColorAck;

    /// <remarks/>
    public ColorType BackgroundColorAck;

    /// <remarks/>
    public ColorType ForegroundColorNorm;

    /// <remarks/>
    public ColorType BackgroundColorNorm;

    /// <remarks/>
    public string ConstantString;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Line")]
    public AlarmWorkSheetLineType[] Line;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute("0")]
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string version = "0";

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    [System.ComponentModel.DefaultValueAttribute("0")]
    public string AccessLevel = "0";
  }

  /// <remarks/>
  public class TagType {
    /// <remarks/>
    public string TagName;
  }

  /// <remarks/>
  public class AlarmTypeEnumeratorType {
    /// <remarks/>
    public AlarmTypeEnumeratorTypeAlarmTypeValues AlarmTypeValues;
  }

  /// <remarks/>
  public class AlarmWorkSheetLineType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Tag")]
    public TagType[] Tag;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Type")]
    public AlarmTypeEnumeratorType[] Type;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Limit;

    /// <remarks/>
    public string Message;

    /// <remarks/>
    public string Priority;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Selection;
  }

  /// <remarks/>
  public class ColorType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Red;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Green;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Blue;
  }
}
