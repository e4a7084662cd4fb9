// Stand-in for the configuration side (ElleLix.Core), which is not part of this repository: the result code of a repository call.
namespace ElleLix.Core
{
    /// <summary>
    /// The result of a call to the configuration repository.
    /// </summary>
    public enum ERRORCODE
    {
        ERRORCODE_SUCCESS,
        NotFound,
        Failed
    }
}
