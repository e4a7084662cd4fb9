using System.Diagnostics;

namespace StudioScreen
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AlarmControlType : ObjectBase
    {

        private string typeField;

        private string showHeaderField;

        private string showGridLinesField;

        private string backgroundColorField;

        private string filterGroupField;

        private string filterSelectionField;

        private string highlightColorField;

        private string filterPriorityFromField;

        private string filterPriorityToField;

        private string filterTypeField;

        private string filterStateField;

        private string filterTagNameField;

        private string filterMessageField;

        private string filterUsernameField;

        private string dayField;

        private string monthField;

        private string yearField;

        private string hourField;

        private string minuteField;

        private string secondField;

        private string msField;

        private string ackAllTriggerField;

        private string ackTriggerField;

        private string ackCommentField;

        private string requireConfirmationField;

        private string disableAckOnDoubleClickField;

        private string totalItemsField;

        private string selectedTagField;

        private string firstRowTextField;

        private string selectedRowTextField;

        private string summaryChangesField;

        private string filterPeriodStartField;

        private string filterPeriodEndField;

        private AlarmColumn[] columnsField;

        private AlarmColor[] colorsField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string ShowHeader
        {
            get
            {
                return this.showHeaderField;
            }
            set
            {
                this.showHeaderField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string ShowGridLines
        {
            get
            {
                return this.showGridLinesField;
            }
            set
            {
                this.showGridLinesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string BackgroundColor
        {
            get
            {
                return this.backgroundColorField;
            }
            set
            {
                this.backgroundColorField = value;
            }
        }

        public string FilterGroup
        {
            get
            {
                return this.filterGroupField;
            }
            set
            {
                this.filterGroupField = value;
            }
        }

        public string FilterSelection
        {
            get
            {
                return this.filterSelectionField;
            }
            set
            {
                this.filterSelectionField = value;
            }
        }

        public string HighlightColor
        {
            get
            {
                return this.highlightColorField;
            }
            set
            {
                this.highlightColorField = value;
            }
        }

        public string FilterPriorityFrom
        {
            get
            {
                return this.filterPriorityFromField;
            }
            set
            {
                this.filterPriorityFromField = value;
            }
        }

        public string FilterPriorityTo
        {
            get
            {
                return this.filterPriorityToField;
            }
            set
            {
                this.filterPriorityToField = value;
            }
        }

        public string FilterType
        {
            get
            {
                return this.filterTypeField;
            }
            set
            {
                this.filterTypeField = value;
            }
        }

        public string FilterState
        {
            get
            {
                return this.filterStateField;
            }
            set
            {
                this.filterStateField = value;
            }
        }

        public string FilterTagName
        {
            get
            {
                return this.filterTagNameField;
            }
            set
            {
                this.filterTagNameField = value;
            }
        }

        public string FilterMessage
        {
            get
            {
                return this.filterMessageField;
            }
            set
            {
                this.filterMessageField = value;
            }
        }

        public string FilterUsername
        {
            get
            {
                return this.filterUsernameField;
            }
            set
            {
                this.filterUsernameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Day
        {
            get
            {
                return this.dayField;
            }
            set
            {
                this.dayField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Month
        {
            get
            {
                return this.monthField;
            }
            set
            {
                this.monthField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Year
        {
            get
            {
                return this.yearField;
            }
            set
            {
                this.yearField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Hour
        {
            get
            {
                return this.hourField;
            }
            set
            {
                this.hourField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Minute
        {
            get
            {
                return this.minuteField;
            }
            set
            {
                this.minuteField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Second
        {
            get
            {
                return this.secondField;
            }
            set
            {
                this.secondField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string MS
        {
            get
            {
                return this.msField;
            }
            set
            {
                this.msField = value;
            }
        }

        public string AckAllTrigger
        {
            get
            {
                return this.ackAllTriggerField;
            }
            set
            {
                this.ackAllTriggerField = value;
            }
        }

        public string AckTrigger
        {
            get
            {
                return this.ackTriggerField;
            }
            set
            {
                this.ackTriggerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string AckComment
        {
            get
            {
                return this.ackCommentField;
            }
            set
            {
                this.ackCommentField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string RequireConfirmation
        {
            get
            {
                return this.requireConfirmationField;
            }
            set
            {
                this.requireConfirmationField = value;
            }
        }

        public string DisableAckOnDoubleClick
        {
            get
            {
                return this.disableAckOnDoubleClickField;
            }
            set
            {
                this.disableAckOnDoubleClickField = value;
            }
        }

        public string TotalItems
        {
            get
            {
                return this.totalItemsField;
            }
            set
            {
                this.totalItemsField = value;
            }
        }

        public string SelectedTag
        {
            get
            {
                return this.selectedTagField;
            }
            set
            {
                this.selectedTagField = value;
            }
        }

        public string FirstRowText
        {
            get
            {
                return this.firstRowTextField;
            }
            set
            {
                this.firstRowTextField = value;
            }
        }

        public string SelectedRowText
        {
            get
            {
                return this.selectedRowTextField;
            }
            set
            {
                this.selectedRowTextField = value;
            }
        }

        public string SummaryChanges
        {
            get
            {
                return this.summaryChangesField;
            }
            set
            {
                this.summaryChangesField = value;
            }
        }

        public string FilterPeriodStart
        {
            get
            {
                return this.filterPeriodStartField;
            }
            set
            {
                this.filterPeriodStartField = value;
            }
        }

        public string FilterPeriodEnd
        {
            get
            {
                return this.filterPeriodEndField;
            }
            set
            {
                this.filterPeriodEndField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public AlarmColumn[] Columns
        {
            get
            {
                return this.columnsField;
            }
            set
            {
                this.columnsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public AlarmColor[] Colors
        {
            get
            {
                return this.colorsField;
            }
            set
            {
                this.colorsField = value;
            }
        }
    }
}
