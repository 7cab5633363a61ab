using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    #region Generated class

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class PV_NavigationView : Core.UI.ControlBase, IViewControl<PVNavigationPresenter, PVNavigationModel>, System.Windows.Markup.IComponentConnector
    {
        #region Constructors
        public PV_NavigationView()
        {
            InitializeComponent();
        }
        #endregion

        #region Implementation of IView<PVNavigationPresenter>
        public void Initialize(PVNavigationPresenter presenter)
        {
            DataContext = presenter;
        }

        #endregion

        #region Component Initialization
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.GlobalChanges;component/pv_navigationview.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this._pvProgressBar = ((Core.UI.XactProgressBar)(target));
                    return;
                case 2:
                    this._buttonList = ((Core.UI.ButtonListView)(target));
                    return;
                default:
                    this._contentLoaded = true;
                    return;
            }
        }

        #endregion

        #region Fields
        internal Core.UI.XactProgressBar _pvProgressBar;

        internal Core.UI.ButtonListView _buttonList;

        private bool _contentLoaded;
        #endregion
    }
    #endregion
}
