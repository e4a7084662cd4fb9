// Stand-in for the data bus SDK: the result of a service call, with its error and messages.
namespace Asb.Base.V2
{
    public class ElleLixResult
    {
        public ElleLixResult(ElleLixError error, uint specificErrorCode = 0, string errorMessage = null)
        {
            this.ResultCodeAsError = error;
            this.SpecificErrorCode = specificErrorCode;
            this.ErrorMessages = errorMessage == null ? null : new[] { errorMessage };
            this.Success = error == ElleLixError.ElleLixErrorNone;
        }

        public ElleLixError ResultCodeAsError { get; }

        public uint SpecificErrorCode { get; }

        public bool Success { get; set; }

        public string[] ErrorMessages { get; }

        public string[] InformationMessages { get; set; }

        public string[] SuccessMessages { get; set; }

        public static ElleLixResult MakeGoodResult()
        {
            return new ElleLixResult(ElleLixError.ElleLixErrorNone);
        }

        public static ElleLixResult MakeErrorResult(string errorMessage)
        {
            return new ElleLixResult(ElleLixError.ElleLixErrorFailed, 0, errorMessage);
        }

        public static ElleLixResult MakeResult(ElleLixError error, ushort specificErrorCode)
        {
            return new ElleLixResult(error, specificErrorCode);
        }
    }
}
