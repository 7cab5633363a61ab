/*
 * Presents the depreciation options preference page. It forwards refresh, lookup and delete
 * requests to its model, and it relays the model's AddStateInView callback to the view's own
 * delegate when one is set. Adding builds a DeprOptAddEditModel prefilled from the model's
 * unassigned-state defaults and hands a DeprOptAddEditPresenter to ShowAddDialog subscribers. When
 * that window closes with the dialog accepted, the model adds the new option.
 */
#region Using Directives

using Core.Sys;

#endregion

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
    public class DepreciationOptionListPresenter : PreferencePagePresenter<Model.Preferences.DepreciationOptionListModel>
    {

        /// <summary>
        /// DefaultValue is only metadata; the starting value of true comes from the field
        /// initializer.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(true)]
        public bool EnableInputControls
        {
            get
            {
                return _enableInputControls;
            }
            set
            {
                _enableInputControls = value;
            }
        }
        private bool _enableInputControls = true;


        public Global.Model.DepreciationControlModel DefaultDepOptionsModel
        {
            get
            {
                return _model.DefaultDepOptionsModel;
            }
        }

        public delegate void AddStateInViewDelegate(string stateName);

        public AddStateInViewDelegate AddStateInView { get; set; }

        public DepreciationOptionListPresenter(Model.Preferences.DepreciationOptionListModel model)
            : base(model)
        {
            // The model's callback is routed through AddStateInfo, so the view delegate can be
            // assigned or replaced after construction.
            _model.AddStateInView += new Model.Preferences.DepreciationOptionListModel.AddStateInViewDelegate(AddStateInfo);
        }

        /// <summary>
        /// The initialized event
        /// 
        /// Implementation placed here because it is not needed by presenter at beginning thus far
        /// 
        /// Abstract Presenter requires implementation of this event
        /// Public due to the abstract class
        /// </summary>
        public override void Initialized()
        {

        }

        public Global.Model.DepreciationControlModel GetStateDepModel(string state)
        {
            return _model.GetStateDepModel(state);
        }

        public void RefreshListData()
        {
            _model.RefreshListData();
        }

        public Global.Presenter.DepreciationControlPresenter GetDepControlPresenter()
        {
            // Each call returns a new presenter built over the model's current
            // DefaultDepOptionsModel.
            return new Global.Presenter.DepreciationControlPresenter(DefaultDepOptionsModel);
        }

        private void AddStateInfo(string stateName)
        {
            // Copied to a local before the null check so that the check and the call see the same
            // delegate.
            AddStateInViewDelegate queryAddStateInfo = AddStateInView;
            if (queryAddStateInfo != null)
            {
                queryAddStateInfo(stateName);
            }
        }

        public event global::System.Action<DeprOptAddEditPresenter> ShowAddDialog;

        public void AddClick()
        {

            // The add dialog starts from the depreciation settings for states not yet assigned,
            // and it also receives the model's Xm8State and UsedStates.
            var unassigned = _model.UnassignedStateDefaults();
            var defaults = new Model.Preferences.DeprOptAddEditModel(
                _model.Xm8State, _model.UsedStates)
            {
                DepreciateMaterialChecked = unassigned.DeprMat,
                DepreciateNonMaterialChecked = unassigned.DeprNonMat,
                DepreciateRemovalChecked = unassigned.DeprRemoval,
                DepreciateOPChecked = unassigned.DeprOP,
                DepreciateSalesTaxChecked = unassigned.DeprSalesTax,
                MaxDepreciation = unassigned.MaxDepreciation,
                MinDepreciation = unassigned.MinDepreciation,
            };

            var presenter = new DeprOptAddEditPresenter(defaults);
            // Closing the window calls AddWindowClosed with the add model, whatever the dialog
            // result.
            presenter.WindowClosedEvent += new DeprOptAddEditPresenter.ClosedAction(AddWindowClosed);

            SysAction.RunAction(ShowAddDialog, presenter);
        }

        private void AddWindowClosed([NotNull] Model.Preferences.DeprOptAddEditModel addModel)
        {
            // A cancelled dialog leaves the list unchanged.
            if (!addModel.DialogAccepted)
                return;

            _model.AddDeprOptFromAddModel(addModel);

        }

        /// <summary>
        /// Returns the model's result for deleting the selected state's options.
        /// </summary>
        public bool DeleteClick([NotNull]string selectedState)
        {
            return _model.DeleteClick(selectedState);
        }
    }
}
