using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ElleLix.Visualization.GraphicLibrary.Common
{
  /// <summary>
  /// a dictionary that implements property change notification
  /// </summary>
  public class ExpandoObject2 : Dictionary<string, Tuple<object, object>>, INotifyPropertyChanged
  {
    /// <summary>
    /// Triggered when a property in the dictionary is modified
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
 
    /// <summary>
    /// Trigger property change notification
    /// </summary>
    /// <param name="name"></param>
    public void OnPropertyChanged(string name)
    {
      // Adding, removing or replacing entries through the dictionary API raises nothing. Only this
      // call raises the event, and SetValue makes it after each edit.
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(name));
      }
    }
  }

  /// <summary>
  /// Provider method that Returns a CustomTypeDescriptor
  /// </summary>
  public class ExpandoObjectTypeDescriptionProvider : TypeDescriptionProvider
  {
    #region private static member variable
    /// <summary>
    /// the default TypeDescriptor
    /// </summary>
    private readonly static TypeDescriptionProvider m_default = TypeDescriptor.GetProvider(typeof(ExpandoObject2));
    #endregion

    #region private read-only member variables

    /// <summary>
    /// Which propert customCategory are we interested in
    /// </summary>
    private readonly string m_category = string.Empty;

    /// <summary>
    /// a dictionary which holds the set of property names and types
    /// </summary>
    private readonly Dictionary<string, string> m_propertyTypes = new Dictionary<string, string>();

    /// <summary>
    /// a dictionary which holds the set of property names and descriptions
    /// </summary>
    private readonly Dictionary<string, string> m_propertyDescriptions = new Dictionary<string, string>();
    #endregion

    #region public constructor
    /// <summary>
    /// constructs an ExpandoObjectTypeDescriptionProvider
    /// </summary>
    public ExpandoObjectTypeDescriptionProvider(string propertyCategory,
      Dictionary<string, string> propertyTypes,
      Dictionary<string, string> propertyDescriptions)
      : base(m_default)
    {
      // The dictionaries are kept by reference, replacing the empty initializers. Entries the
      // caller adds later show up in descriptors built afterward.
      m_category = propertyCategory;
      m_propertyDescriptions = propertyDescriptions;
      m_propertyTypes = propertyTypes;
    }
    #endregion

    #region TypeDescriptionProvider methods
    /// <summary>
    /// Returns a CustomTypeDescriptor
    /// </summary>
    /// <param name="objectType">type of the object</param>
    /// <param name="instance">instance of the object</param>
    /// <returns>CustomTypeDescriptor for the ExpandoObject</returns>
    public override System.ComponentModel.ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
      ICustomTypeDescriptor defaultDescriptor = base.GetTypeDescriptor(objectType, instance);

      // Any non-null instance gets an ExpandoTypeDescriptor and must be an ExpandoObject2, since
      // its keys become the properties. Type-level queries with no instance get the default
      // descriptor.
      if (instance != null)
      {
        return new ExpandoTypeDescriptor(instance as ExpandoObject2, 
          m_category,
          m_propertyTypes,
          m_propertyDescriptions);
      }

      return defaultDescriptor;
    }
    #endregion
  }

  /// <summary>
  /// provides ExpandoObjects with the ability to describe their own custom attributes as PropertyDescriptors
  /// </summary>
  public class ExpandoTypeDescriptor : ICustomTypeDescriptor
  {
    /// <summary>
    /// provides PropertyDescriptors for our ExpandoObject instance
    /// </summary>
    private class ExpandoPropertyDescriptor : PropertyDescriptor
    {
      #region private read-only member variables
      /// <summary>
      /// a reference to the ExpandoObject
      /// </summary>
      private readonly ExpandoObject2 m_expando;
      /// <summary>
      /// name of the property
      /// </summary>
      private readonly string m_name;
      /// <summary>
      /// name of the category
      /// </summary>
      private readonly string m_category = string.Empty;
      /// <summary>
      /// the set of all property names and their types
      /// </summary>
      private readonly Dictionary<string, string> m_propertyTypes = new Dictionary<string, string>();
      /// <summary>
      /// the set of all property names and their descriptions
      /// </summary>
      private readonly Dictionary<string, string> m_propertyDescriptions = new Dictionary<string, string>();
      #endregion
      /// <summary>
      /// constructs an ExpandoPropertyDescriptor
      /// </summary>
      /// <param name="expando">a reference to the ExpandoObject</param>
      /// <param name="name">name of the property</param>
      /// <param name="category">category of the ExpandoObject</param>
      /// <param name="propertyTypes">a dictionary which holds the set of property names and types</param>
      /// <param name="propertyDescriptions">a dictionary which holds the set of property names and descriptions</param>
      public ExpandoPropertyDescriptor(ExpandoObject2 expando, 
        string name, 
        string category,
        Dictionary<string, string> propertyTypes, 
        Dictionary<string, string> propertyDescriptions)
        : base(name, null)
      {
        // The base receives no attributes. Category and Description come from the overrides below.
        m_expando = expando;
        m_name = name;
        m_category = category;
        m_propertyTypes = propertyTypes;
        m_propertyDescriptions = propertyDescriptions;
      }

      /// <summary>
      /// the Property Type of the property
      /// </summary>
      public override Type PropertyType
      {
        get
        {
          // The name must have an entry in propertyTypes, or the indexer throws
          // KeyNotFoundException.
          return GetPropertyType(m_propertyTypes[m_name]);
        }
      }

      private Type GetPropertyType(string strType)
      {
        // The type is that of the current value (Item2). A null current value therefore throws
        // NullReferenceException, here and in ComponentType.
        return m_expando[m_name].Item2.GetType();
      }

      /// <summary>
      /// Sets a new value for the Property
      /// </summary>
      /// <param name="component">the ExpandoObject itself</param>
      /// <param name="value">the new value</param>
      public override void SetValue(object component, object value)
      {
        // Tuples are immutable, so the entry is replaced. The old current value moves to Item1 and
        // the new value becomes Item2. Example: ("a", "b") set to "c" becomes ("b", "c").
        Tuple<object, object> tpl;
        // A name no longer in the dictionary is left alone, and no change is raised.
        if (m_expando.TryGetValue(m_name, out tpl))
        {
          // The key is removed first because Dictionary.Add throws on a duplicate key.
          m_expando.Remove(m_name);
          object vOrigValue = tpl.Item1;
          object vNewValue = tpl.Item2;
          vOrigValue = vNewValue;
          vNewValue = value;
          m_expando.Add(m_name, new Tuple<object, object>(vOrigValue, vNewValue));
          m_expando.OnPropertyChanged(m_name);
        }
      }

      /// <summary>
      /// Gets the value of the Property
      /// </summary>
      /// <param name="component">the ExpandoObject itself</param>
      /// <returns>the value of the property</returns>
      public override object GetValue(object component)
      {
          // The value comes from the dictionary this descriptor was built for, whatever component
          // is passed. A missing name throws KeyNotFoundException.
          return m_expando[m_name].Item2;
      }

      /// <summary>
      /// whether the Property is read-only
      /// </summary>
      public override bool IsReadOnly
      {
        get { return false; }
      }

      /// <summary>
      /// Returns the type of the property's current value
      /// </summary>
      public override Type ComponentType
      {
        get { return m_expando[m_name].Item2.GetType(); }
      }

      public override bool CanResetValue(object component)
      {
        return false;
      }

      public override void ResetValue(object component)
      {
      }

      /// <summary>
      /// No value can be reset. Returning false here makes a property grid show every value in
      /// normal rather than bold type.
      /// </summary>
      public override bool ShouldSerializeValue(object component)
      {
        return false;
      }

      public override string Category
      {
        get
        {
          // Every entry shares the one category given to the provider.
          return m_category;
        }
      }

      public override string Description
      {
        get
        {
          // Looked up by DisplayName, which equals the entry name because no DisplayNameAttribute
          // is supplied. A name without a description throws KeyNotFoundException.
          return m_propertyDescriptions[DisplayName];
        }
      }
    }

    #region private read-only member variables
    /// <summary>
    /// the ExpandoObject instance
    /// </summary>
    private readonly ExpandoObject2 m_expando;
    /// <summary>
    /// the name of the custom category
    /// </summary>
    private readonly string m_category = string.Empty;
    /// <summary>
    /// the set of all property names and their types
    /// </summary>
    private readonly Dictionary<string, string> m_propertyTypes = new Dictionary<string, string>();
    /// <summary>
    /// the set of all property names and their descriptions
    /// </summary>
    private readonly Dictionary<string, string> m_propertyDescriptions = new Dictionary<string, string>();
    #endregion

    #region public constructor

    /// <summary>
    /// constructs an ExpandoTypeDescriptor
    /// </summary>
    /// <param name="expando">the ExpandoObject instance</param>
    /// <param name="propCategory">the name of the custom category</param>
    /// <param name="propertyTypes">the set of all property names and their types</param>
    /// <param name="propertyDescriptions">the set of all property names and their descriptions</param>
    public ExpandoTypeDescriptor(ExpandoObject2 expando, 
      string propCategory,
      Dictionary<string, string> propertyTypes,
      Dictionary<string, string> propertyDescriptions)
    {
      // The dictionary and the lookup tables are shared by reference with the provider and with
      // every property descriptor built here.
      m_expando = expando;
      m_category = propCategory;
      m_propertyTypes = propertyTypes;
      m_propertyDescriptions = propertyDescriptions;
    }
    #endregion

    #region CustomTypeDescriptor methods
    public String GetComponentName()
    {
      // Passing true for noCustomTypeDesc makes TypeDescriptor describe this object by reflection
      // instead of calling back into it. Calling back would recurse.
      return TypeDescriptor.GetComponentName(this, true);
    }

    public EventDescriptor GetDefaultEvent()
    {
      return TypeDescriptor.GetDefaultEvent(this, true);
    }

    public String GetClassName()
    {
      return TypeDescriptor.GetClassName(this, true);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
      return TypeDescriptor.GetEvents(this, attributes, true);
    }

    EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
    {
      return TypeDescriptor.GetEvents(this, true);
    }

    public TypeConverter GetConverter()
    {
      return TypeDescriptor.GetConverter(this, true);
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      // Returning the dictionary makes the grid pass it as the component to GetValue and SetValue.
      return m_expando;
    }

    public AttributeCollection GetAttributes()
    {
      return TypeDescriptor.GetAttributes(this, true);
    }

    public object GetEditor(Type editorBaseType)
    {
      return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    public PropertyDescriptor GetDefaultProperty()
    {
      return null;
    }

    PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
    {
      return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[] { });
    }

    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      // A fresh descriptor is built per key on every call, so entries added or removed since the
      // last call appear at the next query. The attributes filter does not narrow the result.
      PropertyDescriptor[] props = m_expando.Keys
        .Select(x => new ExpandoPropertyDescriptor(m_expando, x, m_category, m_propertyTypes, m_propertyDescriptions))
        .ToArray();

      return new PropertyDescriptorCollection(props);
    }

    #endregion
  }
}
