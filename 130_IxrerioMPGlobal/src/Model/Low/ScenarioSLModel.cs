/*
 * Presents the scenarios used in an estimate as a one-column pick list, optionally led by a none
 * entry. The constructor stores the estimate data, then sets up the column, buttons and menu. It
 * then loads rows at once through GetData, which reads the used scenarios from the estimate's
 * quick lookup. Afterwards the caller reads DialogResult, which starts as Cancel, together with
 * SelectedCodes.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.MP;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;

namespace Ixrerio.MP.Global.Model.Low {
public class ScenarioSLModel : SmartListModel {
    public Result DialogResult { get; set; }

    /// <summary>
    /// Builds one slot per selected row. A selected row that is not a ScenarioSLRow leaves null in
    /// its slot, and an empty selection gives an empty array rather than null.
    /// </summary>
    public string[] SelectedCodes { 
        get {
            var list = this.GetSelectedRows();
            if (list.Count > 0) {
                var length = list.Count;
                var ret = new string[length];
                for (int i = 0; i < length; ++i) {
                    var row = list[i] as ScenarioSLRow;

                    if (row != null) {
                        ret[i] = row.Code;
                    }
                }
                return ret;
            }

            return new string[0];
        }
    }

    public ScenarioSLModel(EstData estData, bool useNone) {

        // Must be stored before InitializeSmartList, because its last step calls GetData, which
        // reads this field.
        _estData = estData;
        this.InitializeSmartList(useNone);
        this.DialogResult = Result.Cancel;
    } // ctor 

    public ScenarioSLModel(EstData estData) : this(estData, false) {
    } // ctor 

    private void InitializeSmartList(bool useNone) {
        if (useNone) {
            // The OR keeps any flags already set while adding the none item.
            this.Flags |= SLFlags.SL_USE_NONE_ITEM;
            this.NoneItemText = RS.NO_SCENARIO;
        }

        ShowComboBox = false;
        
        CreateColumns();

        InitializeSmartListButtons();

        RemoveCutCopyPasteDuplicate();

        GetData(this.RefreshList);
    } // InitializeSmartList


    private void CreateColumns() {
        CodeColumn = new SmartListColumn(
                            "Code",
                            RS.CODE_COLUMN,
                            typeof(string),
                            true,
                            false, 
                            false, 
                            true,
                            true,
                            true
                        ) {AutoWidth = true};
        ColumnsList.Add(CodeColumn);
    } // CreateColumns
    internal SmartListColumn CodeColumn { get; set; }


    private void InitializeSmartListButtons() {
        RemoveButtons(
            buttonsToRemove: new List<ButtonController>() {
                this.EditButton,
                this.AddButton,
                this.ViewButton,
                this.DeleteButton,
                this.OpenButton
            }
        );
    } // InitializeSmartListButtons

    #region Estimate Data
    private EstData _estData;
    #endregion Estimate Data

    /// <summary>
    /// Runs synchronously, building one row per used scenario and handing all of them to the
    /// callback in a single call. An estimate with no used scenarios yields an empty list.
    /// </summary>
    protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete) {
        var scenarios = this._estData.QuickLookup.GetUsedScenarios();
        var rows = new List<SmartListRow>();
        foreach (var scenario in scenarios) {
            var row = new ScenarioSLRow(scenario);
            rows.Add(row);
        }

        OnGetDataComplete(rows);
    }


} // ScenarioSLModel
} // ns
