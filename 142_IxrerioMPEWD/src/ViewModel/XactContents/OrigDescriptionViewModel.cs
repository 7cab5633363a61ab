/*
 * Backs an editor for a note's original rich-text description. The text is copied into an editable
 * property, and OK writes it back and asks the line item data to prepare the note for saving,
 * while Cancel leaves the note untouched. Both buttons then run an optional callback supplied by
 * the caller.
 */
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
  public class OrigDescriptionViewModel : ViewModelBase<ViewModelBaseEventArgs>
  {
    [NotNull] private readonly Note _note;
    [NotNull] private readonly LineItemData _lineItemData;

    private string _origDescription;
    private bool _isReadOnly;

    [CanBeNull]
    public string OriginalDescription
    {
      get { return _origDescription; }
      set
      {
        if (_origDescription != value)
        {
          _origDescription = value;
          OnChange(() => OriginalDescription);
        }
      }
    }
    [NotNull]
    public RelayCommand OkCommand { get; private set; }
    [NotNull]
    public RelayCommand CancelCommand { get; private set; }
    [CanBeNull]
    public System.Action AfterOk { get; set; }
    [CanBeNull]
    public System.Action AfterCancel { get; set; }

    public bool IsReadOnly
    {
      get { return _isReadOnly; }
      set
      {
        if (_isReadOnly != value)
        {
          _isReadOnly = value;
          // Read-only mode disables OK, so the edited text cannot be written back to the note.
          OkCommand.IsEnabled = !_isReadOnly;
          OnChange(() => IsReadOnly);
        }
      }
    }

    public OrigDescriptionViewModel([NotNull] LineItemData lineItemData, [NotNull] Note note)
    {
      _note = note;
      _lineItemData = lineItemData;
      _origDescription = _note.RtfDescription;
      OkCommand = new RelayCommand(OkClicked);
      CancelCommand = new RelayCommand(Cancel);
    }

    private void Cancel()
    {
      SysAction.RunAction(AfterCancel);
    }

    private void OkClicked()
    {
      // When the text is unchanged, the write-back and the save preparation are skipped, but
      // AfterOk still runs.
      if (_origDescription != _note.RtfDescription)
      {
        _note.RtfDescription = _origDescription;
        _lineItemData.PrepareForNoteModifyAndSave(_note);
      }
      SysAction.RunAction(AfterOk);
    }
  }
}
