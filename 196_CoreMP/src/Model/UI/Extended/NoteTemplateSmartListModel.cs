using System;
using System.Collections.Generic;
using System.Linq;

using Core.Data;
using Core.Data.Res;
using Core.MP.Model;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ButtonControllers;

using Core.Data.SmartListRows;

namespace Core.MP.Model.UI.Extended
{
  /// <summary>
  /// The list model for note templates: a Code column and a one-line text column, with open, view
  /// and clipboard actions removed.
  /// </summary>
  public class NoteTemplateSmartListModel : SmartListModel
  {
    #region Properties

    internal ICoreState CoreState { get; private set; }
    public bool DialogAccepted { get; internal set; }
    [CanBeNull]
    public NoteTemplateSLRow SelectedNoteTemplate { get; internal set; } // This is being managed in AddEdit window for now
    #endregion

    #region Methods

    #region Constructor

    public NoteTemplateSmartListModel([NotNull] ICoreState coreState, [NotNull] IList<NoteTemplateDoc> availableNotes)
      : base(SmartListIDEnum.NoteTemplate) {
        CoreState = coreState;
        // Must run after the base constructor has created the buttons, options and column list
        // that this setup changes.
        ConfigureSmartList(availableNotes);
    }

    #endregion

    /// <summary>
    /// Cleanup options to remove, set up columns to match data, generate and display new list.
    /// </summary>
    /// <param name="availableNotes"></param>
    private void ConfigureSmartList([NotNull] IList<NoteTemplateDoc> availableNotes) {

      // Open, View, Cut, Copy, Paste and Duplicate are removed, leaving the list to add, edit and
      // delete.
      RemoveButtons(new ButtonController[]{OpenButton, ViewButton});
      RemoveOptions(new List<ContextMenuController>() {CutMni, CopyMni, PasteMni, DuplicateMni});
      SetupColumns();

      // The columns must exist before the rows are shown, so SetupColumns runs first.
      RefreshList<NoteTemplateSLRow>(GenerateSelectionList(availableNotes));
    }

    /// <summary>
    /// Adding Columns for SmartList Display
    /// </summary>
    private void SetupColumns() {
      // last value of 150 is width for remote UI will be removed
      ColumnsList.Add(new SmartListColumn("Code", RS.SECURITY_GROUP_CODE_COLUMN, typeof(string),true, false, false, true, true, true) {
        Width = 150
      });
      // FillWidthProportion turns off AutoWidth, so this column takes the remaining width by
      // proportion while Code stays fixed at 150.
      ColumnsList.Add(new SmartListColumn("NoteAsText", RS.CORE_UI_EXTENDED_TEXT, typeof(string), false, false, false, true, true, true) {
        // Filling remainder of the columns
        FillWidthProportion = 300
      });
    }

    #region Processes

    /// <summary>
    /// Convert NoteTemplate Info into RefreshList Data
    /// </summary>
    /// <param name="availableNotes"></param>
    [NotNull]
    private static IEnumerable<NoteTemplateSLRow> GenerateSelectionList([NotNull] IList<NoteTemplateDoc> availableNotes) {
      return availableNotes
        .Select(noteTemplateDoc => {
        string code = noteTemplateDoc.Code;
          string noteRtf = noteTemplateDoc.NoteRtf;
          // Only the plain text is flattened. The RTF is kept unchanged for editing.
          string text = FormatForGrid(noteTemplateDoc.Text);
        return new NoteTemplateSLRow(code, noteRtf, text);
        })
        .ToList();
    }

    /// <summary>
    /// Formatting to prevent grid showing text over multiple rows.
    /// </summary>
    [CanBeNull]
    public static string FormatForGrid(string text) {
      // A null text is passed through as null, which is why the result is CanBeNull.
      if (text == null) { return text; }

      // Each newline becomes two spaces. For example "a\r\nb" becomes "a\r  b", because a carriage
      // return is left in place.
      return text.Replace("\n", "  ");
    }

    #endregion
    #region Processes

    /// <summary>
    /// calls CoreTables to Delete NoteTemplates.
    /// </summary>
    /// <param name="rows"></param>
    /// <param name="OnComplete"></param>
    internal void DeleteAsync([NotNull]IList<NoteTemplateSLRow> rows, [CanBeNull] Action OnComplete) {

        // Only the codes are sent, so templates are identified by code alone.
        var Notes = rows
          .Select(row => row.Code)
          .ToList();

        CoreState.CoreTables.InstanceData.DeleteListAsync(InstanceDataType.NoteTemplate, Notes,
          (bool success) => {
            // The success flag is ignored; OnComplete runs whether or not the delete succeeded,
            // and it may be null.
            if (OnComplete != null) {
              OnComplete.Invoke();
            }
          }
       );
    }

    /// <summary>
    /// calls CoreTables to Create/Update a NoteTemplate
    /// </summary>
    /// <param name="row"></param>
    /// <param name="OnComplete"></param>
    internal void AddOrUpdateAsync(
        [NotNull]NoteTemplateSLRow row, [NotNull] Action<bool> OnComplete) {
        var noteTemplateDoc = new NoteTemplateDoc() { Code = row.Code, NoteRtf = row.Note, Text = row.NoteAsText };
        byte[] bytes;
        // If serialization fails, the caller gets false at once and the remote update is never
        // started.
        if (!XactDoc.Save(noteTemplateDoc, out bytes)) {
          OnComplete(false);
          return;
        }

        // The row's Code is the key, so saving an existing code replaces that template instead of
        // adding a new one.
        CoreState.CoreTables.InstanceData.AddOrUpdateAsync(null, InstanceDataType.NoteTemplate, row.Code, null, bytes, OnComplete);
    }

    #endregion

    #endregion
  }
}
