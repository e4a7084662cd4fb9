/*
 * Reads the given file as text and extracts, for each add-on instruction definition, either its
 * parameters or its local tags as name, type, size and alias data. ReadParseAddOnInstructions
 * drops encoded-data blocks and splits the text into one string per definition.
 * GetAddOnInstructions cuts the requested section from each string, GetParameters splits that
 * section into entries, and GetNameTypeSize parses each entry. The two public methods differ only
 * in which section they ask for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Logix5000TagProvider.DataStructures;

namespace Logix5000TagProvider.FileReaders
{
    class AddOnInstructionsReader
    {
        /// <summary>
        /// Each end marker contains its start marker as text, so searches take the first start and
        /// the last end rather than counting occurrences.
        /// </summary>
        private string constAddOn = "ADD_ON_INSTRUCTION_DEFINITION";
        private string constAddOnEnd = "END_ADD_ON_INSTRUCTION_DEFINITION";
        private string constParam = "PARAMETERS";
        private string constParamEnd = "END_PARAMETERS";
        private string constLocalTags = "LOCAL_TAGS";
        private string constLocalTagsEnd = "END_LOCAL_TAGS";
        private string constEncodedData = "ENCODED_DATA";
        private string constEncodedDataEnd = "END_ENCODED_DATA";

        /// <summary>
        /// Returns one trimmed string per definition. The text from the first start marker up to,
        /// but not including, the last end marker is split on the end marker, so two definitions
        /// give two pieces and no empty trailing piece; each piece then goes through
        /// RemoveSubstring with the start keyword and Trim.
        /// </summary>
        private string[] ReadParseAddOnInstructions(string file)
        {
            System.IO.StreamReader sr = new System.IO.StreamReader(file);
            string content = sr.ReadToEnd();

            content = StringManipulation.RemoveAllBlocks(content, constEncodedData, constEncodedDataEnd); // Remove the encoded data
            string[] splitAddOnInstructions;

            int startLoc = content.IndexOf(constAddOn);
            int stopLoc = content.LastIndexOf(constAddOnEnd);

            // A file lacking either marker, or whose last end marker comes before its first start
            // marker, gives an empty array.
            if (startLoc >= 0 && stopLoc >= startLoc)
            {
                string buff = content.Substring(startLoc, stopLoc - startLoc);
                splitAddOnInstructions = Regex.Split(buff, constAddOnEnd);

                for (int i = 0; i < splitAddOnInstructions.Count(); i++)
                {
                    splitAddOnInstructions[i] = StringManipulation.RemoveSubstring(splitAddOnInstructions[i], constAddOn).Trim();
                }

                sr.Close();
                return splitAddOnInstructions;
            }
            else
            {
                sr.Close();
                return splitAddOnInstructions = new string[] { };
            }
        }

        /// <summary>
        /// Entries come from SafeSplit on ";" and each is cut to the text before its first '('
        /// minus the one character preceding it, so "Speed : REAL (...)" leaves "Speed : REAL" for
        /// GetNameTypeSize.
        /// </summary>
        private IList<Parameter> GetParameters(string allParameters)
        {
            List<Logix5000TagProvider.DataStructures.Parameter> parameterList = new List<Logix5000TagProvider.DataStructures.Parameter>();

            string[] split = StringManipulation.SafeSplit(allParameters, ";");
            Parameter param;
            string nameTypeSize;

            foreach (string str in split)
            {
                param = new Parameter();
                nameTypeSize = str.Substring(0, str.IndexOf('(') - 1).Trim();
                param = GetNameTypeSize(nameTypeSize);
                parameterList.Add(param);
            }

            return parameterList;
        }

        /// <summary>
        /// Parses "name : type" or "name OF target". In "Speed : REAL" the colon is at 6, so Name
        /// is "Speed", Type is "REAL" and Alias is false. In "Level OF Tank" the OF starts at 6, so
        /// Name is "Level", Type holds the target "Tank" and Alias is true.
        /// </summary>
        private Parameter GetNameTypeSize(string str)
        {
            int indexOfColon = str.IndexOf(':');
            // The "OF" keyword is matched only as a separate word, so names containing those
            // letters are not mistaken for it.
            Match ofMatch = Regex.Match(str, @"\sOF\s");
            // Adding 1 skips the matched leading whitespace so the index points at the O itself.
            int indexOfOF = ofMatch.Success ? ofMatch.Index + 1 : -1;
            int indexLast = str.Length; // One after the last value
            Parameter param = new Parameter();

            if (indexOfColon > 0)
            { 
                param.Name = str.Substring(0, indexOfColon - 1).Trim();
                param.Type = str.Substring(indexOfColon + 1, indexLast - indexOfColon - 1).Trim();
                param.Alias = false;
            }
            else
            {
                param.Name = str.Substring(0, indexOfOF - 1).Trim();
                param.Type = str.Substring(indexOfOF + 2, indexLast - indexOfOF - 2).Trim();
                param.Alias = true;
            }

            // Check if we have an array
            Match m = Regex.Match(param.Type, @"\[(\d+)\]");
            // A bracketed number on a plain parameter is its array length, so "DINT[10]" gives
            // Size 10; on an alias it picks one element of the target, so Size stays 0 and
            // HasIndex tells AliasConverter not to copy the target's length.
            if (m.Success)
            {
                if (!param.Alias)
                {
                    param.Size = int.Parse(m.Groups[1].Captures[0].Value);
                    param.HasIndex = false;
                }
                else
                {
                    param.Size = 0;
                    param.HasIndex = true;
                }
            }
            else
            {
                param.Size = 0;
                param.HasIndex = false;
            }

            // The bracket part is cut even when it holds no digits, turning "DINT[10]" into "DINT"
            // and an alias target "Buf[3]" into "Buf", so the target can be matched by name.
            if (param.Type.Contains('['))
            {
                param.Type = param.Type.Substring(0, param.Type.IndexOf('['));
            }

            return param;
        }



        /// <summary>
        /// This method is used to retrieve all AOI structures with the parameters from the l5p.
        /// </summary>
        /// <param name="file">Current l5p.</param>
        /// <param name="readParameters">This variable lets us know if we should read from the param or local tags.</param>
        /// <returns>AOI structure containing all input, output, InOut parameters, as well as local tags.</returns>
        private IList<AddOnInstructionsStructure> GetAddOnInstructions(string file, bool readParameters)
        {
            List<AddOnInstructionsStructure> addOnList = new List<AddOnInstructionsStructure>();
            List<Parameter> paramList = new List<Parameter>();

            // A missing file gives an empty list rather than an exception.
            if (System.IO.File.Exists(file))
            {
                string[] instructions = ReadParseAddOnInstructions(file);

                for (int i = 0; i < instructions.Count(); i++)
                {
                    int startLoc = -1;
                    int stopLoc = -1;
                    string sectionKeyword = "";

                    if (readParameters)
                    {
                        startLoc = instructions[i].IndexOf(constParam);
                        stopLoc = instructions[i].LastIndexOf(constParamEnd);
                        sectionKeyword = constParam;
                    }
                    else
                    {
                        startLoc = instructions[i].IndexOf(constLocalTags);
                        stopLoc = instructions[i].LastIndexOf(constLocalTagsEnd);
                        sectionKeyword = constLocalTags;
                    }

                    // Instructions without the requested section, or whose section yields no
                    // entries, are left out, so the parameter and local tag lists may hold
                    // different instructions.
                    if (startLoc >= 0 && stopLoc >= startLoc)
                    {
                        string buff = instructions[i].Substring(startLoc, stopLoc - startLoc).Trim();
                        buff = StringManipulation.RemoveSubstring(buff, sectionKeyword).Trim();
                        paramList = GetParameters(buff).ToList();

                        if (paramList.Count > 0)
                        {
                            AddOnInstructionsStructure addOn = new AddOnInstructionsStructure();
                            // Each piece starts right after the definition keyword, so the
                            // instruction name is the text before its first '(' minus the
                            // character preceding it.
                            addOn.Name = instructions[i].Substring(0, instructions[i].IndexOf('(') - 1).Trim();
                            addOn.ParameterList = paramList;
                            addOnList.Add(addOn);
                        }
                    }
                }
            }

            return addOnList;
        }

        public IList<AddOnInstructionsStructure> GetAddOnInstructionsParameters(string file)
        {
            return GetAddOnInstructions(file, true);
        }

        /// <summary>
        /// AliasConverter reads these local tags to resolve alias parameters.
        /// </summary>
        public IList<AddOnInstructionsStructure> GetAddOnInstructionsLocalTags(string file)
        {
            return GetAddOnInstructions(file, false);
        }
    }
}
