namespace NativeWrappers
{
	/// <summary>
	/// One symbol as the native PLC handler lists it (its own layout); Name and Type are
	/// null-terminated and stay the handler's.
	/// </summary>
	public unsafe struct PlcSymbolDesc
	{
		public sbyte* Name;
		public uint TypeId;
		public sbyte* Type;
		public ushort RefId;
		public uint Offset;
		public uint Size;
		public fixed sbyte Access[2];
		public byte SwapSize;
	}
}
