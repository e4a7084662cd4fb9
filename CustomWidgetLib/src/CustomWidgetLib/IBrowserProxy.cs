using System;
using System.Threading.Tasks;

namespace CustomWidgetLib
{
    /// <summary>
    /// The embedded browser as the widget model sees it: navigation, scripts, and .NET callbacks bound into the page.
    /// </summary>
    public interface IBrowserProxy
    {
        /// <summary>
        /// Navigate the browser to the url.
        /// </summary>
        /// <param name="url">The url.</param>
        void NavigateTo(string url);

        /// <summary>
        /// Shut the browser down.
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Run a script in the page.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <param name="hasReturnData">Whether the script's value is returned.</param>
        /// <returns>The script's value, or null.</returns>
        Task<object> ExecuteJavascriptAsync(string script, bool hasReturnData = false);

        /// <summary>
        /// Bind the callback object into the page under the name.
        /// </summary>
        /// <param name="name">The name in the page.</param>
        /// <param name="callback">The callback object.</param>
        /// <returns>Whether the object was bound.</returns>
        bool RegisterCallbackHandler(string name, IBrowserProxyCallback callback);

        /// <summary>
        /// Bind an object into the page under the name.
        /// </summary>
        /// <typeparam name="T">The object's type.</typeparam>
        /// <param name="name">The name in the page.</param>
        /// <param name="callbackObj">The object.</param>
        /// <returns>Whether the object was bound.</returns>
        bool RegisterCallbackObjectHandler<T>(string name, T callbackObj);

        /// <summary>
        /// Bind a .NET method into the page as a global function of the name.
        /// </summary>
        /// <param name="name">The function name in the page.</param>
        /// <param name="callbackMethod">The method.</param>
        void RegisterCallbackHandler(string name, Delegate callbackMethod);

        /// <summary>
        /// Call a page function that the page handed to .NET.
        /// </summary>
        /// <param name="jsObjectCallback">The page function.</param>
        /// <param name="arguments">The arguments.</param>
        void InvokeJsObjectCallback(object jsObjectCallback, params object[] arguments);

        /// <summary>
        /// Register the handler of the page's loading state.
        /// </summary>
        /// <param name="handler">The handler.</param>
        void RegisterLoadingStateChangeHandler(OnLoadingStateChangeHandler handler);
    }
}
