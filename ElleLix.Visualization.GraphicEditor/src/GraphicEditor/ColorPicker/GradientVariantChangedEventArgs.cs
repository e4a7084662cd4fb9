/*
 * Event data carrying one gradient variant, set once by the constructor and then only read.
 */
using System;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The gradient variant picked on the variant panel.
    /// </summary>
    public class GradientVariantChangedEventArgs : EventArgs
    {
        private aaGradientVariant m_variant;

        public GradientVariantChangedEventArgs(aaGradientVariant variant)
        {
            m_variant = variant;
        }

        /// <summary>
        /// With no setter, a handler cannot change the variant that later handlers of the same
        /// event see.
        /// </summary>
        public aaGradientVariant Variant
        {
            get { return m_variant; }
        }
    }
}
