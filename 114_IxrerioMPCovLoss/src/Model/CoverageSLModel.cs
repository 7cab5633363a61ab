/*
 * Presents coverages as a smart list with coverage, type description, type value and favourite
 * columns, taking them from a caller-supplied list or fetching them from the estimate. The
 * constructors funnel into ConstructorInitialization, which builds the columns and buttons and
 * then loads data. GetData picks the source, GetFavoritesList reads the user's saved favourites,
 * and AddSlRows builds the rows and the preselected keys. MarkSelection copies the grid selection
 * into SelectedCoverageRows, which GetSelectedCoverageData and AlreadyInUsed then read. Deletes
 * and favourite edits go through asynchronous profile calls, and warnings reach the view only
 * through EventWarningMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Res = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.CovLoss.Model
{
  public class CoverageSLModel : SmartListModel
  {
    /// <summary>
    /// Compared with each estimate coverage's Site in AlreadyInUsed, but only when
    /// CovLossMultVersion is available.
    /// </summary>
    private string _coverageToSetSite = string.Empty;

    /// <summary>
    /// Raised by ShowMessage with the warning text to display, such as a coverage already used or
    /// not deletable.
    /// </summary>
    public event Action<string> EventWarningMessage;

    public EstData EstimateData { get; private set; }

    public string EditTitle { get; set; }

    public string OrigName { get; private set; }

    public IXm8State State { get; private set; }

    public ProfileListType Type { get; private set; }

    public IProfileLists CovList { get; private set; }

    public SmartListColumn CoverageColumn { get; private set; }

    public SmartListColumn TypeDescColumn { get; private set;}

    public SmartListColumn TypeValueColumn { get; private set; }

    public SmartListColumn FavoriteCoverageColumn { get; private set; }

    public Action ListDataChanged { get; set; }

    public List<CoverageData> Coverages { get; set; }

    public List<string> SelectedCoverages { get; set; }

    /// <summary>
    /// Replaced on each MarkSelection call that gets a result; it holds only CoverageSLRow rows.
    /// </summary>
    public List<CoverageSLRow> SelectedCoverageRows { get; private set; }
    
    public Result DialogResult { get; set; }

    /// <summary>
    /// Exposes the base list's ReadOnly state.
    /// </summary>
    public bool IsReadOnly { get { return ReadOnly; } }
    public string CoverageToSetSite
    {
      get { return _coverageToSetSite; }
      set { _coverageToSetSite = value; }
    }

    /// <summary>
    /// Fixed-list form. Type is Unknown, there is no profile list or original name, and the list is
    /// read-only, so the add, edit and delete buttons and favourite editing are off.
    /// </summary>
    public CoverageSLModel(List<CoverageData> coverages, EstData estData, List<string> selectedCovs, bool multSelect, IXm8State xm8State, SLFlags flags)
    {
      ConstructorInitialization(estData, xm8State, ProfileListType.Unknown, null, null, flags, coverages, selectedCovs, multSelect, true);
    }

    /// <summary>
    /// Profile-list form with single selection; it passes false for allowMultSelection to the next
    /// constructor.
    /// </summary>
    public CoverageSLModel([NotNull] EstData estData, [NotNull] IXm8State state, ProfileListType type, [NotNull] IProfileLists covList,
      [NotNull] string origName, SLFlags flags) : this(estData, state, type, covList, origName, flags, false)
    {
    }
    
    /// <summary>
    /// Editable profile-list form: no fixed coverage list is given, so GetData fetches the
    /// coverages from the estimate.
    /// </summary>
    public CoverageSLModel([NotNull] EstData estData, [NotNull] IXm8State state, ProfileListType type, [NotNull] IProfileLists covList,
      [NotNull] string origName, SLFlags flags, bool allowMultSelection)
    {
      ConstructorInitialization(estData, state, type, covList, origName, flags, null, null, allowMultSelection, false);
    }

    /// <summary>
    /// Shared setup for every constructor, in this order: store the inputs, build and add the four
    /// columns, set up panels, selection and buttons, then start loading rows. The last step may
    /// finish asynchronously, so rows may not exist when the constructor returns.
    /// </summary>
    public void ConstructorInitialization(EstData estData, [NotNull] IXm8State state, ProfileListType profileListType, IProfileLists covList,
      string origName, SLFlags flags, List<CoverageData> coverages, List<string> selectedCoverages, bool multiSelect, bool readOnly)
    {
      SelectedCoverageRows = new List<CoverageSLRow>();
      EstimateData = estData;
      State = state;
      Type = profileListType;
      CovList = covList;
      OrigName = origName;
      // Merged with OR so that any flags already set on the base list are kept.
      Flags |= flags;
      Coverages = coverages;
      SelectedCoverages = selectedCoverages;
      // The coverage column is 560 wide when CovLossMultVersion is available, otherwise 160.
      CoverageColumn = new SmartListColumn("Coverage", RS.COVERAGE_COL, typeof(string), true, false, false, true, true, true) {Width = State.IsAvailable(AvailableEnum.CovLossMultVersion) ? 560 : 160};
      TypeDescColumn = new SmartListColumn("Desc", RS.GLOBAL_TYPE, typeof(string), true, false, false, true, true, true) { Width = 105};
      // With a width of 1, the numeric type value stays on the row but takes almost no space.
      TypeValueColumn = new SmartListColumn("Value", RS.VALUE, typeof(int), true, false, false, true, false, true) { Width = 1 };
      FavoriteCoverageColumn = new SmartListColumn("Favorite", RS.FAVORITES, typeof(bool), false, false, false, true, State.IsAvailable(AvailableEnum.CovLossMultVersion), readOnly)
                               {TextAlignment = TextAlignment.Center};
      ColumnsList.Add(CoverageColumn);
      ColumnsList.Add(TypeDescColumn);
      ColumnsList.Add(TypeValueColumn);
      ColumnsList.Add(FavoriteCoverageColumn);
      ShowButtonsPanel = true;
      ShowSearchPanel = true;
      // Multiple row selection is always allowed here. Whether the dialog returns more than one
      // coverage is decided by the SL_OK_MULTIPLE flag.
      AllowMultipleSelection = true;
      if (multiSelect)
      {
        Flags |= SLFlags.SL_OK_MULTIPLE;
      }
      // Open and View are removed in every form; Add, Edit and Delete are removed only for the
      // read-only fixed-list form.
      RemoveButtons(new List<ButtonController> { OpenButton, ViewButton });
      if (readOnly)
      {
        RemoveButtons(new List<ButtonController> { AddButton, EditButton, DeleteButton });
      }
      RemoveOptions(new List<ContextMenuController> { CutMni, CopyMni, PasteMni});
      GetData(RefreshList);
    }
    
    /// <summary>
    /// Builds one CoverageData per row captured by the last MarkSelection, and returns an empty
    /// list if none were captured. The type is parsed back from the Desc text rather than read from
    /// the Value column.
    /// </summary>
    [NotNull]
    public List<CoverageData> GetSelectedCoverageData()
    {
      var returnCoverageList = new List<CoverageData>();
      var translator = EstimateData.Translator;
      foreach (var element in SelectedCoverageRows)
      {
        // Rows hold display text, so the type description and the name are converted back to
        // stored values; a coverage-options row returns its options code instead of the name.
        var description = string.IsNullOrEmpty(element.CoverageOptionsCode) ? translator.CoverageDescFromDisplay(element.Coverage) : element.CoverageOptionsCode;
        var type = Coverage.GetTypeFromDescription(element.Desc);
        returnCoverageList.Add(new CoverageData(description, type));
      }
      return returnCoverageList;
    }

    public void Refresh()
    {
      GetData(RefreshList);
    }

    /// <summary>
    /// Returns true, after raising a warning, when the single selected coverage already exists in
    /// the estimate. It returns false when nothing is selected, when SL_OK_MULTIPLE is set, or when
    /// the selected stored name equals OrigName, so a coverage being edited can keep its own name.
    /// </summary>
    public bool AlreadyInUsed()
    {
      MarkSelection();

      if (SelectedCoverageRows.Count < 1 || (Flags & SLFlags.SL_OK_MULTIPLE) == SLFlags.SL_OK_MULTIPLE)
      {
        return false;
      }
      string selectedCov = SelectedCoverageRows[0].Coverage;
      var covName = State.Translator.CoverageDescFromDisplay(selectedCov);
      var covOptionsCode = SelectedCoverageRows[0].CoverageOptionsCode;
      var covOptionsOn = State.IsAvailable(AvailableEnum.CovLossMultVersion);

      if (covName == OrigName)
      {
        return false;
      }

      // Walks the estimate's coverage list with GetFirst and GetNext and stops at the first match.
      var coverages = ((EstData) EstimateData).Adm.CoverageLossInfo.Coverages;

      Ixrerio.Data.ProjDoc.CoverageDoc covCheck;
      if (coverages.GetFirst(true, out covCheck))
      {
        do
        {
          bool sameCoverageOption = false;
          // With multiple versions, a match needs the same options code and the same Site.
          // Otherwise names are compared case-insensitively, so "Dwelling" matches an existing
          // "DWELLING".
          if (covOptionsOn)
          {
            if (covCheck.CoverageOptionsCode == covOptionsCode && covCheck.Site == _coverageToSetSite)
            {
              sameCoverageOption = true;
            }
          }
          else if (covCheck.Name.ToUpper() == covName.ToUpper())
          {
            sameCoverageOption = true;
          }

          if (sameCoverageOption)
          {
            ShowMessage(RS.COV_SL_ALREADY_USED(selectedCov));
            return true;
          }
        }
        while (coverages.GetNext(true, ref covCheck));
      }

      return false;
    }

    /// <summary>
    /// A null result from GetSelectedRows leaves the previous selection unchanged. Otherwise the
    /// selection is replaced, and rows that aren't CoverageSLRow are skipped.
    /// </summary>
    internal void MarkSelection()
    {
      var result = GetSelectedRows.RunFunc(null);
      if (result == null)
      {
        return;
      }
      SelectedCoverageRows.Clear();
      foreach (var rows in result.OfType<CoverageSLRow>())
      {
        SelectedCoverageRows.Add(rows);
      }
    }

    /// <summary>
    /// After the base handling, Edit and Delete are turned off if any selected row shows a base
    /// coverage. This method never turns them back on itself.
    /// </summary>
    public override void RowSelectionChanged()
    {
      base.RowSelectionChanged();
      var selectedRows = GetSelectedRows();

      if (selectedRows.Any(coverage => IsBaseCoverage(coverage.GetColVal("Coverage"))))
      {
        EditButton.IsEnabled = false;
        DeleteButton.IsEnabled = false;
      }
    }

    /// <summary>
    /// Compares the cell value with the display strings for base contents, dwelling and other
    /// structures.
    /// </summary>
    private bool IsBaseCoverage(object coverage)
    {
      return coverage.Equals(RS.COV_BASE_CONTENTS) || coverage.Equals(RS.COV_DWELLING) || coverage.Equals(RS.COV_BASE_OTHER_STRUCTURES);
    }

    /// <summary>
    /// Sets WaitingForData, which AddSlRows clears once the rows are handed over. A caller-supplied
    /// list is used as is; otherwise the coverages are fetched from the estimate asynchronously.
    /// </summary>
    protected sealed override void GetData([NotNull] Action<IEnumerable<SmartListRow>> onGetDataComplete)
    {
      WaitingForData = true;
      if (Coverages == null)
      {
        EstimateData.GetCoveragesAvailableToEstimateAsync(returnedCoverages => GetFavoritesList(returnedCoverages, onGetDataComplete));
      }
      else
      {
        GetFavoritesList(Coverages, onGetDataComplete);
      }
    }

    /// <summary>
    /// Names containing "|" are coverage-options codes: the row shows the combined name built from
    /// EstimateData.CoverageOptions, keeps the code in CoverageOptionsCode and takes its favourite
    /// flag from the saved favourites. A plain name is translated to display text and its row is
    /// never marked favourite.
    /// </summary>
    private void AddSlRows(IEnumerable<CoverageData> coverageList, SimpleItemsDoc favoriteCoverages, Action<IEnumerable<SmartListRow>> onGetDataComplete)
    {
      var slRows = new List<SmartListRow>();
      foreach (var element in coverageList)
      {
        var covType = element.Type;
        CoverageSLRow covRow;
        if (element.Name.Contains("|"))
        {
          var name = CoverageOptionsDoc.GetCombinedCoverageName(EstimateData.CoverageOptions,element.Name);
          covRow = new CoverageSLRow(name, Coverage.GetDescriptionFromType(covType), (int)covType, false, favoriteCoverages.Exist(element.Name));
          covRow.CoverageOptionsCode = element.Name;
        }
        else
        {
          var description = element.Name;
          description = EstimateData.Translator.CoverageDescToDisplay(description);
          covRow = new CoverageSLRow(description, Coverage.GetDescriptionFromType(covType), (int) covType, false, false);
        }
        slRows.Add(covRow);
      }

      // SelectedCoverages holds stored names. The preselection key is the translated name, because
      // rows are keyed by the Coverage column.
      if (SelectedCoverages != null)
      {
        foreach (var element in coverageList)
        {
          if (SelectedCoverages.Contains(element.Name))
          {
            SelectedKeys.Add(new object[] { EstimateData.Translator.CoverageDescToDisplay(element.Name) });
          }
        }
      }

      // The rows are handed to the callback first, and WaitingForData is cleared only afterwards.
      onGetDataComplete.RunAction(slRows);
      WaitingForData = false;
    }

    /// <summary>
    /// Loads the user's coverage profile bytes into a SimpleItemsDoc and passes that favourites
    /// list to AddSlRows. The boolean returned by the fetch isn't checked.
    /// </summary>
    private void GetFavoritesList(IEnumerable<CoverageData> returnedCoverages, Action<IEnumerable<SmartListRow>> onGetDataComplete)
    {
      EstimateData.Xm8Tables.UserProfileData.GetAsync(State.UserCode,UserProfileDataType.Coverage, delegate(bool val, byte[] favoriteCoverages)
        {
          var result = new SimpleItemsDoc();
          result.Load(favoriteCoverages, true);
          AddSlRows(returnedCoverages, result, onGetDataComplete);
        });
    }

    /// <summary>
    /// Each row is identified by its options code if it has one, otherwise by its Coverage text.
    /// The profile list deletes what it can; for codes it couldn't delete, one warning is shown and
    /// their rows are dropped from deleteRows. AgDeleteRows then removes only the rows that remain.
    /// </summary>
    protected override void OnDelete([NotNull] List<SmartListRow> deleteRows)
    {
      var covDeleteRows = new List<CoverageSLRow>(deleteRows.OfType<CoverageSLRow>());
      var codesToDelete = new ObservableCollection<string>();
      for (int i = covDeleteRows.Count; i > 0; i--)
      {
        var row = covDeleteRows[i - 1];
        if (!string.IsNullOrEmpty(row.CoverageOptionsCode))
        {
          codesToDelete.Add(covDeleteRows[i-1].CoverageOptionsCode); 
        }
        else
        {
          codesToDelete.Add(covDeleteRows[i - 1].Coverage);
        }
      }

      CovList.DeleteItemsIfExistAsync(codesToDelete, ProfileListType.Coverage, delegate(ObservableCollection<string> unDeletedCodes, bool anyDeleted)
        {
          if (unDeletedCodes.Count > 0)
          {
            ShowMessage(RS.CANT_DELETE_EST_ONLY_COVERAGE);
            foreach (var covCode in unDeletedCodes)
            {
              codesToDelete.Remove(covCode);
              var code = covCode;
              // Uses the same code-or-name key as codesToDelete, so only the rows of codes that
              // weren't deleted are kept in the grid.
              deleteRows.RemoveAll(deleteRow =>
                {
                  var covRow = deleteRow as CoverageSLRow;
                  return covRow != null && (string.IsNullOrEmpty(covRow.CoverageOptionsCode) ? covRow.Coverage : covRow.CoverageOptionsCode) == code;
                });
            }
          }
          AgDeleteRows(deleteRows);
        });
    }

    private void ShowMessage(string msg)
    {
      EventWarningMessage.RunAction(msg);
    }

    /// <summary>
    /// Reacts only to the Favorite column. It does a read-modify-write of the user's saved
    /// favourites keyed by the row's CoverageOptionsCode: fetch them, change them, and write them
    /// back only if Save succeeds.
    /// </summary>
    public override void CellEdited(object cell, SmartListRow parentRow, object newValue, object oldValue, string cellName)
    {
      if (cellName == "Favorite")
      {
        var coverageCode = ((CoverageSLRow) parentRow).CoverageOptionsCode;

        EstimateData.Xm8Tables.UserProfileData.GetAsync(State.UserCode, UserProfileDataType.Coverage,
                                                          delegate(bool val, byte[] favoriteCoverages)
                                                            {
                                                              var favCoverages = new SimpleItemsDoc();
                                                              favCoverages.Load(favoriteCoverages, true);
                                                              // Checking a code that is already a favourite adds
                                                              // nothing, so the list never gets a duplicate entry.
                                                              if ((bool)newValue && !favCoverages.Exist(coverageCode))
                                                              {
                                                                var newItem = new SimpleItemDoc();
                                                                newItem.ItemName = coverageCode;
                                                                favCoverages.Add(newItem);
                                                              }
                                                              else if (!(bool)newValue)
                                                              {
                                                                favCoverages.Remove(coverageCode);
                                                              }
                                                              byte[] result;
                                                              if (favCoverages.Save(out result, true))
                                                              {
                                                                EstimateData.Xm8Tables.UserProfileData.AddOrUpdateAsync(null, State.UserCode, UserProfileDataType.Coverage, result, null);
                                                              }
                                                            });


      }
    }
  }
}
