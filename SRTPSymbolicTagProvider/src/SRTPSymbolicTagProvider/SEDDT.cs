/*
 * Describes one structured data type as a name plus an ordered list of member entries. Each member
 * is an SEDatablock with its name, type, struct-type code and, for array members, its dimensions.
 * SEFileManager's fill helpers build one of these per structure type, and GenerateXSYFileArray
 * writes each one as a DDTSource element with one variables element per member, in the order the
 * members were added.
 */
using System;
using System.Collections.Generic;

namespace SRTPSymbolicTagProvider
{
    public class SEDDT
    {
        public List<SEDatablock> GetVariables()
        {
            // Returns the live list, so members added by AddMember show up to any caller already
            // holding it.
            return m_variables;
        }
        private List<SEDatablock> m_variables = new List<SEDatablock>();
        private string            m_DDTSourceName;
        private string            m_version;
        private string            m_dataType;
        private string            m_date;
        private bool              m_bStruct;
        public SEDDT()
        {
            m_DDTSourceName = "";
            // The writer shown ignores these version and date values and writes
            // Constants.versionNo and the current time instead.
            m_version = "1.2";
            m_date = DateTime.Now.ToString();
            m_bStruct = false;
        }
        /// <summary>
        /// Members keep the order they were added in, and duplicate names are not checked. The
        /// struct-type code (0, 1 or 2) is what the writer reads from the first member to choose
        /// how every member's type is rendered.
        /// </summary>
        public void AddMember(string name, string dataType, int structType)
        {
            SEDatablock member = new SEDatablock();
            member.SetName(name);
            member.SetTypeName(dataType);
            member.SetStructType(structType);
            m_variables.Add(member);
        }
        /// <summary>
        /// Same as the overload above, but also stores the array dimensions that the
        /// one-dimensional writer form needs.
        /// </summary>
        public void AddMember(string name, string dataType, int structType, int arrayDim1, int arrayDim2)
        {
            SEDatablock member = new SEDatablock();
            member.SetName(name);
            member.SetTypeName(dataType);
            member.SetStructType(structType);
            member.SetArrayDim1(arrayDim1);
            member.SetArrayDim2(arrayDim2);
            m_variables.Add(member);
        }
        public string GetName()
        {
            return m_DDTSourceName;
        }
        public void SetName(string name)
        {
            m_DDTSourceName = name;
        }
        public string GetVersion()
        {
            return m_version;
        }
        public void SetVersion(string version)
        {
            m_version = version;
        }
        public string GetDataType()
        {
            return m_dataType;
        }
        public void SetDataType(string dataType)
        {
            m_dataType = dataType;
        }
        public string GetDate()
        {
            return m_date;
        }
        public void SetDate(string date)
        {
            m_date = date;
        }
        public bool GetStructType()
        {
            return m_bStruct;
        }
        public void SetStructType(bool structtype)
        {
            m_bStruct = structtype;
        }
    }
}
