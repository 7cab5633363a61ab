/*
 * Presents one row of the max-component list. It wraps a MaxCmpControlModel and two
 * CalcBoxPresenter children for amount and percent. Focus requests raised by the model are
 * forwarded to view-supplied callbacks, and remove clicks are raised to the container with this
 * row as the sender. Change notification comes mainly from the model: its PropertyChanged is
 * forwarded through OnChange from construction onward.
 */
using System.Collections.ObjectModel;
using Ixrerio.MP.Proj.Model;
using Core.MP.Presenter;
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter
{
    public class MaxCmpControlPresenter : Presenter<MaxCmpControlModel>
    {

        #region Variable Decleration
        CalcBoxPresenter _calcBoxAmountPresenter = null, _calcBoxPercentPresenter = null;
        bool _enabled;
        public MaxCmpControlModel.FocusCmpDelegate FocusCmp;
        public MaxCmpControlModel.FocusAmountDelegate FocusAmount;
        public MaxCmpControlModel.FocusItemDelegate FocusItem;
        public MaxCmpControlModel.ShowComponentSmartListDelegate ShowComponentSmartList;
        #endregion

        #region Constructor
        public MaxCmpControlPresenter([NotNull] MaxCmpControlModel model)
            : base(model)
        {
            // Attached in the constructor so model changes are forwarded from the start, even
            // before Initialized.
            _model.PropertyChanged += OnChange;
            // Bound to the model instance at construction, so the command calls ShowCompSelect on
            // this row's model.
            ShowCmpSL = new RelayCommand(_model.ShowCompSelect);

            InitSubPresenters();
            InitDelegates();
        }

        #endregion

        #region Subpresenters
        private void InitSubPresenters()
        {
            _calcBoxAmountPresenter = new CalcBoxPresenter(_model.CalcBoxModelAmount);
            _calcBoxPercentPresenter = new CalcBoxPresenter(_model.CalcBoxModelPercent);
        }
        #endregion

        #region Delegates
        /// <summary>
        /// The model's focus events call private relays, not the view's delegates directly. The
        /// view can assign or replace FocusCmp, FocusAmount and FocusItem at any time, and the
        /// relays read the current value on each call.
        /// </summary>
        private void InitDelegates()
        {
            _model.CallFocusCmp += PassOnFocusCmp;
            _model.CallFocusAmount += PassOnFocusAmount;
            _model.CallFocusItem += PassOnFocusItem;
        }
        #endregion

        #region Properties
        public System.Windows.Input.ICommand ShowCmpSL { get; private set; }

        public string DispCode
        {
            get { return _model.CmpDispCode; }
            set
            {
                // A null from the view is not stored. Raising the change instead makes the binding
                // re-read the model's code, so the box shows the model's value again.
                if (value != null)
                    _model.CmpDispCode = value;//binding back source goes through model than model needs to invoke onchange of this presenter
                else
                    OnChange("DispCode");
            }
        }

        public string DispDescription
        {
            get { return _model.CmpDescText; }
            set { _model.CmpDescText = value; }
        }

        public bool RemoveLinkVisible
        {
            get { return _model.RemoveVisible; }
            set
            {
                _model.RemoveVisible = value;
                OnChange("RemoveLinkVisible");
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set 
            {
                // Notifies even when the value is unchanged.
                _enabled = value;
                OnChange("Enabled");
            }
        }

        public CalcBoxPresenter CalcBoxAmountPresenter
        {
            get { return _calcBoxAmountPresenter; }
        }

        public CalcBoxPresenter CalcBoxPercentPresenter
        {
            get { return _calcBoxPercentPresenter; }
        }

        public ObservableCollection<string> DefaultSLOptions 
        {
            get { return _model.DefaultSLOptions; }
            set { _model.DefaultSLOptions = value; } 
        }

        public string RemoveLabelText
        {
            get { return _model.RemoveLabelText; }
        }
        #endregion

        #region Private Methods
        private void PassOnFocusCmp()
        {
            if (FocusCmp != null)
                FocusCmp();
        }

        private void PassOnFocusAmount()
        {
            if (FocusAmount != null)
                FocusAmount();
        }

        private void PassOnFocusItem()
        {
            // Copies the delegate to a local so the null check and the call use the same value.
            MaxCmpControlModel.FocusItemDelegate deleg = FocusItem;
            if (deleg != null)
            {
                deleg();
            }
        }

        #endregion

        #region Methods

        public event System.EventHandler OnRemoveLinkClicked;

        /// <summary>
        /// The container finds this row by sender to get its index, so the sender must be this
        /// instance.
        /// </summary>
        public void RemoveLinkClicked()
        {
            System.EventHandler deleg = OnRemoveLinkClicked;
            if (deleg != null) deleg(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Passes the selection from the closed smart list back to this row's model.
        /// </summary>
        public void ComponentSmartListClosed(ComponentSelectModel model)
        {
            _model.ComponentSmartListClosed(model);
        }

        /// <summary>
        /// Combines the delegate value held now, so ShowComponentSmartList must be set before
        /// Initialized for the model to reach it.
        /// </summary>
        public override void Initialized()
        {
            _model.ShowComponentSmartList += ShowComponentSmartList;
        }

        /// <summary>
        /// Calls the same callback as the model's CallFocusCmp relay, so other code can move focus
        /// to the component code of this row.
        /// </summary>
        public void FocusOn()
        {
            if (FocusCmp != null)
                FocusCmp();
        }
        #endregion
    }
}
