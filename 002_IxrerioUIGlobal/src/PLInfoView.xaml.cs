/*
 * Window bound to PLInfoPresenter and PLInfoModel through a non-generic WindowBase subclass.
 * Beyond loading its XAML, it adds no behavior.
 */
using System.Windows;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for PLInfoView.xaml
    /// </summary>
    public class PLInfoViewWrapper : Core.UI.WindowBase<PLInfoPresenter, Ixrerio.MP.Global.Model.PLInfoModel>
    {
    }

    public partial class PLInfoView : PLInfoViewWrapper
    {
        public PLInfoView()
        {
            InitializeComponent();
        }
    }
}
