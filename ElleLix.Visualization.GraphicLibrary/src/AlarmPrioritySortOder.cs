/*
 * Gives the two directions in which alarm priorities can be sorted.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    #region AlarmPrioritySortOder type enum.

    public enum AlarmPrioritySortOder
    {
        Ascending,
        Descending,
    }
    
    #endregion
}
