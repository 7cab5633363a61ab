/*
 * Makes the generic window base concrete for the salvage retention presenter and model, giving the
 * markup-backed partial window a non-generic class to derive from.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Core.UI.WPF;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;

namespace Ixrerio.UI.EWD.ParameterInformation
{
    public class SalvageRetentionDefaultsWrapper : WindowBase<SalvageRetentionDefaultsPresenter, SalvageRetentionDefaultsModel>
    {
    }

    /// <summary>
    /// Interaction logic for SalvageRetentionDefaults.xaml
    /// </summary>
    public partial class SalvageRetentionDefaults : SalvageRetentionDefaultsWrapper
    {
        #region Constructor
        public SalvageRetentionDefaults()
        {
            this.InitializeComponent();
            // Set after InitializeComponent, so it overrides any SizeToContent value from the
            // markup; the window keeps an explicit size.
            this.SizeToContent = SizeToContent.Manual;
        }

        #endregion
    }
}
