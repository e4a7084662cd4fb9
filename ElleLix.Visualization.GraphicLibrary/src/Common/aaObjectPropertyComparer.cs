/*
 * Orders aaBindingItem objects by one of their members. The member is chosen by a property name,
 * given directly or taken from a PropertyDescriptor's Name.
 */
namespace ElleLix.Visualization.GraphicLibrary.Common
{
  using System;
  using System.Collections;
  using System.ComponentModel;

  public class aaObjectPropertyComparer : System.Collections.IComparer
  {
    private string PropertyName;
    private PropertyDescriptor PropertyDescriptor;

    public aaObjectPropertyComparer(PropertyDescriptor desc)
    {
      PropertyDescriptor = desc;
      PropertyName = desc.Name;
    }

    public aaObjectPropertyComparer(string name)
    {
      PropertyName = name;
    }

    public int Compare(object x, object y)
    {
      aaBindingItem objX = (aaBindingItem)x;
      aaBindingItem objY = (aaBindingItem)y;

      // The name's position in aaBindingItem.s_PropertyNames selects the member: 0 Name, 1 Type, 2
      // Value, 3 Direction, 4 Reference. Any other position makes all items compare equal.
      int n = aaBindingItem.s_PropertyNames.IndexOf(PropertyName);

      switch (n)
      {
        case 0:
          return objX.Name.CompareTo(objY.Name);

        case 1:
          return objX.Type.CompareTo(objY.Type);

        case 2:
          // Null values sort before non-null ones. Other values compare by their ToString text,
          // and an exception during the comparison yields 0.
          try
          {
            if (objX.Value == null && objY.Value != null) return -1;

            if (objX.Value != null && objY.Value == null) return 1;

            if (objX.Value == null && objY.Value == null) return 0;

            return objX.Value.ToString().CompareTo(objY.Value.ToString());
          }
          catch 
          {
            return 0;
          }
        case 3:
          int dirX = (int)objX.Direction;
          int dirY = (int)objY.Direction;

          if (dirX == dirY) return 0;

          if (dirX < dirY) return -1;

          return 1;

        case 4:
          return objX.Reference.CompareTo(objY.Reference);
        default:
          return 0;
      }
    }
  }
}
