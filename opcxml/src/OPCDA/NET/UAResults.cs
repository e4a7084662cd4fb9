/*
 * Holds plain result records for OPC item properties, browse elements and item values; other code
 * fills them, and they are read through their fields. The property types keep a VarEnum and expose
 * it as a System.Type through conversions in OPC.types. BrowseElement scans its Properties array
 * by ID. ItemValue starts with bad quality and a minimum timestamp.
 */
using System;
using System.Runtime.InteropServices;

namespace OPCDA.NET {
    internal class OPCItemProperty {
        internal int PropertyID;
        internal string Description;
        internal VarEnum DataType;
        /// <summary>
        /// Stores nothing itself: reads and writes go through DataType, converted by OPC.types, so
        /// both views stay in step.
        /// </summary>
        internal Type DataTypeS {
            get { return OPC.types.ConvertToSystemType((short)DataType); }
            set { DataType = OPC.types.ConvertToVarType(value); }
        }
        public override string ToString() {
            return "ID:" + PropertyID + " '" + Description + "' T:" + OPCDA.Interface.DUMMY_VARIANT.VarEnumToString(DataType);
        }
    }

    internal class ItemPropertyData {
        internal int PropertyID;
        internal int Error;
        internal object Data;
        public override string ToString() {
            if (Error == 0) {
                return "ID:" + PropertyID + " Data:" + Data.ToString();
            } else {
                return "ID:" + PropertyID + " Error:" + Error.ToString();
            }
        }
    }
    internal class ItemPropertyItemID {
        internal int PropertyID;
        internal int Error;
        internal string newItemID;
        public override string ToString() {
            if (Error == 0) {
                return "ID:" + PropertyID + " newID:" + newItemID;
            } else {
                return "ID:" + PropertyID + " Error:" + Error.ToString();
            }
        }
    }

    internal class BrowseElement {
        internal string Name;
        internal string ItemID;
        internal Boolean IsItem;
        internal Boolean HasChildren;
        internal int Error;
        internal Property[] Properties;
        /// <summary>
        /// Linear scan that returns the first Property whose ID matches; it returns null when
        /// Properties is null or nothing matches, so duplicate IDs resolve to the earliest entry.
        /// </summary>
        internal Property GetProperty(int id) {
            if (Properties != null) {
                foreach (Property p in Properties) {
                    if (p.ID == id) {
                        return p;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Only the first property with ID 1 is tried. If its Value cannot convert to Int16, the
        /// exception is swallowed and the loop still breaks, so the result stays typeof(void), as
        /// it also does when the array is null or no such ID exists.
        /// </summary>
        internal Type GetPropertyDatatype() {
            Type dataType = typeof(void);
            if (Properties != null) {
                foreach (Property p in Properties) {
                    if (p.ID == 1) {
                        try {
                            dataType = OPC.types.ConvertToSystemType(Convert.ToInt16(p.Value));
                        } catch { }
                        break;
                    }
                }
            }
            return dataType;
        }
        /// <summary>
        /// Same pattern for ID 5: a Value whose boxed type cannot unbox to OPCACCESSRIGHTS throws,
        /// the exception is swallowed, and OPC_UNKNOWN is returned.
        /// </summary>
        internal OPCACCESSRIGHTS GetPropertyAccessRights() {
            OPCACCESSRIGHTS ar = OPCACCESSRIGHTS.OPC_UNKNOWN;
            if (Properties != null) {
                foreach (Property p in Properties) {
                    if (p.ID == 5) {
                        try {
                            ar = (OPCACCESSRIGHTS)p.Value;
                        } catch { }
                        break;
                    }

                }
            }
            return ar;
        }
    }

    [Serializable]
    internal class ItemProperties {
        internal int Error;
        internal string ItemID;
        internal Property[] Properties;

    }

    [Serializable]
    internal class Property {
        internal int ID;
        internal string ItemID;
        internal string Description;
        internal VarEnum DataType;

        internal Type DataTypeS {
            get { return OPC.types.ConvertToSystemType((short)DataType); }
            set { DataType = OPC.types.ConvertToVarType(value); }
        }
        internal object Value;
        internal int Error;
    }

    [Serializable]
    internal class ItemValue
    {
        internal string ItemID;
        internal int ServerHandle;
        internal int ClientHandle;
        internal int MaxAge;
        internal object Value;
        internal int Error;
        /// <summary>
        /// Until set, a new value reports bad quality and DateTime.MinValue. Both Specified flags
        /// start true, so these defaults count as supplied values.
        /// </summary>
        internal OPCQuality Quality = new OPCQuality(qualityBits.bad);
        internal Boolean QualitySpecified = true;
        internal DateTime Timestamp = DateTime.MinValue;
        internal Boolean TimestampSpecified = true;

        internal ItemValue()
        {
        }
    }
}
