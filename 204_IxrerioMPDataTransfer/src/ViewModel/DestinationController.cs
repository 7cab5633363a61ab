/*
 * A radio-button choice for one transfer destination. It carries the actions offered for that
 * destination and reports which of them is checked.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    public class DestinationController : RadioButtonController
    {
        public DestinationController(string text, XfrDestinationType xfrDestinationType, ObservableCollection<ActionController> actions) : base(text)
        {
            DestinationType = xfrDestinationType;
            Actions = actions;
        }

        public ObservableCollection<ActionController> Actions { get; private set; }

        public XfrDestinationType DestinationType { get; private set; }

        public XfrAction SelectedAction
        {
            get
            {
                // The first checked action wins, and null entries are skipped. A null list, or a
                // list with nothing checked, gives XfrAction.None.
                ActionController actionController = Actions == null ? null : Actions.FirstOrDefault(item => item != null && item.IsChecked);
                return actionController == null ? XfrAction.None : actionController.XfrAction;
            }
        }
    }
}
