using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using System;

namespace Sketch.Busi
{
    public partial class StdRoof2 : Roof2
    {
        #region Public Methods
        public override bool IsValidProperty(Property prop)
        {
            if (prop == null)
            {
                return false;
            }

            bool bRet = false;
            bool bGableHipSlopes = _roofType == RoofType.Hip || _roofType == RoofType.DutchHip ||
                                   _roofType == RoofType.HalfHip;

            if ((prop.ID == PropID.SlopeHeader) || (prop.ID == PropID.SlopesAll))
            {
                if (MultiRoofTypeSelected)
                {
                    if (_roofType == RoofType.Barrel || _roofType == RoofType.FLAT_BARREL)
                    {
                        return false;
                    }
                    return true;
                }

                if (prop.ID == PropID.SlopeHeader)
                {
                    return _roofType == RoofType.Gable | bGableHipSlopes || _roofType == RoofType.DutchGable;
                }

                if (prop.ID == PropID.SlopesAll)
                {
                    if ((_roofType != RoofType.Gable && !bGableHipSlopes) || GetSameSlopes())
                    {
                        return IsHipEnd(0) || IsHipEnd(1);
                    }
                    return true;
                }
            }

            switch (prop.ID)
            {
                case PropID.CustomRoofButton:
                    bRet = (_roofType == RoofType.Custom) && IDMethods.IsValid(_custRoomId);
                    break;

                case PropID.RidgeHeight:
                    bRet = (_roofType == RoofType.Gable || _roofType == RoofType.Turret) | bGableHipSlopes;
                    break;

                case PropID.BarrelHeight:
                    bRet = _roofType == RoofType.Barrel;
                    break;

                case PropID.RidgeLeft:
                case PropID.RidgeRight:
                    bRet = _roofType == RoofType.Gable | bGableHipSlopes;
                    break;

                case PropID.HipLength:
                    bRet = _roofType == RoofType.Turret;
                    break;

                case PropID.SegmCount:
                    bRet = _roofType == RoofType.Turret;
                    break;

                case PropID.EdgeLength:
                    bRet = _roofType == RoofType.Turret;
                    break;

                case PropID.PeakHeights:
                    bRet = _roofType == RoofType.Turret;
                    break;

                case PropID.Radius:
                    bRet = _roofType == RoofType.Turret;
                    break;

                case PropID.RidgeHeader:
                    bRet = _roofType == RoofType.Gable | bGableHipSlopes;
                    break;

                case PropID.RoofSpan:
                    bRet = _roofType == RoofType.Gable | bGableHipSlopes || _roofType == RoofType.Shed ||
                           _roofType == RoofType.DutchGable || _roofType == RoofType.FLAT_BARREL || _roofType == RoofType.Barrel;
                    break;

                case PropID.PeakHeader:
                    bRet = _roofType == RoofType.Turret;
                    break;

                case PropID.SlopeSingle:
                    bRet = _roofType == RoofType.Turret || _roofType == RoofType.Shed;
                    break;

                case PropID.Slope:
                    bRet = (_roofType == RoofType.Gable | bGableHipSlopes) && GetSameSlopes() ||
                           _roofType == RoofType.Flat || (_roofType == RoofType.Custom && IDMethods.IsValid(_custRoomId)) || _roofType == RoofType.DutchGable;
                    break;

                case PropID.SlopeLeft:
                case PropID.SlopeRight:
                    bRet = (_roofType == RoofType.Gable | bGableHipSlopes) && !GetSameSlopes();
                    break;

                case PropID.SlopeUpper:
                case PropID.SlopeLower:
                    bRet = _roofType == RoofType.FLAT_BARREL;
                    break;

                case PropID.HipEndSlopeC:
                    bRet = (bGableHipSlopes || _roofType == RoofType.DutchGable) && IsHipEnd(0);
                    break;

                case PropID.HipEndSlopeD:
                    bRet = (bGableHipSlopes || _roofType == RoofType.DutchGable) && IsHipEnd(1);
                    break;

                case PropID.RidgeLength:
                    bRet = bGableHipSlopes || _roofType == RoofType.DutchGable;
                    break;

                case PropID.RafterLength:
                    bRet = _roofType == RoofType.Shed || _roofType == RoofType.Turret;
                    break;

                case PropID.RafterLeft:
                    bRet = _roofType == RoofType.Gable | bGableHipSlopes || _roofType == RoofType.DutchGable;
                    break;

                case PropID.RafterRight:
                    bRet = _roofType == RoofType.Gable | bGableHipSlopes;
                    break;

                case PropID.SlopeSame:
                    bRet = _roofType == RoofType.Gable | bGableHipSlopes;
                    break;

                case PropID.RafterLengthUpper:
                case PropID.RafterLengthLower:
                    bRet = _roofType == RoofType.FLAT_BARREL;
                    break;

                case PropID.EaveOverhang:
                    bRet = ((_roofType == RoofType.Gable || _roofType == RoofType.Shed || _roofType == RoofType.DutchGable ||
                             _roofType == RoofType.Barrel || _roofType == RoofType.FLAT_BARREL) | bGableHipSlopes || _roofType == RoofType.Turret || _roofType == RoofType.Flat ||
                             (_roofType == RoofType.Custom && IDMethods.IsValid(_custRoomId))) && !ThirdParty;
                    break;

                case PropID.RakeOverhang:
                    bRet = (_roofType == RoofType.Gable || _roofType == RoofType.Shed || _roofType == RoofType.Barrel ||
                           _roofType == RoofType.HalfHip || _roofType == RoofType.FLAT_BARREL || _roofType == RoofType.Flat ||
                           (bGableHipSlopes && (!IsHipEnd(0) || !IsHipEnd(1)))) && !ThirdParty;
                    break;

                case PropID.RoofType:
                    bRet = true;
                    break;

                case PropID.EaveHeightSingle:
                    bRet = _roofType == RoofType.FLAT_BARREL || _roofType == RoofType.Barrel || _roofType == RoofType.Turret;
                    break;

                case PropID.EaveHeightHeader:
                    bRet = _roofType != RoofType.Custom;
                    break;

                case PropID.EaveHeightAll:
                case PropID.EaveHeightLeft:
                case PropID.EaveHeightRight:
                    bRet = (_roofType == RoofType.Gable | bGableHipSlopes) ||
                           (prop.ID == PropID.EaveHeightAll && _roofType == RoofType.Flat) ||
                           (prop.ID != PropID.EaveHeightAll && (_roofType == RoofType.Shed ||
                                 _roofType == RoofType.DutchGable));
                    break;

                case PropID.EaveHeightHipC:
                    bRet = (bGableHipSlopes || _roofType == RoofType.DutchGable) && IsHipEnd(0) && _roofType != RoofType.HalfHip;
                    break;

                case PropID.EaveHeightHipD:
                    bRet = (bGableHipSlopes || _roofType == RoofType.DutchGable) && IsHipEnd(1) && _roofType != RoofType.HalfHip;
                    break;

                case PropID.DutchGableHeight:
                    bRet = _roofType == RoofType.DutchHip;
                    break;

                case PropID.HipEnds:
                    bRet = bGableHipSlopes || _roofType == RoofType.DutchGable;
                    break;

                case PropID.HipWidth:
                    bRet = _roofType == RoofType.HalfHip;
                    break;

                case PropID.LowerRidgeHeight:
                case PropID.LowerRidgeDistance:
                    bRet = _roofType == RoofType.FLAT_BARREL;
                    break;

                case PropID.UpperRidgeHeight:
                    bRet = _roofType == RoofType.FLAT_BARREL;
                    break;

                case PropID.RoofFramingCenters:
                case PropID.RoofSheathing:
                    bRet = (RoofFramingType == RoofConstruction.RFT_STICK_FRAME) || (RoofFramingType == RoofConstruction.RFT_TRUSS);
                    break;

                case PropID.RoofFramingCommonRafter:
                case PropID.RoofFramingHipRafter:
                case PropID.RoofFramingRafterHipCount:
                case PropID.RoofFramingSubFacia:
                    bRet = (RoofFramingType == RoofConstruction.RFT_STICK_FRAME) && !ThirdParty;
                    break;

                case PropID.RoofFramingRidgeBeam:
                case PropID.RoofFramingRidgeBeamCount:
                case PropID.RoofFramingCollarTie:
                case PropID.RoofFramingCollarTiePos:
                    bRet = (RoofFramingType == RoofConstruction.RFT_STICK_FRAME) && !ThirdParty && _roofType != RoofType.Turret;
                    break;

                case PropID.RoofFramingCustomCenters:
                case PropID.RoofFramingTrussPlies:
                    bRet = (RoofFramingType == RoofConstruction.RFT_TRUSS) && _frameCenterID == FramingCenterID.FRMC_CUSTOM;
                    break;

                case PropID.RoofFramingType:
                    bRet = _roofType != RoofType.Custom && !ThirdParty;
                    break;

                case PropID.ShowLabel:
                    bRet = true;
                    break;

                case PropID.WallConstruction:
                    if (!ThirdParty)
                    {
                        foreach (RoofWall wall in GetWalls())
                        {
                            if (wall.GetPolys().Count > 0)
                            {
                                bRet = true;
                                break;
                            }
                        }
                    }
                    break;

                case PropID.RoofColor:
                case PropID.RoofTexture:
                case PropID.ExtendRoofWalls:
                case PropID.RenderMaterial:
                case PropID.RenderMaterialRoof:
                    bRet = true;
                    break;

                case PropID.RoofWallHeight:
                    bRet = ExtendRoofWalls;
                    break;

                case PropID.HalfHip:
                    break;

                default:
                    bRet = base.IsValidProperty(prop);
                    break;
            }

            return bRet;
        }
        private static bool IsValidRoofProperty(PropID propID)
        {
            bool bRet = true;

            switch (propID)
            {
                case PropID.ShowLabel:
                case PropID.WallConstruction:
                case PropID.RoofType:
                case PropID.EaveHeightSingle:
                case PropID.EaveHeightHeader:
                case PropID.EaveHeightAll:
                case PropID.EaveHeightLeft:
                case PropID.EaveHeightRight:
                case PropID.EaveHeightHipC:
                case PropID.EaveHeightHipD:
                case PropID.EaveOverhang:
                case PropID.RakeOverhang:
                case PropID.SlopeSingle:
                case PropID.Slope:
                case PropID.SlopeLeft:
                case PropID.SlopeRight:
                case PropID.SlopesAll:
                case PropID.SlopeUpper:
                case PropID.SlopeLower:
                case PropID.HipEndSlopeC:
                case PropID.HipEndSlopeD:
                case PropID.SlopeSame:
                case PropID.RafterLength:
                case PropID.RafterLeft:
                case PropID.RafterRight:
                case PropID.RafterLengthUpper:
                case PropID.RafterLengthLower:
                case PropID.HipEnds:
                case PropID.HipWidth:
                case PropID.DutchGableHeight:
                case PropID.BarrelHeight:
                case PropID.RidgeHeader:
                case PropID.RidgeHeight:
                case PropID.RidgeLeft:
                case PropID.RidgeRight:
                case PropID.RidgeLength:
                case PropID.HipLength:
                case PropID.SegmCount:
                case PropID.EdgeLength:
                case PropID.Radius:
                case PropID.PeakHeights:
                case PropID.RoofSpan:
                case PropID.UpperRidgeHeight:
                case PropID.LowerRidgeHeight:
                case PropID.LowerRidgeDistance:
                case PropID.RoofFramingCenters:
                case PropID.RoofFramingCommonRafter:
                case PropID.RoofFramingRidgeBeam:
                case PropID.RoofFramingRidgeBeamCount:
                case PropID.RoofFramingHipRafter:
                case PropID.RoofFramingRafterHipCount:
                case PropID.RoofFramingCollarTie:
                case PropID.RoofFramingCollarTiePos:
                case PropID.RoofFramingSubFacia:
                case PropID.RoofFramingType:
                case PropID.RoofSheathing:
                case PropID.RoofColor:
                case PropID.RoofTexture:
                case PropID.ExtendRoofWalls:
                case PropID.RoofWallHeight:
                case PropID.RoofFramingCustomCenters:
                case PropID.RoofFramingTrussPlies:
                case PropID.RenderMaterial:
                case PropID.RenderMaterialRoof:
                    return true;
            }

            bRet = false;

            return bRet;
        }
        public override Properties GetDependentProps(Property prop, Properties props)
        {
            if (prop == null || props == null)
            {
                return new Properties();
            }

            Properties dependents = base.GetDependentProps(prop, props) ??
                                        new Properties();

            switch (_roofType)
            {
                case RoofType.Gable:
                case RoofType.Hip:
                case RoofType.HalfHip:
                case RoofType.DutchHip:
                    switch (prop.ID)
                    {
                        case PropID.EaveHeightAll:
                        case PropID.EaveHeightLeft:
                        case PropID.EaveHeightRight:
                        case PropID.Slope:
                        case PropID.SlopeLeft:
                        case PropID.SlopeRight:
                        case PropID.SlopesAll:
                        case PropID.SlopeSame:
                        case PropID.RafterLeft:
                        case PropID.RafterRight:
                        case PropID.RidgeHeight:
                        case PropID.RidgeLeft:
                        case PropID.RidgeRight:
                        case PropID.RoofSpan:

                            dependents.AddFromOtherListByID(PropID.EaveHeightLeft, props);
                            dependents.AddFromOtherListByID(PropID.EaveHeightRight, props);
                            dependents.AddFromOtherListByID(PropID.RafterLeft, props);
                            dependents.AddFromOtherListByID(PropID.RafterRight, props);
                            dependents.AddFromOtherListByID(PropID.SlopeLeft, props);
                            dependents.AddFromOtherListByID(PropID.SlopeRight, props);
                            dependents.AddFromOtherListByID(PropID.Slope, props);
                            dependents.AddFromOtherListByID(PropID.RidgeLeft, props);
                            dependents.AddFromOtherListByID(PropID.RidgeRight, props);
                            dependents.AddFromOtherListByID(PropID.RoofSpan, props);
                            dependents.AddFromOtherListByID(PropID.RidgeHeight, props);
                            dependents.AddFromOtherListByID(PropID.SlopeSame, props);
                            break;
                    }
                    break;

                case RoofType.Shed:
                    switch (prop.ID)
                    {
                        case PropID.EaveHeightLeft:
                        case PropID.EaveHeightRight:
                        case PropID.SlopeSingle:
                        case PropID.RafterLength:
                        case PropID.RoofSpan:

                            dependents.AddFromOtherListByID(PropID.EaveHeightLeft, props);
                            dependents.AddFromOtherListByID(PropID.EaveHeightRight, props);
                            dependents.AddFromOtherListByID(PropID.SlopeSingle, props);
                            dependents.AddFromOtherListByID(PropID.RafterLength, props);
                            dependents.AddFromOtherListByID(PropID.RoofSpan, props);
                            break;
                    }
                    break;

                case RoofType.DutchGable:
                    switch (prop.ID)
                    {
                        case PropID.EaveHeightAll:
                        case PropID.EaveHeightLeft:
                        case PropID.EaveHeightRight:
                        case PropID.Slope:
                        case PropID.SlopesAll:
                        case PropID.RafterLength:
                        case PropID.RoofSpan:

                            dependents.AddFromOtherListByID(PropID.EaveHeightLeft, props);
                            dependents.AddFromOtherListByID(PropID.EaveHeightRight, props);
                            dependents.AddFromOtherListByID(PropID.Slope, props);
                            dependents.AddFromOtherListByID(PropID.RafterLength, props);
                            dependents.AddFromOtherListByID(PropID.RoofSpan, props);
                            break;
                    }
                    break;
                
                case RoofType.Turret:
                    switch (prop.ID)
                    {
                        case PropID.EaveHeightSingle:
                        case PropID.SlopeSingle:
                        case PropID.RafterLength:
                        case PropID.HipLength:
                        case PropID.SegmCount:
                        case PropID.EdgeLength:
                        case PropID.Radius:
                        case PropID.PeakHeights:

                            dependents.AddFromOtherListByID(PropID.SlopeSingle, props);
                            dependents.AddFromOtherListByID(PropID.HipLength, props);
                            dependents.AddFromOtherListByID(PropID.EaveHeightSingle, props);
                            dependents.AddFromOtherListByID(PropID.Radius, props);
                            dependents.AddFromOtherListByID(PropID.PeakHeights, props);
                            dependents.AddFromOtherListByID(PropID.SegmCount, props);
                            dependents.AddFromOtherListByID(PropID.EdgeLength, props);
                            dependents.AddFromOtherListByID(PropID.RafterLength, props);
                            break;
                    }
                    break;

                case RoofType.FLAT_BARREL:
                    switch (prop.ID)
                    {
                        case PropID.EaveHeightSingle:
                        case PropID.SlopeUpper:
                        case PropID.SlopeLower:
                        case PropID.RafterLengthUpper:
                        case PropID.RafterLengthLower:
                        case PropID.RoofSpan:
                        case PropID.UpperRidgeHeight:
                        case PropID.LowerRidgeHeight:
                        case PropID.LowerRidgeDistance:

                            dependents.AddFromOtherListByID(PropID.SlopeUpper, props);
                            dependents.AddFromOtherListByID(PropID.SlopeLower, props);
                            dependents.AddFromOtherListByID(PropID.UpperRidgeHeight, props);
                            dependents.AddFromOtherListByID(PropID.LowerRidgeHeight, props);
                            dependents.AddFromOtherListByID(PropID.LowerRidgeDistance, props);
                            dependents.AddFromOtherListByID(PropID.RafterLengthUpper, props);
                            dependents.AddFromOtherListByID(PropID.RafterLengthLower, props);
                            dependents.AddFromOtherListByID(PropID.EaveHeightSingle, props);
                            dependents.AddFromOtherListByID(PropID.RoofSpan, props);
                            break;
                    }
                    break;

                case RoofType.Barrel:
                    switch (prop.ID)
                    {
                        case PropID.EaveHeightSingle:
                        case PropID.BarrelHeight:

                            dependents.AddFromOtherListByID(PropID.EaveHeightSingle, props);
                            dependents.AddFromOtherListByID(PropID.BarrelHeight, props);
                            break;
                    }
                    break;
            }

            //Dependencies must be valid properties
            for (int i = 0; i < dependents.Count; i++)
            {
                if (!IsValidProperty(dependents[i]))
                {
                    dependents.RemoveAt(i--);
                }
            }
            return dependents;
        }
        private static String GetRoofTypeUIName(RoofType type)
        {
            switch (type)
            {
                case RoofType.Gable: return RS.GABLE;
                case RoofType.Shed: return RS.ROOF_TYPE_UI_NAMES_1;
                case RoofType.Hip: return RS.ROOF_TYPE_UI_NAMES_2;
                case RoofType.HalfHip: return RS.ROOF_TYPE_UI_NAMES_3;
                case RoofType.DutchHip: return RS.DUTCH_HIP;
                case RoofType.DutchGable: return RS.ROOF_TYPE_UI_NAMES_4;
                case RoofType.FLAT_BARREL: return RS.ROOF_TYPE_UI_NAMES_5;
                case RoofType.Barrel: return RS.ROOF_TYPE_UI_NAMES_6;
                case RoofType.Custom: return RS.ROOF_TYPE_UI_NAMES_7;
                case RoofType.Turret: return RS.ROOF_TYPE_UI_NAMES_8;
                case RoofType.Flat: return RS.ROOF_TYPE_UI_NAMES_9;
                default: return "";
            }
        }
        private static String GetRoofCollarTieTypeUIName(CollarTiePosition type)
        {
            switch (type)
            {
                case CollarTiePosition.None: return RS.SKPROP_YESNO_NO;
                case CollarTiePosition.Bottom: return RS.COLLAR_TIE_TYPE_UI_NAMES_1;
                case CollarTiePosition.Half: return RS.COLLAR_TIE_TYPE_UI_NAMES_2;
                case CollarTiePosition.ThreeQuarters: return RS.COLLAR_TIE_TYPE_UI_NAMES_3;
                case CollarTiePosition.VAULTED: return RS.COLLAR_TIE_TYPE_UI_NAMES_4;
                default: return "";
            }
        }
        private String GetHipTypeUIName(HIP_TYPE type)
        {
            switch (type)
            {
                case HIP_TYPE.HIP_BOTH: return RS.HIP_TYPE_UI_NAMES_0;
                case HIP_TYPE.HP_END_A: return RS.HIP_TYPE_UI_NAMES_1;
                case HIP_TYPE.HP_END_B: return RS.HIP_TYPE_UI_NAMES_2;
                default: return "";
            }
        }
        /*Returns true if property changes are common to roof types*/
        private bool SetCommonProperties(Property prop, ref UpdateType updateFlags,
                                         out Result result)
        {
            switch (prop.ID)
            {
                case PropID.EaveOverhang:
                    /*Custom roof (at least using RMX9 roofing) cannot support multiple
                    overhang values without destroying user changes to the geometry, so
                    treat it specially.
                    */
                    if (RoofType == RoofType.Custom)
                    {
                        EaveOverhangCustom = (double)prop.Value;
                    }
                    else
                    {
                        SetOverhangForAllWalls((double)prop.Value, false);
                    }
                    break;

                case PropID.RakeOverhang:
                    SetOverhangForAllWalls((double)prop.Value, true);
                    break;

                case PropID.ExtendRoofWalls:
                    ExtendRoofWalls = (bool)prop.Value;
                    break;

                case PropID.RoofWallHeight:
                    RoofWallHeight = ((MeasureWithOpt)prop.Value).Value;
                    AutoExtendWalls = (bool)((MeasureWithOpt)prop.Value).OptValue;
                    SetDirty();
                    break;

                default:
                    result = null;
                    return false;
            }

            updateFlags |= UpdateType.UpdateMaterialTakeoff; //necessary when slopes change
            updateFlags |= UpdateType.Update3D; //wall roof rooms
            updateFlags |= UpdateType.UPDATE_FRAMING;
            updateFlags |= UpdateType.WALL; //update wall heights

            result = new Result(ResultCodes.RC_OK, "");
            return true;
        }

        //Returns true if prop is common to different roof types
        private bool SetNonDimensionProperties(Property prop, ref UpdateType updateFlags, out Result result)
        {
            switch (prop.ID)
            {
                case PropID.RoofColor:
                    _color = (int)prop.Value;
                    break;

                case PropID.RoofTexture:
                    _textureID = (int)prop.Value;
                    _color = Base.DefaultFillColorIfNoTexture(DrawingProps.ROOF_SURFACE, _textureID);
                    Dirty = true;
                    break;

                case PropID.RenderMaterial:
                case PropID.RenderMaterialRoof:
                    _renderMaterialSurface = (SktMaterialInfo)prop.Value;
                    ClearRenderList();
                    Dirty = true;
                    break;

                case PropID.RoofFramingCenters:
                    if (RoofFramingType == RoofConstruction.RFT_STICK_FRAME)
                    {
                        FrameCenterStickID = (FramingCenterID)prop.Value;
                    }
                    else
                    {
                        FrameCenterID = (FramingCenterID)prop.Value;
                    }

                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.RoofFramingCustomCenters:
                    FrameCustomCenters = (double)prop.Value;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.RoofFramingTrussPlies:
                    FrameTrussPlies = prop.Value is int ? (int)prop.Value :
                        (int)(double)prop.Value;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.RoofFramingCommonRafter:
                    CommonRafterMatID = ((SKDDItem)prop.Value).PersistName;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.RoofFramingRidgeBeam:
                    RidgeBeamMatID = ((SKDDItem)prop.Value).PersistName;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.RoofFramingRidgeBeamCount:
                    RidgeBeamCount = (int)prop.Value;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.RoofFramingHipRafter:
                    HipRafterMatID = ((SKDDItem)prop.Value).PersistName;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.RoofFramingRafterHipCount:
                    HipRafterCount = (int)prop.Value;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.RoofFramingCollarTie:
                    CollarTieMatID = ((SKDDItem)prop.Value).PersistName;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.RoofFramingCollarTiePos:
                    CollarTiePosition = (CollarTiePosition)prop.Value;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.RoofFramingSubFacia:
                    SubfasciaMatID = ((SKDDItem)prop.Value).PersistName;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.RoofFramingType:
                    RoofFramingType = (RoofConstruction)prop.Value;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;

                case PropID.WallConstruction:
                    {
                        WallConstructionID type = (WallConstructionID)prop.Value;
                        SetRoofWallConstruction(type);
                        updateFlags |= UpdateType.UPDATE_FRAMING; //gable poly generation uses wall construction
                        updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    }
                    break;

                case PropID.RoofSheathing:
                    _roofSheathing = ((SKDDItem)prop.Value).PersistName;
                    updateFlags |= UpdateType.UPDATE_FRAMING;
                    updateFlags |= UpdateType.UpdateMaterialTakeoff;
                    break;
                #region  Unhandled
                default:
                    result = null;
                    return false;
                #endregion
            }

            result = new Result(ResultCodes.RC_OK, "");
            return true;
        }

        private WallConstructionID GetRoofWallConstruction()
        {
            WallConstructionID construction = default(WallConstructionID);

            bool firstWall = true;
            foreach (RoofWall wall in GetWalls())
            {
                if (firstWall)
                {
                    construction = wall.WallConstruction;
                    firstWall = false;
                }
                else if (wall.WallConstruction != construction)
                {
                    return unchecked((WallConstructionID)0xFFFFFFFF);
                }
            }

            return construction;
        }

        private void SetRoofWallConstruction(WallConstructionID constr)
        {
            foreach (RoofWall wall in GetWalls())
            {
                wall.WallConstruction = constr;
            }
        }
        #endregion
    }
}
