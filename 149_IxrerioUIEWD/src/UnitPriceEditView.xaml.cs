/*
 * Code-behind for the unit-price edit window. It sizes itself to its content and initializes the
 * embedded edit control with the presenter's child presenter. It tells the presenter once when its
 * content first renders and passes OK and Cancel clicks on to the presenter.
 */
using System;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for UnitPriceEditView.xaml
    /// </summary>
    public partial class UnitPriceEditView
    {
        public UnitPriceEditView()
        {
            InitializeComponent();
            SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// Makes ViewLoaded fire only once, on the first ContentRendered that finds a presenter
        /// set.
        /// </summary>
        private bool _initialRendered;
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            if (_presenter != null && !_initialRendered)
            {
                _initialRendered = true;
                _presenter.ViewLoaded();
            }
        }

		protected override void OnInitialize(UnitPriceEditPresenter presenter)
		{
			base.OnInitialize(presenter);
			_unitPriceEditControlView.Initialize(_presenter.UnitPriceEditControlPresenter);
		}

		void _cancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			_presenter.CancelPressed();
		}

		void _okButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			_presenter.OkPressed();
		}

    }
}
