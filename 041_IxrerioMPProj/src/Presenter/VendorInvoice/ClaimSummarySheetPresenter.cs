using System.Collections.Generic;
using System.Windows.Input;
using Core.MP.Presenter.UI.Extended;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
  /// <summary>
  /// Dialog presenter over ClaimSummarySheetModel; it holds no state of its own and every member
  /// reads or writes the model, so the model stays the single source of truth.
  /// </summary>
  public class ClaimSummarySheetPresenter : PresenterDialog<ClaimSummarySheetModel>
  {
    /// <summary>
    /// Subscriptions go straight to the model's event, so the model raises it and removing a
    /// handler here removes it from the model.
    /// </summary>
    public event System.Action<ClaimSummaryDetailPanelPresenter> AddCoverageEvent
    { 
      add
      {
        _model.AddCoverageEvent += value;
      }
      remove
      {
        _model.AddCoverageEvent -= value;
      }
    }

    public event VoidDelegate AutoUpdateEvent
    {
      add
      {
        _model.AutoUpdateEvent += value;
      }
      remove
      {
        _model.AutoUpdateEvent -= value;
      }
    }

    public event System.Action<VendorInvoiceSubrogationPresenter> ShowVISubrogationForm
    {
      add
      {
        _model.ShowVISubrogationForm += value;
      }
      remove
      {
        _model.ShowVISubrogationForm -= value;
      }
    }

    public event System.Action<RiskReviewPresenter> ShowRiskReviewForm
    {
      add
      {
        _model.ShowRiskReviewForm += value;
      }
      remove
      {
        _model.ShowRiskReviewForm -= value;
      }
    }

    public event System.Action<VendorInvoiceSalvagePresenter> ShowVISalvageForm
    {
      add
      {
        _model.ShowVISalvageForm += value;
      }
      remove
      {
        _model.ShowVISalvageForm -= value;
      }
    }

    /// <summary>
    /// The setter replaces the model's command, so anything bound before a swap keeps the old
    /// instance until the binding refreshes.
    /// </summary>
    public ICommand RiskReviewCommand
    {
      get { return _model.RiskReviewCommand; }
      set { _model.RiskReviewCommand = value; }
    }

    public ICommand SalvageCommand
    {
      get { return _model.SalvageCommand; }
      set { _model.SalvageCommand = value; }
    }

    public ICommand SubrogationCommand
    {
      get { return _model.SubrogationCommand; }
      set { _model.SubrogationCommand = value; }
    }

    public ICommand AddCoverageCommand
    {
      get { return _model.AddCoverageCommand; }
      set { _model.AddCoverageCommand = value; }
    }

    public ClaimSummarySheetPresenter(ClaimSummarySheetModel model)
      : base(model)
    {
      // Forwards the model's property changes to the view; without this the read-only properties
      // below would never refresh in bindings.
      _model.OnPropertyChanged += OnChange;
      _model.CloseEvent += CloseWindow;
      // The constructor subscribes to the model's events and never unsubscribes, so the model
      // keeps this presenter alive as long as it lives.
      _model.WarningMsg += SendWarning;

      // Built once from the model's editor model, so the notes editor and Note go through the same
      // model.
      NotesEditorPresenter = new RtfEditorPresenter(_model.NotesEditorModel);
    }

    public override void Initialized()
    {
      
    }

    public string NameLabel
    {
      // Always empty, whatever the model holds.
      get { return string.Empty; }
    }

    public List<ClaimSummaryDetailPanelPresenter> DetailPanels
    {
      get { return _model.DetailPanels; }
    }

    public bool IsAddCoverageVisible
    {
      get { return _model.IsAddCoverageVisible; }
    }

    public bool IsRiskReviewErrorVisible
    {
      get { return _model.IsRiskReviewErrorVisible; }
    }

    public bool IsSubrogationErrorVisible
    {
      get { return _model.IsSubrogationErrorVisible; }
    }

    public bool IsSalvageErrorVisible
    {
      get { return _model.IsSalvageErrorVisible; }
    }

    public string RiskReviewError
    {
      get { return _model.RiskReviewError; }
    }

    public string SubrogationError
    {
      get { return _model.SubrogationError; }
    }

    public string SalvageError
    {
      get { return _model.SalvageError; }
    }

    #region NotesEditor

    public string Note
    {
      get { return _model.Note; }
      set { _model.Note = value; }
    }

    public RtfEditorPresenter NotesEditorPresenter { get; private set; }

    #endregion

    #region Type Of Letters
    public List<string> TypeOfLetters
    {
      get { return _model.TypeOfLetters; }
    }

    public string SelectedTypeOfLetter
    {
      get { return _model.SelectedTypeOfLetter; }
      set { _model.SelectedTypeOfLetter = value; }
    }
    
    #endregion

    public ButtonListModel ButtonList
    {
      get { return _model.ButtonList; }
    }

    public bool IsAutoUpdateFromEstimate
    {
      get { return _model.IsAutoUpdateFromEstimate; }
      set { _model.IsAutoUpdateFromEstimate = value; }
    }

    public bool IsFoodLossOnlyClaim
    {
      get { return _model.IsFoodLossOnlyClaim; }
      set { _model.IsFoodLossOnlyClaim = value; }
    }

    public string DetailNote
    {
      get { return _model.DetailNote; }
      set { _model.DetailNote = value; }
    }

    /// <summary>
    /// Read-only here; whatever changes the total lives in the model.
    /// </summary>
    public double Total
    {
      get { return _model.Total; }
    }

    public bool IsNoRiskReview
    {
      get { return _model.IsNoRiskReview; }
      set { _model.IsNoRiskReview = value; }
    }

    public bool IsNoSubrogation
    {
      get { return _model.IsNoSubrogation; }
      set { _model.IsNoSubrogation = value; }
    }

    public bool IsNoSalvage
    {
      get { return _model.IsNoSalvage; }
      set { _model.IsNoSalvage = value; }
    }

    public bool IsDraftRequest
    {
      get { return _model.IsDraftRequest; }
      set { _model.IsDraftRequest = value; }
    }

    public bool IsSupplementEstimate
    {
      get { return _model.IsSupplementEstimate; }
      set { _model.IsSupplementEstimate = value; }
    }

    public string AdditionalPayee
    {
      get { return _model.AdditionalPayee; }
      set { _model.AdditionalPayee = value; }
    }

    public string LienHolder
    {
      get { return _model.LienHolder; }
      set { _model.LienHolder = value; }
    }

    public string AdditionalLienHolder
    {
      get { return _model.AdditionalLienHolder; }
      set { _model.AdditionalLienHolder = value; }
    }
    /// <summary>
    /// Whether the dialog may close is decided by the model alone.
    /// </summary>
    public override bool OnClosing()
    {
      return _model.OnClosing();
    }
  }
}
