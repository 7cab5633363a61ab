/*
 * Dialog presenter for a finished reprice. The constructor copies the price list names, totals,
 * net change and labor hours from the model's RepriceProjDoc once. A labor-hours note is visible
 * only for a BSC labor cost project whose hours went from a positive value to zero. Print hands
 * the estimate state and reprice document to ShowPrintedReport, and OK closes with a false result.
 */
using System;
using System.Windows;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.MP.EWD.Model;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Presenter
{
	public class RepriceSummaryPresenter : PresenterDialog<RepriceSummaryModel>
	{
		private readonly RepriceProjDoc _repriceProjDoc;

		private string _projCode;
		private string _priceListBeforeName;
		private double _totalBefore;
		private string _priceListAfterName;
		private double _totalAfter;
		private double _netChange;
		private double _bscBefore;
		private double _bscAfter;
		private bool _showBusy;

		[NotNull]
		public string ProjCode
		{
			get { return _projCode; }
			set
			{
				_projCode = value;
				OnChange("ProjCode");
			}
		}

		[NotNull]
		public string PriceListBeforeName
		{
			get { return _priceListBeforeName; }
			set
			{
				_priceListBeforeName = value;
				OnChange("PriceListBeforeName");
			}
		}

		public double TotalBefore
		{
			get { return _totalBefore; }
			set
			{
				_totalBefore = value;
				OnChange("TotalBefore");
			}
		}

		[NotNull]
		public string PriceListAfterName
		{
			get { return _priceListAfterName; }
			set
			{
				_priceListAfterName = value;
				OnChange("PriceListAfterName");
			}
		}

		public double TotalAfter
		{
			get { return _totalAfter; }
			set
			{
				_totalAfter = value;
				OnChange("TotalAfter");
			}
		}

		public double NetChange
		{
			get { return _netChange; }
			set
			{
				_netChange = value;
				OnChange("NetChange");
			}
		}

		public bool ShowBusy
		{
			get { return _showBusy; }
			set
			{
				_showBusy = value;
				OnChange("ShowBusy");
			}
		}

		public double BscBefore
		{
			get { return _bscBefore; }
			set
			{
				_bscBefore = value;
				// BscVisibility depends on both hour values, so each hour setter also raises a
				// change for it.
				OnChange(() => BscBefore);
				OnChange(() => BscVisibility);
			}
		}

		public double BscAfter
		{
			get { return _bscAfter; }
			set
			{
				_bscAfter = value;
				OnChange(() => BscAfter);
				OnChange(() => BscVisibility);
			}
		}

		public string BscNote
		{
			get { return RS.REPRICE_BSC_NOTE; }
		}

		public string BscLink
		{
			get { return RS.REPRICE_BSC_LINK_TEXT; }
		}

		public string BscBeforeHours
		{
			get { return RS.REPRICE_BSC_BEFORE_HOURS; }
		}

		public string BscAfterHours
		{
			get { return RS.REPRICE_BSC_AFTER_HOURS; }
		}

		public string LearnMore
		{
			get { return RS.LEARN_MORE; }
		}

		private bool IsBscProj
		{
			get { return _model.EstData.Prm.LaborCostModel == LCMChoice.BSC; }
		}

		private bool BscsZeroed
		{
			// Example: 12 hours before and 0 after gives true, while 0 before, or any nonzero
			// after, gives false. The after value is checked against zero with
			// SysMath.CompareDoubles.
			get { return BscBefore > 0 && SysMath.CompareDoubles(BscAfter, 0d) == 0; }
		}

		public Visibility BscVisibility
		{
			get
			{
				if (!IsBscProj || !BscsZeroed)
					return Visibility.Collapsed;
				return Visibility.Visible;
			}
		}

        public RelayCommandBase PrintCommand { get; private set; }
        public RelayCommandBase OkCommand { get; private set; }

		public RepriceSummaryPresenter([NotNull] RepriceSummaryModel model) : base(model)
		{
			_repriceProjDoc = model.RepriceProjDoc;
			ProjCode = _repriceProjDoc.ProjCode;
			PriceListBeforeName = _repriceProjDoc.PlBefore;
			TotalBefore = _repriceProjDoc.TotalBefore;
			PriceListAfterName = _repriceProjDoc.PlAfter;
			TotalAfter = _repriceProjDoc.TotalAfter;
			BscBefore = _repriceProjDoc.BscHoursBefore;
			BscAfter = _repriceProjDoc.BscHoursAfter;
			// Net change comes from the document's GetNetChange, not from the two totals shown
			// here.
			NetChange = _repriceProjDoc.GetNetChange();
			ShowBusy = false;

			PrintCommand = new RelayCommand(OnPrint);
            OkCommand = new RelayCommand(OnOk);


			// Under the usual change-notification convention an empty name means all properties
			// changed, so every binding refreshes at once.
			OnChange(string.Empty);
		}

		public Action<IXm8State, RepriceProjDoc> ShowPrintedReport;

		private void OnPrint()
		{
            SysAction.RunAction(ShowPrintedReport, _model.EstData.Xm8State, _repriceProjDoc);
		}

		private void OnOk()
		{
			// OK closes with a false result, since this dialog only shows figures and changes
			// nothing.
			DialogResult = false;
			CloseWindow();
		}

		public override void Initialized()
		{

		}
	}
}
