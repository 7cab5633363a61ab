/*
 * Notes panel for global changes, bound to its presenter. Initialize also gives the embedded
 * _addNotePane control the presenter's AddNotesPanePresenter, so note entry runs through that
 * sub-presenter.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using System.Windows;

	using Core.Sys;
	using Core.UI;

	using Ixrerio.MP.GlobalChanges.Model;
	using Ixrerio.MP.GlobalChanges.Presenter;



	public partial class NotesView : ControlBase, IViewControl<NotesPresenter, NotesModel>
	{
		public NotesView()
			: base() {
			this.InitializeComponent();
		}


		public void Initialize(NotesPresenter presenter) {
			this.DataContext = presenter;
			this._addNotePane.Initialize(presenter.AddNotesPanePresenter);
		}
	}
}
