// Stand-in for the configuration side (ElleLix.Core), which is not part of this repository: the result of a repository call.
namespace ElleLix.Core
{
    public class ElleLixResult
    {
        public ElleLixResult(bool success)
        {
            Success = success;
        }

        public bool Success { get; private set; }
    }
}
