// Stand-in for the host's native callback object (a C++ interface), which managed code holds only by pointer.
namespace SourceControl
{
    public struct ICollaborationProviderCallBacksStudio
    {
    }
}
