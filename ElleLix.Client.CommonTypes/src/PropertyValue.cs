/*
 * Abstract base for bindable property values that persist either as binary or as XML. Subclasses
 * supply the override type name and both Load and Save pairs; each Load also receives a version
 * number.
 */
using ElleLix.Client.ViewApp.CommonTypes;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace ElleLix.Client.CommonTypes
{
  public abstract class PropertyValue : IBindablePropertyValue
  {
    public event PropertyChangedEventHandler PropertyChanged;

    public abstract string OverrideType { get; }
    /// <summary>
    /// Value, IsBound and BindingMode are plain virtual auto-properties that never call
    /// OnPropertyChanged, so subclasses must raise it themselves.
    /// </summary>
    public virtual object Value { get; set; }
    public virtual bool IsBound { get; set; }
    public virtual PropertyBindingMode BindingMode { get; set; }

    public abstract void Load(BinaryReader reader, int version);

    public abstract void Load(XElement actionOverride, int version);

    public abstract void Save(BinaryWriter writer);

    public abstract void Save(XElement actionOverride);

    /// <summary>
    /// When propertyName is omitted, CallerMemberName fills in the caller's name; with no
    /// subscribers nothing is raised.
    /// </summary>
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
