// Stand-in for the data bus SDK: the error codes of its results.
namespace Asb.Base.V2
{
    public enum ElleLixError
    {
        ElleLixErrorNone = 0,
        ElleLixErrorAlreadyPublished,
        ElleLixErrorNotAuthorized,
        ElleLixErrorPermissionDenied,
        ElleLixErrorNacAccessDenied,
        ElleLixErrorNacAccessDeniedJwt,
        ElleLixSessionLicenseFailure,
        ElleLixErrorNotFound,
    }
}
