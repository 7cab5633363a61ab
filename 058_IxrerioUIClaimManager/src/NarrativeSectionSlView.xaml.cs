/*
 * A window for selecting narrative sections. It wires its smart-list control to the presenter's
 * list presenter and opens the add/edit section window as a modal dialog whenever the presenter
 * raises ShowAddEditWindow.
 */
using Core.UI;
using Ixrerio.MP.ClaimManager.Presenter;


namespace Ixrerio.UI.ClaimManager {

    public partial class NarrativeSectionSlView : NarrativeSectionSlViewWrapper{

        public NarrativeSectionSlView()
            : base() {

            InitializeComponent();
        }


        protected override void OnInitialize(NarrativeSectionSlPresenter presenter) {
            if (presenter != null) {
                _smartListView.Initialize(presenter.SlPresenter);
                // Every ShowAddEditWindow event opens a new NarrativeSectionAddEditView built from
                // the presenter the event carries.
                presenter.ShowAddEditWindow += ShowAddEditMethod;
            }
            // The base initialisation runs after the list and the event handler are wired.
            base.OnInitialize(presenter);
        }

        private void ShowAddEditMethod(NarrativeSectionAddEditPresenter pres) {
            var window = new NarrativeSectionAddEditView();
            
            window.Initialize(pres);
           
            window.ShowDialog();

        }

        

        }
}
