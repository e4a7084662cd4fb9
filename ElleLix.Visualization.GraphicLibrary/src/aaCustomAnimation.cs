namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// An animation an embedded control brings: its configuration is the control's own, kept
    /// and edited by the control's configuration control. Validating the animation asks that
    /// control (Compiling, then UpdateStatus for its errors); resetting it clears the control
    /// (Clearing). Each of an element's custom animations has its own animation type, by its
    /// index.
    /// </summary>
    public class aaCustomAnimation : aaAnimation
    {
        /// <summary>
        /// The bit of the first custom animation type; the others follow.
        /// </summary>
        private const int FirstCustomTypeBit = 46;
        private const int MaxCustomTypes = 63 - FirstCustomTypeBit;

        private readonly aaAnimationType m_type;

        /// <summary>
        /// Carries the errors state of the configuration control.
        /// </summary>
        public class StatusEventArgs : EventArgs
        {
            public bool HasErrors { get; set; }
        }

        public event EventHandler<StatusEventArgs> UpdateStatus;

        public event EventHandler Compiling;

        public event EventHandler Clearing;

        /// <summary>
        /// A custom animation of an embedded client control is configured through the control's
        /// custom configuration of the same place (where that is a configuration control).
        /// </summary>
        internal aaCustomAnimation(aaGraphicElement graphicElement, aaAnimationType type)
            : base(graphicElement)
        {
            m_type = type;
            aaEmbeddedClientControl clientControl = graphicElement as aaEmbeddedClientControl;
            if (clientControl != null && clientControl.CustomConfigurations != null && clientControl.CustomAnimationTypes != null)
            {
                int index = Array.IndexOf(clientControl.CustomAnimationTypes, type);
                if (index >= 0)
                    CustomControl = clientControl.CustomConfigurations[index] as ICustomConfigurationControl;
            }
        }

        /// <summary>
        /// The animation type of the custom animation at the index.
        /// </summary>
        public static aaAnimationType AnimationTypeFromIndex(int index)
        {
            if (index < 0 || index >= MaxCustomTypes)
                throw new ArgumentOutOfRangeException("index");
            return (aaAnimationType)(1L << (FirstCustomTypeBit + index));
        }

        /// <summary>
        /// True for the type of a custom animation.
        /// </summary>
        internal static bool IsCustomType(aaAnimationType type)
        {
            long value = (long)type;
            return value >= (1L << FirstCustomTypeBit) && (value & (value - 1)) == 0;
        }

        public override aaAnimationType Type
        {
            get { return m_type; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("CustomAnimation"); }
        }

        /// <summary>
        /// The control that configures the animation; the embedded control's configuration gives
        /// it.
        /// </summary>
        public ICustomConfigurationControl CustomControl { get; set; }

        protected override aaAnimation CreateAnimation()
        {
            return new aaCustomAnimation(m_graphicElement, m_type) { CustomControl = CustomControl };
        }

        /// <summary>
        /// Lets the configuration control validate its input and takes its errors state.
        /// </summary>
        public override bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement, bool ignoreConstants, aaCompiledData compiledData)
        {
            EventHandler compiling = Compiling;
            if (compiling != null)
                compiling(this, EventArgs.Empty);
            StatusEventArgs status = new StatusEventArgs();
            EventHandler<StatusEventArgs> updateStatus = UpdateStatus;
            if (updateStatus != null)
                updateStatus(this, status);
            m_hasErrors = status.HasErrors;
            if (m_hasErrors && compiledData != null && compiledData.Errors != null)
                compiledData.Errors.Add(FormatErrorMessage(aaGraphicLibraryResource.GetString("Animation.CustomErrors")));
            return !m_hasErrors;
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            EventHandler clearing = Clearing;
            if (clearing != null)
                clearing(this, EventArgs.Empty);
        }
    }
}
