/*
 * Extends a readable, change-notifying property value with a settable bound flag and binding mode.
 */
using ElleLix.Client.ViewApp.CommonTypes;
using System.ComponentModel;

namespace ElleLix.Client.CommonTypes
{
  public interface IBindablePropertyValue : IPropertyValue, INotifyPropertyChanged
  {
    bool IsBound { get; set; }
    PropertyBindingMode BindingMode { get; set; }
  }
}
