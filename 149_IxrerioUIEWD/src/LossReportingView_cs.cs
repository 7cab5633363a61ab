/*
 * View for loss reporting. It translates its texts on construction, binds to its presenter and
 * tells the presenter it is initialized. Refresh asks the presenter to handle a change with an
 * empty name, and does nothing when the DataContext is not a LossReportingPresenter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Ixrerio.MP.EWD.Presenter;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Core.Sys;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for LossReportingView.xaml
    /// </summary>
    public partial class LossReportingView : UserControl, IViewControl<LossReportingPresenter, LossReportingModel>, IRefresh
    {
        public LossReportingView()
        {
            InitializeComponent();
			LanguageReplacer.Replace(this);
        }

        public void Initialize(LossReportingPresenter presenter)
        {
            DataContext = presenter;
            presenter.Initialized();
        }

        public void Refresh()
        {
            var presenter = DataContext as LossReportingPresenter;
            if (presenter != null)
                presenter.OnChange(string.Empty);
        }
    }
}
