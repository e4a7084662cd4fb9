/*
 * Handler signature taking the sender and plain EventArgs, so it carries no further data.
 */
using System;

namespace ElleLix.Visualization.AnimationEditor
{
    public delegate void ShortcutChangedEventHandler(object sender, EventArgs e);
}
