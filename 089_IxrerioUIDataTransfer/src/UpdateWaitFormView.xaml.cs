/*
 * A wait dialog sized to its content; both ShowDialog overloads start the presenter's refresh
 * timer before the modal show.
 */
using Ixrerio.MP.DataTransfer.Presenter;

namespace Ixrerio.UI.DataTransfer
{
	#region Enums & Structs

	#endregion

	public partial class UpdateWaitFormView : UpdateWaitFormViewWrapper
	{
		public UpdateWaitFormView()
		{
			this.InitializeComponent();
			this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
		}

		/// <summary>
		/// The timer is started first because a modal ShowDialog blocks until the window closes, so
		/// it must already be running while the dialog is up.
		/// </summary>
		public bool? ShowDialog([Core.Sys.NotNull] UpdateWaitFormPresenter presenter)
		{
			presenter.TimerRefresh.Start();
			return base.ShowDialog(presenter);
		}

		/// <summary>
		/// This overload uses the stored _presenter and calls Window.ShowDialog directly through
		/// the cast, not the wrapper's presenter overload.
		/// </summary>
		public bool? ShowDialog()
		{
			this._presenter.TimerRefresh.Start();
			return ((System.Windows.Window)this).ShowDialog();
		}
	}
}
