// Stand-in for the classic OPC DA client wrapper: opcxml reaches its internal result and subscription types, as with the wrapper itself.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("opcxml")]
