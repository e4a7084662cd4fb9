namespace ElleLix.Visualization.Graphics.Model
{
    /// <summary>
    /// Measures the bounds of the text-based elements of a graphic; the container keeps the one it
    /// was created with for its elements.
    /// </summary>
    public interface IBoundsCalculator
    {
    }
}
