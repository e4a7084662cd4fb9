namespace ElleLix.Visualization.Services.RuntimeData.TableBase
{
    /// <summary>
    /// How soon a change of a reference is to be shown.
    /// </summary>
    public enum ChangePriority
    {
        Normal,
        Low,
    }
}
