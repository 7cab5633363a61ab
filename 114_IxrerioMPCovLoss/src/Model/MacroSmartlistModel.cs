/*
 * List model for macros with a single display-name column. Init stores the macro items and fills
 * the list from them, and UpdateMacrosList rebuilds it from the same stored items. Deleting rows
 * sends one asynchronous delete per macro code to the estimate's macro table, and each result is
 * reported through DeleteComplete.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.CovLoss.Model
{
	public class MacroSmartlistModel : SmartListModel
	{
		#region Properties and Autoprops

	    [CanBeNull]
		private IEnumerable<MacroSelectionItem> MacroList { get; set; }

		// ReSharper disable once StringLiteralTypo
		[NotNull]
		public SmartListColumn NameColumn { get; private set; }

		#endregion

		public Action<bool> DeleteComplete;

		readonly EstData _estData;

		public MacroSmartlistModel([NotNull] EstData estimateData)
		{
			_estData = estimateData;
			RemoveButtons(new List<ButtonController>
				{
					OpenButton,
					ViewButton
				});
			RemoveOptions(new List<ContextMenuController>
				{
					CutMni,
					CopyMni,
					PasteMni
				});
            // The column key "DisplayedName" has to match MacroSLRow.COL_DISPLAYED_NAME, because
            // the list reads cell values through GetColVal by that key.
            NameColumn = new SmartListColumn("DisplayedName", RS.NAME, typeof(string)) {Width = 255};
            ColumnsList.Add(NameColumn);
		}

		public void Init([CanBeNull] IEnumerable<MacroSelectionItem> macroList)
		{
			MacroList = macroList;
			GetData(RefreshList);
		}

	    /// <summary>
	    /// When MacroList is null the callback is never invoked, so the list keeps whatever rows it
	    /// already had.
	    /// </summary>
	    protected sealed override void GetData(Action<IEnumerable<SmartListRow>> onGetDataComplete)
		{

		    if (MacroList != null)
		    {
		        var rows = new List<SmartListRow>();
		        foreach (var item in MacroList)
		        {
		            var row = new MacroSLRow(item);
                    rows.Add(row);
		        }
		        SysAction.RunAction(onGetDataComplete, rows);
		    }
		}

		#region Overrides of SmartListModel

		protected override void OnDelete([NotNull] List<SmartListRow> deleteRows)
		{
		    // Rows that are not MacroSLRow are skipped.
		    var codes = new ObservableCollection<string>(deleteRows.OfType<MacroSLRow>().Select(row => row.Code));
		    foreach (var currentCode in codes)
		    {
		        var code = currentCode;

		        // Each code gets its own delete call. DeleteComplete therefore runs once per code
		        // with that code's result, so deleting three macros calls it three times.
		        _estData.Xm8Tables.Macro.DeleteAsync(code, success =>
		        {
		            SysAction.RunAction(DeleteComplete, success);
		        });
		    }
		}
		#endregion

		#region Methods

		[CanBeNull]
		public string GetSelectedMacro()
		{
			List<SmartListRow> rows = GetSelectedRows();
			// Returns the display name of the first selected row, not its code. With no selection
			// it returns null.
			return rows != null && rows.Count > 0 ? rows[0].GetColVal("DisplayedName").ToString() : null;
		}


		public void UpdateMacrosList()
		{
			GetData(RefreshList);
		}

	    #endregion
	}
}
