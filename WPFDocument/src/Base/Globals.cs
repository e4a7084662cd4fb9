/*
 * Holds the one shared tag manager that TagBrowser and AreaConfig read; it stays null until
 * something assigns it.
 */
namespace WPFDocument.Base
{
    public static class Globals
    {
        public static ITagManager TagManager { get; set; }
    }
}
