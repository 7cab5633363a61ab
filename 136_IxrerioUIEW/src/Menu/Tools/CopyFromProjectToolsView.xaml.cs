using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.MP.Proj.Data;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Proj.Presenter.Project;

namespace Ixrerio.UI.EW.Menu.Tools
{
    public partial class CopyFromProjectToolsView
    {
        private CopyFromProjectPresenter _presenter;

        public CopyFromProjectToolsView()
        {
            InitializeComponent();
        }

        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            return false;
        }

        public override bool ProcessKey(Ixrerio.MP.Low.Model.KeyPressedData data)
        {
            return false;
        }

        /// <summary>
        /// Only a CopyFromProjectPresenter data context is kept. With any other context and no
        /// earlier presenter, the subscription below throws a null reference.
        /// </summary>
        public override void Init(object dataContext, string parentPath, int id)
        {
            base.Init(dataContext, parentPath, id);
	        if (dataContext is CopyFromProjectPresenter presenter)
            {
                _presenter = presenter;
            }
#if false // 041's CopyFromProjectPresenter raises no ShowMessage.
	        _presenter.ShowMessage += ShowMessage;
#endif
        }

        /// <summary>
        /// Unsubscribes from the presenter before base cleanup so the presenter no longer holds
        /// this view through its message event.
        /// </summary>
        public override void CleanUpControl()
        {
	        if (_presenter != null)
	        {
#if false // 041's CopyFromProjectPresenter raises no ShowMessage.
		        _presenter.ShowMessage -= ShowMessage;
#endif
	        }
	        base.CleanUpControl();
        }
    }

}
