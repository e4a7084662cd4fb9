/*
 * Code-behind for the success screen. After loading its XAML, the constructor points the embedded
 * browser at the configured DataSourceRegistrationUrl with "/Success" appended. Navigation
 * therefore starts as soon as the view is constructed, and it depends on that setting being a
 * valid absolute URL.
 */
namespace ElleLix.Historian.CloudConfigurator.Views
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Forms.Integration;
    using System.Configuration;

    /// <summary>
    /// Interaction logic for RegistrationScreenSuccessView.xaml
    /// </summary>
    public partial class RegistrationScreenSuccessView : System.Windows.Controls.UserControl
    {
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings", Justification = "Could not figure a way to append a Uri that ends with /Success with one that ends with /DataSource, so using string")]
        public RegistrationScreenSuccessView()
        {
            InitializeComponent();
            string dataSourceUrl = ConfigurationManager.AppSettings["DataSourceRegistrationUrl"]; 
            // The setting is joined as plain text, so it should not end in a slash; the parsed
            // URI's absolute string is what Navigate receives.
            Uri successPageUri = new Uri(dataSourceUrl + "/Success");
            Browser.Navigate(successPageUri.AbsoluteUri); 
        }
    }
}
