namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// One property of a hosted control type, in a tree whose root stands for the type itself:
    /// the control's properties are the root's children, and a property whose type the property
    /// grid expands (Font, Size, Point, a vendor's expandable settings) has that type's properties
    /// as its children, read when first needed. The tree of a type is shared by all elements
    /// showing that type; the values read from each control (or collection item) are kept apart
    /// per instance, so a change can be told by comparing with the value read before.
    /// </summary>
    public class aaControlPropertyInfo
    {
        private class TypeEntry
        {
            internal int References;
            internal aaControlPropertyInfo Root;
            internal aaPropertyDictionary Map;
            internal aaPropertyDictionary Flat;
            internal aaPropertyDictionary Browseable;
        }

        private class ValueEntry
        {
            internal object Value;
            internal bool HasValue;
            internal bool NotifyChange;
        }

        private static readonly Dictionary<Type, TypeEntry> s_types = new Dictionary<Type, TypeEntry>();
        private static readonly ConditionalWeakTable<object, Dictionary<aaControlPropertyInfo, ValueEntry>> s_values =
            new ConditionalWeakTable<object, Dictionary<aaControlPropertyInfo, ValueEntry>>();

        private readonly PropertyDescriptor m_descriptor;
        private readonly Type m_type;
        private readonly aaControlPropertyInfo m_parent;
        private readonly List<aaControlPropertyInfo> m_children = new List<aaControlPropertyInfo>();
        private bool m_childrenPopulated;

        private aaControlPropertyInfo(Type type)
        {
            m_type = type;
        }

        private aaControlPropertyInfo(PropertyDescriptor descriptor, aaControlPropertyInfo parent)
        {
            m_descriptor = descriptor;
            m_type = descriptor.PropertyType;
            m_parent = parent;
        }

        #region Type trees and control instances

        public static void AddControlTypeReference(Type controlType)
        {
            GetTypeEntry(controlType).References++;
        }

        /// <summary>
        /// Drops the type's tree once no element shows the type any more.
        /// </summary>
        public static void RemoveControlTypeReference(Type controlType)
        {
            TypeEntry entry;
            if (s_types.TryGetValue(controlType, out entry) && --entry.References <= 0)
                s_types.Remove(controlType);
        }

        public static void AddControlInstance(Control control)
        {
            s_values.GetValue(control, key => new Dictionary<aaControlPropertyInfo, ValueEntry>());
        }

        /// <summary>
        /// Forgets every value read from the control.
        /// </summary>
        public static void RemoveControlInstance(Control control)
        {
            s_values.Remove(control);
        }

        public static aaControlPropertyInfo GetControlPropertyInfoRoot(Type controlType)
        {
            return GetTypeEntry(controlType).Root;
        }

        /// <summary>
        /// Every property of the type read so far, by its dotted name ("Font.Size").
        /// </summary>
        public static aaPropertyDictionary GetControlPropertyMap(Type controlType)
        {
            return GetTypeEntry(controlType).Map;
        }

        /// <summary>
        /// The control's own properties (the first level of the tree).
        /// </summary>
        public static aaPropertyDictionary GetFlatControlPropertyMap(Type controlType)
        {
            return GetTypeEntry(controlType).Flat;
        }

        /// <summary>
        /// The control's own properties the property grid shows.
        /// </summary>
        public static aaPropertyDictionary GetBrowseablePropertyMap(Type controlType)
        {
            return GetTypeEntry(controlType).Browseable;
        }

        /// <summary>
        /// Reads the child properties of a property of the control type, once, and adds them to
        /// the type's property map.
        /// </summary>
        public static void PopulateControlProperty(Type controlType, aaControlPropertyInfo propInfo)
        {
            if (propInfo.m_childrenPopulated)
                return;
            propInfo.PopulateChildren();
            TypeEntry entry;
            if (s_types.TryGetValue(controlType, out entry))
            {
                foreach (aaControlPropertyInfo child in propInfo.m_children)
                    entry.Map[child.HierarchicalName] = child;
            }
        }

        /// <summary>
        /// The properties the grid shows for the control that its vendor wrote: those declared by
        /// the control type and its ancestors below the first type in UserControl's ancestry the
        /// control derives from.
        /// </summary>
        public static PropertyDescriptor[] GetControlProperties(Type controlType)
        {
            Type frameworkType = typeof(UserControl);
            while (!frameworkType.IsAssignableFrom(controlType))
                frameworkType = frameworkType.BaseType;

            List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(controlType, new Attribute[] { BrowsableAttribute.Yes }))
            {
                if (!descriptor.ComponentType.IsAssignableFrom(frameworkType))
                    properties.Add(descriptor);
            }
            return properties.ToArray();
        }

        /// <summary>
        /// A tree for a collection item's type, with all its levels read, for saving the item and
        /// creating it again.
        /// </summary>
        public static aaControlPropertyInfo GetItemPropertyInfoRoot(object item)
        {
            aaControlPropertyInfo root = new aaControlPropertyInfo(item.GetType());
            root.PopulateAll();
            return root;
        }

        private static TypeEntry GetTypeEntry(Type controlType)
        {
            TypeEntry entry;
            if (!s_types.TryGetValue(controlType, out entry))
            {
                entry = new TypeEntry();
                entry.Root = new aaControlPropertyInfo(controlType);
                entry.Map = new aaPropertyDictionary(controlType);
                entry.Flat = new aaPropertyDictionary(controlType);
                entry.Browseable = new aaPropertyDictionary(controlType);
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(controlType))
                {
                    aaControlPropertyInfo info = new aaControlPropertyInfo(descriptor, entry.Root);
                    entry.Root.m_children.Add(info);
                    entry.Map[info.Name] = info;
                    entry.Flat[info.Name] = info;
                    if (info.IsBrowsable)
                        entry.Browseable[info.Name] = info;
                }
                entry.Root.m_childrenPopulated = true;
                s_types.Add(controlType, entry);
            }
            return entry;
        }

        /// <summary>
        /// Reads the properties of the property's type as its children when the property grid
        /// expands that type; not for a component (another object the control refers to) nor for
        /// a type one of the properties it lies in already has, so the tree ends.
        /// </summary>
        private void PopulateChildren()
        {
            m_childrenPopulated = true;
            if (IsNativeType || m_type.IsPrimitive || m_type.IsEnum || typeof(IComponent).IsAssignableFrom(m_type)
                || !TypeDescriptor.GetConverter(m_type).GetPropertiesSupported())
                return;
            for (aaControlPropertyInfo parent = m_parent; parent != null; parent = parent.m_parent)
            {
                if (parent.m_type == m_type)
                    return;
            }
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(m_type))
                m_children.Add(new aaControlPropertyInfo(descriptor, this));
        }

        private void PopulateAll()
        {
            if (m_parent == null)
            {
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(m_type))
                    m_children.Add(new aaControlPropertyInfo(descriptor, this));
                m_childrenPopulated = true;
            }
            else
            {
                PopulateChildren();
            }
            foreach (aaControlPropertyInfo child in m_children)
                child.PopulateAll();
        }

        #endregion

        #region Metadata

        public string Name
        {
            get { return m_descriptor != null ? m_descriptor.Name : m_type.Name; }
        }

        /// <summary>
        /// The name below the control, e.g. "Font.Size".
        /// </summary>
        public string HierarchicalName
        {
            get { return m_parent == null || m_parent.m_parent == null ? Name : m_parent.HierarchicalName + "." + Name; }
        }

        public Type PropertyType
        {
            get { return m_type; }
        }

        public aaControlPropertyInfo Parent
        {
            get { return m_parent; }
        }

        public IList<aaControlPropertyInfo> ChildProperties
        {
            get { return m_children; }
        }

        /// <summary>
        /// True for a property of the control itself (not of one of its property values).
        /// </summary>
        public bool IsTopLevel
        {
            get { return m_parent != null && m_parent.m_parent == null; }
        }

        public bool CanWrite
        {
            get { return m_descriptor != null && !m_descriptor.IsReadOnly; }
        }

        public bool IsBrowsable
        {
            get { return m_descriptor != null && m_descriptor.IsBrowsable; }
        }

        /// <summary>
        /// True for a type a data value holds as it is: a number, a text, a time or a duration.
        /// </summary>
        public bool IsNativeType
        {
            get
            {
                return (m_type.IsPrimitive && m_type != typeof(IntPtr) && m_type != typeof(UIntPtr)) || m_type == typeof(string)
                    || m_type == typeof(decimal) || m_type == typeof(DateTime) || m_type == typeof(TimeSpan);
            }
        }

        public bool IsCollection
        {
            get { return typeof(IList).IsAssignableFrom(m_type) || typeof(IDictionary).IsAssignableFrom(m_type); }
        }

        /// <summary>
        /// True when one of the properties this one lies in holds a value type, so a new value
        /// reaches the control only when those are written back.
        /// </summary>
        public bool IsValueTypeDescendant
        {
            get
            {
                for (aaControlPropertyInfo parent = m_parent; parent != null && parent.m_parent != null; parent = parent.m_parent)
                {
                    if (parent.m_type.IsValueType)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The value's converter writes it as text.
        /// </summary>
        public bool SupportsConversionsTo
        {
            get { return Converter.CanConvertTo(typeof(string)); }
        }

        /// <summary>
        /// The value can be made from text.
        /// </summary>
        public bool SupportsConversionsFrom
        {
            get { return Converter.CanConvertFrom(typeof(string)); }
        }

        private TypeConverter Converter
        {
            get { return m_descriptor != null ? m_descriptor.Converter : TypeDescriptor.GetConverter(m_type); }
        }

        public aaControlPropertyInfo FindPropertyInfo(string name)
        {
            return m_children.Find(child => string.Equals(child.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// True when the given property is one of those this one lies in.
        /// </summary>
        public bool IsChildOf(aaControlPropertyInfo propInfo)
        {
            for (aaControlPropertyInfo parent = m_parent; parent != null; parent = parent.m_parent)
            {
                if (parent == propInfo)
                    return true;
            }
            return false;
        }

        #endregion

        #region Values of an instance

        /// <summary>
        /// Reads the property from the owner (through the values read for the properties it lies
        /// in) and keeps it; returns true when it differs from the value kept before, or none was.
        /// </summary>
        public bool UpdatePropertyValue(object owner)
        {
            if (m_parent == null)
                return false;
            object container = m_parent.GetPropertyValue(owner);
            object value = container != null ? m_descriptor.GetValue(container) : null;
            ValueEntry entry = GetEntry(owner);
            bool changed = !entry.HasValue || !object.Equals(entry.Value, value);
            entry.Value = value;
            entry.HasValue = true;
            return changed;
        }

        /// <summary>
        /// The value kept for the owner, read first if there is none (the owner itself for the
        /// root).
        /// </summary>
        public object GetPropertyValue(object owner)
        {
            if (m_parent == null)
                return owner;
            ValueEntry entry = GetEntry(owner);
            if (!entry.HasValue)
                UpdatePropertyValue(owner);
            return entry.Value;
        }

        /// <summary>
        /// Sets the property to a new value, made from text or converted to the property's type
        /// when needed; isModified tells whether the value the property then has differs from
        /// the one it had.
        /// </summary>
        public void SetPropertyValue(object owner, object newValue, out bool isModified)
        {
            isModified = false;
            if (m_parent == null)
                return;
            object container = m_parent.GetPropertyValue(owner);
            if (container == null)
                return;
            object before = GetPropertyValue(owner);
            m_descriptor.SetValue(container, ConvertToPropertyType(newValue));
            UpdatePropertyValue(owner);
            isModified = !object.Equals(before, GetPropertyValue(owner));
        }

        /// <summary>
        /// Writes the value kept for the owner back to the property, as a value-type property
        /// must be after one of its members was set.
        /// </summary>
        public void SetPropertyValue(object owner)
        {
            if (m_parent == null)
                return;
            object container = m_parent.GetPropertyValue(owner);
            if (container != null)
                m_descriptor.SetValue(container, GetPropertyValue(owner));
        }

        /// <summary>
        /// The value as text, as the property's converter writes it.
        /// </summary>
        public object GetIntegralValue(object owner)
        {
            object value = GetPropertyValue(owner);
            return value != null ? Converter.ConvertToString(value) : null;
        }

        /// <summary>
        /// Forgets the values kept for the owner of this property and the ones below it.
        /// </summary>
        public void ClearPropertyValues(object owner)
        {
            Dictionary<aaControlPropertyInfo, ValueEntry> values;
            if (owner == null || !s_values.TryGetValue(owner, out values))
                return;
            foreach (aaControlPropertyInfo info in new List<aaControlPropertyInfo>(values.Keys))
            {
                if (info == this || info.IsChildOf(this))
                    values.Remove(info);
            }
        }

        public bool GetNotifyChange(object owner)
        {
            return GetEntry(owner).NotifyChange;
        }

        public void SetNotifyChange(object owner, bool notify)
        {
            GetEntry(owner).NotifyChange = notify;
        }

        /// <summary>
        /// The value as data of the preferred type; Unknown keeps the value's own type (text for
        /// a value no data type holds).
        /// </summary>
        public aaData GetPropertyDataValue(object owner, aaDataType preferredtype)
        {
            object value = GetPropertyValue(owner);
            aaData data = new aaData();
            switch (preferredtype)
            {
                case aaDataType.Boolean:
                    data.Boolean = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                    break;
                case aaDataType.Integer:
                case aaDataType.Smallint:
                    data.Integer = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    break;
                case aaDataType.Float:
                case aaDataType.Real:
                    data.Float = Convert.ToSingle(value, CultureInfo.InvariantCulture);
                    break;
                case aaDataType.Double:
                    data.Double = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    break;
                case aaDataType.Time:
                case aaDataType.DateTime:
                case aaDataType.SmallDateTime:
                    data.Time = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                    break;
                case aaDataType.ElapsedTime:
                case aaDataType.TimeSpan:
                    data.ElapsedTime = (TimeSpan)value;
                    break;
                case aaDataType.Unknown:
                    data = IsNativeType || m_type.IsEnum || value == null ? new aaData(value) : new aaData(Converter.ConvertToString(value));
                    break;
                default:
                    data.String = value == null ? string.Empty : (value is string ? (string)value : Converter.ConvertToString(value));
                    break;
            }
            return data;
        }

        /// <summary>
        /// Sets the property from data; false when the data does not convert to the property's
        /// type or the property refused it.
        /// </summary>
        public bool SetPropertyDataValue(object owner, aaData value, out bool isModified)
        {
            isModified = false;
            if (value == null)
                return false;
            try
            {
                object newValue = m_type == typeof(string) ? value.String : value.Value;
                SetPropertyValue(owner, newValue, out isModified);
                return true;
            }
            catch (Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogWarning("Unable to set property " + HierarchicalName + ": " + ex.Message);
                return false;
            }
        }

        private object ConvertToPropertyType(object value)
        {
            if (value == null || m_type.IsInstanceOfType(value))
                return value;
            string text = value as string;
            if (text != null)
                return Converter.ConvertFromString(text);
            if (m_type.IsEnum)
                return Enum.ToObject(m_type, value);
            return Convert.ChangeType(value, m_type, CultureInfo.InvariantCulture);
        }

        private ValueEntry GetEntry(object owner)
        {
            Dictionary<aaControlPropertyInfo, ValueEntry> values = s_values.GetValue(owner, key => new Dictionary<aaControlPropertyInfo, ValueEntry>());
            ValueEntry entry;
            if (!values.TryGetValue(this, out entry))
            {
                entry = new ValueEntry();
                values.Add(this, entry);
            }
            return entry;
        }

        #endregion
    }
}
