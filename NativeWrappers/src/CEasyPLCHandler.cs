/*
 * Binds the flat exports of PLCHandler.dll, each of which takes the handler pointer that Create
 * returns. The struct has no fields and is used only through pointers; Delete frees the object,
 * and the pointer must not be used after that.
 */
using System.Runtime.InteropServices;

namespace NativeWrappers
{
	/// <summary>
	/// The native PLC handler (PLCHandler.dll): an opaque object, made and released by the
	/// library, with its calls. Each connect returns 0 or the handler's error code.
	/// </summary>
	public unsafe struct CEasyPLCHandler
	{
		/// <summary>
		/// The runtime resolves the library name without an extension to the platform's library
		/// file.
		/// </summary>
		private const string Library = "PLCHandler";

		[DllImport(Library, EntryPoint = "PLCHandler_Create")]
		internal static extern CEasyPLCHandler* Create();

		[DllImport(Library, EntryPoint = "PLCHandler_Delete")]
		internal static extern void Delete(CEasyPLCHandler* handler);

		/// <summary>
		/// Both simulation calls read a symbol file in place of a live PLC; the 3 variant reads the
		/// V3 form.
		/// </summary>
		[DllImport(Library, EntryPoint = "PLCHandler_ConnectToSimulation")]
		internal static extern int ConnectToSimulation(CEasyPLCHandler* handler, string symbolFile, int options, int timeout);

		[DllImport(Library, EntryPoint = "PLCHandler_ConnectToSimulation3")]
		internal static extern int ConnectToSimulation3(CEasyPLCHandler* handler, string symbolFile, int options, int timeout);

		/// <summary>
		/// Strings are marshalled as ANSI by default, and PLCHandlerProtocol passes as an int.
		/// </summary>
		[DllImport(Library, EntryPoint = "PLCHandler_ConnectTcpipViaGateway")]
		internal static extern int ConnectTcpipViaGateway(CEasyPLCHandler* handler, string gateway, string address, PLCHandlerProtocol protocol, int options, int tries, int timeout, uint port);

		[DllImport(Library, EntryPoint = "PLCHandler_ConnectTcpipViaArti")]
		internal static extern int ConnectTcpipViaArti(CEasyPLCHandler* handler, string address, PLCHandlerProtocol protocol, int options, int tries, int timeout, uint port);

		[DllImport(Library, EntryPoint = "PLCHandler_ConnectViaGateway3")]
		internal static extern int ConnectViaGateway3(CEasyPLCHandler* handler, string gateway, string address, int tries, int timeout);

		[DllImport(Library, EntryPoint = "PLCHandler_ConnectViaArti3")]
		internal static extern int ConnectViaArti3(CEasyPLCHandler* handler, string address, int tries, int timeout);

		[DllImport(Library, EntryPoint = "PLCHandler_ConnectRs232ViaArti")]
		internal static extern int ConnectRs232ViaArti(CEasyPLCHandler* handler, short port, uint baudRate, int options, int tries, int timeout);

		/// <summary>
		/// When the result is 0, items points to count contiguous descriptors that the handler
		/// still owns, and the wrapper copies items + i for each i below count.
		/// </summary>
		[DllImport(Library, EntryPoint = "PLCHandler_GetAllItems")]
		internal static extern int GetAllItems(CEasyPLCHandler* handler, PlcSymbolDesc** items, uint* count);
	}
}
