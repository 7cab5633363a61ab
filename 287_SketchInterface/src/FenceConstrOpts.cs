/*
 * Holds the fence options of a sketch. SetDefaults sets vinyl construction and takes the fencing
 * type from GetDefaultPersistName under the SKDDFNC list, and the two PersistAs properties are the
 * values SketchOpts.GetAll saves and SetAll restores by reflection.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;

namespace Sketch.Interface
{
	public class FenceConstrOpts : SketchOpts, IFenceConstrOpts
	{
		FenceConstructionID _fenceConstruction;
		string _fencingType;

		internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
		{
			_fenceConstruction = FenceConstructionID.VinylFence;
			_fencingType = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDFNC");
		}

		[PersistAs("FenceConstruction")]
		public FenceConstructionID FenceConstruction
		{
			get
			{
				return _fenceConstruction;
			}
			set
			{
				_fenceConstruction = value;
			}
		}

		[PersistAs("FencingType")]
		public string FencingType
		{
			get
			{
				return _fencingType;
			}
			set
			{
				_fencingType = value;
			}
		}
	}
}
