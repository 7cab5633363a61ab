using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Core.MP.Presenter.UI;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;


namespace Core.UI
{
	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public class ProgressFormView : ProgressViewWrapper, System.Windows.Markup.IComponentConnector
	{
		public delegate void CancelClick();

		CancelClick Cancel;

		internal TextBlock _activityDescLbl;

		internal Telerik.Windows.Controls.RadProgressBar _progressBar;

		internal Telerik.Windows.Controls.RadButton _btnCancel;

		private bool _contentLoaded;

		
		public ProgressFormView()
		{
			InitializeComponent();
			SizeToContent = SizeToContent.WidthAndHeight;
			Cancel = null;
			LayoutForm();
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (_viewModel.ShouldBeClosed)
			{
				this.Close();
			}
		}

		public void ProgressFormClose()
		{
			this.Close();
		}

		private void LayoutForm()
		{
			if (Cancel != null)
			{
				_btnCancel.Visibility = Visibility.Visible;
			}
			else
			{
				_btnCancel.Visibility = Visibility.Collapsed;
			}
		}

		[DebuggerNonUserCode]
		internal Delegate _CreateDelegate(Type delegateType, string handler)
		{
			return Delegate.CreateDelegate(delegateType, this, handler);
		}

		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (!_contentLoaded)
			{
				_contentLoaded = true;
				System.Uri resourceLocater = new System.Uri("/Core.UI;component/progressformview.xaml", System.UriKind.Relative);
				System.Windows.Application.LoadComponent(this, resourceLocater);
			}
		}

		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 1:
					this._activityDescLbl = ((System.Windows.Controls.TextBlock)(target));
					break;
				case 2:
					this._progressBar = ((Telerik.Windows.Controls.RadProgressBar)(target));
					break;
				case 3:
					this._btnCancel = ((Telerik.Windows.Controls.RadButton)(target));
					return;
				default:
					this._contentLoaded = true;
					break;
			}
		}
	}
}
