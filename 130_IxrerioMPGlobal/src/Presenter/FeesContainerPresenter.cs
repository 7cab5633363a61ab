/*
 * Connects a FeesContainerModel to a dialog view. Most properties pass straight through to the
 * model. AddVisible and AddLinkEnabled are also gated by EnableInputControls, which is false
 * whenever the model is read-only. The constructor subscribes to the model's SetInitialPosition,
 * AddFee, RemoveFee and ShowMessage events, and each one is forwarded to the view delegate of the
 * same name when that delegate is set. Every fee reaches the view as a new FeeControlPresenter
 * whose FeeDescChanged event makes the model refresh its add-label state. Initialized replays the
 * fees already in the model, so the view must assign AddFee before it runs.
 */
using System;
using System.Collections.Generic;
using Core.MP.Model;
using Core.MP.Presenter.UI;
using Core.MP.Presenter.UI.Extended;
using Ixrerio.Data.ProjDoc;
using System.Windows;

using System.ComponentModel;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
    public class FeesContainerPresenter : Core.Sys.PresenterDialog<FeesContainerModel>
    {
        /// <summary>
        /// Local switch for input controls, set to true by the constructor. The EnableInputControls
        /// getter combines it with ReadOnly, so setting it to true cannot enable input on a
        /// read-only model.
        /// </summary>
        private bool _enableInputControls;

        /// <summary>
        /// View callbacks that stay null until the view assigns them. The handlers below skip the
        /// call while the callback is null, so a model event raised before assignment does not
        /// reach the view.
        /// </summary>
        public SetInitialPositionDelegate SetInitialPosition { get; set; }
        public AddFeeDelegate AddFee { get; set; }
        public RemoveFeeDelegate RemoveFee { get; set; }
        public ShowMessageDelegate ShowMessage { get; set; }

        public FeesContainerPresenter(FeesContainerModel model) : base(model)
        {
            _enableInputControls = true;
            _model = model;
            // With a null model no model events are wired to this presenter.
            if (_model != null)
            {
                // Model property changes are relayed through the base OnChange handler.
                _model.PropertyChanged += base.OnChange;
                _model.SetInitialPosition += SetInitialPositionHandler;
                _model.AddFee += AddFeeHandler;
                _model.RemoveFee += RemoveFeeHandler;
                _model.ShowMessage += ShowMessageHandler;
            }
        }

        public override void Initialized()
        {
            // Sends each fee already in the model to the view in list order, using its list
            // position as modelIdx, for example the fees at 0, 1 and 2 arrive with indices 0, 1
            // and 2. An empty list sends nothing.
            List<FeeControlModel> feeModels = FeeModels;
            int count = feeModels.Count;

            for (int i = 0; i < count; i++)
            {
                AddFeeToView(feeModels[i], i);
            }
        }

        /// <summary>
        /// The label and plain visibility properties from here to FeesNoteVisible read and write
        /// the model unchanged.
        /// </summary>
        public string MaxLabel
        {
            get
            {
                return _model.MaxLabel;
            }
            set
            {
                _model.MaxLabel = value;
            }
        }

        public string CoverageText
        {
            get
            {
                return _model.CoverageText;
            }
            set
            {
                _model.CoverageText = value;
            }
        }
        public string DescText
        {
            get
            {
                return _model.DescText;
            }
            set
            {
                _model.DescText = value;
            }
        }

        public string LblApplyAddonsText
        {
            get
            {
                return _model.LblApplyAddonsText;
            }
            set
            {
                _model.LblApplyAddonsText = value;
            }
        }

        public string ItemsListLabel
        {
            get
            {
                return _model.ItemsListLabel;
            }
            set
            {
                _model.ItemsListLabel = value;
            }
        }

        public string TaxAsLabel
        {
            get
            {
                return _model.TaxAsLabel;
            }
            set
            {
                _model.TaxAsLabel = value;
            }
        }

        public string CalcLabel
        {
            get
            {
                return _model.CalcLabel;
            }
            set
            {

                _model.CalcLabel = value;
            }
        }

        public string FeesNoteLabel
        {
            get
            {
                return _model.FeesNoteLabel;
            }
            set
            {
                _model.FeesNoteLabel = value;
            }
        }

        public string AddLabel
        {
            get
            {
                return _model.AddLabel;
            }
            set
            {
                 _model.AddLabel = value;
            }
        }

        public string AmountLabel
        {
            get
            {
                return _model.AmountLabel;
            }
            set
            {
                _model.AmountLabel = value;
            }
        }

        public bool CoverageVisible
        {
            get
            {
                return _model.CoverageVisible;
            }
            set
            {
                _model.CoverageVisible = value;
            }
        }

        public bool ItemsVisible
        {
            get
            {
                return _model.ItemsVisible;
            }
            set
            {
                _model.ItemsVisible = value;
            }
        }

        public bool TaxAsVisible
        {
            get
            {
                return _model.TaxAsVisible;
            }
            set
            {
                _model.TaxAsVisible = value;
            }
        }

        public bool ApplyAddonsVisible
        {
            get
            {
                return _model.ApplyAddonsVisible;
            }
            set
            {
                _model.ApplyAddonsVisible = value;
            }
        }

        public bool MaxVisible
        {
            get
            {
                return _model.MaxVisible;
            }
            set
            {
                _model.MaxVisible = value;
            }
        }

        public bool AddVisible
        {
            get
            {
                // Shown only when the model allows it and input is enabled. For example,
                // AddVisible true on a read-only model reads false. The setter stores only the
                // model flag, so reading back can differ from the value just set.
                return _model.AddVisible && EnableInputControls;
            }
            set
            {
                _model.AddVisible = value;
            }
        }

        public bool FeesNoteVisible
        {
            get
            {
                return _model.FeesNoteVisible;
            }
            set
            {
                _model.FeesNoteVisible = value;
            }
        }

        public bool AddLinkEnabled
        {
            get
            {
                // Same gating as AddVisible: the model flag AND EnableInputControls.
                return _model.AddLinkEnabled && EnableInputControls;
            }
            set
            {
                _model.AddLinkEnabled = value;
            }
        }

        /// <summary>
        /// The attribute only describes the default for designers and serializers. The actual
        /// starting value of true comes from the constructor.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableInputControls
        {
            get
            {
                // Effective value: false whenever the model is read-only, whatever was last
                // assigned.
                return _enableInputControls && !ReadOnly;
            }
            set
            {
                _enableInputControls = value;
            }
        }

		public bool ReadOnly
		{
			get
			{
				return _model.ReadOnly;
			}
		}

        /// <summary>
        /// Positions in this list are the modelIdx values handed to the view and the indices
        /// accepted by GetFeeModelsDescription and RemoveFeeControlClick.
        /// </summary>
        public List<FeeControlModel> FeeModels
        {
            get
            {
                return _model.FeeModels;
            }
        }

        public IXm8State XState
        {
            get
            {
                return _model.XState;
            }
        }

        public string FeesNote
        {
            get
            {
                return _model.FeesNote;
            }
            set
            {
                // A null note is stored as an empty string, so this setter never passes null to
                // the model.
                if (value == null)
                {
                    _model.FeesNote = string.Empty;
                }
                else
                {
                    _model.FeesNote = value;
                }
            }
        }

        public void RemoveFeeControlClick(int index)
        {
            // The view is not changed here. It is updated, if at all, through the model's
            // RemoveFee event handled below.
            _model.RemoveFeeControl(index);
        }

        private void SetInitialPositionHandler(int rightVisibleCol)
        {
            // The delegate is copied to a local before the null check, so the check and the call
            // use the same value even if the property is reassigned in between. The other handlers
            // follow the same pattern.
            var setInitPos = SetInitialPosition;

            if (setInitPos != null)
            {
                setInitPos(rightVisibleCol);
            }
        }
       
        private void AddFeeHandler(FeeControlModel feeModel, int modelIdx)
        {
            // Goes through the same path as Initialized, so fees added later are wrapped and wired
            // exactly like the initial ones.
            AddFeeToView(feeModel, modelIdx);
        }

        private void RemoveFeeHandler(int idxToRemove)
        {
            var delRemoveFee = RemoveFee;
            
            if (delRemoveFee != null)
            {
                delRemoveFee(idxToRemove);
            }
        }

        private void ShowMessageHandler(
            bool YesNoOption, 
            string message, 
            MessageBoxModel.MessageBoxDialogClosed closedEvent,
            int FeeToFocus)
        {
            var delShowMessage = ShowMessage;

            if (delShowMessage != null)
            {
                // All four arguments, including the closed-event callback and the fee index to
                // focus, are passed through unchanged.
                delShowMessage(YesNoOption, message, closedEvent, FeeToFocus);
            }
        }

        public string GetFeeModelsDescription(int index)
        {
            // Uses the List indexer, so an index outside FeeModels throws
            // ArgumentOutOfRangeException.
            return FeeModels[index].Description;
        }

        public FeeControlPresenter getFeeControlPresenter()
        {
           // The model is built from empty data: a new PermitFeeDoc, an empty pair list, an empty
           // dictionary and every flag false. It shares this container's XState and is neither
           // added to FeeModels nor sent to the view.
           var dummyModel = 
               new FeeControlModel(
                     XState,
                     new PermitFeeDoc(),
                     new List<KeyValuePair<int, string>>(),
                     new Core.Sys.SysDictionary<string>(),
                     false,
                     false,false,
                     false,
                     false,
                     false,
                     false,
					 false);
            var feePresenter = new FeeControlPresenter(dummyModel);
            // Wired like the view's fee presenters, so description changes on it also refresh the
            // model's add-label state.
            feePresenter.FeeDescChanged += CurrentDescChanged;
            return feePresenter;
        }


        #region Event Handlers

        private void AddFeeToView(FeeControlModel feeModel, int modelIdx)
        {
            var addFee = AddFee;

            if (addFee != null)
            {
                // A new presenter is made on every call, so the same model added twice gives the
                // view two separate presenters. Nothing is created while AddFee is null.
                var feePresenter = new FeeControlPresenter(feeModel);
                feePresenter.FeeDescChanged += CurrentDescChanged;

                addFee(feePresenter, modelIdx);
            }
        }

        void CurrentDescChanged(object obj, EventArgs e)
        {
            // Any fee description change makes the model recompute the add-label state.
            _model.SetAddLabelState();
        }

        public void LblAddLinkClicked(object sender, RoutedEventArgs e)
        {
            // The click is forwarded to the model with its original sender and event arguments.
            this._model.LblAddLinkClicked(sender, e);
        }
        #endregion

        /// <summary>
        /// Signatures the view must match when assigning the callback properties above.
        /// </summary>
        public delegate void AddFeeDelegate(FeeControlPresenter fee, int modelIdx);
        public delegate void RemoveFeeDelegate(int idxToRemove);
        public delegate void SetInitialPositionDelegate(int rightVisibleCol);
        public delegate void ShowMessageDelegate(
            bool YesNoOption,
            string message,
            MessageBoxModel.MessageBoxDialogClosed closedEvent,
            int FeeToFocus);
    }
}
