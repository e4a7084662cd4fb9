/*
 * Holds shared static settings: a tag address prefix, a sanitization prefix and numbered primitive
 * type codes.
 */
using System;

namespace OMRONTagProvider
{
    class Constants
    {
        public static string addressPrefix = "TAG:";
        public static string sanitizationPrefix = "S_";

        public enum PrimitiveTypes
        {
            Integer = 0,
            Real = 1,
            String = 2,
            Boolean = 3

        }
    }
}
