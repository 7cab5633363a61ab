/*
 * An automation peer always reports its owner as a Window with a fixed name. It returns an empty
 * child list, so automation clients see no descendants beneath that element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Core.UI
{
    public class CustomWindowAutomationPeer : FrameworkElementAutomationPeer
    {
        public CustomWindowAutomationPeer(FrameworkElement owner)
            : base(owner)
        {
        }

        protected override string GetNameCore()
        {
            return "CustomWindowAutomationPeer";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Window;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            return new List<AutomationPeer>();
        }
    }
}
