/*
 * Wraps an existing property descriptor so that a property's name, type, description and value
 * access all come from that descriptor, while a flag can make the property report itself as
 * read-only and not resettable. WizardToolTipEventArgs carries a single tooltip string as event
 * data.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace ElleLix.Visualization.WizardOptions
{
    [ExcludeFromCodeCoverage]

    public class WizardPropertyDescriptor : PropertyDescriptor
    {
        #region Class Members
        /// <summary>
        /// Every member below reads from or forwards to this descriptor. The same object is also
        /// passed to the base constructor, which copies its name and attributes.
        /// </summary>
        private PropertyDescriptor parent;
        /// <summary>
        /// When true, IsReadOnly returns true and CanResetValue returns false, whatever the parent
        /// reports. When false, both come from the parent.
        /// </summary>
        private bool readOnly;
        #endregion

        #region Constructors
        public WizardPropertyDescriptor(PropertyDescriptor parent, bool readOnly)
            : base(parent)
        {
            this.parent = parent;
            this.readOnly = readOnly;                
        }
        #endregion

        #region Property Get/Set
        public override string DisplayName
        {
            get { return parent.DisplayName; }
        }

        public override Type PropertyType
        {
            get { return parent.PropertyType; }
        }

        /// <summary>
        /// When readOnly is false, the parent decides, so an already read-only parent stays
        /// read-only.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                if (readOnly)
                {
                    return true;
                }
                else
                {
                    return parent.IsReadOnly;
                }
            }
        }

        public override String Description
        {
            get
            {
                return parent.Description;
            }
        }

        public override Type ComponentType
        {
            get { return parent.ComponentType; }
        }
        #endregion

        #region Methods
        public override bool ShouldSerializeValue(object component)
        {
            return parent.ShouldSerializeValue(component);
        }

        public override object GetValue(object component)
        {
            return parent.GetValue(component);
        }

        /// <summary>
        /// SetValue and ResetValue still pass straight to the parent even when readOnly is set.
        /// Only what the grid is told changes.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            parent.SetValue(component, value);
        }

        public override void ResetValue(object component)
        {
           parent.ResetValue(component);
        }

        /// <summary>
        /// Follows the same rule as IsReadOnly, so a property shown as read-only is never offered a
        /// reset.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            if (readOnly)
            {
                return false;
            }
            else
            {
                return parent.CanResetValue(component);
            }
        } 
        #endregion
    }

    /// <summary>
    /// The tooltip is set once in the constructor and can only be read afterwards. A null value is
    /// stored and returned as it is.
    /// </summary>
    public class WizardToolTipEventArgs : EventArgs
    {
        #region Private Members
        private string toolTip;
        #endregion

        public WizardToolTipEventArgs(string toolTip)
        {
            this.toolTip = toolTip;
        }

        public string ToolTip
        {
            get
            {
                return this.toolTip;
            }
        }
    }
}
