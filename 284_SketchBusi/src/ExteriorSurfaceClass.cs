/*
 * Holds an exterior wall surface: it saves and loads the surface, exposes its settings as editable
 * properties, copies or moves it, and reports length and area variables from it. Read and Write
 * handle the same tagged fields in the same order, and the per-image viewed flags are packed into
 * one delimited string. Property editing runs through four steps. IsValidProperty decides which
 * IDs apply, GetProperties lists them, GetProperty fills in values, options and ranges, and
 * SetProperty checks and applies a change, then sets update flags and Dirty, which clears the
 * render list. CopyFrom and Transform rebuild the polygon copies and empty _finalPolygons, which
 * GetVariable sums for area.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;using System.Threading;using Sketch.CoreEnumerations;using Sketch.Interface;using Sketch.Interface.Extras;using Sketch.Sys;using SDC=Sketch.Data.Res;namespace Sketch.Busi{public partial class ExteriorSurface:Sketch.Busi.Dimensioned,Sketch.Sys.IDumpableObject,ICanHostShape,IHasPolygon,IHasGroup,IImageInspectable
{
/// <summary>
/// The end sides DragExactly2AssociatedSurfaces joins a neighbour at, as SetSideChangesXy numbers
/// them: SIDE_2 is the start side (3, at extents point 0), SIDE_0 the end side (1, at point 1).
/// Named by Sketch.Busi; the values follow from SetSideChangesXy, which takes only sides 1 and 3.
/// </summary>
public const int c_SIDE_INDEX_SIDE_0 = 1;
public const int c_SIDE_INDEX_SIDE_2 = 3;
#region File I/O
/// <summary>
/// Base fields are read first, and a base failure is the only way to return false. Each field is
/// seeded with its current value before ReadField, so a tag missing from the stream keeps the
/// existing setting. Enums are stored as ints.
/// </summary>
public override bool Read(InStream stream){if(!base.Read(stream))return false;_extentsPoly=new Polygon();
stream.ReadField(SketchTag.ATTR_SKT_FN_POLYGON,(GeomD)_extentsPoly);int e=(int)RoofTrimming;stream.ReadField(SketchTag.ATTR_SKT_FN_SURFACE_ROOF_TRIM,ref e);RoofTrimming=(ExteriorSurfaceTrimRoofs)e;e=SurfaceColor;
stream.ReadField(SketchTag.ATTR_SKT_FN_SURFACE_COLOR,ref e);SurfaceColor=e;e=_surfaceTexture;stream.ReadField(SketchTag.ATTR_SKT_FN_SURFACE_TEXTURE,ref e);_surfaceTexture=e;
_renderMaterialSurface=SktMaterialInfo.Read(stream,SketchTag.ATTR_SKT_RENDER_MTL_SURFACE);e=(int)ParapetType;
stream.ReadField(SketchTag.ATTR_SKT_FN_SURFACE_PARAPET_TYPE,ref e);ParapetType=(ParapetTypeID)e;double f=ParapetThickness;
stream.ReadField(SketchTag.ATTR_SKT_FN_PARAPET_THICKNESS,ref f);ParapetThickness=f;f=ParapetHeight;
stream.ReadField(SketchTag.ATTR_SKT_FN_PARAPET_HEIGHT,ref f);
// SharedSnapRecordIDs is replaced by a fresh set before reading, so no IDs from the previous state
// survive the load.
ParapetHeight=f;ManualEditPolygon.Read(stream,out ManualEditPoly);SharedSnapRecordIDs=new SktIDs();
stream.ReadField(SketchTag.ATTR_SKT_FN_SHAREDSNAPRECORDS_IDS,SharedSnapRecordIDs);
double d=0;
// _orientation is assigned only when the tag is present, so an absent tag leaves it as it was.
// Write mirrors this by emitting the tag only when it has a value.
if(stream.ReadField(SketchTag.ATTR_SKT_FN_ORIENTATION,ref d))_orientation=d;stream.ReadBool(SketchTag.ATTR_SKT_FN_ELEVATION_VIEWED,ref _viewed);
string str=string.Empty;stream.ReadField(SketchTag.ATTR_SKT_FN_ELEVATION_IMAGE_IDS,ref str);
// The string has the form "key:value;" repeated; for example "A:True;B:x;" calls
// ImageIdAddOrUpdate("A", v) with v true only if "True" equals TRUE_STRING, and ("B", false). A
// segment without a colon gets false, and the empty segment after the trailing ';' is skipped.
string[] spl=str.Split(';');foreach(string s in spl)if(!string.IsNullOrEmpty(s)){string[] spl2=s.Split(':');string k=spl2[0];bool v=spl2.Length>1&&spl2[1].Equals(TRUE_STRING);ImageIdAddOrUpdate(k,v);}
stream.ReadBool(SketchTag.ATTR_SKT_IS_EXTERIOR_CHIMNEY,ref _isChimneyWall);return true;}
/// <summary>
/// Fields are written in the same order Read consumes them, after the base fields.
/// </summary>
public override void Write(OutStream stream){base.Write(stream);
stream.WriteField(SketchTag.ATTR_SKT_FN_POLYGON,(GeomD)_extentsPoly,false);
stream.WriteField(SketchTag.ATTR_SKT_FN_SURFACE_ROOF_TRIM,(int)RoofTrimming,false);
stream.WriteField(SketchTag.ATTR_SKT_FN_SURFACE_COLOR,SurfaceColor,false);
stream.WriteField(SketchTag.ATTR_SKT_FN_SURFACE_TEXTURE,_surfaceTexture,false);
// The render material is written only when set, while Read always calls SktMaterialInfo.Read for
// that tag.
if(_renderMaterialSurface!=null)_renderMaterialSurface.Write(stream,SketchTag.ATTR_SKT_RENDER_MTL_SURFACE,false);
stream.WriteField(SketchTag.ATTR_SKT_FN_SURFACE_PARAPET_TYPE,(int)ParapetType,false);
stream.WriteField(SketchTag.ATTR_SKT_FN_PARAPET_THICKNESS,ParapetThickness,false);
stream.WriteField(SketchTag.ATTR_SKT_FN_PARAPET_HEIGHT,ParapetHeight,false);
ManualEditPolygon.Write(stream,ManualEditPoly);
// A null snap-record set is written as an empty set, so Read always gets the tag.
stream.WriteField(SketchTag.ATTR_SKT_FN_SHAREDSNAPRECORDS_IDS,SharedSnapRecordIDs??new SktIDs(),false);if(_orientation.HasValue)stream.WriteField(SketchTag.ATTR_SKT_FN_ORIENTATION,_orientation.Value,false);
// Each flag is written with bool's own text form after the key and ':'. With no image dictionary
// an empty string is written, which Read splits into one empty segment and skips.
stream.WriteBool(SketchTag.ATTR_SKT_FN_ELEVATION_VIEWED,_viewed,false);string str="";if(_imagesViewed!=null){StringBuilder sb=new StringBuilder();
foreach(KeyValuePair<string,bool> pair in _imagesViewed){sb.Append(pair.Key);sb.Append(':');sb.Append(pair.Value);sb.Append(';');}
str=sb.ToString();}stream.WriteField(SketchTag.ATTR_SKT_FN_ELEVATION_IMAGE_IDS,str,false);
stream.WriteBool(SketchTag.ATTR_SKT_IS_EXTERIOR_CHIMNEY,IsChimneyWall,false);}
#endregion
#region Properties

/// <summary>
/// Surface settings are always valid, while Name and ShowLabel are refused even if the base would
/// allow them. Every other ID is left to the base class, and a null property is invalid.
/// </summary>
public override bool IsValidProperty(Property prop){if(prop==null)return false;switch(prop.ID){case PropID.SURFACE_ROOF_TRIM:
case PropID.SURFACE_OVERHANG_TRIM:
case PropID.SURFACE_PARAPET_TYPE:
case PropID.SURFACE_PARAPET_THICKNESS:
case PropID.SURFACE_PARAPET_HEIGHT:case PropID.SURFACE_COLOR:
case PropID.SURFACE_TEXTURE:
case PropID.SURFACE_BASE_HEIGHT_OFFSET:case PropID.SURFACE_ABOVE:case PropID.SURFACE_HEIGHT:case PropID.SNAP_RECORD_IDS:
case PropID.CustomGroupName:case PropID.RenderMaterial:case PropID.RenderMaterialSurface:
return true;case PropID.Name:
case PropID.ShowLabel:return false;default:return base.IsValidProperty(prop);}}
public override bool HasPropertiesHotspot(){return true;}public override void GetProperties(Properties props){
// Snap record IDs are listed only when the host debug menu is on and the internal working view has
// the DEBUG_IDS flag.
base.GetProperties(props);if(Sketch.Interface.HostSettings.Debug_ShowSketchDebugMenu){Document d=Document;if(d!=null){View v=d.GetView("--Internal Working View--");if(v!=null&&v.IsDebugFlagOn(DEBUG_FLAGS.DEBUG_IDS))AddProperty(PropID.SNAP_RECORD_IDS,props);}}
AddProperty(PropID.SURFACE_COLOR,props);AddProperty(PropID.SURFACE_TEXTURE,props);AddProperty(PropID.SURFACE_ROOF_TRIM,props);AddProperty(PropID.SURFACE_PARAPET_TYPE,props);AddProperty(PropID.SURFACE_PARAPET_THICKNESS,props);
AddProperty(PropID.SURFACE_PARAPET_HEIGHT,props);AddProperty(PropID.SURFACE_BASE_HEIGHT_OFFSET,props);AddProperty(PropID.SURFACE_ABOVE,props);AddProperty(PropID.SURFACE_HEIGHT,props);
// The custom report group is offered only when the spec allows custom groups.
if(IsOn(Spec.AllowCustomReportGroups))AddProperty(PropID.CustomGroupName,props);}
public override bool GetProperty(PropID id,Property prop){switch(id){
// The value is the current group's name, or empty when there is no custom group or its name is
// null.
case PropID.CustomGroupName:CustomReportGroup g=GetGroup()as CustomReportGroup;prop.UIName=SDC.RS.CUSTOM_REPORT_GROUP;prop.Value=(g==null)?string.Empty:g.Name??string.Empty;prop.Mergable=true;
bool foundDefaultGroup=false;
foreach(CustomReportGroup crg in CustomReportGroup.GetAllCustomReportGroups(GetLevel())){string displayName=Host.TranslateGroupNameToDisplay(crg.Name);
// The empty-string "none" option is added only when none of the level's custom groups is the
// default.
prop.AddOption(crg.Name,displayName);if(crg.IsDefault)foundDefaultGroup=true;}if(!foundDefaultGroup)prop.AddOption(string.Empty,SktRC.StringNone);
// IDs are comma-joined by appending all but the last with a trailing comma, then the last; IDs 4,
// 7, 9 give "4,7,9", and an empty set shows "Empty".
return true;case PropID.SNAP_RECORD_IDS:
string snapRecordIdsStr="";if(SharedSnapRecordIDs.IsEmpty())snapRecordIdsStr="Empty";
else {int i;for(i=0;i<SharedSnapRecordIDs.Count-1;i++)snapRecordIdsStr+=SharedSnapRecordIDs[i].ToString()+",";if(i<SharedSnapRecordIDs.Count)snapRecordIdsStr+=SharedSnapRecordIDs[i].ToString();}
prop.Value=snapRecordIdsStr;prop.UIName=SDC.RC.GetStr("SKPROPDEF_SNAP_RECORD_IDS");return true;case PropID.SURFACE_COLOR:
prop.Value=SurfaceColor;return true;case PropID.SURFACE_TEXTURE:prop.Value=_surfaceTexture;return true;
case PropID.RenderMaterial:case PropID.RenderMaterialSurface:prop.Value=_renderMaterialSurface;prop.UIName=SDC.RS.SKPROPDEF_RENDER_MATERIAL_SURFACE;prop.Category=PROP_GROUP_ID.DISPLAY;return true;case PropID.SURFACE_ROOF_TRIM:
prop.Value=RoofTrimming;prop.AddOption(ExteriorSurfaceTrimRoofs.TRIM_NEITHER,SDC.RC.GetStr("NEITHER"));prop.AddOption(ExteriorSurfaceTrimRoofs.TRIM_ABOVE,SDC.RC.GetStr("SKPROPDEF_RELATION_ABOVE"));prop.AddOption(ExteriorSurfaceTrimRoofs.TRIM_BELOW,SDC.RC.GetStr("SKPROPDEF_RELATION_BELOW"));prop.AddOption(ExteriorSurfaceTrimRoofs.TRIM_BOTH,SDC.RC.GetStr("BOTH"));return true;
case PropID.SURFACE_OVERHANG_TRIM:prop.Value=TrimRoofOverhang;prop.AddOption(ExteriorSurfaceTrimRoofs.TRIM_NEITHER,SDC.RC.GetStr("YES"));prop.AddOption(ExteriorSurfaceTrimRoofs.TRIM_ABOVE,SDC.RC.GetStr("NO"));return true;case PropID.SURFACE_PARAPET_TYPE:
prop.Value=ParapetType;prop.SortIndex=0;prop.AddOption(ParapetTypeID.NONE,SDC.RC.GetStr("NONE"));prop.AddOption(ParapetTypeID.MANUAL,SDC.RC.GetStr("PARAPET_TYPE_MANUAL"));prop.AddOption(ParapetTypeID.ROOF_CONTOUR,SDC.RC.GetStr("PARAPET_TYPE_ROOF_CONTOUR"));return true;
case PropID.SURFACE_PARAPET_THICKNESS:prop.Value=ParapetThickness;prop.SortIndex=1;prop.SetRange(0,DimDefs.MaxParapetThickness,127);prop.SetDefaultUnits(SktDimensionUnit.Inch,GetIsMetric());return true;case PropID.SURFACE_PARAPET_HEIGHT:
prop.Value=ParapetHeight;prop.SortIndex=2;prop.SetRange(0,DimDefs.MaxParapetHeight,127);prop.SetDefaultUnits(SktDimensionUnit.Inch,GetIsMetric());return true;case PropID.SURFACE_BASE_HEIGHT_OFFSET:
{double offset=GetLevelHeightOffset();prop.SortIndex=-2;prop.Value=Math.Abs(offset);prop.SetRange(0,DimDefs.MaxBaseHeightOffset,1524);prop.SetDefaultUnits(SktDimensionUnit.Foot,GetIsMetric());return true;}
// Base height offset is shown as a magnitude, and this relation supplies the side; together the
// two properties carry the signed offset that SetProperty rebuilds.
case PropID.SURFACE_ABOVE:prop.SortIndex=-1;prop.Value=(IsOffsetAbove)?RELATION_TO_LEVEL.ABOVE:RELATION_TO_LEVEL.BELOW;prop.AddOption(RELATION_TO_LEVEL.ABOVE,SDC.RC.GetStr("SKPROPDEF_RELATION_ABOVE"));prop.AddOption(RELATION_TO_LEVEL.BELOW,SDC.RC.GetStr("SKPROPDEF_RELATION_BELOW"));return true;
case PropID.SURFACE_HEIGHT:prop.Value=SurfaceHeight;prop.SetRange(0,DimDefs.MaxSurfaceHeight,1524);prop.SetDefaultUnits(SktDimensionUnit.Foot,GetIsMetric());return true;
case PropID.Missing:prop.Value=IsMissing;return true;default:return base.GetProperty(id,prop);}}
/// <summary>
/// Each handled case updates fields and update flags. Dirty is set after the switch for every
/// handled case, even one returning an error, while unhandled IDs return base's result directly.
/// </summary>
public override Result SetProperty(Property prop,ref UpdateType updateFlags,Properties dependentProps){
Result res=new Result();switch(prop.ID){case PropID.CustomGroupName:
string gName=(string)prop.Value;if(!SetCustomGroup(gName,false)){res.Code=ResultCodes.RC_ERROR;res.Desc=SDC.RS.SKT_RESULT_BAD_CUSTOM_GROUP_NAME;}
// Redraw and changed flags are raised even when SetCustomGroup rejects the name.
updateFlags|=UpdateType.REDRAW;updateFlags|=UpdateType.CHANGED;break;case PropID.SURFACE_COLOR:SurfaceColor=(int)prop.Value;updateFlags|=UpdateType.REDRAW;updateFlags|=UpdateType.CHANGED;break;case PropID.SURFACE_TEXTURE:_surfaceTexture=(int)prop.Value;updateFlags|=UpdateType.REDRAW;updateFlags|=UpdateType.CHANGED;break;
// Render material changes only clear the render list and raise no update flags.
case PropID.RenderMaterial:case PropID.RenderMaterialSurface:_renderMaterialSurface=(SktMaterialInfo)prop.Value;RenderListClear();break;case PropID.SURFACE_ROOF_TRIM:ManualEditingPropertyUpdate((ExteriorSurfaceTrimRoofs)prop.Value);updateFlags|=UpdateType.REDRAW;updateFlags|=UpdateType.CHANGED;updateFlags|=UpdateType.Edit;break;
case PropID.SURFACE_OVERHANG_TRIM:TrimRoofOverhang=(bool)prop.Value;updateFlags|=UpdateType.REDRAW;updateFlags|=UpdateType.CHANGED;updateFlags|=UpdateType.Edit;break;case PropID.SURFACE_PARAPET_TYPE:ParapetType=(ParapetTypeID)prop.Value;updateFlags|=UpdateType.REDRAW;updateFlags|=UpdateType.CHANGED;break;
// Thickness outside 0 to MaxParapetThickness returns an error and leaves the current value
// unchanged.
case PropID.SURFACE_PARAPET_THICKNESS:double t=(double)prop.Value;if(SktMathExt.LT0(t)||SktMathExt.GT(t,DimDefs.MaxParapetThickness)){res.Code=ResultCodes.RC_ERROR;res.Desc=SDC.RC.GetStr("SKT_RESULT_BAD_PARAPET_THICKNESS");}
else {ParapetThickness=t;updateFlags|=UpdateType.REDRAW;updateFlags|=UpdateType.CHANGED;updateFlags|=UpdateType.Geometry;}
break;case PropID.SURFACE_PARAPET_HEIGHT:
double h=(double)prop.Value;if(SktMathExt.LT0(h)||SktMathExt.GT(h,DimDefs.MaxParapetHeight)){res.Code=ResultCodes.RC_ERROR;res.Desc=SDC.RC.GetStr("SKT_RESULT_BAD_PARAPET_HEIGHT");}
else {ParapetHeight=h;updateFlags|=UpdateType.REDRAW;updateFlags|=UpdateType.CHANGED;updateFlags|=UpdateType.Geometry;}break;
// The entered value is a magnitude that is negated when the surface is below its level; entering 2
// while below stores -2. Snap records are cleared and rebuilt because the geometry moved. A
// non-double value changes nothing but still marks the surface dirty.
case PropID.SURFACE_BASE_HEIGHT_OFFSET:if(prop.Value is double){double offset=(double)prop.Value;if(!IsOffsetAbove)offset=-offset;SetLevelHeightOffset(offset);ClearSharedSnapRecordIDs();BuildSharedSnapRecordIDs(127);
updateFlags|=UpdateType.REDRAW;updateFlags|=UpdateType.CHANGED;updateFlags|=UpdateType.Geometry;}
// Nothing happens when the chosen relation already matches IsOffsetAbove. Otherwise the offset's
// sign flips with its magnitude kept, so 3 becomes -3 when switching to below.
break;case PropID.SURFACE_ABOVE:RELATION_TO_LEVEL newValue=(RELATION_TO_LEVEL)prop.Value;if(!((newValue==RELATION_TO_LEVEL.ABOVE)&&(IsOffsetAbove))&&!((newValue==RELATION_TO_LEVEL.BELOW)&&(!IsOffsetAbove))){
double offset=GetLevelHeightOffset();offset=-offset;SetLevelHeightOffset(offset);ClearSharedSnapRecordIDs();BuildSharedSnapRecordIDs(127);updateFlags|=UpdateType.REDRAW;
updateFlags|=UpdateType.CHANGED;updateFlags|=UpdateType.Geometry;}break;
// Heights under MinExteriorSurfaceHeight are rejected, and accepted ones rebuild the snap records
// like an offset change does.
case PropID.SURFACE_HEIGHT:if(prop.Value is double){double value=(double)prop.Value;if(SktMathExt.LT(value,DimDefs.MinExteriorSurfaceHeight)){
res.Code=ResultCodes.RC_ERROR;res.Desc=SDC.RC.GetStr("SKT_RESULT_BAD_EXSURF_HEIGHT");}
else {SetSurfaceHeight(value);ClearSharedSnapRecordIDs();BuildSharedSnapRecordIDs(127);updateFlags|=UpdateType.REDRAW;
updateFlags|=UpdateType.CHANGED;updateFlags|=UpdateType.Geometry;}}
break;default:return base.SetProperty(prop,ref updateFlags,dependentProps);}Dirty=true;return res;}public override bool Dirty{set{
// The getter is read back after the base setter runs, so the render list is cleared whenever the
// resulting state is dirty.
base.Dirty=value;if(Dirty)ClearRenderList();}}
/// <summary>
/// Surface IDs are checked or skipped with continue. SNAP_RECORD_IDS and any other ID break out of
/// the switch, and res is then replaced by the base check of the whole collection.
/// </summary>
public override Result ArePropertyValuesValid(Properties props){Result res=new Result();
foreach(Property prop in props){switch(prop.ID){case PropID.CustomGroupName:if(!CustomReportGroup.IsNameValid((string)prop.Value)){res.Set(ResultCodes.RC_ERROR);res.Desc=SDC.RS.SKT_RESULT_BAD_CUSTOM_GROUP_NAME;}continue;
case PropID.SURFACE_PARAPET_THICKNESS:double t=(double)prop.Value;if(SktMathExt.LT0(t)||SktMathExt.GT(t,DimDefs.MaxParapetThickness)){res.Set(ResultCodes.RC_ERROR);res.Desc=SDC.RC.GetStr("SKT_RESULT_BAD_PARAPET_THICKNESS");}
continue;case PropID.SURFACE_PARAPET_HEIGHT:double h=(double)prop.Value;
if(SktMathExt.LT0(h)||SktMathExt.GT(h,DimDefs.MaxParapetHeight)){res.Set(ResultCodes.RC_ERROR);res.Desc=SDC.RC.GetStr("SKT_RESULT_BAD_PARAPET_HEIGHT");}
continue;case PropID.SNAP_RECORD_IDS:
break;case PropID.SURFACE_ROOF_TRIM:continue;case PropID.SURFACE_OVERHANG_TRIM:continue;case PropID.SURFACE_PARAPET_TYPE:continue;case PropID.SURFACE_COLOR:continue;case PropID.SURFACE_TEXTURE:continue;case PropID.SURFACE_BASE_HEIGHT_OFFSET:continue;
case PropID.SURFACE_ABOVE:continue;case PropID.SURFACE_HEIGHT:continue;case PropID.RenderMaterial:continue;case PropID.RenderMaterialSurface:continue;
default:break;}res=base.ArePropertyValuesValid(props);}
return res;}
#endregion
#region Copying, Fixups, and Transforms
/// <summary>
/// The base copy runs first, and a source that is not an ExteriorSurface fails. Polygons, parapets
/// and snap IDs are deep copied, and the clipped polygon is derived from the new copies.
/// _finalPolygons starts empty, so area variables return false until it is rebuilt. The fixup then
/// remaps the copied snap IDs.
/// </summary>
protected override bool CopyFrom(Base srcObj,Fixup<SktID> fixup,SktIDPath pPath){if(!base.CopyFrom(srcObj,fixup,pPath))return false;if(!srcObj.IsA(TypeID.ExteriorSurface))return false;
ExteriorSurface extSurf=srcObj as ExteriorSurface;_extentsPoly=new Polygon(extSurf._extentsPoly);ManualEditPoly=new ManualEditPolygon(extSurf.ManualEditPoly);
_parapets=new Parapets(extSurf._parapets);_flipParapetDirection=extSurf._flipParapetDirection;SharedSnapRecordIDs=new SktIDs(extSurf.SharedSnapRecordIDs);IsChimneyWall=extSurf.IsChimneyWall;_clippedPoly=GetSurfacePolyCopy();
_finalPolygons=new Polygons();CopyProperties(extSurf);if(fixup!=null)fixup.FixupIDs(SharedSnapRecordIDs);return true;}
/// <summary>
/// Snap record IDs are remapped here because base fixup does not see this class's ID list.
/// </summary>
public override void FixupIDs(Fixup<SktID> fixup){fixup.FixupIDs(SharedSnapRecordIDs);base.FixupIDs(fixup);}
/// <summary>
/// When the source is an ExteriorSurface, its geometry replaces this surface's before the
/// transform, so the transform is applied to the source's shapes.
/// </summary>
public override void Transform(Transform transform,Base pSource){base.Transform(transform,pSource);if(pSource!=null&&pSource.IsA(TypeID.ExteriorSurface)){ExteriorSurface es=pSource as ExteriorSurface;
_extentsPoly=new Polygon(es._extentsPoly);ManualEditPoly=new ManualEditPolygon(es.ManualEditPoly);_parapets=new Parapets(es._parapets);_flipParapetDirection=es._flipParapetDirection;}
// After moving, the clipped polygon is recomputed, final polygons are emptied, and children and
// the render list are refreshed to match.
_extentsPoly.Transform(transform);if(ManualEditPoly!=null)ManualEditPoly.Transform(transform);if(_parapets!=null)_parapets.Transform(transform);_clippedPoly=GetSurfacePolyCopy();_finalPolygons=new Polygons();UpdateChildrenAfterMove();RenderListClear();}
#endregion
#region IHasGroup Members
/// <summary>
/// A nonzero custom group ID takes priority. Otherwise the level's group is used, but only when the
/// parent is a level.
/// </summary>
public override Group GetGroup(){if(_customGrpID!=0)return GetByID<Group>(_customGrpID);
if(!Parent.IsA(TypeID.Level))return null;return GetLevel().GetGroup();}
#endregion
#region Variables
/// <summary>
/// The cached definitions are rebuilt when the UI language or the unit system changes or when the
/// last or current request asked for non-line-item variables, because the display names are
/// localized. The lock guards the shared cache, and callers get a copy of it.
/// </summary>
public override VariableDefs GetVariableDefs(bool inclSubgroups,bool includeNonLineItemVariables){lock(_varDefs){if(includeNonLineItemVariables||_lastVarDefRequestWasNonLineItem||Thread.CurrentThread.CurrentUICulture.Name!=_lastVarDefLanguage||GetIsMetric()!=_lastVarDefWasMetric){_varDefs.Clear();
// The current culture and unit system are recorded after clearing, so the next call can tell
// whether the definitions are stale.
_lastVarDefLanguage=Thread.CurrentThread.CurrentUICulture.Name;_lastVarDefWasMetric=GetIsMetric();}_lastVarDefRequestWasNonLineItem=includeNonLineItemVariables;
// Imperial definitions are LF in feet to power 1 and SF in feet to power 2; metric ones use LM and
// M2 in metres.
if(_varDefs.Count==0){if(!GetIsMetric()){_varDefs.Add(new VariableDef("LF",SKT_DIM_UNIT.SKT_DIM_FOOT,1,SDC.RC.GetStr("LENGTH")));
_varDefs.Add(new VariableDef("SF",SKT_DIM_UNIT.SKT_DIM_FOOT,2,SDC.RC.GetStr("AREA_LOWERCASE")));}else{_varDefs.Add(new VariableDef("LM",SKT_DIM_UNIT.SKT_DIM_METER,1,SDC.RC.GetStr("LENGTH")));
_varDefs.Add(new VariableDef("M2",SKT_DIM_UNIT.SKT_DIM_METER,2,SDC.RC.GetStr("AREA_LOWERCASE")));}}return new VariableDefs(_varDefs);}}
/// <summary>
/// Imperial surfaces offer SF, SQ and LF; metric ones offer M2 and LM. The method always returns
/// true.
/// </summary>
public override bool GetVariableCandidates(DisplayParams dp,PointD pt,VariableRefs variables,bool buddy,bool defaultsOnly){
if(!GetIsMetric()){variables.Add(CreateVariableRef(FormatLongVarName("SF")));variables.Add(CreateVariableRef(FormatLongVarName("SQ")));variables.Add(CreateVariableRef(FormatLongVarName("LF")));}else{
variables.Add(CreateVariableRef(FormatLongVarName("M2")));variables.Add(CreateVariableRef(FormatLongVarName("LM")));}
return true;}
/// <summary>
/// Rules come from the parent level, and none are added when the parent is not a level.
/// </summary>
public override void GetVariableRules(ExpressionEvaluator evaluator){Level lev=Parent as Level;if(lev!=null)lev.GetVariableRules(evaluator);}
/// <summary>
/// A name that fails to unformat adds nothing; otherwise its long form is the only breakdown entry.
/// </summary>
public override void GetVariableBreakdown(string variable,List<VariableRef> vars){string unformattedVar=variable;
if(UnformatVarName(ref unformattedVar).Code==ResultCodes.RC_ERROR)
return;vars.Add(CreateVariableRef(FormatLongVarName(unformattedVar)));}
/// <summary>
/// An error state returns false with value 0. The name is unformatted and upper-cased, so matching
/// ignores case.
/// </summary>
public override bool GetVariable(string variable,out double value,CoreInterface.ISketchTransferItemDoc item,bool includeNonLineItemVariables){value=0;
if(ErrorState)return false;string unformattedVar=variable;UnformatVarName(ref unformattedVar);bool isMetric=GetIsMetric();string upperVar=unformattedVar.ToUpper();UnformatVarName(ref upperVar);
// Area is the summed area of the final polygons minus wall openings, divided by the square of the
// length divisor used for LF, 1524² = 2,322,576. For example, 4,645,152 square units with no
// openings give 2 SF. No final polygons returns false with 0.
if(upperVar.Equals("SF")||upperVar.Equals("M2")||upperVar.Equals("W")){if(_finalPolygons==null||(!_finalPolygons.Any())){value=0;return false;}
foreach(Polygon p in _finalPolygons)value+=p.Area();
value=value-GetWallOpeningContributions("W",true);value=value/((isMetric)?2.5e+07:2.322576e+06);return true;
}else if(upperVar.Equals("LF")||upperVar.Equals("PF")){value=GetWidth();value=value/((isMetric)?5000d:1524d);
return true;}else if(upperVar.Equals("WOSF")||upperVar.Equals("WOSFD")||upperVar.Equals("WOLF")||upperVar.Equals("WOP")){value=GetOpeningVars(upperVar,isMetric);return true;
}else if(upperVar.Equals("EA")){value=1;return true;}
if(CheckDimensionedVariable(variable,out value,item))return true;return false;}protected bool CheckDimensionedVariable(string name,out double value,CoreInterface.ISketchTransferItemDoc item){
// Dotted names are offered to each Dimensioned child in turn, without non-line-item variables, and
// the first child that resolves the name supplies the value. Otherwise the value is 0 and the
// result false.
if(name.IndexOf('.')>=0){foreach(Dimensioned d in ChildrenOfType<Dimensioned>()){if(d.GetVariable(name,out value,item,false))return true;}}value=0;return false;}
#endregion
}}
