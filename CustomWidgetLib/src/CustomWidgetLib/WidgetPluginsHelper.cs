using System;
using System.IO;

namespace CustomWidgetLib
{
    /// <summary>
    /// A static helper class for getting and registering the corresponding widget plugin for specified widget.
    /// All plugins should be register in this class.
    /// </summary>
    public class WidgetPluginsHelper
    {
        /// <summary>
        /// Get widget plugin from a widget path, widget plugin will be an built-in plugin by widget name or the default web browser plugin.
        /// If no plugin could be selected and config.UseBrowserPlugin is false, then it would returns null.
        /// </summary>
        /// <param name="widgetPath">IW Wegit类文件夹名称</param>
        /// <param name="config">The widget config</param>
        /// <returns></returns>
        public static IWidgetPlugin GetWidgetPlugin(String widgetPath, WidgetConfig config)
        {
            // A null or empty path gives no plugin, even when UseBrowserPlugin is set.
            if (string.IsNullOrEmpty(widgetPath))
            {
                return null;
            }
            // A trailing backslash is trimmed so the last folder name is used, and any text after
            // its last dot is dropped. C:\W\Web_Browser\ gives Web_Browser.
            IWidgetPlugin result = GetWidgetPluginFromWidgetName(Path.GetFileNameWithoutExtension(widgetPath.TrimEnd('\\')));
            if(result != null)
            {
                return result;
            }
            // The browser plugin is the fallback only when the config asks for it.
            if(config != null && config.UseBrowserPlugin)
            {
                return new WebBrowserWidgetPlugin();
            }
            return null;
        }

        /// <summary>
        /// 根据widget配置类型获取对应的插件类型.
        /// </summary>
        /// <param name="widgetName"></param>
        /// <returns>return <c>IWidgetPlugin</c> if a plugin has been registered for the specied widgetName, otherwise return <c>null</c>.</returns>
        public static IWidgetPlugin GetWidgetPluginFromWidgetName(String widgetName)
        {
            if(String.IsNullOrEmpty(widgetName))
            {
                return null;
            }
            // Names match in any case, and each call returns a new plugin instance.
            String widgetType = widgetName.ToUpperInvariant();
            switch (widgetType)
            {
                case "WEB_BROWSER":
                    {
                        return new WebBrowserWidgetPlugin();
                    }
            }
            return null;
        }
    }
}
