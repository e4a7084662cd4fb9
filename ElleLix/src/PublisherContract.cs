namespace ElleLix
{
    using System;
    using System.Collections.Generic;
    using ElleLix.CloudHistorian.Contract;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// License type
    /// </summary>
    public enum LicenseType
    {
        /// <summary>
        /// Perpetual License
        /// </summary>
        Perpetual,
     
        /// <summary>
        /// Expiry License
        /// </summary>
        Expiry, 
    }

    /// <summary>
    /// Publisher Inteface which will be exposed for external product
    /// </summary>
    public interface IPublisherContract
    {
        /// <summary>
        /// Gets or Sets PublisherData
        /// </summary>
        object PublisherData { get; set; }

        /// <summary>
        /// Gets or sets Error Message which occurs while retriving/processing publisher data
        /// </summary>
        string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets Error Message Title
        /// </summary>
        string ErrorMessageTitle { get; set; }

        /// <summary>
        /// Sets the Error Message Based On Publisher Exception Code
        /// </summary>
        /// <param name="code">Publisher exception Code</param>
        void SetErrorMessageBasedOnCode(int code);

        /// <summary>
        /// This method will inform the caller whether all the prerequisites required for the publisher to start transmission is meet
        /// or not
        /// </summary>
        /// <returns>true/false</returns>
        bool ArePrerequisitesMeet();
    }

    /// <summary>
    /// Licensing interface exposed to Cloud Histrian
    /// </summary>
    public interface IPublisherLicensing
    {
        /// <summary>
        /// Gets licensing information
        /// </summary>
        /// <returns>licensing response</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "It is interface appropriate to be a method")]
        LicensingResponse GetLicensingInfo();
    }

    /// <summary>
    /// Statistics interface to be exposed to Cloud Histrian
    /// </summary>
    public interface IPublisherStatistics
    {
        /// <summary>
        /// Gets Statistics
        /// </summary>
        /// <returns>statistics</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "May contain some business logic and hence cannot be  a property")]
        ICollection<StatisticsValue> GetStatistics();
    }
}
