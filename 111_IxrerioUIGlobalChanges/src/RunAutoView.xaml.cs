using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Core.MP;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    #region Generated class

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class RunAutoView : RunAutoViewWrapper, IPostWizardView, System.Windows.Markup.IComponentConnector
    {
        #region Constructors
        public RunAutoView()
        {
            InitializeComponent();
        }
        #endregion

        #region Implementation of IPostWizardView

        public void Initialize(IPostWizardPresenter presenter)
        {
            base.Initialize(presenter as RunAutoPresenter);
        }


        #endregion


        protected override void OnClosing(CancelEventArgs e)
        {

            var relayCommand = _presenter.OkCommand as RelayCommand;
            if (relayCommand != null && !relayCommand.IsEnabled)
            {
                e.Cancel = true;
            }

        }

        #region Component Initialization

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.GlobalChanges;component/runautoview.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [DebuggerNonUserCode]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this._progressBar = ((Core.UI.XactProgressBar)(target));
                    return;
                case 2:
                    this._okButton = ((Telerik.Windows.Controls.RadButton)(target));
                    return;
                default:
                    this._contentLoaded = true;
                    return;
            }
        }

        #endregion

        #region Fields
        internal Core.UI.XactProgressBar _progressBar;

        internal Telerik.Windows.Controls.RadButton _okButton;

        private bool _contentLoaded;
        #endregion
    }

    public class RunAutoViewWrapper : Core.UI.WindowBase<RunAutoPresenter, RunAutoModel>
    {
    }

    #endregion
}
