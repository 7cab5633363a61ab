/*
 * Drives a dialog about one component of the estimate, using one of several layouts chosen by the
 * model's dialog type. The constructor wires the OK and Cancel commands, builds presenters for the
 * two calculator boxes and the component smart list, and picks the visible panels and the title.
 * It then subscribes to three model events, and each event fills the display strings for its
 * layout. OK saves the model and Cancel restores it; both end in Close, which drops those three
 * subscriptions before closing the window.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Core.Data;
using Core.Data.Enums;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Monetary;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.Busi;


namespace Ixrerio.MP.Proj.Presenter
{
	public class ComponentDialogPresenter : PresenterDialog<ComponentDialogModel>
	{
		private string _okButtonText;
		private string _bsc;
		private string _bscDescription;
		private string _bscTotal;
		private string _retailLaborDisplay;
		private string _baseWageDisplay;
		private string _laborBurdenDisplay;
		private string _laborQtyDisplay;
		private string _laborTotalCostDisplay;
		private string _qtyDisplay;
		private string _totalCostDisplay;
		private bool _okIsCancel;
		private bool _cancelBtnVisible = true;


		public ComponentDialogPresenter(ComponentDialogModel model) : base(model)
		{
			CancelCommand = new RelayCommand(CancelCommandHandler);
			OkCommand = new RelayCommand(OKCommandHandler);

			LaborOverheadCalcBoxPresenter = new CalcBoxPresenter(_model.LaborOverheadCalcBox);
			CmpCostsCalcBoxPresenter = new CalcBoxPresenter(_model.CmpCostsCalcBox);
			ComponentSLPresenter = new SmartListPresenter(_model.ComponentSmartListModel, false);

			ConfigureVisiblePanels();
			SetTitle();

			OkButtonText = Ixrerio.Data.Res.RS.GENERIC_OK_BUTTON;

			// Subscribing last ensures the calculator presenters the handlers read, such as
			// CmpCostsCalcBoxPresenter, already exist when a handler runs.
			ListenToModelEvents();
		}

		private void ListenToModelEvents()
		{
			_model.SetCmpDlgInfo += SetCmpDlgInfo;
			_model.SetLaborCmpDlgInfo += SetLaborCmpDlgInfo;
			_model.SetMinCmpDlgInfo += SetMinCmpDlgInfo;
		}

		public override void Initialized()
		{
			TestEventList(new object[] { ShowInfo });
		}

		public void ViewLoaded()
		{
			// The event is copied to a local first, so a handler removed between the null check
			// and the call cannot leave a null delegate to invoke.
			var showInfo = ShowInfo;
			// When the model's setup fails, the message is shown and CloseAfterMessageBox closes
			// the dialog once the box is dismissed. With no ShowInfo subscriber, the dialog stays
			// open.
			if(!_model.SetupWhenViewLoaded())
			{
				if(showInfo != null)
				{
					showInfo(Ixrerio.Data.Res.RS.EWD2_UNUSED_FILTER_CMP, CloseAfterMessageBox);
				}
			}
		}

		public bool BSCPanelVisible { get; private set; }
		public bool LaborPanelVisible { get; private set; }
		public bool CostControlsPanelVisible { get; private set; }
		public bool RecalcButtonVisible { get; private set; }

		public event Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowInfo;
		/// <summary>
		/// Add and remove go straight to the model's event, so subscribers are held by the model
		/// rather than by this presenter.
		/// </summary>
		public event Action<bool> AllowUserInput
		{
			add{_model.AllowUserInput += value;}
			remove{_model.AllowUserInput -= value;}
		}

		public bool CancelButtonVisible
		{
			get { return _cancelBtnVisible; }
			set
			{
				// Unlike the other setters, this one raises a change only when the value actually
				// differs.
				if(value != _cancelBtnVisible)
				{
					_cancelBtnVisible = value;
					OnChange("CancelButtonVisible");
				}
			}
		}

		public ICommand CancelCommand { get; private set; }
		public ICommand OkCommand { get; private set; }
		public ICommand RecalculateCommand { get { return _model.RecalculateCommand; } }
		public CalcBoxPresenter LaborOverheadCalcBoxPresenter { get; private set; }
		public CalcBoxPresenter CmpCostsCalcBoxPresenter { get; private set; }
		public SmartListPresenter ComponentSLPresenter { get; private set; }

		public string Title { get; private set; }
		public string OkButtonText
		{
			get { return _okButtonText; }
			private set
			{
				_okButtonText = value;
				OnChange("OkButtonText");
			}
		}

		public string BSC
		{
			get { return _bsc; }
			private set
			{
				_bsc = value;
				OnChange("BSC");
			}
		}

		public string BSCDescription
		{
			get { return _bscDescription; }
			private set
			{
				_bscDescription = value;
				OnChange("BSCDescription");
			}
		}

		public string BSCTotal
		{
			get { return _bscTotal; }
			private set
			{
				_bscTotal = value;
				OnChange("BSCTotal");
			}
		}

		public string RetailLaborDisplay
		{
			get { return _retailLaborDisplay; }
			private set
			{
				_retailLaborDisplay = value;
				OnChange("RetailLaborDisplay");
			}
		}

		public string BaseWageDisplay
		{
			get { return _baseWageDisplay; }
			private set
			{
				_baseWageDisplay = value;
				OnChange("BaseWageDisplay");
			}
		}

		public string LaborBurdenDisplay
		{
			get { return _laborBurdenDisplay; }
			private set
			{
				_laborBurdenDisplay = value;
				OnChange("LaborBurdenDisplay");
			}
		}

		public string LaborQtyDisplay
		{
			get { return _laborQtyDisplay; }
			private set
			{
				_laborQtyDisplay = value;
				OnChange("LaborQtyDisplay");
			}
		}

		public string LaborTotalCostDisplay
		{
			get { return _laborTotalCostDisplay; }
			private set
			{
				_laborTotalCostDisplay = value;
				OnChange("LaborTotalCostDisplay");
			}
		}

		public string QtyDisplay
		{
			get { return _qtyDisplay; }
			private set
			{
				_qtyDisplay = value;
				OnChange("QtyDisplay");
			}
		}

		public string TotalCostDisplay
		{
			get { return _totalCostDisplay; }
			private set
			{
				_totalCostDisplay = value;
				OnChange("TotalCostDisplay");
			}
		}

		public bool OkIsCancel
		{
			get { return _okIsCancel; }
			private set
			{
				_okIsCancel = value;
				OnChange("OkIsCancel");
			}
		}

		private void CloseAfterMessageBox(Core.MP.Model.Result r, MessageBoxModel mbModel)
		{
			Close();
		}

		private void SetTitle()
		{
			string cmpType;
			// Only the minimum-component dialog uses the BSC wording; every other type uses the
			// component wording.
			switch (_model.ComponentDialogType)
			{
				case ComponentDialogModel.DialogType.MinCmpDlg:
					cmpType = Ixrerio.Data.Res.RS.EWD2_BSC;
					break;
				default:
					cmpType = Ixrerio.Data.Res.RS.EWD2_CMP;
					break;
			}

			var cmpInfo = _model.Component;
			// The group-filter text is added only when the model has group marks; with null marks,
			// an empty string takes its place.
			var filterMarks = (_model.GroupMarks == null) ? string.Empty : Ixrerio.Data.Res.RS.EWD2_GROUP_FILTER;
			Title = Ixrerio.Data.Res.RS.EWD2_EST_ITEMS_USING(cmpType, _model.EdPL.Translator.CmpCodeToDisplay(cmpInfo.Div, cmpInfo.Code), filterMarks);
		}

		private void ConfigureVisiblePanels()
		{
			// Exactly one of the three panel flags is set for each type. The recalculate button
			// starts visible and only the minimum-component type hides it; the homeowner labor
			// type ends up the same as the default.
			RecalcButtonVisible = true;

			switch (_model.ComponentDialogType)
			{
				case ComponentDialogModel.DialogType.LaborCmpDlg:
					LaborPanelVisible = true;
					break;
				case ComponentDialogModel.DialogType.MinCmpDlg:
					BSCPanelVisible = true;
					RecalcButtonVisible = false;
					break;
				case ComponentDialogModel.DialogType.HomeownerLaborCmpDlg:
					CostControlsPanelVisible = true;
					break;
				default:
					CostControlsPanelVisible = true;
					break;
			}
		}

		/// <summary>
		/// Turns the dialog into a view-only layout: OK becomes a Close button flagged as cancel,
		/// and the Cancel button is hidden.
		/// </summary>
		private void SetMinCmpDlgInfo()
		{
			var cmpInfo = _model.Component;
			var edpl = _model.EdPL;
			double unitPrice = _model.UnitPrice;

			// n2 and c2 give two decimals with group separators in the current culture, so 1234.5
			// shows as 1,234.50.
			BSC = cmpInfo.BscQty.ToString("n2");
			BSCDescription = (string)edpl.Translator.CmpBSCDescToDisplay(cmpInfo.Code, cmpInfo.BscDesc);
			RetailLaborDisplay = SysString.FormatCurrency(unitPrice, edpl.ED.QuickLookup.UnitPriceDecPlaces);

			double total = Calculate.ExtendedCost(unitPrice, cmpInfo.BscQty, null);	// qty could be negative
			BSCTotal = total.ToString("c2");

			OkButtonText = Ixrerio.Data.Res.RS.GENERIC_CLOSE_BUTTON;
			OkIsCancel = true;
			CancelButtonVisible = false;
		}

		/// <summary>
		/// Retail labor is worked out from the component's base wage, labor markup and the model's
		/// burden, then extended by the group-filtered quantity; all five figures are shown with
		/// two decimals.
		/// </summary>
		private void SetLaborCmpDlgInfo()
		{
			OkIsCancel = false;
			var cmpInfo = _model.Component;
			double baseWage = cmpInfo.Base;
			double labMarkupPct = cmpInfo.LabMarkup;
			double burden = _model.GetLaborBurden();
			double lab = Calculate.Lab(baseWage, labMarkupPct, burden);
			double qty = GetExtendedQty(cmpInfo.ID);
			double totalCost = Calculate.ExtendedCost(lab, qty, 2);

			BaseWageDisplay = baseWage.ToString("c2");
			LaborBurdenDisplay = burden.ToString("c2");
			RetailLaborDisplay = lab.ToString("c2");
			LaborQtyDisplay = qty.ToString("n2");
			LaborTotalCostDisplay = totalCost.ToString("c2");
		}

		private void SetCmpDlgInfo()
		{
			OkIsCancel = false;
			double qty = GetExtendedQty(_model.Component.ID);
			QtyDisplay = qty.ToString("n2");
			// The total here is the calculator box value times the quantity, not
			// Calculate.ExtendedCost; for example, 12.5 and 4 show as 50.00 in currency format.
			TotalCostDisplay = (CmpCostsCalcBoxPresenter.DoubleVal * qty).ToString("c2");
		}

		private void CancelCommandHandler()
		{
			// Cancel restores the model before marking the dialog as not accepted, just as OK
			// saves before marking it accepted.
			_model.Restore();
			_model.DialogAccepted = false;
			Close();
		}

		private void OKCommandHandler()
		{
			_model.Save();
			_model.DialogAccepted = true;
			Close();
		}

		private double GetExtendedQty(int cmpID)
		{
			// The quantity comes from the quick lookup filtered by the dialog's group marks; null
			// marks are passed through unchanged.
			return _model.EdPL.ED.QuickLookup.QLCmps.GetQty(cmpID, null, _model.GroupMarks);
		}

		private void Close()
		{
			// Unsubscribes the three handlers added in ListenToModelEvents, so the model no longer
			// calls into this presenter after the window closes.
			_model.SetCmpDlgInfo -= SetCmpDlgInfo;
			_model.SetLaborCmpDlgInfo -= SetLaborCmpDlgInfo;
			_model.SetMinCmpDlgInfo -= SetMinCmpDlgInfo;
			CloseWindow();
		}
	}
}
