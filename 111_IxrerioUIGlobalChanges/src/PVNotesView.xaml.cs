/*
 * Post-wizard dialog for the notes change, plus a converter that turns a note model into its own
 * PVNoteView. During initialization the dialog wires the navigation control and the presenter's
 * ShowMessage event, then lets PVDialogBase finish setup. The converter lets XAML bind PVNoteModel
 * items as ready-made views.
 */
using Core.MP.Model;
namespace Ixrerio.UI.GlobalChanges
{
	using System;
	using System.Windows;

	using Core.Sys;
	using Core.UI;

	using Ixrerio.MP.GlobalChanges.Presenter;
	using Ixrerio.UI.Proj;
	using Ixrerio.Data.Res;
	using Ixrerio.MP.GlobalChanges.Model;


	public partial class PVNotesView : PVDialogBase
	{
		#region constructors

		public PVNotesView()
			: base() {
			this.InitializeComponent();

			// Width and height follow the content rather than a fixed window size.
			this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
		}


		#endregion


		#region event handlers

		protected override void OnPVDialogLoaded() {
			bool isPV = this._presenter.IsPV;
		}


		/// <summary>
		/// The navigation control receives the presenter's PVNavigationPresenter. Each ShowMessage
		/// from the presenter appears as an info box owned by this window.
		/// </summary>
		protected override void OnInitialize(PVBasePresenter presenter) {
			this._pvNavigation.Initialize(presenter.PVNavigationPresenter);

			this._presenter.ShowMessage += (msg) => {
				MessageBoxNew.Info(this, msg);
			};

			base.OnInitialize(presenter);
		}

		#endregion
	}


	/// <summary>
	/// Each conversion builds a new presenter and view, so every note model gets its own
	/// PVNoteView.
	/// </summary>
	public class PVNoteViewConverter : System.Windows.Data.IValueConverter
	{
		[CanBeNull]
		public object Convert([NotNull]object value, [NotNull]Type targetType, [NotNull]object parameter, [NotNull]System.Globalization.CultureInfo culture) {
			PVNoteModel m = (PVNoteModel)value;
			// A null value casts to a null model without error and yields null.
			if (value != null) {
				var pres = new PVNotePresenter(m);
				var view = new PVNoteView();
				view.Initialize(pres);
				return view;
			}

			return null;
		}


		[CanBeNull]
		public object ConvertBack([NotNull]object value, [NotNull]Type targetType, [NotNull]object parameter, [NotNull]System.Globalization.CultureInfo culture) {
			PVNoteView view = (PVNoteView)value;
			if (view != null)
				return null;

			return null;
		}
	}

}
