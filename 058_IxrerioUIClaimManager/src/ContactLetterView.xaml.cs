/*
 * Code-behind for the contact letter screen. It limits the rich-text editor's length and
 * initializes the editor with a sub-presenter taken from the main presenter. It also opens a modal
 * template window whenever the presenter raises ShowTemplateSl, and detaches that handler on
 * teardown.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Core.UI.WPF;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public class ContactLetterViewWrapper : ClaimManagerView<ContactLetterPresenter, ContactLetterModel, Ixrerio.Data.ProjDoc.GaltavexReportFlag> {
    }

    /// <summary>
    /// Interaction logic for ContactLetterView.xaml
    /// </summary>
    public partial class ContactLetterView {
        public ContactLetterView() {
            InitializeComponent();
            _contactLetterRtf.MaxLength = 32767;
        }

        protected override void InitializeImpl() {
            base.InitializeImpl();
            // Presenter is used without a null check here and in DeinitializeImpl, so it must be
            // set before either runs.
            _contactLetterRtf.Initialize(Presenter.ContactLetterRTFPresenter);
            Presenter.ShowTemplateSl += ShowTemplatesSLWindow;
        }

        protected override void DeinitializeImpl()
        {
            Presenter.ShowTemplateSl -= ShowTemplatesSLWindow;
            base.DeinitializeImpl();
        }

        private void ShowTemplatesSLWindow(RtfTemplateSlPresenter pres)
        {
            RtfTemplateSlView wizard = new RtfTemplateSlView();
            wizard.Initialize(pres);
            // Setting the owner ties the modal template window to this view's window.
            wizard.SetOwnerControl(this);
            wizard.ShowDialog();
        }
    }
}
