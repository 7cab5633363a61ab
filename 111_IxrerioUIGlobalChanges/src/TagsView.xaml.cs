using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    #region Generated class

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public class TagsView : Core.UI.ControlBase, IViewControl<TagsPresenter, TagsModel>, System.Windows.Markup.IComponentConnector
    {
        #region Constructors
        public TagsView()
        {
            InitializeComponent();
        }
        #endregion

        #region Implementation of IView<TagsPresenter>
        public void Initialize(TagsPresenter presenter)
        {
            DataContext = presenter;
            _addTagPane.Initialize(presenter.AddTagPanePresenter);
            _modifyTagPane.Initialize(presenter.ModifyTagPanePresenter);
            _removeTagPane.Initialize(presenter.RemoveTagPanePresenter);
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.GlobalChanges;component/tagsview.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this._tagGB = ((Telerik.Windows.Controls.GroupBox)(target));
                    return;
                case 2:
                    this._tagOptionsPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 3:
                    this._addTagsRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 4:
                    this._line1 = ((System.Windows.Shapes.Line)(target));
                    return;
                case 5:
                    this._removeTagsRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 6:
                    this._line2 = ((System.Windows.Shapes.Line)(target));
                    return;
                case 7:
                    this._modifyTagsRB = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 8:
                    this._addTagGB = ((Telerik.Windows.Controls.GroupBox)(target));
                    return;
                case 9:
                    this._addTagPane = ((Ixrerio.UI.Global.TagPaneView)(target));
                    return;
                case 10:
                    this._removeTagGB = ((Telerik.Windows.Controls.GroupBox)(target));
                    return;
                case 11:
                    this._removeTagPane = ((Ixrerio.UI.Global.TagPaneView)(target));
                    return;
                case 12:
                    this._modifyTagGB = ((Telerik.Windows.Controls.GroupBox)(target));
                    return;
                case 13:
                    this._modifyTagPane = ((Ixrerio.UI.Global.TagPaneView)(target));
                    return;
                default:
                    this._contentLoaded = true;
                    return;
            }
        }

        #endregion

        #region Fields
        internal Telerik.Windows.Controls.GroupBox _tagGB;

        internal System.Windows.Controls.StackPanel _tagOptionsPanel;

        internal System.Windows.Controls.RadioButton _addTagsRB;

        internal System.Windows.Shapes.Line _line1;

        internal System.Windows.Controls.RadioButton _removeTagsRB;

        internal System.Windows.Shapes.Line _line2;

        internal System.Windows.Controls.RadioButton _modifyTagsRB;

        internal Telerik.Windows.Controls.GroupBox _addTagGB;

        internal Ixrerio.UI.Global.TagPaneView _addTagPane;

        internal Telerik.Windows.Controls.GroupBox _removeTagGB;

        internal Ixrerio.UI.Global.TagPaneView _removeTagPane;

        internal Telerik.Windows.Controls.GroupBox _modifyTagGB;

        internal Ixrerio.UI.Global.TagPaneView _modifyTagPane;

        private bool _contentLoaded;
        #endregion
    }
    #endregion
}
