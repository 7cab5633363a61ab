using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using SLFlags = Core.MP.Model.SmartListModel.SLFlags;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
	public class PriceNoteSmartListViewWrapper : WindowBase<PriceNoteListPresenter, PriceNoteListModel>
	{
	}

	/// <summary>
	/// Interaction logic for PriceNoteSmartListView.xaml
	/// </summary>
	public partial class PriceNoteSmartListView : PriceNoteSmartListViewWrapper
	{
		public PriceNoteSmartListView()
		{
			InitializeComponent();

			SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
		}

		protected override void OnInitialize(PriceNoteListPresenter presenter)
		{
			// _presenter is assigned here because InitEvents runs before base.OnInitialize, which
			// would otherwise be the one to set it.
			_presenter = presenter;
			InitEvents();

			// The smart list has to be bound to SlPresenter before Initialized() is called, so
			// that anything the presenter loads has a control to land in.
			_smartList.Initialize(_presenter.SlPresenter);
			_presenter.Initialized();

			// Complete the smart list initializations in the base class.
			base.OnInitialize(presenter);
		}

		private void InitEvents()
		{
			if (_presenter != null)
				_presenter.EventShowAddEdit += ShowAddEdit;
		}

		/// <summary>
		/// Inits and calls ShowDialog for the PriceNoteFormView.
		/// </summary>
		/// <param name="addEditPresenter">The presenter class for the add/edit modal.</param>
		private void ShowAddEdit(PriceNoteFormPresenter addEditPresenter)
		{
			// A new form is built for each add or edit; it is owned by this list, so the list
			// stays blocked until the form closes.
			PriceNoteFormView view = new PriceNoteFormView();
			view.Initialize(addEditPresenter);
			view.SetOwnerControl(this);
			view.ShowDialog();
		}

		#region Launch Dialog

		/// <summary>
		/// Shows this view in a modal dialog.
		/// </summary>
		/// <param name="viewOnly">Whether to show only a View button instead of Edit and Remove.</param>
		/// <param name="owner">Owner window.</param>
		/// <param name="priceNoteList">The price note list to show.</param>
		public static void LaunchPriceNoteSmartList(bool viewOnly, string note, [NotNull] IXm8State xm8State,
			[NotNull] System.Windows.Forms.IWin32Window owner, [NotNull] ref IProfileLists priceNoteList, [NotNull] Presenter<PriceNoteListModel>.ClosedAction closedAction)
		{
			// With no flags the list allows edit and remove; view-only mode turns both off and
			// also hides the selected row at the top.
			SLFlags flags = 0;
			if (viewOnly)
				flags |= SLFlags.SL_NO_EDIT | SLFlags.SL_NO_DELETE | SLFlags.HideSelectedTop;

			var pres = new PriceNoteListPresenter(new PriceNoteListModel(priceNoteList) { Flags = flags });
			// closedAction is attached before ShowDialog, so the caller learns of the close while
			// the modal call is still blocking.
			pres.WindowClosedEvent += closedAction;

			PriceNoteSmartListView view = new PriceNoteSmartListView();
			view.Initialize(pres);
			view.SetOwner(owner);
			view.ShowDialog();
		}
		#endregion Launch Dialog

	}
}
