/*
 * Applies one edited roof property to the roof geometry. It picks the handler by roof family:
 * shed, single ridge, hip ends, gambrel, barrel or turret. Each handler reads the current geometry
 * into locals or a params object and overwrites only the edited value. Before storing, it converts
 * degrees to a slope ratio in metric mode, and it negates an eave height whose option flag is
 * false. Most handlers then run a save function with rising case numbers until one case succeeds,
 * errors, or reaches 100. On a real (non-trial) success they lock the edited property and raise
 * UpdatePropertyList. SetPropsForNewWidth re-solves the same geometry after the overall width has
 * changed, using the width from before the change.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Data.Res;

namespace Sketch.Busi {
    /// <summary>
    /// Standard (single span) roof model
    /// </summary>
    /// <remarks>
    /// <para>A single span roof may be nearly vertical or even sloping inward.
    /// It may very simple (all ridge lines at the top meet at one point)
    /// or complicated (more than six ridge lines leading away from the main
    /// or top ridge line). The model Roof2 captures the entire range of roof
    /// shapes with a main top ridge line, variable upper and lower slopes,
    /// support for curved ridge lines, and hip ridge lines at each end. 
    /// 
    /// By layering many intermediate classes, this class will limits the inputs
    /// to sensible ones (those determined from the roof type) and performs
    /// error trapping to correct input errors.
    /// </para>
    /// <para>
    /// SetRoofProperty is responsible for error trapping and recovery in most cases.
    /// It repeatedly calls a save function with increasing case numbers until the
    /// change succeeds or no further case can be tried.
    /// </para>
    /// </remarks>
    public partial class StdRoof2 : Roof2 {
        /// <summary>
        /// Re-solves roof parameters after the width has changed. Slopes, rafters and ridge offsets
        /// are measured against preChangeWidth, while span is the new CalcWidth(). Roof types not
        /// named in any branch are left alone and get RC_OK.
        /// </summary>
        public Result SetPropsForNewWidth(double preChangeWidth, int side, bool trial) {
            double span = CalcWidth();
            // Hip, gable, multi-roof, turret and shelter roofs share the single-ridge parameter
            // set; only the save function differs for turrets.
            if(_roofType == RoofType.Hip || _roofType == RoofType.Gable ||
               _roofType == RoofType.MultiRoof || _roofType == RoofType.Turret || 
               _roofType == RoofType.Shelter) {
                SaveSingleRidgeParams paramsStruct = new SaveSingleRidgeParams();
                paramsStruct.sameSlopes = GetSameSlopes();
                paramsStruct.ridgeHeight = GetRidgeHeight(0);
                // The ridge position is read as a fraction of the width, so it is scaled by the
                // old width to get a distance. Example: position 0.4 with an old width of 20 gives
                // ridgeLeft 8 and ridgeRight 12.
                paramsStruct.ridgeLeft = GetRidgePosition(0) * preChangeWidth;
                paramsStruct.ridgeRight = preChangeWidth - paramsStruct.ridgeLeft;
                paramsStruct.slopeLeft = CalcSlope(0, preChangeWidth);
                paramsStruct.slopeRight = CalcSlope(1, preChangeWidth);
                paramsStruct.rafterLeft = CalcRafterLength(0, preChangeWidth);
                paramsStruct.rafterRight = CalcRafterLength(1, preChangeWidth);
                paramsStruct.eaveLeft = GetEaveHeight(Side.A);
                paramsStruct.eaveRight = GetEaveHeight(Side.B);
                paramsStruct.span = span;
                // The radius is half the new span and is only used by the turret save path below.
                paramsStruct.radius = span / 2;
                int caseNumber = 0;
                PropID[] autoAdjProps;
                Result result = null;
                if(_roofType == RoofType.Turret) {
                    // The save function may raise caseNumber itself, so the loop can end early;
                    // the ++ moves on to the next fallback case after each non-OK result.
                    while (caseNumber < 100 && (result == null || result.Code != ResultCodes.RC_OK)) {
                        result = SaveTurret_Radius(trial, ref caseNumber, paramsStruct, out autoAdjProps);
                        ++caseNumber;
                    }
                } else {
                    while (caseNumber < 100 && (result == null || result.Code != ResultCodes.RC_OK)) {
                        // The true argument selects the after-width-change overload, unlike the
                        // four-argument overload that SetRoofProperty uses.
                        result = SaveSingleRidge_Span(trial, ref caseNumber, paramsStruct, out autoAdjProps, true);
                        ++caseNumber;
                    }
                }

                // Unlike SetRoofProperty, this path sets no auto-adjust message, and any failure
                // is collapsed to a plain RC_ERROR without the save function's message.
                if(result != null && result.Code == ResultCodes.RC_OK) { return result; }
                return new Result(ResultCodes.RC_ERROR);
            } else if(_roofType == RoofType.Shed || _roofType == RoofType.OffsetHip) {
                // Shed and offset-hip roofs are solved in a single call with no case loop; slope
                // and rafter are taken at the old width.
                double slopePerUnitRun = CalcSlope(0, preChangeWidth);
                double rafterLength = CalcShedRafterLength(preChangeWidth);
                double eaveHeightA = GetEaveHeight(Side.A);
                double eaveHeightB = GetEaveHeight(Side.B);
                // The old width is passed as the span and the new width as the edited value, with
                // the flag false, whereas SetShedProperties passes the edited value with the flag
                // true.
                return SaveShed_RoofSpan(trial, preChangeWidth, span, false, rafterLength, slopePerUnitRun,
                    eaveHeightA, eaveHeightB, null);
            } else if(_roofType == RoofType.Gambrel) {
                // The gambrel parameters are built from this roof at the old width, then only the
                // span is replaced with the new width.
                SaveGambrelParams paramsStruct = new SaveGambrelParams(this, preChangeWidth);
                paramsStruct.span = CalcWidth();
                int caseNumber = 0;
                Result result = null;
                PropID[] autoAdjProps;
                while (caseNumber < 100 && (result == null || result.Code != ResultCodes.RC_OK)) {
                    result = SaveGambrel_Span(trial, ref caseNumber, paramsStruct, out autoAdjProps, true);
                    ++caseNumber;
                }

                if(result != null && result.Code == ResultCodes.RC_OK) { return result; }
                return new Result(ResultCodes.RC_ERROR);
            }

            // Roof types handled by none of the branches, such as barrel, need no re-solve here.
            return new Result(ResultCodes.RC_OK);
        }

        /// <summary>
        /// Handles edits on a shed roof. It returns false when the property is not a shed setting,
        /// with result null. Every shed case assigns result before the lock step below.
        /// </summary>
        private bool SetShedProperties(bool trial, Property prop, Properties dependentProps, ref UpdateType updateFlags,
            out Result result) {
            // Shed = single sloping plane
            double slopePerUnitRun;
            // All current values are read first, so each case changes only the edited quantity and
            // passes the rest unchanged to its save function.
            double rafterLength = CalcShedRafterLength(); // arrow length = rafter length
            slopePerUnitRun = CalcSlope(0);
            double eaveHeightA = GetEaveHeight(Side.A);
            double eaveHeightB = GetEaveHeight(Side.B);

            double roofSpan = CalcWidth();
            switch(prop.ID) {
                case PropID.SlopeSingle:
                case PropID.Slope:
                case PropID.SlopesAll:
                    // Imperial input is already a slope per unit run; metric input is in degrees
                    // and is converted with DegreesToSlope.
                    if(this.GetIsMetric() == false) {
                        slopePerUnitRun = (double)prop.Value;
                    } else {
                        slopePerUnitRun = ((double)prop.Value).DegreesToSlope();
                    }

                    result = SaveShed_Slope(trial, rafterLength, slopePerUnitRun, eaveHeightA, eaveHeightB,
                        dependentProps);
                    break;
                case PropID.RafterLength:
                case PropID.RafterLeft:
                    rafterLength = (double)prop.Value;
                    result = SaveShed_RafterLength(trial, rafterLength, slopePerUnitRun, eaveHeightA, eaveHeightB,
                        dependentProps);
                    break;
                case PropID.RidgeLeft:
                case PropID.RoofSpan:
                    // For RidgeLeft and RoofSpan the edited value is passed after the current
                    // span, with the flag set to true.
                    double rafterRise = (double)prop.Value;
                    result = SaveShed_RoofSpan(trial, roofSpan, rafterRise, true, rafterLength,
                        slopePerUnitRun, eaveHeightA, eaveHeightB, dependentProps);
                    break;
                case PropID.EaveHeightLeft:
                    eaveHeightA = ((MeasureWithOpt)prop.Value).Value;
                    // The option flag is stored as the sign of the eave height. Example: a value
                    // of 8 with OptValue false is saved as -8.
                    if((bool)((MeasureWithOpt)prop.Value).OptValue == false) {
                        eaveHeightA = -eaveHeightA;
                    }
                    result = SaveShed_EaveHeight(trial, true, rafterLength, slopePerUnitRun, eaveHeightA,
                        eaveHeightB, dependentProps);
                    break;
                case PropID.EaveHeightRight:
                    eaveHeightB = ((MeasureWithOpt)prop.Value).Value;
                    if((bool)((MeasureWithOpt)prop.Value).OptValue == false) {
                        eaveHeightB = -eaveHeightB;
                    }
                    result = SaveShed_EaveHeight(trial, false, rafterLength, slopePerUnitRun, eaveHeightA,
                        eaveHeightB, dependentProps);
                    break;
                // Unrecognised IDs leave result null and return false, so the caller can try
                // another handler.
                default:
                    result = null; return false;  // not a shed setting
            }

            // Only these five IDs are locked on success. The alternate IDs that share a case above
            // (Slope, SlopesAll, RafterLeft, RidgeLeft) are saved but not locked.
            if(result.Code == ResultCodes.RC_OK && !trial) {
                switch(prop.ID) {
                    case PropID.EaveHeightLeft:
                    case PropID.EaveHeightRight:
                    case PropID.SlopeSingle:
                    case PropID.RafterLength:
                    case PropID.RoofSpan:
                        SetPropertyLocked(prop.ID, true);
                        break;
                }
                updateFlags |= UpdateType.UpdatePropertyList;
            }
            // For SlopesAll, false is returned even after the shed save ran unless the multi-roof
            // type is selected, so the edit is reported as not processed here.
            if(prop.ID == PropID.SlopesAll && !MultiRoofTypeSelected) {
                return false;  // don't process HipRoof properties
            }
            return true;
        }

        /// <summary>
        /// Handles edits on a single-ridge roof. It copies the current geometry into
        /// SaveSingleRidgeParams and overwrites the edited field. isLeft records which side was
        /// edited. The method then lets SetRoofProperty run the matching save function through its
        /// fallback cases, and returns false only for IDs it does not handle.
        /// </summary>
        private bool SetSingleRidgeProperties(bool trial, Property prop, Properties dependentProps,
             ref UpdateType updateFlags, out Result result) {
            result = null;
            SaveSingleRidgeParams paramsStruct = new SaveSingleRidgeParams();
            paramsStruct.sameSlopes = GetSameSlopes();
            paramsStruct.ridgeHeight = GetRidgeHeight(0);
            paramsStruct.ridgeLeft = CalcDistToRidge(0);
            paramsStruct.ridgeRight = CalcWidth() - paramsStruct.ridgeLeft;
            paramsStruct.slopeLeft = CalcSlope(0);
            paramsStruct.slopeRight = CalcSlope(1);
            paramsStruct.rafterLeft = CalcRafterLength(0);
            paramsStruct.rafterRight = CalcRafterLength(1);
            paramsStruct.eaveLeft = GetEaveHeight(Side.A);
            paramsStruct.eaveRight = GetEaveHeight(Side.B);
            paramsStruct.span = paramsStruct.ridgeLeft + paramsStruct.ridgeRight;
            SavePropDelegate delegateToCaller;
            switch(prop.ID) {
                case PropID.RidgeHeight:
                    paramsStruct.ridgeHeight = (double)prop.Value;
                    delegateToCaller = new SavePropDelegate(SaveSingleRidge_Height);
                    break;
                case PropID.RidgeLeft:
                case PropID.RidgeRight:
                    // Only the edited side's distance changes; the other side keeps its old value,
                    // so the sum no longer matches span, and SaveSingleRidge_Location resolves
                    // that using isLeft.
                    if(prop.ID == PropID.RidgeLeft) {
                        paramsStruct.ridgeLeft = (double)prop.Value;
                        paramsStruct.isLeft = true;
                    } else {
                        paramsStruct.ridgeRight = (double)prop.Value;
                        paramsStruct.isLeft = false;
                    }
                    delegateToCaller = new SavePropDelegate(SaveSingleRidge_Location);
                    break;
                case PropID.RoofSpan:
                    paramsStruct.span = (double)prop.Value;
                    delegateToCaller = new SavePropDelegate(SaveSingleRidge_Span);
                    break;
                case PropID.Slope:
                case PropID.SlopeLeft:
                case PropID.SlopeRight:
                    // SlopeRight writes the right slope; Slope and SlopeLeft both write the left
                    // slope and mark the left side as edited.
                    if(prop.ID == PropID.SlopeRight) {
                        if(GetIsMetric() == false) {
                            paramsStruct.slopeRight = (double)prop.Value;
                        } else {
                            paramsStruct.slopeRight = ((double)prop.Value).DegreesToSlope();
                        }
                        paramsStruct.isLeft = false;
                    } else {
                        if(GetIsMetric() == false) {
                            paramsStruct.slopeLeft = (double)prop.Value;
                        } else {
                            paramsStruct.slopeLeft = ((double)prop.Value).DegreesToSlope();
                        }
                        paramsStruct.isLeft = true;
                    }
                    delegateToCaller = new SavePropDelegate(SaveSingleRidge_Slope);
                    break;
                // SlopesAll stores the common slope in slopeLeft only and leaves isLeft at its
                // default; SaveSingleRidge_SlopesAll receives that value.
                case PropID.SlopesAll:
                    if(GetIsMetric() == false) {
                        paramsStruct.slopeLeft = (double)prop.Value;
                    } else {
                        paramsStruct.slopeLeft = ((double)prop.Value).DegreesToSlope();
                    }
                    delegateToCaller = new SavePropDelegate(SaveSingleRidge_SlopesAll);
                    break;
                case PropID.RafterLeft:
                    paramsStruct.rafterLeft = (double)prop.Value;
                    paramsStruct.isLeft = true;
                    delegateToCaller = new SavePropDelegate(SaveSingleRidge_RafterLen);
                    break;
                case PropID.RafterRight:
                    paramsStruct.rafterRight = (double)prop.Value;
                    paramsStruct.isLeft = false;
                    delegateToCaller = new SavePropDelegate(SaveSingleRidge_RafterLen);
                    break;
                case PropID.SlopeSame:
                    paramsStruct.sameSlopes = (bool)prop.Value;
                    delegateToCaller = new SavePropDelegate(SaveSingleRidge_SameSlopes);
                    break;
                case PropID.EaveHeightLeft:
                    paramsStruct.eaveLeft = ((MeasureWithOpt)prop.Value).Value;
                    // As in the shed case, a false option flag is kept as a negative eave height.
                    if((bool)((MeasureWithOpt)prop.Value).OptValue == false) { paramsStruct.eaveLeft = -paramsStruct.eaveLeft; }
                    paramsStruct.isLeft = true;
                    delegateToCaller = new SavePropDelegate(SaveSingleRidge_EaveHeight);
                    break;
                case PropID.EaveHeightRight:
                    paramsStruct.eaveRight = ((MeasureWithOpt)prop.Value).Value;
                    if((bool)((MeasureWithOpt)prop.Value).OptValue == false) { paramsStruct.eaveRight = -paramsStruct.eaveRight; }
                    paramsStruct.isLeft = false;
                    delegateToCaller = new SavePropDelegate(SaveSingleRidge_EaveHeight);
                    break;
                case PropID.EaveHeightAll:
                    MeasureWithOpt mo = (MeasureWithOpt)prop.Value;
                    // When only the option changed, the existing magnitudes are kept and only the
                    // sign is re-applied. Example: eaves 8 and -6, with the option toggled to
                    // true, become 8 and 6. Otherwise both sides take mo.Value.
                    if(mo.OptChanged != true) {
                        paramsStruct.eaveRight = mo.Value; paramsStruct.eaveLeft = mo.Value;
                    } else {
                        paramsStruct.eaveRight = Math.Abs(paramsStruct.eaveRight);
                        paramsStruct.eaveLeft = Math.Abs(paramsStruct.eaveLeft);
                    }
                    if((bool)mo.OptValue == false) {
                        paramsStruct.eaveRight = -paramsStruct.eaveRight;
                        paramsStruct.eaveLeft = -paramsStruct.eaveLeft;
                    }
                    delegateToCaller = new SavePropDelegate(SaveSingleRidge_AllEaveHeight);
                    break;
                default:
                    return false;  // Not a single ridge change, return
            }
            // result is still null here, and SetRoofProperty returns it unchanged if its loop runs
            // out of cases without OK, an error, or a case number of 100 or more.
            result = SetRoofProperty(paramsStruct, delegateToCaller, trial, dependentProps, result);
            // A null or failed result skips the lock updates, but the method still returns true
            // because the property belonged to this handler.
            if(result != null) {
                if(result.Code == ResultCodes.RC_OK || result.Code == ResultCodes.RC_OK_CHANGED_OTHER_PROPS) {
                    if(trial == false) {
                        updateFlags |= UpdateType.UpdatePropertyList;
                        switch(prop.ID) {
                            case PropID.SlopesAll:
                                // This means we had a roof with different slopes and the user
                                // changed the combined property to be the same, i.e., changing
                                // from "S/S = N" to "S/S = Y" in the property table
                                if(result.Code == ResultCodes.RC_OK) {
                                    // Only an RC_OK result from the first case locks slopes. With
                                    // different slopes both side slopes are locked, otherwise the
                                    // shared Slope is locked.
                                    if(paramsStruct.sameSlopes == false) {
                                        SetPropertyLocked(PropID.SlopeLeft, true);
                                        SetPropertyLocked(PropID.SlopeRight, true);
                                    } else {
                                        SetPropertyLocked(PropID.Slope, true);
                                    }
                                }
                                break;
                            case PropID.EaveHeightAll:
                                // This means we have an all or nothing setting which could change
                                // one or both eave heights, we don't know which.
                                if(result.Code == ResultCodes.RC_OK) {
                                    MeasureWithOpt mo = ((MeasureWithOpt)prop.Value);
                                    // The side eave heights are locked only when the value itself
                                    // was edited; a pure option toggle leaves their lock state as
                                    // it was.
                                    if (!(mo.OptChanged.HasValue && mo.OptChanged.Value)) {
                                        SetPropertyLocked(PropID.EaveHeightRight, true);
                                        SetPropertyLocked(PropID.EaveHeightLeft, true);
                                    }
                                    prop.IsMultipleValue = false;
                                }
                                break;
                            case PropID.SlopeSame:
                                // When slopes become the same, the shared Slope inherits a lock
                                // from either side slope so the locked pitch is still enforced.
                                if(paramsStruct.sameSlopes == true && result.Code == ResultCodes.RC_OK) {
                                    if(IsPropertyLocked(PropID.SlopeLeft) || IsPropertyLocked(PropID.SlopeRight)) {
                                        // lock Slope if either specific slope locked
                                        SetPropertyLocked(PropID.Slope, true);
                                    }
                                }
                                // When slopes become different, both side slopes are unlocked
                                // after any OK or changed-other-props result.
                                if(paramsStruct.sameSlopes == false) {
                                    SetPropertyLocked(PropID.SlopeLeft, false);
                                    SetPropertyLocked(PropID.SlopeRight, false);
                                }
                                break;
                        }
                    }
                }
            }
            return true;  // processed - return
        }

        /// <summary>
        /// Records the same-slopes choice as the 16u flag in _flags via SktMath.AssignFlag.
        /// </summary>
        private void SetSameSlopes(bool same) {
            SktMath.AssignFlag(ref _flags, 16u, same);
        }

        /// <summary>
        /// Handles hip-end edits by calling the hip setters directly. Apart from RidgeLength, the
        /// cases do not consult trial. Unhandled IDs return false with RC_BAD_ARGUMENT.
        /// </summary>
        private bool SetHipProperties(bool trial, Property prop, ref UpdateType updateFlags, out Result result) {
            HIP_TYPE hipTypes;
            // If neither end is a hip, hipTypes falls through to HP_END_B.
            if(IsHipEnd(0) && IsHipEnd(1)) { hipTypes = HIP_TYPE.HIP_BOTH; } else if(IsHipEnd(0)) { hipTypes = HIP_TYPE.HP_END_A; } else { hipTypes = HIP_TYPE.HP_END_B; }
            double hipSlope;
            switch(prop.ID) {
                case PropID.DutchGableHeight:
                    // The Dutch gable height is applied equally to both hip ends C and D.
                    SetHipEndGableHeight(Side.HipC, ((double)prop.Value)); SetHipEndGableHeight(Side.HipD, ((double)prop.Value)); break;
                case PropID.HipEnds:
                    // Changing which ends are hipped keeps the current hip slopes of both ends.
                    SetHip_Ends((HIP_TYPE)prop.Value, GetHipSlope(0), GetHipSlope(1));
                    break;
                case PropID.HipWidth:
                    SetPartialHipEndHeight(((double)prop.Value)); break;
                case PropID.HipEndSlopeC:
                    if(GetIsMetric()) { hipSlope = ((double)prop.Value).DegreesToSlope(); } else { hipSlope = (double)prop.Value; }
                    // Editing one hip end slope passes the other end's current slope back
                    // unchanged; SetHip_Ends takes both at once.
                    SetHip_Ends(hipTypes, hipSlope, GetHipEndSlope(Side.HipD));
                    break;
                case PropID.HipEndSlopeD:
                    double hipEndSlopeD;
                    if(GetIsMetric()) { hipEndSlopeD = ((double)prop.Value).DegreesToSlope(); } else { hipEndSlopeD = (double)prop.Value; }
                    SetHip_Ends(hipTypes, GetHipEndSlope(Side.HipC), hipEndSlopeD);
                    updateFlags |= UpdateType.UpdatePropertyList;
                    break;
                // SlopesAll sets both hip end slopes to the same converted value.
                case PropID.SlopesAll:
                    if(GetIsMetric()) { hipSlope = ((double)prop.Value).DegreesToSlope(); } else { hipSlope = (double)prop.Value; }
                    SetHip_Ends(hipTypes, hipSlope, hipSlope);
                    break;
                case PropID.EaveHeightHipC:
                    double eaveHeightC = ((MeasureWithOpt)prop.Value).Value;
                    if((bool)((MeasureWithOpt)prop.Value).OptValue == false) { eaveHeightC = -eaveHeightC; }
                    SetHipBaseHeight(0, eaveHeightC);
                    break;
                case PropID.EaveHeightHipD:
                    double eaveHeightD = ((MeasureWithOpt)prop.Value).Value;
                    if((bool)((MeasureWithOpt)prop.Value).OptValue == false) { eaveHeightD = -eaveHeightD; }
                    SetHipBaseHeight(1, eaveHeightD);
                    break;
                // On multi-roof types the hip eave heights are not changed by EaveHeightAll, yet
                // the method still reports RC_OK.
                case PropID.EaveHeightAll:
                    if(_roofType != RoofType.MultiRoof) {
                        MeasureWithOpt mo = (MeasureWithOpt)prop.Value;
                        // A missing OptChanged counts as false, meaning the value itself was
                        // edited.
                        bool ignoreOpt = mo.OptChanged.HasValue ? mo.OptChanged.Value : false;
                        for(int i = 0; i < 2; i++) {
                            if(hipTypes == HIP_TYPE.HIP_BOTH || (i == 0 && hipTypes == HIP_TYPE.HP_END_A) ||
                                (i == 1 && hipTypes == HIP_TYPE.HP_END_B)) {
                                double eaveHeight;
                                if(ignoreOpt == false)
                                    eaveHeight = mo.Value;
                                else {
                                    // When only the option changed, each hip end keeps its current
                                    // magnitude and takes the new sign below.
                                    eaveHeight = Math.Abs(GetEaveHeight(i == 0 ? Side.HipC : Side.HipD));
                                }
                                if((bool)mo.OptValue == false) { eaveHeight = -eaveHeight; }
                                SetEaveHeight(i == 0 ? Side.HipC : Side.HipD, eaveHeight);
                            }
                        }
                    }
                    break;
                // RidgeLength returns SetRidgeLength's result directly and skips the update flag
                // and RC_OK below; SetRidgeLength receives updateFlags itself.
                case PropID.RidgeLength:
                    result = SetRidgeLength(trial, ((double)prop.Value), ref updateFlags);
                    return true;
                default:
                    result = new Result(ResultCodes.RC_BAD_ARGUMENT);
                    return false;  // Not a hip change, return
            }
            // Every other handled hip edit asks for a property list refresh and reports RC_OK
            // without checking the setters.
            updateFlags |= UpdateType.UpdatePropertyList;
            result = new Result(ResultCodes.RC_OK);
            return true;
        }

        /// <summary>
        /// Handles gambrel edits. It builds SaveGambrelParams from the current roof, overwrites the
        /// edited field, and runs the chosen gambrel save function through the same case loop as
        /// SetRoofProperty.
        /// </summary>
        private bool SetGambrelProperties(Property prop, Properties dependentProps, ref UpdateType updateFlags,
                                          bool trial, out Result result) {

            result = null;
            double roofSpan = CalcWidth();
            SaveGambrelParams p = new SaveGambrelParams(this, roofSpan);
            SaveGambrelPropDelegate del = null;
            switch(prop.ID) {
                // The single eave height is written to both sides directly; del stays null, so the
                // case loop below is skipped and a default Result is returned.
                case PropID.EaveHeightSingle:
                    p.eaveHeight = ((MeasureWithOpt)prop.Value).Value;
                    if((bool)((MeasureWithOpt)prop.Value).OptValue == false) {
                        p.eaveHeight = -p.eaveHeight;
                    }
                    SetEaveHeight(Roof2.Side.A, p.eaveHeight);
                    SetEaveHeight(Roof2.Side.B, p.eaveHeight);
                    result = new Result();
                    break;
                case PropID.UpperRidgeHeight:
                    p.upperRidgeHeight = (double)prop.Value;
                    del = new SaveGambrelPropDelegate(SaveGambrel_UpperHeight);
                    break;
                case PropID.LowerRidgeHeight:
                    p.lowerRidgeHeight = (double)prop.Value;
                    del = new SaveGambrelPropDelegate(SaveGambrel_LowerHeight);
                    break;
                case PropID.LowerRidgeDistance:
                    p.lowerRidgeDist = (double)prop.Value;
                    del = new SaveGambrelPropDelegate(SaveGambrel_LowerDist);
                    break;
                case PropID.RafterLengthUpper:
                    p.upperRafter = (double)prop.Value;
                    del = new SaveGambrelPropDelegate(SaveGambrel_UpperRafter);
                    break;
                case PropID.RafterLengthLower:
                    p.lowerRafter = (double)prop.Value;
                    del = new SaveGambrelPropDelegate(SaveGambrel_LowerRafter);
                    break;
                case PropID.SlopeUpper:
                    if(this.GetIsMetric()) {
                        p.upperSlope = ((double)prop.Value).DegreesToSlope();
                    } else {
                        p.upperSlope = (double)prop.Value;
                    }
                    del = new SaveGambrelPropDelegate(SaveGambrel_UpperSlope);
                    break;
                case PropID.SlopeLower:
                    if(this.GetIsMetric()) {
                        p.lowerSlope = ((double)prop.Value).DegreesToSlope();
                    } else {
                        p.lowerSlope = (double)prop.Value;
                    }
                    del = new SaveGambrelPropDelegate(SaveGambrel_LowerSlope);
                    break;
                case PropID.RoofSpan:
                    p.span = (double)prop.Value;
                    del = new SaveGambrelPropDelegate(SaveGambrel_Span);
                    break;
                default:
                    return false; // not a gambrel setting
            }

            // The case loop mirrors SetRoofProperty; see that method for how case numbers advance
            // and end the loop.
            int caseNumber = 0;
            bool adjustmentMessageDone = false;
            while(del != null && caseNumber < 100) {
                PropID[] autoAdjProps;
                Result r = del(trial, ref caseNumber, p, out autoAdjProps);
                if(r.Code == ResultCodes.RC_OK) {
                    SetAutoAdjMessage(dependentProps, autoAdjProps);
                    // Success on the first case gives RC_OK; success only after a fallback case
                    // gives RC_OK_CHANGED_OTHER_PROPS.
                    result = new Result(adjustmentMessageDone ? ResultCodes.RC_OK_CHANGED_OTHER_PROPS : ResultCodes.RC_OK, "");
                    break;
                }
                // An RC_ERROR, or a save function that pushed caseNumber to 100 or more, ends the
                // search with that result.
                if(r.Code == ResultCodes.RC_ERROR || caseNumber >= 100) {
                    result = r;
                    break;
                }
                ++caseNumber;
                adjustmentMessageDone = true;
            }
            // The property list refresh is requested whatever the outcome, and true is returned
            // even if result is null or an error.
            updateFlags |= UpdateType.UpdatePropertyList;
            return true;
        }

        /// <summary>
        /// Supplies the current eave and barrel heights as starting values for SetBarrelProperties.
        /// </summary>
        private void GetBarrelProperties(out double eaveHeight, out double barrelHeight) {
            eaveHeight = GetEaveHeight(Side.A);
            barrelHeight = GetRidgeHeight(7);

        }

        /// <summary>
        /// Applies a barrel edit together with its dependent properties in one save. It has no
        /// trial parameter and always saves with trial false.
        /// </summary>
        private bool SetBarrelProperties(Property prop, Properties dependentProps, ref UpdateType updateFlags,
                                         out Result result) {
            double span, eaveHeight, barrelHeight;
            span = CalcWidth();
            GetBarrelProperties(out eaveHeight, out barrelHeight);
            // The edited property goes first, and dependents with the same ID are skipped so they
            // cannot override the edit.
            Properties properties = new Properties(5);
            properties.Add(prop);
            if(dependentProps != null) {
                foreach(Property Child in dependentProps) {
                    if(Child.ID != prop.ID) {
                        properties.Add(Child);
                    }
                }
            }

            // If any property in the combined list is not a barrel setting, the whole call returns
            // false with result null and nothing is saved, even when earlier entries were valid.
            foreach(Property child in properties) {
                switch(child.ID) {
                    case PropID.EaveHeightSingle:
                        MeasureWithOpt mo = (MeasureWithOpt)child.Value;
                        eaveHeight = mo.Value;
                        // A false option flag stores the eave height as negative, matching the
                        // other handlers.
                        if((bool)((MeasureWithOpt)child.Value).OptValue == false) { eaveHeight = -eaveHeight; }
                        break;
                    case PropID.BarrelHeight:
                        barrelHeight = (double)child.Value;
                        break;
                    case PropID.RoofSpan:
                        span = (double)child.Value;
                        break;
                    default:
                        result = null;
                        return false; // not a barrel setting, return
                }
            }
            // Span, eave height and barrel height are saved together; values not in the list keep
            // their current readings.
            result = SaveBarrel(false, span, eaveHeight, barrelHeight);
            updateFlags |= UpdateType.UpdatePropertyList;
            return true;
        }

        /// <summary>
        /// Handles turret edits. It fills SaveSingleRidgeParams with the turret quantities (radius,
        /// segment count, hip and edge lengths) and runs the matching turret save function through
        /// SetRoofProperty.
        /// </summary>
        private bool SetTurretProperties(bool trial, Property prop, Properties dependentProps, ref UpdateType updateFlags,
                                          out Result result) {
            result = null;
            // Only the left slope, rafter and eave are used for turrets; the right-side fields
            // other than eaveRight stay at their defaults.
            SaveSingleRidgeParams paramsStruct = new SaveSingleRidgeParams();
            paramsStruct.ridgeHeight = _ridges[0].height;
            paramsStruct.slopeLeft = CalcTurretSlope();
            paramsStruct.rafterLeft = CalcTurretRafterLength();
            paramsStruct.eaveLeft = GetEaveHeight(Side.A);
            paramsStruct.eaveRight = GetEaveHeight(Side.B);
            paramsStruct.radius = CalcTurretRadius();
            paramsStruct.segmCount = _segmCount;
            paramsStruct.hipLength = CalcTurretHipLength();
            paramsStruct.edgeLength = CalcTurretSegmLength();
            SavePropDelegate delegateToCaller;
            switch(prop.ID) {
                case PropID.PeakHeights:
                    paramsStruct.ridgeHeight = (double)prop.Value;
                    delegateToCaller = new SavePropDelegate(SaveTurret_Height);
                    break;

                case PropID.SlopeSingle:
                    paramsStruct.slopeLeft = (double)prop.Value;
                    // The raw value is stored first and replaced by the degree conversion in
                    // metric mode.
                    if(GetIsMetric()) { paramsStruct.slopeLeft = ((double)prop.Value).DegreesToSlope(); }
                    delegateToCaller = new SavePropDelegate(SaveTurret_Slope);
                    break;
                case PropID.HipLength:
                    paramsStruct.hipLength = (double)prop.Value;
                    delegateToCaller = new SavePropDelegate(SaveTurret_HipLength);
                    break;
                case PropID.Radius:
                    paramsStruct.radius = (double)prop.Value;
                    delegateToCaller = new SavePropDelegate(SaveTurret_Radius);
                    break;
                case PropID.EaveHeightSingle:
                    paramsStruct.eaveLeft = ((MeasureWithOpt)prop.Value).Value;
                    if((bool)((MeasureWithOpt)prop.Value).OptValue == false) { paramsStruct.eaveLeft = -paramsStruct.eaveLeft; }
                    delegateToCaller = new SavePropDelegate(SaveTurret_EaveHeight);
                    break;
                case PropID.SegmCount:
                    // The segment count may arrive as an int or a double; a double is truncated
                    // toward zero by the cast.
                    paramsStruct.segmCount = prop.Value is int ? (int)prop.Value : (int)(double)prop.Value;
                    delegateToCaller = new SavePropDelegate(SaveTurret_SegmCount);
                    break;
                case PropID.RafterLength:
                    paramsStruct.rafterLeft = (double)prop.Value;
                    delegateToCaller = new SavePropDelegate(SaveTurret_RafterLen);
                    break;
                case PropID.EdgeLength:
                    paramsStruct.edgeLength = (double)prop.Value;
                    delegateToCaller = new SavePropDelegate(SaveTurret_EdgeLength);
                    break;
                case PropID.SlopesAll:
                    // case of the multi roof preents this property from being displayed
                    if(MultiRoofTypeSelected == true) {
                        paramsStruct.slopeLeft = (double)prop.Value;
                        if(GetIsMetric()) { paramsStruct.slopeLeft = ((double)prop.Value).DegreesToSlope(); }
                        delegateToCaller = new SavePropDelegate(SaveTurret_Slope);
                    } else
                        delegateToCaller = new SavePropDelegate(SaveTurret_Slope);
                    break;
                default:
                    return false;  // not a turret setting
            }

            // The property list refresh is requested and true is returned whatever the save
            // result, which may be null if no case succeeded.
            result = SetRoofProperty(paramsStruct, delegateToCaller, trial, dependentProps, result);
            updateFlags |= UpdateType.UpdatePropertyList;
            return true; // processed - return
        }

        /// <summary>
        /// Runs one save function over increasing case numbers. Case 0 is the first try; each later
        /// case is a fallback that may adjust other properties. A save function can jump ahead by
        /// changing caseNumber, and setting it to 100 or more stops the search after that call.
        /// </summary>
        private static Result SetRoofProperty(SaveSingleRidgeParams p, SavePropDelegate savePropFunction,
                          bool trial, Properties dependentProps, Result result) {
            int caseNumber = 0;
            bool adjustmentMessageDone = false;
            // At most 100 calls are made. If every call returns a code other than OK or ERROR and
            // leaves caseNumber below 100, the loop ends and the incoming result is returned as
            // is.
            while(caseNumber < 100) {
                PropID[] autoAdjProps;
                Result r = savePropFunction(trial, ref caseNumber, p, out autoAdjProps);
                if(r.Code == ResultCodes.RC_OK) {
                    SetAutoAdjMessage(dependentProps, autoAdjProps);
                    // The auto-adjust message names the properties the winning case was allowed to
                    // change. Example: case 1 fails and case 2 succeeds, so
                    // RC_OK_CHANGED_OTHER_PROPS is returned.
                    result = new Result(adjustmentMessageDone ? ResultCodes.RC_OK_CHANGED_OTHER_PROPS : ResultCodes.RC_OK, "");
                    break;
                }
                // RC_ERROR, or a case number the save function raised to 100 or more, ends the
                // search and returns that function's own result.
                if(r.Code == ResultCodes.RC_ERROR || caseNumber >= 100) {
                    result = r;
                    break;
                }
                // Moves to the next fallback; any success after this point is reported as having
                // changed other properties.
                caseNumber++;
                adjustmentMessageDone = true;
            }
            return result;
        }

        /// <summary>
        /// Matches the SavePropDelegate signature for SetRoofProperty, solving as an ordinary span
        /// edit with afterWidthChange false.
        /// </summary>
        private Result SaveSingleRidge_Span(bool trial, ref int caseNum, SaveSingleRidgeParams p,
                                               out PropID[] autoAdjProps) {
            return SaveSingleRidge_Span(trial, ref caseNum, p, out autoAdjProps, false);
        }

        /// <summary>
        /// This function is called when the user has changed the width - we attempt to solve
        /// by changing other single ridge params...
        /// </summary>
        private Result SaveSingleRidge_Span(bool trial, ref int caseNum, SaveSingleRidgeParams p,
                                               out PropID[] autoAdjProps, bool afterWidthChange) {
            // Tries, in order: case 1 keeps slopes and moves ridge, rafters and ridge height; case
            // 2 keeps rafters (with a same-slopes variant that may move one eave); case 3 keeps
            // ridge height. If none applies, it re-solves the ridge location from whichever side
            // is locked and returns the case number shifted into 100 to 199. caseNum of 100 tells
            // the caller to stop.
            autoAdjProps = null;

            // can't assign a roof span of zero...ever!
            if(p.span.LE0()) {
                // A span of zero or less can never be solved, so caseNum 100 ends the caller's
                // loop with RC_BAD_ARGUMENT.
                caseNum = 100; return new Result(ResultCodes.RC_BAD_ARGUMENT, RS.ROOF_DIM_INVALID);
            }

            PropID[] locked = new[] { PropID.RidgeLeft, PropID.RidgeRight };
            // With both ridge distances locked the span cannot change at all, so the search ends
            // immediately with RC_ERROR.
            if(PropsLocked(CmpMode.And, locked)) {
                caseNum = 100; return new Result(ResultCodes.RC_ERROR);
            }

            // Case numbers up to 100 run the ordered cases below; higher numbers skip them and go
            // straight to the ridge-location solve after subtracting 100.
            if(caseNum <= 100) {
                PropID[] c2 = new[] { PropID.RidgeLeft, PropID.RidgeRight, PropID.RafterLeft, PropID.RafterRight, PropID.RidgeHeight };
                // Each case runs only if the caller's number has not passed it and its adjustable
                // properties are not locked. Because the caller adds one after a failure, a failed
                // case 1 is skipped on the next call.
                if(caseNum <= 1 && !PropsLocked(c2)) {
                    caseNum = 1;
                    autoAdjProps = c2;
                    return SetSingleRidge_Span(p.span, p.slopeLeft, p.slopeRight, p.eaveLeft, p.eaveRight, trial, afterWidthChange);
                }

                PropID[] c1 = null;
                // With different slopes, case 2 keeps both rafter lengths and lets the slopes,
                // ridge distances and ridge height change.
                if(p.sameSlopes == false) {
                    PropID[] c3 = new[] { PropID.RidgeLeft, PropID.RidgeRight, PropID.RidgeHeight, PropID.SlopeLeft, PropID.SlopeRight };
                    if(caseNum <= 2 && !PropsLocked(c3)) {
                        caseNum = 2;
                        autoAdjProps = c3;
                        return SetSingleRidge_SpanRaftersLocked(p.span, p.rafterLeft, p.rafterRight, p.eaveLeft, p.eaveRight, trial, afterWidthChange);
                    }
                } else {
                    PropID[] c6 = new[] { PropID.Slope, PropID.RidgeLeft, PropID.RidgeRight,
                                         PropID.RidgeHeight, PropID.EaveHeightLeft, PropID.EaveHeightRight };
                    PropID[] c7 = new[] { PropID.Slope, PropID.RidgeLeft, PropID.RidgeRight, PropID.RidgeHeight, PropID.EaveHeightLeft };
                    PropID[] c8 = new[] { PropID.Slope, PropID.RidgeLeft, PropID.RidgeRight, PropID.RidgeHeight, PropID.EaveHeightRight };
                    if(caseNum <= 2) {
                        // Same slopes and one of eave heights not locked -- auto-adjust it.
                        if(!PropsLocked(c6)) {
                            // The first unlocked set is chosen: both eaves free, then only the
                            // left eave free, then only the right eave free.
                            autoAdjProps = c6;
                        } else if(!PropsLocked(c7)) {
                            autoAdjProps = c7;
                        } else if(!PropsLocked(c8)) {
                            autoAdjProps = c8;
                        }
                        if(autoAdjProps != null) {
                            caseNum = 2;
                            // The eave lock states are passed so the solver changes only an eave
                            // that is not locked.
                            return SetSingleRidge_SpanRaftersLockedSS(p.span, p.rafterLeft, p.rafterRight, IsPropertyLocked(PropID.EaveHeightLeft),
                                IsPropertyLocked(PropID.EaveHeightRight), p.eaveLeft, p.eaveRight, trial, afterWidthChange);
                        }
                    }
                }

                // we get here if sameSlopes == true and one or both eave heights are locked, or,
                // sameSlopes == false.
                // rafters are locked
                c1 = new[] {
                   PropID.RidgeLeft, PropID.RidgeRight, PropID.RafterLeft, PropID.RafterRight, p.sameSlopes ? PropID.SlopeSame :
                      PropID.SlopeLeft, p.sameSlopes ? PropID.NONE : PropID.SlopeRight };
                // The last set lists SlopeSame or the two side slopes, depending on sameSlopes;
                // NONE fills the unused slot when slopes are the same.
                if(caseNum <= 3 && !PropsLocked(c1)) {
                    caseNum = 3;
                    autoAdjProps = c1;
                    return SetSingleRidge_SpanRidgeHeightLocked(p.span, trial, afterWidthChange);
                }

                // Resetting to 0 starts the location fallback's own case count before it is
                // shifted by 100 below.
                caseNum = 0;   // nothing worked
            } else {
                // Re-entry above 100 removes the offset so the location solver sees its own case
                // number.
                caseNum = caseNum - 100; // solve to right
            }

            Result r2 = null;
            // A locked right side (ridge distance, rafter, or ridge height plus right or shared
            // slope) fixes ridgeRight, so the left distance is solved from the span.
            if(IsPropertyLocked(PropID.RidgeRight) || IsPropertyLocked(PropID.RafterRight) ||
                (IsPropertyLocked(PropID.RidgeHeight) && IsPropertyLocked(p.sameSlopes == true ? PropID.SlopeSame : PropID.SlopeRight))) {
                // Example: span 30 with ridgeRight 12 gives ridgeLeft 18; a result of zero or less
                // means the span is too small for the fixed right side.
                p.ridgeLeft = p.span - p.ridgeRight; // ridgeRight problem, solve for left based on span
                if(p.ridgeLeft <= 0) {
                    caseNum = 100;
                    r2 = new Result(ResultCodes.RC_BAD_ARGUMENT);
                } else {
                    p.isLeft = true;
                    r2 = SaveSingleRidge_Location(trial, ref caseNum, p, out autoAdjProps, afterWidthChange);
                }
            } else if(IsPropertyLocked(PropID.RidgeLeft) || IsPropertyLocked(PropID.RafterLeft) ||
                (IsPropertyLocked(PropID.RidgeHeight) && IsPropertyLocked(p.sameSlopes == true ? PropID.SlopeSame : PropID.SlopeLeft))) {
                // This is the mirror case: the left side is fixed and ridgeRight is taken from the
                // span minus ridgeLeft.
                p.ridgeRight = p.span - p.ridgeLeft;  // ridgeLeft problem, solve for right based on span
                if(p.ridgeRight <= 0) {
                    caseNum = 100;
                    r2 = new Result(ResultCodes.RC_BAD_ARGUMENT);
                } else {
                    p.isLeft = false;
                    r2 = SaveSingleRidge_Location(trial, ref caseNum, p, out autoAdjProps, afterWidthChange);
                }
            }

            if(r2 != null) {
                // Shifting into 100 to 199 ends the caller's case loop and lets a later call tell
                // this range apart from the primary cases.
                caseNum += 100; // put cases in 100 - 199 range
                return r2;
            }

            // No side is locked, so there is no reference for re-solving the location; the search
            // ends with RC_ERROR.
            caseNum = 100;
            return new Result(ResultCodes.RC_ERROR);
        }

        /// <summary>
        /// Matches the SavePropDelegate signature for ridge-distance edits, passing
        /// afterWidthChange as false.
        /// </summary>
        private Result SaveSingleRidge_Location(bool trial, ref int caseNum, SaveSingleRidgeParams p,
                                                   out PropID[] autoAdjProps) {
            return SaveSingleRidge_Location(trial, ref caseNum, p, out autoAdjProps, false);
        }
    }
}
