#region using

using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Core.MP.Presenter.UI.Extended;
using Core.UI.WPF;

#endregion

namespace Core.UI.Extended
{
    #region XpertAliasListViewWindow class

    public class XpertAliasListViewWindow : WindowBase<XpertAliasListPresenter, Core.MP.Model.UI.Extended.XpertAliasListModel>
    {
    }

    #endregion

    public partial class XpertAliasListView : XpertAliasListViewWindow
    {
        public XpertAliasListView()
        {
            // Set before InitializeComponent, so the window sizes to the list it contains.
            SizeToContent = SizeToContent.WidthAndHeight;
            InitializeComponent();
        }

        [SuppressMessage("Microsoft.Design", "CA1062")]
        protected override void OnInitialize(XpertAliasListPresenter presenter)
        {
            // The list gets its presenter before the base initialization runs.
            _smartList.Initialize(presenter.SLPresenter);
            base.OnInitialize(presenter);
        }
    }
}
