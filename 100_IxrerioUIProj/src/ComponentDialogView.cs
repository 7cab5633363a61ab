/*
 * Connects a component dialog to ComponentDialogPresenter: a smart list and two calc boxes get
 * sub-presenters, info messages are shown, and the whole window turns off while input is not
 * allowed. Initialization and the WPF Loaded event can arrive in either order, and the _loaded
 * flag makes ViewLoaded reach the presenter in both orders.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;

#endregion

namespace Ixrerio.UI.Proj
{
	/// <summary>
	/// Interaction logic for ComponentDialogView.xaml
	/// </summary>
	public partial class ComponentDialogView : ComponentDialogViewWrapper
	{
		public ComponentDialogView()
		{
			this.InitializeComponent();
			this.Loaded += OnLoad;
		}

		protected override void OnInitialize(ComponentDialogPresenter presenter)
		{
			presenter.AllowUserInput += AllowUserInputChanged;
			presenter.ShowInfo += ShowInfo;
			this._smartList.Initialize(presenter.ComponentSLPresenter);
			this._laborOverheadCalcBox.Initialize(presenter.LaborOverheadCalcBoxPresenter);
			this._compCostsCalcBox.Initialize(presenter.CmpCostsCalcBoxPresenter);

			base.OnInitialize(presenter);

			// If Loaded fired before the presenter was set, OnLoad is run again here so ViewLoaded
			// is not missed.
			if (_loaded) OnLoad(null, null);

			// OK also acts as the Esc button whenever OkIsCancel on the DataContext is true.
			this._okBtn.SetBinding(System.Windows.Controls.Button.IsCancelProperty, new Binding("OkIsCancel"));
			this._okBtn.IsDefault = true;
		}

		private bool _loaded;

		private void OnLoad(object sender, EventArgs e)
		{
			this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
			this._loaded = true;
			if (null != this._presenter) this._presenter.ViewLoaded();
		}

		private void ShowInfo(string info,
			MessageBoxModel.MessageBoxDialogClosed onComplete)
		{
			MessageBoxNew.Info(this, info, onComplete);
		}

		private void AllowUserInputChanged(bool allowed)
		{
			// Disabling the whole window, together with the wait cursor, blocks input while the
			// presenter works.
			if (allowed)
			{
				this.Cursor = Cursors.Arrow;
				this.IsEnabled = true;
			}
			else
			{
				this.Cursor = Cursors.Wait;
				this.IsEnabled = false;
			}
		}
	}
}
