using System;

namespace StudioOpcManaged.DaClient
{
    /// <summary>
    /// One worksheet row of a DA group: the item's path on the server, its array index (-1 for a
    /// scalar), its active state and its last value and data type.
    /// </summary>
    internal class StudioOpcDaItem
    {
        private readonly string _startingNode;

        public StudioOpcDaItem(string itemPath, int arrayIndex, bool active, int itemConfigLine, int itemIndex, string startingNode)
        {
            ItemPath = itemPath;
            ArrayIndex = arrayIndex;
            Active = active;
            ItemConfigLine = itemConfigLine;
            ItemIndex = itemIndex;
            _startingNode = startingNode;
        }

        public string ItemPath { get; private set; }

        /// <summary>Index in the server's array value; -1 for a scalar item.</summary>
        public int ArrayIndex { get; private set; }

        public bool IsArray
        {
            get { return ArrayIndex >= 0; }
        }

        /// <summary>Number of worksheet rows monitored through this array item.</summary>
        public int ArraySize { get; set; }

        public bool Active { get; set; }

        /// <summary>True while a change of Active is still to be sent to the server.</summary>
        public bool ActiveSpecified { get; set; }

        public bool AddFailed { get; set; }

        public int ItemConfigLine { get; private set; }

        /// <summary>Index of the row in its group; the item's client handle.</summary>
        public int ItemIndex { get; private set; }

        public int ServerHandle { get; set; }

        public object Value { get; set; }

        public Type DataType { get; set; }

        /// <summary>
        /// The item as the server subscription takes it: named by its path, with the group's
        /// starting node as access path and the row index as client handle.
        /// </summary>
        public Opc.Da.Item ToItem(int maxAge)
        {
            Opc.Da.Item item = new Opc.Da.Item();
            item.ItemName = ItemPath;
            item.ItemPath = String.IsNullOrEmpty(_startingNode) ? null : _startingNode;
            item.ClientHandle = ItemIndex;
            item.ServerHandle = ServerHandle;
            item.Active = Active;
            item.ActiveSpecified = ActiveSpecified;
            item.MaxAge = maxAge;
            item.MaxAgeSpecified = maxAge > 0;
            return item;
        }

        /// <summary>The item with its current Value, as a write sends it.</summary>
        public Opc.Da.ItemValue ToItemValue()
        {
            Opc.Da.ItemValue value = new Opc.Da.ItemValue(ToItem(0));
            value.Value = Value;
            return value;
        }
    }
}
