internal partial class Module1 {
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one fixed address for its lifetime, so
    /// native code can hold pointers to them. uninitializeCalled goes from 0 to 1 once, through
    /// Interlocked.Exchange in OnDomainUnload.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int uninitializeCalled;
    /// <summary>
    /// ResetVtableState puts this back to Uninitialized. It shares the b.Progress.State type with
    /// nativeState, processState and appDomainState, and each of the four has its own Reset method
    /// that touches only that field.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State vtableState;
    /// <summary>
    /// ResetModuleFinalized puts this back to false with a plain store, with no lock or Interlocked
    /// call around it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool isModuleFinalized;
    /// <summary>
    /// ResetNativeState returns this to Uninitialized without touching any of the other state
    /// fields.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State nativeState;
    /// <summary>
    /// OnDomainUnload does nothing while isDomainInitialized is 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int isDomainInitialized;
    /// <summary>
    /// ResetProcessState returns this to Uninitialized. The reset is a plain store, unlike the
    /// Interlocked exchange used on uninitializeCalled.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State processState;
    /// <summary>
    /// ResetAppDomainState returns this to Uninitialized. It is separate from isDomainInitialized,
    /// which is the value OnDomainUnload actually tests.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State appDomainState;
    /// <summary>
    /// _initatexit_app_domain sets this size to 32 entries, together with begin and end pointers
    /// over the same 128-byte block.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// _initatexit_app_domain stores the encoded address of a new 128-byte block here, so the raw
    /// value is not a usable pointer. It has to be decoded before any entry is read or written.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// This is set to the same encoded value as the begin pointer when the list is created, so an
    /// equal pair means no entry has been added yet.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// GetLockHandle treats a null lockHandle as no handle. lockRefCount counts AddLockReference
    /// calls not yet released.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* lockHandle;
    /// <summary>
    /// AddLockReference sets this back to 0 whenever it creates a new lock object, so references
    /// counted against an earlier lock do not carry over to the new one.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int lockRefCount;
    /// <summary>
    /// InitPostDllMain calls this with 1 and DestroyPostDllMain with 0; the third argument is
    /// always null here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);
    /// <summary>
    /// InitPostDllMain stores this result in the first word of its state. A nonzero value is what
    /// makes both InitPostDllMain and DestroyPostDllMain call InternalDllMain. As with every
    /// DllImport declaration here, SetLastError makes the runtime save the thread's last Win32
    /// error after the call, where Marshal.GetLastWin32Error can read it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int AfxIsModuleDll();
    /// <summary>
    /// InitPostDllMain saves this handle at offset 4 of its state. DestroyPostDllMain later passes
    /// that saved copy back to InternalDllMain instead of asking for the handle again.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe HINSTANCE__* AfxGetInstanceHandleHelper();
    /// <summary>
    /// This is declared with MethodImplOptions.Unmanaged and no DllImport, so its body is native
    /// code, and PreserveSig keeps the int result as returned. AttachRawDllMain and
    /// InitPostRawDllMain call it with reason 1 and DetachRawDllMain with 0. All three pass a null
    /// instance and a null third argument.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();
    /// <summary>
    /// With Cdecl the caller removes the arguments from the stack, and with StdCall the callee
    /// does. Each declaration's convention must match the native function, or the stack is left
    /// unbalanced after the call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);
    /// <summary>
    /// LoadModule calls this from both of its catch blocks. It passes the message of the last
    /// loading stage that was entered, and the caught exception, or null when the bare catch ran.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string p0, System.Exception p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadError();
    /// <summary>
    /// Cleanup calls this only when its own cleanup throws. The first argument is the load failure
    /// Cleanup was given, and the second is the exception from cleanup, or null from the bare
    /// catch.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowNestedModuleLoadException(System.Exception p0, System.Exception p1);
    /// <summary>
    /// RegisterUninitializer passes OnDomainUnload to this, wrapped in a System.EventHandler, after
    /// it has set the stage message for a failed registration.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void RegisterModuleUninitializer(System.EventHandler p0);
    /// <summary>
    /// OnProcessExit calls this only while gg is set, and it clears gg in the same block. Two exits
    /// in a row therefore reach this call only once.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void terminate();
    /// <summary>
    /// _initatexit_m and _initatexit_app_domain pass each newly allocated exit-list block through
    /// this. They store only the encoded result, never the raw address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encode_pointer(void* p0);
    /// <summary>
    /// This reverses _encode_pointer and returns the address that was encoded.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encoded_null();
    /// <summary>
    /// ThisCall passes the first argument as the object of a native member function, so p0 must
    /// point at a constructed native object of the declared type. The same rule holds for every
    /// ThisCall declaration here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyStdObject(std.l* p0);
    /// <summary>
    /// The @ prefix lets the C# keyword new serve as the method name. The call itself is an
    /// ordinary Cdecl import.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void FreeArray(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.exception* CopyStdException(std.exception* p0, std.exception* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyStdException(std.exception* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.al* StringAppend(ATL.al* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe CRuntimeClass* GetObjectRuntimeClass(CObject* p0);
    /// <summary>
    /// SerializeElements compares the count returned here with the number of bytes it asked for,
    /// and treats any shortfall as a failed read.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint ArchiveRead(CArchive* p0, void* p1, uint p2);
    /// <summary>
    /// SerializeElements raises this with 3 and a null second argument when a read returns fewer
    /// bytes than it requested.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void AfxThrowArchiveException(int p0, char* p1);
    /// <summary>
    /// SerializeElements calls this once per chunk of at most 536,870,911 elements. No result comes
    /// back, so a failed write can only surface as an exception.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ArchiveWrite(CArchive* p0, void* p1, uint p2);
    /// <summary>
    /// SerializeArray reads the element count with this before any element is loaded, and passes
    /// the value on to bdd as an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint ArchiveReadCount(CArchive* p0);
    /// <summary>
    /// SerializeArray uses this to write the size at offset 8, converted to uint, ahead of the
    /// elements.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ArchiveWriteCount(CArchive* p0, uint p1);
    /// <summary>
    /// GetElementAt, RemoveElementsAt, SerializeElements and the two checked copy helpers call this
    /// on bad input. It takes no arguments, so nothing about the cause travels with it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowInvalidArgException();
    /// <summary>
    /// MarshalAs U2 sends the char as a two-byte unsigned value. This overload differs from the
    /// char* one above only in its second parameter, so the type of the argument decides which one
    /// is called.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.al* StringAppend(ATL.al* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* AllocateArray(uint p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.al* StringAssign(ATL.al* p0, ATL.al* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe char* wcsncpy(char* p0, char* p1, uint p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int FindClose(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* FindFirstFileW(char* p0, _WIN32_FIND_DATAW* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe char* SimpleStringGetBuffer(ATL.am* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int SimpleStringGetLength(ATL.am* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe char* SimpleStringGetBufferSetLength(ATL.am* p0, int p1);
    /// <summary>
    /// CopyMemoryChecked passes the destination size in bytes as p1 and the byte count as p3. It
    /// then maps the int result to a normal return, a memory exception or an invalid-argument
    /// exception.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.al* StringAssign(ATL.al* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void StringDestroy(ATL.al* p0);
    /// <summary>
    /// CopyMemoryChecked and MoveMemoryChecked raise this for result 12. LockCriticalSection raises
    /// it when EnterCriticalSection fails with the structured exception code it filters for.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowMemoryException();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.al* StringConstruct(ATL.al* p0);
    /// <summary>
    /// The Clear functions take their structure as an untyped pointer. Nothing at the call checks
    /// that the memory has the layout the named function expects, so the caller has to pass the
    /// matching kind of structure.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearApplicationDescription(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearHistoryUpdateResult(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearExpandedNodeId(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearHistoryEventFieldList(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe UaByteString* UaByteStringConstruct(UaByteString* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void UaByteStringDestroy(UaByteString* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearWriteValue(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearAddReferencesItem(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* OpcUa_Memory_Alloc(uint p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearDiagnosticInfo(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearMonitoredItemCreateRequest(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearMonitoredItemModifyResult(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearBrowsePathResult(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearExtensionObject(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearDeleteNodesItem(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearQualifiedName(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearBrowsePath(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearModificationInfo(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearCallMethodResult(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearMonitoredItemCreateResult(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearHistoryReadValueId(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearDeleteReferencesItem(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void UaDateTimeReset(UaDateTime* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearSimpleAttributeOperand(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearMonitoredItemModifyRequest(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearNothing(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearBrowseResult(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearString(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearEventFieldList(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearAddNodesItem(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearCallMethodRequest(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearDataValue(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearRelativePathElement(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearHistoryReadResult(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearLocalizedText(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void UaNodeIdDestroy(UaNodeId* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearAddNodesResult(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearReadValueId(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearMonitoredItemNotification(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearByteString(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearReferenceDescription(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OpcUa_Memory_Free(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearEndpointDescription(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearBrowsePathTarget(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearVariant(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearNodeId(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearBrowseDescription(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int StringFind(ATL.al* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int StringFindFrom(ATL.al* p0, char* p1, int p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.al* StringNormalize(ATL.al* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void StringConcatenate(ATL.am* p0, char* p1, int p2, char* p3, int p4);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.al* StringConstruct(ATL.al* p0, ATL.IAtlStringMgr* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.IAtlStringMgr* StringGetManager(ATL.al* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppSaveAllModified(CWinApp* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe HINSTANCE__* WinAppLoadLanguageResource(CWinApp* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void WinAppWinHelp(CWinApp* p0, uint p1, uint p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void WinAppHtmlHelp(CWinApp* p0, uint p1, uint p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void WinAppWinHelpInternal(CWinApp* p0, uint p1, uint p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppRegisterRestart(CWinApp* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void WinAppDoWaitCursor(CWinApp* p0, int p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppDoMessageBox(CWinApp* p0, char* p1, uint p2, uint p3);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppRestartInstance(CWinApp* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppReopenPreviousFiles(CWinApp* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void WinAppAddToRecentFileList(CWinApp* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe CDocument* WinAppOpenDocumentFile(CWinApp* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppCleanState(CWinApp* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppSupportsRestart(CWinApp* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void WinAppReleaseResources(CWinApp* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ThreadDelete(CWinThread* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe CWnd* ThreadGetMainWnd(CWinThread* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ThreadProcessMessageFilter(CWinThread* p0, int p1, tagMSG* p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppProcessWndProcException(CWinApp* p0, CException* p1, tagMSG* p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ThreadIsIdleMessage(CWinThread* p0, tagMSG* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppOnIdle(CWinApp* p0, int p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ThreadRun(CWinThread* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ThreadPreTranslateMessage(CWinThread* p0, tagMSG* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppRun(CWinApp* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe IConnectionPoint* CmdTargetGetConnectionHook(CCmdTarget* p0, _GUID* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CmdTargetGetExtraConnectionPoints(CCmdTarget* p0, CPtrArray* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe IUnknown* CmdTargetGetInterfaceHook(CCmdTarget* p0, void* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CmdTargetIsResultExpected(CCmdTarget* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe AFX_EVENTSINKMAP* CmdTargetGetEventSinkMap(CCmdTarget* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe AFX_INTERFACEMAP* CmdTargetGetInterfaceMap(CCmdTarget* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe AFX_CONNECTIONMAP* CmdTargetGetConnectionMap(CCmdTarget* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe AFX_DISPMAP* CmdTargetGetDispatchMap(CCmdTarget* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe AFX_OLECMDMAP* CmdTargetGetCommandMap(CCmdTarget* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CmdTargetGetTypeLib(CCmdTarget* p0, uint p1, ITypeLib** p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe CTypeLibCache* CmdTargetGetTypeLibCache(CCmdTarget* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint CmdTargetGetTypeInfoCount(CCmdTarget* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CmdTargetGetDispatchIID(CCmdTarget* p0, _GUID* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CmdTargetIsInvokeAllowed(CCmdTarget* p0, int p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void CmdTargetOnFinalRelease(CCmdTarget* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CmdTargetOnCmdMsg(CCmdTarget* p0, uint p1, int p2, void* p3, AFX_CMDHANDLERINFO* p4);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe CRuntimeClass* WinAppGetRuntimeClass(CWinApp* p0);
    /// <summary>
    /// ExitStudioOpcApp returns this result as its own. It calls this only after freeing the
    /// resource library and restoring the module resource handle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppExitInstance(CWinApp* p0);
    /// <summary>
    /// ExitStudioOpcApp writes the instance handle from offset 68 of the app object into offset 12
    /// of the state this returns.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe AFX_MODULE_STATE* AfxGetModuleState();
    /// <summary>
    /// CloseUALogFile forwards to this with no arguments.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void UaCloseTrace();
    /// <summary>
    /// MarshalAs U1 sends the bool as one byte, 1 for true and 0 for false, instead of the default
    /// four-byte form.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void UaSetTraceActive([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p0);
    /// <summary>
    /// This overload takes a pointer to 16-bit chars, and the one below takes an sbyte pointer to
    /// 8-bit chars. The pointer type passed decides which one is called.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe UaString* UaStringConstruct(UaString* p0, char* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void UaStringDestroy(UaString* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe UaString* UaStringConstruct(UaString* p0, sbyte* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int UaInitTrace(UaTrace.TraceLevel p0, uint p1, uint p2, UaString* p3, UaString* p4);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void UaTraceShutdown();
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int UaTraceQuery();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int AfxDeactivateActCtx(uint p0, uint p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe AFX_MODULE_STATE* AfxGetStaticModuleState();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe AFX_MAINTAIN_STATE2* MaintainStateConstruct(AFX_MAINTAIN_STATE2* p0, AFX_MODULE_STATE* p1);
    /// <summary>
    /// InitStudioOpcApp calls this after bcb and discards the result, then reports 1 itself.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinAppInitInstance(CWinApp* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void WinAppDestroy(CWinApp* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe CWinApp* WinAppConstruct(CWinApp* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe CSyncObject* SyncObjectConstruct(CSyncObject* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe CRuntimeClass* CriticalSectionGetRuntimeClass(CCriticalSection* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SyncObjectDestroy(CSyncObject* p0);
    /// <summary>
    /// InitCriticalSection passes the structure at offset 8 of the CCriticalSection. It turns one
    /// structured exception code from this call into a 0 result.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe AFX_MSGMAP* GetBaseMessageMap();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe HINSTANCE__* GetModuleHandleW(char* p0);
    /// <summary>
    /// ExitStudioOpcApp uses this to free the library saved at offset 164, but only when that
    /// library differs from the handle at offset 68. The int result is ignored.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int FreeLibrary(HINSTANCE__* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern uint GetUserDefaultLCID();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void CoTaskMemFree(void* p0);
    /// <summary>
    /// wcsrchr forwards its arguments to this unchanged.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe char* FindLastCharacter(char* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint GetPrivateProfileStringW(char* p0, char* p1, char* p2, char* p3, uint p4, char* p5);
    /// <summary>
    /// This returns 0 when the text has no leading number, so a result of 0 cannot be told apart
    /// from text that was not a number.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int _wtoi(char* p0);
    /// <summary>
    /// MoveMemoryChecked calls this in the same argument order as memcpy_s: destination,
    /// destination size in bytes, source, byte count. Unlike memcpy_s, this allows the two ranges
    /// to overlap.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int memmove_s(void* p0, uint p1, void* p2, uint p3);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetStringLength(char* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.al* StringConstruct(ATL.al* p0, char* p1);
    /// <summary>
    /// This compares the strings without regard to case. It returns 0 for equal strings, and a
    /// negative or positive value for the order otherwise.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int _wcsicmp(char* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe HINSTANCE__* AfxLoadLibrary(char* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern uint GetVersion();
    /// <summary>
    /// UnlockCriticalSection calls this for the structure at offset 8. The calling thread must be
    /// the one that entered the section.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);
    /// <summary>
    /// LockCriticalSection calls this for the structure at offset 8, and it blocks until the
    /// calling thread owns the section. A thread that already owns the section can enter again, and
    /// then must leave once for each entry.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);
    /// <summary>
    /// Each successful LoadLibraryW counts one more load of the module, so each one needs its own
    /// FreeLibrary before the module can be unloaded.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe HINSTANCE__* LoadLibraryW(char* p0);
    /// <summary>
    /// p1 is the destination size in characters, not bytes, as with wcscat_s and wcsncpy_s.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int wcscpy_s(char* p0, uint p1, char* p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* GlobalAlloc(uint p0, uint p1);
    /// <summary>
    /// GlobalFree returns null on success, and returns the handle it was given when the free fails.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* GlobalFree(void* p0);
    /// <summary>
    /// The return is marshalled as U2, so the char comes back as a two-byte unsigned value. p1 is
    /// the position, passed through unchanged.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
    public static extern unsafe char SimpleStringGetAt(ATL.am* p0, int p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int StringCompareNoCase(ATL.al* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int StringDelete(ATL.al* p0, int p1, int p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.al* StringMid(ATL.al* p0, ATL.al* p1, int p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int _purecall();
    /// <summary>
    /// AppendString passes the capacity in characters as p1 and does not read the int result.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int wcscat_s(char* p0, uint p1, char* p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe HWND__* UNExeGetHWnd(char* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int UNFileModifiedCallBack(HWND__* p0, char* p1, int p2);
    /// <summary>
    /// A search handle from FindFirstFileW is advanced with FindNextFileW and released with
    /// FindClose, not with a general handle close.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int FindNextFileW(void* p0, _WIN32_FIND_DATAW* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint GetPrivateProfileIntW(char* p0, char* p1, int p2, char* p3);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe char* APEvreNia32INI(char* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.am* SimpleStringConstruct(ATL.am* p0, ATL.IAtlStringMgr* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SimpleStringDestroy(ATL.am* p0);
    /// <summary>
    /// ClearStudioOpcValue calls this on the VARIANT at the start of the value and drops the
    /// HRESULT.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int VariantClear(tagVARIANT* p0);
    /// <summary>
    /// VariantInit marks the VARIANT empty without freeing anything. It is meant for memory that
    /// holds no VARIANT yet, while a VARIANT that already owns data needs VariantClear.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void VariantInit(tagVARIANT* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int StringLoad(ATL.al* p0, uint p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int wcsncpy_s(char* p0, uint p1, char* p2, uint p3);

    /// <summary>
    /// This fills a two-word state and returns the pointer it was given. The first word is zeroed
    /// and then takes AfxIsModuleDll's result before the instance handle is fetched.
    /// </summary>
    internal static unsafe PostDllMain* InitPostDllMain(PostDllMain* state) {
        *(int*)state = 0;
        *(int*)state = AfxIsModuleDll();
        // The handle is saved whether or not the flag is set, so offset 4 always holds a value
        // once this method returns.
        HINSTANCE__* instance = AfxGetInstanceHandleHelper();
        *(HINSTANCE__**)((nint)state + 4) = instance;
        // InternalDllMain is called with 1 only for a module DLL. DestroyPostDllMain tests the
        // same word and passes 0 with the instance saved at offset 4, so attach and detach stay
        // paired.
        if (*(int*)state != 0) {
            InternalDllMain(instance, 1u, null);
        }
        return state;
    }

    /// <summary>
    /// This reads both words that InitPostDllMain wrote, so it must only be given a state
    /// InitPostDllMain filled. A zero first word makes it do nothing.
    /// </summary>
    internal static unsafe void DestroyPostDllMain(PostDllMain* state) {
        if (*(int*)state != 0) {
            InternalDllMain(*(HINSTANCE__**)((nint)state + 4), 0u, null);
        }
    }

    /// <summary>
    /// Unlike AttachRawDllMain, this queues no detach. DetachRawDllMain has to be called separately
    /// for attach and detach to stay paired.
    /// </summary>
    internal static unsafe PostRawDllMain* InitPostRawDllMain(PostRawDllMain* state) {
        // RawDllMain gets a null instance, and the state object is not written.
        RawDllMain(null, 1u, null);
        return state;
    }

    /// <summary>
    /// This sends RawDllMain the attach reason and then registers DetachRawDllMain through
    /// _atexit_m. The detach is therefore tied to the exit list, not to any particular caller.
    /// </summary>
    internal static unsafe void AttachRawDllMain() {
        RawDllMain(null, 1u, null);
        // The detach is queued only after the attach call returns, so an attach that throws leaves
        // no detach behind.
        _atexit_m((delegate*<void>)(&DetachRawDllMain));
    }

    /// Raw DLLMain exit point.
    internal static unsafe void DetachRawDllMain() {
        // This passes reason 0 with the same null instance and null third argument that the attach
        // used. The int result is dropped.
        RawDllMain(null, 0u, null);
    }

    /// <summary>
    /// Example: a dllmain reason of 1 with a vcclrit reason of uint.MaxValue returns false, and a
    /// dllmain reason of 2 returns true. Any recorded vcclrit reason returns true, whatever the
    /// dllmain reason is. The U1 attribute hands the bool to native callers as one byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSafeToInitialize() {
        // uint.MaxValue means no DllMain reason is recorded, and that allows initialization.
        // Otherwise the reason must be neither 1 nor 0, the values the attach and detach paths in
        // this file pass to InternalDllMain and RawDllMain. A recorded __native_vcclrit_reason
        // allows it regardless.
        if (__native_dllmain_reason == uint.MaxValue) {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue) {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// This has the same shape as OnProcessExit, an int result from a void pointer, but it leaves
    /// every flag and state as it found it.
    /// </summary>
    internal static unsafe int OnProcessTerminating(void* cookie) {
        // This always returns 0 and never reads the cookie.
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// Example: with apk true and ga false this returns true without calling apl. With apk false,
    /// apl must return true, gc must be false and the native startup state must be uninitialized.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSafeToTerminate() {
        // OnProcessExit clears ga and gc, so once it has run, this result depends only on apk, apl
        // and the native startup state.
        return (apk() && !ga) || (apl() && !gc && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    /// <summary>
    /// Each Reset method puts one flag or state back to its starting value and touches nothing
    /// else.
    /// </summary>
    internal static void ResetDomainInitialized() {
        isDomainInitialized = 0;
    }

    /// <summary>
    /// Setting this back to 0 lets the Interlocked.Exchange in OnDomainUnload succeed again. While
    /// isDomainInitialized is still nonzero, a later unload event would then rerun the exit
    /// callback and decrement gd once more.
    /// </summary>
    internal static void ResetUninitializeCalled() {
        uninitializeCalled = 0;
    }

    internal static void ResetModuleFinalized() {
        isModuleFinalized = false;
    }

    internal static void ResetProcessState() {
        processState = b.Progress.State.Uninitialized;
    }

    internal static void ResetNativeState() {
        nativeState = b.Progress.State.Uninitialized;
    }

    internal static void ResetAppDomainState() {
        appDomainState = b.Progress.State.Uninitialized;
    }

    internal static void ResetVtableState() {
        vtableState = b.Progress.State.Uninitialized;
    }

    /// <summary>
    /// t is cast to d* because AllocateHandle keeps the message handle in its first word, so
    /// InitLanguageSupport must have run on t first.
    /// </summary>
    internal static unsafe void InitializeDefaultDomain(b.LanguageSupport* t) {
        // The message is set before apn runs, so a failure there reports this stage.
        SetHandleTarget((d*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        apn();
    }

    /// <summary>
    /// OnDomainUnload is the handler registered here. Whether an unload event does any work is
    /// decided there, by isDomainInitialized and uninitializeCalled.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void RegisterUninitializer(b.LanguageSupport* t) {
        // The message is set before registering, so a failure in RegisterModuleUninitializer
        // reports this stage.
        SetHandleTarget((d*)t, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new System.EventHandler(OnDomainUnload));
    }

    /// <summary>
    /// Cleanup goes through this wrapper, while OnDomainUnload calls _app_exit_callback directly.
    /// Both reach the same callback.
    /// </summary>
    internal static void InvokeAppExitCallback() {
        _app_exit_callback();
    }

    /// <summary>
    /// A second call still runs _exit_callback and clears ga and gc again. Only the _cexit block is
    /// skipped, because gg is false by then. The cookie is never read, and the result is always 0.
    /// </summary>
    internal static unsafe int OnProcessExit(void* cookie) {
        // The exit callbacks run before any flag changes, so they still see the state as it was
        // during the run.
        _exit_callback();
        ga = false;
        // _cexit runs only while gg is set, and gg is cleared right after, so a second
        // OnProcessExit does not run it again. The startup state goes back to uninitialized at the
        // same time.
        if (gg) {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            gg = false;
        }
        gc = false;
        return 0;
    }

    /// <summary>
    /// The parameters match System.EventHandler, which RegisterUninitializer wraps around this
    /// method. Neither source nor arguments is ever read.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void OnDomainUnload(object source, System.EventArgs arguments) {
        // This runs at most once per domain. Only the first caller swaps uninitializeCalled from 0
        // to 1, and nothing happens unless the domain finished initializing. Later unload events
        // see 1 and return.
        if (isDomainInitialized != 0 && System.Threading.Interlocked.Exchange(ref uninitializeCalled, 1) == 0) {
            // The decrement result is taken before the exit callbacks run. Only the domain that
            // takes gd to 0 calls aqe, even when another domain unloads at the same time.
            bool isLastDomain = System.Threading.Interlocked.Decrement(ref gd) == 0;
            _app_exit_callback();
            if (isLastDomain) {
                aqe();
            }
        }
    }

    /// <summary>
    /// innerException may be null. It goes unchanged into the first argument of
    /// ThrowNestedModuleLoadException if the cleanup itself throws. When the cleanup succeeds,
    /// Cleanup returns normally and LoadModule raises the load exception afterwards.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void Cleanup(b.LanguageSupport* t, System.Exception innerException) {
        try {
            // This uses the same counting rule as OnDomainUnload: the caller that brings gd to 0
            // runs aqe after the exit callbacks. It is reached only from a load whose increment
            // was recorded.
            bool isLastDomain = System.Threading.Interlocked.Decrement(ref gd) == 0;
            InvokeAppExitCallback();
            if (isLastDomain) {
                aqe();
            }
        } catch (System.Exception exception) {
            // The bare catch below has no exception object to pass, so null takes the place of the
            // cleanup exception there.
            ThrowNestedModuleLoadException(innerException, exception);
        } catch {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Both catch blocks end in ThrowModuleLoadException, so a failed load never returns normally.
    /// After a successful load gd stays one higher, and the decrement in OnDomainUnload balances
    /// it.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void LoadModule(b.LanguageSupport* t) {
        // domainCounted records whether gd was raised, so the catch blocks undo the count only for
        // a load that actually took it. Calling Cleanup without the increment would push gd one
        // below the number of live domains.
        bool domainCounted = false;
        // PrepareConstrainedRegions marks the try that follows as a constrained region. The
        // runtime then prepares its catch and finally handlers before entering it.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            // The message is stored before any work, so if anything below throws, GetHandleTarget
            // reports this stage of loading.
            SetHandleTarget((d*)t, "The C++ module failed to load.\n");
            // The increment sits in the finally of an empty try inside a constrained region
            // because the .NET Framework does not abort a thread in the middle of a finally block.
            // gd and domainCounted therefore change together or not at all.
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try {
            } finally {
                System.Threading.Interlocked.Increment(ref gd);
                domainCounted = true;
            }
            // aqb receives the same LanguageSupport pointer and runs only after the count has been
            // taken. If it throws, the catch blocks find domainCounted set and run Cleanup first.
            aqb(t);
        } catch (System.Exception exception) {
            if (domainCounted) {
                Cleanup(t, exception);
            }
            // The caught exception becomes the inner exception. The message is the text from the
            // last SetHandleTarget call on t.
            ThrowModuleLoadException(GetHandleTarget((d*)t), exception);
        } catch {
            if (domainCounted) {
                Cleanup(t, null);
            }
            ThrowModuleLoadException(GetHandleTarget((d*)t), null);
        }
    }

    /// <summary>
    /// This returns the pointer it was given, after putting a new handle in its first word.
    /// </summary>
    internal static unsafe b.LanguageSupport* InitLanguageSupport(b.LanguageSupport* t) {
        // The handle must exist before any SetHandleTarget call, and DestroyLanguageSupport frees
        // it.
        AllocateHandle((d*)t);
        return t;
    }

    /// <summary>
    /// After this the first word is 0, so SetHandleTarget and GetHandleTarget need a fresh
    /// InitLanguageSupport on t before they are used again.
    /// </summary>
    internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* t) {
        FreeHandle((d*)t);
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe d* AllocateHandle(d* t) {
        // A normal handle with no target is created here, and SetHandleTarget fills it later. It
        // is stored in the first word of t, and FreeHandle and the other readers take it back as
        // an int.
        System.IntPtr pointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(void**)t = pointer.ToPointer();
        return t;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(d* t) {
        // The slot is zeroed after Free so it no longer holds the value of a released handle.
        nint pointer = new System.IntPtr(*(int*)t);
        // The cast rebuilds the GCHandle from the stored value. Once Free has run, the handle no
        // longer keeps its target, if any, alive.
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)t = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe d* SetHandleTarget(d* holder, string t) {
        // Only the low 32 bits of the first word are read. FreeHandle and GetHandleTarget read the
        // word in the same int form.
        nint pointer = new System.IntPtr(*(int*)holder);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        // Each loading stage overwrites the message, so GetHandleTarget returns the text of the
        // last stage entered.
        handle.Target = t;
        // This returns holder itself, so the caller keeps working with the same pointer.
        return holder;
    }

    /// <summary>
    /// AllocateHandle creates the handle with a null target, so this returns null until
    /// SetHandleTarget has stored a message.
    /// </summary>
    internal static unsafe string GetHandleTarget(d* t) {
        nint pointer = new System.IntPtr(*(int*)t);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (string)handle.Target;
    }

    /// <summary>
    /// The result is boxed as System.ValueType, so callers test it for null before unboxing it to
    /// GCHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe System.ValueType GetLockHandle() {
        // This returns null when lockHandle is unset, otherwise a boxed GCHandle.
        if (lockHandle != null) {
            nint pointer = new System.IntPtr(lockHandle);
            // FromIntPtr rebuilds the handle from the stored address; no new handle is allocated.
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(pointer);
        }
        return null;
    }

    /// <summary>
    /// EnterLock, ExitLock and InitializeLock all decide through this test, so each of them follows
    /// whatever aqr returns at the moment of the call.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsLockCreated() {
        return aqr() != null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void AddLockReference() {
        // IsLockCreated tests aqr, not lockHandle, so the lock counts as present whenever aqr
        // returns an object.
        if (!IsLockCreated()) {
            // A new lock starts at a count of 0 and the increment below makes it 1. So the first
            // AddLockReference, like every later one, needs its own ReleaseLockReference.
            // lockHandle is cleared before aqq takes the new object.
            object lockObject = new object();
            lockHandle = null;
            aqq(lockObject);
            lockRefCount = 0;
        }
        lockRefCount = lockRefCount + 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool EnterLock() {
        bool entered = false;
        // This returns false without waiting when no lock exists. ExitLock should follow only an
        // EnterLock that returned true, since Monitor.Exit throws for a thread that does not hold
        // the lock.
        if (IsLockCreated()) {
            System.Threading.Monitor.Enter(aqr());
            entered = true;
        }
        return entered;
    }

    /// <summary>
    /// This mirrors EnterLock. With no lock it returns false at once. Otherwise it releases one
    /// level of the monitor the current thread holds and returns true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ExitLock() {
        bool exited = false;
        if (IsLockCreated()) {
            System.Threading.Monitor.Exit(aqr());
            exited = true;
        }
        return exited;
    }

    /// <summary>
    /// AddLockReference counts a reference whether or not a lock ends up present, so even a false
    /// result leaves lockRefCount one higher. Each call therefore needs a matching
    /// ReleaseLockReference.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool InitializeLock() {
        AddLockReference();
        return IsLockCreated();
    }

    /// <summary>
    /// Example: two AddLockReference calls give a count of 2. The first release leaves 1, and the
    /// second reaches 0 and calls aqs. A release with no reference taken leaves -1 and does not
    /// call aqs.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseLockReference() {
        lockRefCount = lockRefCount - 1;
        // Only the release that brings the count to exactly 0 calls aqs.
        if (lockRefCount == 0) {
            aqs();
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m() {
        int result = 0;
        // This returns 0 when the lock could not be set up; then no list is allocated.
        if (InitializeLock()) {
            // 32 entries of 4 bytes fill the 128 bytes allocated. Begin and end start equal, which
            // marks the list empty. Both hold the encoded pointer, so they must go through
            // _decode_pointer before use.
            System.IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            // AllocHGlobal throws OutOfMemoryException instead of returning null. A failed
            // allocation therefore never reaches gl, and the exception propagates out of this
            // method.
            gl = (delegate*<void>*)_encode_pointer(buffer.ToPointer());
            gm = gl;
            gk = 32u;
            result = 1;
        }
        return result;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain() {
        // This returns 1 even when the lock is missing; the list fields are then left as they
        // were.
        if (InitializeLock()) {
            // Calling this again allocates another block and replaces both pointers with the
            // encoded address of the new one.
            System.IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(buffer.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle() {
        // Tokens mean something only in the module that defines them, so resolution always uses
        // the module holding b.ThisModule.
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// ResolveMethodHandle throws when the value is not a method token of this module, so a real
    /// function address passed by mistake fails there and is never called.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken) {
        System.ModuleHandle module = GetThisModuleHandle();
        // The argument carries a metadata token, not a callable address. Its low 32 bits are
        // resolved against this module and turned into the method's entry point.
        System.RuntimeMethodHandle method = module.ResolveMethodHandle((int)methodToken);
        // The cast to delegate*<void*> checks nothing. The token must name a static method that
        // takes no arguments and returns a pointer.
        System.IntPtr pointer = method.GetFunctionPointer();
        return (delegate*<void*>)pointer.ToPointer();
    }

    /// <summary>
    /// This turns memcpy_s's error code into an MFC exception instead of a return value. Callers
    /// get no result and learn only whether an exception was raised.
    /// </summary>
    internal static unsafe void CopyMemoryChecked(void* _S1, uint _S1max, void* _S2, uint _N) {
        int error = memcpy_s(_S1, _S1max, _S2, _N);
        // memcpy_s results 0 and 80 both return normally. 12 raises a memory exception and every
        // other code an invalid-argument exception. _S1max and _N are byte counts.
        if (error == 0 || error == 80) {
            return;
        }
        if (error == 12) {
            AfxThrowMemoryException();
        }
        // Example: a result of 22 passes neither test above and ends here in
        // AfxThrowInvalidArgException.
        AfxThrowInvalidArgException();
    }

    /// <summary>
    /// This does nothing; objects routed here read and write no data.
    /// </summary>
    internal static unsafe void ObjectSerialize(CObject* t, CArchive* ar) {
    }

    /// <summary>
    /// This checks nothing and cannot fail; t is not read.
    /// </summary>
    internal static unsafe void ObjectAssertValid(CObject* t) {
    }

    /// <summary>
    /// Nothing is written to dc.
    /// </summary>
    internal static unsafe void ObjectDump(CObject* t, CDumpContext* dc) {
    }

    /// <summary>
    /// This returns 0 and changes no state.
    /// </summary>
    internal static int _AfxInitManaged() {
        return 0;
    }

    internal static unsafe void RegisterStaticCleanup01() {
        // Each RegisterStaticCleanup method adds one function to the list kept by _atexit_m; they
        // differ only in the function they register.
        _atexit_m((delegate*<void>)(&arl));
    }

    internal static unsafe void RegisterStaticCleanup02() {
        _atexit_m((delegate*<void>)(&bbl));
    }

    internal static unsafe void RegisterStaticCleanup03() {
        _atexit_m((delegate*<void>)(&bbk));
    }

    internal static unsafe void RegisterStaticCleanup04() {
        _atexit_m((delegate*<void>)(&bbj));
    }

    internal static unsafe void RegisterStaticCleanup05() {
        _atexit_m((delegate*<void>)(&bbi));
    }

    internal static unsafe void RegisterStaticCleanup06() {
        _atexit_m((delegate*<void>)(&bbh));
    }

    internal static unsafe void RegisterStaticCleanup07() {
        _atexit_m((delegate*<void>)(&bbg));
    }

    internal static unsafe void RegisterStaticCleanup08() {
        _atexit_m((delegate*<void>)(&bbf));
    }

    internal static unsafe void RegisterStaticCleanup09() {
        _atexit_m((delegate*<void>)(&bbe));
    }

    internal static unsafe void RegisterStaticCleanup10() {
        _atexit_m((delegate*<void>)(&bbd));
    }

    internal static unsafe void RegisterStaticCleanup11() {
        _atexit_m((delegate*<void>)(&bbc));
    }

    internal static unsafe void RegisterStaticCleanup12() {
        _atexit_m((delegate*<void>)(&bbb));
    }

    internal static unsafe void RegisterStaticCleanup13() {
        _atexit_m((delegate*<void>)(&bba));
    }

    internal static unsafe void RegisterStaticCleanup14() {
        _atexit_m((delegate*<void>)(&baz));
    }

    internal static unsafe void RegisterStaticCleanup15() {
        _atexit_m((delegate*<void>)(&bay));
    }

    internal static unsafe void RegisterStaticCleanup16() {
        _atexit_m((delegate*<void>)(&bax));
    }

    internal static unsafe void RegisterStaticCleanup17() {
        _atexit_m((delegate*<void>)(&baw));
    }

    internal static unsafe void RegisterStaticCleanup18() {
        _atexit_m((delegate*<void>)(&bav));
    }

    internal static unsafe void RegisterStaticCleanup19() {
        _atexit_m((delegate*<void>)(&bau));
    }

    internal static unsafe void RegisterStaticCleanup20() {
        _atexit_m((delegate*<void>)(&bat));
    }

    internal static unsafe void RegisterStaticCleanup21() {
        _atexit_m((delegate*<void>)(&bas));
    }

    internal static unsafe void RegisterStaticCleanup22() {
        _atexit_m((delegate*<void>)(&bar));
    }

    internal static unsafe void RegisterStaticCleanup23() {
        _atexit_m((delegate*<void>)(&baq));
    }

    internal static unsafe void RegisterStaticCleanup24() {
        _atexit_m((delegate*<void>)(&bap));
    }

    internal static unsafe void RegisterStaticCleanup25() {
        _atexit_m((delegate*<void>)(&bao));
    }

    internal static unsafe void RegisterStaticCleanup26() {
        _atexit_m((delegate*<void>)(&ban));
    }

    internal static unsafe void RegisterStaticCleanup27() {
        _atexit_m((delegate*<void>)(&bam));
    }

    internal static unsafe void RegisterStaticCleanup28() {
        _atexit_m((delegate*<void>)(&bal));
    }

    internal static unsafe void RegisterStaticCleanup29() {
        _atexit_m((delegate*<void>)(&bak));
    }

    internal static unsafe void RegisterStaticCleanup30() {
        _atexit_m((delegate*<void>)(&baj));
    }

    internal static unsafe void RegisterStaticCleanup31() {
        _atexit_m((delegate*<void>)(&bai));
    }

    internal static unsafe void RegisterStaticCleanup32() {
        _atexit_m((delegate*<void>)(&bah));
    }

    internal static unsafe void RegisterStaticCleanup33() {
        _atexit_m((delegate*<void>)(&bag));
    }

    internal static unsafe void RegisterStaticCleanup34() {
        _atexit_m((delegate*<void>)(&baf));
    }

    internal static unsafe void RegisterStaticCleanup35() {
        _atexit_m((delegate*<void>)(&bae));
    }

    internal static unsafe void RegisterStaticCleanup36() {
        _atexit_m((delegate*<void>)(&bad));
    }

    internal static unsafe void RegisterStaticCleanup37() {
        _atexit_m((delegate*<void>)(&bac));
    }

    internal static unsafe void RegisterStaticCleanup38() {
        _atexit_m((delegate*<void>)(&bab));
    }

    internal static unsafe void RegisterStaticCleanup39() {
        _atexit_m((delegate*<void>)(&baa));
    }

    internal static unsafe void RegisterStaticCleanup40() {
        _atexit_m((delegate*<void>)(&azz));
    }

    internal static unsafe void RegisterStaticCleanup41() {
        _atexit_m((delegate*<void>)(&azy));
    }

    internal static unsafe void RegisterStaticCleanup42() {
        _atexit_m((delegate*<void>)(&azx));
    }

    internal static unsafe void RegisterStaticCleanup43() {
        _atexit_m((delegate*<void>)(&azw));
    }

    internal static unsafe void RegisterStaticCleanup44() {
        _atexit_m((delegate*<void>)(&azv));
    }

    internal static unsafe void RegisterStaticCleanup45() {
        _atexit_m((delegate*<void>)(&azu));
    }

    internal static unsafe void RegisterStaticCleanup46() {
        _atexit_m((delegate*<void>)(&azt));
    }

    internal static unsafe void RegisterStaticCleanup47() {
        _atexit_m((delegate*<void>)(&azs));
    }

    internal static unsafe void RegisterStaticCleanup48() {
        _atexit_m((delegate*<void>)(&azr));
    }

    internal static unsafe void RegisterStaticCleanup49() {
        _atexit_m((delegate*<void>)(&azq));
    }

    internal static unsafe void RegisterStaticCleanup50() {
        _atexit_m((delegate*<void>)(&azp));
    }

    internal static unsafe void RegisterStaticCleanup51() {
        _atexit_m((delegate*<void>)(&azo));
    }

    internal static unsafe void RegisterStaticCleanup52() {
        _atexit_m((delegate*<void>)(&azn));
    }

    internal static unsafe void RegisterStaticCleanup53() {
        _atexit_m((delegate*<void>)(&azm));
    }

    /// <summary>
    /// This always fails with the same negative HRESULT and never writes ppszPath, so callers take
    /// their failure path and must not read the output.
    /// </summary>
    internal static unsafe int GetKnownFolderPathStub(_GUID* rfid, uint dwFlags, void* hToken, char** ppszPath) {
        return -2147467259;
    }

    /// <summary>
    /// This always fails with the same negative HRESULT, and pszPath is left untouched.
    /// </summary>
    internal static unsafe int GetFolderPathStub(HWND__* hwndOwner, int nFolder, void* hToken, uint dwFlags, char* pszPath) {
        return -2147467259;
    }

    internal static unsafe int InitStudioOpcApp(CStudioOpcApp* t) {
        // The word at offset 68 goes to bcb before the base InitInstance runs. The base result is
        // ignored, and this always reports 1.
        bcb(*(int*)((nint)t + 68));
        // t is passed as a CWinApp pointer, so the app object must start with the CWinApp layout
        // for the base InitInstance to work on it.
        WinAppInitInstance((CWinApp*)t);
        return 1;
    }

    /// Close the Unified Architecture Log File (if one exists)
    internal static void CloseUALogFile() {
        // The trace outcome is not reported, so a caller cannot tell whether a log file was open.
        UaCloseTrace();
    }

    /// Frees the loaded resource library, restores the module resource handle and exits the application instance.
    internal static unsafe int ExitStudioOpcApp(CStudioOpcApp* t) {
        // The handle at offset 68 is the same word InitStudioOpcApp passed to bcb. The library at
        // offset 164 is compared with it before anything is freed.
        HINSTANCE__* resourceLibrary = *(HINSTANCE__**)((nint)t + 164);
        // The library at offset 164 is freed only when it is set and differs from the handle at
        // offset 68. That one is written back below as the resource handle, so it is never freed
        // here.
        if (resourceLibrary != null && resourceLibrary != *(HINSTANCE__**)((nint)t + 68)) {
            // FreeLibrary's result is ignored, and offset 164 is cleared next whether or not the
            // free worked.
            FreeLibrary(resourceLibrary);
        }
        *(HINSTANCE__**)((nint)t + 164) = null;
        // Offset 164 has already been cleared, so a second exit does not free the same library
        // twice. The handle at offset 68 then goes into offset 12 of the module state before bcc
        // and the base ExitInstance run.
        HINSTANCE__* instance = *(HINSTANCE__**)((nint)t + 68);
        *(HINSTANCE__**)((nint)AfxGetModuleState() + 12) = instance;
        // bcc takes no arguments. It runs after the module resource handle has been restored and
        // before the base ExitInstance.
        bcc();
        // The base ExitInstance result is passed through as the exit code.
        return WinAppExitInstance((CWinApp*)t);
    }

    internal static unsafe StudioOpc.IStudioOpcClientConnection** GetElementAt(eg* t, int nIndex) {
        // Valid indexes run from 0 to size - 1, with the size at offset 8 and the element buffer
        // at offset 4. Any other index raises an invalid-argument exception, so the null return
        // after it is not reached.
        if (nIndex >= 0 && nIndex < *(int*)((nint)t + 8)) {
            // The pointer arithmetic counts whole elements, so index 3 lands 12 bytes past the
            // buffer start. The slot's address is returned, so the caller can read or replace the
            // element in place.
            return *(StudioOpc.IStudioOpcClientConnection***)((nint)t + 4) + nIndex;
        }
        // Example: with a size of 3, indexes 0, 1 and 2 are accepted, while 3 and -1 both reach
        // this call.
        AfxThrowInvalidArgException();
        return null;
    }

    internal static unsafe void RemoveElementsAt(eh* t, int nIndex, int nCount) {
        // end can wrap past int.MaxValue, and the two end checks below catch that. Example: nIndex
        // 2,147,483,600 with nCount 100 wraps end to a negative value below nIndex, so the call is
        // rejected.
        int end = nIndex + nCount;
        // A negative nIndex or nCount skips the size read and goes straight to the exception.
        if (nIndex >= 0 && nCount >= 0) {
            // The size is read only after both arguments have passed the sign check, and it is
            // written back only after the move.
            int size = *(int*)((nint)t + 8);
            // Accepted input is nIndex >= 0, nCount >= 0 and nIndex + nCount <= size without
            // overflow. Anything else raises an invalid-argument exception and leaves the array
            // unchanged.
            if (end <= size && end >= nIndex && end >= nCount) {
                // The elements after the removed run slide down over it. Example: size 10, nIndex
                // 2 and nCount 3 give end 5 and remaining 5. That moves 20 bytes from element 5 to
                // element 2, and the size becomes 7.
                int remaining = size - end;
                // Example: size 5, nIndex 3 and nCount 2 give end 5 and remaining 0. Nothing
                // moves, and only the size drops to 3.
                if (remaining != 0) {
                    // byteCount is passed as both the destination size and the count, so
                    // memmove_s's size check cannot fail on this call.
                    uint byteCount = (uint)(remaining * 4);
                    byte* data = *(byte**)((nint)t + 4);
                    // Source and target overlap whenever nCount is smaller than remaining, so a
                    // move is used rather than a copy. The removed 4-byte entries are overwritten
                    // without any release call.
                    MoveMemoryChecked(data + nIndex * 4, byteCount, data + end * 4, byteCount);
                }
                *(int*)((nint)t + 8) = *(int*)((nint)t + 8) - nCount;
                return;
            }
        }
        AfxThrowInvalidArgException();
    }

    /// <summary>
    /// This moves the array through the archive as a count followed by the raw element values. Bit
    /// 0 of the archive flags picks the direction, and on load bdd resizes the array before any
    /// element is read.
    /// </summary>
    internal static unsafe void SerializeArray(eh* t, CArchive* archive) {
        if ((*(int*)((nint)archive + 24) & 1) == 0) {
            // The count goes ahead of the elements, so a later load knows how many to expect
            // before reading any of them.
            ArchiveWriteCount(archive, (uint)(*(int*)((nint)t + 8)));
        } else {
            // The count arrives as a uint and goes to bdd as an int, so a stored count above
            // int.MaxValue reaches bdd as a negative number.
            uint count = ArchiveReadCount(archive);
            // On load, bdd gets the count read from the archive before any element is read. The
            // buffer pointer and size handed to SerializeElements are read afterwards, so they
            // reflect what bdd left; SerializeElements fills as many elements as the size at
            // offset 8 says.
            bdd(t, (int)count, -1);
        }
        SerializeElements(archive, *(StudioOpc.IStudioOpcClientConnection***)((nint)t + 4), *(int*)((nint)t + 8));
    }

    internal static unsafe void SerializeElements(CArchive* archive, StudioOpc.IStudioOpcClientConnection** pElements, int nCount) {
        // A null buffer is accepted only with a count of zero; then both loops do nothing.
        if (nCount != 0 && pElements == null) {
            AfxThrowInvalidArgException();
        }
        // Bit 0 of the flags at offset 24 of the archive picks the direction: clear writes the
        // elements, set reads them. SerializeArray makes the same test, so the count and the
        // elements always move the same way.
        if ((*(int*)((nint)archive + 24) & 1) == 0) {
            uint remaining = (uint)nCount;
            byte* current = (byte*)pElements;
            // Example: 600,000,000 elements go out as one chunk of 536,870,911 and a second chunk
            // of 63,129,089.
            while (remaining > 0u) {
                // Chunks are capped so that chunk * 4 stays within uint: 536,870,911 * 4 =
                // 2,147,483,644. An uncapped count of 1,073,741,824 or more would wrap the byte
                // count.
                uint chunk = remaining < 536870911u ? remaining : 536870911u;
                // The 4-byte pointer values themselves are written. Nothing they point to is
                // serialized, and no reference counts change.
                ArchiveWrite(archive, current, chunk * 4u);
                remaining = remaining - chunk;
                current = current + chunk * 4u;
            }
        } else {
            // The load loop uses the same chunk limit as the store loop, so a 600,000,000-element
            // load also takes two ArchiveRead calls.
            uint remaining = (uint)nCount;
            byte* current = (byte*)pElements;
            while (remaining > 0u) {
                uint chunk = remaining < 536870911u ? remaining : 536870911u;
                uint byteCount = chunk * 4u;
                // A short read raises an archive exception with code 3. Elements read before it
                // have already been overwritten, and the rest keep their old values.
                if (ArchiveRead(archive, current, byteCount) != byteCount) {
                    // The second argument is null, so no archive name goes with the exception.
                    AfxThrowArchiveException(3, null);
                    return;
                }
                remaining = remaining - chunk;
                current = current + byteCount;
            }
        }
    }

    /// <summary>
    /// This has the same contract as CopyMemoryChecked: nothing is returned, and any result other
    /// than 0 or 80 ends in an exception.
    /// </summary>
    internal static unsafe void MoveMemoryChecked(void* _S1, uint _S1max, void* _S2, uint _N) {
        int error = memmove_s(_S1, _S1max, _S2, _N);
        // The same result mapping as CopyMemoryChecked applies, for memmove_s, which allows
        // overlapping ranges.
        if (error == 0 || error == 80) {
            return;
        }
        if (error == 12) {
            AfxThrowMemoryException();
        }
        AfxThrowInvalidArgException();
    }

    internal static unsafe int LockCriticalSection(CCriticalSection* t, uint dwTimeout) {
        // dwTimeout is ignored; the call waits until the section is entered and returns 1.
        return LockCriticalSection(t);
    }

    internal static unsafe int UnlockSyncObject(CSyncObject* t, int count, int* previousCount) {
        // This does nothing and reports success. count is ignored and previousCount is never
        // written.
        return 1;
    }

    /// <summary>
    /// This returns 1 once the section at offset 8 is set up. After a 0 result the section must not
    /// be entered or left.
    /// </summary>
    internal static unsafe int InitCriticalSection(CCriticalSection* t) {
        try {
            // The critical section lies at offset 8 of the object. Only a structured exception
            // with code -1073741801 turns into a 0 result; any other exception propagates.
            InitializeCriticalSection((_RTL_CRITICAL_SECTION*)((nint)t + 8));
        } catch when (-1073741801 == System.Runtime.InteropServices.Marshal.GetExceptionCode()) {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// This returns whatever pointer FindLastCharacter gives back. The string is not read or
    /// checked here, and _Ch travels as a two-byte unsigned value.
    /// </summary>
    internal static unsafe char* wcsrchr(char* _Str, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _Ch) {
        return FindLastCharacter(_Str, _Ch);
    }

    internal static unsafe int UnlockCriticalSection(CCriticalSection* t) {
        // This must follow a successful LockCriticalSection on the same thread, since a critical
        // section is left by its owner. It always returns 1.
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((nint)t + 8));
        return 1;
    }

    /// <summary>
    /// This blocks until the section at offset 8 is owned and then returns 1. Every return is 1, so
    /// a failure shows only as an exception.
    /// </summary>
    internal static unsafe int LockCriticalSection(CCriticalSection* t) {
        try {
            // The same structured exception code that makes InitCriticalSection return 0 becomes
            // an MFC memory exception here; other exceptions propagate.
            EnterCriticalSection((_RTL_CRITICAL_SECTION*)((nint)t + 8));
        } catch when (-1073741801 == System.Runtime.InteropServices.Marshal.GetExceptionCode()) {
            AfxThrowMemoryException();
        }
        return 1;
    }

    internal static unsafe void ClearStudioOpcValue(StudioOpc.CStudioOpcValue* t) {
        // The value starts with a VARIANT. VariantClear frees what it owns and leaves it empty,
        // and the HRESULT is dropped.
        VariantClear((tagVARIANT*)t);
    }

    /// <returns>1 if the server is still connected</returns>
    internal static unsafe int IsXiServerConnected(COpcXiClientConnection* t) {
        // The handle at offset 28 must hold a StudioServer; a null target or another type ends in
        // an exception, not in 0.
        nint pointer = new System.IntPtr(*(int*)((nint)t + 28));
        // The handle is rebuilt from the 32-bit word at offset 28 and is only read; it is not
        // freed here.
        System.Runtime.InteropServices.GCHandle serverHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        // CheckConnection gets false, and its answer maps true to 1 and false to 0.
        return ((XiAPI.StudioServer)serverHandle.Target).CheckConnection(false) ? 1 : 0;
    }

    /// <summary>
    /// This frees the handle whose value sits in the first word of t and then zeroes that word, the
    /// same steps as the FreeHandle overload for d*.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(eu* t) {
        nint pointer = new System.IntPtr(*(int*)t);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)t = 0;
    }

    /// <summary>
    /// The stored word is read as an int, rebuilt into a GCHandle, freed, and then set to 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(ev* t) {
        nint pointer = new System.IntPtr(*(int*)t);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)t = 0;
    }

    /// <summary>
    /// These are the same free-and-zero steps as the other FreeHandle overloads. The cleared word
    /// holds 0 afterwards, not the released value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(ew* t) {
        nint pointer = new System.IntPtr(*(int*)t);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)t = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(ex* t) {
        nint pointer = new System.IntPtr(*(int*)t);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)t = 0;
    }

    /// Appends a string to the buffer, growing it first when needed.
    internal static unsafe ef* AppendString(ef* t, char* psz) {
        // The text lives inline from offset 4 until a heap buffer is set at offset 132. The inline
        // area holds 64 two-byte chars (offsets 4 to 131, 128 bytes), so the heap pointer follows
        // it directly.
        char* heapBuffer = *(char**)((nint)t + 132);
        char* buffer = heapBuffer != null ? heapBuffer : (char*)((nint)t + 4);
        char* bufferEnd = buffer;
        // Both lengths are counted up to the terminator, which is not included.
        while (*bufferEnd != '\0') {
            bufferEnd++;
        }
        // Subtracting two char pointers counts characters, not bytes, so length uses the same unit
        // as the 64-character inline capacity.
        int length = (int)(bufferEnd - buffer);
        char* appendEnd = psz;
        while (*appendEnd != '\0') {
            appendEnd++;
        }
        int appendLength = (int)(appendEnd - psz);
        // bev is asked for the full length including the terminator. Example: 60 chars already
        // held plus 10 appended needs 71, more than the 64 inline chars.
        bev(t, length + appendLength + 1);
        // The buffer is looked up again because bev may have moved the text to the heap buffer.
        // Writing through the earlier pointer would target the old storage.
        heapBuffer = *(char**)((nint)t + 132);
        char* target = heapBuffer != null ? heapBuffer : (char*)((nint)t + 4);
        // wcscat_s takes the capacity in characters, not bytes: 64 for the inline area, otherwise
        // the value at offset 136.
        int capacity = heapBuffer == null ? 64 : *(int*)((nint)t + 136);
        // The int result of wcscat_s is not read. t is returned either way, so calls can be
        // chained.
        wcscat_s(target, (uint)capacity, psz);
        return t;
    }

    /// helper function to get the length of the string
    internal static unsafe int GetLength(ef* t) {
        // This picks the heap buffer when set and the inline one otherwise, the same choice
        // AppendString makes. The terminator is not counted.
        char* heapBuffer = *(char**)((nint)t + 132);
        char* buffer = heapBuffer != null ? heapBuffer : (char*)((nint)t + 4);
        char* bufferEnd = buffer;
        while (*bufferEnd != '\0') {
            bufferEnd++;
        }
        // Example: a buffer holding A, B, C and then the terminator returns 3.
        return (int)(bufferEnd - buffer);
    }

    /// Creates the client connection when none exists yet and hands it the configuration and the callbacks.
    internal static unsafe int ServerSetConfig(CStudioManagedServer* t, char* pszConfigPath, char* pszServer, StudioOpc.IStudioOpcClientCallBacks* pCallBacks) {
        // The handle at offset 4 holds the connection. Every Server method reads it from the field
        // afresh, so a target set by ServerCreateConnection is seen at once.
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        // A connection is created only once. Later calls reuse it even if pszConfigPath or
        // pszServer differ, and only SetConfig is sent again.
        if (connectionHandle.Target == null) {
            ServerCreateConnection(t, pszConfigPath, pszServer);
        }
        connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        // The factory may hand back null. Then no callbacks are installed and 0 is returned.
        if (connectionHandle.Target == null) {
            return 0;
        }
        // A new callback wrapper replaces the previous one on every call. Holding it as the target
        // of the handle at offset 36 keeps it reachable from this object while the connection uses
        // it.
        CStudioManagedCallBacks callBacks = new CStudioManagedCallBacks(pCallBacks);
        // The rebuilt GCHandle is a struct copy, but setting Target changes what the underlying
        // handle refers to, so a later rebuild from offset 36 sees the new wrapper.
        System.Runtime.InteropServices.GCHandle callBacksHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 36));
        callBacksHandle.Target = callBacks;
        callBacksHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 36));
        // The wrapper is read back from the handle and passed on, so the connection receives the
        // same instance the handle keeps alive.
        CStudioManagedCallBacks storedCallBacks = (CStudioManagedCallBacks)callBacksHandle.Target;
        connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        // The native strings are copied into managed ones, so the connection keeps no pointer into
        // native memory.
        return ((StudioOpcManaged.IStudioOpcClientConnection)connectionHandle.Target).SetConfig(new string(pszConfigPath), new string(pszServer), (StudioOpcManaged.IStudioOpcClientCallBacks)storedCallBacks) ? 1 : 0;
    }

    /// Add the group to the Engine to access groups
    internal static unsafe int ServerAddGroup(CStudioManagedServer* t, int nGroup, int numItems, int bRefreshNodesOnStartup, char* pszStartingNode, int bIsEventGroup, int nQueueSize) {
        // With no connection this returns 0 before pszStartingNode is read, so that pointer is
        // only used when a connection exists.
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        if (connectionHandle.Target == null) {
            return 0;
        }
        // Only 1 counts as true; other nonzero values give false. bIsEventGroup is not passed on:
        // AddGroup gets the group, item count, refresh flag, starting node and queue size.
        bool refreshNodes = bRefreshNodesOnStartup == 1;
        connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        // new string on a char* copies characters up to the first null; a null pointer gives an
        // empty string.
        return ((StudioOpcManaged.IStudioOpcClientConnection)connectionHandle.Target).AddGroup(nGroup, numItems, refreshNodes, new string(pszStartingNode), nQueueSize) ? 1 : 0;
    }

    /// <summary>
    /// The group number is passed on unchanged. Whether that group was ever added is left for
    /// RemoveGroup to decide.
    /// </summary>
    internal static unsafe int ServerRemoveGroup(CStudioManagedServer* t, int nGroup) {
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        if (connectionHandle.Target == null) {
            return 0;
        }
        connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        // A missing connection and a failed removal both give 0.
        return ((StudioOpcManaged.IStudioOpcClientConnection)connectionHandle.Target).RemoveGroup(nGroup) ? 1 : 0;
    }

    /// Add the item to a previously defined group through AddGroup
    internal static unsafe int ServerSetItem(CStudioManagedServer* t, int nGroup, int nItem, char* pszItemPath, char* pszNodeId, int bActive) {
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        if (connectionHandle.Target == null) {
            return 0;
        }
        // Only the exact value 1 makes the item active; other nonzero values leave it inactive.
        bool active = bActive == 1;
        connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        return ((StudioOpcManaged.IStudioOpcClientConnection)connectionHandle.Target).SetItem(nGroup, nItem, new string(pszItemPath), new string(pszNodeId), active) ? 1 : 0;
    }

    /// <summary>
    /// pnItems and pbActive are read only when a connection exists and nNumItems is above 0, so
    /// with a count of 0 neither array is touched.
    /// </summary>
    internal static unsafe int ServerSetActive(CStudioManagedServer* t, int nGroup, int* pnItems, int* pbActive, int nNumItems) {
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        if (connectionHandle.Target == null) {
            return 0;
        }
        // Both native arrays must hold nNumItems entries, and the item and flag at the same index
        // travel together. A negative nNumItems makes the List constructor throw, and zero sends
        // two empty arrays.
        System.Collections.Generic.List<int> items = new System.Collections.Generic.List<int>(nNumItems);
        System.Collections.Generic.List<bool> activeFlags = new System.Collections.Generic.List<bool>(nNumItems);
        for (int index = 0; index < nNumItems; index++) {
            // Example: pnItems {4, 7} and pbActive {1, 2} send items [4, 7] with flags [true,
            // false].
            items.Add(pnItems[index]);
            // Only 1 counts as active, as in ServerSetItem.
            activeFlags.Add(pbActive[index] == 1);
        }
        connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        return ((StudioOpcManaged.IStudioOpcClientConnection)connectionHandle.Target).SetActive(nGroup, items.ToArray(), activeFlags.ToArray()) ? 1 : 0;
    }

    /// <summary>
    /// The publishing rate and the deadband are passed on as given, with no range check here.
    /// </summary>
    internal static unsafe int ServerSetSubscription(CStudioManagedServer* t, int nGroup, int bEnable, uint dwPublishingRate, uint dwSamplingRate, float fPercentDeadband) {
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        if (connectionHandle.Target == null) {
            return 0;
        }
        // Only 1 enables the subscription. dwSamplingRate is not passed on; SetSubscription gets
        // the publishing rate and the deadband.
        bool enable = bEnable == 1;
        connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        return ((StudioOpcManaged.IStudioOpcClientConnection)connectionHandle.Target).SetSubscription(nGroup, enable, dwPublishingRate, fPercentDeadband) ? 1 : 0;
    }

    internal static unsafe int ServerEnableGroup(CStudioManagedServer* t, int nGroup, int bEnable) {
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        if (connectionHandle.Target == null) {
            return 0;
        }
        // Only the exact value 1 enables the group.
        bool enable = bEnable == 1;
        connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        return ((StudioOpcManaged.IStudioOpcClientConnection)connectionHandle.Target).EnableGroup(nGroup, enable) ? 1 : 0;
    }

    /// <summary>Checks the state of the client connection to see if it's still connected.</summary>
    /// <returns>non-zero if the server is still connected, otherwise 0</returns>
    internal static unsafe int ServerCheckConnectionState(CStudioManagedServer* t) {
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        if (connectionHandle.Target == null) {
            return 0;
        }
        connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        // A missing connection and a connection that reports it is down both give 0, so the caller
        // cannot tell them apart.
        return ((StudioOpcManaged.IStudioOpcClientConnection)connectionHandle.Target).CheckConnectionState() ? 1 : 0;
    }

    /// Perform a synchronous or asynchronous read on the group.
    internal static unsafe StudioOpc.IStudioOpcStatus* ServerRead(CStudioManagedServer* t, int nGroup, int nMaxItemsPerRead, int nMaxAging, int bAsync) {
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        System.Runtime.InteropServices.GCHandle statusHandle;
        if (connectionHandle.Target == null) {
            // With no connection, the status handle is emptied and the same status object is still
            // returned, so the caller gets a status whose target is null. EvaluateStatus
            // dereferences that target, so this result must not be passed to it.
            statusHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 16));
            statusHandle.Target = null;
            return (StudioOpc.IStudioOpcStatus*)((nint)t + 12);
        }
        // Only the exact value 1 selects an asynchronous read; any other value, nonzero included,
        // gives a synchronous one.
        bool async = bAsync == 1;
        connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        // nGroup, nMaxItemsPerRead and nMaxAging pass through unchanged; only bAsync is converted.
        StudioOpcManaged.IStudioOpcStatus status = ((StudioOpcManaged.IStudioOpcClientConnection)connectionHandle.Target).Read(nGroup, nMaxItemsPerRead, nMaxAging, async);
        statusHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 16));
        statusHandle.Target = status;
        // The returned status is the object at offset 12, whose own handle at its offset 4 is the
        // one at offset 16 set above. Every read reuses it, so each call replaces the previous
        // result; copy what is needed before reading again.
        return (StudioOpc.IStudioOpcStatus*)((nint)t + 12);
    }

    /// Retry the failed items.
    internal static unsafe void ServerRetryFailedItems(CStudioManagedServer* t) {
        // Unlike the other Server methods, this rebuilds the handle only once. With no connection
        // it returns silently, and RetryFailedItems returns nothing, so a caller never learns
        // whether a retry happened.
        nint pointer = new System.IntPtr(*(int*)((nint)t + 4));
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        if (connectionHandle.Target == null) {
            return;
        }
        ((StudioOpcManaged.IStudioOpcClientConnection)connectionHandle.Target).RetryFailedItems();
    }

    internal static unsafe StudioOpc.IStudioOpcStatus* ServerAcknowledgeEvent(CStudioManagedServer* t, int nGroup, char* pszUniqueId, char* pszEventId, char* pszComment) {
        // This returns the status object at offset 28 unchanged. None of the arguments are used,
        // and nothing is sent to the connection.
        return (StudioOpc.IStudioOpcStatus*)((nint)t + 28);
    }

    internal static unsafe void ServerCreateConnection(CStudioManagedServer* t, char* pszConfigPath, char* pszServer) {
        // Both strings are copied before the factory is reached, so Create receives managed
        // strings only.
        string configPath = new string(pszConfigPath);
        string server = new string(pszServer);
        // The handle at offset 8 must hold an IStudioOpcFactory.
        System.Runtime.InteropServices.GCHandle factoryHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 8));
        // Create's result is stored even when it is null, and ServerSetConfig checks the target
        // afterwards. A connection already in the handle would be replaced, so ServerSetConfig
        // calls this only when the target is empty.
        StudioOpcManaged.IStudioOpcClientConnection connection = ((StudioOpcManaged.IStudioOpcFactory)factoryHandle.Target).Create(configPath, server);
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        connectionHandle.Target = connection;
    }

    /// <summary>Tells the caller if this group has anything left to write to the server</summary>
    /// <returns>non-zero if the group has a pending write</returns>
    internal static unsafe int ServerHasPendingWrite(CStudioManagedServer* t, int nGroup) {
        System.Runtime.InteropServices.GCHandle connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        if (connectionHandle.Target == null) {
            return 0;
        }
        connectionHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        // A missing connection reads as no pending write.
        return ((StudioOpcManaged.IStudioOpcClientConnection)connectionHandle.Target).HasPendingWrite(nGroup) ? 1 : 0;
    }

    /// <summary>
    /// The path is copied into a managed string first. The U1 attribute hands the bool result to
    /// native callers as one byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SaveSearchParts(char* file_path) {
        return StudioOpcManaged.StudioOpcSearch.SaveSearchParts(new string(file_path));
    }

    /// <summary>
    /// This frees the handle stored in the first word of t and then clears that word to 0, in the
    /// same order as the other FreeHandle overloads.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(ez* t) {
        nint pointer = new System.IntPtr(*(int*)t);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)t = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(fa* t) {
        nint pointer = new System.IntPtr(*(int*)t);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)t = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(fb* t) {
        nint pointer = new System.IntPtr(*(int*)t);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)t = 0;
    }

    /// <summary>Determine if the status object indicates a good or bad value</summary>
    internal static unsafe int EvaluateStatus(CStudioManagedStatus* t) {
        // The handle at offset 4 must hold a status object; a null target ends in an exception,
        // not in a result.
        System.Runtime.InteropServices.GCHandle statusHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
        // This returns 0 only when StatusCode is nonzero and IsBad is true. A StatusCode of 0 and
        // a status that is not bad both give 1.
        if (((StudioOpcManaged.IStudioOpcStatus)statusHandle.Target).StatusCode != 0) {
            // Example: a StatusCode of 5 with IsBad false returns 1, and a StatusCode of 5 with
            // IsBad true returns 0.
            statusHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((nint)t + 4));
            if (((StudioOpcManaged.IStudioOpcStatus)statusHandle.Target).IsBad) {
                return 0;
            }
        }
        return 1;
    }
}
