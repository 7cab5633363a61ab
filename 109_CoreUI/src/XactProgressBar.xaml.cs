/*
 * A progress bar view that, once its XAML is loaded, binds to the presenter given to Initialize by
 * making it the DataContext.
 */
using Core.MP.Model.UI;
using Core.MP.Presenter.UI;
using Core.Sys;

namespace Core.UI
{
	public partial class XactProgressBar : ControlBase, IViewControl<XactProgressBarPresenter, XactProgressBarModel>
	{
		public XactProgressBar()
		{
			InitializeComponent();
		}

		public void Initialize(XactProgressBarPresenter presenter)
		{
			DataContext = presenter;
		}
	}
}
