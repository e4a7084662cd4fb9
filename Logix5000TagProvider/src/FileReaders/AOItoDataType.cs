/*
 * Turns the add-on instruction definitions found in a file into data type descriptions.
 * ConvertAddOnToDataType reads each instruction's parameters and has AliasConverter resolve alias
 * parameters against the same file's local tags. It then maps every resulting instruction through
 * AddOnToDataType, giving one member per parameter. Any exception along the way yields an empty
 * list instead of a partial one.
 */
using Logix5000TagProvider.DataStructures;
using System;
using System.Collections.Generic;

namespace Logix5000TagProvider.FileReaders
{
    class AOItoDataType
    {
        /// <summary>
        /// Maps parameters one to one, so three parameters give three members; each member's
        /// DataTypeName is the instruction's name and BitName stays null.
        /// </summary>
        private DataType AddOnToDataType(AddOnInstructionsStructure addOnInstruction)
        {
            DataType dataType = new DataType();
            dataType.Name = addOnInstruction.Name;

            List<DataTypeMember> memberList = new List<DataTypeMember>();
            DataTypeMember member;

            foreach (Parameter p in addOnInstruction.ParameterList)
            {
                member = new DataTypeMember();
                member.Name = p.Name;
                member.Type = p.Type;

                // A size of 0 marks a non-array parameter, so it becomes null rather than "0"; a
                // size of 10 becomes "10".
                if (p.Size == 0)
                {
                    member.Size = null;
                }
                else
                {
                    member.Size = p.Size.ToString();
                }

                member.DataTypeName = addOnInstruction.Name;

                memberList.Add(member);
            }

            dataType.MembersList = memberList;

            return dataType;
        }

        public IList<DataType> ConvertAddOnToDataType(string file)
        {
            try
            {
                AddOnInstructionsReader aoiReader = new AddOnInstructionsReader();
                IList<AddOnInstructionsStructure> aoiList = aoiReader.GetAddOnInstructionsParameters(file);

                AliasConverter aliasConverter = new AliasConverter();
                
                // The reader builds its result as a List, so this cast keeps the same list.
                IList<AddOnInstructionsStructure> converted = aliasConverter.ConvertAlias(aoiList as List<AddOnInstructionsStructure>, file);

                List<DataType> dataTypeList = new List<DataType>();
                DataType type;
                foreach (AddOnInstructionsStructure aois in converted)
                {
                    type = AddOnToDataType(aois);
                    dataTypeList.Add(type);
                }

                return dataTypeList;
            }
            catch (Exception)
            {
                return new List<DataType>();
            }
        }
    }
}
