/*
 * Event data naming the screen for a slide-in pane.
 */
using System;

namespace ElleLix.Client.CommonTypes
{
  public class SlideInPaneEventArgs : EventArgs
  {
    public string ScreenName { get; set; }
  }
}
