namespace ElleLix.Graphics.SkiaBounds
{
    using ElleLix.Visualization.Graphics.Model;

    /// <summary>
    /// The bounds calculator of the runtime's graphic containers.
    /// </summary>
    public class SkiaBoundsCalculator : IBoundsCalculator
    {
    }
}
