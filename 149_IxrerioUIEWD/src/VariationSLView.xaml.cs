/*
 * Code-behind for a window that hosts a smart list. OnInitialize stores the presenter, subscribes
 * to its item-activity request, registers cleanup on Closed and initializes the smart list with
 * the list presenter. Each request opens a modal ItemActivityView owned by this window.
 */
using System;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Proj;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// Interaction logic for VariationSLView.xaml
	/// </summary>
	public partial class VariationSLView
    {
		#region INIT
		public VariationSLView()
		{
			InitializeComponent();
		}

		protected override void OnInitialize(VariationSLPresenter presenter)
		{
			if (presenter == null)
				throw new ArgumentNullException("presenter");

			_presenter = presenter;
			_presenter.ShowItemActivityView += OpenItemActivityView;
			// Cleanup is tied to Closed, so the presenter's handler and resources are released
			// when the window closes.
			Closed += CleanUpView;

			_smartList.Initialize(presenter.SlPresenter);
		}

		#endregion

		void OpenItemActivityView(ItemActivityPresenter presenter)
		{
			var view = new ItemActivityView();
			view.Initialize(presenter);
			view.SetOwner(this);
			view.ShowDialog();
		}

        public void CleanUpView(object sender, EventArgs eventArgs)
        {
	        // The handler unsubscribes itself first, so a single subscription runs this cleanup
	        // only once.
	        Closed -= CleanUpView;

            if (_presenter != null)
            {
				_presenter.ShowItemActivityView -= OpenItemActivityView;
				_presenter.CleanUp();
            }
        }
    }
}
