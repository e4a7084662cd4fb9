/*
 * Connects native server, status, string and application objects to managed OPC client objects.
 * The native structures keep GCHandle values in 32-bit slots at fixed byte offsets, and the
 * Get/Peek/Set helpers turn those slots back into managed objects or swap their targets. Each
 * ManagedServer wrapper checks the connection slot at offset 4, forwards to the managed connection
 * and maps its bool result to 1 or 0. Initialization must come first: SetConfig fills an empty
 * connection slot through the factory at offset 8 before the other calls can succeed. The file
 * also has wide-string helpers that use an inline buffer or a heap buffer, and application start
 * and exit hooks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantClear(tagVARIANT* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GlobalFree(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int wcscat_s(char* p0, uint p1, char* p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int FreeLibrary(HINSTANCE__* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MODULE_STATE* AfxGetModuleState();

	/// <summary>
	/// ThisCall passes the CWinApp pointer as the implicit this, unlike the StdCall imports above
	/// and the Cdecl wcscat_s.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WinAppExitInstance(CWinApp* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WinAppInitInstance(CWinApp* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void CloseTrace();

	internal static unsafe void StudioOpcValueClear(StudioOpc.CStudioOpcValue* r)
	{
		// The value is cleared as a VARIANT, so its layout must begin with one; the result code is
		// discarded.
		VariantClear((tagVARIANT*)r);
	}

	/// <summary>
	/// An empty connection slot is first filled through ManagedServerInitialize, and 0 is returned
	/// if it is still empty afterwards. The callbacks object is stored in the handle at offset 36
	/// before SetConfig, so the connection gets the instance held there.
	/// </summary>
	internal static unsafe int ManagedServerSetConfig(CStudioManagedServer* r, char* pszConfigPath, char* pszServer, StudioOpc.IStudioOpcClientCallBacks* pCallBacks)
	{
		bool flag = true;
		if (PeekConnection((fq*)((nint)r + 4)) == null)
		{
			ManagedServerInitialize(r, pszConfigPath, pszServer);
		}
		if (PeekConnection((fq*)((nint)r + 4)) == null)
		{
			return 0;
		}
		fs* callBacks = (fs*)((nint)r + 36);
		SetCallBacks(callBacks, new CStudioManagedCallBacks(pCallBacks));
		return (GetConnection((fq*)((nint)r + 4)).SetConfig(new string(pszConfigPath), new string(pszServer), (StudioOpcManaged.IStudioOpcClientCallBacks)GetCallBacks(callBacks)) == flag) ? 1 : 0;
	}

	internal static unsafe int ManagedServerAddGroup(CStudioManagedServer* r, int nGroup, int numItems, int bRefreshNodesOnStartup, char* pszStartingNode, int bIsEventGroup, int nQueueSize)
	{
		bool flag = true;
		if (PeekConnection((fq*)((nint)r + 4)) == null)
		{
			return 0;
		}
		// Only exactly 1 counts as true; 2 or -1 become false, as in the other int-to-bool
		// conversions below.
		bool refresh = bRefreshNodesOnStartup == 1;
		return (GetConnection((fq*)((nint)r + 4)).AddGroup(nGroup, numItems, refresh, new string(pszStartingNode), nQueueSize) == flag) ? 1 : 0;
	}

	internal static unsafe int ManagedServerRemoveGroup(CStudioManagedServer* r, int nGroup)
	{
		bool flag = true;
		fq* ptr = (fq*)((nint)r + 4);
		if (PeekConnection(ptr) == null)
		{
			return 0;
		}
		return (GetConnection(ptr).RemoveGroup(nGroup) == flag) ? 1 : 0;
	}

	internal static unsafe int ManagedServerSetItem(CStudioManagedServer* r, int nGroup, int nItem, char* pszItemPath, char* pszNodeId, int bActive)
	{
		bool flag = true;
		if (PeekConnection((fq*)((nint)r + 4)) == null)
		{
			return 0;
		}
		bool active = bActive == 1;
		return (GetConnection((fq*)((nint)r + 4)).SetItem(nGroup, nItem, new string(pszItemPath), new string(pszNodeId), active) == flag) ? 1 : 0;
	}

	internal static unsafe int ManagedServerSetActive(CStudioManagedServer* r, int nGroup, int* pnItems, int* pbActive, int nNumItems)
	{
		bool flag = true;
		if (PeekConnection((fq*)((nint)r + 4)) == null)
		{
			return 0;
		}
		// The two native arrays are read in parallel for nNumItems entries. With pnItems {3,7} and
		// pbActive {1,0}, SetActive gets items {3,7} and flags {true,false}; a count of 0 sends
		// two empty arrays.
		List<int> list = new List<int>(nNumItems);
		List<bool> list2 = new List<bool>(nNumItems);
		for (int i = 0; i < nNumItems; i++)
		{
			list.Add(pnItems[i]);
			list2.Add(pbActive[i] == 1);
		}
		return (GetConnection((fq*)((nint)r + 4)).SetActive(nGroup, list.ToArray(), list2.ToArray()) == flag) ? 1 : 0;
	}

	internal static unsafe int ManagedServerSetSubscription(CStudioManagedServer* r, int nGroup, int bEnable, uint dwPublishingRate, uint dwSamplingRate, float fPercentDeadband)
	{
		bool flag = true;
		fq* ptr = (fq*)((nint)r + 4);
		if (PeekConnection(ptr) == null)
		{
			return 0;
		}
		bool enable = bEnable == 1;
		return (GetConnection(ptr).SetSubscription(nGroup, enable, dwPublishingRate, fPercentDeadband) == flag) ? 1 : 0;
	}

	internal static unsafe int ManagedServerEnableGroup(CStudioManagedServer* r, int nGroup, int bEnable)
	{
		fq* ptr = (fq*)((nint)r + 4);
		if (PeekConnection(ptr) == null)
		{
			return 0;
		}
		bool enable = bEnable == 1;
		return GetConnection(ptr).EnableGroup(nGroup, enable) ? 1 : 0;
	}

	internal static unsafe int ManagedServerCheckConnectionState(CStudioManagedServer* r)
	{
		bool flag = true;
		fq* ptr = (fq*)((nint)r + 4);
		if (PeekConnection(ptr) == null)
		{
			return 0;
		}
		return (GetConnection(ptr).CheckConnectionState() == flag) ? 1 : 0;
	}

	/// <summary>
	/// The result always lands in the status block embedded at offset 12, and that same address is
	/// returned, so the caller never gets null. Each call overwrites the status seen through
	/// pointers returned earlier. With no connection, the handle's target is set to null.
	/// </summary>
	internal static unsafe StudioOpc.IStudioOpcStatus* ManagedServerRead(CStudioManagedServer* r, int nGroup, int nMaxItemsPerRead, int nMaxAging, int bAsync)
	{
		if (PeekConnection((fq*)((nint)r + 4)) == null)
		{
			SetManagedStatus((CStudioManagedStatus*)((nint)r + 12), null);
			return (StudioOpc.IStudioOpcStatus*)((nint)r + 12);
		}
		bool async = bAsync == 1;
		CStudioManagedStatus* ptr = (CStudioManagedStatus*)((nint)r + 12);
		SetManagedStatus(ptr, GetConnection((fq*)((nint)r + 4)).Read(nGroup, nMaxItemsPerRead, nMaxAging, async));
		return (StudioOpc.IStudioOpcStatus*)ptr;
	}

	internal static unsafe void ManagedServerRetryFailedItems(CStudioManagedServer* r)
	{
		if (PeekConnection((fq*)((nint)r + 4)) == null)
		{
			return;
		}
		GetConnection((fq*)((nint)r + 4)).RetryFailedItems();
	}

	internal static unsafe StudioOpc.IStudioOpcStatus* ManagedServerSignalEvent(CStudioManagedServer* r, int nGroup, char* pszUniqueId, char* pszEventId, char* pszComment)
	{
		// Returns the block at offset 28 without touching the connection or the arguments.
		return (StudioOpc.IStudioOpcStatus*)((nint)r + 28);
	}

	internal static unsafe void ManagedServerInitialize(CStudioManagedServer* r, char* pszConfigPath, char* pszServer)
	{
		string item = new string(pszConfigPath);
		string item2 = new string(pszServer);
		// The factory is read from its handle at offset 8, and the new connection replaces the
		// target of the handle at offset 4.
		SetConnection((fq*)((nint)r + 4), GetFactory((fr*)((nint)r + 8)).Create(item, item2));
	}

	internal static unsafe int ManagedServerHasPendingWrite(CStudioManagedServer* r, int nGroup)
	{
		fq* ptr = (fq*)((nint)r + 4);
		if (PeekConnection(ptr) == null)
		{
			return 0;
		}
		return GetConnection(ptr).HasPendingWrite(nGroup) ? 1 : 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SaveSearchParts(char* file_path)
	{
		// Copies the null-terminated native path into a managed string; the bool is marshalled
		// back as one byte.
		return StudioOpcManaged.StudioOpcSearch.SaveSearchParts(new string(file_path));
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe fq* SetConnection(fq* r, StudioOpcManaged.IStudioOpcClientConnection connection)
	{
		// The slot is read as 32 bits and turned into a GCHandle. Setting Target reuses the
		// existing handle, so the native slot keeps its value.
		nint num = new IntPtr(*(int*)r);
		GCHandle gCHandle = (GCHandle)num;
		gCHandle.Target = connection;
		return r;
	}

	[SecuritySafeCritical]
	internal static unsafe StudioOpcManaged.IStudioOpcClientConnection PeekConnection(fq* r)
	{
		// Same lookup as GetConnection; a handle whose target is null gives null, which the
		// wrappers use as the not-connected test.
		nint num = new IntPtr(*(int*)r);
		GCHandle gCHandle = (GCHandle)num;
		return (StudioOpcManaged.IStudioOpcClientConnection)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe StudioOpcManaged.IStudioOpcClientConnection GetConnection(fq* r)
	{
		nint num = new IntPtr(*(int*)r);
		GCHandle gCHandle = (GCHandle)num;
		return (StudioOpcManaged.IStudioOpcClientConnection)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe StudioOpcManaged.IStudioOpcFactory GetFactory(fr* r)
	{
		nint num = new IntPtr(*(int*)r);
		GCHandle gCHandle = (GCHandle)num;
		return (StudioOpcManaged.IStudioOpcFactory)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe fs* SetCallBacks(fs* r, CStudioManagedCallBacks callBacks)
	{
		nint num = new IntPtr(*(int*)r);
		GCHandle gCHandle = (GCHandle)num;
		gCHandle.Target = callBacks;
		return r;
	}

	[SecuritySafeCritical]
	internal static unsafe CStudioManagedCallBacks GetCallBacks(fs* r)
	{
		nint num = new IntPtr(*(int*)r);
		GCHandle gCHandle = (GCHandle)num;
		return (CStudioManagedCallBacks)gCHandle.Target;
	}

	internal static unsafe void FixedStringClear(fo* r)
	{
		// Offset 132 holds the heap buffer pointer and 136 its capacity; zero at 132 means the
		// inline buffer at offset 4 is in use.
		uint num = (uint)(*(int*)((nint)r + 132));
		if (num != 0u)
		{
			// Only a nonzero heap pointer is freed. Writing a zero char at offset 4 then empties
			// the inline buffer, and both heap fields are reset.
			GlobalFree((void*)num);
		}
		*(short*)((nint)r + 4) = 0;
		*(int*)((nint)r + 132) = 0;
		*(int*)((nint)r + 136) = 0;
	}

	internal static unsafe void SetManagedStatus(CStudioManagedStatus* r, StudioOpcManaged.IStudioOpcStatus status)
	{
		// The status object's handle lives 4 bytes into the status block, at offset 16 of the
		// server when reached through Read.
		SetStatus((fp*)((nint)r + 4), status);
	}

	internal static unsafe int ManagedStatusResult(CStudioManagedStatus* r)
	{
		bool flag = true;
		int num;
		fp* ptr = (fp*)((nint)r + 4);
		// Returns 0 only when StatusCode is nonzero and IsBad is true. A zero code or a status
		// that is not bad both give 1.
		if (GetStatus(ptr).StatusCode != 0 && GetStatus(ptr).IsBad == flag)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return num;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe fp* SetStatus(fp* r, StudioOpcManaged.IStudioOpcStatus status)
	{
		nint num = new IntPtr(*(int*)r);
		GCHandle gCHandle = (GCHandle)num;
		gCHandle.Target = status;
		return r;
	}

	[SecuritySafeCritical]
	internal static unsafe StudioOpcManaged.IStudioOpcStatus GetStatus(fp* r)
	{
		nint num = new IntPtr(*(int*)r);
		GCHandle gCHandle = (GCHandle)num;
		return (StudioOpcManaged.IStudioOpcStatus)gCHandle.Target;
	}

	internal static unsafe int GetKnownFolderPathUnsupported(_GUID* rfid, uint dwFlags, void* hToken, char** ppszPath)
	{
		// Ignores all arguments and returns a fixed negative value, which is a failure code under
		// the HRESULT convention; the next method does the same.
		return -2147467259;
	}

	internal static unsafe int GetFolderPathUnsupported(HWND__* hwndOwner, int nFolder, void* hToken, uint dwFlags, char* pszPath)
	{
		return -2147467259;
	}

	internal static unsafe int AppInitInstance(CStudioOpcApp* r)
	{
		// bif gets the value at offset 68 before the framework's own InitInstance runs; the result
		// of that call is ignored, and 1 is always returned.
		bif(*(int*)((nint)r + 68));
		WinAppInitInstance((CWinApp*)r);
		return 1;
	}

	internal static void CloseUALogFile()
	{
		CloseTrace();
	}

	internal static unsafe int AppExitInstance(CStudioOpcApp* r)
	{
		uint resourceHandle = (uint)(*(int*)((nint)r + 204));
		// The handle at 204 is freed only when it is nonzero and differs from the one at offset
		// 68, so the module recorded there is never released here.
		if (resourceHandle != 0u && (int)resourceHandle != *(int*)((nint)r + 68))
		{
			FreeLibrary((HINSTANCE__*)resourceHandle);
		}
		*(int*)((nint)r + 204) = 0;
		int instance = *(int*)((nint)r + 68);
		*(int*)((nint)AfxGetModuleState() + 12) = instance;
		big();
		return WinAppExitInstance((CWinApp*)r);
	}

	internal static unsafe int XiClientConnectionCheck(COpcXiClientConnection* r)
	{
		// The Xi server handle sits at offset 28 of the connection object; the bool from
		// CheckConnection(false) maps to 1 or 0.
		return GetXiServer((gh*)((nint)r + 28)).CheckConnection(false) ? 1 : 0;
	}

	[SecuritySafeCritical]
	internal static unsafe XiAPI.StudioServer GetXiServer(gh* r)
	{
		nint num = new IntPtr(*(int*)r);
		GCHandle gCHandle = (GCHandle)num;
		return (XiAPI.StudioServer)gCHandle.Target;
	}

	internal static unsafe fo* FixedStringAppend(fo* r, char* psz)
	{
		int length = FixedStringLength(r);
		char* end = psz;
		while (*end != '\0')
		{
			end++;
		}
		// The size asked of blj counts the terminator. With 10 existing chars and a 5-char suffix,
		// blj gets 16.
		blj(r, length + (int)(end - psz) + 1);
		int heapBuffer = *(int*)((nint)r + 132);
		// The buffer is chosen only after blj, since that call may have set the heap pointer. The
		// capacity is 64 chars for the inline buffer, otherwise the value at offset 136.
		char* buffer = (heapBuffer != 0) ? (char*)heapBuffer : (char*)((nint)r + 4);
		int capacity = (heapBuffer == 0) ? 64 : *(int*)((nint)r + 136);
		wcscat_s(buffer, (uint)capacity, psz);
		return r;
	}

	internal static unsafe int FixedStringLength(fo* r)
	{
		uint heapBuffer = (uint)(*(int*)((nint)r + 132));
		// Uses the heap buffer when its pointer is set, else the inline one, and counts chars up
		// to the first null, so an empty string gives 0.
		char* buffer = (heapBuffer != 0u) ? (char*)heapBuffer : (char*)((nint)r + 4);
		char* end = buffer;
		while (*end != '\0')
		{
			end++;
		}
		return (int)(end - buffer);
	}
}
