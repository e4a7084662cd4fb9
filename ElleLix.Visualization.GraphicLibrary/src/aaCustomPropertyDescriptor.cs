/*
 * Wraps another property descriptor and forwards value access, type information and serialization
 * checks to it. The only thing it adds is a read-only flag fixed at construction.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A property of an element shown in the property grid, read-only or not as the element's
    /// state says, otherwise the same as the property it wraps.
    /// </summary>
    public class aaCustomPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor m_inner;
        private readonly bool m_readOnly;

        public aaCustomPropertyDescriptor(PropertyDescriptor inner, bool readOnly)
            : base(inner)
        {
            m_inner = inner;
            m_readOnly = readOnly;
        }

        public override bool IsReadOnly
        {
            // The flag can only add a restriction: a wrapped read-only property stays read-only
            // when readOnly is false.
            get { return m_readOnly || m_inner.IsReadOnly; }
        }

        public override Type ComponentType
        {
            get { return m_inner.ComponentType; }
        }

        public override Type PropertyType
        {
            get { return m_inner.PropertyType; }
        }

        public override bool CanResetValue(object component)
        {
            // The flag is consulted only here and in IsReadOnly; ResetValue and SetValue forward
            // to the wrapped descriptor unchanged.
            return !IsReadOnly && m_inner.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return m_inner.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            m_inner.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            m_inner.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return m_inner.ShouldSerializeValue(component);
        }
    }
}
