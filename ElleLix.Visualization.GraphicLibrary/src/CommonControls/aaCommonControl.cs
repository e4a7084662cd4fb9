namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// The base of the common controls a graphic can hold (check box, edit box, lists and the
    /// date controls).
    /// </summary>
    public abstract class aaCommonControl : aaControlBase
    {
        /// <summary>
        /// A new common control has its required animation from the start.
        /// </summary>
        protected aaCommonControl()
        {
            if (RequiredAnimation != aaAnimationType.None)
                Animations.Add(RequiredAnimation);
        }

        /// <summary>
        /// A control paints its own background; it cannot be see-through.
        /// </summary>
        public override bool SupportsTransparency
        {
            get { return false; }
        }

        /// <summary>
        /// A common control always makes its control.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ControlState ControlState
        {
            get { return ControlState.OnLine; }
        }
    }
}
