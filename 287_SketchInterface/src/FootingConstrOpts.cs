/*
 * Holds the footing options of a sketch: construction type, height and width, J-bar type, and
 * rebar size, count and spacer distance. SetDefaults fills them, and the PersistAs keys are what
 * SketchOpts.GetAll and SetAll save and restore.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface.Extras;

namespace Sketch.Interface
{
	public class FootingConstrOpts : SketchOpts, IFootingConstrOpts
	{
		FootingConstructionID _footingConstruction;
		double _footingHeight;
		string _footingJBarType;
		int _footingRebarCount;
		string _footingRebarSize;
		double _footingSpacerDist;
		double _footingWidth;

		internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
		{
			_footingConstruction = FootingConstructionID.FC_CONCRETE;
			// Defaults are a 10 by 20 inch concrete footing with two rebars and a 12 inch spacer
			// distance, with lengths converted by SktUnits.FromInches.
			_footingHeight = SktUnits.FromInches(10);
			_footingWidth = SktUnits.FromInches(20);
			_footingJBarType = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDJBL");
			_footingSpacerDist = SktUnits.FromInches(12);
			_footingRebarSize = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDFRS");
			_footingRebarCount = 2;
		}


		/// <summary>
		/// The stored key is FootingConstructionID, not the property name; SetAll matches on the
		/// key alone.
		/// </summary>
		[PersistAs("FootingConstructionID")]
		public FootingConstructionID FootingConstruction
		{
			get
			{
				return _footingConstruction;
			}
			set
			{
				_footingConstruction = value;
			}
		}

		[PersistAs("FootingHeight")]
		public double FootingHeight
		{
			get
			{
				return _footingHeight;
			}
			set
			{
				_footingHeight = value;
			}
		}

		[PersistAs("FootingJBarTypeNew")]
		public string FootingJBarType
		{
			get
			{
				return _footingJBarType;
			}
			set
			{
				_footingJBarType = value;
			}
		}

		/// <summary>
		/// SetAll assigns a stored int directly, as its type matches the property.
		/// </summary>
		[PersistAs("FootingRebarCount")]
		public int FootingRebarCount
		{
			get
			{
				return _footingRebarCount;
			}
			set
			{
				_footingRebarCount = value;
			}
		}

        /// <summary>
        /// Write-only, so only loading uses it: an int saved under FootingRebarSize becomes a code,
        /// 4 giving CNCRB4, and passes to FootingRebarSize.
        /// </summary>
        [PersistAs("FootingRebarSize")]
        public int FootingRebarSizeDepr
        {
            set
            {
                this.FootingRebarSize = "CNCRB{0}".Replace("{0}", value.ToString());
            }
        }
        
		[PersistAs("FootingRebarSizeNew")]
		public string FootingRebarSize
		{
			get
			{
				return _footingRebarSize;
			}
			set
			{
				_footingRebarSize = value;
			}
		}

		[PersistAs("FootingSpacerDist")]
		public double FootingSpacerDist
		{
			get
			{
				return _footingSpacerDist;
			}
			set
			{
				_footingSpacerDist = value;
			}
		}

		[PersistAs("FootingWidth")]
		public double FootingWidth
		{
			get
			{
				return _footingWidth;
			}
			set
			{
				_footingWidth = value;
			}
		}
	}
}
