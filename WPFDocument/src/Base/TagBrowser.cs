/*
 * Runs the shared tag manager's Browse and returns its result and tag name. With no manager set,
 * it returns false and a null name.
 */
namespace WPFDocument.Base
{
    using System;

    public static class TagBrowser
    {
        public static bool Browse(out string tagName)
        {
            //instantiate variables 
            tagName = null;

            if (Globals.TagManager == null)
                return false;

            //browse the selected tagbrowser
            return Globals.TagManager.Browse(IntPtr.Zero, false, TypeOrigin.Unknwon, null, out tagName);
        }
    }
}
