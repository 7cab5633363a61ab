/*
 * Code-behind for the unit-price edit control, a passive view that passes user input to its
 * presenter and reacts to what the presenter raises. Initialize makes the presenter the
 * DataContext, hands child presenters to the two price sub-views, subscribes to the presenter's
 * events and then calls Initialized. Presenter events open modal dialogs owned by this control,
 * show a warning or focus the note editor. Property-change notifications are mirrored onto groups
 * of radio buttons, and the radio buttons' Checked handlers write the chosen option back.
 * CleanUpControl detaches each handler that Initialize attached and cleans up the presenter.
 */
using System.ComponentModel;
using System.Windows;
using Core.MP.Presenter;
using Core.Sys;
using Core.UI;
using Core.Sys.MVVM;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Proj;
using Key = System.Windows.Input.Key;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace Ixrerio.UI.EWD
{
	public partial class UnitPriceEditControlView : ControlBase, IViewControl<UnitPriceEditControlPresenter, UnitPriceControlModel>
	{
		/// <summary>
		/// Set only by Initialize when it receives a non-null presenter, and null until then.
		/// </summary>
		UnitPriceEditControlPresenter _presenter;

		#region INITS

		public UnitPriceEditControlView()
		{
			InitializeComponent();
		}

		public void Initialize([CanBeNull]UnitPriceEditControlPresenter presenter)
		{
			// A null presenter is ignored, so the control stays without DataContext, sub-view
			// presenters or event subscriptions.
			if (presenter != null)
			{
				_presenter = presenter;
				DataContext = _presenter;
				// Sub-views and event handlers are wired before Initialized runs, so anything the
				// presenter raises or changes from Initialized already reaches this view.
				AttachSubViews();
				AttachPresenterEvents();
				_presenter.Initialized();
			}
		}

		void AttachSubViews()
		{
			_secondaryActPrice.Initialize(_presenter.SecondaryActPricePresenter);
			_activityPrice.Initialize(_presenter.ActivityPricePresenter);
		}

		void AttachPresenterEvents()
		{
			_presenter.ShowItemActivity += ShowItemActivity;
			_presenter.ShowPriceNoteList += ShowPriceNoteList;
			_presenter.ShowMessageBox += ShowMessageBox;
			_presenter.ShowTradeSmartList += ShowTradeSmartList;
			_presenter.ShowWarning += ShowWarning;
			_presenter.FocusNote += FocusNote;
			_presenter.PropertyChanged += PropertyChangedListener;
		}

		#endregion

		/// <summary>
		/// Maps a presenter property name to the radio-button group that shows it; any other name
		/// is ignored.
		/// </summary>
		void PropertyChangedListener([CanBeNull]object s, [NotNull]PropertyChangedEventArgs e)
		{
			string p = e.PropertyName;
			switch (p)
			{
				case "IsTaxed":
					ChangeIsTaxed();
					break;
				case "IsCreditItem":
					ChangeLineOrCredit();
					break;
				case "WorkPerformedBy":
					ChangeWorkPerformedBy();
					break;
				case "OPRadioChecked":
					ChangeUseOverheadAndProfit();
					break;
				// An empty property name means all properties changed under the
				// INotifyPropertyChanged convention, so every radio group is refreshed.
				case "":
					ChangeUseOverheadAndProfit();
					ChangeIsTaxed();
					ChangeLineOrCredit();
					ChangeWorkPerformedBy();
					break;
			}
		}

		/// <summary>
		/// Both buttons are set from one presenter value, so exactly one of the pair ends up
		/// checked.
		/// </summary>
		void ChangeUseOverheadAndProfit()
		{
			bool opOn = _presenter.OPRadioChecked;
			_opRB.IsChecked = opOn;
			_noOpRB.IsChecked = !opOn;
		}

		void ChangeLineOrCredit()
		{
			_creditRB.IsChecked = _presenter.IsCreditItem;
			_lineItemRB.IsChecked = !_presenter.IsCreditItem;
		}

		void ChangeIsTaxed()
		{
			_taxableRB.IsChecked = _presenter.IsTaxed;
			_exemptRB.IsChecked = !_presenter.IsTaxed;
		}

		void ChangeWorkPerformedBy()
		{
			// Checks only the button that matches the presenter's value; a value outside these
			// three leaves all three unchecked.
			WorkPerformType workType = _presenter.WorkPerformedBy;
			_contractorRB.IsChecked = (workType == WorkPerformType.Contractor);
			_subContractorRB.IsChecked = (workType == WorkPerformType.SubContractor);
			_homeownerRB.IsChecked = (workType == WorkPerformType.Homeowner);
		}

		void ShowPriceNoteList([NotNull]PriceNoteListPresenter plPresenter)
		{
			PriceNoteSmartListView smartList = new PriceNoteSmartListView();
			smartList.Initialize(plPresenter);
			smartList.SetOwnerControl(this);
			smartList.ShowDialog();
		}

		void ShowMessageBox([NotNull]MessageBoxPresenter mbPresenter)
		{
			MessageBoxDialog msgBox = new MessageBoxDialog();
			msgBox.Initialize(mbPresenter);
			msgBox.SetOwnerControl(this);
			msgBox.ShowDialog();
		}

		void ShowTradeSmartList([NotNull]ComponentSelectPresenter csPresenter)
		{
			ComponentSelectView cView = new ComponentSelectView();
			cView.Initialize(csPresenter);
			cView.SetOwnerControl(this);
			cView.ShowDialog();
		}

		void ShowWarning([NotNull]string warning)
		{
			MessageBoxNew.Warning(this, warning, null);
		}

		void FocusNote(bool selectAll)
		{
			_noteSmartEditor.Focus();
		}

		void ShowItemActivity([NotNull]ItemActivityPresenter iaPresenter)
		{
			var window = new ItemActivityView();
			window.SetOwnerControl(this);
			window.Initialize(iaPresenter);
			window.ShowDialog();
		}

		void _secondaryActPriceInfoBtn_Click([CanBeNull]object sender, [CanBeNull]RoutedEventArgs e)
		{
			_presenter.SecondaryActPriceInfoPressed();
		}

		void _activityPriceInfoBtn_Click([CanBeNull]object sender, [CanBeNull]RoutedEventArgs e)
		{
			_presenter.ActivityPriceInfoPressed();
		}

		void _linkClearNote_LinkClicked([CanBeNull]object sender, [CanBeNull]RoutedEventArgs e)
		{
			_presenter.ClearNoteLinkPressed();
		}

		/// <summary>
		/// Return and Escape both call SubmitChangesAndClose when the key is released.
		/// </summary>
		void ControlBase_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.Escape)
				_presenter.SubmitChangesAndClose();
		}

		/// <summary>
		/// One Checked handler serves both overhead-and-profit buttons, and the sender's identity
		/// decides the value; for example, checking _noOpRB stores false.
		/// </summary>
		void UseOverheadandProfitChanged([NotNull]object sender, [CanBeNull]RoutedEventArgs e)
		{
			_presenter.OPRadioChecked = ReferenceEquals(sender, _opRB);
		}

		void IsCreditCheckChanged([NotNull]object sender, [CanBeNull]RoutedEventArgs e)
		{
			var isCredit = ReferenceEquals(sender, _creditRB);
			_presenter.IsCreditItem = isCredit;
		}

		void IsTaxableCheckChanged([NotNull]object sender, [CanBeNull]RoutedEventArgs e)
		{
			_presenter.IsTaxed = ReferenceEquals(sender, _taxableRB);
		}

		/// <summary>
		/// Any sender other than the contractor or homeowner button counts as the subcontractor
		/// button.
		/// </summary>
		void WorkPerformedByCheckChanged([NotNull]object sender, [CanBeNull]RoutedEventArgs e)
		{
			if (ReferenceEquals(_contractorRB, sender))
				_presenter.WorkPerformedBy = WorkPerformType.Contractor;
			else if (ReferenceEquals(_homeownerRB, sender))
				_presenter.WorkPerformedBy = WorkPerformType.Homeowner;
			else
				_presenter.WorkPerformedBy = WorkPerformType.SubContractor;
		}

		/// <summary>
		/// Removes the same seven subscriptions Initialize added, so the presenter no longer calls
		/// back into this control, then calls the presenter's Cleanup. This is skipped when no
		/// presenter was set, but base.CleanUpControl always runs.
		/// </summary>
		public override void CleanUpControl()
		{
			if (_presenter != null)
			{
				_presenter.ShowItemActivity -= ShowItemActivity;
				_presenter.ShowPriceNoteList -= ShowPriceNoteList;
				_presenter.ShowMessageBox -= ShowMessageBox;
				_presenter.ShowTradeSmartList -= ShowTradeSmartList;
				_presenter.ShowWarning -= ShowWarning;
				_presenter.FocusNote -= FocusNote;
				_presenter.PropertyChanged -= PropertyChangedListener;
				_presenter.Cleanup();
			}
			base.CleanUpControl();
		}

	}
}
