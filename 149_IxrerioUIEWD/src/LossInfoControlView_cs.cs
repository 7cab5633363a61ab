/*
 * View for the loss-information section. It wires the inputs' focus, calendar and selection events
 * to presenter calls, and registers presenter callbacks for alerts, yes/no questions, the
 * smart-list dialog and the signal that child models finished loading. Type-of-loss and
 * cause-of-loss child views are set up either by that callback or directly from Initialize when
 * the models already exist, and a flag keeps this to a single run. CleanUpControl removes the
 * subscriptions made in the constructor and Initialize, and cleans up the child views only if they
 * were initialized.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Core.UI;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.UI.CovLoss;
using Core.Sys;
using Ixrerio.MP.EWD.Model;
using Telerik.Windows.Controls;
using Ixrerio.Busi;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// Interaction logic for LossInfoControlView.xaml
	/// </summary>
	public partial class LossInfoControlView : ControlBase, IViewControl<LossInfoControlPresenter, LossInfoControlModel>, IInspectionView, IRefresh
	{
		/// <summary>
		/// Keeps InitializeChildViews to one run even if both Initialize and ModelsFinishedLoading
		/// trigger it; CleanUpControl reads it to skip child cleanup when the children never
		/// received presenters.
		/// </summary>
		bool childViewsInitialized = false;
		/// <summary>
		/// True while the date-from calendar is open, so a LostFocus raised then does not run the
		/// date update; the update runs instead when the calendar closes.
		/// </summary>
		bool _dateFromDropDownOpen;
        private LossInfoControlPresenter _presenter;

		public LossInfoControlView()
		{
			InitializeComponent();

            _inputClaimNumber.LostFocus += OnClaimNoLostFocus;
            _inputPolicyNumber.LostFocus += OnPolicyNoLostFocus;
            _inputCatCode.LostFocus += OnCatCodeLostFocus;
            _inputDateFrom.LostFocus += OnDateFromLeave;
            _inputDateFrom.CalendarClosed += OnDropDownClosed;
            _inputDateFrom.CalendarOpened += OnDropDownOpened;
            _inputAdjFileNum.LostFocus += OnAdjusterFileNumberLostFocus;
            _cbPolicyType.SelectionChanged += _cbPolicyType_SelectionChanged;
		}

		public void Initialize(LossInfoControlPresenter presenter)
		{
			_presenter = presenter;
			// ShowWarning and ModelsFinishedLoading are assigned rather than added, replacing any
			// earlier handler; cleanup sets them back to null.
			_presenter.ShowWarning = new Action<string>(RadWindow.Alert);
			_presenter.YesNoQuestion += new YesNoQuestionDelegate(AskYesNoQuestion);
			_presenter.ModelsFinishedLoading = new Action(InitializeChildViews);
			_presenter.ShowFormSmartList += new Action<FormSLPresenter>(ShowFormSmartList);
			_presenter.Initialized();
			
			// Check if we can initialize now. This is the case when the data is read from the cached files.
			if (_presenter.ChildModelsCreated)
				InitializeChildViews();

			// DataContext is set last, so bindings first see the presenter after Initialized has
			// run and the child views may already be set up.
			DataContext = _presenter;
		} // end Initialize

        public override void CleanUpControl()
        {
            if (childViewsInitialized)
            {
				_typeOfLoss.CleanUpControl();
				_causeOfLoss.CleanUpControl();
            }

			_presenter.ShowWarning = null;
			// Removing a newly built delegate works because delegates for the same instance method
			// and target compare equal.
			_presenter.YesNoQuestion -= new YesNoQuestionDelegate(AskYesNoQuestion);
			_presenter.ModelsFinishedLoading = null;
			_presenter.ShowFormSmartList -= new Action<FormSLPresenter>(ShowFormSmartList);
			_inputClaimNumber.LostFocus -= OnClaimNoLostFocus;
			_inputPolicyNumber.LostFocus -= OnPolicyNoLostFocus;
			_inputCatCode.LostFocus -= OnCatCodeLostFocus;
			_inputDateFrom.LostFocus -= OnDateFromLeave;
			_inputDateFrom.CalendarClosed -= OnDropDownClosed;
			_inputDateFrom.CalendarOpened -= OnDropDownOpened;
			_inputAdjFileNum.LostFocus -= OnAdjusterFileNumberLostFocus;
			_cbPolicyType.SelectionChanged -= _cbPolicyType_SelectionChanged;

			base.CleanUpControl();
        } // end CleanUpControl

		#region Methods
		private void ShowFormSmartList(FormSLPresenter presenter)
		{ 
			// The dialog is modal and owned by this control, so this call blocks until the user
			// closes it.
			var formSmartList = new FormSLView();
			formSmartList.Initialize(presenter);
			formSmartList.SetOwner(this);
			formSmartList.ShowDialog();
		} // end ShowFormSmartList

		private void InitializeChildViews()
		{
			if (!childViewsInitialized)
			{
				childViewsInitialized = true;
				_typeOfLoss.Initialize(_presenter.TolPresenter);
				_causeOfLoss.Initialize(_presenter.ColPresenter);
				// Each date picker gets the current culture's language, so dates are formatted for
				// that culture.
				_inputDateFrom.Language = System.Windows.Markup.XmlLanguage.GetLanguage(Cultures.CurrentInfo.IetfLanguageTag);
				_inputDateTo.Language = System.Windows.Markup.XmlLanguage.GetLanguage(Cultures.CurrentInfo.IetfLanguageTag);
				_inputDateInitial.Language = System.Windows.Markup.XmlLanguage.GetLanguage(Cultures.CurrentInfo.IetfLanguageTag);
			}
		} // end InitializeChildViews
		#endregion

		/// <summary>
		/// Always focuses the claim number box and reports success; arg is ignored.
		/// </summary>
		public bool SetFocus(object arg)
		{
			_inputClaimNumber.Focus();
			return true;
		}

		#region Events

		private void OnClaimNoLostFocus(object sender, RoutedEventArgs e)
		{
			_presenter.ClaimNoLostFocus();
		} // end OnClaimNoLostFocus

		private void OnAdjusterFileNumberLostFocus(object sender, RoutedEventArgs e)
		{
			_presenter.AdjusterFileNumberLostFocus();
		} // end OnAdjusterFileNumberLostFocus

		private void OnCatCodeLostFocus(object sender, RoutedEventArgs e)
		{
			_presenter.CatCodeLostFocus();
		} // end OnCatCodeLostFocus

		private void OnPolicyNoLostFocus(object sender, RoutedEventArgs e)
		{
			_presenter.PolicyNoLostFocus();
		} // end OnPolicyNoLostFocus
		
		private void OnDropDownClosed(object sender, RoutedEventArgs e)
		{
			_dateFromDropDownOpen = false;
			// The flag is cleared first so the leave logic is not skipped; choosing a date from
			// the calendar therefore still reaches SetDateToAfterLeave.
			OnDateFromLeave(sender, e);
		} // end OnDropDownClosed

		private void OnDropDownOpened(object sender, RoutedEventArgs e)
		{
			_dateFromDropDownOpen = true;
		}// end OnDropDownOpened

		private void OnDateFromLeave(object sender, RoutedEventArgs e)
		{
			if (_dateFromDropDownOpen)
				return;

			_presenter.SetDateToAfterLeave();
		} // end OnDateFromLeave
		private void OnDeductibleLostFocus(object sender, RoutedEventArgs e)
		{
			// Runs the presenter's deductible command with a null parameter.
			_presenter.OnDeductibleLostFocus.Execute(null);
		} // end OnDeductibleLostFocus
		#endregion

		#region IRefresh
		/// <summary>
		/// Method to reread data, in case it has been changed from outside.
		/// </summary>
		public void Refresh()
		{
			_typeOfLoss.Refresh();
			_causeOfLoss.Refresh();
			_presenter.ReloadData();
		}
		#endregion

		private void _cbPolicyType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// A selection that differs from the presenter's SelectedPolicyType is set back to the
			// presenter's value. For example, if the presenter holds A and the user picks B, the
			// combo returns to A. A cleared selection or an item that is not a PolicyTypeItem is
			// left alone.
			var model = _cbPolicyType.SelectedItem as PolicyTypeItem;
			if(model!= null && model.Value != _presenter.SelectedPolicyType)
				_cbPolicyType.SelectedValue = _presenter.SelectedPolicyType;
		}
	}
}
