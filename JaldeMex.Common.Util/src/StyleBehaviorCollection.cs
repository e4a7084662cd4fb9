/*
 * A plain collection of behaviors that gives XAML a concrete type to fill for StyleInteraction's
 * Behaviors and ResetBehaviors attached properties, whose handlers clone each entry per element.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Interactivity;
using System.Windows.Markup;

namespace JaldeMex.Common.Util
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "These classes only exists to make XAML easier. No point in added to own file.")]
    public class StyleBehaviorCollection : Collection<Behavior>
    {
    }
}
