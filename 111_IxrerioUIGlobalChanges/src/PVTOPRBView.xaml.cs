/*
 * Code-behind for the TOPRB dialog. On initialize it wires navigation and messages, opens a price
 * note smart list when the presenter asks for one, and binds the note editor's lost-focus command
 * to the presenter. On load in PV mode it caps the window height when the presenter reports the
 * PWI section as hidden. The presenter must be a PVTOPRBPresenter, because it is cast to that
 * type.
 */
using System.Windows;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Core.MP.Model;
using System.Windows.Controls;
using Core.UI;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.UI.Proj;

namespace Ixrerio.UI.GlobalChanges
{
    /// <summary>
    /// Interaction logic for PVTOPRBView.xaml
    /// </summary>
    public partial class PVTOPRBView : PVDialogBase
    {
        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PVTOPRBView()
        {
            InitializeComponent();
        }
        #endregion

        #region Override
        protected override void OnInitialize(PVBasePresenter presenter)
        {
            _pvNavigation.Initialize(presenter.PVNavigationPresenter);
            _presenter.ShowMessage += msg => MessageBoxNew.Info(this, msg, null);

            ((PVTOPRBPresenter)_presenter).ShowPriceNoteSL += noteListPresenter =>
                                                                  {
                                                                      // Each request creates a new list window owned by
                                                                      // this dialog. That window is shown modally with the
                                                                      // presenter carried by the event.
                                                                      var noteListView = new PriceNoteSmartListView();
                                                                      noteListView.SetOwner(this);
                                                                      noteListView.ShowDialog(noteListPresenter);
                                                                  };
            // Setting Source binds straight to the presenter object rather than through the
            // DataContext, so the command resolves whatever DataContext the editor has.
            _noteSE.SetBinding(SmartEditorNew.LostFocusCommandProperty,
                    new System.Windows.Data.Binding("NoteSELostFocusCommand") { Source = _presenter });
            base.OnInitialize(presenter);
        }

        protected override void OnPVDialogLoaded()
        {
            //return from global changes or report
            if (!_presenter.IsPV)
                return;
            if (!((PVTOPRBPresenter)_presenter).IsPWIVisible)
            {
                // The cap applies only in PV mode and only when IsPWIVisible is false at this
                // point.
                MaxHeight = 340;
            }
        }
        #endregion
    }
}
