/*
 * Groups build and component identity strings as compile-time constants in two sealed classes
 * whose private constructors prevent outside instantiation.
 */
namespace CymeTix
{
  internal sealed class Versioning
  {
    public const string Company = "Northwind Labs";
    public const string Product = "InTouch";
    public const string Copyright = "© 2021 Northwind Labs. All rights reserved.";
    public const string Trademark = "Refer to: https://legal.northwind.example/trademarks";
    public const string Configuration = "Release";
    /// <summary>
    /// Being const, these values are copied into referencing code at compile time, so users see
    /// changes only after rebuilding.
    /// </summary>
    public const string BuildNumber = "6200";
    public const string BuildMaintenanceNumber = "1867";
    public const string BldRevision = "1";

    Versioning()
    {
    }
  }

  internal sealed class ComponentVersioning
  {
    /// <summary>
    /// Stored as strings, so leading zeros are kept wherever the value is used.
    /// </summary>
    public const string ComponentVersion = "0732";
    public const string ComponentMaintenanceVersion = "0000";
    public const string ComponentName = "GraphicEditor";
    ComponentVersioning()
    {
    }
  }

}
