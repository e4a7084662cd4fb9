using System;
namespace WPFDocument.Base
{
  public interface ITagManager
  {
    /// <summary>
    /// selectedTag is valid only when this returns true.
    /// </summary>
    bool Browse(IntPtr wndHandle, bool enableExpression, TypeOrigin origin, string currentTag, out string selectedTag);
    bool ValidateTag(IntPtr wndHandle, string tagName, bool showMessage, bool createTag, bool blockTags);
  }

  /// <summary>
  /// The trailing numbers are the implicit enum values, so inserting a member shifts every later
  /// one.
  /// </summary>
  public enum TypeOrigin
  {
    // TagAttribute
    Unknwon, // 0

    // PageContext -> в WWM е Dlg_TagsBrowser
    Screen, // Screens -> ext , 1
    Task, // Tasks -> exe , 2

    // ScriptContext -> в WWM е Dlg_MethodSelector
    GlobalScript, // GlobalScripts -> gs   , 3
    StartupScript, // StartupScripts -> gss, 4
    TaskScript, // TaskScripts -> exs       , 5
    GraphicsScript, // GraphicsScripts -> gfs , 6
    ScreenScript, // ScreenScripts -> exs     , 7
  }
}
