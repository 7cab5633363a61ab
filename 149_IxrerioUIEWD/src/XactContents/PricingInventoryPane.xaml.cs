/*
 * Code-behind for the pricing inventory pane. Initialize hands the view model callbacks for
 * scrolling and warnings and subscribes to its requests to open the notes, feature-comparison and
 * item-definition dialogs. It also registers for go-to messages on the estimate's messenger and
 * adds a grid mouse handler. CleanUpControl removes the messenger, mouse and dialog subscriptions.
 * CleanUpControl and the scroll code read _viewModel without a null check, so Initialize must run
 * first. A nested provider maps keyboard shortcuts to view model commands.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Model.XactContents.Search;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.EWD.XactContents.ItemComparison;
using Ixrerio.UI.EWD.XactContents.InventoryGrid;
using Ixrerio.UI.Proj;
using Application = System.Windows.Application;

namespace Ixrerio.UI.EWD.XactContents
{
	/// <summary>
	/// Interaction logic for PricingInventoryPane.xaml
	/// </summary>
	public partial class PricingInventoryPane
	{
		/// <summary>The viewmodel used by this form </summary>
		private PricingInventoryViewModel _viewModel;

		/// <summary>
		/// Kept in a field so RemoveHandler receives the same delegate instance that AddHandler
		/// registered.
		/// </summary>
		private MouseButtonEventHandler _leftMouseButtonHandler;

		/// <summary>Gets or sets a value indicating whether the user is currently viewing this control</summary>
		public bool IsCurrentlyVisible { get; set; }

		/// <summary>Initializes a new instance of the <see cref="PricingInventoryPane"/> class</summary>
		public PricingInventoryPane()
		{
			InitializeComponent();
		}

		/// <summary>Initializes this user control given the viewmodel to work with</summary>
		/// <param name="vm">The view model</param>
		public void Initialize(PricingInventoryViewModel vm)
		{
			_viewModel = vm;
			_viewModel.ScrollIntoView = ScrollSelectedItemIntoView;
			_viewModel.Warning = ShowWarning;

			DataContext = _viewModel;
			InventoryGrid.KeyboardCommandProvider = new PricingInventoryPaneKeyboardCommandProvider(InventoryGrid, _viewModel);

			ScrollSelectedItemIntoView();

			var messenger = EstimateMessenger.GetMessenger(_viewModel.EdPl.ED);
			messenger.Register<GoToEnterPressedMessage>(this, HandleGoToEnterPressedMessage);
			_leftMouseButtonHandler = LeftMouseDown;
			// Passing true makes the handler run even when a grid cell has already marked the
			// click handled, so double-clicks still reach LeftMouseDown.
			InventoryGrid.AddHandler(MouseLeftButtonDownEvent, _leftMouseButtonHandler, true);

			_viewModel.ShowLineItemAttachments += ShowNotesDialog;
			_viewModel.ShowFeatureComparisonForm += ShowFeatureComparisonForm;
			_viewModel.ShowItemDefinitionFeatureForm += OpenItemDefGraphicForm;
		}
		
		private void LeftMouseDown(object sender, MouseButtonEventArgs e)
		{
			var source = e.OriginalSource as FrameworkElement;
			if (source != null)
			{
				var gridCell = source.ParentOfType<GridViewCell>();
				// Only a double-click inside the column whose UniqueName is _pricingNotesColumn
				// opens the notes editor, so the name must match the column defined in the markup.
				if (e.ClickCount == 2 && gridCell != null && gridCell.Column.UniqueName == "_pricingNotesColumn")
				{
					// get grid row
					var gridRow = ((GridViewRow)gridCell.ParentRow).DataContext as InventoryGridRow;
					// create presenter
					var notesPresenter = new NotesEditorPresenter(new Ixrerio.MP.EWD.Model.NotesEditorModel(
						gridRow.LineItemData, gridRow.TransferItem.RefItemID, gridRow.NotesCollection, true, -1), Dispatcher);
					// The presenter is built from the clicked row's line item, its transfer item's
					// reference id and its notes collection.
					ShowNotesDialog(notesPresenter);
				}
			}
		}

		private void ShowFeatureComparisonForm([NotNull]ItemFeatureComparisonViewModel viewModel)
		{
			// BeginInvoke defers opening the modal dialog until the current dispatcher work has
			// finished. The pane's view model is given to the comparison view model as its
			// selected-item provider.
			Dispatcher.BeginInvoke((Action)(() =>
			{
				viewModel.SelectedItemProvider = _viewModel;

				var itemFeatureComparison = new ItemFeatureComparison();
				itemFeatureComparison.Initialize(viewModel);
				itemFeatureComparison.SetOwnerControl(this);
				itemFeatureComparison.ShowDialog();
			}));
		}

		private void ShowNotesDialog(NotesEditorPresenter presenter)
		{
			var notesEditorView = new NotesEditorView();
			notesEditorView.Initialize(presenter);
			notesEditorView.SetOwnerControl(this);
			notesEditorView.ShowDialog();
		}

		private void OpenItemDefGraphicForm(ItemDefGraphicFormPresenter presenter)
		{
			var graphicForm = new ItemDefGraphicFormView();
			graphicForm.SetOwner(this);
			graphicForm.Initialize(presenter);

			// The form is shown only if the presenter reports itself ready after Initialize.
			// Otherwise the created window is never displayed.
			if (presenter.InitializedAndReadyToOpen)
			{
				graphicForm.ShowDialog();
			}
		}

		/// <summary>Forces the control to clean up</summary>
		public override void CleanUpControl()
		{
			// Uses the same estimate messenger as Initialize, so the registration made there is
			// the one removed.
			var messenger = EstimateMessenger.GetMessenger(_viewModel.EdPl.ED);
			messenger.Unregister<GoToEnterPressedMessage>(this, HandleGoToEnterPressedMessage);
			InventoryGrid.RemoveHandler(MouseLeftButtonDownEvent, _leftMouseButtonHandler);

			_viewModel.ShowLineItemAttachments -= ShowNotesDialog;
			_viewModel.ShowFeatureComparisonForm -= ShowFeatureComparisonForm;
			_viewModel.ShowItemDefinitionFeatureForm -= OpenItemDefGraphicForm;
			base.CleanUpControl();
		}

		private void ScrollSelectedItemIntoView()
		{
			// With a selected item, the grid scrolls to it. It takes focus only when the host
			// window is active, so an inactive window does not grab focus. With nothing selected,
			// it scrolls to the first row.
			if (_viewModel.SelectedItem != null)
			{
				InventoryGrid.ScrollIntoViewAsync(_viewModel.SelectedItem, null);
				var window = Window.GetWindow(this);
				if (window != null && window.IsActive)
				{
					InventoryGrid.Focus();
				}
			}
			else
			{
				InventoryGrid.ScrollIndexIntoViewAsync(0, null);
			}
		}

		private void HandleGoToEnterPressedMessage(GoToEnterPressedMessage message)
		{
			// The messenger is per estimate, so several panes may receive the message. The
			// IsCurrentlyVisible flag limits focusing to the pane being viewed.
			if (IsCurrentlyVisible)
			{
				InventoryGrid.Focus();
			}
		}

		private void ShowWarning(string warning)
		{
			// The warning box is owned by the nearest Xm8Docking ancestor of this control's
			// parent.
			MessageBoxNew.Warning(Parent.ParentOfType<Xm8Docking>(), warning, null);
		}

		private void RadContextMenu_Opened(object sender, RoutedEventArgs e)
		{
			var contextMenu = (RadContextMenu)sender;
			var row = contextMenu.GetClickedElement<GridViewRow>();

			if (row != null)
			{
				// Selecting the right-clicked row first means RefreshCommands evaluates command
				// state against that row, not the earlier selection.
				row.IsSelected = true;
			}

			_viewModel.RefreshCommands();
		}

		private void InventoryGrid_SelectionChanging(object sender, SelectionChangingEventArgs e)
		{
			// Clear the grid's sort descriptors when the user changes the selection
			EstimateMessenger.GetMessenger(_viewModel.EdPl.ED).Send(new Ixrerio.MP.EWD.Model.Messages.ClearSortDescriptorsMessage());
		}
	}

	/// <summary>
	/// Maps grid key presses to pricing view model commands. Keys it does not handle go to the
	/// default grid provider.
	/// </summary>
	public class PricingInventoryPaneKeyboardCommandProvider : DefaultKeyboardCommandProvider
	{
		public PricingInventoryPaneKeyboardCommandProvider([NotNull]GridViewDataControl grid,
			[NotNull]PricingInventoryViewModel viewModel)
			:
				base(grid)
		{
			_viewModel = viewModel;
		}

		public override System.Collections.Generic.IEnumerable<ICommand> ProvideCommandsForKey(Key key)
		{
			var commands = new System.Collections.Generic.List<ICommand>();

			// With the shortcut modifier held, B, U, H and G map to Bold, Underline, SkipPricing
			// and GoToLineNumberCommand.
			if (KeyboardModifiers.IsShortcutKeyDown)
			{
				switch (key)
				{
					case Key.B:
						commands.Add(_viewModel.Bold);
						break;

					case Key.U:
						commands.Add(_viewModel.Underline);
						break;

					case Key.H:
						commands.Add(_viewModel.SkipPricing);
						break;

					case Key.G:
						commands.Add(_viewModel.GoToLineNumberCommand);
						break;
				}
			}
			else if (KeyboardModifiers.Modifiers.HasFlag(ModifierKeys.None))
			{
				switch (key)
				{
					// Returning the empty list skips the base provider, so Delete produces no grid
					// command.
					case Key.Delete:
						return commands;

					case Key.F9:
						commands.Add(_viewModel.LineItemAttachments);
						break;
				}
			}

			// A matched key returns only its own command. An unmatched key, or a shortcut
			// combination not listed above, falls through to the default provider.
			if (commands.Count != 0)
			{
				return commands;
			}

			return base.ProvideCommandsForKey(key);
		}

		[NotNull]
		private readonly PricingInventoryViewModel _viewModel;
	}
}
