using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    #region Generated class

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class NoteEditor : Core.UI.ControlBase, IViewControl<NoteEditorPresenter, NoteEditorModel>, System.Windows.Markup.IComponentConnector
    {
        #region Constructors
        public NoteEditor()
        {
            InitializeComponent();
        }
        #endregion

        #region Implementation of IView<NoteEditorPresenter,NoteEditorModel>
        private NoteEditorPresenter _presenter;

        #region Implementation of IView<NoteEditorPresenter,NoteEditorModel>
        public void Initialize(NoteEditorPresenter presenter)
        {
            _presenter = presenter;

            Core.MP.Presenter.UI.Extended.RtfEditorPresenter rep = presenter.GetRtfEditorPresenter();
            _noteRtfEditorControl.Initialize(rep);

            this.DataContext = presenter;            
        }

        #endregion 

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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.GlobalChanges;component/noteeditor.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this._lineItem = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 2:
                    this._noteRtfEditorControl = ((Core.UI.Extended.RtfEditorControl)(target));
                    return;
                case 3:
                    this._internalNoteCheckBox = ((System.Windows.Controls.CheckBox)(target));
                    return;
                default:
                    this._contentLoaded = true;
                    return;
            }
        }

        #endregion

        #region Fields
        internal System.Windows.Controls.StackPanel _lineItem;

        internal Core.UI.Extended.RtfEditorControl _noteRtfEditorControl;

        internal System.Windows.Controls.CheckBox _internalNoteCheckBox;

        private bool _contentLoaded;
        #endregion
    }
    #endregion
}
