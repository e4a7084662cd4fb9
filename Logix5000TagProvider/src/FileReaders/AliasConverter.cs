/*
 * Replaces alias parameters of add-on instructions with the type of the local tag they point to.
 * ConvertAlias reads the local tags of the same file and pairs each instruction with the local tag
 * entry of the same name. It passes each pair to Converter. Instructions without a match, or all
 * of them when the file has no local tags, are passed through unchanged, and the result keeps the
 * input order.
 */
using Logix5000TagProvider.DataStructures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Logix5000TagProvider.FileReaders
{
    class AliasConverter
    {
        /// <summary>
        /// A null list gives an empty result; otherwise the result holds exactly one entry per
        /// input instruction.
        /// </summary>
        public IList<AddOnInstructionsStructure> ConvertAlias(List<AddOnInstructionsStructure> addOnList, string file)
        {
            List<AddOnInstructionsStructure> aoiStructure = new List<AddOnInstructionsStructure>();
            AddOnInstructionsReader localTagReader = new AddOnInstructionsReader();
            IList<AddOnInstructionsStructure> localTagList = localTagReader.GetAddOnInstructionsLocalTags(file);

            if (localTagList.Count > 0 && addOnList != null && addOnList.Count > 0)
            {
                int addOnIndex = 0;
                
                do
                {
                    bool sameAddOn = false;

                    int localTagIndex = 0;
                    do
                    {
                        if (IsSameAddOnInstruction(addOnList[addOnIndex].Name, localTagList[localTagIndex].Name))
                        {
                            aoiStructure.Add(Converter(localTagList[localTagIndex], addOnList[addOnIndex]));
                            // Setting the index to Count ends the inner loop at the first match,
                            // so only the first local tag entry with that name is used.
                            localTagIndex = localTagList.Count; // To exit the do-while
                            sameAddOn = true;
                        }
                
                        localTagIndex++;
                    } while (localTagIndex < localTagList.Count);

                    if (!sameAddOn)
                    {
                        aoiStructure.Add(addOnList[addOnIndex]);
                    }
                        
                    addOnIndex++;
                } while (addOnIndex < addOnList.Count);
            }
            else if (addOnList != null)
            {
                aoiStructure.AddRange(addOnList);
            }

            return aoiStructure;
        }

        /// <summary>
        /// Names must match exactly, including case.
        /// </summary>
        private static bool IsSameAddOnInstruction(string addOnNameParameters, string addOnNameLocalTags)
        {
            return addOnNameParameters == addOnNameLocalTags;
        }
        /// <summary>
        /// Builds a new structure under the parameter list's name. Non-alias parameters are kept as
        /// they are. An alias whose target equals a local tag name takes that tag's type and
        /// becomes a plain parameter, updating the Parameter object itself. An alias whose target
        /// matches no local tag is left out of the new list.
        /// </summary>
        private AddOnInstructionsStructure Converter(AddOnInstructionsStructure localTags, AddOnInstructionsStructure parameters)
        {
            AddOnInstructionsStructure aoiStructure = new AddOnInstructionsStructure();
            List<Parameter> paramList = new List<Parameter>();
            aoiStructure.Name = parameters.Name;

            foreach (Parameter p in parameters.ParameterList)
            {
                if (p.Alias)
                {
                    int j = 0;
                    do 
                    {
                        if (p.Type == localTags.ParameterList[j].Name)
                        {
                            p.Type = localTags.ParameterList[j].Type;
                            p.Alias = false;
                            // The local tag's length is copied only when the alias refers to the
                            // whole tag: "Y OF Buf" with local "Buf : DINT[10]" gets Size 10,
                            // while "X OF Buf[3]" keeps Size 0 as a single DINT.
                            if ((localTags.ParameterList[j].Size > 0) && (!p.HasIndex))
                            {
                                p.Size = localTags.ParameterList[j].Size;
                            }
                            paramList.Add(p);
                            j = localTags.ParameterList.Count; // exit the do-while.
                        }

                        j++;
                    } while (j < localTags.ParameterList.Count);
                }
                else
                {
                    paramList.Add(p);
                }
            }

            aoiStructure.ParameterList = paramList;

            return aoiStructure;
        }
        
    }
}
