/*
 * A TextBlock whose automation peer always reports itself as a control element, so its text
 * appears in the control view of the UI Automation tree.
 */
namespace JaldeMex.Common.Util
{
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    public class AutomatableTextBlock : TextBlock
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new AutomatableTextBlockAutomationPeer(this);
        }

        private class AutomatableTextBlockAutomationPeer : TextBlockAutomationPeer
        {
            public AutomatableTextBlockAutomationPeer(TextBlock owner)
                : base(owner)
            {
            }

            /// <summary>
            /// This is the only answer that differs from TextBlockAutomationPeer; everything else
            /// is inherited.
            /// </summary>
            protected override bool IsControlElementCore()
            {
                return true;
            }
        }
    }
}
