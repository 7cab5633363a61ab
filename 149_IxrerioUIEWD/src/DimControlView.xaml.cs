/*
 * Shows dimension data for a DimControlPresenter and opens the dialogs the presenter asks for.
 * Initialize sets DataContext, subscribes to the dimensioning-dialog and delete-sub-rooms events,
 * and calls Initialized. Only after that does it give the presenter's SlPresenter to the
 * _slDimensions subview. Loading the control refreshes the presenter's buttons.
 */
using System.Windows;

using Core.Sys;
using Core.UI;

using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;

using Ixrerio.MP.Proj.Presenter.Dim;
using Ixrerio.UI.Dim;
using Telerik.Windows.Controls;
using Ixrerio.UI.Global;
using static Core.MP.Model.MessageBoxModel;
using Core.UI.Extended;

namespace Ixrerio.UI.EWD
{
	// Interaction logic for DimControlView
	public partial class DimControlView : ControlBase, IViewControl<DimControlPresenter, DimControlModel>
	{
		#region Private Fields

		private DimControlPresenter _presenter;

		#endregion

		#region Constructors

		public DimControlView()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Methods

		public void Initialize([NotNull] DimControlPresenter presenter)
		{
			DataContext = _presenter = presenter;

			// Initialize handlers
			_presenter.ShowDimensioningDialog += ShowDimensioningDialog;
			_presenter.DeleteSubRoomsQuestion += _presenter_DeleteSubRoomsQuestion;

			presenter.Initialized();

			ConfigureSubViews();
		}

		#endregion

		#region Private Methods

		private void ConfigureSubViews()
		{
			_slDimensions.Initialize(_presenter.SlPresenter);
		}

		/// <summary>
		/// Relays the presenter's question as a yes/no box owned by this view; the presenter's
		/// callback receives the answer.
		/// </summary>
		private void _presenter_DeleteSubRoomsQuestion(string message, MessageBoxDialogClosed messageBoxDialogClosed)
		{
			MessageBoxNew.YesNoQuestion(this, message, messageBoxDialogClosed);
		}

		#endregion

		#region Event Handlers

		private void DimControlLoad(object sender, RoutedEventArgs e)
		{
			// The null-conditional covers a Loaded event that arrives before Initialize has set
			// the presenter.
			_presenter?.UpdateButtons();
		}

		private void ControlBase_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
		}

		private void ShowDimensioningDialog(BaseDimensionFormPresenter baseDimensionFormPresenter)
		{
			var baseDimensionFormView = new BaseDimensionFormView();
			baseDimensionFormView.SetOwner(this);
			baseDimensionFormView.Initialize(baseDimensionFormPresenter);
			// Subscribed before ShowDialog so the presenter is told when the modal dialog closes.
			baseDimensionFormView.Closed += _presenter.AddEditClosed;
			baseDimensionFormView.ShowDialog();
		}

		#endregion
	}
}
