// Stand-in for the Windows SDK's GUID struct (guiddef.h) as C++/CLI emits it: 16 bytes, in the global namespace.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _GUID
{
    public uint Data1;
    public ushort Data2;
    public ushort Data3;
    public fixed byte Data4[8];
}
