/*
 * Drives a dialog for creating or editing either a schedule or a schedule template, keeping its
 * state in a ScheduleEditModel and storing data through the instance-data table on Xm8State. On
 * Initialized it fetches the schedulable days and schedulable resources in parallel; only when
 * both callbacks have run does it load the named schedule or template (if CodeName is set) and
 * build a ScheduleListPresenter over the shared documents. OK, Upload and Print all go through
 * SaveData, a chain of async exists/save/delete calls whose completion flags are checked in
 * OnComplete before the final callback runs. Cancel restores each resource's tasks from a snapshot
 * taken when the list was built and writes the resources back before closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ProjMan.Model;
using UsageCounts = Core.Data.UsageCounts;

namespace Ixrerio.MP.ProjMan.Presenter
{
  public class ScheduleEditPresenter : PresenterDialog<ScheduleEditModel>, ICleanUpPresenter
  {
    /// <summary>
    /// Raised when saving finds conflicting tasks; the host is expected to show the dialog, whose
    /// close event resumes the save.
    /// </summary>
    public Action<ConflictAllowPresenter> ShowConflictAllowView;
    /// <summary>
    /// Called once the schedule list presenter is built and the documents are loaded, handing it to
    /// the host view.
    /// </summary>
    public Action<ScheduleListPresenter> OnDataLoaded;
    public Action<UploadToXAPresenter> ShowUploadToXAView;
    public Action<ScheduleListPresenter> PrintScheduleDetails;
    private string _windowTitle;
    private ImportedEstDoc _selectedPreviousImport;
    private ObservableCollection<ImportedEstDoc> _previousImports;
    /// <summary>
    /// Snapshot of the resources taken in ScheduleListInit; OnCancelButtonClicked copies each
    /// resource's tasks back from it.
    /// </summary>
    private SchedulableResourcesDoc _originalSchedulableResourcesDoc;
    /// <summary>
    /// The two flags below are set by the parallel loads in InitDocsAsync; InitDocsComplete waits
    /// for both before calling LoadData.
    /// </summary>
    private bool _isSchedulableDaysComplete;
    private bool _isSchedulableResourcesComplete;
    /// <summary>
    /// Completion flags for the chained saves; OnComplete finishes a schedule save only when the
    /// first two are both true, and otherwise a template save when the third is true.
    /// </summary>
    private bool _scheduleAsyncComplete;
    private bool _schedulableResourcesComplete;
    private bool _templateComplete;
    private BusyIndicatorType _busyTextType;
    private ScheduleListPresenter _scheduleListPresenter;
    private ConflictAllowPresenter _conflictPresenter;
    private bool _scheduleCanBeUploaded;

    [NotNull]
    public RelayCommand OkButtonCommand
    {
      get;
      [NotNull]
      private set;
    }

    [NotNull]
    public ICommand CancelButtonCommand
    {
      get;
      [NotNull]
      private set;
    }

    [NotNull]
    public ICommand UploadButtonCommand
    {
      get;
      [NotNull]
      private set;
    }

    [NotNull]
    public ICommand PrintButtonCommand
    {
      get;
      [NotNull]
      private set;
    }

    /// <summary>
    /// A non-empty CodeName means an existing record will be loaded, so the busy indicator is shown
    /// from the start; ScheduleListInit clears it when loading ends.
    /// </summary>
    public ScheduleEditPresenter([NotNull] ScheduleEditModel model)
      : base(model)
    {
      if (!string.IsNullOrEmpty(this.CodeName))
      {
        this.BusyTextType = BusyIndicatorType.Searching;
        this.IsBusy = true;
      }
      this.ScheduleDocument = new ScheduleDoc();
    }

    /// <summary>
    /// Commands must exist before the view binds to them, and visibility is fixed by mode before
    /// the async loads begin. Imported estimates already in the document are added without
    /// duplicate removal, and the last one is selected.
    /// </summary>
    public override void Initialized()
    {
      this.InitializeCommands();
      this.FormContentEnableDisable();
      this.InitDocsAsync();
      foreach (ImportedEstDoc importedEstDoc in (XactDocContainer<ImportedEstDoc>) this.ScheduleDocument.ImportedEstimates)
        this.AddImportedEstimate(importedEstDoc, false);
      this.SelectLastEstimate();
    }

    private void ScheduleListInit()
    {
      this._scheduleListPresenter = this.CreateScheduleListPresenter();
      // The upload button follows the task count: any row enables it and an empty list disables
      // it.
      this._scheduleListPresenter.ScheduleTasksUpdated += (Action) (() =>
      {
        if (this._scheduleListPresenter.ScheduleListCollection.Count > 0)
          this.ScheduleCanBeUploaded = true;
        else
          this.ScheduleCanBeUploaded = false;
      });
      // The copy is made after the resources have loaded, so Cancel returns them to their loaded
      // state and not to an empty one.
      this._originalSchedulableResourcesDoc = new SchedulableResourcesDoc(this.SchedulableResourceDocuments);
      Action<ScheduleListPresenter> onDataLoaded = this.OnDataLoaded;
      if (onDataLoaded != null)
        onDataLoaded(this._scheduleListPresenter);
      // Ends the busy state started in the constructor or by an earlier load.
      this.IsBusy = false;
    }

    private void InitializeCommands()
    {
      this.OkButtonCommand = new RelayCommand(new Action(this.OnOkButtonClicked));
      // In read-only mode OK is disabled; OnOkButtonClicked also checks ReadOnly and closes with a
      // false result.
      this.OkButtonCommand.IsEnabled = !this.ReadOnly;
      this.CancelButtonCommand = (ICommand) new RelayCommand(new Action(this.OnCancelButtonClicked));
      this.UploadButtonCommand = (ICommand) new RelayCommand(new Action(this.OnUploadButtonClicked));
      this.PrintButtonCommand = (ICommand) new RelayCommand(new Action(this.OnPrintButtonClicked));
    }

    [NotNull]
    public string WindowTitle
    {
      get
      {
        return this._windowTitle;
      }
      [NotNull] set
      {
        this._windowTitle = value;
        this.OnChange(nameof (WindowTitle));
      }
    }

    [NotNull]
    public string ScheduleName
    {
      get
      {
        return this._model.ScheduleName;
      }
      // Setting the name also rebuilds the window title, e.g. "Alpha" followed by " - " and the
      // editor caption.
      [NotNull] set
      {
        this._model.ScheduleName = value;
        this.SetTitle(this._model.ScheduleName);
        this.OnChange(nameof (ScheduleName));
      }
    }

    public bool ScheduleCanBeUploaded
    {
      get
      {
        return this._scheduleCanBeUploaded;
      }
      set
      {
        this._scheduleCanBeUploaded = value;
        this.OnChange(nameof (ScheduleCanBeUploaded));
      }
    }

    public static int MaxLengthScheduleDescription
    {
      get
      {
        return 256;
      }
    }

    public ScheduleMode ModeSchedule
    {
      get
      {
        return this._model.ModeSchedule;
      }
      set
      {
        this._model.ModeSchedule = value;
      }
    }

    public bool IsNewSchedule { get; private set; }

    public bool IsScheduleListInitialized { get; set; }

    public bool SaveCompleted { get; set; }

    [NotNull]
    public string ScheduleNameProvided
    {
      get
      {
        return this._model.ScheduleNameProvided;
      }
      [NotNull] set
      {
        this._model.ScheduleNameProvided = value;
        this.OnChange(nameof (ScheduleNameProvided));
      }
    }

    [NotNull]
    public ImportedEstDoc SelectedPreviousImport
    {
      get
      {
        return this._selectedPreviousImport;
      }
      [NotNull] set
      {
        this._selectedPreviousImport = value;
        this.OnChange(nameof (SelectedPreviousImport));
      }
    }

    /// <summary>
    /// The getter creates the collection on first read, so it does not return null.
    /// </summary>
    [NotNull]
    public ObservableCollection<ImportedEstDoc> PreviousImports
    {
      get
      {
        if (this._previousImports == null)
          this._previousImports = new ObservableCollection<ImportedEstDoc>();
        return this._previousImports;
      }
      [NotNull] set
      {
        this._previousImports = value;
        this.OnChange(nameof (PreviousImports));
      }
    }

    [NotNull]
    public string ScheduleDescription
    {
      get
      {
        return this._model.ScheduleDescription;
      }
      [NotNull] set
      {
        this._model.ScheduleDescription = value;
        this.OnChange(nameof (ScheduleDescription));
      }
    }

    [NotNull]
    public IXm8State Xm8State
    {
      get
      {
        return this._model.Xm8State;
      }
      [NotNull] set
      {
        this._model.Xm8State = value;
      }
    }

    [NotNull]
    public ScheduleDoc ScheduleDocument
    {
      get
      {
        return this._model.ScheduleDocument;
      }
      [NotNull] set
      {
        this._model.ScheduleDocument = value;
      }
    }

    [NotNull]
    public string CodeName
    {
      get
      {
        return this._model.CodeName;
      }
      [NotNull] set
      {
        this._model.CodeName = value;
      }
    }

    [NotNull]
    public string TemplateDescription
    {
      get
      {
        return this._model.TemplateDescription;
      }
      [NotNull] set
      {
        this._model.TemplateDescription = value;
        this.OnChange(nameof (TemplateDescription));
      }
    }

    public bool ReadOnly
    {
      get
      {
        return this._model.ReadOnly;
      }
      set
      {
        this._model.ReadOnly = value;
      }
    }

    [NotNull]
    public SchedulableResourcesDoc SchedulableResourceDocuments
    {
      get
      {
        return this._model.SchedulableResourceDocuments;
      }
      [NotNull] set
      {
        this._model.SchedulableResourceDocuments = value;
      }
    }

    [NotNull]
    public SchedulableDaysDoc SchedDaysDoc
    {
      get
      {
        return this._model.ScheduleDaysDoc;
      }
      [NotNull] set
      {
        this._model.ScheduleDaysDoc = value;
      }
    }

    public Visibility TemplatesVisibility { get; set; }

    public Visibility SchedulesVisibility { get; set; }

    public bool IsBusy
    {
      get
      {
        return this._model.IsBusy;
      }
      set
      {
        this._model.IsBusy = value;
        this.OnChange(nameof (IsBusy));
      }
    }

    public BusyIndicatorType BusyTextType
    {
      get
      {
        return this._busyTextType;
      }
      set
      {
        this._busyTextType = value;
        this.OnChange(nameof (BusyTextType));
      }
    }

    /// <summary>
    /// Runs when the schedule list imports an estimate; earlier entries with the same name are
    /// removed so the new one is listed once and becomes the selected entry.
    /// </summary>
    private void ScheduleListPresenterOnEstimateImported([NotNull] ImportedEstDoc importedEstimateDoc)
    {
      this.AddImportedEstimate(importedEstimateDoc, true);
      this.SelectLastEstimate();
    }

    /// <summary>
    /// When removeDuplicates is set, it removes the first entry with a matching name that is not in
    /// the last position, then appends estimateDoc. Example: [A, B] plus a new A gives [B, A]. A
    /// match already in the last position is skipped, so with [B, A] and a new A the result is [B,
    /// A, A]. The loop breaks right after Remove, so the collection is not enumerated again after
    /// it changes.
    /// </summary>
    protected void AddImportedEstimate(
      [NotNull] ImportedEstDoc estimateDoc,
      bool removeDuplicates)
    {
      ObservableCollection<ImportedEstDoc> previousImports = this.PreviousImports;
      if (previousImports != null && previousImports.Count > 0 && removeDuplicates)
      {
        Func<ImportedEstDoc, bool> predicate = (Func<ImportedEstDoc, bool>) (est =>
        {
          if (est != null)
            return est.Name == estimateDoc.Name;
          return false;
        });
        foreach (ImportedEstDoc est in previousImports.Where<ImportedEstDoc>(predicate))
        {
          if (previousImports.IndexOf(est) != previousImports.Count - 1)
          {
            previousImports.Remove(est);
            break;
          }
        }
      }
      this.PreviousImports.Add(estimateDoc);
    }

    /// <summary>
    /// Selects the newest entry; an empty list leaves the selection unchanged.
    /// </summary>
    protected void SelectLastEstimate()
    {
      if (this.PreviousImports == null || this.PreviousImports.Count <= 0)
        return;
      this.SelectedPreviousImport = this.PreviousImports.Last<ImportedEstDoc>();
    }

    /// <summary>
    /// Final callback of every successful save from OK or the conflict dialog. A new schedule
    /// (empty CodeName) is counted in the usage statistics before the dialog closes with a true
    /// result.
    /// </summary>
    private void OnDeleteComplete()
    {
      if (string.IsNullOrEmpty(this.CodeName))
        UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ProjManNewSchedule);
      this._model.DialogResult = true;
      this.DialogResult = new bool?(true);
      this.CloseWindow();
    }

    /// <summary>
    /// Joins the async save chain. For a schedule, both the schedule and the resources saves must
    /// have reported back. If the record was renamed (CodeName set and different from
    /// ScheduleName), the old record is deleted first and SaveComplete runs in the delete callback.
    /// Otherwise SaveComplete runs only once the template save has set its flag.
    /// </summary>
    private void OnComplete(Action SaveComplete)
    {
      if (this._scheduleAsyncComplete && this._schedulableResourcesComplete)
      {
        if (!string.IsNullOrEmpty(this.CodeName) && this.CodeName != this.ScheduleName)
          this.Xm8State.CoreTables.InstanceData.DeleteAsync(InstanceDataType.Schedule, this.CodeName, (Action<bool>) (complete => SaveComplete()));
        else
          SaveComplete();
      }
      else
      {
        if (!this._templateComplete)
          return;
        SaveComplete();
      }
    }

    /// <summary>
    /// Checks run in order: a name is required, then the start date. Templates are saved without
    /// checking for conflicts, while schedules are checked for resource conflicts first.
    /// </summary>
    private void OnOkButtonClicked()
    {
      if (this.ReadOnly)
      {
        this.DialogResult = new bool?(false);
      }
      else
      {
        if (string.IsNullOrEmpty(this.ScheduleName))
        {
          this.SendWarning(RS.FIELD_CANT_BE_EMPTY((object) RS.PROJMAN_UI_NAME));
          this.SaveCompleted = false;
        }
        else if (!this._scheduleListPresenter.ValidateStartDate())
        {
          // Any colon is stripped from the start label before it is put into the "can't be empty"
          // message.
          this.SendWarning(RS.FIELD_CANT_BE_EMPTY((object) RS.PROJMAN_UI_START.Replace(":", string.Empty)));
          this.SaveCompleted = false;
        }
        else if (this.ModeSchedule == ScheduleMode.Template)
        {
          this.SaveData(new Action(this.OnDeleteComplete));
        }
        else
        {
          List<ScheduleTask> conflicts = AdjustSchedule.GetListOfConflicts(this.ScheduleDocument);
          // The flag is true only when the resources are set to DoNotShow and every conflict is
          // marked AllowConflict. Example: DoNotShow with three conflicts, one not allowed, leaves
          // it false, so the dialog is shown.
          bool flag = false;
          if (this.SchedulableResourceDocuments.DoNotShow)
          {
            flag = true;
            foreach (ScheduleTask scheduleTask in conflicts)
            {
              if (!scheduleTask.AllowConflict)
              {
                flag = false;
                break;
              }
            }
          }
          if (conflicts.Count > 0 && !flag)
          {
            ConflictAllowModel conflictAllowModel = new ConflictAllowModel(this.Xm8State, conflicts, this.SchedulableResourceDocuments);
            this._conflictPresenter = new ConflictAllowPresenter(conflictAllowModel);
            this._conflictPresenter.WindowClosedEvent += new Presenter<ConflictAllowModel>.ClosedAction(this.ConflictPresenterOnWindowClosedEvent);
            Action<ConflictAllowPresenter> showConflictAllowView = this.ShowConflictAllowView;
            // Without a host handler, no dialog appears and nothing is saved.
            if (showConflictAllowView == null)
              return;
            showConflictAllowView(this._conflictPresenter);
          }
          else
            this.SaveData(new Action(this.OnDeleteComplete));
        }
      }
    }

    /// <summary>
    /// Both branches first check whether the name exists. A name already in use by a different
    /// record (not the one this document was loaded as) is rejected, and a new record whose name
    /// exists is rejected too. Example: editing "Alpha" and renaming it to an existing "Beta"
    /// warns; renaming it to an unused "Beta" saves "Beta", and OnComplete then deletes "Alpha".
    /// SaveComplete runs only when every async step has reported back.
    /// </summary>
    private void SaveData(Action SaveComplete)
    {
      this.IsBusy = true;
      this.BusyTextType = BusyIndicatorType.Searching;
      if (this.ModeSchedule == ScheduleMode.Schedule)
      {
        this.Xm8State.CoreTables.InstanceData.ExistsAsync(InstanceDataType.Schedule, this.ScheduleName, (Action<bool>) (exists =>
        {
          // The busy indicator is cleared as soon as the exists check returns, before the save
          // calls run.
          this.IsBusy = false;
          if (exists && this.ScheduleName != null && !this.ScheduleName.Equals(this.ScheduleDocument.Name))
          {
            this.SendWarning(RS.EWD2_ALREADY_IN_USE_((object) this.ScheduleName));
          }
          else
          {
            // A null CodeName means a new record, so any existing record with this name blocks the
            // save.
            if (this.CodeName == null)
            {
              if (exists)
              {
                this.SendWarning(RS.DATA_TRANS_ALREADY_EXIST((object) this.ScheduleName));
                return;
              }
            }
            // The name is written into the document and its tasks before serializing, so the
            // stored bytes carry the new name.
            this.ScheduleDocument.Name = this.ScheduleName;
            AdjustSchedule.SetScheduleNameInTasks(this.ScheduleDocument, this.SchedulableResourceDocuments, this.ScheduleName);
            // The delimited summary is taken from the document before serializing and is stored
            // next to the bytes.
            string delimitedString = this.ScheduleDocument.GetDelimitedString();
            byte[] bytes;
            if (!XactDoc.Save((XactDoc) this.ScheduleDocument, out bytes))
            {
              this.SendWarning(Core.Data.Res.RS.COULD_NOT_SAVE_XML);
            }
            else
            {
              // Both flags are reset before the chain starts, so OnComplete cannot act on values
              // left from an earlier save.
              this._scheduleAsyncComplete = false;
              this._schedulableResourcesComplete = false;
              // The existence result is passed as the add-or-update hint. The resources are
              // serialized and saved only in the callback, so the two writes run one after the
              // other.
              this.Xm8State.CoreTables.InstanceData.AddOrUpdateAsync(new bool?(exists), InstanceDataType.Schedule, this.ScheduleName, delimitedString, bytes, (Action<bool>) (complete =>
              {
                this._scheduleAsyncComplete = true;
                if (!XactDoc.Save((XactDoc) this.SchedulableResourceDocuments, out bytes))
                {
                  this.SendWarning(Core.Data.Res.RS.COULD_NOT_SAVE_XML);
                }
                else
                {
                  // The resources are stored as a single unnamed record, so no exists hint is
                  // given.
                  this.Xm8State.CoreTables.InstanceData.AddOrUpdateAsync(new bool?(), InstanceDataType.SchedulableResources, string.Empty, string.Empty, bytes, (Action<bool>) (completed =>
                  {
                    this._schedulableResourcesComplete = true;
                    this.OnComplete(SaveComplete);
                  }));
                }
              }));
            }
          }
        }));
      }
      else
      {
        // Any mode other than Schedule or Template does nothing.
        if (this.ModeSchedule != ScheduleMode.Template)
          return;
        this.Xm8State.CoreTables.InstanceData.ExistsAsync(InstanceDataType.ScheduleTemplate, this.ScheduleName, (Action<bool>) (exists =>
        {
          this.IsBusy = false;
          if (exists && this.ScheduleName != null && !this.ScheduleName.Equals(this.ScheduleDocument.Name))
          {
            this.SendWarning(RS.EWD2_ALREADY_IN_USE_((object) this.ScheduleName));
          }
          else
          {
            if (this.CodeName == null)
            {
              if (exists)
              {
                this.SendWarning(RS.DATA_TRANS_ALREADY_EXIST((object) this.ScheduleName));
                return;
              }
            }
            this.ScheduleDocument.Name = this.ScheduleName;
            AdjustSchedule.SetScheduleNameInTasks(this.ScheduleDocument, this.SchedulableResourceDocuments, this.ScheduleName);
            byte[] bytes;
            if (!XactDoc.Save((XactDoc) this.ScheduleDocument, out bytes))
            {
              this.SendWarning(Core.Data.Res.RS.COULD_NOT_SAVE_XML);
            }
            else
            {
              // Templates store TemplateDescription in place of the delimited summary.
              this.Xm8State.CoreTables.InstanceData.AddOrUpdateAsync(new bool?(exists), InstanceDataType.ScheduleTemplate, this.ScheduleName, this.TemplateDescription, bytes, (Action<bool>) (complete =>
              {
                this._templateComplete = true;
                // A renamed template has its old record deleted here, unlike schedules, which do
                // it in OnComplete; in both cases OnComplete then runs SaveComplete.
                if (this.CodeName != null && this.CodeName != this.ScheduleName)
                  this.Xm8State.CoreTables.InstanceData.DeleteAsync(InstanceDataType.ScheduleTemplate, this.CodeName, (Action<bool>) (b => this.OnComplete(SaveComplete)));
                else
                  this.OnComplete(SaveComplete);
              }));
            }
          }
        }));
      }
    }

    /// <summary>
    /// Tasks are matched to the snapshot by the resource's tag text; resources with no match keep
    /// their current tasks. The restored resources are then saved and the dialog closes with a
    /// false result, or closes at once if serialization fails.
    /// </summary>
    private void OnCancelButtonClicked()
    {
      foreach (SchedulableResourceDoc schedulableResourceDoc in (XactDocContainer<SchedulableResourceDoc>) this.SchedulableResourceDocuments)
      {
        SchedulableResourceDoc doc;
        if (this._originalSchedulableResourcesDoc.Get(schedulableResourceDoc.TagInfo.Tag.ToString(), out doc))
          schedulableResourceDoc.ScheduleTasks = new ScheduleTasksDoc(doc.ScheduleTasks);
      }
      byte[] bytes;
      if (!XactDoc.Save((XactDoc) this.SchedulableResourceDocuments, out bytes))
      {
        this.DialogResult = new bool?(false);
        this.CloseWindow();
      }
      else
        this.Xm8State.CoreTables.InstanceData.AddOrUpdateAsync(new bool?(), InstanceDataType.SchedulableResources, string.Empty, string.Empty, bytes, (Action<bool>) (completed =>
        {
          this.DialogResult = new bool?(false);
          this.CloseWindow();
        }));
    }

    /// <summary>
    /// Saves only when the conflict dialog returned true; false or null ends the attempt.
    /// </summary>
    private void ConflictPresenterOnWindowClosedEvent([NotNull] ConflictAllowModel model)
    {
      bool? dialogResult = this._conflictPresenter.DialogResult;
      if (!dialogResult.GetValueOrDefault())
        return;
      this.SaveData(new Action(this.OnDeleteComplete));
    }

    /// <summary>
    /// Saves first, then records the saved name as CodeName. Later saves then treat the record as
    /// existing and do not delete it as a rename. The upload window runs from five days before the
    /// schedule's start to five days after its finish.
    /// </summary>
    private void OnUploadButtonClicked()
    {
      this.SaveData((Action) (() =>
      {
        this.CodeName = this._model.ScheduleDocument.Name;
        UploadToXAData uploadToXaData = new UploadToXAData() { ScheduleNames = new List<string>() { this._model.ScheduleDocument.Name }, GanttChartType = GanttChartType.Timeline, TopHeaderDisplay = TopHeaderDisplay.Weeks, StartTime = this._model.ScheduleDocument.StartDate.AddDays(-5), EndTime = this._model.ScheduleDocument.FinishDate.AddDays(5) };
        UploadToXAPresenter toXaPresenter = new UploadToXAPresenter(new UploadToXAModel(this._model.Xm8State, new List<ScheduleDoc>() { this._model.ScheduleDocument }, uploadToXaData, this._model.SchedulableResourceDocuments, this._model.ScheduleDaysDoc));
        Action<UploadToXAPresenter> showUploadToXaView = this.ShowUploadToXAView;
        if (showUploadToXaView == null)
          return;
        showUploadToXaView(toXaPresenter);
      }));
    }

    /// <summary>
    /// Saves first, then builds a separate schedule-mode, editable list presenter over the same
    /// documents for printing. Nothing is built when the host has no print handler.
    /// </summary>
    private void OnPrintButtonClicked()
    {
      this.SaveData((Action) (() =>
      {
        this.CodeName = this._model.ScheduleDocument.Name;
        Action<ScheduleListPresenter> printScheduleDetails = this.PrintScheduleDetails;
        if (printScheduleDetails == null)
          return;
        ScheduleListPresenter scheduleListPresenter = new ScheduleListPresenter(new ScheduleListModel(this._model.Xm8State, this._model.ScheduleDocument, this._model.SchedulableResourceDocuments, this._model.ScheduleDaysDoc, ScheduleMode.Schedule, false));
        PrintScheduleDetails(scheduleListPresenter);
      }));
    }

    /// <summary>
    /// Only one of the template and schedule areas is visible, chosen by mode; anything other than
    /// Schedule counts as template.
    /// </summary>
    private void FormContentEnableDisable()
    {
      if (this.ModeSchedule == ScheduleMode.Schedule)
      {
        this.TemplatesVisibility = Visibility.Collapsed;
        this.SchedulesVisibility = Visibility.Visible;
      }
      else
      {
        this.TemplatesVisibility = Visibility.Visible;
        this.SchedulesVisibility = Visibility.Collapsed;
      }
    }

    /// <summary>
    /// Fresh documents are assigned before the requests start, so the properties are never left
    /// unset. A null or unloadable result is replaced by an empty document, so loading goes on even
    /// when no data was stored.
    /// </summary>
    private void InitDocsAsync()
    {
      this.SchedDaysDoc = new SchedulableDaysDoc();
      this.SchedulableResourceDocuments = new SchedulableResourcesDoc();
      this.Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.SchedulableDays, (Action<bool, byte[]>) ((complete, bytes) =>
      {
        if (bytes == null || !this.SchedDaysDoc.Load(bytes, new bool?(true)))
          this.SchedDaysDoc = new SchedulableDaysDoc();
        this._isSchedulableDaysComplete = true;
        this.InitDocsComplete();
      }));
      this.Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.SchedulableResources, (Action<bool, byte[]>) ((complete, bytes) =>
      {
        if (bytes == null || !this.SchedulableResourceDocuments.Load(bytes, new bool?(true)))
          this.SchedulableResourceDocuments = new SchedulableResourcesDoc();
        this._isSchedulableResourcesComplete = true;
        this.InitDocsComplete();
      }));
    }

    /// <summary>
    /// Called by each load callback; only the second one to finish goes on to LoadData.
    /// </summary>
    private void InitDocsComplete()
    {
      if (!this._isSchedulableDaysComplete || !this._isSchedulableResourcesComplete)
        return;
      this.LoadData();
    }

    /// <summary>
    /// A null or empty name gives the bare viewer or editor caption; otherwise the result has the
    /// form name, " - ", caption.
    /// </summary>
    private void SetTitle([CanBeNull] string name)
    {
      if (this.ModeSchedule == ScheduleMode.Schedule)
      {
        string str = this.ReadOnly ? RS.PROJMAN_UI_SCHEDULE_VIEWER : RS.PROJMAN_UI_SCHEDULE_EDITOR;
        this.WindowTitle = string.IsNullOrEmpty(name) ? str : name + " - " + str;
      }
      else
      {
        string str = this.ReadOnly ? RS.PROJMAN_UI_TEMPLATE_VIEWER : RS.PROJMAN_UI_TEMPLATE_EDITOR;
        this.WindowTitle = string.IsNullOrEmpty(name) ? str : name + " - " + str;
      }
    }

    private void LoadData()
    {
      this.SetTitle(this.CodeName);
      if (this.ModeSchedule == ScheduleMode.Schedule)
        this.LoadScheduleData();
      else
        this.LoadTemplateData();
    }

    /// <summary>
    /// With a CodeName, the stored record is fetched and loaded into the existing document before
    /// the list is built; without one, a new, empty schedule is edited.
    /// </summary>
    private void LoadScheduleData()
    {
      if (!string.IsNullOrEmpty(this.CodeName))
      {
        this.Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.Schedule, this.CodeName, (Action<bool, string, byte[]>) ((loaded, description, bytes) =>
        {
          // Assigning ScheduleName also sets the window title.
          this.ScheduleName = this.CodeName;
          this.ScheduleDocument.Load(bytes, new bool?(true));
          this.ScheduleListInit();
        }));
      }
      else
        this.ScheduleListInit();
    }

    private void LoadTemplateData()
    {
      if (!string.IsNullOrEmpty(this.CodeName))
      {
        this.Xm8State.CoreTables.InstanceData.GetAsync(InstanceDataType.ScheduleTemplate, this.CodeName, (Action<bool, string, byte[]>) ((loaded, description, bytes) =>
        {
          this.ScheduleName = this.CodeName;
          // Templates also restore their stored description, which SaveData writes back.
          this.TemplateDescription = description;
          this.ScheduleDocument.Load(bytes, new bool?(true));
          this.ScheduleListInit();
        }));
      }
      else
        this.ScheduleListInit();
    }

    /// <summary>
    /// Builds the list presenter over the same document objects that this presenter saves, so edits
    /// in the list are what SaveData stores. The upload flag is only set true here; the
    /// ScheduleTasksUpdated handler keeps it in step afterwards.
    /// </summary>
    [NotNull]
    private ScheduleListPresenter CreateScheduleListPresenter()
    {
      ScheduleListModel model = new ScheduleListModel(this.Xm8State, this.ScheduleDocument, this.SchedulableResourceDocuments, this.SchedDaysDoc, this.ModeSchedule, this.ReadOnly);
      this._scheduleListPresenter = new ScheduleListPresenter(model);
      this._scheduleListPresenter.Initialized();
      this._scheduleListPresenter.EstimateImported += new ScheduleListPresenter.ImportedEstimateEventHandler(this.ScheduleListPresenterOnEstimateImported);
      if (this._scheduleListPresenter.ScheduleListCollection.Count > 0)
        this.ScheduleCanBeUploaded = true;
      return this._scheduleListPresenter;
    }

    /// <summary>
    /// Removes the handlers attached to the child presenters; the conflict presenter exists only
    /// after a save has found conflicts.
    /// </summary>
    public void CleanUp()
    {
      if (this._scheduleListPresenter != null)
        this._scheduleListPresenter.EstimateImported -= new ScheduleListPresenter.ImportedEstimateEventHandler(this.ScheduleListPresenterOnEstimateImported);
      if (this._conflictPresenter == null)
        return;
      this._conflictPresenter.WindowClosedEvent -= new Presenter<ConflictAllowModel>.ClosedAction(this.ConflictPresenterOnWindowClosedEvent);
    }
  }
}
