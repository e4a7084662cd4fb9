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
        ElleLixErrorFailed,
        ASB_E_ALREADY_SUBSCRIBED,
        ASB_E_PARTIAL_SUCCESS,
        HMI_UNSPECIFIED_ERROR,

        // Other names of success, as data providers name it.
        ASB_S_OK = ElleLixErrorNone,
        Success = ElleLixErrorNone,
        Good = ElleLixErrorNone,
    }
}
