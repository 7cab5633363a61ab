/*
 * Accumulates one room's totals: activity totals, dimension variables, restored materials,
 * reported-cost sums, per-coverage item, line-item and note counts, and flags and lists about
 * factored and unfactored coverage items. Items are recorded one at a time through the Add
 * overload taking an activity breakdown, and whole rooms are merged through Add with another
 * RoomInfo. Assign and the copy constructor take over another room's state. Coverage IDs key the
 * count breakdowns.
 */
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class RoomInfo
    {
	    private List<int>						_coverageIDsWithFactoredItems = new List<int>();
	    private List<int>						_coverageIDsWithUnfactoredItems = new List<int>();
	    private DimVars							_dimVars = new DimVars();
	    private ActivityBreakdown				_roomTotals = new ActivityBreakdown();
	    private RestoredMaterialList			_restoredMaterials = new RestoredMaterialList();

	    /// <summary>
	    /// The parameterless constructor creates the three count breakdowns and an empty
	    /// CoveredActivities; the copy constructor relies on Assign to set them instead.
	    /// </summary>
	    public RoomInfo()
	    {
		    InstantiateBreakdownByIDItems();
		    CoveredActivities = new Dictionary<int, List<string>>();
		}

	    public RoomInfo(RoomInfo peer) { Assign(peer); }

	    public void Assign(RoomInfo peer)
	    {
		    // A null peer leaves the current state as it is.
		    if (peer != null)
		    {
			    // New DimVars, ActivityBreakdown and RestoredMaterialList objects are built from
			    // the peer's, so these references are not shared with it.
			    _dimVars			= new DimVars(peer._dimVars);
			    _roomTotals			= new ActivityBreakdown(peer._roomTotals);
			    _restoredMaterials	= new RestoredMaterialList(peer._restoredMaterials);
			    ReportedCostPerUnit	= peer.ReportedCostPerUnit;
			    ReportedCostExtendedAmount		= peer.ReportedCostExtendedAmount;
			    ReportedCostExtendedAmountDiff	= peer.ReportedCostExtendedAmountDiff;
			    // The count breakdowns are copied. CoveredActivities and the coverage-ID lists are
			    // shared with the peer, not copied, so changing one room changes the other.
			    ItemCount					= new BreakdownByIdIntVal(peer.ItemCount);
			    LineItemCount				= new BreakdownByIdIntVal(peer.LineItemCount);
			    NoteCount					= new BreakdownByIdIntVal(peer.NoteCount);
			    UnattachedNoteWithNoCoverageCount = peer.UnattachedNoteWithNoCoverageCount;
			    ContainsFactoredCovItems	= peer.ContainsFactoredCovItems;
			    ContainsUnfactoredCovItems  = peer.ContainsUnfactoredCovItems;
                CoveredActivities = peer.CoveredActivities;
                CoverageIDsWithFactoredItems = peer.CoverageIDsWithFactoredItems;
                CoverageIDsWithUnfactoredItems = peer.CoverageIDsWithUnfactoredItems;
			}
	    }

	    /// <summary>
	    /// Records one item for coverage covId. It adds one to both the item and line-item counts
	    /// of that coverage, merges the item's activity breakdown and restored materials, and sums
	    /// its reported costs, the per-unit cost included, into the room's totals. DimVars is left
	    /// unchanged.
	    /// </summary>
	    public void Add(ActivityBreakdown actBD, IRestoredMaterialsDoc materialsDoc, double reportedCostPerUnit, double reportedCostExtAmt, double reportedCostExtAmtDiff, int covId)
	    {
		    _roomTotals.Add(actBD);
		    ItemCount.Add(covId, 1);
		    LineItemCount.Add(covId, 1);
		    _restoredMaterials.Add(materialsDoc);
		    ReportedCostPerUnit				+= reportedCostPerUnit;
		    ReportedCostExtendedAmount		+= reportedCostExtAmt;
		    ReportedCostExtendedAmountDiff	+= reportedCostExtAmtDiff;
	    }

	    /// <summary>
	    /// Merges another room's totals into this one. The factored and unfactored flags are OR-ed,
	    /// so either room having such items sets them, while CoveredActivities and the coverage-ID
	    /// lists are left unchanged.
	    /// </summary>
	    public void Add(RoomInfo peer)
	    {
		    if (peer != null)
		    {
			    _dimVars.Add(peer._dimVars);
			    _roomTotals.Add(peer._roomTotals);
			    _restoredMaterials.Add(peer._restoredMaterials);
			    ReportedCostPerUnit				+= peer.ReportedCostPerUnit;
			    ReportedCostExtendedAmount		+= peer.ReportedCostExtendedAmount;
			    ReportedCostExtendedAmountDiff	+= peer.ReportedCostExtendedAmountDiff;
			    ItemCount.Add(peer.ItemCount);
			    LineItemCount.Add(peer.LineItemCount);
			    NoteCount						+= peer.NoteCount;
			    UnattachedNoteWithNoCoverageCount						+= peer.UnattachedNoteWithNoCoverageCount; 
			    
				ContainsFactoredCovItems |= peer.ContainsFactoredCovItems;
			    ContainsUnfactoredCovItems |= peer.ContainsUnfactoredCovItems;
		    }
	    }

		public DimVars DimVars { get { return _dimVars; } }
		public ActivityBreakdown RoomTotals { get { return _roomTotals; } }
		public RestoredMaterialList RestoredMaterials { get { return _restoredMaterials; } }

	    public double ReportedCostPerUnit { get; private set; }
	    public double ReportedCostExtendedAmount { get; private set; }
	    public double ReportedCostExtendedAmountDiff { get; private set; }
	    public BreakdownByIdIntVal ItemCount { get; private set; }
	    public BreakdownByIdIntVal LineItemCount { get; private set; }
	    public BreakdownByIdIntVal NoteCount { get; private set; }
        public bool ContainsFactoredCovItems { get; set; }
        public bool ContainsUnfactoredCovItems { get; set; }
        public int UnattachedNoteWithNoCoverageCount { get; private set; }
        public Dictionary<int, List<string>> CoveredActivities { get; set; }
        public List<int> CoverageIDsWithFactoredItems { get { return _coverageIDsWithFactoredItems; } set { _coverageIDsWithFactoredItems = value; } }
        public List<int> CoverageIDsWithUnfactoredItems { get { return _coverageIDsWithUnfactoredItems; } set { _coverageIDsWithUnfactoredItems = value; } }

	    /// <summary>
	    /// Counting methods for items recorded without Add. Each adds one under the given coverage
	    /// ID, except the unattached-note count, which is a single integer not kept per coverage.
	    /// </summary>
	    public void IncreaseItemCount(int covId)			{ ItemCount.Add(covId, 1); }	
	    public void IncreaseLineItemCount(int covId)		{ LineItemCount.Add(covId, 1); }
	    public void IncreaseNoteCount(int covId)			{ NoteCount.Add(covId, 1); }
	    public void IncreaseUnattachedNoteWithNoCoverageCount()					{ UnattachedNoteWithNoCoverageCount++; }
	  
	    private void InstantiateBreakdownByIDItems()
	    {
		    ItemCount = new BreakdownByIdIntVal();
		    LineItemCount = new BreakdownByIdIntVal();
		    NoteCount = new BreakdownByIdIntVal();
	    }
    }
}
