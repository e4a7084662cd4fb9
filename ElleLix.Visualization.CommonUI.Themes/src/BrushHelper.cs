using System.Windows;
using System.Windows.Media;

namespace ElleLix.Visualization.CommonUI.Themes
{
    /// <summary>
    /// Provides a attached property for a <see cref="SolidColorBrush" />, can define some property to use resources bottom.
    /// </summary>
    public class BrushHelper : DependencyObject
    {
        #region Attached Properties
        /// <summary>
        /// Attach a property, when initiator become not required.
        /// </summary>
        public static readonly DependencyProperty ColorSourceProperty =
            DependencyProperty.RegisterAttached(
                "ColorSource",
                typeof(string),
                typeof(BrushHelper),
                new PropertyMetadata(
                    null, 
                    (obj, e) =>
                    {
                        SolidColorBrush sourceBrush;
                        SolidColorBrush targetBrush = obj as SolidColorBrush;
                        // The callback acts only on a SolidColorBrush with a non-empty key.
                        // Clearing the property leaves the brush's current color untouched.
                        if (targetBrush != null && !string.IsNullOrEmpty(e.NewValue as string))
                        {
                            // The lookup runs once, when the key changes. The color is copied as a
                            // value, so later changes to the source resource do not reach this
                            // brush until a different key is set.
                            sourceBrush = TryFindBrush((string)e.NewValue);
                            if (sourceBrush != null)
                            {
                                // Only Color is copied and the target's own Opacity is kept. The
                                // target must not be frozen, because setting a property on a
                                // frozen Freezable throws InvalidOperationException.
                                targetBrush.Color = sourceBrush.Color;
                            }
                        }
                    }));

        /// <summary>
        /// Getter of the property <see cref="ColorSourceProperty" />.
        /// </summary>
        /// <param name="obj"><see cref="SolidColorBrush"/> instance.</param>
        /// <returns>Resource name.</returns>
        public static string GetColorSource(SolidColorBrush obj)
        {
            return obj.GetValue(ColorSourceProperty) as string;
        }

        /// <summary>
        /// Setter of the property <see cref="ColorSourceProperty" />.
        /// </summary>
        /// <param name="obj"><see cref="SolidColorBrush"/> instance.</param>
        /// <param name="value">Resource name.</param>
        public static void SetColorSource(SolidColorBrush obj, string value)
        {
            obj.SetValue(ColorSourceProperty, value);
        }

        /// <summary>
        /// Attach a property, when initiator become not required.
        /// </summary>
        public static readonly DependencyProperty OpacitySourceProperty =
            DependencyProperty.RegisterAttached(
                "OpacitySource",
                typeof(string),
                typeof(BrushHelper),
                new PropertyMetadata(
                    null, 
                    (obj, e) =>
                    {
                        SolidColorBrush sourceBrush;
                        SolidColorBrush targetBrush = obj as SolidColorBrush;
                        if (targetBrush != null && !string.IsNullOrEmpty(e.NewValue as string))
                        {
                            sourceBrush = TryFindBrush((string)e.NewValue);
                            if (sourceBrush != null)
                            {
                                // Only Opacity is copied. The target's Color, including its alpha
                                // channel, is left as it was.
                                targetBrush.Opacity = sourceBrush.Opacity;
                            }
                        }
                    }));

        /// <summary>
        /// Getter of the property <see cref="OpacitySourceProperty" />.
        /// </summary>
        /// <param name="obj"><see cref="SolidColorBrush"/> instance.</param>
        /// <returns>Resource name.</returns>
        public static string GetOpacitySource(SolidColorBrush obj)
        {
            return obj.GetValue(OpacitySourceProperty) as string;
        }

        /// <summary>
        /// Setter of the property <see cref="OpacitySourceProperty" />.
        /// </summary>
        /// <param name="obj"><see cref="SolidColorBrush"/> instance.</param>
        /// <param name="value">Resource name.</param>
        public static void SetOpacitySource(SolidColorBrush obj, string value)
        {
            obj.SetValue(OpacitySourceProperty, value);
        }

        /// <summary>
        /// Attach a property, when initiator become not required.
        /// </summary>
        public static readonly DependencyProperty ColorOpacitySourceProperty =
            DependencyProperty.RegisterAttached(
                "ColorOpacitySource",
                typeof(string),
                typeof(BrushHelper),
                new PropertyMetadata(
                    null, 
                    (obj, e) =>
                    {
                        SolidColorBrush sourceBrush;
                        SolidColorBrush targetBrush = obj as SolidColorBrush;
                        if (targetBrush != null && !string.IsNullOrEmpty(e.NewValue as string))
                        {
                            sourceBrush = TryFindBrush((string)e.NewValue);
                            if (sourceBrush != null)
                            {
                                // Color and Opacity are both copied, so the target matches the
                                // source brush's appearance at lookup time.
                                targetBrush.Color = sourceBrush.Color;
                                targetBrush.Opacity = sourceBrush.Opacity;
                            }
                        }
                    }));

        /// <summary>
        /// Getter of the property <see cref="ColorOpacitySourceProperty" />.
        /// </summary>
        /// <param name="obj"><see cref="SolidColorBrush"/> instance.</param>
        /// <returns>Resource name.</returns>
        public static string GetColorOpacitySource(SolidColorBrush obj)
        {
            return obj.GetValue(ColorOpacitySourceProperty) as string;
        }

        /// <summary>
        /// Setter of the property <see cref="ColorOpacitySourceProperty" />.
        /// </summary>
        /// <param name="obj"><see cref="SolidColorBrush"/> instance.</param>
        /// <param name="value">Resource name.</param>
        public static void SetColorOpacitySource(SolidColorBrush obj, string value)
        {
            obj.SetValue(ColorOpacitySourceProperty, value);
        }
        #endregion

        /// <summary>
        /// Deep find in the resource tree.
        /// </summary>
        /// <param name="brushName">Key name use to get resource.</param>
        /// <param name="dictionary">Find in which dictionary, can be null.</param>
        /// <param name="isCallFromSubTree">Flag to confirm whether the call was direct or from sub tree, default false.</param>
        /// <returns>Target resource.</returns>
        internal static SolidColorBrush TryFindBrush(string brushName, ResourceDictionary dictionary = null, bool isCallFromSubTree = false)
        {
            // The result is null for an empty key, a missing key, or a key whose resource is not a
            // SolidColorBrush.
            SolidColorBrush brush = null;
            bool isRootDictionary = false;
            if (string.IsNullOrEmpty(brushName))
            {
                return brush;
            }

            if (dictionary == null)
            {
                // Application.Current must exist when no dictionary is passed.
                dictionary = Application.Current.Resources;
                isRootDictionary = true;
            }

            // use Contains() to check whether the dictionary has needed brush.
            if (dictionary.Contains(brushName))
            {
                // A key holding a non-SolidColorBrush resource ends the search here with null.
                // Merged dictionaries and the root are not tried.
                return dictionary[brushName] as SolidColorBrush;
            }

            // The search is depth-first through merged dictionaries in declaration order, and the
            // first match wins when a key is duplicated.
            foreach (ResourceDictionary subDictionary in dictionary.MergedDictionaries)
            {
                // Passing true stops nested calls from restarting at the root, which would
                // otherwise recurse without end.
                brush = TryFindBrush(brushName, subDictionary, true);
                if (brush != null)
                {
                    return brush;
                }
            }

            // Only a direct call with a caller-supplied dictionary falls back to the application
            // resources. Root calls and nested calls skip this step.
            if (!isCallFromSubTree && !isRootDictionary)
            {
                if (brush == null)
                {
                    brush = TryFindBrush(brushName);
                }
            }

            return brush;
        }
    }
}
