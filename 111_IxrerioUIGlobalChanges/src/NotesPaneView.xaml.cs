using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    #region Generated class

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class NotesPaneView : Core.UI.ControlBase, IViewControl<NotesPanePresenter, NotesPaneModel>, System.Windows.Markup.IComponentConnector
    {
        #region Constructors
        public NotesPaneView()
        {
            InitializeComponent();
        }
        #endregion

        #region Implementation of IView<NotesPanePresenter,NotesPaneModel>
        public void Initialize(NotesPanePresenter presenter)
        {
            LayoutRoot.DataContext = presenter;
            presenter.NoteAdded += OnNoteAdded;
            presenter.Initialized();
        }

        private void ControlBase_MouseLeave(object sender, MouseEventArgs e)
        {
            NotesPanePresenter presenter = (NotesPanePresenter)LayoutRoot.DataContext;
            presenter.MouseLeft();
        }

        private void OnNoteAdded()
        {
            addBtn.BringIntoView();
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.GlobalChanges;component/notespaneview.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((Ixrerio.UI.GlobalChanges.NotesPaneView)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ControlBase_MouseLeave);
                    return;
                case 2:
                    this.LayoutRoot = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 3:
                    this.addBtn = ((Core.UI.LinkLabelView)(target));
                    return;
                default:
                    this._contentLoaded = true;
                    return;
            }
        }

        #endregion

        #region Fields
        internal System.Windows.Controls.StackPanel LayoutRoot;

        internal Core.UI.LinkLabelView addBtn;

        private bool _contentLoaded;
        #endregion
    }
    #endregion
}
