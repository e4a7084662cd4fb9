namespace ElleLix.Visualization.Graphics.Animator
{
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// The animations of a graphic container's elements.
    /// </summary>
    public class AnimationTable : Table<Animation>
    {
    }
}
