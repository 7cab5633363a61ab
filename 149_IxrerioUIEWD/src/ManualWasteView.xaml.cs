/*
 * Shows manual waste entries in a smart list, forwards the add-waste button to the presenter and
 * puts focus on the grid once it is initialized.
 */
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Presenter;
using System.Windows;

namespace Ixrerio.UI.EWD
{
    public partial class ManualWasteView : IViewControl<ManualWastePresenter, Ixrerio.MP.EWD.Model.ManualWasteModel>, IInspectionView
    {
        private ManualWastePresenter _presenter;

        public void Initialize(ManualWastePresenter presenter)
        {
            DataContext = _presenter = presenter;

            _smartlist.Initialize(_presenter.SLPresenter);

            // Focus moves to the grid right after initialization; the returned success flag is
            // ignored here.
            SetFocus(null);
        }
        public ManualWasteView()
        {
            InitializeComponent();
        }

        private void AddWastePressed(object sender, RoutedEventArgs e)
        {
            _presenter.AddWastePressed();
        }

        public bool SetFocus(object arg)
        { 
            // The argument is ignored; the result is whether the grid accepted focus.
            return _smartlist.SetFocusToGrid();
        }
    }
}
