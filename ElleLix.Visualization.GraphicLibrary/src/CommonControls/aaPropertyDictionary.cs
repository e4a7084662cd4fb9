namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using System;
    using System.Collections;

    /// <summary>
    /// The property infos of a hosted control type by name, without regard to letter case. A
    /// missing name answers null. A dotted name ("Font.Size") whose parent is known but whose
    /// children were not read yet has them read first.
    /// </summary>
    public class aaPropertyDictionary : Hashtable
    {
        private readonly Type m_controlType;

        internal aaPropertyDictionary(Type controlType)
            : base(StringComparer.OrdinalIgnoreCase)
        {
            m_controlType = controlType;
        }

        public override object this[object key]
        {
            get
            {
                object value = base[key];
                string name = key as string;
                if (value == null && name != null)
                {
                    int dot = name.LastIndexOf('.');
                    aaControlPropertyInfo parent = dot > 0 ? this[name.Substring(0, dot)] as aaControlPropertyInfo : null;
                    if (parent != null)
                    {
                        aaControlPropertyInfo.PopulateControlProperty(m_controlType, parent);
                        value = base[key];
                    }
                }
                return value;
            }
            set { base[key] = value; }
        }
    }
}
