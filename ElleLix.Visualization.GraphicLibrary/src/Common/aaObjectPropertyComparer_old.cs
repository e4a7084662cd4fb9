/*
 * Orders any objects by the text of one property's value. The value is read through a
 * PropertyDescriptor when one was given and otherwise by reflection using the property name.
 */
namespace ElleLix.Visualization.GraphicLibrary.Common
{
  using System.Collections;
  using System.ComponentModel;

  public class aaObjectPropertyComparer_old : System.Collections.IComparer
  {
    private string PropertyName;
    private PropertyDescriptor PropertyDescriptor;

    public aaObjectPropertyComparer_old(PropertyDescriptor desc)
    {
      PropertyDescriptor = desc;
      PropertyName = desc.Name;
    }

    public aaObjectPropertyComparer_old(string name)
    {
      PropertyName = name;
    }

    public int Compare(object x, object y)
    {
      object objX = null;
      // Any failure while reading the value, such as a missing property, is swallowed and leaves
      // the value null.
      try 
      {
        if (PropertyDescriptor != null)
        {
          objX = PropertyDescriptor.GetValue(x);
        }
        else
        {
          objX = x.GetType().GetProperty(PropertyName).GetValue(x, null);
        }
      }
      catch
      {
      }

      object objY = null;
      try 
      {
        if (PropertyDescriptor != null)
        {
          objY = PropertyDescriptor.GetValue(y);
        }
        else
        {
          objY = x.GetType().GetProperty(PropertyName).GetValue(y, null);
        }
      }
      catch
      {
      }
      // Null values sort first and two nulls are equal. Non-null values compare by ToString under
      // the current culture's rules.
      if (objX != null && objY == null) return 1;
      if (objX == null && objY != null) return -1;
      if (objX == null && objY == null) return 0;
      
      return System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare(objX.ToString(), objY.ToString());
    }
  }
}
