using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum {
	//------------------------------------------------------------------------------------------
	// dimension variables
	//
	// W, C, F, PC, PF, LW, SW, V
	// 
	// var  name  TXV SK source
	// ---  ----  ---------
	// W    width  Wxx IXRERIO Wxx, Sketch width dim
	// C    ceil   Cxx IXRERIO Cxx, Sketch height dim
	// F    floor  FLR FLR
	// PC   perim C PC, PM
	// PF   perim F PF
	// LW   length
	// SW   width
	// V    XV variable
	//

	public class DimVars {
		double _W, _C, _F;
		double _PC, _PF;
		double _SW, _LW;
		double _V;

		public DimVars(){}
		public DimVars(DimVars peer){ Assign(peer); }

		public void Assign(DimVars peer) {
			_W = peer._W;
			_C = peer._C;
			_F = peer._F;
			_PC = peer._PC;
			_PF = peer._PF;
			_SW = peer._SW;
			_LW = peer._LW;
			_V = peer._V;
		}

		public void Add(DimVars peer) {
			_W += peer._W;
			_C += peer._C;
			_F += peer._F;
			_PC += peer._PC;
			_PF += peer._PF;
			_SW += peer._SW;
			_LW += peer._LW;
			_V += peer._V;
		}

		//----------------------------
		// accessors

		public double W{ get{ return _W;} set{_W=value;}}
		public double C{ get{ return _C;} set{_C=value;}}
		public double F{ get{ return _F;} set{_F=value;}}
		public double PC{ get{ return _PC;} set{_PC=value;}}
		public double PF{ get{ return _PF;} set{_PF=value;}}
		public double LW{ get{ return _LW;} set{_LW=value;}}
		public double SW{ get{ return _SW;} set{_SW=value;}}
		/// <summary>
		/// The sum of the W and C values.
		/// </summary>
		public double WC { get{return _W+_C;} }
		/// <summary>
		/// F divided by 9. Example: F = 180 gives SY = 20.
		/// </summary>
		public double SY { get { return _F/9; } }
		public double V { get{return _V;} set{_V=value;} }

		//------------------------------
		// filling

		public void FillFromGrp(EstData estData, GroupingDoc grp) {
			object valObj;
			int docID = grp.ID;
			if (estData.GetVariableValueForGrp(docID, 0, "W",out valObj, false)) {
				W = System.Convert.ToDouble(valObj);
			}
			if (estData.GetVariableValueForGrp(docID, 0, "C",out valObj, false)) { 
				C = System.Convert.ToDouble(valObj);
			}
			if (estData.GetVariableValueForGrp(docID, 0, "F", out valObj, false)) {
				F = System.Convert.ToDouble(valObj);
			}
			if (estData.GetVariableValueForGrp(docID, 0, "PC", out valObj, false)) {
				PC = System.Convert.ToDouble(valObj);
			}
			if (estData.GetVariableValueForGrp(docID, 0, "PF", out valObj, false)) {
				PF = System.Convert.ToDouble(valObj);
			}
			if (estData.GetVariableValueForGrp(docID, 0, "LW", out valObj, false)) {
				LW = System.Convert.ToDouble(valObj);
			}
			if (estData.GetVariableValueForGrp(docID, 0, "SW", out valObj, false)) {
				SW = System.Convert.ToDouble(valObj);
			}
			if (estData.GetVariableValueForGrp(docID, 0, "V", out valObj, false)) {
				V = System.Convert.ToDouble(valObj);
			}
		}

		public void FillFromGrp(Settings settings, GroupingDoc grp) {
			EstData estData = settings.EstData;
			this.FillFromGrp(estData,grp);
		}
	}
}
