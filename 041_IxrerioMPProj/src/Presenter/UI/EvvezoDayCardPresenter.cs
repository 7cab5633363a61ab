/*
 * Presents a day-card dialog over EvvezoDayCardModel. Most events and properties pass straight
 * through to the model, and the model's PropertyChanged is re-raised here so bindings refresh. The
 * only local logic opens an employee contact smart list through ShowAdjusterSL, passing
 * EmployeeName, and copies the chosen name back into EmployeeName when that list is accepted.
 */
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using System;
using Ixrerio.Rpt.DataParse;
using Ixrerio.MP.Proj.Model.UI;

namespace Ixrerio.MP.Proj.Presenter.UI {
  public class EvvezoDayCardPresenter : PresenterDialog<EvvezoDayCardModel> {
    /// <summary>
    /// Backing delegate for ShowAdjusterSL, the only event stored on the presenter rather than
    /// forwarded to the model.
    /// </summary>
    private Action<ContactSmartListPresenter> _showAdjusterSL;

    #region Boilerplate Code Not Worth Checking with Unit Tests (13)
    public event Action<ContactSmartListPresenter> ShowAdjusterSL {
      add { _showAdjusterSL += value; }
      remove { _showAdjusterSL -= value; }
    }

    /// <summary>
    /// Adding and removing handlers go straight to the model's events, so the model holds the
    /// handlers and raises them itself.
    /// </summary>
    public event Func<Report, string> ExportEvent {
      add { _model.ExportEvent += value; }
      remove { _model.ExportEvent -= value; }
    }

    public event Func<object> GetIwin32Window {
      add { _model.GetIwin32Window += value; }
      remove { _model.GetIwin32Window -= value; }
    }
    
    public event Action<string> DisplaySeriousError {
      add { _model.DisplaySeriousError += value; }
      remove { _model.DisplaySeriousError -= value; }
    }
    public event Action<string> DisplayWarning {
      add { _model.DisplayWarning += value; }
      remove { _model.DisplayWarning -= value; }
    }

    public event PrintMessageHandler ErrorMessage {
      add { _model.ErrorMessage += value; }
      remove { _model.ErrorMessage -= value; }
    }

    public event PrintMessageHandler InfoMessage {
      add { _model.InfoMessage += value; }
      remove { _model.InfoMessage -= value; }
    }

    public event PrintViewerHandler PrintPreview {
      add { _model.PrintPreview += value; }
      remove { _model.PrintPreview -= value; }
    }

    public event PrintToPrinterHandler PrintToPrinter {
      add { _model.PrintToPrinter += value; }
      remove { _model.PrintToPrinter -= value; }
    }
    #endregion
    #region Constructor (1)
    public EvvezoDayCardPresenter(EvvezoDayCardModel model) : base (model) {
      // Model close requests close this window, and model property changes are re-raised through
      // OnChange. IsBusy has no setter, so its updates reach the view only this way.
      _model.CloseEvent += CloseWindow;
      _model.PropertyChanged += OnChange;
      OpenSmartListCommand = new RelayCommand (OpenAdjusterSmartList);
    }
    #endregion

    #region Public Members (7)
    public bool IsBusy { get { return _model.IsBusy; } }

    public ButtonListModel ButtonList { get { return _model.ButtonList; } }

    public XWDateTime BeginningDate {
      // These setters only write to the model; any change notification comes from the model's
      // PropertyChanged forwarded in the constructor.
      get { return _model.BeginningDate; }
      set { _model.BeginningDate = value; }
    }
    public XWDateTime EndingDate {
      get { return _model.EndingDate; }
      set { _model.EndingDate = value; }
    }
    public String EmployeeName {
      get { return _model.EmployeeName; }
      set { _model.EmployeeName = value; }
    }
    public String EmployeeNumber {
      get { return _model.EmployeeNumber; }
      set { _model.EmployeeNumber = value; }
    }
    public String BranchNumber {
      get { return _model.BranchNumber; }
      set { _model.BranchNumber = value; }
    }
    public override void Initialized () {
    }
    #endregion

    #region Public Command Objects (1)
    public System.Windows.Input.ICommand OpenSmartListCommand { get; set; }
    #endregion

    #region Private Members (2)

    private void OpenAdjusterSmartList () {
      IXm8State xm8State = _model.Xm8State;
      
      // Uses the adjuster daily project summary list, initialized for employee contacts with the
      // current EmployeeName passed as a one-element array and no flags.
      SmartListModel.SmartListIDEnum contactSLID = SmartListModel.SmartListIDEnum.ADJUSTERDAILYPROJECTSUMMARY;

      AdministrativeSmartlistModel adjusterSmartlistModel = new AdministrativeSmartlistModel (contactSLID);
      adjusterSmartlistModel.Initialize (ContactTypeEnum.EMPLOYEE, xm8State, xm8State.Translator,
        new[] { EmployeeName }, SmartListModel.SLFlags.SL_NONE);
      ContactSmartListPresenter presenter = new ContactSmartListPresenter (adjusterSmartlistModel);
      presenter.WindowClosedEvent += AdjusterSLWindowClosed;
      // With no ShowAdjusterSL subscriber, the presenter is built but never shown.
      if (_showAdjusterSL != null)
        _showAdjusterSL (presenter);
    }

    private void AdjusterSLWindowClosed (ContactSmartListModel model) {
      // Only an accepted list changes EmployeeName, and its setter writes the selected name into
      // the model.
      if (model.DialogAccepted) {
        EmployeeName = model.SelectedName;
      }
    }

    #endregion
  }
}
