/*
 * Window for changing supporting event information, with a rate calc box driven by
 * presenter.RatePresenter. During OnInitialize the window copies presenter.IsEnabled once, and
 * when that value is false all of its child controls are disabled.
 */
using System.Windows;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.Proj
{
    public class ModifySupportingEventInfoViewWrapper : WindowBase<ModifySupportingEventInfoPresenter, ModifySupportingEventInfoModel>
    {
    }

    /// <summary>
    /// Interaction logic for ModifySupportingEventInfoView.xaml
    /// </summary>
    public partial class ModifySupportingEventInfoView : ModifySupportingEventInfoViewWrapper
    {
        public ModifySupportingEventInfoView()
        {
            // This is set before InitializeComponent, so a SizeToContent value in the XAML would
            // replace it.
            SizeToContent = SizeToContent.Manual;
            InitializeComponent();
        }

        protected override void OnInitialize(ModifySupportingEventInfoPresenter presenter)
        {
            _rateCalcBox.Initialize(presenter.RatePresenter);
            IsEnabled = presenter.IsEnabled;
            base.OnInitialize(presenter);
        }
    }
}
