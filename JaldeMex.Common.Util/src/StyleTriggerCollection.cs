/*
 * Collection of triggers that gives XAML a concrete type for StyleInteraction's Triggers and
 * ResetTriggers properties.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Markup;
using TriggerBase = System.Windows.Interactivity.TriggerBase;

namespace JaldeMex.Common.Util
{
    public class StyleTriggerCollection : Collection<TriggerBase>
    {
    }
}
