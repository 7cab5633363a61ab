/*
 * Shows a claim rep smart list and reports the chosen entry. On OK it raises ClaimRepSelected with
 * the list's current item, marks the dialog accepted, and then closes it.
 */
namespace Ixrerio.MP.Proj.Presenter
{


    using Core.MP.Presenter;
    using Core.Sys;

    using Ixrerio.MP.Proj.Model;


	public class ClaimRepSLPresenter : PresenterDialog<ClaimRepSLModel>
	{
        public SmartListPresenter SLPresenter { get; private set; }

        public event System.Action<object> ClaimRepSelected;

        public ClaimRepSLPresenter(ClaimRepSLModel model) : base(model)
        {
            SLPresenter = new SmartListPresenter(_model, false); 
            // The OK handler is attached and the list initialized inside the constructor, which is
            // why this presenter's own Initialized is empty.
            SLPresenter.OkButtonClick += OkButtonClick;
            SLPresenter.Initialized();
        }

        /// <summary>
        /// Acceptance and closing happen whether or not anyone subscribed. DialogAccepted is set
        /// before CloseWindow and DialogClosed, so code reacting to the close already sees it.
        /// </summary>
        void OkButtonClick(object sender, System.EventArgs e)
        {
            if (ClaimRepSelected != null)
            {
                ClaimRepSelected(SLPresenter.CurrentItem);
            }
            _model.DialogAccepted = true;
            CloseWindow();
            DialogClosed();
        }

        public override void Initialized()
        {
        }
	}
}
