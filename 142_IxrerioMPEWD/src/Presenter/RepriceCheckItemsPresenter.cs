/*
 * Dialog presenter listing the items to check before a reprice, with commands to proceed or abort
 * and to open item info. Aborting sets a false result; accepting runs the model's reprice and uses
 * its outcome as the result before closing. Each info request builds an estimate item info
 * presenter and hands it to OpenEstimateItemInfo subscribers.
 */
using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Busi.ProjReprice;

namespace Ixrerio.MP.EWD.Presenter
{
	public class RepriceCheckItemsPresenter : PresenterDialog<Model.RepriceCheckItemsModel>
	{
		public RepriceCheckItemsPresenter([NotNull] Model.RepriceCheckItemsModel model) : base(model)
		{
			AbortRepriceCommand = new RelayCommand<bool>(OnAbortReprice);
			EstItemInfoCommand = new RelayCommand<CheckData>(OnEstimateItemInfo);
			PlItemInfoCommand = new RelayCommand<CheckData>(OnEstimateItemInfo);
		}

		public override void Initialized()
		{
		}

		[NotNull]
		public ObservableCollection<CheckData> ItemsToCheck
		{
			get { return _model.ItemsToCheck; }
		}

		[NotNull]
		public RelayCommandBase AbortRepriceCommand { get; private set; }

		[NotNull]
		public RelayCommandBase EstItemInfoCommand { get; set; }

		[NotNull]
		public RelayCommandBase PlItemInfoCommand { get; set; }

		private void OnAbortReprice(bool isRepriceAccepted)
		{
			// Starts false, so the dialog reports success only when the reprice was accepted and
			// RepriceEstimate returned true.
			DialogResult = false;
			if (isRepriceAccepted)
			{
                DialogResult = _model.RepriceEstimate();
			}
			CloseWindow();
		}

        public event Action<EstimateItemInfoDialogPresenter> OpenEstimateItemInfo;

        private void OnEstimateItemInfo([NotNull] CheckData data)
		{
            var model = new Model.EstimateItemInfoDialogModel(data.TransferItem,_model.Estimate.RepriceParams.EdPL);
            var estimateItemInfoDialogPresenter = new EstimateItemInfoDialogPresenter(model);
            SysAction.RunAction(OpenEstimateItemInfo, estimateItemInfoDialogPresenter);
		}
	}
}
