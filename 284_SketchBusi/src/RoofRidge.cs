/*
 * Defines a roof ridge operation object whose only extra state is ridge info with a position and a
 * height, handled through the shared Base object machinery. The constructor allocates that info
 * and fills it with the values SetDefaults would assign when given DimDefs.DefaultRidgeHeight.
 * CopyFrom, Read and Write each run the base step first and then copy, read or write the two ridge
 * values. Write uses the tag order that Read expects.
 */
using System;

using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi {

	/// *************************************************************************************
	/// Roof Operation Ridge
	///
	[Serializable]
	class RoofRidge: Base {

		///===================================================================================
		/// ID
		///
		/// <summary>
		/// My TypeIDs      \n
		/// </summary>

		static private readonly TypeIDs			_typeIDs	= InitTypeIDs();


		public	RidgeInfo	        _ridgeInfo;

		/// TypeIDs ....................................................................

		new protected static void AddToTypeIDs(TypeIDs typeIDs) {
			// Only the RoofRidge ID goes into the list; the base helper is hidden by new rather
			// than chained.
			typeIDs.Add(TypeID.RoofRidge);
		}

		// Initialise Type IDs .....................................................

		static private TypeIDs InitTypeIDs() {
			TypeIDs	r = new TypeIDs();    AddToTypeIDs(r);    return r;
		}



		// Constructors

		public RoofRidge(ObjectsContainer container, SktID objID)
		: base(container, TypeID.RoofRidge, objID, _typeIDs)  {

			 // Allocated at construction, before any Read call, since Read writes into its fields
			 // through ref.
			 _ridgeInfo          = new RidgeInfo();
			 _ridgeInfo.position = 0.5;
			 _ridgeInfo.height   = DimDefs.DefaultRidgeHeight;
		}

		//==============================================================================
		public static void SetDefaults(RidgeInfo r, double defRidgeHeight)    {
			 r.position = 0.5;
			 r.height   = defRidgeHeight;
		}

		// Copy From .............................................................

		override protected bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath) {

			if (!base.CopyFrom(srcObj, fixup, pPath))  return false;

			// Returns false for a source of another type, after the base copy has already run.
			RoofRidge p = srcObj as RoofRidge;    if (p == null) return false;

			_ridgeInfo   = p._ridgeInfo;

			return true;
		}

		//==============================================================================
		/// File In ....................................................................

		override public bool  Read(InStream stream) {

			if (!base.Read(stream))   return false;


			// Read after the base data, in the order Write emits them; unlike Roof2HipEnd.Read,
			// nothing is reset before reading.
			stream.ReadField(SketchTag.ATTR_SKT_FN_POSITION,  ref _ridgeInfo.position);
			stream.ReadField(SketchTag.ATTR_SKT_FN_HEIGHT,   ref _ridgeInfo.height);

			return true;
		}

		//==============================================================================
		/// File Out ....................................................................

		override public void Write(OutStream stream) {

				base.Write(stream);


				stream.WriteField(SketchTag.ATTR_SKT_FN_POSITION,  _ridgeInfo.position, false);
				stream.WriteField(SketchTag.ATTR_SKT_FN_HEIGHT,    _ridgeInfo.height, false);
		}

		//==============================================================================
	}


}
