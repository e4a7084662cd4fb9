using System.Diagnostics;

namespace StudioScreen
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GridControlType : ObjectBase
    {

        private string dataSourceTypeField;

        private string disableField;

        private string securityField;

        private string reloadField;

        private string rowNumberField;

        private string numberOfRowsField;

        private string highlightColorField;

        private string textColorField;

        private string oddLinesColorField;

        private string evenLinesColorField;

        private string showIDColumnField;

        private string allowSortingField;

        private string selectedValuesSizeField;

        private string selectedValuesField;

        private GridColumn[] columnsField;

        private DataBaseSettings[] dataBasesField;

        private string conditionField;

        private string saveTriggerField;
        private string saveOnDataChangeField;
        private string insertField;

        private string insertValuesField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string DataSourceType
        {
            get
            {
                return this.dataSourceTypeField;
            }
            set
            {
                this.dataSourceTypeField = value;
            }
        }

        public string Disable
        {
            get
            {
                return this.disableField;
            }
            set
            {
                this.disableField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Security
        {
            get
            {
                return this.securityField;
            }
            set
            {
                this.securityField = value;
            }
        }

        public string Reload
        {
            get
            {
                return this.reloadField;
            }
            set
            {
                this.reloadField = value;
            }
        }

        public string RowNumber
        {
            get
            {
                return this.rowNumberField;
            }
            set
            {
                this.rowNumberField = value;
            }
        }

        public string NumberOfRows
        {
            get
            {
                return this.numberOfRowsField;
            }
            set
            {
                this.numberOfRowsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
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

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string TextColor
        {
            get
            {
                return this.textColorField;
            }
            set
            {
                this.textColorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string OddLinesColor
        {
            get
            {
                return this.oddLinesColorField;
            }
            set
            {
                this.oddLinesColorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string EvenLinesColor
        {
            get
            {
                return this.evenLinesColorField;
            }
            set
            {
                this.evenLinesColorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string ShowIDColumn
        {
            get
            {
                return this.showIDColumnField;
            }
            set
            {
                this.showIDColumnField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string AllowSorting
        {
            get
            {
                return this.allowSortingField;
            }
            set
            {
                this.allowSortingField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string SelectedValuesSize
        {
            get
            {
                return this.selectedValuesSizeField;
            }
            set
            {
                this.selectedValuesSizeField = value;
            }
        }

        public string SelectedValues
        {
            get
            {
                return this.selectedValuesField;
            }
            set
            {
                this.selectedValuesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Column", IsNullable = false)]
        public GridColumn[] Columns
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

        [System.Xml.Serialization.XmlArrayItemAttribute("DataBase", IsNullable = false)]
        public DataBaseSettings[] DataBases
        {
            get
            {
                return this.dataBasesField;
            }
            set
            {
                this.dataBasesField = value;
            }
        }

        public string Condition
        {
            get
            {
                return this.conditionField;
            }
            set
            {
                this.conditionField = value;
            }
        }

        public string SaveTrigger
        {
            get
            {
                return this.saveTriggerField;
            }
            set
            {
                this.saveTriggerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string SaveOnDataChange
        {
            get
            {
                return this.saveOnDataChangeField;
            }
            set
            {
                this.saveOnDataChangeField = value;
            }
        }

        public string Insert
        {
            get { return this.insertField; }
            set { this.insertField = value; }
        }

        public string InsertValues
        {
            get
            {
                return this.insertValuesField;
            }
            set
            {
                this.insertValuesField = value;
            }
        }
    }
}
