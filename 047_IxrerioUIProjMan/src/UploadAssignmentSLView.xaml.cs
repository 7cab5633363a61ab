/*
 * Wraps the upload assignment smart list. On initialization it asks the manager presenter for a
 * smart-list presenter and attaches it to the embedded control. It then lets the base window
 * finish its own initialization.
 */
using Core.MP.Presenter;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    public class UploadAssignmentSLViewWrapper : WindowBase<UploadAssignmentSLManagerPresenter, UploadAssignmentSLManagerModel>
    {
    }

    public partial class UploadAssignmentSLView : UploadAssignmentSLViewWrapper, IViewControl<UploadAssignmentSLManagerPresenter, UploadAssignmentSLManagerModel>
    {
        /// <summary>
        /// Keeps the smart-list presenter created from the manager for as long as the view exists.
        /// </summary>
        private SmartListPresenter _slPresenter;

        public UploadAssignmentSLView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(UploadAssignmentSLManagerPresenter presenter)
        {
            _slPresenter = presenter.CreateUploadAssignmentSLPresenter();
            _smartList.Initialize(_slPresenter);
            // The base initialization runs after the smart list is ready.
            base.OnInitialize(presenter);
        }
    }
}
