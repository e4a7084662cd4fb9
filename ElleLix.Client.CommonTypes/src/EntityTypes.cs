/*
 * Bit flags for entity kinds; each member is a distinct power of two, so Graphic | Layout gives 3.
 */
using System;

namespace ElleLix.Client.CommonTypes
{
  [Flags]
  public enum EntityTypes
  {
    None = 0,
    Graphic = 1,
    Layout = 2,
    ScreenProfile = 4,
    App = 8,
    AppConfig = 16,
    Logic = 32,
    CustomScriptLibrary = 64,
    ViewApp = 128,
    ExternalContent = 256,
    Widget = 512,
  }
}
