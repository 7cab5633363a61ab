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
    /// An action allowing to open a property data request (RPDC) window.
    /// If action possible, create the action item
    /// </summary>
    public class PropertyRequestAction : BaseRequestAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyRequestAction"/> class.
        /// </summary>
        /// <param name="actionItemPresenter">Action items management</param>
        /// <param name="xm8State">Application state</param>
        public PropertyRequestAction(
            ActionItemPresenter actionItemPresenter,
            IXm8State xm8State)
        {
            // The command runs the request in property mode (true) and can execute only while
            // IsAllowed holds.
            this.PropertyDataCommand = new RoofMeasurementCommand(
                () =>
                {
                    this.DoRequest(true);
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
            List<MsrProviderDoc> propCodes = new List<MsrProviderDoc>();
            ActionItem item = null;

            // The item is built inside the provider lookup's callback, and the task is run
            // synchronously so the result is ready before it is returned.
            Task t = new Task(() =>
            {
                this.Xm8State.GetRoofProviderCodesAsync(forProperty: true,
                                            onComplete: (codes, _) =>
                                            {
                                                propCodes.AddRange(codes);
                                                // With no property data providers the item stays
                                                // null, so no menu entry is created.
                                                if (propCodes.Count < 1)
                                                    return;

                                                item = actionItems.CreateNewActionItem(Low.Model.ActionFlags.Menu | Low.Model.ActionFlags.Unique,
                                                                                       "D",
                                                                                       RS.PROPERTY_DATA_REQUEST_TITLE,
                                                                                       this.ActionItemSelected,
                                                                                       "propertyRequestBtn",
                                                                                       Key.None);
                                            });
            });

            // Run the task synchronously
            t.RunSynchronously();

            // This is null whenever the callback did not run before the synchronous task finished
            // or returned no providers.
            return item;
        }

        /// <summary>
        /// The Property data request action item is selected
        /// </summary>
        public override void ActionItemSelected()
        {
            if (this.PropertyDataCommand?.CanExecute(null) ?? false)
            {
                this.PropertyDataCommand.Execute(null);
            }
        }
    }
}
