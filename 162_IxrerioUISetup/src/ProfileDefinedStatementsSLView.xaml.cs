/*
 * A WPF view for profile-defined statements. It hosts a smart list and, when the presenter raises
 * ShowSelectStatementsView, opens a SelectStatementsView as a modal dialog for the presenter that
 * comes with the event.
 */
namespace Ixrerio.UI.Setup
{
    using System.Windows;
    using System.Windows.Controls;

    using Core.Sys;
    using Core.UI;
    using Core.UI.Extended;

    using Ixrerio.MP.Proj.Model.Preferences;
    using Ixrerio.MP.Proj.Presenter.Preferences;


  public partial class ProfileDefinedStatementsSLView : ControlBase, IViewControl<ProfileDefinedStatementsSLPresenter, ProfileDefinedStatementsSLModel>
  {
    private ProfileDefinedStatementsSLPresenter _presenter;

    public ProfileDefinedStatementsSLView()
    {
      InitializeComponent();
    }


    #region IViewControl<ProfileDefinedStatementsSLPresenter,ProfileDefinedStatementsSLModel> Members

    public void Initialize(ProfileDefinedStatementsSLPresenter presenter) {
      _presenter = presenter;
      // The handler is attached before Initialized is called, so a request raised during
      // initialization already opens the dialog.
      _presenter.ShowSelectStatementsView += ShowSelectStatementsView;

      // The smart list gets its own sub-presenter before the DataContext is set.
      _smartList.Initialize(_presenter.SLPresenter);
      DataContext = _presenter;
      presenter.Initialized();
    }

    private void ShowSelectStatementsView(SelectStatementsPresenter presenter) {
        var selectStatementsView = new SelectStatementsView();
        selectStatementsView.Initialize( presenter );
        // ShowDialog blocks this handler until the dialog closes.
        selectStatementsView.ShowDialog();
    }

    #endregion
  }
}
