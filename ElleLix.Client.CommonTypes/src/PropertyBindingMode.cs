namespace ElleLix.Client.ViewApp.CommonTypes
{
  /// <summary>
  /// How a bound property value follows its reference: OneWay reads it, TwoWay also writes it back.
  /// </summary>
  public enum PropertyBindingMode
  {
    OneWay,
    TwoWay,
  }
}
