using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Core.Sys;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.MP.Model;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.ProjReprice;

namespace Ixrerio.MP.EWD.Model
  {
  public class GroupingPadModel : Core.Sys.IModel
    {
    internal delegate void OnPropertyChangedDelegate(string propertyName);
    // ReSharper disable once InconsistentNaming
    internal event OnPropertyChangedDelegate PropertyChanged;

    internal delegate void ShowMessageDelegate(string message, bool returnYesNoResult, MessageBoxModel.MessageBoxDialogClosed closed);
    internal event ShowMessageDelegate ShowMessage;

    // ReSharper disable once InconsistentNaming
    internal delegate bool EventShowGroupingSmartList(Ixrerio.MP.Proj.Presenter.EstGroupSLPresenter presenter);
    // ReSharper disable once InconsistentNaming
    internal event EventShowGroupingSmartList ShowGroupingSmartListEvent;

    // ReSharper disable once InconsistentNaming
    internal delegate void UIExchangeEstUICommDelegate(EstUICommunicateEventArgs e, EstData _estData);
    // ReSharper disable once InconsistentNaming
    internal event UIExchangeEstUICommDelegate UIExchangeEstUICommunicateEvent;
    // ReSharper disable once InconsistentNaming
    internal event Action ShowFormEvent;

    /// <summary>
    /// Called to change the state of the autocomplete box wait and stop waiting
    /// </summary>
    internal event Action<bool> SetAutoCompleteEvent;

    // ReSharper disable once InconsistentNaming
    private const char SEP = ',';

    private GroupingPadState _state = GroupingPadState.Unknown;
    public bool GroupingChanged;
    internal string _defaultBtn;
    internal EstData _estData;
    internal Ixrerio.Busi.EDPL.EDPL _edpl;
    internal GroupingItem[] _groupItems;
    private IGroupCode _grpCodeTbl;
    private GroupingItem[] _oldItems;
    private string _previousSelectedCodes = string.Empty;
    private string _lastCode;

    /// <summary>
    /// The coverages that the EWD uses
    /// </summary>
    public List<CoverageDataRow> Coverages { get; set; }

    private bool _readOnly;
    internal bool _handleTextChanged;
    private string _codeText;
    private string _coverageLabel;
    private string _nameText;
    private bool _companyReadOnly;
    private bool _codeReadOnly;
    private bool _nameEnabled;
    private DimensionDefaultOption _selectedDefaultOption;
    private bool _continuedAdding;
    private string _newTranslated;
    private string _editTranslated;
    private string _deleteTranslated;
    internal bool ShowDefaultDimensions { get; private set; }

    /// <summary>
    /// Backing field for Default Dimensions currently rendered on the EWD
    /// </summary>
    internal DimensionDefaultOption SelectedDefaultOption
      {
      // Never null: with nothing chosen yet the "None" option is returned, so bindings always have
      // an item to show.
      get { return _selectedDefaultOption ?? _noneOption; }
      set
        {
        _selectedDefaultOption = value;
        // Any assignment marks the grouping dirty, even re-selecting the same option.
        GroupingChanged = true;
        }
      }

    /// <summary>
    /// Default Dimension Options for combobox
    /// </summary>
    internal ObservableCollection<DimensionDefaultOption> DimensionOptions { get; private set; }

    private DimensionDefaultOption _customOption;
    private DimensionDefaultOption _noneOption;

    internal bool CompanyReadOnly
    {
      get
        {
          return _companyReadOnly;
        }

      set
        {
        // Read-only mode always wins: passing false leaves the field read-only while _readOnly is
        // set.
        _companyReadOnly = value || _readOnly;
      }
    }

    internal bool CodeReadOnly
    {
      get
        {
          return _codeReadOnly;
        }

      set
        {
        // Read-only mode always wins over the requested value.
        _codeReadOnly = value || _readOnly;
      }
    }

    internal bool NameEnabled
    {
      get
        {
          return _nameEnabled;
        }

      set
        {
        // The name box can only be enabled when the pad is not read-only.
        _nameEnabled = value && !_readOnly;
      }
    }

    public int MaxTextBoxLength { get; set; }

    internal string NewBtnText { get; set; }
    internal string EditBtnText { get; set; }
    internal string DeleteBtnText { get; set; }

    internal string CoverageLabel
    {
      get
        {
          return _coverageLabel ?? "";
        }

      set
        {
        _coverageLabel = value;
      }
    }

    internal string CodeText
    {
      get
        {
          return _codeText ?? "";
        }

      set
        {
        if (_codeText != value)
          {
          // A changed value is run through ValidateCodeText first, so a code already used by a
          // sibling grouping comes back as the grouping's current code instead of the typed one.
          value = ValidateCodeText(value);

          _codeText = value;
          }
      }
    }

    internal string NameText
    {
      get
        {
          return _nameText ?? "";
        }

      set
        {
        _nameText = value;
      }
    }

    internal int CompanyIndex { get; set; }
    internal ObservableCollection<string> NameList { get; set; }

    internal ObservableCollection<CoverageDataRow> CompanyList { get; set; }

    /// <summary>
    /// Gets and sets whether the Grouping pad buttons are visible
    /// </summary>
    internal bool ButtonsVisible { get; set; }
    internal object CompanyItem { get; set; }
    internal int ButtonTopLoc { get; set; }

    /// <summary>
    /// Gets and sets whether the new grouping button is the default
    /// </summary>
    internal bool NewBtnIsDefault { get; set; }

    /// <summary>
    /// Gets and sets whether the edit grouping button is the default
    /// </summary>
    internal bool EditBtnIsDefault { get; set; }

    /// <summary>
    /// Gets and sets whether the delete grouping button is the default
    /// </summary>
    internal bool DeleteBtnIsDefault { get; set; }

    internal bool ContinuedAdding
      {
      set { _continuedAdding = value; }
      }

    public IXm8State Xm8State { get; set; }

    /// <summary>
    /// Backing field for whether or not the Default Dimension Controls should be enabled
    /// </summary>
    internal bool IsDefaultDimensionEnabled { get; private set;  }

    /// <summary>
    /// Loading finishes asynchronously: StartedLoading is raised before the constructor returns,
    /// while field setup, read-only state and the UIExchange subscription happen only when the
    /// autocomplete list arrives, followed by FinishedLoading.
    /// </summary>
    public GroupingPadModel([NotNull]Ixrerio.Busi.EDPL.EDPL edpl, bool readOnly, List<CoverageDataRow> coverages, IGroupCode grpCodeTbl,
      DefaultGroupSizesDoc sizesDoc, bool isExpressView
      )
      {
      IsDefaultDimensionEnabled = true;
      Coverages = coverages;
      NameList = new ObservableCollection<string>();
      CompanyList = new ObservableCollection<CoverageDataRow>();
      Xm8State = edpl.ED.Xm8State;

      // Starts empty so SetFields and SetReadOnly in the load callback see zero items rather than
      // null.
      _groupItems = new GroupingItem[0];

      ShowDefaultDimensions = false;
      ButtonTopLoc = 81;

      InitializeTranslatedStrings();
      NewBtnText = _newTranslated;
      EditBtnText = _editTranslated;
      DeleteBtnText = _deleteTranslated;

      CoverageLabel = Xm8State.IsAvailable(AvailableEnum.XCL_COVERAGE_LIMITNAME) ? RS.EWD2_LIMIT_LABEL : RS.EWD2_COVERAGE_LABEL;

      _defaultBtn = _newTranslated;

      _edpl = edpl;
      _estData = edpl.ED;
      _grpCodeTbl = grpCodeTbl;
      MaxTextBoxLength = 50;

      // Must run before the async load so DimensionOptions and the None option exist before any
      // grouping is shown.
      InitializeDefaultDimensions(sizesDoc);
      GetAutoCompleteValuesAsync(tempList =>
        {
        foreach (var s in tempList)
          {
          if (!string.IsNullOrEmpty(s) && !NameList.Contains(s))
            NameList.Add(s);
          }

        // _handleTextChanged stays false until fields are filled, so filling them does not write
        // back into the grouping docs.
        SetFields(_groupItems);
        _handleTextChanged = true;
        // With no items selected and the pad editable, this drops straight into Adding.
        SetReadOnly(readOnly);
        if (_estData.UIExchange != null)
          {
          _estData.UIExchange.EstUICommunicate += UIExchangeEstUICommunicate;
          }

        FinishedLoading?.Invoke(this, null);
      });

      StartedLoading?.Invoke(this, null);
    }

    public event EventHandler StartedLoading;
    public event EventHandler FinishedLoading;

    private void InitializeTranslatedStrings()
      {
      _newTranslated = RS.CREATION_TYPE_NEW;
      _editTranslated = RS.EWD2_EDIT;
      _deleteTranslated = Core.Data.Res.RS.DELETE;
      }

    /// <summary>
    /// Option order is fixed: None first, then each size from the document in its order, then
    /// Custom last.
    /// </summary>
    private void InitializeDefaultDimensions(DefaultGroupSizesDoc sizesDoc)
      {
      DimensionOptions = new ObservableCollection<DimensionDefaultOption>();

      //Add None option:
      var none = RS.NONE;
      _noneOption = new DimensionDefaultOption()
        {
        Name = "None",
        DisplayName = none,
        Type = DimensionDefaultOption.DimensionType.None
        };
      DimensionOptions.Add(_noneOption);

      //grab all 'standard' sizes
      if (sizesDoc != null && sizesDoc.GetFirst(out var docSize))
        {
        do
          {
          var dimension = docSize.Name;
          var displayName = GetDimensionTranslation(dimension);
          DimensionOptions.Add(new DimensionDefaultOption()
            {
            Name = dimension,
            DisplayName = displayName,
            Width = docSize.Width,
            Length = docSize.Length,
            Height = docSize.Height,
            Type = DimensionDefaultOption.DimensionType.Default
            });
          }
        while (sizesDoc.GetNext(ref docSize));
        }

      //Add the 'custom' option
      var temp = RS.EWD2_CUSTOM_1;
      // The resource string carries a trailing number; removing every "1" and trimming leaves the
      // bare label, e.g. "Custom 1" becomes "Custom".
      var custom = temp.Replace("1", "").Trim(); //Remove " 1" from the label for the UI
      _customOption = new DimensionDefaultOption()
        {
        Name = "Custom",
        DisplayName = custom,
        Type = DimensionDefaultOption.DimensionType.Custom
        };
      DimensionOptions.Add(_customOption);
      }

    /// <summary>
    /// Translates the size names of the treeview file, which does not have a standard naming format
    /// </summary>
    /// <param name="realName">Name of the size we want to translate name for</param>
    /// <returns>The translated name, defaulting to realName if no translation was found</returns>
    private string GetDimensionTranslation(string realName)
      {
      // Matching ignores case; "Medium" and "Average" share one translated label.
      var upper = realName.ToUpperInvariant();

      switch (upper)
        {
          case "EXTRA SMALL":
            return RS.DIMENSION_EXTRA_SMALL;

          case "SMALL":
            return RS.DIMENSION_SMALL;

          case "MEDIUM":
          case "AVERAGE":
            return RS.DIMENSION_AVERAGE;

          case "LARGE":
            return RS.DIMENSION_LARGE;

          case "EXTRA LARGE":
            return RS.DIMENSION_EXTRA_LARGE;

          default:
            return realName;
        }
      }

    /// <summary>
    /// This method is called when the EWD is being viewed in Express view. It determines which dimension from the TreeView(DefaultGroupSizes.eds)
    /// matches the dimensions on the selected Grouping (if any)
    /// </summary>
    /// <returns>
    /// Returns true when the single Dim matches a value from the TreeView. True is also returned when the Grouping does not have any Dims
    /// Returns false when the Grouping has more than one Dim, or an existing Dim does not match a value from the TreeView
    ///</returns>
    internal bool CheckSetSelectedDefaultOption(GroupingDoc grpDoc)
      {
      // Not applicable to this client
      if (DimensionOptions == null || !ShowDefaultDimensions)
        return false;

      // A null grouping or one without dimensions is treated as matching None.
      if (grpDoc is not { Dim: not null })
        {
        SelectedDefaultOption = _noneOption;
        return true;
        }

      // First() throws if the Custom option is missing; InitializeDefaultDimensions always adds
      // it.
      var customOption = DimensionOptions.Where(c => c.Type == DimensionDefaultOption.DimensionType.Custom).First();

      // Multiple Dimension Found
      if (grpDoc.Dim.Count > 1)
        {
        SelectedDefaultOption = customOption;
        // More than one dimension cannot be shown as one preset, so the controls are disabled.
        IsDefaultDimensionEnabled = false;
        return false;
        }

      // Single Dimension Found
      if (grpDoc.Dim.Count == 1)
        {
        // Count said one entry but none could be read; fall back to None.
        if (!grpDoc.Dim.GetFirst(out DimSubroomDoc dimSubroomDoc))
          {
          SelectedDefaultOption = _noneOption;
          return true;
          }
        double height;
        double width;
        double length;

        // the order or pulling these values is important
        if (dimSubroomDoc.GetHH(out height) && dimSubroomDoc.GetWW(out width) && dimSubroomDoc.GetLL(out length))
          SelectedDefaultOption = DimensionOptions.Where(d => SysMath.CompareDoubles(d.Length, length) == 0 &&
                                                                      SysMath.CompareDoubles(d.Width, width) == 0 &&
                                                                      SysMath.CompareDoubles(d.Height, height) == 0
          ).FirstOrDefault() ?? customOption;
        else
          SelectedDefaultOption = customOption;

        // A Custom result means the sizes are not a preset, so the controls are disabled and false
        // is returned.
        if (SelectedDefaultOption == customOption)
          {
          IsDefaultDimensionEnabled = false;
          return false;
          }

        return true;
        }

      // Grouping has no exisiting dimensions
      SelectedDefaultOption = _noneOption;
      // Re-enables the controls that an earlier multi-dimension or custom grouping may have
      // disabled.
      IsDefaultDimensionEnabled = true;
      return true;
      }

    /// <summary>
    /// Action that returns the list(all) that was changed in grouping and then updates the items
    /// </summary>
    public event Func<GroupingItem[], bool> GroupingsEdited;
    public event Func<GroupingPadButtonsState> GroupingStateChangedToAdding;
    public event Func<bool> GroupingStateChangedToEditing;

    /// <summary>
    /// Event raised when the edit grouping is clicked, but not OK has been clicked.
    /// We need to call into express to get the bound groupings ready for edit.
    /// </summary>
    public event Action EditCancelButtonClicked;

    public Action ReFocus { get; set; }

    public void ItemsSelected(GroupingItem[] items)
      {
      _groupItems = items;
      if (items != null)
        {
        // Zero or one item shows as Showing; two or more as ShowingMultiple. The forced change
        // refreshes fields even if the state is unchanged.
        ChangeState(items.Length <= 1 ? GroupingPadState.Showing : GroupingPadState.ShowingMultiple, true);
        }
      }

    public void StartAdding()
      {
      StartAdding(false);
      }

    public void StartAdding(bool continuing)
      {
      ButtonsVisible = true;
      // The previous selection is kept so Escape or a read-only switch can restore it.
      _oldItems = _groupItems;
      ChangeState(GroupingPadState.Adding);
      _groupItems = new GroupingItem[0];
      SetFields(_groupItems);

      _continuedAdding = continuing;
      }

    public void StartEditing(GroupingItem[] items)
      {
      // Forcing Unknown first makes the following ChangeState always run the editing setup.
      ResetState();
      if (items != null)
        {
        ChangeState(items.Length == 1 ? GroupingPadState.Editing : GroupingPadState.EditingMultiple, true);
        // Assigned after ChangeState, so the editing branch never calls SetFields with these
        // items.
        _groupItems = items;
        }
      ButtonsVisible = false;
      }

    public void StartGrouping()
      {
      ButtonsVisible = true;
      _oldItems = _groupItems;
      ChangeState(GroupingPadState.Grouping);
      _groupItems = new GroupingItem[0];
      SetFields(_groupItems);
      }

    public void SetChanges()
      {
      SetCodeFromName(NameText.Trim());
      NameCodeCovTextChanged(false);
      }

    public void SetReadOnly(bool value)
      {
      if (value != _readOnly)
        {
        _readOnly = value;
        var items = _groupItems;
        // While adding or grouping, _groupItems is the empty working set; the real selection is in
        // _oldItems.
        if (_state == GroupingPadState.Adding || _state == GroupingPadState.Grouping)
          items = _oldItems;

        // Editable with nothing selected goes into Adding; otherwise the selection is shown again
        // and the current state re-applied so the read-only rules take effect.
        if (!_readOnly && items.Length == 0)
          {
          StartAdding();
          }
        else
          {
          ItemsSelected(items);
          ChangeState(_state, true);
          }
        }
      }

    public void ShowForm()
      {
      // Text changes raised while the form appears are ignored so they do not alter the grouping.
      _handleTextChanged = false;
      ShowFormEvent?.Invoke();
      _handleTextChanged = true;
      }

    internal void SetAutoComplete(bool autoComplete)
      {
      SetAutoCompleteEvent?.Invoke(autoComplete);
      }

    internal bool GetReadOnly()
      {
      return _readOnly;
      }

    internal void YesNoMessageClosed(Result result, MessageBoxModel messageBoxModel)
      {
      if (result == Result.Yes)
        {
        ChangeSelectedGroupsCoverages();
        }
      }

    private void GetAutoCompleteValuesComplete(string[] tempList)
      {
      foreach (var s in tempList)
        {
        if (!string.IsNullOrEmpty(s) && !NameList.Contains(s))
          NameList.Add(s);
        }
      }

    private void GetAutoCompleteValuesAsync(Action<string[]> onComplete)
      {
      // The list is filled from display descriptions of the profile's group codes, skipping
      // empties and duplicates and sorted; a null result still calls onComplete with an empty
      // array so loading completes.
      _grpCodeTbl.GetSelectionItemsAsync(Xm8State.ProfileCode, null, items =>
        {
          if (items == null)
            {
            GetAutoCompleteValuesComplete(new string[0]);
            SysAction.RunAction(onComplete, new string[0]);
            return;
            }
          // SSCA-28556
          var tempList = new List<string>();
          var translate = Xm8State.Translator;
          foreach (var rec in items)
            {
            var desc = rec.Description;
            var trDesc = translate.GrpDescToDisplay(desc);
            if (!string.IsNullOrEmpty(trDesc)
              // SSCA-28556
              && !tempList.Contains(trDesc)
              )
              tempList.Add(trDesc);
            }
          tempList.Sort();

          // The same names are added here and again by the onComplete callback; the Contains check
          // keeps NameList free of duplicates.
          GetAutoCompleteValuesComplete(tempList.ToArray());
          SysAction.RunAction(onComplete, tempList.ToArray());
        }
      );
      }

    private void ChangeState(GroupingPadState newState)
      {
      ChangeState(newState, false);
      }

    /// <summary>
    /// Changes the fields on the pad based on the state of the pad.
    /// fields are changed (on the UI) when the property is set.
    /// </summary>
    /// <param name="newState">The new state of the grouping pad</param>
    /// <param name="forceChg">if true forces a change</param>
    private void ChangeState(GroupingPadState newState, bool forceChg)
      {
      // A repeated state is skipped unless forced, so forceChg is needed to redraw the same state.
      if ((newState == _state) && !forceChg)
        return;

      var doEditState = false;

      _state = newState;
      switch (_state)
        {
        case GroupingPadState.Showing:
        case GroupingPadState.ShowingMultiple:
               NewBtnText = RS.REP_UI_MENU_NEW.Replace("&", "");
               EditBtnText = RS.GRP_PAD_EDIT.Replace("&", "");
               DeleteBtnText = RS.GLOBAL_DELETE.Replace("&", "");

               NameEnabled = false;
               CodeReadOnly = true;
               CompanyReadOnly = true;
               SetFields(_groupItems);
               break;

        case GroupingPadState.Adding:
               NewBtnText = RS.GRP_PAD_APPEND.Replace("&", "");
               EditBtnText = RS.GRP_PAD_INSERT.Replace("&", "");
               DeleteBtnText = RS.GRP_PAD_ATTACH.Replace("&", "");

               NameEnabled = true;
               CodeReadOnly = false;
               CompanyReadOnly = false;
               break;

        case GroupingPadState.EditingMultiple:
        case GroupingPadState.Editing:
          // Multiple selections always lock to code-only editing; for one item the editing handler
          // decides, and without a handler the name stays editable.
          if (_state == GroupingPadState.EditingMultiple)
            doEditState = true;

          if (GroupingStateChangedToEditing != null && !doEditState)
            {
            doEditState = GroupingStateChangedToEditing();
            }

          NewBtnText = RS.GRP_PAD_OK.Replace("&", "");
          EditBtnText = RS.PL_CONTROLS_CANCEL.Replace("&", "");
          DeleteBtnText = RS.GLOBAL_DELETE.Replace("&", "");

          // Flags are toggled with text handling off so the change is not treated as a user edit.
          _handleTextChanged = false;
          NameEnabled = !doEditState;
          CodeReadOnly = doEditState;
          CompanyReadOnly = _readOnly;
          _handleTextChanged = true;
          break;

        case GroupingPadState.Grouping:
               NewBtnText = RS.GRP_PAD_OK.Replace("&", "");
               EditBtnText = RS.PL_CONTROLS_CANCEL.Replace("&", "");
               DeleteBtnText = RS.GLOBAL_DELETE.Replace("&", "");

               NameEnabled = true;
               CodeReadOnly = false;
               CompanyReadOnly = false;
               break;

      }
    }

    /// <summary>
    /// SetFields.each time items is set the fields are changed.
    // if nothing is being displayed the fields are cleared out.
    // if a single item is being displayed then the name list and the code list
    // are being set to display the name and code.
    // if multiple items are being displayed in the name list and code list are simply
    // the items being displayed separated by commas.
    /// </summary>
    /// <param name="items"></param>
    private void SetFields(GroupingItem[] items)
      {
      // Text handling is off while fields are filled so setting NameText and CodeText does not
      // write to the grouping or trigger code validation against it.
      _handleTextChanged = false;

      if (items != null)
        {
        int count = items.Length;

        if (count == 0)
          {
          NameText = string.Empty;
          CodeText = string.Empty;
          }
        else if (count == 1)
          {
          GroupingItem item = items[0];
          var grpCode = item.Code;
          var grpDesc = item.Desc;
          // Autocomplete is paused so filling the name does not open suggestions.
          SetAutoComplete(false);

          // When the code equals the description, or this is the root grouping, the raw code is
          // shown instead of a translated description.
          if (grpCode == item.Desc || _estData.RootGrpID == item.GrpID)
            {
            NameText = grpCode;
            }
          else
            {
            NameText = Xm8State.Translator.GrpDescToDisplay(grpDesc);
            }

          SetAutoComplete(true);
          CodeText = grpCode;
          }
        else
          {
          // Several items show their names joined by commas, e.g. "Kitchen,Bath", with an empty
          // code since there is no single code.
          string[] nameArray = new string[count];

          for (int grpCount = 0; grpCount < count; grpCount = checked(grpCount + 1))
            {
            string title = items[grpCount].Desc;
            nameArray[grpCount] = Xm8State.Translator.GrpDescToDisplay(title);
            }
          NameText = string.Join(SEP.ToString(), nameArray);
          CodeText = string.Empty;
          }
        }
      _handleTextChanged = true;
      }

    // Helper method is called when we know the name has changed.
    // It will always come from the UI.
    // The code is always based on the display name
    // Sets the code text field and sets the property changed
    private void SetCodeFromName(string dispName)
      {
      // The code always derives from the display name, and the setter then validates it against
      // sibling codes.
      var converter = new GroupingNameToCodeConverter(Xm8State.Translator);
      var code = converter.GetGroupingCode(dispName);
      CodeText = code;
      }

    private bool ShowGroupingSmartList(GroupingAddMethod? method)
      {
      SmartListModel.SLFlags flags = 0;
      if (_readOnly)
        {
        flags |= SmartListModel.SLFlags.SL_NO_ADD;
        flags |= SmartListModel.SLFlags.SL_READ_ONLY;
        flags |= SmartListModel.SLFlags.No_Preview;
        }
      // Adding allows several groupings to be picked at once.
      if (_state == GroupingPadState.Adding)
        flags |= SmartListModel.SLFlags.SelectMany;

      var grpFlagBits = new Ixrerio.MP.Proj.Model.EstGroupSLModel.GroupSLFlagBits[]
                        {
                        Ixrerio.MP.Proj.Model.EstGroupSLModel.GroupSLFlagBits.DoGroupingFlags
                        };

      // Codes from the last pick are passed back so the list can show them as the prior selection.
      var borrModel = new Ixrerio.MP.Proj.Model.EstGroupSLModel(_grpCodeTbl, _previousSelectedCodes.Split(','), grpFlagBits, flags, Xm8State) { Tag = method };
      var presenter = new Ixrerio.MP.Proj.Presenter.EstGroupSLPresenter(borrModel);
      presenter.WindowClosedEvent += OnGroupingSmartListClosed;
      return ShowGroupingSmartListEvent?.Invoke(presenter) ?? false;
      }

    public event Presenter<Ixrerio.MP.Proj.Model.EstGroupSLModel>.ClosedAction GroupingSmartListClosed;

    private void OnGroupingSmartListClosed([NotNull]Ixrerio.MP.Proj.Model.EstGroupSLModel model )
      {
      GroupingSmartListClosed?.Invoke(model);// notify window
      if (model.DialogAccepted)
        {
        // update the edt data values with the new name
        ObservableCollection<Ixrerio.Interface.ITables.GroupCodeRecord> slBindingList = model.Selections;
        if (slBindingList != null)
          {
          // All new items reuse the first current item's GrpID, or 0 when nothing is selected.
          int grpID = 0;
          if (_groupItems.Length > 0)
            grpID = _groupItems[0].GrpID;

          int size = slBindingList.Count;
          if (size > 0)
            {
            _groupItems = new GroupingItem[size];
            GroupingChanged = true;
            }
          else
            return;

          string[] values = new string[size];
          string[] codes = new string[size];
          for (int i = 0; i < size; i = checked(i + 1))
            {
            Ixrerio.Interface.ITables.GroupCodeRecord rec = slBindingList[i];
            var item = new GroupingItem();
            item.Desc = rec.Description;
            item.Code = SketchClient.GetValidCodeFromName(item.Desc);
            item.Type = rec.Type;

            // Items take the currently chosen coverage when one is selected.
            CoverageDataRow cd = CompanyItem as CoverageDataRow;
            if (cd != null)
              {
              item.CoverageID = cd.CoverageID;
              item.SubcoverageID = cd.SubCoverageID;
              }
            item.GrpID = grpID;
            values[i] = item.Desc;
            codes[i] = item.Code;
            _groupItems[i] = item;
            }
          const char sep = SEP;
          var value = string.Join(sep.ToString(CultureInfo.InvariantCulture), values);
          // Joined names are capped at 1000 characters before going into NameList and NameText.
          if (value.Length > 1000)
            value = value.Substring(0, 1000);
          _previousSelectedCodes = string.Join(SEP.ToString(CultureInfo.InvariantCulture), codes);
          NameList.Add(value);
          // One pick is editable by name and code; several show as a joined name with code locked.
          if (size == 1)
            {
            NameText = value;
            NameEnabled = true;
            CodeReadOnly = false;
            }
          else
            {
            NameText = value;
            CodeText = "";
            NameEnabled = false;
            CodeReadOnly = true;
            }
          }
        }
      }

    internal void GroupingSmartListItemsChanged([NotNull] string itemName, bool added)
      {
      if (added)
        NameList.Add(itemName);
      else
        NameList.Remove(itemName);
      }

    /// <summary>
    ///  Our NameText, Code and Coverage controls are
    /// being used differently if we are multiple selected
    /// we (as the editor of the groupings) need to reset
    /// the information of the groups to "empty" so the
    /// user has to do the edit again.
    /// </summary>
    /// <param name="OnComplete">The action to call when the method is complete</param>
    private void SyncGroupItemsAsync([NotNull] Action OnComplete)
      {
      // Multi-edit keeps the existing items as they are; the fields only show joined text.
      if (_state == GroupingPadState.EditingMultiple)
        {
        OnComplete();
        return;
        }

      if (_groupItems == null)
        {
        OnComplete();
        return;
        }

      int size = _groupItems.Length;
      // Multiple items are copied with the chosen coverage but without GrpID.
      if (size > 1)
        {
        var temp = new GroupingItem[size];
        for (var i = 0; i < size; i = checked(i + 1))
          {
          var item = new GroupingItem();
          {
            item.Code = _groupItems[i].Code;
            item.Type = _groupItems[i].Type;
            item.Desc = _groupItems[i].Desc;
            // have to get this from CompanyItem
            if (CompanyItem is CoverageDataRow cd)
              {
              item.CoverageID = cd.CoverageID;
              item.SubcoverageID = cd.SubCoverageID;
              }
            temp[i] = item;
          }
        }
        _groupItems = temp;
        OnComplete();
        }
      else
        {
        _grpCodeTbl.GetSelectionItemsAsync(Xm8State.ProfileCode, null, items =>
          {
          // One item is rebuilt from the code and name boxes; in Editing or Grouping only the
          // first comma-separated code is used.
          string[] values = CodeText.Trim().Split(SEP);
          int count = values.Length;

          if (_state == GroupingPadState.Editing || _state == GroupingPadState.Grouping)
            count = 1;
          var temp = new GroupingItem[count];
          for (var i = 0; i < count; i = checked(i + 1))
            {
            var item = new GroupingItem();
            item.Code = values[i];
            if (count > 1)
              item.Desc = string.Empty;
            else
              {
              var desc = Xm8State.Translator.GrpDescFromDisplay(NameText.Trim());
              item.Desc = desc;
              }
            // An empty description for a single item falls back to the code.
            if (item.Desc.Length == 0 && count == 1)
              item.Desc = item.Code;
            if (CompanyItem != null)
              {
              var cd = (CoverageDataRow)CompanyItem;
              item.CoverageID = cd.CoverageID;
              item.SubcoverageID = cd.SubCoverageID;
              item.Type = GetGrpType(item.Desc, items);
              }

            // Existing items keep their first item's GrpID and Type, overriding the type looked up
            // from the description.
            if (_groupItems.Length > 0)
              {
              item.GrpID = _groupItems[0].GrpID;
              item.Type = _groupItems[0].Type;
              }
            temp[i] = item;
            }
          _groupItems = temp;
          OnComplete();
        });
        }
      }

    internal GroupingType GetGrpType(string desc, ObservableCollection<GroupCodeSelectionItem> items)
      {
      // Returns 0 when items is null or no description matches.
      GroupingType type = 0;
      if (items != null)
        {
        var checkDesc = Xm8State.Translator.GrpDescFromDisplay(desc);
        foreach (GroupCodeSelectionItem item in items)
          {
          if (item.Description == checkDesc)
            {
            type = item.Type;
            break;
            }
          }
        }
      return type;
      }

    /// <summary>
    /// Editing and Grouping return the synced item; other states return an empty item carrying only
    /// the first item's coverage. Throws if _groupItems is empty.
    /// </summary>
    private GroupingItem[] GetItem()
      {
      var items = new List<GroupingItem>();
      if (_state == GroupingPadState.Editing || _state == GroupingPadState.Grouping)
        {
        items.Add(_groupItems[0]);
        }
      else
        {
        var item = new GroupingItem();
        item.CoverageID = this._groupItems[0].CoverageID;
        item.SubcoverageID = this._groupItems[0].SubcoverageID;
        items.Add(item);
        }
      return items.ToArray();
      }

    /// <summary>
    ///  This method changes the state back to Unknown
    /// it is used by the Express View only to reset state
    /// </summary>
    public void ResetState()
      {
      _state = GroupingPadState.Unknown;
      }

    // ReSharper disable once InconsistentNaming
    private void OnChange(string propName)
      {
      PropertyChanged?.Invoke(propName);
      }

    // Runs when the EstData.UIExchange is set (when Express EWD is opened, and closed)
    internal void UIExchangeEstUICommunicate(object sender, EstUICommunicateEventArgs e)
      {
      UIExchangeEstUICommunicateEvent?.Invoke(e, _estData);
      }

    // Runs when the user clicks either 'Edit' or 'Cancel' (on the grouping pad)
    private void OnEditCancelButtonClicked()
      {
      SysAction.RunAction(EditCancelButtonClicked);
      }

    internal void NameSmfSmartListButtonClick()
      {
      ShowGroupingSmartList(null);
      }

    internal void NameSmfTextChanged(object sender)
      {
      SetCodeFromName(NameText.Trim());
      NameCodeCovTextChanged(false);
      }

    public void NameSmfFreeFormTextChanged([NotNull]string nameText)
      {
      int grpID = 0;
      if (_groupItems.Length > 0)
        grpID = _groupItems[0].GrpID;
      _groupItems = new GroupingItem[1];
      GroupingChanged = true;
      var item = new GroupingItem();
      item.Desc = NameText;
      item.Code = SketchClient.GetValidCodeFromName(item.Desc);
      item.Type = 0;
      // Cast throws if CompanyItem is not a CoverageDataRow; with no coverage selected the
      // coverage is left unset.
      var cd = (CoverageDataRow)CompanyItem;
      if (cd != null)
        {
        item.CoverageID = cd.CoverageID;
        item.SubcoverageID = cd.SubCoverageID;
        }
      item.GrpID = grpID;
      _groupItems[0] = item;

      NameText = nameText;
      NameEnabled = true;
      CodeReadOnly = false;

      SetCodeFromName(NameText.Trim());
      NameCodeCovTextChanged(false);
      }

    public void SaveChanges(Action onComplete)
      {
      // The handler is called only after items are synced, which may wait for the group code table
      // to answer.
      SyncGroupItemsAsync(() =>
        {
        if (GroupingsEdited != null)
          {
          // Cleared before the handler runs, so changes the handler makes afterwards still mark
          // the grouping dirty.
          GroupingChanged = false;
          GroupingsEdited(GetItem());
          }
        SysAction.RunAction(onComplete);
        });
      }

    internal void ProcessGeneralKey(bool esc, bool alt)
      {
      if (esc)
        {
        // Escape restores the previous display: editing re-shows its items, adding brings back the
        // selection kept before adding.
        if (_state == GroupingPadState.Editing || _state is GroupingPadState.EditingMultiple)
          {
          ItemsSelected(_groupItems);
          }
        else if (_state == GroupingPadState.Adding)
          {
          ItemsSelected(_oldItems);
          }
        OnEditCancelButtonClicked();
        return;
        }

      if (alt && GroupingStateChangedToAdding != null)
        {
        GroupingStateChangedToAdding();
        }
      }

    /// <summary>
    ///  We are changing the coverage of items
    /// when the user has selected a different coverage
    /// for this grouping than what is currently assigned
    /// if the coverage is "-1" we are trying to lookup the priceList
    /// to find the right coverage, otherwise we are simply
    /// assigning the coverageID.
    /// This method does not change the precedence of the items
    /// (like ChangeCoverage does for sketch and root groupings)
    /// because sketch and root groupings are both cataloged
    /// items, and this is changing uncataloged items.
    /// </summary>
    /// <param name="items"></param>
    /// <param name="covID"></param>
    internal void ChangeCoverageOfItems(ItemsDoc items, int covID, int subLimitCoverageID)
      {
      // A negative covID means each item's coverage is looked up from the price list; each item
      // starts again from the covID passed in.
      bool lookupCoverage = covID < 0;
      int requestedCovID = covID;
      List<CoverageData> cds = null;
      if (lookupCoverage)
        {
        cds = _estData.GetCoveragesAvailableToEstimate();
        }
      if (items != null)
        {
        if (items.GetFirst(out ItemDoc itemDoc))
          {
          do
            {
            covID = requestedCovID;
            var item = TransferItemDoc.Create();
            if (item.GetFromLinObj(_estData, itemDoc) == ErrorStatus.Success)
              {
              if (lookupCoverage && _estData.PriceListAvailable && cds != null)
                {
                // if priceList is null we are going to subtable names, so we don't know if the
                // items are base, earned dep, or depreciation. We'll just have to use the default
                // coverage coming in.
                if (_edpl.PL.GetItem(item.Cat, item.Sel, out Ixrerio.Data.PLDoc.ItemDoc pLItem))
                  {
                  foreach (CoverageData cd in cds)
                    {
                    if (cd.Type == pLItem.Coverage)
                      {
                      covID = _estData.GetCoverageID(cd.Name);
                      break;
                      }
                    }
                  }
                else if (item.Cat == MiscStrings.MILCategoryCode)
                  {
                  foreach (CoverageData cd in cds)
                    {
                    if (cd.Type == CovBaseType.BASE)
                      {
                      covID = _estData.GetCoverageID(cd.Name);
                      break;
                      }
                    }
                  }
                else if (item.Sel == "MISC")
                  {
                  foreach (CoverageData cd in cds)
                    {
                    if (cd.Type == item.CatDoc.MiscCovType)
                      {
                      covID = _estData.GetCoverageID(cd.Name);
                      break;
                      }
                    }
                  }
                }

              // we should never be assigning depreciation to an upgraded item
              // we let the PriceList determine the types of items that are depreciation
              bool isUpgraded = _estData.QuickLookup.IsUpgradedItem(item.RefItemID) || item.Replaces.Count > 0 && ItemDoc.IsUpgradeItem(item.Availability);
              // Only real changes are written; a negative covID after lookup means no coverage was
              // found and the item is left alone.
              if (covID >= 0 && (item.KnownCoverageID != covID || item.KnownSubLimitCoverageID != subLimitCoverageID) && !isUpgraded)
                {
                item.KnownCoverageID = covID;
                item.KnownSubLimitCoverageID = subLimitCoverageID;
                item.SubLimitCoverageName = string.Empty;
                item.SetAvailabiltyFlag(_estData, item.Replaces.Count > 0);
                // With out-of-sequence pricing available, an upgrade item moved to a new coverage
                // is marked paid-if-incurred.
                if (((ICoreState)_estData.Xm8State).IsAvailable(AvailableEnum.PricingOutOfSequence)
                  && ItemDoc.IsUpgradeItem(item.Availability) && !item.PaidIfIncurred)
                  {
                  item.PaidIfIncurred = true;
                  }

                _estData.LIN_ModifyItemNoPLCheck(itemDoc.ID, item, false, true);
                }
              }
            } while (items.GetNext(ref itemDoc));
          }
        }
      }

    internal void CoverageChanged()
      {
      if (_groupItems == null)
        {
        return;
        }
      if (_groupItems.Length <= 0)
        {
        return;
        }

      var desc = NameText.Trim();
      var coverageDataRow = (CoverageDataRow)CompanyItem;
      if (coverageDataRow == null)
        return;

      // The confirmation is only asked when at least one selected grouping holds line items; empty
      // groupings are not moved.
      if (!AnyGroupHasItems(_groupItems))
        {
        return;
        }

      // A blank name uses the multiple-grouping message; the answer goes to YesNoMessageClosed,
      // which moves coverages only on Yes.
      ShowMessage?.Invoke(string.IsNullOrEmpty(desc) ? RS.CHANGE_COVERAGE_OF_ITEMS_MULTIPLE : RS.CHANGE_COVERAGE_OF_ITEMS(desc), true, YesNoMessageClosed);
      }

    private bool AnyGroupHasItems([NotNull] GroupingItem[] groupItemArray)
      {
      foreach (GroupingItem gi in groupItemArray)
        {
        if (_estData.Get(gi.GrpID, out GroupingDoc grpDoc) && grpDoc.Items.Count > 0)
          {
          return true;
          }
        }
      return false;
      }

    // This is done when the Coverage is selected from UI
    internal void ChangeSelectedGroupsCoverages()
      {
      if (CompanyItem == null)
        {
        return;
        }
      var coverageDataRow = (CoverageDataRow)CompanyItem;
      var coverageID = coverageDataRow.CoverageID;
      var subCoverageID = coverageDataRow.SubCoverageID;
      var count = _groupItems.Length;
      for (var i = 0; i < count; i = checked(i + 1))
        {
        // Stops at the first grouping not found; groupings already processed keep their new
        // coverage.
        if (!_estData.Get(_groupItems[i].GrpID, out GroupingDoc grpDoc))
          {
          return;
          }
        var coveragesChanged = grpDoc.CoverageID != coverageID || grpDoc.SubcoverageID != subCoverageID;
        var hasItems = grpDoc.Items.Count > 0;

        // change coverages on all items if there are items
        if (coveragesChanged)
          if (hasItems)
            {
            ChangeCoverageOfItems(grpDoc.Items, coverageID, subCoverageID);
            }
        // always change the coverage on a grouping
        grpDoc.CoverageID = coverageID;
        grpDoc.SubcoverageID = subCoverageID;
        }
      GroupingChanged = true;

      //PT 145610 - Log DLG Change Coverages Feature
      Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.Upgrade_Coverage_Dialog);
      // Refreshes the view filter so the moved items show under their new coverage.
      _estData.Ewd2Communicate?.RefreshViewFilter();
      }

    internal void NameCodeCovTextChanged(bool isCov)
      {
      // Ignored while fields are filled by code; only user edits reach here.
      if (_handleTextChanged)
        {
        // put in the model so that we can test this code
        if (isCov)
          {
          CoverageChanged();
          }
        else
          {
          // make sure we are only working with ONE grouping
          // NOTE: We don't let the user edit multiple groupings
          //       so if the number of items selected is not 1
          //       we skip "setting the event"
          if (_groupItems.Length == 1)
            {
            if (!_estData.Get(_groupItems[0].GrpID, out GroupingDoc grpDoc))
              {
              return;
              }
            var desc = NameText.Trim();

            // Empty or unchanged names are not written; the first dimension's name follows the
            // grouping name.
            if (grpDoc.Desc != desc && !string.IsNullOrEmpty(desc))
              {
              grpDoc.Desc = desc;
              if (grpDoc.Dim != null && grpDoc.Dim[0] != null)
                {
                grpDoc.Dim[0].Name = desc;
                }
              GroupingChanged = true;
              }
            }
          }
        }
      }

    /// <summary>
    /// Validates text being entered into the Name / Grouping Code textbox and SmartList format
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    internal string ValidateCodeText(string code)
      {
      //For locking the code field on areas (can only be changed in ED)
      if (_handleTextChanged && _groupItems.Length == 1)
        {
        if (!_estData.Get(_groupItems[0].GrpID, out GroupingDoc grpDoc))
          {
          return code;
          }
        if (grpDoc.Code != code)
          {
          if (grpDoc.GetGroupParent(out GroupingDoc parent)) //should always be true, if !XndCode 
            {
            // A code no sibling uses is written straight to the grouping, unless empty.
            if (!parent.GetFromCode(code, out GroupingDoc matchingGrpDoc))
              {
              //No matches found, allow changing
              if (!string.IsNullOrEmpty(code)) //but don't allow it to be empty either
                {
                grpDoc.Code = code;
                _lastCode = code;
                GroupingChanged = true;
                return code;
                }
              }
            //Matching groupings found, check if it's the same grouping
            else if (matchingGrpDoc.ID != grpDoc.ID)
              {
              //Not the same grouping, deny the change:
              // don't overwrite name text when using the grouping pad keyboard
              if (_lastCode != code)
                NameText = _nameText;
              _lastCode = code;
              _nameText = grpDoc.Desc;
              return grpDoc.Code;
              }
            }
          }
        // Empty codes, unchanged codes and codes matching this same grouping are returned but not
        // written to the doc.
        _lastCode = code;
        }
      return code;
      }
    }
  }
