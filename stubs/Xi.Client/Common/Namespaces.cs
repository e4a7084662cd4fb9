// Stand-in for two namespaces of the OPC Xi support library that 037 imports but takes no type from.
namespace Xi.Common.Support.Constants
{
    internal static class NamespaceMarker
    {
    }
}

namespace Xi.Common.Support.Extensions
{
    internal static class NamespaceMarker
    {
    }
}
