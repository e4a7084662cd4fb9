/*
 * XmlSerializer model of a driver worksheet. Root holds read and write trigger and status tag
 * references, station and header text, and an optional Min/Max range. It also holds Line entries,
 * each pairing tags with addresses and DivMin/DivMax values as repeated elements.
 */
using System.Xml.Serialization;

namespace driver {

  [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
  public class Root {
    public string Description;
    public string DriverName;
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool DocProtection;
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string NumberOfLines;
    public TagType ReadTrigger;
    public TagType EnableReadWhenIdle;
    public TagType ReadCompleted;
    public TagType ReadStatus;
    public TagType WriteTrigger;
    public TagType WriteOnTagChange;
    public TagType WriteCompleted;
    public TagType WriteStatus;
    public string Station;
    public string Header;
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool IncreasePriority;
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool MinMax;
    public float Min;
    
    /// <summary>
    /// Under the XmlSerializer Specified convention, Min is written only when this is true. On
    /// reading it is set by whether the element was present.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MinSpecified;
    
    public float Max;
    
    /// <summary>
    /// This controls Max the same way MinSpecified controls Min.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaxSpecified;
    public string ConstantString;
    [System.Xml.Serialization.XmlElementAttribute("Line")]
    public DriverWorkSheetLineType[] Line;
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    [System.ComponentModel.DefaultValueAttribute("0")]
    public string version = "0";
    [System.ComponentModel.DefaultValueAttribute("0")]
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string AccessLevel = "0";
  }

  public class TagType {
    public string TagName;
  }

  /// <summary>
  /// Tag, Address, DivMin and DivMax are four separate arrays. Nothing in this class keeps their
  /// lengths equal.
  /// </summary>
  public class DriverWorkSheetLineType {
    [System.Xml.Serialization.XmlElementAttribute("Tag")]
    public TagType[] Tag;
    [System.Xml.Serialization.XmlElementAttribute("Address")]
    public string[] Address;
    [System.Xml.Serialization.XmlElementAttribute("DivMin")]
    public float[] DivMin;
    [System.Xml.Serialization.XmlElementAttribute("DivMax")]
    public float[] DivMax;
  }
}
