/*
 * Code-behind for the tag report window. The window sizes itself to its content, and it lets the
 * presenter move keyboard focus to the date control by handling SetDateFocus.
 */
namespace Ixrerio.UI.Print
{
    using System.Windows;
    using System.Windows.Controls;
    using Core.UI;
    using Core.UI.WPF;
    using MP.Print.Model;
    using MP.Print.Presenter;

    /// <summary>
    /// Interaction logic for TagReportView.xaml
    /// </summary>
    public class TagReportViewWindowWrapper : WindowBase<TagReportPresenter,TagReportModel>{}

    public partial class TagReportView
    {
        public TagReportView()
        {
            InitializeComponent();
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        protected override void OnInitialize(TagReportPresenter presenter)
        {
            // The handler is attached before base initialization, so focus requests raised during
            // that step still reach the date control.
            presenter.SetDateFocus += () => _date.Focus();
            
            base.OnInitialize(presenter);
        }
    }
}
