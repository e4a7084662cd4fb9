using System.Drawing.Design;

namespace ScreenDataContracts
{
  /// <summary>
  /// AlignHorizontalType Configuration Enumeration
  /// </summary>
  public enum AlignHorizontalType
  {
    Left = 0,
    Center,
    Right
  }

  /// <summary>
  /// The Align Type enum. Align tells object where to draw it self in container
  /// </summary>
  public enum AlignType
  {
    TopLeft = 0,
    TopCenter,
    TopRight,
    CenterLeft,
    Center,
    CenterRight,
    BottomLeft,
    BottomCenter,
    BottomRight
  }

  public enum AlignVerticalType
  {
    Top,
    Center,
    Bottom
  }

  public enum AnimationColorTypeType
  {
    ByLimit = 0,
    ByColor
  }

   /// <summary>
  /// Bargraph GUI object direction enumeration
  /// </summary>
  public enum BargraphTypeDirection
  {
    Vertical = 0,
    Horizontal
  }

  /// <summary>
  /// Bargraph GUI object orientation enumeration
  /// </summary>
  public enum BargraphTypeOrientation
  {
    Up = 0,
    Center,
    Down
  }

  public enum BlinkType
  {
    None = 0,
    Slow,
    Fast
  }

  public enum BorderTypeStyle
  {
    NoLine = -1,
    SolidLine,
    DashedLine,
    Etched,
    Raised,
    Sunken
  }

  /// <summary>
  ///  Button object style enumeration
  /// </summary>
  public enum ButtonTypeButtonStyle
  {
    Standard = 0,
    OSLike,

    Soft3D = 6,

    Sharp3D = 7
  }

  /// <summary>
  ///  Instead of text button can display image in different positions
  /// </summary>
  public enum ButtonTypeImageAlignment
  {
    Top = 0,

    Bottom,

    Left,

    Right
  }

  public enum ButtonTypeImgSizeType
  {
    Auto = 0,

    Custom
  }
}
