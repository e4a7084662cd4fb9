/*
 * Copies one native PlcSymbolDesc into managed fields, so its data stays usable without the
 * pointer; the parameterless constructor leaves every field at its default.
 */
using System;


namespace NativeWrappers
{
	public class PlcSymbolDescWrapper
	{
		public unsafe PlcSymbolDescWrapper(PlcSymbolDesc* symbol)
		{
			Name = new string(symbol->Name);
			TypeId = symbol->TypeId;
			Type = new string(symbol->Type);
			RefId = symbol->RefId;
			Offset = symbol->Offset;
			Size = symbol->Size;
			// Only the first two Access entries are copied, into a new two-element array.
			Access = new sbyte[2];
			Access[0] = symbol->Access[0];
			Access[1] = symbol->Access[1];

			SwapSize = symbol->SwapSize;
		}

		public PlcSymbolDescWrapper()
		{
		}

		public string Name;
		public uint TypeId;
		public string Type;
		public UInt16 RefId;
		public uint Offset;
		public uint Size;
		public sbyte[] Access;
		public byte SwapSize;
	}
}
