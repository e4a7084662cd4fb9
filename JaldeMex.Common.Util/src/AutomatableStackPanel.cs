/*
 * A StackPanel that returns a generic FrameworkElement automation peer, so UI Automation clients
 * can find and address the panel.
 */
namespace JaldeMex.Common.Util
{
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    public class AutomatableStackPanel : StackPanel
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FrameworkElementAutomationPeer(this);
        }
    }
}
