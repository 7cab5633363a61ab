/*
 * Defines a roof hip-end operation object that adds an end value plus a slope, base height and
 * gable height to the shared Base object machinery. Its type ID list is built once, when the type
 * is initialised, and is passed to the base constructor. CopyFrom, Read and Write each run the
 * base step first and then handle these extra fields. Write emits the same tags in the same order
 * that Read consumes them.
 */
using System;

using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi {

	/// *************************************************************************************
	/// Roof Operation 2Hip Hip End
	///
	[Serializable]
	class Roof2HipEnd: Base {

		///===================================================================================
		/// ID
		///
		/// <summary>
		/// My TypeIDs      \n
		/// </summary>

		static private readonly TypeIDs			_typeIDs	= InitTypeIDs();

		public	int			    	_end;
		public	Roof2.HipEndInfo	_hipEndInfo;


		/// TypeIDs ....................................................................

		new protected static void AddToTypeIDs(TypeIDs typeIDs) {
			// Hides the base helper with new rather than chaining to it, so the list built by
			// InitTypeIDs holds only the Roof2HipEnd ID.
			typeIDs.Add(TypeID.Roof2HipEnd);
		}

		//==============================================================================
		static private TypeIDs InitTypeIDs() {
			TypeIDs	r = new TypeIDs();    AddToTypeIDs(r);    return r;
		}

		//==============================================================================
		// Constructors

		public Roof2HipEnd(ObjectsContainer container, SktID objID)
		: base(container, TypeID.Roof2HipEnd, objID, _typeIDs)  {

			 SetDefaults(_hipEndInfo);
		}

		//==========================================================================
		public static void SetDefaults(Roof2.HipEndInfo h)  {
			 h.slope        = 0.0;
			 h.baseHeight   = 0.0;
			 h.gableHeight  = 0.0;
		}

		//==========================================================================
		// Copy From .............................................................

		override protected bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath) {

			// Base fields are copied first; a false result from the base stops the copy before any
			// hip-end field is touched.
			if (!base.CopyFrom(srcObj, fixup, pPath))  return false;

			// A source of any other type makes this return false, but the base fields have already
			// been copied by then.
			Roof2HipEnd p = srcObj as Roof2HipEnd;    if (p == null) return false;

			_end		= p._end;
			_hipEndInfo = p._hipEndInfo;

			return true;
		}



		//==============================================================================
		/// File In ....................................................................

		override public bool  Read(InStream stream) {

			// Cleared before the base read, so an early false return leaves _end at 0 rather than
			// at an earlier value.
			_end = 0;

			if (!base.Read(stream))   return false;

			// Each field is read by its tag after the base data, in the same order Write emits
			// them.
			stream.ReadField(SketchTag.ATTR_SKT_FN_END,          ref _end);
			stream.ReadField(SketchTag.ATTR_SKT_FN_SLOPE,         ref _hipEndInfo.slope);
			stream.ReadField(SketchTag.ATTR_SKT_FN_BASE_HEIGHT,  ref _hipEndInfo.baseHeight);
			stream.ReadField(SketchTag.ATTR_SKT_FN_GABLE_HEIGHT, ref _hipEndInfo.gableHeight);


			return true;
		}

		//==============================================================================
		/// File Out ....................................................................

		override public void Write(OutStream stream) {

				base.Write(stream);


				stream.WriteField(SketchTag.ATTR_SKT_FN_END,           _end, false);
				stream.WriteField(SketchTag.ATTR_SKT_FN_SLOPE,         _hipEndInfo.slope, false);
				stream.WriteField(SketchTag.ATTR_SKT_FN_BASE_HEIGHT,  _hipEndInfo.baseHeight, false);
				stream.WriteField(SketchTag.ATTR_SKT_FN_GABLE_HEIGHT, _hipEndInfo.gableHeight, false);
		}

		//==============================================================================
	}


}
