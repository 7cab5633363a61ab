/*
 * Hosts the type-of-loss editor control. Initialize stores the presenter, subscribes to its
 * smart-list request, binds the layout root and tells the presenter it is ready; CleanUpControl
 * removes the subscription and cleans up the presenter. On request a modal TypeOfLossSLView opens
 * over this control. Key presses become single characters passed to the presenter.
 */
using System.Windows.Input;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;

namespace Ixrerio.UI.CovLoss
{
	/// <summary>
	/// Interaction logic for TOLControlView.xaml
	/// </summary>
	public partial class TOLControlView : ControlBase, IViewControl<TOLControlPresenter, ITypeOfLossControlModel>, IInspectionView, IRefresh
	{
		private TOLControlPresenter _presenter;

		public TOLControlView()
		{
			InitializeComponent();
		}

		#region IViewControl<TOLControlPresenter,ITypeOfLossControlModel> Members

		public void Initialize(TOLControlPresenter presenter)
		{
			_presenter = presenter;
			// A null presenter leaves the control unbound and unsubscribed.
			if (_presenter == null) return;

			_presenter.ShowTypeOfLossSmartList += ShowTypeOfLossSmartList;

			this._layoutRoot.DataContext = _presenter;
			_presenter.Initialized();
		}

		private void ShowTypeOfLossSmartList(TypeOfLossSLPresenter presenter)
		{
			this._smartEditor.IsDropDownOpen = false;	// close a popup
			var wnd = (new TypeOfLossSLView());
			wnd.Initialize(presenter);
			wnd.SetOwner(this);
			wnd.ShowDialog();
		}

		public override void CleanUpControl()
		{
			if (_presenter != null)
			{
				_presenter.ShowTypeOfLossSmartList -= ShowTypeOfLossSmartList;
				_presenter.CleanupPresenter();
			}
		}

		#endregion

		#region IInspectionView Members

		public bool SetFocus(object arg)
		{
			return this._smartEditor.Focus();
		}

		#endregion

		#region IRefresh Members

		public void Refresh()
		{
			this._presenter.ReloadData();
		}

		#endregion

		private void SelectTOL(object sender, KeyEventArgs e)
		{
			// For example, Key.B gives "B" and passes as 'B', and Key.Space becomes " ". "Enter"
			// or "D1" are longer than one character and are ignored.
			string keyStr = e.Key.ToString();
			keyStr = keyStr == "Space" ? " " : keyStr;
			if ( keyStr.Length == 1)
			{
				_presenter.SelectNextTOL(keyStr[0]);
			}
		}

	}
}
