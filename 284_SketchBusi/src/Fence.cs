/*
 * Models a fence as a zero-thickness Wall whose two surface heights come from the price-list item
 * chosen as its material, with 9144 as the fallback height. Fence construction and material are
 * its only added state. Both travel through the property interface: IsValidProperty hides most
 * wall properties and GetProperty/SetProperty handle the two fence ones. Read/Write append these
 * two fields after the base wall data, and CopyFrom and ConvertClientData keep them consistent
 * across copies and older documents. Plan and elevation drawing share one path that draws the
 * segments before the base wall drawing.
 */
using System;
using System.Linq;

using Sketch.Sys;
using Sketch.Utils;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Data;
using Sketch.Data.Res;

namespace Sketch.Busi
{
  [ Serializable ]
  public partial class Fence : Wall
  {
  #region Initialization

    /// <summary>
    /// Builds the hierarchy type list once for the static field below, which every constructor
    /// hands to the Wall base.
    /// </summary>
    private static TypeIDs InitTypeIDs()
    {
      TypeIDs typeIDs = new TypeIDs();
      AddToTypeIDs( typeIDs );
      return typeIDs;
    }

    /// <summary>
    /// Add all of the class typeio's from hierarchy to the list (protected)
    /// </summary>
    /// <param name="typeIDs"></param>
    protected static void AddToTypeIDs( TypeIDs typeIDs )
    {
      // Ancestor IDs are added before TypeID.Fence, so the list runs from base class to this
      // class.
      Wall.AddToTypeIDs( typeIDs );

      typeIDs.Add( TypeID.Fence );
    }

    /// <summary>
    /// Initialized when the class loads and shared by every Fence instance.
    /// </summary>
    private static readonly TypeIDs _typeIDs = InitTypeIDs();

    #endregion

    #region Constructors

    public Fence( ObjectsContainer container, SktID objID )
      : base( container, TypeID.Fence, objID, _typeIDs )
    {
      // Construct runs on every construction, but the default name is skipped while the container
      // is reading, leaving the name to what is loaded.
      Construct();

      if( !container.IsReading )
        Name = "FW";
    }

    private void Construct()
    {
      // Zero thickness with both faces 9144 high, the same value FenceMaterial falls back to when
      // no price list is available.
      SetThickness( 0, false );
      SetSurfaceHeight( 0, 9144 );
      SetSurfaceHeight( 1, 9144 ); 
      _extendExtSurfDown = false;

      // Each construct or SetDefaults call starts from a new plane equation; CopyFrom later
      // assigns the source's value instead.
      _eq = new PlaneEq();

    }

    #endregion

    #region data parameters

    private Sketch.Sys.PlaneEq _eq;
    private Sketch.CoreEnumerations.FenceConstructionID _fenceConstruction;
    private string _fenceMaterial;

    public FenceConstructionID FenceConstruction
    {
      get { return _fenceConstruction; }

      set
      {
        _fenceConstruction = value;
        // Changing the construction invalidates the cached framing drawing so the next draw
        // rebuilds it.
        ClearFramingDrawingCache();
      }
    }

    public string FenceMaterial
    {
      get { return _fenceMaterial; }

      set
      {
        _fenceMaterial = value;
        // Every assignment, including from InitializeFromUserPrefs and ConvertClientData, resets
        // both surface heights and colors: the height is the width of the SKDDFNC item matching
        // the material, or 9144 without a price list, and both surfaces become brown, overwriting
        // any earlier color.
        double defaultHeight = 9144;

        IHost iHost = this.Host;
        IPriceList list = iHost.GetIPriceList(false); //At this point we should have the IPriceList if we need it
        if (list != null)
        {
          defaultHeight = SKDDTags.GetItemWidth(list, "SKDDFNC", _fenceMaterial, iHost.ProfileCode, iHost.Translator);
        }

        SetSurfaceHeight(0, defaultHeight);
        SetSurfaceHeight(1, defaultHeight);
        GetSurface(0).SurfaceColor = SysCore.STDCOLOR_BROWN;
        GetSurface(1).SurfaceColor = SysCore.STDCOLOR_BROWN;
      }
    }

    #endregion

    #region Dimensions

    public override bool GetLinearMeasurement( LinearMeasurement mmt, out PointD pt0, out PointD pt1 )
    {
      if( !base.GetLinearMeasurement( mmt, out pt0, out pt1 ) )
        return false;

      // Applies only after the base produced the two points; display flag 3 is switched on for
      // every fence measurement.
      mmt.SetDisplayFlag( 3u, true );

      return true;
    }

    #endregion

    public override void SetDefaults()
    {
      // Resets geometry like the constructor but sets the name unconditionally; construction and
      // material keep their current values.
      Construct();
      Name = "FW";
    }


    /// <summary>
    /// Method for Properties to determine validity of on, for the specific instance of this Class.
    /// </summary>
    /// <param name="prop">Property to test.</param>
    /// <returns>True if its valid and false otherwise.</returns>
    public override bool IsValidProperty(Property prop)
    {

      // A null property is never valid.
      if (prop == null)
        return false;

      switch (prop.ID)
      {

        // Wall parameters not applicable to fences.
        case PropID.Height:
        // Returning false here stops these wall properties from reaching the base class check, so
        // they are never offered for a fence.
        case PropID.BaseHeight:
        case PropID.Thickness:
        case PropID.Missing:
        case PropID.ToCeiling:
        case PropID.Bearing:
        case PropID.FootingConstruction:
        case PropID.FootingHeight:
        case PropID.FootingWidth:
        case PropID.RebarSize:
        case PropID.RebarNumber:
        case PropID.JBarType:
        case PropID.Spacing:
        case PropID.WallConstruction:
        case PropID.WallFramingCenters:
        case PropID.WallFramingStuds:
        case PropID.Lining:
        case PropID.WallLiningLayers:
        case PropID.WallLiningBoard:
        case PropID.WallLiningFinish:
        case PropID.WallFramingHeaders:
        case PropID.WallFramingTopPlates:
        case PropID.WallFramingTrimmers:
        case PropID.WallFramingSheathing:
        case PropID.WallArced:
        case PropID.ArcHeight:
        case PropID.ConcreteWallRebarSize:
        case PropID.ConcreteWallRebarVert:
        case PropID.ConcreteWallRebarHorz:
        case PropID.BlockWallSize:
        case PropID.EndBoardFraming:
        case PropID.FoundationSillPlate:
        case PropID.FoundationSillState:
        case PropID.DeductOpening:
          return false;

        case PropID.FENCE_CONSTRUCTION:
        case PropID.FENCE_MATERIAL:

          // Both fence properties are hidden when the host reports no fencing support; material is
          // further limited to SimpleDimensions construction, so with SingleLine the construction
          // shows but the material does not.
          bool valid = !Host.HasFeature(ClientFeature.ClientDoesNotSupportFencing);
          if (valid && prop.ID != PropID.FENCE_CONSTRUCTION)        
          {
            valid = _fenceConstruction == FenceConstructionID.SimpleDimensions;
          }

          return valid;

        case PropID.ShowLabel:
          // Labels are never offered for fences.
          return false;

        default:
          return base.IsValidProperty(prop);
      }
    }

    public override void ElevationDisplay(DisplayParams dp)
    {
      // Elevation view reuses the plan drawing unchanged.
      PlanDisplay(dp);
    }

    #region Display methods

    public override void PlanDisplay(DisplayParams dp)
    {
      // A HIDE selective-view mode skips drawing entirely; otherwise segments are drawn first and
      // the base wall drawing is layered after them.
      if (GetSelectiveViewMode(_piElementType, _piElementClass, dp, false)
      == SelectiveViewMode.HIDE)
        return;

      DrawSegments(dp);
      base.PlanDisplay(dp);
    }

    #endregion

    #region Copy and Save Data

    protected override bool CopyFrom( Base srcObj, Fixup<SktID> fixup, SktIDPath pPath )
    {
      // When the type check fails the base fields have already been copied, yet false is returned.
      if( !base.CopyFrom( srcObj, fixup, pPath ) )
        return false;

      if( !srcObj.IsA( TypeID.Fence ) )
        return false;

      Fence sf = (Fence)srcObj;
      this._fenceConstruction = sf._fenceConstruction;
      this._fenceMaterial = sf._fenceMaterial;
      this._eq = sf._eq;

      return true;
    }

    public override bool ConvertClientData()
    {
      if( !base.ConvertClientData() )
        return false;

      int int_material;
      // Only documents converted before version 125 whose material string parses as an integer are
      // changed: the integer is read as a FRAME_MATERIAL_ID and replaced with its base code
      // through the setter, which also resets heights and colors.
      if( this.Document.ConvertedVersion < 125 //SketchConvertedVersions.SKD_CONVERTED_VERSION_3_0_0_125
        && int.TryParse( this._fenceMaterial, out int_material ) )
      {
        this.FenceMaterial = FramingMaterial.GetBaseCode( (FRAME_MATERIAL_ID)int_material );
      }

      return true;
    }

    public override void ConvertFromPrevLoss()
    {
      base.ConvertFromPrevLoss();
      // After the base conversion, the construction is forced to SingleLine.
      this._fenceConstruction = FenceConstructionID.SingleLine;
    }

    public override bool Read( InStream stream )
    {
      if( !base.Read( stream ) )
        return false;

      // The enum passes through an int because the field is read as an integer, seeded with the
      // current value.
      int iFenceConstruction = (int)this._fenceConstruction;
      stream.ReadField( SketchTag.ATTR_SKT_FN_FENCE_CONSTRUCTION, ref iFenceConstruction );
      this._fenceConstruction = (FenceConstructionID)iFenceConstruction;

      // Material is read after construction, matching the order Write uses.
      stream.ReadField( SketchTag.ATTR_SKT_FN_FENCE_MATERIAL, ref this._fenceMaterial );

      return true;
    }

    /// <summary>
    /// Writes the fence construction and material fields.
    /// </summary>
    /// <param name="stream"></param>
    [SktSketchSchemaSimpleType( TAG = "ATTR_SKT_FN_FENCE_CONSTRUCTION", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.FenceConstructionID" )]
    public override void Write( OutStream stream )
    {
      base.Write( stream );

      // Both fence fields follow the base data in the same order Read expects, each written with
      // the column-entry flag off.
      const bool writeColumnEntry = false;
      stream.WriteField( SketchTag.ATTR_SKT_FN_FENCE_CONSTRUCTION, (int)this._fenceConstruction, writeColumnEntry );
      stream.WriteField( SketchTag.ATTR_SKT_FN_FENCE_MATERIAL, this._fenceMaterial, writeColumnEntry );
    }

    public override BoundingCube GetBoundingCube( DisplayParams dp )
    {
      // With extended display flag 4 on, the fence contributes an empty bounding cube; otherwise
      // only the center polygon's cube is used.
      if( dp != null && dp.view != null && dp.view.IsExtDisplayFlagOn( 4 ) )
        return BoundingCube.Empty;

      return this.CenterPoly.GetBoundingCube();
    }

    #endregion

    #region Properties

    public override void GetProperties(Properties props)
    {
      base.GetProperties( props );

      // Both fence properties are appended after the base list; IsValidProperty decides which ones
      // apply.
      AddProperty( PropID.FENCE_CONSTRUCTION, props );
      AddProperty( PropID.FENCE_MATERIAL, props );
    }

    public override Result SetProperty( Property prop, ref UpdateType updateFlags, Properties dependentProps )
    {
      Result result = new Result();

      switch (prop.ID)
      {
        case PropID.FENCE_CONSTRUCTION:
          // The value is cast straight to FenceConstructionID, so callers must supply that enum.
          this.FenceConstruction = (FenceConstructionID)prop.Value;
          break;

        case PropID.FENCE_MATERIAL:
          // The value must be an SKDDItem; only its PersistName is stored, and openings are
          // refreshed because the setter changes surface heights.
          this.FenceMaterial = ((SKDDItem)prop.Value).PersistName;
          this.UpdateOpenings();
          break;

        default:
          result = base.SetProperty(prop, ref updateFlags, dependentProps);
          break;
      }

      // These four update flags are added for every property, including those the base handles and
      // those whose result reports failure.
      updateFlags = updateFlags | UpdateType.UpdateStencilOnlyIfNeeded;
      updateFlags = updateFlags | UpdateType.Image;
      updateFlags = updateFlags | UpdateType.UpdateBoundingCube;
      updateFlags = updateFlags | UpdateType.UpdateView;

      return result;

    }

    public override bool GetProperty(PropID id, Property prop)
    {
      // A roof or reference-object edge returns false for every id, base properties included.
      if (IsRoof() || IsRefObjEdge())
        return false;

      switch (id)
      {
        case PropID.FENCE_CONSTRUCTION:
          prop.Value = this._fenceConstruction;
          // Only two constructions are offered, each labelled with its enum's resource string.
          prop.AddOption(FenceConstructionID.SingleLine, RC.GetStr(SketchResIDAttribute.GetSketchResID(FenceConstructionID.SingleLine)));
          prop.AddOption(FenceConstructionID.SimpleDimensions, RC.GetStr(SketchResIDAttribute.GetSketchResID(FenceConstructionID.SimpleDimensions)));
          break;

        case PropID.FENCE_MATERIAL:
          // Options come from the SKDDFNC product list, passing the current material so it can be
          // matched.
          prop.LoadFromSKDDItems( this.Host, /*Product*/"SKDDFNC", this._fenceMaterial, (long)this.ID, this.Name, this.GetLevel() );
          break;

        case PropID.WallHeight:
          base.GetProperty( id, prop );
          // The base value is kept but shown under the fence height name.
          prop.UIName = RS.SKPROPDEF_FENCE_HEIGHT; //do NOT use RC.
          break;

        default:
          return base.GetProperty(id, prop);
      }

      return true;
    }

    #endregion

    public override void InitializeFromUserPrefs( Document pDoc, bool limitPrefsForImport = false )
    {
      // Without host defaults nothing changes; construction is set before material, and the
      // material setter resets heights.
      IFenceConstrOpts opts = pDoc.Host.GetFenceConstructionDefaults();
      if ( opts != null )
      {
        this.FenceConstruction = opts.FenceConstruction;
        this.FenceMaterial = opts.FencingType;
      }
    }

    public override int GetSurfaceTextureID( int side )
    {
      // Both sides use texture 124 whatever side is asked for.
      return 124;
    }

    public void InitializeFromOpts( IFenceConstrOpts opts )
    {
      // Same as InitializeFromUserPrefs but with no null check, so opts must not be null.
      this.FenceConstruction = opts.FenceConstruction;
      this.FenceMaterial = opts.FencingType;
    }
  }
}
