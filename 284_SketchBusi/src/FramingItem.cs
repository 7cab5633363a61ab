/*
 * Describes framing pieces as material items laid along a center line with an up vector, precut
 * options and an owner. Subclasses replace the length with a stored value or the width with an
 * explicit one. A comparer orders points by their XY distance from a start point. Static tables
 * give floor and beam framing-center entries in metric and standard values, read through the
 * FRMC_/FRMBC_ functions, which place each match in a static field before returning one of its
 * members. For quad-tree placement, each piece exposes a square around the start of its center
 * line.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Sketch.Data;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;				// PointD, RectD
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
 
namespace Sketch.Busi
  {
  //------------------------------------------------------------------------------

  [Serializable]
  public class FFCNew
  {
    public FramingCenterID id;
    public String uiName;
    public double sku;

    /// <summary>
    /// Holds a floor framing-center enum ID, its UI resource name and the numeric value from the
    /// tables in FramingItem.
    /// </summary>
    public FFCNew( FramingCenterID i, String u, double s )
    {
      id = i;
      uiName = u;
      sku = s;
    }
  };

  [Serializable]
  public class BEAM_FFCNew
  {
    public FramingCenterBeamID id;
    public String uiName;
    public double sku;

    /// <summary>
    /// Beam counterpart of FFCNew, keyed by FramingCenterBeamID.
    /// </summary>
    public BEAM_FFCNew( FramingCenterBeamID i, String u, double s )
    {
      id = i;
      uiName = u;
      sku = s;
    }
  };

  //------------------------------------------------------------------------------

  /// <summary>
  /// Subclass of FramingItem with its own polygon and length. 
  /// </summary>
  [Serializable]
  public class PolyFramingItem : FramingItem
  {
    public Polygon Polygon;
    public double Length;

    public PolyFramingItem()
    {
      // Length is not derived from Polygon; GetLength returns whatever the caller stored in
      // Length.
      Polygon = new Polygon();
    }

    public override double GetLength()
    {
      return this.Length;
    }
  }

  [Serializable]
  public class VarWidthFramingItem : FramingItem
  {
    // Indicates that we want to use the dimension specified in the subclass
    public bool DontUseMaterialWidth;
    public double Width;

    public VarWidthFramingItem()
    {
      // Defaults to true, so Width (initially 0) is used until the flag is cleared.
      DontUseMaterialWidth = true;
    }

    public override double GetActualWidth()
    {
      // Clearing the flag falls back to the material width, or -1 when there is no material.
      if (!this.DontUseMaterialWidth)
        return base.GetActualWidth();
      else
        return this.Width;
    }
  }

  //------------------------------------------------------------------------------

  /// <summary>
  /// Compares a pair of points based on their distance
  /// from the specified start point.
  /// </summary>
  [Serializable]
  public class FramingPointComparerNew : System.Collections.IComparer
  {
    public PointD _startPt;

    public FramingPointComparerNew( PointD startPt )
    {
      _startPt = startPt;
    }

    /// <summary>
    /// Both arguments must be PointD or the casts throw. The distance difference is truncated to
    /// int, but fractions strictly between -1 and 1 are pushed to ±1, so only an exact tie returns
    /// 0: distances 10.4 and 10.1 give 0.3, returned as 1, while 12.7 and 10.0 give 2.
    /// </summary>
    public virtual int Compare( Object obj0, Object obj1 )
    {
      PointD pt0 = (PointD)obj0;
      PointD pt1 = (PointD)obj1;

      LineSeg l0 = new LineSeg( this._startPt, pt0 );
      LineSeg l1 = new LineSeg( this._startPt, pt1 );

      double dif = l0.GetLengthXY() - l1.GetLengthXY();

      // If the results are really, really close to 0, it's probably safer to "round" it to not 
      // have an impact on the main comparer's decision of equality
      if( dif > -1.0 && dif < 0.0 )
      {
        dif = -1.0;
      }
      else if( dif < 1.0 && dif > 0.0 )
      {
        dif = 1.0;
      }

      return ((int)dif);
    }
  }


  /// <summary>
  /// Represents a piece of lumber in the posn it will be drawn.
  /// </summary>
  [Serializable]
  public class FramingItem : IQuadTreeItem, IDumpableObject
  {
    /// <summary> FRMC_floor framing </summary>
    public const int NUM_FFCS = 10;
    /// <summary> 7 FramingCenter sizes </summary>
    public const int NUM_BFCS = 7;
    /// <summary> internal, max allowed material length to check for incorrect data </summary>
    public const int MAX_MAT_LENGTH = 40; //ft

    public SKDDItem Material;
    public LineSeg CenterLine;
    public PointD UpVector;
    public SktID ObjectID; // The ID of the object that this piece is associated
    public JoistID joistID;
    public bool Allow8Precut; //we need to know if we can use 8' lengths for a piece
    public bool Allow9Precut;
    public bool Allow10Precut;
    public double MaxLength;
    public bool TurnedSideways;
    public bool draw;
    public static FFCNew _ffc;
    public static BEAM_FFCNew _beamFFC;
    public double UserSpecifiedLength; //in Roof sometimes we want to scale this length
    /// <summary>
    /// ctor
    /// </summary>
    public FramingItem()
    {
      // Starts with no material or owner, all precuts off, MaxLength at MAX_MAT_LENGTH (40) and
      // drawing on.
      Material = null;
      ObjectID = (SktID)0;
      joistID = JoistID.None;
      this.Allow8Precut = false;			// Material component of precut
      this.Allow9Precut = false;			// Material component of precut
      this.Allow10Precut = false;			// Material component of precut
      this.MaxLength = FramingItem.MAX_MAT_LENGTH;
      this.draw = true;
      this.UserSpecifiedLength = 0;
      TurnedSideways = false;

      CenterLine = LineSeg.Empty;
    }

    public FramingItem( FramingItem item )
    {
      Material = item.Material;
      ObjectID = item.ObjectID;
      joistID = item.joistID;
      this.Allow8Precut = item.Allow8Precut;			// Material component of precut
      this.Allow9Precut = item.Allow9Precut;			// Material component of precut
      this.Allow10Precut = item.Allow10Precut;			// Material component of precut
      this.MaxLength = item.MaxLength;
      draw = item.draw;
      UserSpecifiedLength = item.UserSpecifiedLength;
      TurnedSideways = item.TurnedSideways;

      // Material and options are copied, but the center line is reset and UpVector and OwnerID
      // stay default, so the caller must place the copy.
      CenterLine = LineSeg.Empty;
    }

    public FramingItem CopyBasicData()
    {
      // Copies geometry and identity only; precut flags, MaxLength, draw, UserSpecifiedLength and
      // TurnedSideways take the constructor defaults.
      FramingItem f = new FramingItem();

      f.Material = this.Material;
      f.CenterLine = this.CenterLine;
      f.UpVector = this.UpVector;
      f.ObjectID = this.ObjectID;
      f.joistID = this.joistID;
      f.OwnerID = this.OwnerID;
      return f;
    }

    public double GetActualDepth()
    {
      // -1 signals that no material is set.
      if( null != this.Material )
        return this.Material.Depth;

      return -1;
    }

    public virtual double GetActualWidth()
    {
      if( null != this.Material )
        return this.Material.Width;

      return -1;
    }

    public bool GetAddLength()
    {
      // False whenever no material is set.
      return this.Material != null && this.Material.AddLength;
    }

    public virtual double GetLength()
    {
      // Full center-line length; PolyFramingItem overrides it with its stored Length.
      return this.CenterLine.GetLength();
    }

    /************IMPORTANT!!!!*********/
    // when adding or removing id, need to update global themes

    private static readonly List<BEAM_FFCNew> _gblBeamFFC1Metric = new List<BEAM_FFCNew>(new BEAM_FFCNew[] {
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_EIGHT, "FBC_EIGHT", SktMath.RoundDoubleToInt( 12000 )),
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_TEN, "FBC_TEN", SktMath.RoundDoubleToInt( 15000 )),
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_TWELVE, "FBC_TWELVE", SktMath.RoundDoubleToInt( 18000 )), 
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_FOURTEEN, "FBC_FOURTEEN", SktMath.RoundDoubleToInt( 21000 )), 
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_SIXTEEN, "FBC_SIXTEEN", SktMath.RoundDoubleToInt( 24000 )), 
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_EIGHTEEN, "FBC_EIGHTEEN", SktMath.RoundDoubleToInt( 27000 )), 
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_TWENTY, "FBC_TWENTY", SktMath.RoundDoubleToInt( 30000 )) }); 

    /// <summary>
    /// The standard table lists the same IDs in the same order as the metric one, so one index
    /// selects matching entries in both.
    /// </summary>
    private static readonly List<BEAM_FFCNew> _gblBeamFFC1Std = new List<BEAM_FFCNew>(new BEAM_FFCNew[] {
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_EIGHT, "FBC_EIGHT", SktMath.RoundDoubleToInt( 12192 )),
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_TEN, "FBC_TEN", SktMath.RoundDoubleToInt( 15240 )),
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_TWELVE, "FBC_TWELVE", SktMath.RoundDoubleToInt( 18288 )), 
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_FOURTEEN, "FBC_FOURTEEN", SktMath.RoundDoubleToInt( 21336 )), 
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_SIXTEEN, "FBC_SIXTEEN", SktMath.RoundDoubleToInt( 24384 )), 
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_EIGHTEEN, "FBC_EIGHTEEN", SktMath.RoundDoubleToInt( 27432 )), 
      new BEAM_FFCNew(FramingCenterBeamID.FRMBC_TWENTY, "FBC_TWENTY", SktMath.RoundDoubleToInt( 30480 )) }); 

    /// <summary>
    /// Entry order, not spacing order, defines the index: index 0 is FRMC_TWELVE and index 6 is
    /// FRMC_FOUR.
    /// </summary>
    private static readonly List<FFCNew> _gblFFCMetric = new List<FFCNew>(new FFCNew[] {
      new FFCNew(FramingCenterID.FRMC_TWELVE, "FFC_TWELVE", SktMath.RoundDoubleToInt( 1500 )),
      new FFCNew(FramingCenterID.FRMC_SIXTEEN, "FFC_SIXTEEN", SktMath.RoundDoubleToInt( 2000 )),
      new FFCNew(FramingCenterID.FRMC_NINETEEN_TWO, "FFC_NINETEEN_TWO", SktMath.RoundDoubleToInt( 2400 )),
      new FFCNew(FramingCenterID.FRMC_TWENTIFOUR, "FFC_TWENTIFOUR", SktMath.RoundDoubleToInt( 3000 )), 
      new FFCNew(FramingCenterID.FRMC_THIRTY_SIX, "FFC_THIRTY_SIX", SktMath.RoundDoubleToInt( 4500 )), 
      new FFCNew(FramingCenterID.FRMC_FOURTY_EIGHT, "FFC_FOURTY_EIGHT", SktMath.RoundDoubleToInt( 6000 )), 
      new FFCNew(FramingCenterID.FRMC_FOUR, "FFC_FOUR", SktMath.RoundDoubleToInt( 500 )), 
      new FFCNew(FramingCenterID.FRMC_SIX, "FFC_SIX", SktMath.RoundDoubleToInt( 750 )), 
      new FFCNew(FramingCenterID.FRMC_EIGHT, "FFC_EIGHT", SktMath.RoundDoubleToInt( 1000 )), 
      new FFCNew(FramingCenterID.FRMC_TEN, "FFC_TEN", SktMath.RoundDoubleToInt( 1250 )) });

    private static readonly List<FFCNew> _gblFFCStd = new List<FFCNew>(new FFCNew[] {
          new FFCNew(FramingCenterID.FRMC_TWELVE, "FFC_TWELVE", SktMath.RoundDoubleToInt( 1524 )),
          new FFCNew(FramingCenterID.FRMC_SIXTEEN, "FFC_SIXTEEN", SktMath.RoundDoubleToInt( 2032 )),
          new FFCNew(FramingCenterID.FRMC_NINETEEN_TWO, "FFC_NINETEEN_TWO", SktMath.RoundDoubleToInt( 2438.4 )),
          new FFCNew(FramingCenterID.FRMC_TWENTIFOUR, "FFC_TWENTIFOUR", SktMath.RoundDoubleToInt( 3048 )), 
          new FFCNew(FramingCenterID.FRMC_THIRTY_SIX, "FFC_THIRTY_SIX", SktMath.RoundDoubleToInt( 4572 )), 
          new FFCNew(FramingCenterID.FRMC_FOURTY_EIGHT, "FFC_FOURTY_EIGHT", SktMath.RoundDoubleToInt( 6096 )), 
          new FFCNew(FramingCenterID.FRMC_FOUR, "FFC_FOUR", SktMath.RoundDoubleToInt( 508 )), 
          new FFCNew(FramingCenterID.FRMC_SIX, "FFC_SIX", SktMath.RoundDoubleToInt( 762 )), 
          new FFCNew(FramingCenterID.FRMC_EIGHT, "FFC_EIGHT", SktMath.RoundDoubleToInt( 1016 )), 
          new FFCNew(FramingCenterID.FRMC_TEN, "FFC_TEN", SktMath.RoundDoubleToInt( 1270 ))}); 

    // BEAMS
    private static bool InternalGetBeamFramingCenters( int id, 
                                     ref BEAM_FFCNew beamFFC, 
                                     bool isIDIndex, 
                                     bool isMetric )
    {
      // With isIDIndex the id is a table position; otherwise it is matched against each entry's
      // enum value. No match returns false and leaves the ref argument unchanged.
      for( int i = 0; i < NUM_BFCS; i++ )
      {
        if( isIDIndex )
        {
          if( i == id )
          {
            beamFFC = isMetric ? _gblBeamFFC1Metric[i] : _gblBeamFFC1Std[i];
            return true;
          }
        }
        else
        {
          List<BEAM_FFCNew> gbl_FFC = isMetric ? _gblBeamFFC1Metric : _gblBeamFFC1Std;

          if( (int)gbl_FFC[i].id == id )
          {
            beamFFC = gbl_FFC[i];
            return true;
          }
        }
      }
      return false;
    }

    // FLOOR
    private static bool InternalGetFloorFramingCenters( int id, 
                                     ref FFCNew ffc, 
                                     bool isIDIndex, 
                                     bool isMetric )
    {
      for( int i = 0; i < NUM_FFCS; i++ )
      {
        if( isIDIndex )
        {
          if( i == id )
          {
            ffc = isMetric ? _gblFFCMetric[i] : _gblFFCStd[i];
            return true;
          }
        }
        else
        {
          List<FFCNew> gbl_FFC = isMetric ? _gblFFCMetric : _gblFFCStd;

          if( (int)gbl_FFC[i].id == id )
          {
            ffc = gbl_FFC[i];
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// FLOOR (FRMC)
    /// </summary>
    /// <returns></returns>
    public static int FRMC_GetCount()
    {
      return NUM_FFCS;
    }

    /// <summary>
    /// FLOOR (FRMC)
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isMetric"></param>
    /// <returns></returns>
    public static FramingCenterID FRMC_GetID( int index, bool isMetric )
    {
      // The match is written into the static _ffc, which then holds the last entry looked up;
      // indexes outside 0–9 give -1.
      if( InternalGetFloorFramingCenters( index, ref _ffc, true, isMetric ) )
        return _ffc.id;

      return (FramingCenterID) (-1);
    }

    /// <summary>
    /// FLOOR (FRMC)
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isMetric"></param>
    /// <returns></returns>
    public static String FRMC_GetSketchResID( FramingCenterID id, bool isMetric )
    {
      // Called with isIDIndex true, so the enum's numeric value is used as a table position rather
      // than compared with the entries' ids.
      if( InternalGetFloorFramingCenters( (int)id, ref _ffc, true, isMetric ) )
        return _ffc.uiName;

      return null;
    }

    /// <summary>
    /// FLOOR (FRMC)
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isMetric"></param>
    /// <returns></returns>
    public static double FRMC_GetInSKU( FramingCenterID id, bool isMetric )
    {
      if( InternalGetFloorFramingCenters( (int)id, ref _ffc, true, isMetric ) )
        return _ffc.sku;

      // -1 when the numeric value is not a valid table position.
      return -1;
    }

    /// <summary>
    /// BEAM (FBC)
    /// </summary>
    /// <returns></returns>
    public static int FRMBC_GetCount()
    {
      return NUM_BFCS;
    }

    /// <summary>
    /// BEAM (FBC)
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isMetric"></param>
    /// <returns></returns>
    public static FramingCenterBeamID FRMBC_GetID( int index, bool isMetric )
    {
      // Beam lookups write into the static _beamFFC; indexes outside 0–6 give -1.
      if( InternalGetBeamFramingCenters( index, ref _beamFFC, true, isMetric ) )
        return _beamFFC.id;

      return (FramingCenterBeamID) (-1);
    }

    /// <summary>
    /// BEAM (FBC) - used for towers of joists
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isMetric"></param>
    /// <returns></returns>
    public static String FRMBC_GetClientResID( FramingCenterBeamID id, bool isMetric )
    {
      // Also uses the numeric enum value as a table position, returning null when it is out of
      // range.
      if( InternalGetBeamFramingCenters( (int)id, ref _beamFFC, true, isMetric ) )
        return _beamFFC.uiName;

      return null;
    }

    /// <summary>
    /// BEAM (FBC)
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isMetric"></param>
    /// <returns></returns>
    public static double FRMBC_GetInSKU( FramingCenterBeamID id, bool isMetric )
    {
      if( InternalGetBeamFramingCenters( (int)id, ref _beamFFC, true, isMetric ) )
        return _beamFFC.sku;

      // -1 when the numeric value is not a valid table position.
      return -1;
    }

    public string DumpPoints()
    {
      // Dumps only the center line's points.
      return this.CenterLine.DumpPoints();
    }

    //owner ID can be a sketchID for an actual object like a wall or a custom ID from another class
    public SktID OwnerID { get; set; }
    #region IQuadTreeItem Members

    public SketchRect QuadTreeRectangle
    {
      get
      {
        // The square's side is the material width (1524 without material) plus 127, centered on
        // the line's start point only: a width of 38 gives a side of 165 reaching 82.5 from P0 in
        // each direction.
        double allowance = ( null == this.Material ) ? 1524 : this.Material.Width;
        allowance += 127;
        double centerAllowancePoint = allowance * .5;
        double x = this.CenterLine.P0.X - centerAllowancePoint;
        double y = this.CenterLine.P0.Y - centerAllowancePoint;
        return new SketchRect( x, y, allowance, allowance );
      }
    }

    #endregion
  }
}
