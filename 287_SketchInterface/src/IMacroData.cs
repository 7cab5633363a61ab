/*
 * Describes a macro: its code, category and description, a set of Has flags, and one options
 * object per group. Trade options cover electrical, plumbing, HVAC and insulation items as strings
 * with bool switches. Construction options point to the separate wall, footing, floor, roof, roof
 * wall, staircase, deck and fence interfaces.
 */
namespace Sketch.Interface {
	//These are the options for the macros data.
	public interface IHVACOpts {
		/// <summary>
		/// Each Do switch pairs with the item string of the same name; heat, cool, thermostat,
		/// dryer vent and additional item also have a GroupingType in a matching Room property,
		/// while Duct has none.
		/// </summary>
		bool DoHeat { get; set; }
		bool DoCool { get; set; }
		bool DoDuct { get; set; }
		bool DoDryerVent { get; set; }
		bool DoTstat { get; set; }
		bool DoAddlItem { get; set; }
		string Heat { get; set; }
		string Cool { get; set; }
		string Duct { get; set; }
		string DryerVent { get; set; }
		string Tstat { get; set; }
		string AddlItem { get; set; }
		Core.Data.Estimation.GroupingType HeatRoom { get; set; }
		Core.Data.Estimation.GroupingType CoolRoom { get; set; }
		Core.Data.Estimation.GroupingType TstatRoom { get; set; }
		Core.Data.Estimation.GroupingType DryerVentRoom { get; set; }
		Core.Data.Estimation.GroupingType AddlItemRoom { get; set; }
	}
	public interface IInsulationOpts {
		/// <summary>
		/// Walls have a general DoWallInsul switch plus separate interior and exterior switches,
		/// each with its own item string; ceiling and floor have one switch and one string each.
		/// </summary>
		bool DoWallInsul { get; set; }
		bool DoCeilingInsul { get; set; }
		bool DoFloorInsul { get; set; }
		bool DoIntWallInsul { get; set; }
		bool DoExtWallInsul { get; set; }
		string IntWallInsul { get; set; }
		string ExtWallInsul { get; set; }
		string CeilingInsul { get; set; }
		string FloorInsul { get; set; }
	}
	public interface IPlumbingOpts {
		/// <summary>
		/// Plumbing fixtures are item strings, mostly in fixture and faucet pairs, with an Xl set
		/// for bathtub and shower beside the standard ones; the trailing bools switch optional
		/// extras.
		/// </summary>
		string BathSink { get; set; }
		string BathSinkFaucet { get; set; }
		string Toilet { get; set; }
		string ToiletSeat { get; set; }
		string Bathtub { get; set; }
		string BathtubFaucet { get; set; }
		string Shower { get; set; }
		string ShowerFaucet { get; set; }
		string XlBathtub { get; set; }
		string XlBathtubFaucet { get; set; }
		string XlShower { get; set; }
		string XlShowerFaucet { get; set; }
		string KitchenSink { get; set; }
		string KitchenSinkFaucet { get; set; }
		string Disposal { get; set; }
		string WashingMachineHookup { get; set; }
		string LaundrySink { get; set; }
		string LaundrySinkFaucet { get; set; }
		bool AddLaundryFloorDrain { get; set; }
		bool AddFridgeWater { get; set; }
		bool DishwasherHookup { get; set; }
		bool IncludePlmRoughIn { get; set; }
		bool Include2ndSink { get; set; }
	}
	public interface IElectricalOpts {
		/// <summary>
		/// Electrical options mix fixture and fan type strings, Want switches for extra items,
		/// outlet spacing and base height as doubles, and GFI and added outlet counts as ints.
		/// </summary>
		string BathroomFanType { get; set; }
		string KitchenFanType { get; set; }
		string GeneralLightFixture { get; set; }
		string BathroomLightFixture { get; set; }
		string KitchenLightFixture { get; set; }
		bool WantAddFanBathroom { get; set; }
		bool WantAddFanKitchen { get; set; }
		bool WantAddExtraSwitchHall { get; set; }
		bool WantAddELE220Kitchen { get; set; }
		bool WantAddELE220Utility { get; set; }
		double OutletWidthBetween { get; set; }
		double OutletBaseHeight { get; set; }
		int NumGFIBathroom { get; set; }
		int NumGFIKitchen { get; set; }
		int NumAddOutletsKitchen { get; set; }
		int NumGFIUtility { get; set; }
	};

	public interface IMacroData {
		string Code { get; set; }
		string Category { get; set; }
		string Desc { get; set; }

		/// <summary>
		/// HasItems and HasConstruction have no options property of their own; each other Has flag
		/// matches one options property below by name.
		/// </summary>
		bool HasItems { get; }
		bool HasElectrical { get; }
		bool HasPlumbing { get; }
		bool HasHVAC { get; }
		bool HasInsulation { get; }
		bool HasConstruction { get; }
		bool HasWallConstruction { get; }
		bool HasFootingConstruction { get; }
		bool HasFloorConstruction { get; }
		bool HasRoofConstruction { get; }
		bool HasRoofWallConstruction { get; }
		bool HasStaircaseConstruction { get; }
		bool HasDeckConstruction { get; }
		bool HasFenceConstruction { get; }

		/// <summary>
		/// Options properties are get-only, so a caller changes values through the returned
		/// object's setters and cannot replace the object.
		/// </summary>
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
	};
}
