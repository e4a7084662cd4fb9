// Stand-in for the configuration side (ElleLix.Core), which is not part of this repository: a reference resolved against the configuration.
namespace ElleLix.Core
{
    /// <summary>
    /// How far a reference ("Object.Attribute") was found in the configuration: its object and
    /// its attribute.
    /// </summary>
    public interface IMxReference
    {
        MxResolutionStatus AutomationObjectResolutionStatus { get; }

        MxResolutionStatus AttributeResolutionStatus { get; }
    }
}
