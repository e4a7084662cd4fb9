/*
 * Loads a widget folder into a WidgetWrapper. For a full load, it also builds a Widget holding one
 * WidgetProperty per entry of the widget info that the wrapper reports.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using ElleLix.Diagnostics;
using CustomWidgetLib;
using Newtonsoft.Json;

namespace ElleLix.Client.WidgetHost
{
    public static class WidgetHelper
    {
        public static Widget LoadWidget(WidgetWrapper widgetWrapper, string widgetPath)
        {
            Widget widget = null;
            // A missing folder yields null without touching the wrapper; otherwise the widget is
            // named after the folder's own name.
            if (Directory.Exists(widgetPath))
            {
                widget = new Widget(new DirectoryInfo(widgetPath).Name);
                widgetWrapper.SetWidgetSdkProxy(WidgetSdkImpl.Instance, null, WidgetSerialization.Instance);
                widgetWrapper.LoadWidget(widgetPath);

                widgetWrapper.GetWidgetInfo(widgetPath, out var widgetInfo, out var widgetEvents, out var types, out var widgetPropDescriptions, out var defaultWidgetSize);

                if (widgetInfo != null && widgetInfo.Count > 0)
                {
                    foreach (var kvp in widgetInfo)
                    {
                        // Types and descriptions are looked up by the same key; when either
                        // collection is null, the property gets null for that part.
                        widget.AddProperty(new WidgetProperty(kvp.Key, kvp.Value, types?[kvp.Key], widgetPropDescriptions?[kvp.Key]));
                    }
                }
            }
            return widget;
        }

        public static void LoadWidgetInWrapperOnly(WidgetWrapper widgetWrapper, string widgetPath)
        {
            if (Directory.Exists(widgetPath))
            {
                widgetWrapper.LoadWidget(widgetPath);
            }
        }
    }
}
