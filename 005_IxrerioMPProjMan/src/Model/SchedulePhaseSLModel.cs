/*
 * Shows the phase names held in a SimpleItemsDoc as an editable smart list of SchedulePhaseRow
 * rows and keeps that document and the list in step. The constructor fills the rows from the
 * document's item names and preselects the row that matches the given phase. Adds, renames and
 * deletes change the document first and then persist it with SimpleItemsSaveDescFromDisplayAsync
 * under the SchedulePhases instance data type, using the translator and instance data from
 * Xm8State and a callback that does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    public class SchedulePhaseSLModel : SmartListModel
    {
		#region Instance Properties & fields

	    private IXm8State _xm8State;
	    private SimpleItemsDoc _simpleItemsDoc;

	    public string SelectedImportPhase
	    {
		    [NotNull]
		    get
		    {
			    // Yields string.Empty, not null, when no row is current or the current item is not
			    // a SchedulePhaseRow.
			    var selectedItem = CurrentItem as SchedulePhaseRow;
			    return selectedItem != null ? selectedItem.Description : string.Empty;
		    }
	    }

	    public List<string> PhaseList
	    {
		    [NotNull]
		    get
		    {
			    // Builds a new list on every read, in ListData order; the foreach cast throws if
			    // ListData holds any other row type.
			    var phases = new List<string>();
			    foreach (SchedulePhaseRow row in ListData)
			    {
				    phases.Add(row.Description);
			    }

			    return phases;
		    }
	    }

	    [NotNull]
	    public IXm8State Xm8State
	    {
		    get
		    {
			    return _xm8State;
		    }

			[NotNull]
			set
		    {
			    _xm8State = value;
		    }
	    }

	    [NotNull]
	    public SimpleItemsDoc SimpleItemsDoc
	    {
		    get
		    {
			    return _simpleItemsDoc;
		    }
		   
			[NotNull]
			set
		    {
			    _simpleItemsDoc = value;
		    }
	    }

	    #endregion

        #region Constructors

        public SchedulePhaseSLModel([NotNull] string selectedPhase, [NotNull] SimpleItemsDoc doc, [NotNull] IXm8State state)
        {
	        SimpleItemsDoc = doc;
	        Xm8State = state;

            ShowButtonsPanel = true;
            ShowSearchPanel = true;
            ShowRowIndicator = true;
            
            ShowGroupPanel = false;
            ShowComboBox = false;

            SetButtonsAndOptions();

            ColumnsList = CreateColumnList();
			var rows = new List<SchedulePhaseRow>();

            foreach (SimpleItemDoc item in doc)
            {
                rows.Add(new SchedulePhaseRow(item.ItemName));
            }

            RefreshList(rows);

            // select current phase
            if (!string.IsNullOrEmpty(selectedPhase))
            {
            	// FirstOrDefault leaves CurrentItem null when no row's Description equals
            	// selectedPhase exactly.
            	CurrentItem = rows.FirstOrDefault(x => x.Description == selectedPhase);
            }
        }
        #endregion 

        #region Methods
        #region Private

		// sets which buttons and options are visible
		private void SetButtonsAndOptions()
		{
			RemoveButtons(new List<ButtonController> { OpenButton, ViewButton });
			RemoveOptions(new List<ContextMenuController> { CutMni, CopyMni, PasteMni, DuplicateMni });
		}

		[NotNull]
		private static List<SmartListColumn> CreateColumnList()
		{
			var columns = new List<SmartListColumn>
			              { 
				        	new SmartListColumn(SchedulePhaseRow.PHASE_DESC_COL, RS. GLOBAL_PHASE, typeof(string), true, false, false, true, true, true), 
			              };

			return columns;
		}
		#endregion

		public void AddPhaseToList([NotNull] string phase)
		{
			// add the phase to the phase document
			if (SimpleItemsDoc.AddUnique(phase))
			{
				// Reached only when AddUnique accepted the phase, so a name already in the
				// document adds neither a row nor a save.
				ListData.Add(new SchedulePhaseRow(phase));	
				Xm8State.Translator.SimpleItemsSaveDescFromDisplayAsync(Xm8State.CoreTables.InstanceData, Core.Interface.ITables.InstanceDataType.SchedulePhases, SimpleItemsDoc, p => { });
			}
		}

		public void SaveOnEditChange([NotNull] string previousValue, [NotNull] string newValue)
        {
			// edit the phase document
            SimpleItemsDoc.Remove(previousValue);

            // The old name is removed before the new one is added; the save runs only when
            // AddUnique accepts newValue, and this method does not touch ListData.
            if(SimpleItemsDoc.AddUnique(newValue))
            {
				Xm8State.Translator.SimpleItemsSaveDescFromDisplayAsync(Xm8State.CoreTables.InstanceData, Core.Interface.ITables.InstanceDataType.SchedulePhases, SimpleItemsDoc, p => { });
            }
        }

        protected override void OnDelete(List<SmartListRow> rows)
        {
		    foreach (var smartListRow in rows)
		    {
			    // The cast throws InvalidCastException for a row that is not a SchedulePhaseRow.
			    var phase = ((SchedulePhaseRow)smartListRow).Description;
			    SimpleItemsDoc.Remove(phase);
			    ListData.Remove(smartListRow);
		    }
		    
			// One save after the loop persists all removals together, and it runs even when rows
			// is empty.
			Xm8State.Translator.SimpleItemsSaveDescFromDisplayAsync(Xm8State.CoreTables.InstanceData, Core.Interface.ITables.InstanceDataType.SchedulePhases, SimpleItemsDoc, p => { });
        }
        #endregion 
    }
}
