using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Low.Presenter;
using System.Windows.Input;
using IXm8State = Ixrerio.Interface.ITables.IXm8State;

namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    /// <summary>
    /// An action allowing to open a roof measurement request (RPDC) window.
    /// If action possible, create the action item
    /// </summary>
    public class RoofRequestAction : BaseRequestAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoofRequestAction"/> class.
        /// </summary>
        /// <param name="actionItemPresenter">Action items management</param>
        /// <param name="xm8State">Application state</param>
        public RoofRequestAction(
            ActionItemPresenter actionItemPresenter,
            IXm8State xm8State)
        {
            // The command runs the request in roof mode (false) and can execute only while
            // IsAllowed holds.
            this.RoofingMeasurementCommand = new RoofMeasurementCommand(
                () =>
                {
                    this.DoRequest(false);
                },
                property => this.IsAllowed());

            this.Init(actionItemPresenter, xm8State);
        }

        /// <summary>
        /// Creates the new action item
        /// </summary>
        /// <param name="actionItems">Action items</param>
        /// <returns>The created action item</returns>
        protected override ActionItem CreateActionItem(ActionItemPresenter actionItems)
        {
            List<MsrProviderDoc> roofCodes = new List<MsrProviderDoc>();
            ActionItem item = null;
            Task t = new Task(() =>
            {
                this.Xm8State.GetRoofProviderCodesAsync(forProperty: false,
                                            onComplete: (codes, _) =>
                                            {
                                                roofCodes.AddRange(codes);
                                                // Unlike the property request, the roof item is
                                                // created even when the provider list is empty.
                                                item = actionItems.CreateNewActionItem(Low.Model.ActionFlags.Menu | Low.Model.ActionFlags.Unique,
                                                                                       "C",
                                                                                       RS.ROOF_MEASUREMENT_REQUEST_TITLE,
                                                                                       this.ActionItemSelected,
                                                                                       "roofRequestBtn",
                                                                                       Key.None);
                                            });
            });

            // Run the task synchronously
            t.RunSynchronously();

            // This is null if the callback did not run before the synchronous task finished.
            return item;
        }

        /// <summary>
        /// The Roof request action item is selected
        /// </summary>
        public override void ActionItemSelected()
        {
            if (this.RoofingMeasurementCommand?.CanExecute(null) ?? false)
            {
                this.RoofingMeasurementCommand.Execute(null);
            }
        }
    }
}
