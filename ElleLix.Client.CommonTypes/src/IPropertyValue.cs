/*
 * Read-only untyped value that also supports property change notification.
 */
using System.ComponentModel;

namespace ElleLix.Client.CommonTypes
{
  public interface IPropertyValue : INotifyPropertyChanged
  {
    object Value { get; }
  }
}
