/*
 * Wraps a native search library through P/Invoke: the constructor opens a document for a file path
 * and keeps the integer handle it returns, each Add method sends a piece of content with its
 * locator string to that handle, and Save passes the handle to the native save call and returns
 * its result. Strings are marshaled as UTF-16 because of CharSet.Unicode.
 */
using System;
using System.Runtime.InteropServices;
namespace studio_search
{
    public class SearchDocument
    {
        [DllImport("StudioSearchWrapper.dll", CharSet = CharSet.Unicode)]
        static extern Int32 StudioSearchOpen(String file_path);
        [DllImport("StudioSearchWrapper.dll", CharSet = CharSet.Unicode)]
        static extern int StudioSearchAddSymbol(Int32 doc, String content, String locator);
        [DllImport("StudioSearchWrapper.dll", CharSet = CharSet.Unicode)]
        static extern int StudioSearchAddStringExpression(Int32 doc, String content, String locator);
        [DllImport("StudioSearchWrapper.dll", CharSet = CharSet.Unicode)]
        static extern int StudioSearchAddExpression(Int32 doc, String content, String locator);
        [DllImport("StudioSearchWrapper.dll", CharSet = CharSet.Unicode)]
        static extern Int32 StudioSearchAddText(Int32 doc, String content, String locator);
        [DllImport("StudioSearchWrapper.dll", CharSet = CharSet.Unicode)]
        static extern Int32 StudioSearchAddScript(Int32 doc, String content, String locator);
        [DllImport("StudioSearchWrapper.dll", CharSet = CharSet.Unicode)]
        static extern bool StudioSearchSave(Int32 doc);

        /// <summary>
        /// Native document handle from StudioSearchOpen, used by every later call; its value is not
        /// checked.
        /// </summary>
        Int32 _doc;

        public SearchDocument(String file_path)
        {
            _doc = StudioSearchOpen(file_path);
        }

        public void AddSymbol(String symbol, String locator)
        {
            // The integer the native call returns is ignored, here and in every other Add method.
            StudioSearchAddSymbol(_doc, symbol, locator);
        }

        public void AddStringExpression(String string_expression, String locator)
        {
            StudioSearchAddStringExpression(_doc, string_expression, locator);
        }

        public void AddExpression(String expression, String locator)
        {
            StudioSearchAddExpression(_doc, expression, locator);
        }

        public void AddText(String text, String locator)
        {
            StudioSearchAddText(_doc, text, locator);
        }

        public void AddScript(String script_body, String locator)
        {
            StudioSearchAddScript(_doc, script_body, locator);
        }

        public bool Save()
        {
            // The native bool return is marshaled as a 4-byte Win32 BOOL by default.
            return StudioSearchSave(_doc);
        }
    }
}
