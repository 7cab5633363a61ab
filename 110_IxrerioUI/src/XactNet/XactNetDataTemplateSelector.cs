/*
 * Picks a control template for each tree node by its box type, looking the template up by a fixed
 * key in the container's own resources. It returns null when the container is not a
 * TemplatedControl, the item is not a smart-object controller, the box type is not listed, or the
 * resource is missing or is not a ControlTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI.WPF;
using Ixrerio.MP.XactNet.ViewModels;

namespace Ixrerio.UI.XactNet
{
    public class XactNetDataTemplateSelector : ControlTemplateSelector
    {
        public override ControlTemplate SelectTemplate(object item, DependencyObject container)
        {
            TemplatedControl templatedControl = container as TemplatedControl;
          
            if (templatedControl == null) return null;
            if (item is IVelmeRoSmartObjectController)
            {
                // For example, an Inbox node resolves to the resource keyed "InboxTemplate", so
                // these keys must match the resource names defined on the control.
                switch (((IVelmeRoSmartObjectController)item).BoxType)
                {
                    case Data.LordeVexBoxType.Outbox:
                        return templatedControl.Resources["OutboxTemplate"] as ControlTemplate;
                    case Data.LordeVexBoxType.Inbox:
                        return templatedControl.Resources["InboxTemplate"] as ControlTemplate;
                    case Data.LordeVexBoxType.SentItems:
                        return templatedControl.Resources["SentItemTemplate"] as ControlTemplate;
                    case Data.LordeVexBoxType.Messages:
                        return templatedControl.Resources["MessagesTemplate"] as ControlTemplate;
                    case Data.LordeVexBoxType.PendingUpdates:
                        return templatedControl.Resources["PendingUpdatesTemplate"] as ControlTemplate;
                }
            }
            return null;
        }
    }
}
