/*
 * Connects a circle dimension entry view to its presenter. Initialize casts the given presenter,
 * makes it the binding source and listens for its message requests. When the diameter or
 * ceiling-height spinner gains focus, its XAML name picks a matching diagram for the presenter to
 * show. When the stack panel loses focus, the general circle diagram returns. Presenter messages
 * are shown as a yes/no question or a warning, and either way the close callback is handed on.
 */
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.MP.Proj.Presenter.Dim;
using RoutedEventArgs = System.Windows.RoutedEventArgs;

namespace Ixrerio.UI.Dim
{
	/// <summary>
	///     Interaction logic for CircleDimControlView.xaml
	/// </summary>
	public partial class CircleDimControlView : ControlBase, IViewControl<BaseDimControlPresenter, BaseDimControlModel>
	{
		private CircleDimControlPresenter _presenter;

		public CircleDimControlView()
		{
			InitializeComponent();
		}


		public void Initialize(BaseDimControlPresenter presenter)
		{
			// The cast throws if the presenter is another BaseDimControlPresenter subtype. A null
			// presenter leaves DataContext null and skips the subscriptions.
			DataContext = _presenter = (CircleDimControlPresenter) presenter;
			if (_presenter != null)
			{
                _presenter.ShowMessage += ShowMessageHandler;
			}
			// An empty name falls to the default branch, so the plain circle diagram shows first.
			if (_presenter != null)
				ImageFromControlName("");
		}


		private void ImageFromControlName(string name)
		{
			// Matching is exact and case-sensitive on the control's XAML name; any other name
			// shows the general diagram.
			switch (name)
			{
				case "_rmDiameterSpinner":
					_presenter.SetNewImage("/Core.UI;component/dim/xm8ex_circle_aa.jpg");
					break;
				case "_ceilingHeightSpinner":
					_presenter.SetNewImage("/Core.UI;component/dim/xm8ex_circle_bb.jpg");
					break;
				default:
					_presenter.SetNewImage("/Core.UI;component/dim/xm8ex_circle.jpg");
					break;
			}
		}

        private void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            if (YesNoOption)
            {
                MessageBoxNew.YesNoQuestion(this, message, closedEvent);
            }
            else
            {
                MessageBoxNew.Warning(this, message, closedEvent);
            }
        }

		private void StackPanel_LostFocus(object sender, RoutedEventArgs e)
		{
			_presenter.SetNewImage("/Core.UI;component/dim/xm8ex_circle.jpg");
		}

		private void _rmSpinner_GotFocus(object sender, RoutedEventArgs routedEventArgs)
		{
			// Senders that are not XactUnitUpDown are ignored, keeping whatever image is current.
			var spinner = sender as Core.UI.Extended.XactUnitUpDown;
			if (spinner != null)
				ImageFromControlName(spinner.Name);
		}
	}
}
