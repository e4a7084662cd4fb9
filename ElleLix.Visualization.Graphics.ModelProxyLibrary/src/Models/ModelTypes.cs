/*
 * Model service kinds that ServiceFactoryImplement creates or removes by value.
 */
namespace ElleLix.Visualization.Graphics.ModelProxyLibrary.Models
{
    public enum ModelTypes
    {
        Unknown,
        AlarmControlViewModel,
        SecurityProxyModel
    }
}
