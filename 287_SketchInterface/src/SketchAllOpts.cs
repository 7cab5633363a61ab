/*
 * Gathers fourteen option groups (walls, wall surfaces, handrails, footings, fences, floors,
 * roofs, roof walls, stairs, decks, electrical, plumbing, insulation and HVAC) under one object.
 * The constructor creates every group, so defaults or values can be requested straight away.
 * SetDefaults runs the base defaults first and then passes the same price list, translator,
 * profile code and metric flag to each group in turn. GetAll has every group write into one
 * dictionary that the caller supplies.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Utils;

namespace Sketch.Interface
{
	public class SketchAllOpts : SketchOpts
	{
		/// <summary>
		/// The setters are public, so a group can be replaced after construction. SetDefaults and
		/// GetAll call each group without a null check, so a group set to null makes them throw.
		/// </summary>
		public WallConstrOpts WallOpts { get; set; }
		public WallSurfaceConstrOpts WallSurfaceOpts { get; set; }
		public HandRailConstrOpts HandrailOpts { get; set; }
		public FootingConstrOpts FootingOpts { get; set; }
		public FenceConstrOpts FenceOpts { get; set; }
		public FloorConstrOpts FloorOpts { get; set; }
		public RoofConstrOpts RoofOpts { get; set; }
		public RoofWallConstrOpts RoofWallOpts { get; set; }
		public StaircaseConstrOpts StairOpts { get; set; }
		public DeckConstrOpts DeckOpts { get; set; }
		public ElectricalOpts ElecOpts { get; set; }
		public PlumbingOpts PlumbOpts { get; set; }
		public InsulationOpts InsulOpts { get; set; }
		public HVACOpts HvacOpts { get; set; }

		/// <summary>
		/// WallSurfaceOpts is created last, but every group is created independently, so this order
		/// has no effect.
		/// </summary>
		public SketchAllOpts()
		{
			WallOpts = new WallConstrOpts();
			HandrailOpts = new HandRailConstrOpts();
			FootingOpts = new FootingConstrOpts();
			FenceOpts = new FenceConstrOpts();
			FloorOpts = new FloorConstrOpts();
			RoofOpts = new RoofConstrOpts();
			RoofWallOpts = new RoofWallConstrOpts();
			StairOpts = new StaircaseConstrOpts();
			DeckOpts = new DeckConstrOpts();
			ElecOpts = new ElectricalOpts();
			PlumbOpts = new PlumbingOpts();
			InsulOpts = new InsulationOpts();
			HvacOpts = new HVACOpts();
			WallSurfaceOpts = new WallSurfaceConstrOpts();
		}

		internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
		{
			// The base defaults go first; after that, each group gets identical arguments in the
			// order its property is declared.
			base.SetDefaults(pl, translator, profileCode, isMetric);

			WallOpts.SetDefaults(pl, translator, profileCode, isMetric);
			WallSurfaceOpts.SetDefaults(pl, translator, profileCode, isMetric);
			HandrailOpts.SetDefaults(pl, translator, profileCode, isMetric);
			FootingOpts.SetDefaults(pl, translator, profileCode, isMetric);
			FenceOpts.SetDefaults(pl, translator, profileCode, isMetric);
			FloorOpts.SetDefaults(pl, translator, profileCode, isMetric);
			RoofOpts.SetDefaults(pl, translator, profileCode, isMetric);
			RoofWallOpts.SetDefaults(pl, translator, profileCode, isMetric);
			StairOpts.SetDefaults(pl, translator, profileCode, isMetric);
			DeckOpts.SetDefaults(pl, translator, profileCode, isMetric);
			ElecOpts.SetDefaults(pl, translator, profileCode, isMetric);
			PlumbOpts.SetDefaults(pl, translator, profileCode, isMetric);
			InsulOpts.SetDefaults(pl, translator, profileCode, isMetric);
			HvacOpts.SetDefaults(pl, translator, profileCode, isMetric);
		}


		/// <summary>
		/// Takes the translator as object and casts it with 'as'. If the argument is not an
		/// ISketchTranslator, null is passed on to the base and to every group.
		/// </summary>
		public void SetAllDefaults(IPriceList pl, object translator, string profileCode, bool isMetric)
		{
			ISketchTranslator sTrans = translator as ISketchTranslator;
			SetDefaults(pl, sTrans, profileCode, isMetric);
		}

		/// <summary>
		/// The caller creates and owns hs; the groups fill it in the same order SetDefaults uses.
		/// </summary>
		public void GetAll(Dictionary<string, object> hs)
		{
			WallOpts.GetAll(hs);
			WallSurfaceOpts.GetAll(hs);
			HandrailOpts.GetAll(hs);
			FootingOpts.GetAll(hs);
			FenceOpts.GetAll(hs);
			FloorOpts.GetAll(hs);
			RoofOpts.GetAll(hs);
			RoofWallOpts.GetAll(hs);
			StairOpts.GetAll(hs);
			DeckOpts.GetAll(hs);
			ElecOpts.GetAll(hs);
			PlumbOpts.GetAll(hs);
			InsulOpts.GetAll(hs);
			HvacOpts.GetAll(hs);
		}
	}
}
