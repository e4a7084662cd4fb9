/*
 * Turns PLC symbols, each a name plus a type text such as "ARRAY [0..9] OF INT", into Tag records.
 * Convert handles a single symbol. ConvertStructure handles a symbol whose structure name the
 * caller supplies. ConvertArray fans an array symbol out into one tag per combination of its outer
 * indices. All three fill the type, structure, browse and target names through the static helpers
 * below, build a communication name by the configured connection type, and finish with the same
 * CommURL call and '?' replacement. The helpers read array bounds from the first bracket pair and
 * match the base type against fixed upper-case lists; no state is kept beyond those lists.
 */
using System;
using System.Collections.Generic;
using TagSourceLibrary.Data;

namespace CSysTagProvider
{
    /// <summary>
    /// Provides support for converting tags names to specific string conventions.
    /// </summary>
    class SymbolToTagConverter
    {
        /// <summary>
        /// Converts the symbol to a tag.
        /// </summary>
        /// <param name="device">Name of the device.</param>
        /// <param name="symbol">The symbol to convert.</param>
        /// <param name="config">The PLC configuration.</param>
        /// <returns>Returns a tag.</returns>
        public static Tag Convert(string device, SimpleSymbol symbol, PLCConfig config)
        {
            // Type comes from ConvertType, so a symbol whose base type is in none of the type
            // lists becomes a Structure, and StructureName then holds that type upper-cased.
            Tag tag = new Tag();

            tag.SourceName = symbol.Name;
            // Size 0 marks a single value here; ConvertStructure and ConvertArray set an element
            // count instead when the symbol is an array.
            tag.Size = 0;
            tag.Type = SymbolToTagConverter.ConvertType(symbol.Type);
            tag.BrowseName = ConvertBrowse(symbol.Name);
            tag.StructureName = SymbolToTagConverter.ConvertStructure(symbol.Type);
            tag.TargetName = SymbolToTagConverter.ConvertTargetName(symbol.Name);

            // commName is the address handed to CommURL, and commOriginalName defaults to the
            // plain source name; for a connection type outside the three cases below, commName
            // stays empty.
            string commName = "";
            string commOriginalName = tag.SourceName;

            switch (config.ConnectType)
            { 
                // BR_WS example: an INT symbol "Prg.x" gives "Prg.x;T_INT16" when IsCoSysDriver is
                // false and just "Prg.x" when it is true; a structure instead gets the ".%%m%%"
                // and ".%%mcurl%%" forms.
                case PLCConfig.ConnectCommType.BR_WS:
                    if (tag.Type == TagType.Structure)
                    {
                        commName = tag.SourceName + ".%%m%%";
                        commOriginalName = tag.SourceName + ".%%mcurl%%";
                    }
                    else if (config.IsCoSysDriver)
                    {
                        commName = tag.SourceName;
                    }
                    else 
                    {
                        commName = tag.SourceName + ";" + GetDriverType(symbol.Type);
                    }
                    break;
                // IWSOPC example: a REAL symbol "Prg.r" with ConnectOpcPlcName "PLC1" gives
                // "!R8,PLC1,Plc.PVL,Prg.r"; a structure puts "%%mcurl%%" where the type prefix
                // would be and ends with ".%%m%%".
                case PLCConfig.ConnectCommType.IWSOPC:
                    if (tag.Type == TagType.Structure)
                    {
                        commName = "%%mcurl%%," + config.ConnectOpcPlcName + ",Plc.PVL," + tag.SourceName + ".%%m%%";
                        commOriginalName = tag.SourceName + ".%%mcurl%%";
                    }
                    else
                    {
                        commName = GetIndraLogicOPCType(tag.Type) + "," + config.ConnectOpcPlcName + ",Plc.PVL," + tag.SourceName;
                    }
                    break;
                // IndraLogicOPC puts only the PLC name and a colon in front, e.g. "PLC1:Prg.x",
                // with no type part.
                case PLCConfig.ConnectCommType.IndraLogicOPC:
                    if (tag.Type == TagType.Structure)
                    {
                        commName = config.ConnectOpcPlcName + ":" + tag.SourceName + ".%%m%%";
                    }
                    else
                    {
                        commName = config.ConnectOpcPlcName + ":" + tag.SourceName;
                    }
                    break;
                default:
                    break;
            }

            // The URL is built for a cyclic read with the fixed arguments 1 and 0, and
            // commOriginalName is passed alongside commName.
            tag.CommUrl = TagSourceLibrary.Data.CommURL.StringFromParams(device, commName, 1, 0,
                                                                    CommURL.Action.Read, CommURL.Scan.Cyclic, commOriginalName);
            // Replace works on the whole finished URL string, so any '?' in it, from the name or
            // elsewhere, becomes "%%i%%".
            tag.CommUrl = tag.CommUrl.Replace("?", "%%i%%");
            return tag;
        }

        /// <summary>
        /// Builds a Structure tag for a symbol whose structure name is given, never looking at the
        /// base type itself; only an array with exactly one dimension starting at 0 gets an element
        /// count.
        /// </summary>
        public static Tag ConvertStructure(string device, SimpleSymbol symbol, string structureName, PLCConfig config)
        {
            Tag tag = new Tag();

            ArrayLimits[] sizes = SymbolToTagConverter.GetArraysSizes(symbol.Type);
            // Example: "ARRAY [0..9] OF MyStruct" gives one limit 0..9, so Size is 10 and
            // SourceName "Prg.s[?]", whose '?' is what the final Replace targets; "[1..10]" or two
            // dimensions fall to the else branch with Size 0.
            if (sizes.Length == 1 && sizes[0].Lower == 0)
            {
                tag.Size = sizes[0].Upper + 1;
                tag.SourceName = symbol.Name + "[?]";
            }
            else
            {
                tag.Size = 0;
                tag.SourceName = symbol.Name;
            }

            tag.BrowseName = ConvertBrowse(symbol.Name);
            tag.TargetName = SymbolToTagConverter.ConvertTargetName(symbol.Name);

            tag.StructureName = structureName;
            tag.Type = TagType.Structure;

            string commName = "";
            string commOriginalName = tag.SourceName;

            switch (config.ConnectType)
            {
                // With Type set to Structure just above, BR_WS gives e.g. commName
                // "Prg.s[?].%%m%%" and original name "Prg.s[?].%%mcurl%%".
                case PLCConfig.ConnectCommType.BR_WS:
                    if (tag.Type == TagType.Structure)
                    {
                        commName = tag.SourceName + ".%%m%%";
                        commOriginalName = tag.SourceName + ".%%mcurl%%";
                    }
                    else if (config.IsCoSysDriver)
                    {
                        commName = tag.SourceName;
                    }
                    else
                    {
                        commName = tag.SourceName + ";" + GetDriverType(symbol.Type);
                    }
                    break;
                case PLCConfig.ConnectCommType.IWSOPC:
                    if (tag.Type == TagType.Structure)
                    {
                        commName = "%%mcurl%%," + config.ConnectOpcPlcName + ",Plc.PVL," + tag.SourceName + ".%%m%%";
                        commOriginalName = tag.SourceName + ".%%mcurl%%";
                    }
                    else
                    {
                        commName = GetIndraLogicOPCType(tag.Type) + "," + config.ConnectOpcPlcName + ",Plc.PVL," + tag.SourceName;
                        
                    }
                    break;
                case PLCConfig.ConnectCommType.IndraLogicOPC:
                    if (tag.Type == TagType.Structure)
                    {
                        commName = config.ConnectOpcPlcName + ":" + tag.SourceName + ".%%m%%";
                    }
                    else
                    {
                        commName = config.ConnectOpcPlcName + ":" + tag.SourceName;
                    }
                    break;
                default:
                    break;
            }

            tag.CommUrl = TagSourceLibrary.Data.CommURL.StringFromParams(device, commName, 1, 0,
                                                                    CommURL.Action.Read, CommURL.Scan.Cyclic, commOriginalName);
            tag.CommUrl = tag.CommUrl.Replace("?", "%%i%%");
            return tag;
        }


        /// <summary>
        /// Converts the array.
        /// </summary>
        /// <param name="device">Name of the device.</param>
        /// <param name="symbol">The symbol.</param>
        /// <param name="arrayLimits">The array limits.</param>
        /// <param name="config">The PLC configuration.</param>
        /// <returns></returns>
        public static Tag[] ConvertArray(string device, SimpleSymbol symbol, ArrayLimits[] arrayLimits, PLCConfig config)
        {
            // Every dimension but the last is enumerated into separate tags, and the last becomes
            // each tag's Size with an open '?' index. At least one limit is expected; with none,
            // the index array length would be -1 and the allocation throws.
            List<Tag> result = new List<Tag>();

            int[] indices = new int[arrayLimits.Length - 1];
            

            // numberArrays is the product of the outer extents, e.g. limits [1..2, 0..1, 0..4]
            // give 2 × 2 = 4 tags; with a single dimension it stays 1 and one tag is made.
            int numberArrays = 1;
            for (int i = 0; i < arrayLimits.Length - 1; i++)
            {
                numberArrays *= arrayLimits[i].Upper - arrayLimits[i].Lower + 1;
            }
            
            for (int j = 0; j < numberArrays; j++)
            {
                // j is decoded as mixed-radix digits with the first dimension varying fastest; for
                // the example above, j = 0..3 yields indices (1,0), (2,0), (1,1), (2,1).
                int k = j;
                for (int i = 0; i < arrayLimits.Length - 1; i++)
                {
                    indices[i] = arrayLimits[i].Lower + k % (arrayLimits[i].Upper - arrayLimits[i].Lower + 1);
                    k /= arrayLimits[i].Upper - arrayLimits[i].Lower + 1;
                }
                

                // For j = 1 in the example the source name is "Prg.a[2,0,?]", leaving the last
                // dimension open as '?'.
                string sourceName = symbol.Name + "[";
                for (int i = 0; i < indices.Length; i++)
                {
                    sourceName += indices[i] + ",";
                }
                sourceName += "?]";


                // The target name gets "_2_0_" appended for j = 1, and the replacements turn the
                // '-' of a negative index into 'm', so index -1 becomes "m1_".
                string targetName = ConvertTargetName(symbol.Name);

                for (int i = 0; i < indices.Length; i++)
                {
                    if (i == 0)
                    {
                        targetName = targetName + "_";
                    }
                    targetName = targetName + indices[i] + "_";
                }
                targetName = targetName.Replace("-", "m").Replace('[', '_').Replace(',', '_').Replace(']', '_');

                // The outer indices are appended as ".Ar(2,0)" for j = 1; with one dimension
                // nothing is appended and the array's own browse name is used.
                string browseName = ConvertBrowse(symbol.Name);
                for (int i = 0; i < indices.Length; i++)
                {
                    if (i == 0)
                    {
                        browseName = browseName + ".Ar(";
                    }
                    else
                    {
                        browseName = browseName + ",";
                    }
                    browseName = browseName + indices[i];
                    if (i == indices.Length - 1)
                    {
                        browseName = browseName + ")";
                    }

                }


                Tag tagArray = new Tag();
                
                tagArray.BrowseName = browseName;
                tagArray.SourceName = sourceName;
                tagArray.TargetName = targetName;
                // Size is the last dimension's upper bound plus one, e.g. 0..4 gives 5; the lower
                // bound does not enter, and IsArrayCompatibleWithStudio checks that it is 0.
                tagArray.Size = arrayLimits[arrayLimits.Length - 1].Upper + 1;
                tagArray.Type = SymbolToTagConverter.ConvertType(symbol.Type);
                tagArray.StructureName = SymbolToTagConverter.ConvertStructure(symbol.Type);

                string commName = "";
                string commOriginalName = tagArray.SourceName;
                
                switch (config.ConnectType)
                { 
                    case PLCConfig.ConnectCommType.BR_WS:
                        if (tagArray.Type == TagType.Structure)
                        {
                            // As in Convert, this BR_WS structure address has a ".%%m%%" member
                            // part and a separate ".%%mcurl%%" value.
                            commName = tagArray.SourceName + ".%%m%%";
                            commOriginalName = tagArray.SourceName + ".%%mcurl%%";
                        }
                        else if (config.IsCoSysDriver)
                        {
                            commName = tagArray.SourceName;
                        }
                        else
                        {
                            commName = tagArray.SourceName + ";" + GetDriverType(symbol.Type);
                        }
                        break;
                    case PLCConfig.ConnectCommType.IWSOPC:
                        if (tagArray.Type == TagType.Structure)
                        {
                            commName = "%%mcurl%%," + config.ConnectOpcPlcName + ",Plc.PVL," + tagArray.SourceName + ".%%m%%";
                        }
                        else
                        {
                            commName = GetIndraLogicOPCType(tagArray.Type) + "," + config.ConnectOpcPlcName + ",Plc.PVL," + tagArray.SourceName;
                        }
                        break;
                    case PLCConfig.ConnectCommType.IndraLogicOPC:
                        if (tagArray.Type == TagType.Structure)
                        {
                            commName = config.ConnectOpcPlcName + ":" + tagArray.SourceName + ".%%m%%";
                        }
                        else
                        {
                            commName = config.ConnectOpcPlcName + ":" + tagArray.SourceName;
                        }
                        break;
                    default:
                        break;
                }

                tagArray.CommUrl = TagSourceLibrary.Data.CommURL.StringFromParams(device, commName, 1, 0,
                                                                        CommURL.Action.Read, CommURL.Scan.Cyclic, commOriginalName);

                // The open '?' of this element's source name is what this Replace targets, once
                // per element URL.
                tagArray.CommUrl = tagArray.CommUrl.Replace("?", "%%i%%");
 
                result.Add(tagArray);

            }
            return result.ToArray();

        }

        /// <summary>
        /// Converts the symbol type to a structure.
        /// </summary>
        /// <param name="type">The type to convert.</param>
        /// <returns>Returns the structure name if the type is a structure or an empty string.</returns>
        public static string ConvertStructure(string type)
        {
            // Array types are reduced to their base type and compared upper-cased, so "ARRAY
            // [0..3] OF MyStruct" returns "MYSTRUCT" and "int" matches "INT".
            type = GetSymbolType(type);
            type = type.ToUpper();

            List<string> boolTypes = new List<string>();
            boolTypes.AddRange(_boolTypes);
            if (boolTypes.Contains(type))
            {
                return "";
            }

            List<string> intTypes = new List<string>();
            intTypes.AddRange(_intTypes);
            if (intTypes.Contains(type))
            {
                return "";
            }

            List<string> realTypes = new List<string>();
            realTypes.AddRange(_realTypes);
            if (realTypes.Contains(type))
            {
                return "";
            }

            List<string> stringTypes = new List<string>();
            stringTypes.AddRange(_stringTypes);
            // A string type with a length counts as its base: in "STRING(80)" '(' is at 6 and ')'
            // at 9, so "STRING" is looked up and "" returned.
            int index = type.IndexOf("(");
            if (stringTypes.Contains(type) || (index > 0 && type.IndexOf(")") > index && stringTypes.Contains(type.Substring(0, index))))
            {
                return "";
            }

            List<string> pointerTypes = new List<string>();
            pointerTypes.AddRange(_pointerTypes);
            if (pointerTypes.Contains(type))
            {
                return "";
            }

            // A type in none of the five lists is returned, upper-cased, as the structure name.
            return type;
        }

        /// <summary>
        /// Converts the symbol type to a tag type.
        /// </summary>
        /// <param name="type">The type to convert.</param>
        /// <returns></returns>
        public static TagType ConvertType(string type)
        {
            // Checks the same lists in the same order as ConvertStructure, so a non-empty
            // structure name there goes with TagType.Structure here.
            type = GetSymbolType(type);
            type = type.ToUpper();

            List<string> boolTypes = new List<string>();
            boolTypes.AddRange(_boolTypes);
            if (boolTypes.Contains(type))
            {
                return TagType.Boolean;
            }

            List<string> intTypes = new List<string>();
            intTypes.AddRange(_intTypes);
            if (intTypes.Contains(type))
            {
                return TagType.Integer;
            }

            List<string> realTypes = new List<string>();
            realTypes.AddRange(_realTypes);
            if (realTypes.Contains(type))
            {
                // ULINT, LINT and LWORD are in the real list, so they map to Real rather than
                // Integer.
                return TagType.Real;
            }

            List<string> stringTypes = new List<string>();
            stringTypes.AddRange(_stringTypes);
            int index = type.IndexOf("(");
            if (stringTypes.Contains(type) || ( index > 0 && type.IndexOf(")") > index && stringTypes.Contains(type.Substring(0,index))))
            {
                // Time and date types such as TIME, DT and TOD are in the string list and map to
                // String, as does "WSTRING(40)" by its base name.
                return TagType.String;
            }

            List<string> pointerTypes = new List<string>();
            pointerTypes.AddRange(_pointerTypes);
            if (pointerTypes.Contains(type))
            {
                return TagType.Unsupported;
            }

            // POINTER gives Unsupported above; every other unlisted type, after upper-casing, is
            // treated as a Structure.
            return TagType.Structure;
        }

        /// <summary>
        /// Gets a string to complement the symbol.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static string AddressComplement(PLCConfig.ConnectCommType connectType, string type)
        {
            // Returns the same type suffix the converters place in BR_WS and IWSOPC addresses,
            // e.g. "T_INT16" or "!I4" for an INT; IndraLogicOPC and any other type get an empty
            // string.
            switch (connectType)
            { 
                case PLCConfig.ConnectCommType.BR_WS:
                    return GetDriverType(type);
                    
                case PLCConfig.ConnectCommType.IWSOPC:
                    return GetIndraLogicOPCType(ConvertType(type));
                default:
                        return "";
            }
        }

        /// <summary>
        /// Determines whether the symbol is an array or not.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static bool IsArray(string type)
        {
            // True exactly when the type contains both a '[' and a ']', even "[]"; bounds that
            // fail to parse throw from GetArraysSizes instead of giving false.
            ArrayLimits[] limits;
            limits = SymbolToTagConverter.GetArraysSizes(type);
            if (limits.Length == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether an array is created with 0 size limit.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static bool IsArrayCompatibleWithStudio(string type)
        {
            // Only the last dimension's lower bound is checked, which is the dimension
            // ConvertArray turns into Size; "[1..3,0..9]" passes and "[0..9,1..3]" fails.
            ArrayLimits[] limits;
            limits = SymbolToTagConverter.GetArraysSizes(type);
            if (limits.Length == 0)
            {
                return false;
            }

            if (limits[limits.Length - 1].Lower != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parses the bounds of the first bracket pair. "[1..3,5]" gives {1,3} and {0,5}; a single
        /// number is read as an upper bound with 0 as lower. An entry that does not parse throws,
        /// as the type is not supported, and an empty entry keeps 0..0.
        /// </summary>
        public static ArrayLimits[] GetArraysSizes(string type)
        {
            int begin = type.IndexOf('[');
            int end = type.IndexOf(']');
            if (begin == -1 || end == -1)
            {
                return new ArrayLimits[0];
            }
            string limits = type.Substring(begin + 1, end - (begin + 1));

            string[] sizes = limits.Split(new char[] { ',' });

            int resultLength = sizes.Length;
            ArrayLimits[] result = new ArrayLimits[resultLength];

            string[] token = new string[] { ".." };
            for (int i = 0; i < resultLength; i++)
            {
                // Empty parts are dropped, so an entry with more than two parts uses only the
                // first two; the Int16 parse accepts surrounding spaces, so "0 .. 9" also reads.
                string[] values = sizes[i].Split(token, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    result[i] = new ArrayLimits();
                    if (values.Length == 1)
                    {
                        result[i].Lower = 0;
                        // Convert.ToInt16 limits bounds to -32768..32767; larger values go to the
                        // catch and throw.
                        result[i].Upper = System.Convert.ToInt16(values[0]);
                    }
                    else if (values.Length >= 2)
                    {
                        result[i].Lower = System.Convert.ToInt16(values[0]);
                        result[i].Upper = System.Convert.ToInt16(values[1]);
                    }
                }
                catch
                {
                    throw new ArgumentOutOfRangeException("The type " + type + " retrieved from the data source is not supported");
                }
            }

            return result;
        }

        public static string ConvertMember(string name)
        {
            // Index brackets and commas become '_', e.g. "a[1,2]" gives "a_1_2_"; unlike
            // ConvertTargetName a '-' is kept.
            name = name.Replace("[", "_");
            name = name.Replace("]", "_");
            name = name.Replace(",", "_");

            return name;
        }

        public static string[] GetOriginalMembers(string name, string type)
        {
            // Lists each element of an array member as written with indices, using only the last
            // dot-separated part of name. For example, "Prg.Motor" with "ARRAY [0..1,0..2] OF INT"
            // gives "Motor[0,0]", "Motor[0,1]" … "Motor[1,2]", six in all, with the last index
            // varying fastest.
            List<string> result = new List<string>();

            ArrayLimits[] arrays = GetArraysSizes(type);
            string[] components = name.Split(new char[] { '.' });
            string originalBase = components[components.Length - 1];
            
            //if first dimension is bigger than 0
            if (arrays.Length > 0)
            {
                string[] previous = null;

                for (int i = 0; i < arrays.Length; i++)
                { 
                    if ( i == 0 )
                    {
                        // The first dimension opens the bracket and then adds ',' if more
                        // dimensions follow, or ']' if it is the only one, e.g. "Motor[0," or
                        // "Motor[0]".
                        for (int j = arrays[i].Lower; j <= arrays[i].Upper; j++)
                        {
                            string original = originalBase;
                            if (i == 0)
                            {
                                original += "[";
                            }
                            original += j;
                            if (i < arrays.Length - 1)
                            {
                                original += ",";
                            }
                            if (i >= arrays.Length - 1)
                            {
                                original += "]";
                            }

                            result.Add(original);    
                        }
                    }
                    else
                    {
                        // Each later dimension extends every prefix built so far, adding ',' for a
                        // middle dimension and ']' for the last, so the count is the product of
                        // all extents; a range with Upper below Lower leaves the result empty.
                        previous = result.ToArray();
                        result.Clear();
                        for (int j = 0; j < previous.Length; j++)
                        {
                            for (int k = arrays[i].Lower; k <= arrays[i].Upper; k++)
                            {
                                string original = previous[j];
                                if (i == 0)
                                {
                                    original += "[";
                                }
                                original += k;
                                if (i > 0 && i < arrays.Length - 1)
                                {
                                    original += ",";
                                }
                                if (i >= arrays.Length - 1)
                                {
                                    original += "]";
                                }

                                result.Add(original); 
                            }
                        }
                    }
                }

                 
            }
            else
            {
                // Without array bounds the base name alone is returned as a one-element array.
                result.Add(originalBase);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Converts the array size.
        /// </summary>
        /// <param name="sizes">The sizes.</param>
        /// <returns></returns>
        private static int ConvertSize(ArrayLimits[] sizes)
        {
            // For "[1..3,0..9]" the last limit 0..9 gives 10, and no limits give 0.
            int sizesLenght = sizes.Length;
            if (sizesLenght <= 0)
            {
                return 0;
            }

            // Studio 3 does not support multidimensional arrays.
            // It only allows 1-dimensional ones.
            // To convert from multidimensional arrays to 
            // the 1 structure dimension, we have to use the applicarion
            // number of dimensions. This way, we get only the most internal one
            return sizes[sizes.Length - 1].Upper + 1;
        }
        /// <summary>
        /// Converts the symbol name to the browse name syntax convention.
        /// </summary>
        /// <param name="symbolName">Name of the symbol.</param>
        /// <returns></returns>
        private static string ConvertBrowse(string symbolName)
        {

            // Each bracket group in a dotted component adds the text before it as an extra level,
            // and brackets then become parentheses. So "Prg.arr[3]" becomes "Prg.arr.arr(3)" and
            // "m[1][2]" becomes "m.m(1).m(1)(2)".
            string result = symbolName;
            List<string> convertedComponents = new List<string>();
            string[] components = symbolName.Split(new char[] { '.' });
            int firstIndexAtom = -1;
            int lastIndexAtom = -1;
            for (int j = 0; j < components.Length; j++)
            {
                // The loop needs a '[' after the first character and a later ']', so a component
                // without brackets, or one starting with '[', gets no extra levels.
                firstIndexAtom = components[j].IndexOf('[', firstIndexAtom + 1);
                lastIndexAtom = components[j].IndexOf(']', lastIndexAtom + 1);

                while (firstIndexAtom > 0 && lastIndexAtom > firstIndexAtom)
                {
                    convertedComponents.Add(components[j].Substring(0, firstIndexAtom));
                    firstIndexAtom = components[j].IndexOf('[', firstIndexAtom + 1);
                    lastIndexAtom = components[j].IndexOf(']', lastIndexAtom + 1);
                }
                // The whole component, brackets included, is always added after its prefixes, so
                // the element itself is the deepest level.
                convertedComponents.Add(components[j]);
            }

            result = string.Join(".", convertedComponents.ToArray());
            result = result.Replace("[", "(").Replace("]", ")");

            return result;
        }

        private static string ConvertTargetName(string symbolName)
        {
            // Example: "Prg.a[-1,2]" becomes "Prg.a_m1_2_"; dots are kept.
            string result = symbolName;
            result = result.Replace('-', 'm');
            result = result.Replace('[', '_');
            result = result.Replace(',', '_');
            result = result.Replace(']', '_');
            
            return result;
        }
        /// <summary>
        /// Gets the type of the driver.
        /// </summary>
        /// <param name="wholeType">The whole type.</param>
        /// <returns></returns>
        private static string GetDriverType(string wholeType)
        {
            // Works on an array's base type and drops a parenthesised length, so "ARRAY [0..3] OF
            // STRING(80)" maps through "STRING" to "T_UTF8STR".
            string type = SymbolToTagConverter.GetSymbolType(wholeType);

            int index = type.IndexOf("(");
            if (index > 0 && type.IndexOf(")") > index)
            {
                type = type.Substring(0, index);
            }

            // Unlike ConvertType, this comparison is case-sensitive with no upper-casing. An
            // unlisted name, including BIT or any structure, gives an empty string.
            switch (type)
            {
                case "BOOL":
                    return "T_BOOL";
                case "BYTE":
                    return "T_UINT8";
                case "WORD":
                    return "T_UINT16";
                case "DWORD":
                    return "T_UINT32";
                case "SINT":
                    return "T_INT8";
                case "USINT":
                    return "T_UINT8";
                case "INT":
                    return "T_INT16";
                case "UINT":
                    return "T_UINT16";
                case "DINT":
                    return "T_INT32";
                case "UDINT":
                    return "T_UINT32";
                case "STRING":
                    return "T_UTF8STR";
                case "REAL":
                    return "T_FLOAT32";
                case "LREAL":
                    return "T_FLOAT64";
                case "TIME":
                    return "T_UINT32";
                case "DATE":
                    return "T_UINT32";
                case "TIME_OF_DAY":
                    return "T_UINT32";
                case "DATE_AND_TIME":
                    return "T_UINT32";
                case "DT":
                    return "T_UINT32";
                case "LTIME":
                    return "T_UTF8STR";
                case "WSTRING":
                    return "T_UTF8STR";
                case "ULINT":
                    return "T_UTF8STR";
                case "LINT":
                    return "T_UTF8STR";
                case "LWORD":
                    return "T_UTF8STR";
                case "TOD":
                    return "T_UINT32";

                default:
                    return "";
            }
        }

        private static string GetIndraLogicOPCType(TagType type)
        {
            // Structure and Unsupported fall to the default and give an empty prefix; the IWSOPC
            // structure address uses "%%mcurl%%" in that position.
            switch (type)
            {
                case TagType.Boolean:
                    return "!BOOL";
                case TagType.Integer:
                    return "!I4";
                case TagType.Real:
                    return "!R8";
                case TagType.String:
                    return "!BSTR";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Gets the type of the symbol.
        /// If the symbol is an array, returns the type of its base.
        /// For example, Byte[2] would have Byte as return.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        private static string GetSymbolType(string type)
        {
            // Bounds are parsed first, so a type with bounds that do not parse throws here before
            // any base type is taken; a type without brackets is returned unchanged.
            ArrayLimits[] arrayLimits = SymbolToTagConverter.GetArraysSizes(type);
            if (arrayLimits.Length > 0)
            {
                int offset = type.IndexOf("]");
                if (offset < 0)
                {
                    throw new ArgumentOutOfRangeException("The type " + type + " retrieved from the data source is not supported");
                }
                // The base type is taken to start five characters after the first ']', which fits
                // a form such as "ARRAY [0..9] OF INT" and yields "INT".
                offset = offset + 5;
                type = type.Substring(offset);
            }
            return type;

        }

        /// <summary>
        /// ConvertType and ConvertStructure test these lists in this order against the upper-cased
        /// base type, and a name found in none of them is a structure.
        /// </summary>
        private static string[] _boolTypes = { "BOOL", "BIT" };
        private static string[] _intTypes = { "BYTE", "WORD", "DWORD", "SINT", "USINT", "INT", "UINT", "DINT", "UDINT" };
        private static string[] _realTypes = { "REAL", "LREAL", "ULINT", "LINT", "LWORD" };
        private static string[] _stringTypes = { "STRING", "TIME", "DATE", "TIME_OF_DAY", "DT", "DATE_AND_TIME", "LTIME", "WSTRING", "TOD" };
        private static string[] _pointerTypes = { "POINTER" };

    }
}
