using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MaterialDesignColors;

namespace ElleLix.Visualization.Client.Common.Helper
{
    /// <summary>
    /// Switches the MaterialDesign base theme (light or dark) and the primary and accent palettes, for the whole
    /// application or for one element. Each is a merged resource dictionary that is swapped for another.
    /// </summary>
    public static class ThemeHelper
    {
        private const string BaseThemeSource = "pack://application:,,,/MaterialDesignThemes.Wpf;component/Themes/MaterialDesignTheme.{0}.xaml";
        private const string PrimarySource = "pack://application:,,,/MaterialDesignColors;component/Themes/Recommended/Primary/MaterialDesignColor.{0}.xaml";
        private const string AccentSource = "pack://application:,,,/MaterialDesignColors;component/Themes/Recommended/Accent/MaterialDesignColor.{0}.Accent.xaml";

        /// <summary>
        /// Whether an element's own theme is dark; null while none is set on it.
        /// </summary>
        public static readonly DependencyProperty IsDarkProperty =
            DependencyProperty.RegisterAttached("IsDark", typeof(bool?), typeof(ThemeHelper), new PropertyMetadata(null));

        /// <summary>
        /// Raised after a light/dark change; the sender is the element changed, or null for the application.
        /// </summary>
        public static event EventHandler IsDarkChanged;

        /// <summary>
        /// Gets whether the application's theme is dark; null while none is set.
        /// </summary>
        public static bool? IsDarkTheme { get; private set; }

        /// <summary>
        /// Gets the palettes to choose the primary and accent colours from.
        /// </summary>
        public static IEnumerable<Swatch> Swatches { get; } = new SwatchesProvider().Swatches;

        public static bool? GetIsDark(FrameworkElement element)
        {
            return (bool?)element.GetValue(IsDarkProperty);
        }

        public static void SetIsDark(FrameworkElement element, bool isDark)
        {
            element.SetValue(IsDarkProperty, isDark);
            ChangeLightDark(isDark, element);
        }

        /// <summary>
        /// Puts the light or dark base theme into the control's resources, or with no control into the application's.
        /// </summary>
        public static void ChangeLightDark(bool isDark, FrameworkElement control)
        {
            Replace(control, "/Themes/MaterialDesignTheme.", string.Format(BaseThemeSource, isDark ? "Dark" : "Light"));
            if (control == null)
            {
                IsDarkTheme = isDark;
            }
            IsDarkChanged?.Invoke(control, EventArgs.Empty);
        }

        public static void SetPrimaryTheme(FrameworkElement element, string name)
        {
            ChangePrimaryTheme(name, element);
        }

        /// <summary>
        /// Puts the named swatch's primary palette into the control's resources, or with no control into the application's.
        /// </summary>
        public static void ChangePrimaryTheme(string name, FrameworkElement control)
        {
            Replace(control, "/Recommended/Primary/", string.Format(PrimarySource, name));
        }

        public static void SetAccentTheme(FrameworkElement element, string name)
        {
            ChangeAccentTheme(name, element);
        }

        /// <summary>
        /// Puts the named swatch's accent palette into the control's resources, or with no control into the application's.
        /// </summary>
        public static void ChangeAccentTheme(string name, FrameworkElement control)
        {
            Replace(control, "/Recommended/Accent/", string.Format(AccentSource, name));
        }

        /// <summary>
        /// Swaps the merged dictionary whose source holds <paramref name="part" /> for one loaded from <paramref name="source" />.
        /// Without a control or a running application there are no resources to change.
        /// </summary>
        private static void Replace(FrameworkElement control, string part, string source)
        {
            ResourceDictionary resources = control != null ? control.Resources : Application.Current?.Resources;
            if (resources == null)
            {
                return;
            }

            ResourceDictionary old = resources.MergedDictionaries.FirstOrDefault(d => d.Source != null && d.Source.OriginalString.Contains(part));
            if (old != null)
            {
                resources.MergedDictionaries.Remove(old);
            }
            resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(source) });
        }
    }
}
