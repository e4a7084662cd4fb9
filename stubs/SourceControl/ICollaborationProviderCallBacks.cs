// Stand-in for the source-control host's managed callback interface that a collaboration provider's callbacks implement.
namespace SourceControl
{
    public interface ICollaborationProviderCallBacks
    {
    }
}
