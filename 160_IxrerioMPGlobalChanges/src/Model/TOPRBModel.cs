/*
 * Holds the choices for the OP, tax, repaired-by, PWI and price/note groups of a global estimate
 * change, and writes them into a shared GlobalEstChangesReturn. Each group is a nullable bool in
 * which null means do not change. Three bool properties per group read or set that value so they
 * can bind to option buttons. The constructor reads feature availability from the estimate's
 * Xm8State to pick labels and hide sections, then builds the note commands. Choosing Note, or
 * opening the smart list, loads the price-note profile list, and the list window returns the
 * chosen note through PriceNoteSLClosed. FillGlobalEstChangesReturn then copies every choice into
 * the return object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.EDPL;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Presenter;
using System.Windows.Input;

namespace Ixrerio.MP.GlobalChanges.Model
{
  public class TOPRBModel : IModel
  {
    /// <summary>
    /// Estimate whose Xm8State, add-on totals and core profile lists drive Init and the price-note
    /// list.
    /// </summary>
    private readonly EstData _estData;
    private IXm8State _xm8State;

    /// <summary>
    /// Raised with a property name when Note changes; the null check in OnChange lets it stay
    /// unset.
    /// </summary>
    internal Action<string> OnPropertyChange;
    /// <summary>
    /// Receives the presenter for the price-note smart list; when unset, ShowPriceNoteList still
    /// builds the presenter but hands it to no one.
    /// </summary>
    internal Action<PriceNoteListPresenter> ShowPriceNoteSL;

    /// <summary>
    /// Null means do not change, true means Price and false means Note; _isTaxable, _isOP,
    /// _repairedBy and _setPWI follow the same three-way pattern.
    /// </summary>
    private bool? _isPrice;
    private string _op;
    private string _nonOP;
    private bool? _isTaxable;
    private bool? _isOP;
    private bool? _repairedBy;
    private bool? _setPWI;
    private string _note;
    /// <summary>
    /// Filtered copy of the price-note profile list, null until GetPriceNoteData first runs.
    /// </summary>
    private IProfileLists _priceNoteList;
    private bool _isVisible;
    /// <summary>
    /// Result object shared with the caller; this model only writes to it, in
    /// FillGlobalEstChangesReturn.
    /// </summary>
    private readonly GlobalEstChangesReturn _ret;

    internal ICommand NoteSLClickedCommand { get; set; }
    internal ICommand NoteSELostFocusCommand { get; set; }

    /// <summary>
    /// Visibility and enabled flags start true; Init and the repaired-by setters turn them off.
    /// </summary>
    bool _isHomeOwnerVisible = true;
    bool _isPWIVisible = true;
    bool _isOPSectionVisible = true;
    bool _isOPSectionEnabled = true;

    public TOPRBModel(EstData estData, GlobalEstChangesReturn ret)
    {
      _estData = estData;
      _xm8State = _estData.Xm8State;
      _ret = ret;

      Init();
      InitCommand();
    }

    internal bool IsVisible
    {
      set { _isVisible = value; }
      get { return _isVisible; }
    }

    internal string OP
    {
      get { return _op; }
      set { _op = value; }
    }

    internal string NonOP
    {
      get { return _nonOP; }
      set { _nonOP = value; }
    }

    /// <summary>
    /// Setting false is ignored, so a group changes only when one of its three options is set to
    /// true; for example, setting IsPrice to false while Note is chosen leaves _isPrice false.
    /// </summary>
    internal bool IsPrice
    {
      get { return _isPrice != null && (bool)_isPrice; }
      set
      {
        if (value == true)
        {
          _isPrice = true;
        }
      }
    }

    internal bool IsNote
    {
      get { return _isPrice != null && !(bool)_isPrice; }
      set
      {
        if (value == true)
        {
          _isPrice = false;
          // The price-note list is loaded once Note is chosen or the smart-list button is used,
          // so _priceNoteList stays null until then.
          GetPriceNoteData();
        }
      }
    }

    internal bool IsPriceDoNotChange
    {
      get { return _isPrice == null; }
      set
      {
        if (value == true)
        {
          _isPrice = null;
        }
      }
    }

    internal bool IsTaxable
    {
      get { return _isTaxable != null && (bool)_isTaxable; }
      set
      {
        if (value == true)
        {
          _isTaxable = true;
        }
      }
    }

    internal bool IsExempt
    {
      get { return _isTaxable != null && !(bool)_isTaxable; }
      set
      {
        if (value == true)
        {
          _isTaxable = false;
        }
      }
    }

    internal bool IsTaxDoNotChange
    {
      get { return _isTaxable == null; }
      set
      {
        if (value == true)
        {
          _isTaxable = null;
        }
      }
    }

    internal bool IsOP
    {
      get { return _isOP != null && (bool)_isOP; }
      set
      {
        if (value == true)
        {
          _isOP = true;
        }
      }
    }

    internal bool IsNonOP
    {
      get { return _isOP != null && !(bool)_isOP; }
      set
      {
        if (value == true)
        {
          _isOP = false;
        }
      }
    }

    internal bool IsOPDoNotChange
    {
      get { return _isOP == null; }
      set
      {
        if (value == true)
        {
          _isOP = null;
        }
      }
    }

    /// <summary>
    /// Choosing contractor re-enables the OP section but keeps whatever OP choice was forced while
    /// the section was disabled.
    /// </summary>
    internal bool IsRepairedByContractor
    {
      get
      {
        return _repairedBy == true;
      }
      set
      {
        if (value == true)
        {
          _repairedBy = true;
          IsOPSectionEnabled = true;
        }
      }
    }

    internal bool IsRepairedByHomeOwner
    {
      get
      {
        return _repairedBy == false;
      }
      set
      {
        if (value == true)
        {
          // A homeowner repair forces the OP group to NonOP and disables the section; that NonOP
          // choice remains if repaired-by is switched back, until another OP option is picked.
          _repairedBy = false;
          IsNonOP = true;
          IsOPSectionEnabled = false;
        }
      }
    }

    internal bool IsRepairedByDoNotChange
    {
      get
      {
        return _repairedBy == null;
      }
      set
      {
        if (value == true)
        {
          _repairedBy = null;
          IsOPSectionEnabled = true;
        }
      }
    }

    internal bool SetPWI
    {
      get
      {
        return _setPWI == true;
      }
      set
      {
        if (value == true)
        {
          _setPWI = true;
        }
      }
    }

    internal bool UnsetPWI
    {
      get
      {
        return _setPWI == false;
      }
      set
      {
        if (value == true)
        {
          _setPWI = false;
        }
      }
    }

    internal bool PWIDoNotChange
    {
      get
      {
        return _setPWI == null;
      }
      set
      {
        if (value == true)
        {
          _setPWI = null;
        }
      }
    }

    internal bool IsHomeOwnerVisible
    {
      get
      {
        return _isHomeOwnerVisible;
      }
      set
      {
        _isHomeOwnerVisible = value;
      }
    }

    internal bool IsPWIVisible
    {
      get
      {
        return _isPWIVisible;
      }
      set
      {
        _isPWIVisible = value;
      }
    }

    internal bool IsOPSectionVisible
    {
      get
      {
        return _isOPSectionVisible;
      }
      set
      {
        _isOPSectionVisible = value;
      }
    }

    internal bool IsOPSectionEnabled
    {
      get
      {
        return _isOPSectionEnabled;
      }
      set
      {
        _isOPSectionEnabled = value;
      }
    }

    /// <summary>
    /// A null value is ignored so Note keeps its last text; any other value is stored and raises
    /// the Note change.
    /// </summary>
    internal string Note
    {
      get { return _note; }

      set
      {
        if (value != null)
        {
          _note = value;
          OnChange("Note");
        }
      }
    }

    /// <summary>
    /// Refilled from the price-note list each time the smart-list window closes.
    /// </summary>
    internal List<string> NotesList { get; private set; }

    private void OnChange(string propName)
    {
      var onPropertyChange = OnPropertyChange;
      if (onPropertyChange != null)
      {
        onPropertyChange(propName);
      }
    }

    private void Init()
    {
      // HOP availability only picks which label pair is shown for the OP options.
      if (_xm8State.IsAvailable(AvailableEnum.HOP))
      {
        OP = RS.EWD2_M_M;
        NonOP = RS.EWD2_NON_M_M;
      }
      else
      {
        OP = RS.PL_UI_EXT_O_P;
        NonOP = RS.PL_UI_EXT_NON_O_P;
      }

      // Without JobCosting the homeowner option is hidden and repaired-by starts as do not change.
      if (!_xm8State.IsAvailable(AvailableEnum.JobCosting))
      {
        _repairedBy = null;
        IsHomeOwnerVisible = false;
      }

      if (!_xm8State.IsAvailable(AvailableEnum.PriorWorkIndicator))
      {
        IsPWIVisible = false;
        _setPWI = null;
      }

      // The OP section is hidden only when the estimate's add-ons are all zero and
      // OverheadAndProfit is unavailable; either condition alone keeps it shown.
      if (_estData.IsAddonsAllZero() && !_xm8State.IsAvailable(AvailableEnum.OverheadAndProfit))
      {
        IsOPSectionVisible = false;
        _isOP = null;
      }
    }

    private void InitCommand()
    {
      NoteSLClickedCommand = new RelayCommand(NoteSLClicked);
      NoteSELostFocusCommand = new RelayCommand(NoteLostFocus);
    }

    /// <summary>
    /// Opens the smart list when a typed note is not in the loaded list, so an existing note can be
    /// picked; nothing happens for Price, an empty note or an unloaded list.
    /// </summary>
    private void NoteLostFocus()
    {
      if (IsNote && !string.IsNullOrEmpty(Note))
      {
        if (_priceNoteList != null && (_priceNoteList.ItemExists(Note) == false))
          ShowPriceNoteList();
      }
    }

    private void NoteSLClicked()
    {
      ShowPriceNoteList();
    }

    private void GetPriceNoteData()
    {
      // Builds a new filtered copy on each call, so choosing Note again reloads the list.
      _priceNoteList = _estData.Xm8Tables.Core.ProfileLists.ConstructFilteredCopy(ProfileListType.PriceNotes);
    }

    private void ShowPriceNoteList()
    {
      // Opening the list by the smart-list button before Note is chosen loads the list here first.
      if (_priceNoteList == null)
      {
        GetPriceNoteData();
      }
      var model = new PriceNoteListModel(_priceNoteList);
      var presenter = new PriceNoteListPresenter(model);
      // The closed handler rereads the list and may set Note from the window's model.
      presenter.WindowClosedEvent += PriceNoteSLClosed;

      var onPriceNoteSLShow = ShowPriceNoteSL;
      if (onPriceNoteSLShow != null)
      {
        onPriceNoteSLShow(presenter);
      }
    }

    private void PriceNoteSLClosed(PriceNoteListModel model)
    {
      // NotesList is refreshed whether or not the dialog was accepted, but Note is set only on
      // acceptance; both happen in the asynchronous callback, so they may land after this method
      // returns.
      _priceNoteList.GetItemsAsync(ProfileListType.PriceNotes, notes => {

      NotesList = notes.ToList();
      if (model != null && model.DialogAccepted)
      {
        Note = model.SelectedNote;
      }
      
      });
    }

    internal void FillGlobalEstChangesReturn()
    {
      // Each chain checks the true option first, then the false one, and falls back to DoNotChange
      // when the field is null.
      _ret.OPOptionSelected = IsOP ? GlobalEstChangesReturn.OPOption.OP:
                              IsNonOP ? GlobalEstChangesReturn.OPOption.NonOP:
                              GlobalEstChangesReturn.OPOption.DoNotChange;
      _ret.TaxOptionSelected = IsTaxable? GlobalEstChangesReturn.TaxOption.Taxable:
                              IsExempt? GlobalEstChangesReturn.TaxOption.Exempt:
                              GlobalEstChangesReturn.TaxOption.DoNotChange;
      _ret.RepairedByOptionSelected = IsRepairedByContractor? GlobalEstChangesReturn.RepairedByOption.Contractor:
                                      IsRepairedByHomeOwner? GlobalEstChangesReturn.RepairedByOption.Homeowner:
                                      GlobalEstChangesReturn.RepairedByOption.DoNotChange;
      _ret.PWIOptionSelected = SetPWI? GlobalEstChangesReturn.PWIOption.SetPaidWhenIncurred:
                               UnsetPWI? GlobalEstChangesReturn.PWIOption.UnsetPaidWhenIncurred:
                               GlobalEstChangesReturn.PWIOption.DoNotChange;
      _ret.PriceNoteOptionSelected = IsPrice ? GlobalEstChangesReturn.PriceNoteOption.Price :
                                     IsNote ? GlobalEstChangesReturn.PriceNoteOption.Note :
                                     GlobalEstChangesReturn.PriceNoteOption.DoNotChange;
      // PriceNote is written only for the Note option; for Price or do not change, the return
      // object keeps whatever it already held.
      if (IsNote)
      {
        _ret.PriceNote = Note;
      }

      // TOPRBChanged becomes true when any group is not do not change, including false choices
      // such as Exempt; this method never sets it back to false.
      if (_isOP != null || _isTaxable != null || _repairedBy != null || _isPrice != null || _setPWI != null)
      {
        _ret.TOPRBChanged = true;
      }
    }
  }
}
