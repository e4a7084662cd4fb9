namespace ElleLix.Historian.NetworkDiagnostics
{
    /// <summary>
    /// Helper Class, encapsulating diagnostics information.
    /// </summary>
    public class NetworkDiagnosticResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkDiagnosticResult"/> class.
        /// </summary>
        public NetworkDiagnosticResult()
        {
            // ErrorMessage starts as an empty string rather than null, so callers can read it on
            // success; Succeeded keeps its default of false until a check sets it.
            this.ErrorMessage = string.Empty;
        }


        /// <summary>
        /// Gets or sets a value indicating whether test is succeeded or not.
        /// </summary>
        public bool Succeeded { get; set; }


        /// <summary>
        /// Gets or sets error message in case the test failed.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
