using System;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel;
using Telerik.Windows.Controls.GridView;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// ViewWrapper of RoomMappingView
	/// </summary>
	public class RoomMappingViewDialogWrapper : WindowBaseVM<ViewModelBaseEventArgs, RoomMappingViewModel>
	{
	}

	/// <summary>
	/// Interaction logic for RoomMappingView.xaml
	/// </summary>
	public partial class RoomMappingView
	{
		/// <summary> Row that had the left mouse button clicked. </summary>
		GridViewRow _btnDownRow;

		public Action OnWindowClose;

		#region Constructor & Related Methods

		/// <summary> Constructor </summary>
		public RoomMappingView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Adds a MouseLeftButtonDown and/or MouseLeftButtonUp handler to each GridViewRow as it loads.
		/// </summary>
		/// <param name="sender">The grid where the row is loaded.</param>
		/// <param name="e">RowLoadedEventArgs object that will have a reference to the row.</param>
		private void GridRowLoaded([NotNull] object sender, [NotNull] RowLoadedEventArgs e)
		{
			bool isImportGrid = sender == _importTree;
			GridViewRow row = e.Row as GridViewRow;

			if( row == null )
			{
				return;
			}

			// Passing true for handledEventsToo makes the handlers run even when the grid has
			// already handled the mouse events, which grid rows normally do for selection.
			row.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnRowLeftButtonDown), true);
			// Both trees share this handler; the sender decides whether a release is routed to the
			// import or the existing-room click.
			row.AddHandler(MouseLeftButtonUpEvent, isImportGrid ? new MouseButtonEventHandler(ImportRowClicked) : new MouseButtonEventHandler(ExistingRowClicked), true);
		}

		/// <summary>
		/// Called when a newly loaded GridViewRow has the left mouse button clicked.
		/// </summary>
		/// <param name="sender">A GridViewRow that has the left mouse button clicked.</param>
		/// <param name="e">The e.</param>
		private void OnRowLeftButtonDown([NotNull] object sender, [NotNull] MouseButtonEventArgs e)
		{
			// Remembers where the press began, so the release can be matched against it to
			// recognise a full click.
			_btnDownRow = sender as GridViewRow;
		}

		/// <summary>
		/// Method called when a row is clicked in the import grid.
		/// </summary>
		/// <param name="e">MouseButtonEventArgs which indicates which row was clicked.</param>
		/// <param name="sender">Row clicked.</param>
		private void ImportRowClicked([NotNull] object sender, [NotNull] MouseButtonEventArgs e)
		{
			if (SenderIsRowWithMouseDown(sender))
			{
				_viewModel.ImportRowClicked();
			}
		}

		/// <summary>
		/// Method called when a row is clicked in the existing estimate grid.
		/// </summary>
		/// <param name="sender">Row clicked.</param>
		private void ExistingRowClicked([NotNull] object sender, [NotNull] MouseButtonEventArgs e)
		{
			if (SenderIsRowWithMouseDown(sender))
			{
				_viewModel.ExistingRowClicked();
			}
		}

		/// <summary>
		/// Tests whether the row was the one on which the mouse was clicked.
		/// </summary>
		/// <param name="sender">The sender.</param>
		private bool SenderIsRowWithMouseDown([NotNull] object sender)
		{
			GridViewRow row = sender as GridViewRow;

			// A release counts as a click only when press and release land on the same row, so
			// dragging from one row to another does nothing. The last pressed row is not cleared
			// here, and the press handler is shared by both trees.
			if( row != null && row == _btnDownRow )
			{
				//if the mouse down and up are on the same row, the full click was registered - mouse pointer hasn't left the row.
				return true;
			}

			return false;
		}
		
		public override void OnInitialize(RoomMappingViewModel viewModel)
		{
			base.OnInitialize(viewModel);
			// Subscribes after the base initialization, which is where _viewModel is assigned.
			_viewModel.ShowPreviousMappings += ShowPreviousMappings;
		}

		/// <summary>
		/// Unsubscribes first so the view model stops calling into a closed window.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			_viewModel.ShowPreviousMappings -= ShowPreviousMappings;
			// The callback runs at most once and is cleared afterwards, so it holds no references
			// after the window closes.
			if (OnWindowClose != null)
			{
				OnWindowClose();
				OnWindowClose = null;
			}

			base.OnClosed(e);
		}

		private void ShowPreviousMappings(string text)
		{
			var winPrevMappings = new PrintableTextDialog();
			winPrevMappings.SetText(text);
			winPrevMappings.Owner = this;
			// Show, not ShowDialog: the mapping dialog stays usable while the previous mappings
			// are on screen, and Owner makes the text window close and minimise with it.
			winPrevMappings.Show();
		}

		#endregion Constructor & Related Methods
	}
}
