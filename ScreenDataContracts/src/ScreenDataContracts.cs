using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;

using System.Xml;
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;



namespace ScreenDataContracts
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlIncludeAttribute( typeof( TagType ) )]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute( "code" )]
  public class TagBase
  {
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute( "code" )]
  public class TagType : TagBase
  {
    public TagPropertiesType TagProperties;
    [System.Xml.Serialization.XmlElementAttribute( "TagParameters" )]
    public TagParametersType TagParameters;
    [System.Xml.Serialization.XmlElementAttribute( "AlarmProperties" )]
    public AlarmPropertiesType[] AlarmProperties;
    [System.Xml.Serialization.XmlElementAttribute( "HistoryProperties" )]
    public HistoryPropertiesType[] HistoryProperties;
    [System.Xml.Serialization.XmlElementAttribute( "ItemParameters" )]
    public ItemParametersType[] ItemParameters;
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute( "code" )]
  public class TagPropertiesType
  {
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string Position;
    public string Name;
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string Size;
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string Type;
    public string ClassName;
    public string Description;
    public TagPropertiesTypeScope Scope;
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string TagIntegrationImported;
    public string TagIntegrationTagSourceName;
    public TagPropertiesType()
    {
      this.TagIntegrationImported = "0";
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute( "code" )]
  public class ItemParametersType
  {
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string ArrayIndex;
    public string ClassMemberName;
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string Used;
    public ItemParametersType()
    {
      this.ArrayIndex = "0";
      this.Used = "1";
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute( "code" )]
  public class HistoryPropertiesType
  {
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string ArrayIndex;
    public string ClassMemberName;
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string HistoryEnabled;
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string GroupNumber;
    public decimal DeadBand;
    public HistoryPropertiesType()
    {
      this.ArrayIndex = "0";
      this.HistoryEnabled = "1";
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute( "code" )]
  public class AlarmType
  {
    [System.Xml.Serialization.XmlElementAttribute( "AlarmType" )]
    public AlarmTypeAlarmType AlarmType1;
    public AlarmTypeRateUnit RateUnit;
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string GroupNumber;
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string Priority;
    public string Message;
    public string Selection;
    public string CustomField1;
    public string CustomField2;
    public string CustomField3;
    public string CustomField4;
    public string CustomField5;
    public string CustomField6;
    public string CustomField7;
    public string CustomField8;
    public string CustomField9;
    public string CustomField10;
    public decimal Limit;
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LimitSpecified;
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute( AnonymousType = true )]
  public enum AlarmTypeAlarmType
  {
    HiHi,
    [System.Xml.Serialization.XmlEnumAttribute( "Hi/On" )]
    HiOn,
    [System.Xml.Serialization.XmlEnumAttribute( "Lo/Off" )]
    LoOff,
    LoLo,
    [System.Xml.Serialization.XmlEnumAttribute( "Rate/Changed" )]
    RateChanged,
    [System.Xml.Serialization.XmlEnumAttribute( "Deviation+" )]
    Deviation,
    [System.Xml.Serialization.XmlEnumAttribute( "Deviation-" )]
    Deviation1,
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute( AnonymousType = true )]
  public enum AlarmTypeRateUnit
  {
    [System.Xml.Serialization.XmlEnumAttribute( "1/sec" )]
    Item1sec,
    [System.Xml.Serialization.XmlEnumAttribute( "1/min" )]
    Item1min,
    [System.Xml.Serialization.XmlEnumAttribute( "1/hor" )]
    Item1hor,
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute( "code" )]
  public class AlarmPropertiesType
  {
    [System.Xml.Serialization.XmlElementAttribute( DataType = "integer" )]
    public string ArrayIndex;
    public string ClassMemberName;
    public AlarmPropertiesTypeTranslation Translation;
    public bool AlarmsEnabled;
    public decimal DeadBandValue;
    public decimal DeviationDeadBand;
    public string DeviationSetPoint;
    public string RemoteAckTag;
    public string MnemonicOFF;
    public string MnemonicON;
    public string MnemonicAck;
    [System.Xml.Serialization.XmlElementAttribute( "Alarm" )]
    public AlarmType[] Alarm;
    public AlarmPropertiesType()
    {
      this.ArrayIndex = "0";
      this.Translation = AlarmPropertiesTypeTranslation.Disabled;
      this.AlarmsEnabled = true;
      this.DeadBandValue = new decimal(0);
      this.DeviationDeadBand = new decimal(0);
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute( AnonymousType = true )]
  public enum AlarmPropertiesTypeTranslation
  {
    Disabled,
    Enabled,
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.42" )]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute( "code" )]
  public class TagParametersType {
    public string ClassMemberName;
    public TagParametersTypeRetentiveValue RetentiveValue;
    public TagParametersTypeRetentiveParameters RetentiveParameters;
    public TagParametersTypeEnableDeadBand EnableDeadBand;
    public TagParametersTypeSmoothing Smoothing;
    public decimal DeadBandValue;
    public decimal MinValue;
    public decimal MaxValue;
    public string Unit;
    public string StartupValue;
    public string CommUrl;
    public TagParametersType() {
      this.RetentiveParameters = TagParametersTypeRetentiveParameters.Disabled;
      this.EnableDeadBand = TagParametersTypeEnableDeadBand.Disabled;
      this.Smoothing = TagParametersTypeSmoothing.Disabled;
      this.DeadBandValue = new decimal(0);
      this.MinValue = new decimal(0);
      this.MaxValue = new decimal(0);
    }
  }
}

namespace ScreenDataContracts
{
  /// <summary>
  /// TextBox GUI object. Basic object for all text data controls
  /// </summary>
  [DataContract]
  public class TextBoxType : ObjectBase
  {
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 0 )]
    public bool InputEnabled;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 1 )]
    public bool RequireConfirmation;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 2 )]
    public OutputFormatType Format;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 3 )]
    public bool ESign;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 4 )]
    public string Disable;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 5 )]
    public int Security;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 6 )]
    public bool EnableTranslation;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 7 )]
    public string Tag;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 8 )]
    public string MaskCount;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 8 )]
    public string Min;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 10 )]
    public string Max;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 11 )]
    public bool MultiLine;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 12 )]
    public bool Password;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 13 )]
    public bool ScroolBar;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 14 )]
    public bool WordWrap;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 15 )]
    public bool RTL;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 16 )]
    public VirtualKeyboardType VirtualKeyboard;
  }

  /// <summary>
  /// TextDataLink GUI object. Basic object for all text data value objects
  /// </summary>
  [DataContract]
  public class TextDataLinkType : AnimationBase
  {
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 0 )]
    public string TagExpression;
    [DataMember( IsRequired = false, Order = 1 )]
    public OutputFormatType Format;
    [DataMember( IsRequired = false, Order = 2 )]
    public bool InputEnabled;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 3 )]
    public string Min;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 4 )]
    public string Max;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 5 )]
    public string Disable;
    [DataMember( IsRequired = false, Order = 6 )]
    public bool Password;
    [DataMember( IsRequired = false, Order = 7 )]
    public bool AutoSize;
    [DataMember( IsRequired = false, Order = 8 )]
      public bool ESign;
    [DataMember( IsRequired = false, Order = 9 )]
    public bool RequireConfirmation;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 10 )]
    public bool RTL;
    [DataMember( IsRequired = false, Order = 11 )]
    public VirtualKeyboardType VirtualKeyboard;
  }

  /// <summary>
  /// Text GUI object that represents static text
  /// </summary>
  [DataContract]
  public class TextType : ObjectBase
  {
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 0 )]
    public string Caption;
    [DataMember( IsRequired = false, Order = 1 )]
    public AlignHorizontalType Align;
  }

  [DataContract]
  public class TrendPoint
  {
    /// <summary>
    /// Point Label. Specifies string, can be read by ScreenViewer, not persistent string, it is not displayed on the screen.
    /// </summary>
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 0 )]
    public string PointLabel;
    /// <summary>
    /// Point color.
    /// </summary>
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 1 )]
    public string PointColor;
    /// <summary>
    /// Type of the data source.
    /// </summary>
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 2 )]
    public string PointDataSource;
    /// <summary>
    /// Tag field for displaying in trend.
    /// </summary>
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 3 )]
    public string PointTagField;
    /// <summary>
    /// Lower range of the scale.
    /// </summary>
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 4 )]
    public string PointMinScale;
    /// <summary>
    /// Upper range of the scale.
    /// </summary>
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 5 )]
    public string PointMaxScale;
    /// <summary>
    /// If checked cursor indicates numeric value on scale.
    /// </summary>
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 6 )]
    public string PointOptionCursorValue;
    /// <summary>
    /// Defines that this point should be shown or hidden.
    /// </summary>
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 7 )]
    public string PointHide;
  }

  /// <summary>
  /// Container class, so we can have same name for array and element
  /// </summary>
  [CollectionDataContract( ItemName = "Point" )]
  public class PointList : List<TrendPoint>
  {
  }

  /// <summary>
  /// Trend GUI object
  /// </summary>
  [DataContract]
  public class TrendControlType : ObjectBase
  {
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 0 )]
    public string ToolbarRunStop;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 1 )]
    public string ToolbarPeriod;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 2 )]
    public string AxesDataType;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 3 )]
    public string AxesDuration;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 4 )]
    public string AxesTime;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 5 )]
    public string AxesYMin;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 6 )]
    public string AxesYMax;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 7 )]
    public string AdvancedUpdateTrigger;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 8 )]
    public string ToolbarCursor;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 9 )]
    public string ToolbarZoomIn;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 10 )]
    public string ToolbarZoomOut;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 11 )]
    public string ToolbarCancelZoom;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 12 )]
    public string ToolbarAutoScale;
    [DataMember( IsRequired = false, Order = 13 )]
    public int ToolbarRunStopVisible;
    [DataMember( IsRequired = false, Order = 14 )]
    public int ToolbarPeriodVisible;
    [DataMember( IsRequired = false, Order = 15 )]
    public int ToolbarCursorVisible;
    [DataMember( IsRequired = false, Order = 16 )]
    public int ToolbarZoomInVisible;
    [DataMember( IsRequired = false, Order = 17 )]
    public int ToolbarZoomOutVisible;
    [DataMember( IsRequired = false, Order = 18 )]
    public int ToolbarCancelZoomVisible;
    [DataMember( IsRequired = false, Order = 19 )]
    public int ToolbarAutoScaleVisible;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 20 )]
    public string ToolbarRunStopTooltip;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 21 )]
    public string ToolbarPeriodTooltip;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 22 )]
    public string ToolbarCursorTooltip;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 23 )]
    public string ToolbarZoomInTooltip;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 24 )]
    public string ToolbarZoomOutTooltip;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 25 )]
    public string ToolbarCancelZoomTooltip;
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 26 )]
    public string ToolbarAutoScaleTooltip;
    [DataMember( IsRequired = false, Order = 27 )]
    public int ToolbarVisible;
    [DataMember( IsRequired = false, Order = 28 )]
    public int LegendVisible;
    [DataMember( IsRequired = false, Order = 29 )]
    public TrendPeriodType PeriodType;
    /// <summary>
    /// Trend points
    /// </summary>
    [DataMember( IsRequired = false, EmitDefaultValue = false, Order = 30 )]
    public PointList Points { get; set; }
  }
}
