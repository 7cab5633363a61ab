/*
 * Answers roof variable queries for a StdRoof2 group. These are totals such as SF, SQ, M2, P,
 * EAVE, RAKE, FLASH, STEPFLASH, R, HIP, VAL, TRID and TVAL, plus per-face area names made of a
 * face name and an SF, SQ or M2 suffix. GetVariable sends each name to a geometry helper or a
 * stored third-party total, converts internal units to imperial or metric output, and adds waste
 * per face through CalculateWaste. CalculateWaste in turn queries the edge-length names filtered
 * to that one face. Names it does not recognise fall through to sectors, shapes, dimensioned
 * objects and finally subgroups. GetVariableDefs, GetVariableCandidates, GetVariableRules and
 * GetVariableBreakdown publish the same name set as definitions, pick candidates, summing macros
 * and breakdowns.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;
using System.Text.RegularExpressions;
using System.Collections;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;

namespace Sketch.Busi {
    public partial class StdRoof2 : Roof2 {

#region Underlying

        /// <summary>
        /// Adds the value of pVar in vars to its value in accumVars and stores the sum back through
        /// accumVars.Add under the same name. When either collection lacks the name, nothing is
        /// written, so this never creates a new entry in accumVars.
        /// </summary>
        static void AccumulateVar(string pVar, SketchVars vars, SketchVars accumVars) {
            int s = vars.FindIndexOfVar(pVar);
            int i = accumVars.FindIndexOfVar(pVar);
            if (s != -1 && i != -1) {
                double d = accumVars.GetValue(i) + vars.GetValue(s);
                accumVars.Add(pVar, d);
            }
        }
        /// <summary>
        /// Returns true unconditionally, so this roof never opts out of requests for all of its
        /// variables.
        /// </summary>
        public override bool IsGetAllVariablesCallAllowed() {
            return true;
        }

        /// <summary>
        /// Base-class entry point: forwards with roofImport false and no face filter, so edge
        /// totals measure every face rather than a chosen set.
        /// </summary>
        public override bool GetVariable(string variable, 
            out double value, 
            ISketchTransferItemDoc item, 
            bool includeNonLineItemVariables) 
        {
            return GetVariable(variable, out value, item, false, null, includeNonLineItemVariables);
        }

        /// <summary>
        /// Resolves one name to a value in feet, square feet and squares, or in metres and square
        /// metres, as GetIsMetric decides. A non-null filterToFaces restricts the edge-length
        /// helpers to those shared face IDs; CalculateWaste relies on this to measure a single
        /// face. Returns false with value 0 when a third-party total is flagged bad or a valley
        /// total has nothing to measure, and false when neither a branch nor a fallback recognises
        /// the name.
        /// </summary>
        public bool GetVariable(string variable, 
            out double value, 
            ISketchTransferItemDoc item, 
            bool roofImport, 
            ICollection<SktFaceID> filterToFaces, 
            bool includeNonLineItemVariables) 
        {
            string          pVar = variable;
            // UnformatVarName rewrites pVar in place to the bare quantity name. The returned code
            // is tested below, where BUSINESS_VARIABLE_NOT_FORMATTED widens area totals to include
            // subgroups.
            Result          res  = UnformatVarName(ref pVar);
            bool            IsMetric = GetIsMetric();
            value  = 0.0;
            // Quantity names are matched case-insensitively by upper-casing once here; the
            // per-face suffix checked further down is compared as written.
            string          pVarUC = pVar.ToUpper();
            // Surface area total. Each shared face ID is counted once across this roof and, for an
            // unformatted name, its subgroups, so a face shared by two roofs is not counted twice.
            // Faces of a Flat roof are counted even when their shared ID was already seen. Every
            // counted face adds its area net of holes plus its own waste.
            if (pVarUC.Equals("SF") || 
                pVarUC.Equals("SQ") || 
                pVarUC.Equals("M2")) 
            {
                Groups        grpList1     = new Groups();
                Groups        grpList2     = new Groups();
                HashSet<SktFaceID>       sharedIDSet  = new HashSet<SktFaceID>();
                grpList1.Add(this);
                if (res.Code == ResultCodes.BUSINESS_VARIABLE_NOT_FORMATTED) {
                    GetSubGroups(grpList2);
                    grpList1.AddRange(grpList2);
                }
                int grpCount1 = grpList1.Count;
                for (int j = 0; j < grpCount1; j++) {
                    StdRoof2     roof2  = grpList1[j] as StdRoof2;
                    if (roof2 != null) {
                        List<Face>   faceList     = roof2.GetUniqueFaces();
                        foreach (Face curFace in faceList) {
                            SktFaceID shareID=curFace.GetFaceSharedID();
                            if (!sharedIDSet.Contains(shareID) ||
                                roof2.RoofType==RoofType.Flat) // #184.02.14.20.00 ignore previous shared faces
                            {
                                sharedIDSet.Add(shareID);
                                double areaMetric = curFace.GetArea();
                                SubtractHoleArea(curFace, ref areaMetric);
                                // A face whose area is zero or negative after hole subtraction
                                // adds neither area nor waste.
                                if (areaMetric.GT0()) {
                                    // The area divisors are the squares of the length divisors
                                    // used below (2322576 = 1524², 25000000 = 5000²), so areas and
                                    // lengths come out in matching units. Waste is then computed
                                    // on the already-converted area.
                                    areaMetric /= IsMetric ? 25000000.0 : 2322576.0;
                                    double waste   = CalculateWaste(areaMetric, item, roofImport, shareID);
                                    value += areaMetric;
                                    value += waste;
                                }
                            }
                        }
                    }
                }
                // SQ is the area total divided by 100, with waste included; e.g. 2350 of area plus
                // 150 of waste gives 2500 and then 25 SQ.
                if (pVarUC.Equals("SQ") ) {
                    value = value / 100.0;
                }
                return true;
            }
            else if (pVarUC.Equals("P") || 
                     pVarUC.Equals("EAVE") || 
                     pVarUC.Equals("RAKE")) 
            {
                // A flagged third-party perimeter makes P, EAVE and RAKE all unavailable: false is
                // returned with value 0.
                if (_bad3rdPartyPerim) {
                    value = 0.0;
                    return false;
                }
                if (_thirdParty) {
                    value += _thirdPartyPerim;
                }
                else {
                    value += GetEdgeLength(res, false, 
                                           pVarUC.Equals("P") || 
                                           pVarUC.Equals("EAVE"), 
                                           pVarUC.Equals("P") || 
                                           pVarUC.Equals("RAKE"),
                                           filterToFaces);
                }
                // Lengths are divided by 1524 for imperial or 5000 for metric output; e.g. an
                // internal length of 15240 gives 10 imperial or 3.048 metric.
                value /= (IsMetric ? 5000.0 : 1524.0);
                return true;
            }
            else if (pVarUC.Equals("FLASH")) 
            {
                // FLASH sets only the second GetEdgeLength flag and has no third-party shortcut or
                // bad-data check.
                value = GetEdgeLength(res, true, false, false, filterToFaces);
                value /= (IsMetric ? 5000.0 : 1524.0);
                return true;
            }
            else if (pVarUC.Equals("STEPFLASH")) 
            {
                // STEPFLASH uses the six-argument GetEdgeLength overload with only its third
                // argument true.
                value = GetEdgeLength(res, false, true, false, false, filterToFaces);
                value /= (IsMetric ? 5000.0 : 1524.0);
                return true;
            }
            else if (pVarUC.Equals("R")) 
            {
                // Ridge works like the perimeter family. When no third-party ridge is available,
                // the transition-variables spec chooses GetRidgeLengthNew over GetRidgeLengthOld.
                if (_bad3rdPartyRidge) {
                    value = 0.0;
                    return false;
                }
                if (_thirdParty) {
                    value += _thirdPartyRidge;
                }
                else {
                    if (IsOn(Spec.UsbrimeRelRoofTransitionVars)) {
                        value += GetRidgeLengthNew(res, false, false, filterToFaces);
                    }
                    else {
                        value += GetRidgeLengthOld(res, false, roofImport, filterToFaces);
                    }
                }
                value /= (IsMetric ? 5000.0 : 1524.0);
                return true;
            }
            else if (string.Compare(pVarUC, "HIP", System.StringComparison.CurrentCultureIgnoreCase) == 0)  {
                // Hips have the same third-party handling. Geometry always goes through
                // GetRidgeLengthOld with its flag true, whatever the transition spec is set to.
                if (_bad3rdPartyHip) {
                    value = 0.0;
                    return false;
                }
                if (_thirdParty) {
                    value += _thirdPartyHip;
                    value /= (IsMetric ? 5000.0 : 1524.0);
                    return true;
                }
                else {
                    value += GetRidgeLengthOld(res, true, roofImport, filterToFaces);
                    value /= (IsMetric ? 5000.0 : 1524.0);
                    return true;
                }
            }
            else if (string.Compare(pVarUC, "VAL", System.StringComparison.CurrentCultureIgnoreCase) == 0) {
                // Valley total. It is measured over this roof followed by its StdRoof2 subgroups.
                // With no subgroups, no face filter and a roof type other than Valley there is
                // nothing to measure, so false is returned with 0. A face filter lets
                // CalculateWaste ask for the valleys of a single roof.
                if (_bad3rdPartyVal) {
                    value = 0.0;
                    return false;
                }
                StdRoof2s      roofList2 = new StdRoof2s(GetSubGroupsByType<StdRoof2>());
                if (roofList2.Count == 0 && filterToFaces == null && RoofType != RoofType.Valley) {
                    value = 0.0;
                    return false;
                }
                // This roof always comes first in the list handed to the valley helpers.
                roofList2.Insert(0, this);
                if (IsOn(Spec.UsbrimeRelRoofTransitionVars)) {
                    value = GetValleyVariableNew(roofList2, false, filterToFaces);
                }
                else {
                    value = GetValleyVariableOld(roofList2, roofImport, filterToFaces);
                }
                value /= (IsMetric ? 5000.0 : 1524.0);
                return true;
            }
            else if (pVarUC.Equals("TRID")) 
            {
                // TRID is only computed when the transition spec is on. Otherwise value stays 0,
                // but true is still returned.
                if (IsOn(Spec.UsbrimeRelRoofTransitionVars)) {
                    value += GetRidgeLengthNew(res, false, true, filterToFaces);
                }
                value /= (IsMetric ? 5000.0 : 1524.0);
                return true;
            }
            else if (pVarUC.Equals("TVAL")) 
            {
                // TVAL has the same preconditions and list order as VAL and passes true to
                // GetValleyVariableNew. With the transition spec off, value stays 0 and true is
                // returned.
                StdRoof2s      roofList2 = new StdRoof2s(GetSubGroupsByType<StdRoof2>());
                if (roofList2.Count == 0 && filterToFaces == null && RoofType != RoofType.Valley) {
                    value = 0.0;
                    return false;
                }
                roofList2.Insert(0, this);
                if (IsOn(Spec.UsbrimeRelRoofTransitionVars)) {
                    value = GetValleyVariableNew(roofList2, true, filterToFaces);
                }
                value /= (IsMetric ? 5000.0 : 1524.0);
                return true;
            }

            SktFaceID       sharedID;
            string          endVar;
            // Per-face area names such as a face name followed by SF, SQ or M2. The same groups as
            // for the total are scanned, and the first face whose shared ID matches ends the
            // search. Unlike the total, a zero or negative area is not skipped, so waste is still
            // added.
            if (GetFaceIDFromVar(pVar, out sharedID, out endVar) && 
                (endVar.Equals("SF") || 
                 endVar.Equals("SQ") || 
                 endVar.Equals("M2"))
               ) 
            {
                Groups        grpList1    = new Groups();
                Groups        grpList2    = new Groups();
                grpList1.Add(this);
                if (res.Code == ResultCodes.BUSINESS_VARIABLE_NOT_FORMATTED) {
                    GetSubGroups(grpList2);
                    grpList1.AddRange(grpList2);
                }
                int grpCount1 = grpList1.Count;
                for (int j = 0; j < grpCount1; j++) {
                    StdRoof2      roof2  = grpList1[j] as StdRoof2;
                    if (roof2 != null) {
                        List<Face> faceList= roof2.GetUniqueFaces();
                        int faceCount = faceList.Count;
                        for (int k = 0; k < faceCount; k++) {
                            Face curFace = faceList[k];
                            if (curFace.GetFaceSharedID() == sharedID) {
                                // On a Flat roof the matching face stands for the whole roof: all
                                // of roof2._faces are summed without hole subtraction. This
                                // matches GetVariableDefs, which lists only one face per Flat
                                // roof.
                                if (roof2.RoofType==RoofType.Flat) {// #184.02.15.30.00 sums areas
                                    for (int i=0;i<roof2._faces.Count;i++) {
                                        value+=roof2._faces[i].GetArea();
                                    }
                                }
                                else {
                                    // Assigned rather than added, so the result is just this
                                    // face's area net of holes.
                                    value = curFace.GetArea();
                                    SubtractHoleArea(curFace, ref value);
                                }
                                // Same area divisor as the total; e.g. 4645152 internal units
                                // become 2 square feet before waste.
                                value /= (IsMetric ? 25000000.0 : 2322576.0);
                                value += CalculateWaste(value, item, roofImport, curFace.GetFaceSharedID());
                                if (endVar.Equals("SQ") ) {
                                    value /= 100.0;
                                }
                                return true;
                            }
                        }
                    }
                }
            }

            // Check if variable is Sectors and try to "add" if necessary sectors back in.
            Sectors     sectors = new Sectors();
            // The fallbacks use the caller's original name, not the unformatted pVar, and return
            // at the first object that recognises it: face sectors first, then shapes.
            GetFaceSectors(sectors);
            string      variable2Check = variable;
            if (Dimensioned.CheckDimensionedVariable(sectors, variable2Check, out value, item, includeNonLineItemVariables))
                return true;

            // Check if variable is a Shape and try to "add" if necessary Shapes back in.
            List<Shape>    shapes = new List<Shape>();
            ShapeIterator.GetFaceShapes(this, shapes);
            variable2Check = variable;
            if (Dimensioned.CheckDimensionedVariable(shapes , variable2Check, out value, item, includeNonLineItemVariables))
                return true;

            // Dotted names are offered to every dimensioned object of this roof in turn until one
            // resolves them.
            if (variable2Check.IndexOf('.')>=0) {
                Dimensioneds    dims=new Dimensioneds();
                GetAllDimensioned(dims);
                foreach (Dimensioned dim in dims) {
                    if (dim.GetVariable(variable2Check, out value, item, includeNonLineItemVariables)) {
                        return true;
                    }
                }
            }
            // Last resort: each subgroup resolves the original name through its own GetVariable.
            // The first success wins, and false means no level knew the name.
            Groups             grpList = new Groups();
            GetSubGroups(grpList);
            int grpCount = grpList.Count;
            for (int i = 0; i < grpCount; i++) {
                if (grpList[i].GetVariable(variable, out value, item, includeNonLineItemVariables)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Waste for one face, in the same output units as baseArea; it is 0 unless
        /// RoofWaste.Apply(item) allows waste. The edge lengths of the face are read through
        /// GetVariable with a one-element face filter. Those edge names never call CalculateWaste,
        /// so this does not recurse. A name that returns false leaves its output at 0 because
        /// GetVariable clears value first.
        /// </summary>
        double CalculateWaste(double baseArea, ISketchTransferItemDoc item, 
            bool roofImport, SktFaceID faceID) 
        {
            if (RoofWaste.Apply(item)) {
                List<SktFaceID> faceList = new List<SktFaceID>();
                faceList.Add(faceID);
                double      hip;
                double      val;
                double      eaves;
                double      rakes;
                double      stepFlashing;
                GetVariable("VAL", out val, 
                    item, roofImport, faceList, false);
                GetVariable("EAVE", out eaves, 
                    item, roofImport, faceList, false);
                GetVariable("RAKE", out rakes, 
                    item, roofImport, faceList, false);
                GetVariable("STEPFLASH", out stepFlashing, 
                    item, roofImport, faceList, false);
                double      ridge;
                var         sketchBuildNumber = BuildNumber;
                // When the item definition asks for automatic ridge/hip cap and the build number
                // is at least 600, ridge and hip come from GetRidgeAndHipOnSharedFace. Otherwise
                // they come from the R and HIP names filtered to this face.
                if (item != null && item.ItemDef != null && 
                    item.ItemDef.HasAutoRidgeHipCap && (int)sketchBuildNumber >= 600) 
                {
                    GetRidgeAndHipOnSharedFace(out ridge, out hip, item, roofImport, faceList, sketchBuildNumber);
                }
                else {
                    GetVariable("R", out ridge, 
                        item, roofImport, faceList, false);
                    GetVariable("HIP", out hip, 
                        item, roofImport, faceList, false);
                }
                // The item definition combines the base area with the six edge lengths and the
                // sketch options. The build number is passed on cast to uint.
                return item.ItemDef.CalculateRoofWaste(baseArea, hip, ridge,
                    val, eaves, rakes, stepFlashing, item.SketchOptionsList,(uint) sketchBuildNumber);
            }
            return 0.0;
        }

        /// <summary>
        /// Static tables of the roof-level names. Metric tables offer M2 as the only area name, and
        /// imperial tables offer SF plus SQ, which is degree 1 in square units. transitionVarAdded
        /// appends TRID and TVAL. Area entries use degree 2 and length entries degree 1.
        /// </summary>
        static VariableDef[] GetVarDefs(bool isMetric, bool transitionVarAdded) {
            if (isMetric) {
                if (transitionVarAdded) {
                    return new VariableDef[] {
                        new VariableDef("M2", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 2, 
                                      RS.SKETCH_SURFACE_AREA),
                        new VariableDef("P", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.SKETCH_TOTAL_PERIM_LEN), 
                        new VariableDef("R", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.TOTAL_RIDGE_LEN_LOWERCASE),
                        new VariableDef("HIP", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.TOTAL_HIP_LEN_LOWERCASE),
                        new VariableDef("VAL", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.TOTAL_VAL_LEN_LOWERCASE),
                        new VariableDef("EAVE", 
                                      SKT_DIM_UNIT.SKT_DIM_METER,1, 
                                      RS.TOTAL_EAVE_LEN),
                        new VariableDef("RAKE", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.TOTAL_RAKE_LEN),
                        new VariableDef("FLASH", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1,
                                      RS.TOTAL_FLASH_LEN),
                        new VariableDef("STEPFLASH", SKT_DIM_UNIT.SKT_DIM_METER, 1,
                                      RS.TOTAL_STEPFLASH_LEN),
                        new VariableDef("TRID", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.TOTAL_TRAN_RID_LEN_LOWERCASE),
                        new VariableDef("TVAL", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.TOTAL_TRAN_VAL_LEN_LOWERCASE) };
                }
                else  {
                    return new VariableDef[] {
                        new VariableDef("M2", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 2, 
                                      RS.SKETCH_SURFACE_AREA),
                        new VariableDef("P", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.SKETCH_TOTAL_PERIM_LEN), 
                        new VariableDef("R", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.TOTAL_RIDGE_LEN_LOWERCASE),
                        new VariableDef("HIP", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.TOTAL_HIP_LEN_LOWERCASE),
                        new VariableDef("VAL", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.TOTAL_VAL_LEN_LOWERCASE),
                        new VariableDef("EAVE", 
                                      SKT_DIM_UNIT.SKT_DIM_METER,1, 
                                      RS.TOTAL_EAVE_LEN),
                        new VariableDef("RAKE", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1, 
                                      RS.TOTAL_RAKE_LEN),
                        new VariableDef("FLASH", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1,
                                      RS.TOTAL_FLASH_LEN),
                        new VariableDef("STEPFLASH", 
                                      SKT_DIM_UNIT.SKT_DIM_METER, 1,
                                      RS.TOTAL_STEPFLASH_LEN) };
                }
            }
            else {
                if (transitionVarAdded) {
                    return new VariableDef[] {
                        new VariableDef("SF", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 2, 
                                      RS.SKETCH_SURFACE_AREA), 
                        new VariableDef("SQ", 
                                      SKT_DIM_UNIT.SKT_DIM_SQUARE, 1, 
                                      RS.NUMBER_OF_SQUARES_LOWERCASE),
                        new VariableDef("P", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.SKETCH_TOTAL_PERIM_LEN), 
                        new VariableDef("R", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.TOTAL_RIDGE_LEN_LOWERCASE),
                        new VariableDef("HIP", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.TOTAL_HIP_LEN_LOWERCASE),
                        new VariableDef("VAL", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.TOTAL_VAL_LEN_LOWERCASE),
                        new VariableDef("EAVE", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT,1, 
                                      RS.TOTAL_EAVE_LEN),
                        new VariableDef("RAKE", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.TOTAL_RAKE_LEN),
                        new VariableDef("FLASH", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1,
                                      RS.TOTAL_FLASH_LEN),
                        new VariableDef("STEPFLASH", SKT_DIM_UNIT.SKT_DIM_FOOT, 1,
                                      RS.TOTAL_STEPFLASH_LEN),
                        new VariableDef("TRID", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.TOTAL_TRAN_RID_LEN_LOWERCASE),
                        new VariableDef("TVAL", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.TOTAL_TRAN_VAL_LEN_LOWERCASE) };
                }
                else {
                    return new VariableDef[] {
                        new VariableDef("SF", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 2, 
                                      RS.SKETCH_SURFACE_AREA), 
                        new VariableDef("SQ", 
                                      SKT_DIM_UNIT.SKT_DIM_SQUARE, 1, 
                                      RS.NUMBER_OF_SQUARES_LOWERCASE),
                        new VariableDef("P", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.SKETCH_TOTAL_PERIM_LEN), 
                        new VariableDef("R", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.TOTAL_RIDGE_LEN_LOWERCASE),
                        new VariableDef("HIP", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.TOTAL_HIP_LEN_LOWERCASE),
                        new VariableDef("VAL", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.TOTAL_VAL_LEN_LOWERCASE),
                        new VariableDef("EAVE", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT,1, 
                                      RS.TOTAL_EAVE_LEN),
                        new VariableDef("RAKE", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1, 
                                      RS.TOTAL_RAKE_LEN),
                        new VariableDef("FLASH", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1,
                                      RS.TOTAL_FLASH_LEN),
                        new VariableDef("STEPFLASH", 
                                      SKT_DIM_UNIT.SKT_DIM_FOOT, 1,
                                      RS.TOTAL_STEPFLASH_LEN) };
                }
            }
        }
        /// <summary>
        /// Builds a per-face definition named by the face name followed by the quantity suffix, the
        /// same shape GetFaceIDFromVar parses back into ID and suffix.
        /// </summary>
        static VariableDef CreateVariableDef(string detailDesc, SktFaceID sharedID, string quantity, SKT_DIM_UNIT unit, int degree) {
            string      name = sharedID.ToFaceName() + quantity;
            return new VariableDef {
                name = name, 
                desc = detailDesc, 
                unit = unit,
                degree = degree
            };
        }
        /// <summary>
        /// Lists the roof-level definitions followed by per-face area definitions. Valley roofs
        /// hide R and HIP, and Open roofs hide R. Every group is cast to StdRoof2, so a subgroup of
        /// another type would throw. Each shared face ID appears at most once across all groups.
        /// </summary>
        public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables) {
            bool        isMetric = GetIsMetric();
            var         varDefs  = GetVarDefs(isMetric, IsOn(Spec.UsbrimeRelRoofTransitionVars));
            int         count    = varDefs.Length;
            var         list     = new List<object>();
            for (var i = 0; i < count; i++) {
                VariableDef varDef = varDefs[i];
                if (_roofType==RoofType.Valley && (varDef.name == "R" || varDef.name == "HIP")) {
                    continue;// #184.02.13.30.00 stop valley ridge/hip
                }
                if (_roofType==RoofType.Open && (varDef.name == "R")) {
                    continue;// #184.02.15.50.00 stop OTB ridge
                }
                list.Add(varDef);
            }
            var         grpList1=new Groups();
            var         grpList2=new Groups();
            var         sharedIDSet=new HashSet<SktFaceID>();
            grpList1.Add(this);
            if (inclSubgroups) {
                GetSubGroups(grpList2);
                grpList1.AddRange(grpList2);
            }
            int         grpCount1 = grpList1.Count;
            for (int j = 0; j < grpCount1; j++) {
                List<Face>   faceList     = ((StdRoof2)grpList1[j]).GetUniqueFaces();
                int         faceCount    = faceList.Count;
                // On a Flat roof only the first face with an unseen shared ID gets definitions,
                // because that face's area variable sums the whole roof. isFirst is reset for each
                // group.
                bool        isFlat=((StdRoof2)grpList1[j]).RoofType==RoofType.Flat;
                bool        isFirst=true;
                for (int k = 0; k < faceCount; k++) {
                    var shareID = faceList[k].GetFaceSharedID();
                    if (!sharedIDSet.Contains(shareID)) {// duplicate sharedID test
                        if (!isFlat || isFirst) {
                            isFirst=false;
                            sharedIDSet.Add(shareID);
                            string detailDesc=RS.SKETCH_AREA_OF_FACE(shareID.ConvertToString());
                            // Imperial faces get both SF and SQ definitions, while metric faces
                            // get only M2, matching the roof-level tables.
                            if (!isMetric) {
                                list.Add(CreateVariableDef(detailDesc , shareID, 
                                    "SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2));
                                string detailDesc2=RS.SKETCH_NUMBER_OF_SQUARES_OF_FACE(shareID.ConvertToString());
                                list.Add(CreateVariableDef(detailDesc2 , shareID, 
                                    "SQ", SKT_DIM_UNIT.SKT_DIM_SQUARE, 1));
                            }
                            else {
                                list.Add(CreateVariableDef(detailDesc , shareID, 
                                    "M2", SKT_DIM_UNIT.SKT_DIM_METER, 2));
                            }
                        }
                    }
                }
            }
            // An empty-named definition is appended last as a separator entry.
            var     separator = new VariableDef{name="",desc=""};
            list.Add(separator);
            var     varDefsResult = new VariableDefs();
            // The staging list only ever receives VariableDef values, so each cast here matches.
            foreach (object obj in list) {
                VariableDef varDef = (VariableDef) obj;
                varDefsResult.Add(varDef);
            }
            return varDefsResult;
        }

        /// <summary>
        /// Splits a face variable name into a face ID and a suffix. After trimming, the name must
        /// be letters accepted by IDMethods.IsFaceNamePrefix, then digits, then at least one
        /// letter; any other character before the suffix fails. For example, if "F" is accepted,
        /// "F12SF" gives the ID parsed from "12" and endVar "SF", while "F12" fails because no
        /// letter follows the digits. Everything after the digits becomes endVar without further
        /// checks. An early failure leaves faceID 0 and endVar empty; if only the final parse
        /// fails, endVar is already set.
        /// </summary>
        public static bool GetFaceIDFromVar(string var, out SktFaceID faceID, out string endVar) {
            faceID = (SktFaceID)0;
            endVar = "";
            if(var == null) {
                return false;
            }
            var = var.Trim();
            int len = var.Length;
            int k = 0;
            int startNum = -1;
            int endNum = -1;
            // Go through the prefix, it should be letter only. Break when leaving letters.
            while(k < len) {
                char c = var[k];
                if(Char.IsLetter(c)) {
                    ++k;
                    continue;
                }
                else if(Char.IsDigit(c)) {
                    startNum = k;
                    break;
                }
                return false;
            }
            string c2 = var.Substring(0, k);
            bool isPrefix = IDMethods.IsFaceNamePrefix(c2);
            if(!isPrefix)
                return false;
            // Check the number for a valid format.
            if(startNum < 0)
                return false;
            // startNum already points at the first digit, so scanning resumes one character past
            // it.
            ++k;
            while(k < len) {
                char c = var[k];
                if(Char.IsDigit(c)) {
                    ++k;
                    continue;
                }
                else if(Char.IsLetter(c)) {
                    // endNum marks the last digit, and k is left on the first suffix letter, where
                    // endVar begins.
                    endNum = k - 1;
                    break;
                }
                return false;
            }
            if(endNum < 0)
                return false;
            endVar = var.Substring(k);
            return IDMethods.TryParse(var.Substring(startNum, endNum - startNum + 1), out faceID);
        }

        /// <summary>
        /// Scans with the same prefix, digits and letter rules as GetFaceIDFromVar, collecting the
        /// prefix letters into retStr but without trimming. Null, and any name that does not fit
        /// that shape, is returned unchanged.
        /// </summary>
        public static string UnformatFaceVarName(string varName) {
            if(varName == null) {
                return varName;
            }
            int len = varName.Length;
            var retStr = new StringBuilder();
            int startNum = -1;
            int endNum = -1;
            int k = 0;
            while(k < len) {
                char c = varName[k];
                if(Char.IsLetter(c)) {
                    retStr.Append(c);
                    ++k;
                    continue;
                }
                else if(Char.IsDigit(c)) {
                    startNum = k;
                    break;
                }
                return varName;
            }
            string c2 = retStr.ToString(0, retStr.Length);
            bool isPrefix = IDMethods.IsFaceNamePrefix(c2);
            if(!isPrefix)
                return varName;
            if(startNum < 0)
                return varName;
            ++k;
            while(k < len) {
                char c = varName[k];
                if(Char.IsDigit(c)) {
                    ++k;
                    continue;
                }
                else if(Char.IsLetter(c)) {
                    endNum = k - 1;
                    break;
                }
                return varName;
            }
            if(endNum < 0)
                return varName;
            if(k != 0) {
                string tempStr = retStr.ToString(0, retStr.Length - 1);
                double value;
                bool res = double.TryParse(tempStr, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
                if(res) {
                    int intVal = (int)value;
                    retStr.Append(intVal + varName.Substring(k));
                    varName = retStr.ToString(0, retStr.Length);
                }
            }
            return varName;
        }

        /// <summary>
        /// Offers variable references for a pick. Each sub-selection that parses as a face name
        /// adds that face's area names. Otherwise, for a defaults-only request, a nonzero
        /// PlanSelect or a buddy request, one of two things happens. A point on a face label yields
        /// that face's area names. Anything else yields the roof totals, leaving out names whose
        /// third-party data is flagged bad. True is returned only from this second branch.
        /// </summary>
        public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly) {
            if(dp.subSelections.Count > 0) {
                var subSelections = dp.subSelections;
                foreach(string s in subSelections) {
                    SktFaceID sid;
                    string endVar;
                    if(GetFaceIDFromVar(s, out sid, out endVar)) {
                        if (!GetIsMetric()) {
                            variables.Add(CreateVariableRef(sid.ToFaceName() + "SF"));
                            variables.Add(CreateVariableRef(sid.ToFaceName() + "SQ"));
                        }
                        else {
                            variables.Add(CreateVariableRef(sid.ToFaceName() + "M2"));
                        }
                    }
                }
            }
            else if(((defaultsOnly || PlanSelect(dp, pt, null) != 0)) || buddy) {
                SktFaceID sid;
                if(!defaultsOnly && IsPtInFaceLabel(dp, pt, out sid)) {
                    string name = sid.ToFaceName();
                    if (!GetIsMetric()) {
                        variables.Add(CreateVariableRef(name + "SF"));
                        variables.Add(CreateVariableRef(name + "SQ"));
                    }
                    else {
                        variables.Add(CreateVariableRef(name + "M2"));
                    }
                }
                else {
                    // The prefix stays empty for bare names. It becomes FormatLongVarName of an
                    // empty name when the point is on this roof's label or the roof is a subgroup,
                    // and is then prepended to each total.
                    string prefix = "";
                    if(!defaultsOnly) {
                        if(GetLabel().IsPointIn(pt, dp) || IsSubGroup()) {
                            prefix = this.FormatLongVarName(prefix);
                        }
                    }
                    if (!GetIsMetric()) {
                        variables.Add(CreateVariableRef(prefix + "SF"));
                        variables.Add(CreateVariableRef(prefix + "SQ"));
                    }
                    else {
                        variables.Add(CreateVariableRef(prefix + "M2"));
                    }
                    if(!_bad3rdPartyVal) {
                        variables.Add(CreateVariableRef(prefix + "VAL"));
                    }
                    if(!_bad3rdPartyRidge) {
                        variables.Add(CreateVariableRef(prefix + "R"));
                    }
                    if(!_bad3rdPartyPerim) {
                        variables.Add(CreateVariableRef(prefix + "P"));
                    }
                    if(!_bad3rdPartyHip) {
                        variables.Add(CreateVariableRef(prefix + "HIP"));
                    }
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Registers summing macros, only when called on the top-level roof so they are created
        /// once. For this roof and each subgroup, the group's long SF, SQ and M2 names sum the
        /// per-face names of faces whose unique ID equals their shared ID. Then bare SF, SQ, P,
        /// EAVE, RAKE, R, HIP and M2 each sum every group's long name. Every subgroup is cast to
        /// StdRoof2 by the foreach.
        /// </summary>
        public override void GetVariableRules(ExpressionEvaluator evaluator) {
            if(IsSubGroup()) {
                return;
            }
            Groups      grpList1 = new Groups() {this};
            Groups      grpList2 = new Groups();
            GetSubGroups(grpList2);
            grpList1.AddRange(grpList2);
            foreach(StdRoof2 roofGroup in grpList1) {
                List<string> allSF = new List<string>();
                List<string> allSQ = new List<string>();
                List<string> allM2 = new List<string>();

                List<Face> allFaces = roofGroup._faces;
                foreach (Face curFace in allFaces) {
                    SktFaceID curID = curFace.GetFaceSharedID();
                    if (curFace.GetUniqueID() == curID) {
                        string name1 = curID.ToFaceName();
                        string sfVar = name1 + "SF";
                        string sqVar = name1 + "SQ";
                        string m2Var = name1 + "M2";
                        allSF.Add(sfVar);
                        allSQ.Add(sqVar);
                        allM2.Add(m2Var);
                    }
                }
                // All three per-group area macros are created whatever the metric setting, so both
                // SF/SQ and M2 names exist.
                var macro = evaluator.CreateMacro(roofGroup.FormatLongVarName("SF"));
                macro.AddVariables(allSF);
                
                macro = evaluator.CreateMacro(roofGroup.FormatLongVarName("SQ"));
                macro.AddVariables(allSQ);
                
                macro = evaluator.CreateMacro(roofGroup.FormatLongVarName("M2"));
                macro.AddVariables(allM2);
            }

            var macroSF = evaluator.CreateMacro("SF");
            foreach(StdRoof2 roofGroup in  grpList1)
                macroSF.AddVariable(roofGroup.FormatLongVarName("SF"));

            var macroSQ = evaluator.CreateMacro("SQ");
            foreach(StdRoof2 roofGroup in  grpList1)
                macroSQ.AddVariable(roofGroup.FormatLongVarName("SQ"));

            var macroP = evaluator.CreateMacro("P");
            foreach(StdRoof2 roofGroup in  grpList1)
                macroP.AddVariable(roofGroup.FormatLongVarName("P"));

            var macroEAVE = evaluator.CreateMacro("EAVE");
            foreach(StdRoof2 roofGroup in  grpList1)
                macroEAVE.AddVariable(roofGroup.FormatLongVarName("EAVE"));

            var macroRAKE = evaluator.CreateMacro("RAKE");
            foreach(StdRoof2 roofGroup in  grpList1)
                macroRAKE.AddVariable(roofGroup.FormatLongVarName("RAKE"));

            var macroR = evaluator.CreateMacro("R");
            foreach(StdRoof2 roofGroup in  grpList1)
                macroR.AddVariable(roofGroup.FormatLongVarName("R"));

            var macroHip = evaluator.CreateMacro("HIP");
            foreach(StdRoof2 roofGroup in  grpList1)
                macroHip.AddVariable(roofGroup.FormatLongVarName("HIP"));

            var macroM2 = evaluator.CreateMacro("M2");
            foreach(StdRoof2 roofGroup in  grpList1)
                macroM2.AddVariable(roofGroup.FormatLongVarName("M2"));
        }
        /// <summary>
        /// Expands a variable into the references it is made of. A name addressed to another object
        /// (BUSINESS_VARIABLE_CODE_MISMATCH) adds nothing. The comparisons below are
        /// case-sensitive, unlike GetVariable.
        /// </summary>
        public override void GetVariableBreakdown(string variable, List<VariableRef> vars) {
            string      pVar = variable;
            Result      res  = UnformatVarName(ref pVar);
            if(res.Code == ResultCodes.BUSINESS_VARIABLE_CODE_MISMATCH) {
                return;
            }
            if(pVar != "SF" && 
               pVar != "SQ" && 
               pVar != "P" && 
               pVar != "HIP" && 
               pVar != "R" && 
               pVar != "M2" && 
               pVar != "VAL") 
            {
                // Any other name is treated as a per-face area name. The unanchored regex finds F,
                // digits and SQ, SF or M2 anywhere in it, and the breakdown is that face name on
                // every roof returned by GetOtherRoofsWithSharedFace. EAVE, RAKE, FLASH and the
                // other names also reach this branch and, not matching, add nothing.
                Match match = Regex.Match(pVar, @"F(\d+)(SQ|SF|M2)");
                SktFaceID      sid;
                if (match.Success && IDMethods.TryParse(match.Groups[1].Value, out sid)) {
                    var roofs = GetOtherRoofsWithSharedFace(sid);
                    foreach (Roof2 roof in roofs) {
                        vars.Add(roof.CreateVariableRef(sid.ToFaceName() + match.Groups[2]));
                    }
                }
                return;
            }
            var     grpList = new Groups() { this };
            // An unformatted total expands over subgroups as well as this roof.
            if(res.Code == ResultCodes.BUSINESS_VARIABLE_NOT_FORMATTED) {
                var     grpList2 = new Groups();
                GetSubGroups(grpList2);
                grpList.AddRange(grpList2);
            }
            var     sharedIDs = new HashSet<SktFaceID>();
            foreach(StdRoof2 roofGroup in grpList) {
                // Area totals break down into one reference per shared face ID, issued on the
                // first group that has it and on every other roof sharing it. The set stops a face
                // from being listed again by a later group.
                if(pVar == "SF" || 
                    pVar == "SQ" || 
                   pVar == "M2") 
                {
                    var     faceList = roofGroup.GetUniqueFaces();
                    foreach(Face curFace in faceList) {
                        SktFaceID curID = curFace.GetFaceSharedID();
                        if(!sharedIDs.Contains(curID)) {
                            string name = curID.ToFaceName();
                            vars.Add(roofGroup.CreateVariableRef(name + pVar));
                            sharedIDs.Add(curID);
                            var  otherRoofs = roofGroup.GetOtherRoofsWithSharedFace(curID);
                            foreach(Roof2 otherRoof in otherRoofs) {
                                vars.Add(otherRoof.CreateVariableRef(name + pVar));
                            }
                        }
                    }
                }
                else {
                    // Length totals break down into each group's long-form name of the same
                    // quantity.
                    vars.Add(roofGroup.CreateVariableRef(roofGroup.FormatLongVarName(pVar)));
                }
            }
        }
#endregion
    }
}
