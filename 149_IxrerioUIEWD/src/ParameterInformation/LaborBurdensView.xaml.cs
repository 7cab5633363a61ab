/*
 * A WPF window that fills its menu headers from localized resource strings and takes the presenter
 * supplied through the base class as its DataContext.
 */
using System;
using Core.UI;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;

namespace Ixrerio.UI.EWD.ParameterInformation
{
    public partial class LaborBurdensView : LaborBurdensViewWindow
    {
        public LaborBurdensView()
        {
            InitializeComponent();
        }

        protected override void OnInitialized(EventArgs e)
        {
            // Headers are assigned before base.OnInitialized, so they are already in place when
            // Initialized handlers run.
            _menuItemCount.Header = Core.Data.Res.RS.COUNT_MENU;
            _menuPrintList.Header = Core.Data.Res.RS.PRINT;
            _menuPrintPreview.Header = Core.Data.Res.RS.PRINT_PREVIEW_MENU;
            _menuSendToExcel.Header = Ixrerio.Data.Res.RS.SEND_TO_EXCEL;

            base.OnInitialized(e);
        }

        protected override void OnInitialize(LaborBurdensPresenter presenter)
        {
            // Setting DataContext lets the window's XAML bindings resolve against the presenter.
            DataContext = presenter;
        }
    }
}
