using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.PropertyGridInternal;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// The editor's property grid: it tells its panel while a value is changed through it, and
    /// has the editor's commands follow each change. A value set on a property of the objects it
    /// shows, or of an object a property opens to (an element's fill style), is told to the
    /// editor's change service, before and after (with the old value and the new), as a
    /// designer's grid does for its components.
    /// </summary>
    public class CustomPropertyGrid : PropertyGrid
    {
        /// <summary>
        /// The panel the grid stands in.
        /// </summary>
        internal aaPropertiesPanel propPanel;

        /// <summary>
        /// The editor window whose elements the grid edits.
        /// </summary>
        internal aaGraphicEditorForm Host { get; set; }

        protected override PropertyTab CreatePropertyTab(Type tabType)
        {
            return tabType == typeof(PropertiesTab) ? new ChangeReportingTab(this) : base.CreatePropertyTab(tabType);
        }

        private class ChangeReportingTab : PropertiesTab
        {
            private readonly CustomPropertyGrid m_grid;

            public ChangeReportingTab(CustomPropertyGrid grid)
            {
                m_grid = grid;
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes)
            {
                return ChangeReportingProperty.Wrap(base.GetProperties(context, component, attributes), m_grid);
            }
        }

        private class ChangeReportingConverter : ExpandableObjectConverter
        {
            private readonly CustomPropertyGrid m_grid;

            public ChangeReportingConverter(CustomPropertyGrid grid)
            {
                m_grid = grid;
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                return ChangeReportingProperty.Wrap(base.GetProperties(context, value, attributes), m_grid);
            }
        }

        private class ChangeReportingProperty : aaCustomPropertyDescriptor
        {
            private readonly CustomPropertyGrid m_grid;

            public ChangeReportingProperty(PropertyDescriptor property, CustomPropertyGrid grid)
                : base(property, false)
            {
                m_grid = grid;
            }

            internal static PropertyDescriptorCollection Wrap(PropertyDescriptorCollection properties, CustomPropertyGrid grid)
            {
                PropertyDescriptor[] reporting = new PropertyDescriptor[properties.Count];
                for (int i = 0; i < reporting.Length; i++)
                    reporting[i] = new ChangeReportingProperty(properties[i], grid);
                return new PropertyDescriptorCollection(reporting);
            }

            public override TypeConverter Converter
            {
                get
                {
                    TypeConverter converter = base.Converter;
                    return converter.GetType() == typeof(ExpandableObjectConverter) ? new ChangeReportingConverter(m_grid) : converter;
                }
            }

            public override void SetValue(object component, object value)
            {
                IComponentChangeService changeService = m_grid.Host != null
                    ? m_grid.Host.ServiceProvider.GetService(typeof(IComponentChangeService)) as IComponentChangeService : null;
                object oldValue = GetValue(component);
                if (changeService != null)
                    changeService.OnComponentChanging(component, this);
                base.SetValue(component, value);
                if (changeService != null)
                    changeService.OnComponentChanged(component, this, oldValue, value);
            }
        }

        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            if (propPanel != null)
                propPanel.m_propertyChanged = true;
            base.OnPropertyValueChanged(e);
            if (Host != null)
                Host.UpdateToolbarState();
        }
    }
}
