using System;
using System.Xml;
using System.Xml.Serialization;

namespace StudioScreen
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TrendControlType : ObjectBase
    {
        private string toolbarRunStopField;
        private string toolbarPeriodField;
        private bool axesDataTypeField;
        private bool axesDataTypeFieldSpecified;
        private string axesDurationField;
        private string axesTimeField;
        private string axesYMinField;
        private string axesYMaxField;
        private bool axesMultiSectionsField;
        private bool axesMultiSectionsFieldSpecified;
        private string advancedUpdateTriggerField;
        private string toolbarCursorField;
        private string toolbarZoomInField;
        private string toolbarZoomOutField;
        private string toolbarCancelZoomField;
        private string toolbarAutoScaleField;
        private string toolbarMultiSectionsField;
        private bool toolbarRunStopVisibleField;
        private bool toolbarRunStopVisibleFieldSpecified;
        private bool toolbarPeriodVisibleField;
        private bool toolbarPeriodVisibleFieldSpecified;
        private bool toolbarCursorVisibleField;
        private bool toolbarCursorVisibleFieldSpecified;
        private bool toolbarZoomInVisibleField;
        private bool toolbarZoomInVisibleFieldSpecified;
        private bool toolbarZoomOutVisibleField;
        private bool toolbarZoomOutVisibleFieldSpecified;
        private bool toolbarCancelZoomVisibleField;
        private bool toolbarCancelZoomVisibleFieldSpecified;
        private bool toolbarAutoScaleVisibleField;
        private bool toolbarAutoScaleVisibleFieldSpecified;
        private bool toolbarMultiSectionsVisibleField;
        private bool toolbarMultiSectionsVisibleFieldSpecified;
        private string toolbarRunStopTooltipField;
        private string toolbarPeriodTooltipField;
        private string toolbarCursorTooltipField;
        private string toolbarZoomInTooltipField;
        private string toolbarZoomOutTooltipField;
        private string toolbarCancelZoomTooltipField;
        private string toolbarAutoScaleTooltipField;
        private string toolbarMultiSectionsTooltipField;
        private bool toolbarVisibleField;
        private bool toolbarVisibleFieldSpecified;
        private bool legendVisibleField;
        private bool legendVisibleFieldSpecified;
        private TrendPeriodType periodTypeField;
        private bool periodTypeFieldSpecified;
        private TrendPoint[] pointsField;

        public string ToolbarRunStop
        {
            get { return toolbarRunStopField; }
            set { toolbarRunStopField = value; }
        }

        public string ToolbarPeriod
        {
            get { return toolbarPeriodField; }
            set { toolbarPeriodField = value; }
        }

        public bool AxesDataType
        {
            get { return axesDataTypeField; }
            set { axesDataTypeField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AxesDataTypeSpecified
        {
            get { return axesDataTypeFieldSpecified; }
            set { axesDataTypeFieldSpecified = value; }
        }

        public string AxesDuration
        {
            get { return axesDurationField; }
            set { axesDurationField = value; }
        }

        public string AxesTime
        {
            get { return axesTimeField; }
            set { axesTimeField = value; }
        }

        public string AxesYMin
        {
            get { return axesYMinField; }
            set { axesYMinField = value; }
        }

        public string AxesYMax
        {
            get { return axesYMaxField; }
            set { axesYMaxField = value; }
        }

        public bool AxesMultiSections
        {
            get { return axesMultiSectionsField; }
            set { axesMultiSectionsField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AxesMultiSectionsSpecified
        {
            get { return axesMultiSectionsFieldSpecified; }
            set { axesMultiSectionsFieldSpecified = value; }
        }

        public string AdvancedUpdateTrigger
        {
            get { return advancedUpdateTriggerField; }
            set { advancedUpdateTriggerField = value; }
        }

        public string ToolbarCursor
        {
            get { return toolbarCursorField; }
            set { toolbarCursorField = value; }
        }

        public string ToolbarZoomIn
        {
            get { return toolbarZoomInField; }
            set { toolbarZoomInField = value; }
        }

        public string ToolbarZoomOut
        {
            get { return toolbarZoomOutField; }
            set { toolbarZoomOutField = value; }
        }

        public string ToolbarCancelZoom
        {
            get { return toolbarCancelZoomField; }
            set { toolbarCancelZoomField = value; }
        }

        public string ToolbarAutoScale
        {
            get { return toolbarAutoScaleField; }
            set { toolbarAutoScaleField = value; }
        }

        public string ToolbarMultiSections
        {
            get { return toolbarMultiSectionsField; }
            set { toolbarMultiSectionsField = value; }
        }

        public bool ToolbarRunStopVisible
        {
            get { return toolbarRunStopVisibleField; }
            set { toolbarRunStopVisibleField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarRunStopVisibleSpecified
        {
            get { return toolbarRunStopVisibleFieldSpecified; }
            set { toolbarRunStopVisibleFieldSpecified = value; }
        }

        public bool ToolbarPeriodVisible
        {
            get { return toolbarPeriodVisibleField; }
            set { toolbarPeriodVisibleField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarPeriodVisibleSpecified
        {
            get { return toolbarPeriodVisibleFieldSpecified; }
            set { toolbarPeriodVisibleFieldSpecified = value; }
        }

        public bool ToolbarCursorVisible
        {
            get { return toolbarCursorVisibleField; }
            set { toolbarCursorVisibleField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarCursorVisibleSpecified
        {
            get { return toolbarCursorVisibleFieldSpecified; }
            set { toolbarCursorVisibleFieldSpecified = value; }
        }

        public bool ToolbarZoomInVisible
        {
            get { return toolbarZoomInVisibleField; }
            set { toolbarZoomInVisibleField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarZoomInVisibleSpecified
        {
            get { return toolbarZoomInVisibleFieldSpecified; }
            set { toolbarZoomInVisibleFieldSpecified = value; }
        }

        public bool ToolbarZoomOutVisible
        {
            get { return toolbarZoomOutVisibleField; }
            set { toolbarZoomOutVisibleField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarZoomOutVisibleSpecified
        {
            get { return toolbarZoomOutVisibleFieldSpecified; }
            set { toolbarZoomOutVisibleFieldSpecified = value; }
        }

        public bool ToolbarCancelZoomVisible
        {
            get { return toolbarCancelZoomVisibleField; }
            set { toolbarCancelZoomVisibleField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarCancelZoomVisibleSpecified
        {
            get { return toolbarCancelZoomVisibleFieldSpecified; }
            set { toolbarCancelZoomVisibleFieldSpecified = value; }
        }

        public bool ToolbarAutoScaleVisible
        {
            get { return toolbarAutoScaleVisibleField; }
            set { toolbarAutoScaleVisibleField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarAutoScaleVisibleSpecified
        {
            get { return toolbarAutoScaleVisibleFieldSpecified; }
            set { toolbarAutoScaleVisibleFieldSpecified = value; }
        }

        public bool ToolbarMultiSectionsVisible
        {
            get { return toolbarMultiSectionsVisibleField; }
            set { toolbarMultiSectionsVisibleField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarMultiSectionsVisibleSpecified
        {
            get { return toolbarMultiSectionsVisibleFieldSpecified; }
            set { toolbarMultiSectionsVisibleFieldSpecified = value; }
        }

        public string ToolbarRunStopTooltip
        {
            get { return toolbarRunStopTooltipField; }
            set { toolbarRunStopTooltipField = value; }
        }

        public string ToolbarPeriodTooltip
        {
            get { return toolbarPeriodTooltipField; }
            set { toolbarPeriodTooltipField = value; }
        }

        public string ToolbarCursorTooltip
        {
            get { return toolbarCursorTooltipField; }
            set { toolbarCursorTooltipField = value; }
        }

        public string ToolbarZoomInTooltip
        {
            get { return toolbarZoomInTooltipField; }
            set { toolbarZoomInTooltipField = value; }
        }

        public string ToolbarZoomOutTooltip
        {
            get { return toolbarZoomOutTooltipField; }
            set { toolbarZoomOutTooltipField = value; }
        }

        public string ToolbarCancelZoomTooltip
        {
            get { return toolbarCancelZoomTooltipField; }
            set { toolbarCancelZoomTooltipField = value; }
        }

        public string ToolbarAutoScaleTooltip
        {
            get { return toolbarAutoScaleTooltipField; }
            set { toolbarAutoScaleTooltipField = value; }
        }

        public string ToolbarMultiSectionsTooltip
        {
            get { return toolbarMultiSectionsTooltipField; }
            set { toolbarMultiSectionsTooltipField = value; }
        }

        public bool ToolbarVisible
        {
            get { return toolbarVisibleField; }
            set { toolbarVisibleField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToolbarVisibleSpecified
        {
            get { return toolbarVisibleFieldSpecified; }
            set { toolbarVisibleFieldSpecified = value; }
        }

        public bool LegendVisible
        {
            get { return legendVisibleField; }
            set { legendVisibleField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LegendVisibleSpecified
        {
            get { return legendVisibleFieldSpecified; }
            set { legendVisibleFieldSpecified = value; }
        }

        public TrendPeriodType PeriodType
        {
            get { return periodTypeField; }
            set { periodTypeField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PeriodTypeSpecified
        {
            get { return periodTypeFieldSpecified; }
            set { periodTypeFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Point", IsNullable = false)]
        public TrendPoint[] Points
        {
            get { return pointsField; }
            set { pointsField = value; }
        }
    }
}
