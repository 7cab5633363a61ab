/*
 * Presenter for the frequently used items dialog that keeps almost no state of its own and passes
 * most work to FrequentlyUsedItemsModel. The view's subscriptions to its five events are attached
 * straight to the model's events, and the model's property-change notifications are relayed
 * through OnChange. Most properties and every command method forward straight to the model. It
 * also owns a SmartListPresenter built over the same model instance, exposed through SlPresenter.
 * Setup happens in the constructor, so Initialized does nothing.
 */
using System;
using Core.Sys;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.ViewModel;
using Core.MP.Presenter;
using Core.MP.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class FrequentlyUsedItemsPresenter : PresenterDialog<FrequentlyUsedItemsModel>
    {
        /// <summary>
        /// Created once in the constructor over the same model as this presenter, with false as its
        /// second argument, and never replaced.
        /// </summary>
        private SmartListPresenter _slPresenter;

        /// <summary>
        /// The only view value stored in the presenter rather than the model; it starts as true.
        /// </summary>
        private bool _generateListVisible;

        /// <summary>
        /// The add and remove accessors attach handlers directly to the model's event, so the model
        /// raises it and decides the arguments handlers receive.
        /// </summary>
        public event SmartListModel.MessageDelegate WarningMessage
        {
            add { _model.WarningMessage += value; }
            remove { _model.WarningMessage -= value; }
        }

        public event SmartListModel.MessageDelegate SuccessMessage
        {
            add { _model.SuccessMessage += value; }
            remove { _model.SuccessMessage -= value; }
        }

        public event EventHandler RefreshPriceList
        {
            add { _model.RefreshPriceList += value; }
            remove { _model.RefreshPriceList -= value; }
        }

        public event EventHandler DisplayReport
        {
            add { _model.DisplayReport += value; }
            remove { _model.DisplayReport -= value; }
        }

        public event Action<SelectPLViewModel> OpenSelectPL
        {
            add { _model.OpenSelectPL += value; }
            remove { _model.OpenSelectPL -= value; }
        }

        public FrequentlyUsedItemsPresenter(FrequentlyUsedItemsModel frequentlyUsedItemsModel)
            : base(frequentlyUsedItemsModel)
        {
            // Subscribing here relays every model property name through OnChange, which is the
            // only way the pass-through properties below produce change notifications.
            _model.PropertyChanged += ModelPropertyChanged;

            _slPresenter = new SmartListPresenter(_model, false);

            _generateListVisible = true;
        }

        public override void Initialized()
        {
        }

        public SmartListPresenter SlPresenter
        {
            get { return _slPresenter; }
        }

        public string SelectedPLName
        {
            get { return _model.SelectedPLName; }
            set { _model.SelectedPLName = value; }
        }

        public string TargetPLText
        {
            get
            {
                return _model.TargetPLText;
            }
            set
            {
                _model.TargetPLText = value;
            }
        }

        /// <summary>
        /// The value lives only in this presenter, so the setter raises the notification itself,
        /// even when the new value equals the old one.
        /// </summary>
        public bool IsGenerateListVisible
        {
            get
            {
                return _generateListVisible;
            }
            set
            {
                _generateListVisible = value;
                OnChange("IsGenerateListVisible");
            }
        }

        /// <summary>
        /// Pass-through setters like this raise nothing themselves; any notification for the view
        /// has to come from the model through ModelPropertyChanged.
        /// </summary>
        public bool IsEnableCreatePL
        {
            get
            {
                return _model.IsEnableCreatePL;
            }
            set
            {
                _model.IsEnableCreatePL = value;
            }
        }

        public bool IsEnableCreateReport
        {
            get
            {
                return _model.IsEnableCreateReport;
            }
            set
            {
                _model.IsEnableCreateReport = value;
            }
        }

        public bool ShowTop
        {
            get
            {
                return _model.ShowTop;
            }
            set
            {
                _model.ShowTop = value;
            }
        }

        public bool ShowLast
        {
            get
            {
                return _model.ShowLast;
            }
            set
            {
                _model.ShowLast = value;
            }
        }

        public bool ShowUsed
        {
            get
            {
                return _model.ShowUsed;
            }
            set
            {
                _model.ShowUsed = value;
            }
        }

        public int TopVal
        {
            get
            {
                return _model.TopVal;
            }
            set
            {
                _model.TopVal = value;
            }
        }

        public int MonthsVal
        {
            get
            {
                return _model.MonthsVal;
            }
            set
            {
                _model.MonthsVal = value;
            }
        }

        public int UsedVal
        {
            get
            {
                return _model.UsedVal;
            }
            set
            {
                _model.UsedVal = value;
            }
        }


        /// <summary>
        /// These command methods return nothing and pass their arguments to the model unchanged, so
        /// any feedback to the view has to come through the forwarded events or property changes.
        /// </summary>
        public void GenerateFreqUsed(string plName)
        {
            _model.GenerateFreqUsed(plName);
        }

        public void PriceListSBClicked(string plName)
        {
            _model.PriceListSBClicked(plName);
        }

        public void CreatePriceList()
        {
            _model.CreatePriceList();
        }

        /// <summary>
        /// The argument is passed as a code rather than a name, unchanged.
        /// </summary>
        public void CreateReport(string plCode)
        {
            _model.CreateReport(plCode);
        }

        /// <summary>
        /// Forwards the model's property name unchanged, so model property names must match the
        /// names the view binds to on this presenter.
        /// </summary>
        private void ModelPropertyChanged(string propertyName)
        {
            OnChange(propertyName);
        }
    }
}
