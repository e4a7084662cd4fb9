/*
 * Describes a driver worksheet for XmlSerializer, laid out like the alarm Root. It holds
 * sheet-wide settings, the read and write trigger, completion and status tags as TagType
 * references, and a Line array of DriverWorkSheetLineType rows. Each row keeps its tags,
 * addresses, DivMin and DivMax values as arrays. Each array is written as a run of repeated
 * sibling elements with no wrapper, in the order the fields are declared.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace ScreenDataContracts.driver {
  /// <summary>
  /// Min and Max are value types, so MinSpecified and MaxSpecified decide whether they appear in
  /// the XML. XmlSerializer writes Min or Max only when the matching flag is true, and sets the
  /// flag when it reads that element. This keeps a stated limit of 0 apart from an absent one. The
  /// flags themselves are never written, because they carry XmlIgnore.
  /// </summary>
  [System.Xml.Serialization.XmlRootAttribute("Root", Namespace="", IsNullable=false)]
  public class Root {
    /// <remarks/>
    public string Description;

    /// <remarks/>
    public string DriverName;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool DocProtection;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string NumberOfLines;

    /// <remarks/>
    public TagType ReadTrigger;

    /// <remarks/>
    public TagType EnableReadWhenIdle;

    /// <remarks/>
    public TagType ReadCompleted;

    /// <remarks/>
    public TagType ReadStatus;

    /// <remarks/>
    public TagType WriteTrigger;

    /// <remarks/>
    public TagType WriteOnTagChange;

    /// <remarks/>
    public TagType WriteCompleted;

    /// <remarks/>
    public TagType WriteStatus;

    /// <remarks/>
    public string Station;

    /// <remarks/>
    public string Header;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool IncreasePriority;

    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool MinMax;

    /// <remarks/>
    public float Min;

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MinSpecified;

    /// <remarks/>
    public float Max;

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaxSpecified;

    /// <remarks/>
    public string ConstantString;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Line")]
    public DriverWorkSheetLineType[] Line;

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
  public class DriverWorkSheetLineType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Tag")]
    public TagType[] Tag;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Address")]
    public string[] Address;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("DivMin")]
    public float[] DivMin;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("DivMax")]
    public float[] DivMax;
  }
}
