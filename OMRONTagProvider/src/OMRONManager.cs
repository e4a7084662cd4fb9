using System;
using System.Collections.Generic;
using System.Threading;
using TagSourceLibrary.Data;
using TagSourceLibrary.PLC;

namespace OMRONTagProvider
{
    /// <summary>
    /// Reads the variables and data types of one controller through the vendor's connection
    /// component. Variable information is asked once per name and kept until ClearCache.
    /// </summary>
    class OMRONManager
    {
        private string _ip;
        private string _family;
        private CxCompoletWrapper _compolet = new CxCompoletWrapper();
        private Dictionary<string, object> _variableInfos = new Dictionary<string, object>();

        /// <summary>
        /// model is the stored PLC model: "CJ2", "NJ", or the dialog's "NJ/NX", which is the NJ
        /// family of the wrapper.
        /// </summary>
        public OMRONManager(string ip, string model)
        {
            _ip = ip;
            _family = (model == "NJ/NX" || model == "NX") ? "NJ" : model;
        }

        /// <summary>
        /// False when the vendor library cannot be loaded or the controller does not answer within
        /// timeout milliseconds.
        /// </summary>
        public bool Connect(int timeout)
        {
            if (!_compolet.LoadAssembly(_family))
            {
                return false;
            }
            _compolet.PeerAddress = _ip;
            _compolet.UseRoutePath = false;
            _compolet.Active = true;

            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!_compolet.IsConnected && DateTime.Now < end)
            {
                Thread.Sleep(100);
            }
            return _compolet.IsConnected;
        }

        public void ClearCache()
        {
            _variableInfos.Clear();
        }

        /// <summary>
        /// The variable names; system variables are added only for the NJ family, the only one
        /// that has them.
        /// </summary>
        public List<string> GetAllTags(bool systemTags)
        {
            List<string> names = new List<string>(_compolet.VariableNames);
            if (systemTags && _family == "NJ")
            {
                names.AddRange(_compolet.SystemVariableNames);
            }
            return names;
        }

        /// <summary>
        /// Adds the structure data types the variables use, with the types of their members, to
        /// providerTypes.
        /// </summary>
        public void GetAllDatatypes(List<string> tags, Dictionary<string, DataType> providerTypes, string addressPrefix, string sanitizationPrefix, string source, Dictionary<string, Structure> structures)
        {
            foreach (string name in tags)
            {
                GetDataType(GetVariableInfo(name), providerTypes, addressPrefix, sanitizationPrefix, source, structures);
            }
        }

        /// <summary>
        /// Adds the tags of each variable, built by the data type the variable has in providerTypes;
        /// a variable of a type the studio does not support gives one unsupported tag.
        /// </summary>
        public void ReadVariables(List<Tag> tags, List<string> tagnames, Dictionary<string, DataType> providerTypes, string source, Dictionary<string, Structure> structures)
        {
            foreach (string name in tagnames)
            {
                object info = GetVariableInfo(name);
                DataType dataType;
                if (!providerTypes.TryGetValue(GetTypeName(info), out dataType))
                {
                    dataType = new DataType(providerTypes, Constants.addressPrefix, Constants.sanitizationPrefix, source, structures);
                    dataType.Name = GetTypeName(info);
                    dataType.Type = TagType.Unsupported;
                }
                dataType.GetTags(tags, name, GetDimensions(info));
            }
        }

        /// <summary>
        /// The controller indexes an array from its declared first index, while a tag's %%i%%
        /// counts from 0 to Size. As the product's other PLC providers do (size = last index + 1),
        /// the size of an array whose last dimension does not start at 0 is raised by that first
        /// index, so %%i%% in the address is the controller's own index.
        /// </summary>
        public void FixCommUrlArrayFormat(List<Tag> tags)
        {
            foreach (Tag tag in tags)
            {
                string root = tag.SourceName.Split('[', '.')[0];
                object info;
                if (tag.Size == 0 || !_variableInfos.TryGetValue(root, out info) || !(bool)Get(info, "IsArray"))
                {
                    continue;
                }
                // Only an index of the variable's own brackets.
                int open = tag.CommUrl.IndexOf(Constants.addressPrefix + root + "[");
                if (open < 0 || !tag.CommUrl.Substring(open, tag.CommUrl.IndexOf(']', open) - open).Contains(PlaceHolders.IndexMarker))
                {
                    continue;
                }
                int[] start = (int[])Get(info, "StartArrayElements");
                tag.Size += start[start.Length - 1];
            }
        }

        private object GetVariableInfo(string name)
        {
            object info;
            if (!_variableInfos.TryGetValue(name, out info))
            {
                info = Retry.Do(() => _compolet.GetVariableInfo(name), TimeSpan.FromMilliseconds(200));
                _variableInfos.Add(name, info);
            }
            return info;
        }

        /// <summary>
        /// The data type of a variable or member: a structure's type, made with its members on
        /// first use, or a primitive type named as AddPrimitiveTypes names them.
        /// </summary>
        private DataType GetDataType(object info, Dictionary<string, DataType> providerTypes, string addressPrefix, string sanitizationPrefix, string source, Dictionary<string, Structure> structures)
        {
            string typeName = GetTypeName(info);
            DataType dataType;
            if (providerTypes.TryGetValue(typeName, out dataType))
            {
                return dataType;
            }
            dataType = new DataType(providerTypes, addressPrefix, sanitizationPrefix, source, structures);
            dataType.Name = typeName;
            if (!IsStructure(info))
            {
                dataType.Type = TagTypeConverter.FromIECType(Get(info, "Type").ToString());
                return dataType;
            }

            dataType.Type = TagType.Structure;
            dataType.Members = new List<DataTypeMember>();
            providerTypes.Add(typeName, dataType);
            foreach (object memberInfo in (Array)Get(info, "StructVariableInfos"))
            {
                DataTypeMember member = new DataTypeMember();
                member.Name = (string)Get(memberInfo, "Name");
                member.Dimensions = GetDimensions(memberInfo);
                member.Type = GetDataType(memberInfo, providerTypes, addressPrefix, sanitizationPrefix, source, structures);
                dataType.Members.Add(member);
            }
            return dataType;
        }

        private static string GetTypeName(object info)
        {
            if (IsStructure(info))
            {
                return (string)Get(info, "TypeName");
            }
            return TagTypeConverter.FromIECType(Get(info, "Type").ToString()).ToString();
        }

        private static bool IsStructure(object info)
        {
            return Get(info, "Type").ToString() == "STRUCT";
        }

        private static int[] GetDimensions(object info)
        {
            return (bool)Get(info, "IsArray") ? (int[])Get(info, "NumberOfElements") : null;
        }

        private static object Get(object info, string property)
        {
            return info.GetType().GetProperty(property).GetValue(info, null);
        }
    }
}
