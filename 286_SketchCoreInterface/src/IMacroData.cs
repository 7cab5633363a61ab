/*
 * Describes a macro by an editable code, category and description, plus read-only flags and option
 * sets for trades and construction kinds. Most Has flags sit beside an Opts property of the same
 * kind, but the contract does not say whether an Opts value exists when its flag is false. Callers
 * should therefore check the flag or null before use.
 */
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
	public interface IMacroData
	{
        string Code { get; set; }
        string Category { get; set; }
        string Desc { get; set; }

        bool HasItems { get; }
	    bool HasElectrical { get; }
	    bool HasPlumbing { get; }
	    bool HasHVAC { get; }
	    bool HasInsulation { get; }

		// construction
		bool HasConstruction { get; }
		bool HasWallConstruction { get; }
		bool HasFootingConstruction { get; }
		bool HasFloorConstruction { get; }
        bool HasRoofConstruction { get; }
        bool HasRoofWallConstruction { get; }
        bool HasStaircaseConstruction { get; }
		bool HasDeckConstruction { get; }
		bool HasFenceConstruction { get; }
        
        IElectricalOpts ElectricalOpts { get; }
		IPlumbingOpts PlumbingOpts { get; }
		IHVACOpts HVACOpts { get; }
		IInsulationOpts InsulationOpts { get; }

		IWallConstrOpts WallConstructionOpts { get; }
		IFootingConstrOpts FootingConstructionOpts { get; }
        IFloorConstrOpts FloorConstructionOpts { get; }
        IRoofConstrOpts RoofConstructionOpts { get; }
        IRoofWallConstrOpts RoofWallConstructionOpts { get; }
        IStaircaseConstrOpts StaircaseConstructionOpts { get; }
        IDeckConstrOpts DeckConstructionOpts { get; }
		IFenceConstrOpts FenceConstructionOpts { get; }
	}
}
