/*
 * Connects a box dimension entry view to its presenter. Initialize casts the given presenter,
 * makes it the binding source and listens for its message requests. When a spinner gains focus,
 * its XAML name picks a diagram image for the presenter to show, and when the stack panel loses
 * focus the general box image comes back. Each presenter message becomes either a yes/no question
 * or a warning dialog.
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
	///     Interaction logic for BoxDimControlView.xaml
	/// </summary>
	public partial class BoxDimControlView : ControlBase, IViewControl<BaseDimControlPresenter, BaseDimControlModel>
	{
		private BoxDimControlPresenter _presenter;

		public BoxDimControlView()
		{
			InitializeComponent();
		}


		public void Initialize(BaseDimControlPresenter presenter)
		{
			// The cast throws if the presenter is another BaseDimControlPresenter subtype. A null
			// presenter leaves DataContext null and skips the rest of the method.
			DataContext = _presenter = (BoxDimControlPresenter) presenter;
			if (_presenter != null)
			{
				_presenter.ShowMessage += ShowMessageHandler;
			}
			// An empty name matches no case, so the general box diagram is shown before any
			// spinner has focus.
			if (_presenter != null)
				ImageFromControlName("");
		}


		private void ImageFromControlName(string name)
		{
			// Names are matched exactly and case-sensitively, so a spinner renamed in XAML gets
			// the default image.
			switch (name)
			{
				case "_rmLengthSpinner":
					_presenter.SetNewImage("/Core.UI;component/dim/box_length.jpg");
					break;
				case "_rmWidthSpinner":
					_presenter.SetNewImage("/Core.UI;component/dim/box_width.jpg");
					break;
				case "_rmHeightSpinner":
					_presenter.SetNewImage("/Core.UI;component/dim/box_height.jpg");
					break;
				default:
					_presenter.SetNewImage("/Core.UI;component/dim/box.jpg");
					break;
			}
		}

	    private void ShowMessageHandler(bool YesNoOption, string message, MessageBoxModel.MessageBoxDialogClosed closedEvent)
	    {
	        if(YesNoOption)
	        {
                MessageBoxNew.YesNoQuestion(this, message, closedEvent);
	        }
	       else
	        {
                // The warning is given null rather than closedEvent, so no close callback is
                // passed on for plain warnings here.
                MessageBoxNew.Warning(this, message, null);
            }
	    }

		private void StackPanel_LostFocus(object sender, RoutedEventArgs e)
		{
			_presenter.SetNewImage("/Core.UI;component/dim/box.jpg");
		}

		private void _rmSpinner_GotFocus(object sender, RoutedEventArgs routedEventArgs)
		{
			// Only XactUnitUpDown senders switch the image; any other sender leaves the current
			// image in place.
			var spinner = sender as Core.UI.Extended.XactUnitUpDown;
			if (spinner != null)
				ImageFromControlName(spinner.Name);
		}
	}
}
