/*
 * Holds the wall lining options of a sketch: the lining layer choice and the board and finish
 * codes, defaulted by SetDefaults and saved and restored through SketchOpts.GetAll and SetAll
 * under their PersistAs keys.
 */
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;

namespace Sketch.Interface
{
	public class WallSurfaceConstrOpts : SketchOpts, IWallSurfaceConstrOpts
	{
		LiningLayerID _liningLayer;
		string _liningBoard;
		string _liningFinish;

		internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
		{
			// No lining layer by default, while board and finish codes still get list defaults.
			_liningLayer = LiningLayerID.NONE;
			_liningBoard = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDWLB");
			_liningFinish = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDWLF");
		}

		[PersistAs("LiningLayer")]
		public LiningLayerID LiningLayer
		{
			get
			{
				return _liningLayer;
			}
			set
			{
				_liningLayer = value;
			}
		}

		[PersistAs("LiningBoard")]
		public string LiningBoard
		{
			get
			{
				return _liningBoard;
			}
			set
			{
				_liningBoard = value;
			}
		}

		[PersistAs("LiningFinish")]
		public string LiningFinish
		{
			get
			{
				return _liningFinish;
			}
			set
			{
				_liningFinish = value;
			}
		}
	}
}
