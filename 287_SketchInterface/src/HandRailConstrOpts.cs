/*
 * Holds the hand railing options of a sketch: construction type and the baluster, cap, shoe and
 * hand-rail codes. SetDefaults fills them, with list codes coming from GetDefaultPersistName, and
 * the PersistAs properties are saved and restored by SketchOpts.GetAll and SetAll.
 */
using Sketch.CoreEnumerations;
using System.Xml.Serialization;
using Sketch.CoreInterface;
using Sketch.Data.Res;

namespace Sketch.Interface
{
	public class HandRailConstrOpts : SketchOpts, IHandRailOpts
	{
		string _handRailingBalusterType;
		string _handRailingCapType;
		string _handRailingShoeType;
		string _handRailingHandRailType;
		/// <summary>
		/// Hand railing construction reuses the wall construction enum and defaults to framed.
		/// </summary>
		WallConstructionID _wallConst;

		internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
		{
			_wallConst = WallConstructionID.WC_FRAMED;

			// Each code is the default for its own SKDD list, or a none or auto marker or an empty
			// string when no price list is given.
			_handRailingBalusterType = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDHRB");
			_handRailingCapType = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDHRC");
			_handRailingShoeType = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDHRS");
			_handRailingHandRailType = this.GetDefaultPersistName(pl, profileCode, translator, "SKDDHRH");
		}

		/// <summary>
		/// Saved as an int by GetAll and rebuilt with Enum.ToObject by SetAll when the stored value
		/// is an int.
		/// </summary>
		[PersistAs("HandRailingConstruction")]
		public virtual WallConstructionID HandRailingConstruction
		{
			get
			{
				return _wallConst;
			}
			set
			{
				_wallConst = value;
			}
		}

		[PersistAs("HandRailingBalusterType")]
		public virtual string HandRailingBalusterType
		{
			get
			{
				return _handRailingBalusterType;
			}
			set
			{
				_handRailingBalusterType = value;
			}
		}

		[PersistAs("HandRailingCapType")]
		public virtual string HandRailingCapType
		{
			get
			{
				return _handRailingCapType;
			}
			set
			{
				_handRailingCapType = value;
			}
		}

		[PersistAs("HandRailingShoeType")]
		public virtual string HandRailingShoeType
		{
			get
			{
				return _handRailingShoeType;
			}
			set
			{
				_handRailingShoeType = value;
			}
		}

		[PersistAs("HandRailingHandRailType")]
		public virtual string HandRailingHandRailType
		{
			get
			{
				return _handRailingHandRailType;
			}
			set
			{
				_handRailingHandRailType = value;
			}
		}
	}
}
