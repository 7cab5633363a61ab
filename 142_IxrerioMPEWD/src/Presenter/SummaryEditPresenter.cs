/*
 * Backs an edit dialog over a summary model: the constructor wraps the same model in a
 * SummaryInfoPresenter for the grid and binds CloseCommand to the base CloseWindow, so Initialized
 * has nothing to set up.
 */
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
  public class SummaryEditPresenter : PresenterDialog<SummaryInfoModel>
  {
    private SummaryInfoPresenter _summaryInfo;

    private ICommand _closeCommand;

    public SummaryEditPresenter([NotNull] SummaryInfoModel model) : base(model)
    {
      SummaryInfo = new SummaryInfoPresenter(model);
      CloseCommand = new RelayCommand(CloseWindow);
    }

    #region Properties

    public SummaryInfoPresenter SummaryInfo
    {
      [NotNull]
      get { return _summaryInfo; }
      [NotNull]
      private set { _summaryInfo = value; }
    }

    /// <summary>
    /// Закрыть окно
    /// </summary>
    public ICommand CloseCommand
    {
      [NotNull]
      get
      {
        return _closeCommand; 
      }
      [NotNull]
      private set
      {
        _closeCommand = value;
      }
    }

    #endregion


    /// <summary>
    /// Nothing runs here because all state is built in the constructor.
    /// </summary>
    public override void Initialized() { }
  }
}
