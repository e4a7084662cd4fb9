namespace ElleLix.Visualization.GPI.IGPI
{
    /// <summary>
    /// This interface defines functionality, which is used to Get the
    /// counter values
    /// </summary>
    public interface IGPICounter
    {
        /// <summary>
        /// Returns the counter array
        /// </summary>
        /// <returns>counter array</returns>
        CounterItem[] GetCounterInfo();

        /// <summary>
        /// Method sets the mode for the symbol wizard
        /// </summary>
        /// <param name="mode">The mode</param>
        void SetMode(SymbolWizardMode mode);
    }
}
