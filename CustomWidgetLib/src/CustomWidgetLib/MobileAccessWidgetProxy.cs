using System;
using System.Globalization;
using System.Text;

namespace CustomWidgetLib
{
    /// <summary>
    /// The proxy for communicating with mobileaccess
    /// </summary>
    public class MobileAccessWidgetProxy
    {
        #region Private Memebers
        // The view control
        private IViewControl viewControl;
        // The custom part of base uri 
        private const String SubLinkUrl = "/MA";
        // The custom part of api url
        private const String SubApiUrl = "/MA/renmeno/apis/webGraphics/webGraphicsApi.js";
        // The custom part of services url
        private const String SubServicesUrl = "/MA/service";
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the MobileAccessWidgetProxy class with specified view control.
        /// </summary>
        /// <param name="view">ViewControl instance</param>
        public MobileAccessWidgetProxy(IViewControl view)
        {
            // The view must expose ProxyModel.BrowserProxy by the time SetUrls runs.
            this.viewControl = view;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets web server's base url to mobile access widget by browser injection, so webbrowser can use this url instead of file url to visit mobile access resource.
        /// </summary>
        /// <param name="baseUrl"></param>
        public void SetBaseUrl(String baseUrl)
        {
            baseUrl = baseUrl.TrimEnd('/');
            String linkUrl = baseUrl + MobileAccessWidgetProxy.SubLinkUrl;
            String apiUrl = baseUrl + MobileAccessWidgetProxy.SubApiUrl;
            String servicesUrl = baseUrl + MobileAccessWidgetProxy.SubServicesUrl;
            this.SetUrls(linkUrl, apiUrl, servicesUrl);
        }

        /// <summary>
        /// Sets web server's specified url to mobile access widget by browser injection, so webbrowser can use this url instead of file url to visit mobile access resource.
        /// </summary>
        /// <param name="linkUrl">Set link url setting in widget</param>
        /// <param name="apiUrl">Set api url setting in widget</param>
        /// <param name="servicesUrl">Set services url for calling service</param>
        public void SetUrls(String linkUrl, String apiUrl, String servicesUrl)
        {
            StringBuilder javascriptSb = new StringBuilder();
            // The "||" keeps objects the page already has, so only the three URL fields are
            // overwritten.
            javascriptSb.AppendLine("window.RenmenoCustomWidget = window.RenmenoCustomWidget || {};");
            javascriptSb.AppendLine("window.RenmenoCustomWidget.MASvrHelperParams = window.RenmenoCustomWidget.MASvrHelperParams || { apiUrl: null, servicesUrl: null, linkUrl: null };");
            javascriptSb.AppendLine("window.RenmenoCustomWidget.MASvrHelperParams.linkUrl = '" + EscapeJavaScriptString(linkUrl) + "';");
            javascriptSb.AppendLine("window.RenmenoCustomWidget.MASvrHelperParams.apiUrl = '" + EscapeJavaScriptString(apiUrl) + "';");
            javascriptSb.AppendLine("window.RenmenoCustomWidget.MASvrHelperParams.servicesUrl = '" + EscapeJavaScriptString(servicesUrl) + "';");
            // This blocks the caller until the browser has run the script. A script failure
            // surfaces as an AggregateException from Wait.
            viewControl.ProxyModel.BrowserProxy.ExecuteJavascriptAsync(javascriptSb.ToString(), false).Wait();
        }

        /// <summary>
        /// Escape a value for use inside a JavaScript string literal
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static String EscapeJavaScriptString(String value)
        {
            // Null or empty becomes an empty JavaScript string.
            if (String.IsNullOrEmpty(value))
            {
                return String.Empty;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c < 0x20 || c == '\u2028' || c == '\u2029')
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "\\u{0:x4}", (int)c);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
