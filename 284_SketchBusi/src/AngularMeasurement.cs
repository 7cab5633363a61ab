/*
 * Measures the angle between two direction vectors taken from two measurable objects, and draws it
 * as a one-decimal label with a small "o" degree mark near their shared center. Update asks each
 * object for its center and vector through GetAngularMeasurement, applies the negation flags and
 * the optional center override, and stores the angle. ComputeDetails then places the label and
 * caches its bounding cube, but only when the state is dirty or the view scale has changed.
 * Display, GetBoundingCube and Select all read that cached layout, while GetValue and
 * GetBoundingCube call Update first.
 */
using System;
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
  [Serializable]
  public class AngularMeasurement : Measurement
  {
    /// <summary>
    /// FLAG_IN0 and FLAG_IN1 are set as an exclusive pair by ComputeDetails and choose the text
    /// justification in Display, while SELECTED and HIGHLIGHT only choose colors and boldness.
    /// </summary>
    const uint FLAG_SELECTED  = 1;
    const uint FLAG_HIGHLIGHT = 2;
    const uint FLAG_IN0       = 64;
    const uint FLAG_IN1       = 128;

    IMeasurable _pObj1;
    MSR_TYPE    _id1;

    PointD  _centerPt;
    PointD  _pt;
    PointD  _vec0, _vec1;

    bool    _negate0, _negate1;
    double  _angle;

    /// <summary>
    /// Stays Empty until ComputeDetails runs with a DisplayParams, so Select finds nothing before
    /// the first layout.
    /// </summary>
    BoundingCube  _bc = BoundingCube.Empty;

    //-1 for not exist
    int _centerID = -1;

    /// <summary>
    /// The first object and id go to the base fields _pObj and _id, and the vectors, center and
    /// angle keep their defaults until Update succeeds.
    /// </summary>
    public AngularMeasurement( IMeasurable pObj0, IMeasurable pObj1, MSR_TYPE id0, MSR_TYPE id1 ):
      base(pObj0, id0)
    {
      _pObj1          = pObj1;
      _id1            = id1;

      _angle        = 0.0;
    
      _negate0      = false;
      _negate1      = false;

      _centerID   = -1;
    }

    public override Measurement CreateCopy()
    {
      AngularMeasurement other = new AngularMeasurement( _pObj, _pObj1, _id, _id1 );
      other.CopyFrom( this );
      return other;
    }

    public override void CopyFrom(Measurement source)
    {
      base.CopyFrom(source);

      // A source of another Measurement type makes this cast throw an InvalidCastException.
      AngularMeasurement src = (AngularMeasurement)source;

      _pObj1    = src._pObj1;
      _id1    = src._id1;

      _centerPt   = src._centerPt;

      _pt = src._pt;
      _vec0 = src._vec0;
      _vec1 = src._vec1;
      _negate0 = src._negate0;
      _negate1 = src._negate1;
      _angle = src._angle;
      _bc = src._bc;

      _centerID   = src._centerID;

      // Forces the next ComputeDetails to lay out the label again, even if the copied scale would
      // have allowed it to skip.
      dirty = true;
    }

    public override void Transform( Sketch.Sys.Transform transform )
    {
      // The two-argument overload has an empty body, so the only effect here is marking the label
      // layout for recomputation.
      Transform( transform, null );
      dirty = true;
    }

    public override void Transform(Sketch.Sys.Transform transform, Measurement pSrc)
    {
    }

    // negate the vector( using _pObj for vec0, _pObj1 for vec1 )
    public void NegateVector( uint idx )
    {
      // Any index other than 0 or 1 is ignored but still marks the state dirty, and only the
      // constructor or CopyFrom set these flags back to false.
      switch( idx )
      {
      case 0:
        _negate0 = true;
        break;
      case 1:
        _negate1 = true;
        break;
      }

      dirty = true;
    }

    // the center is inersecting the two line segments given as id0 and id1.
    // we need to know their intersecting center
    public void SetCenter( int id )
    {
      // Update casts this id to MSR_TYPE and asks _pObj for that center, and -1 keeps the center
      // chosen from the vectors.
      _centerID = id;
      dirty = true;
    }

    public override SKT_MSR_TYPE GetMsrType()
    {
      return SKT_MSR_TYPE.MMT_ANGULAR;
    }

    void ComputeDetails( DisplayParams dp )
    {
      bool    scaleChanged;
      double  scale = dp.engine.GetScale( out scaleChanged );

      // Update sets dirty on every successful refresh, so callers that run Update before this
      // always get a fresh layout.
      if( !dirty && !scaleChanged && _lastScale.EQ( scale ) ) { return; }

      _lastScale = scale;
      dirty = false;

      double  w, h;
      // The label is measured with the same "f1" format that Display draws, for example 37.46
      // becomes "37.5".
      string  str = _angle.ToString("f1");
      dp.engine.GetTextSize( str, out w, out h );

      // The sign of the vector sum's X picks the label side: vec0 (1,0) plus vec1 (0,1) gives
      // (1,1), which sets IN0 and left-justifies the text.
      PointD  dir = _vec0 + _vec1;

      if( dir.X < 0.0 )
      {
        SktMath.SetFlag( ref _flags, FLAG_IN1 );
        SktMath.ClearFlag( ref _flags, FLAG_IN0 );
      }
      else
      {
        SktMath.SetFlag( ref _flags, FLAG_IN0 );
        SktMath.ClearFlag( ref _flags, FLAG_IN1 );
      }

      // The sum is not normalized, so the offset is one sixth of an inch in world units times its
      // length, for example 16 pixels at 96 pixels per inch.
      dir *= dp.view.UnProject1D( (int)dp.view.PixelsPerInchX / 6 );
      _pt = _centerPt + dir;

      if( dir.Y > 0.0 )
      {
        _pt = new PointD( _pt.X, _pt.Y + h / 2.0, _pt.Z );
      }

      // The box spans w and h on each side of _pt, so it covers the text whether it is left- or
      // right-justified.
      PointD  max = new PointD( _pt.X + w, _pt.Y + h, _pt.Z );
      PointD  min = new PointD( _pt.X - w, _pt.Y - h, _pt.Z );
      _bc = new BoundingCube( max, min );
    }

    public override void Display( DisplayParams dp )
    {
      //if the angle is 0 or 180, we don't display it.
      if( ((_angle).GE(180.0)) || ((_angle).EQ0()) ) { return; }

      ComputeDetails( dp );

      RenderFontStyle  style = 0;

      DrawProps   props = new DrawProps();

      if( SktMath.IsFlagOn( _flags, FLAG_SELECTED ) )
      {
        props.LineColor = SysCore.MakeArgb( 0, 0, 224 );
        props.FillColor = SysCore.MakeArgb( 0, 0, 224 );
        style |= RenderFontStyle.BOLD;
      }
      else
      {
        props.LineColor = SysCore.MakeArgb( 96, 96, 96 );
        props.FillColor = SysCore.MakeArgb( 96, 96, 96 );
      }

      // Highlight is checked after selection, so red overrides the selected blue.
      if( SktMath.IsFlagOn( _flags, FLAG_HIGHLIGHT ) )
      {
        props.LineColor = SysCore.STDCOLOR_RED;
        props.FillColor = SysCore.STDCOLOR_RED;
        style |= RenderFontStyle.BOLD;
      }

      props.SetProps( dp.engine );

      //we will draw the text in the middle
      string fontName = "Arial";
      dp.engine.SetFont( fontName, dp.view.GetFontPoints( SKT_FONT_SIZE.SKT_NORMAL_FONT, false ), style, 0.0 );

      double       w, h;

      SK_TEXT_JUSTIFY justify;

      if( SktMath.IsFlagOn( _flags, FLAG_IN0 ) )
      {
        justify = SK_TEXT_JUSTIFY.SK_TEXT_LEFT;
      }
      else
      {
        justify = SK_TEXT_JUSTIFY.SK_TEXT_RIGHT;
      }

      System.String str = _angle.ToString("f1");
      dp.engine.Text( str, _pt, out w, out h,justify );

      //now, we will draw the roundsign (which is 'o' in Arial, Tiny font)
      dp.engine.SetFont( fontName, dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_TINY_FONT, false), 0, 0.0 );

      PointD  tmp = _pt;

      // When left-justified, w still holds the width of the angle text, so the mark follows the
      // number. When right-justified, the text ends at _pt, and shifting by the mark's own
      // tiny-font width puts the mark just past it.
      if( justify != SK_TEXT_JUSTIFY.SK_TEXT_LEFT )
      {
        str = "o";
        dp.engine.GetTextSize(str, out w, out h);
      }

      tmp = new PointD( tmp.X + w, tmp.Y, tmp.Z );

      str = "o";
      dp.engine.Text( str, tmp, out w, out h, justify );
    }

    public override bool PrepareForDraw( DisplayParams dp )
    {
      return true;    //always dirty
    }

    public override bool PrepareForDraw(DisplayParams dp, List<Measurement> tempList, List<Measurement> completeList)
    {
      return false;
    }

    public override Polygon GetTextBounds( DisplayParams pDP )
    {
      return null;
    }

    public override BoundingCube GetBoundingCube()
    {
      return GetBoundingCube(null);
    }

    public override BoundingCube GetBoundingCube( DisplayParams dp )
    {
      return GetBoundingCube( dp, false, false );
    }

    public override BoundingCube GetBoundingCube(DisplayParams dp, bool skipUpdates, bool textOnly)
    {
      if(!skipUpdates) { Update(); }

      BoundingCube bc = BoundingCube.Empty;

      // Angles above 180 return an empty cube, so Select returns false for them.
      if( SktMath.DoubleGT( _angle, 180.0 ) ) { return bc; }

      // With a null dp, as from the parameterless overload, the last cached _bc is returned
      // without a new layout.
      if(dp != null && !skipUpdates)    { ComputeDetails( dp ); }

      return _bc;
    }

    public override bool Select( DisplayParams dp, PointD point, out bool selected3d)
    {
      selected3d = false;
      BoundingCube bc = GetBoundingCube();
      if(bc.IsEmpty()) { return false; }

      //we don't need hit-tolerance xy, since it contains the text
      if(bc.IsPtInsideXY(point,1e-6)) { return true; }
      else                              { return false; }
    }

    public override bool IsDuplicate(Measurement other, out bool deleteMe)
    {
      deleteMe = false;   return false;
    }

    public override bool Coalesce(Measurement other, out bool possible)
    {
      possible = false;   return false;
    }

    ///////////////////////////////////////////////////////////////////////
    // Private methodss

    void Update()
    {
      PointD  center0, center1;

      //Determine if we are actually updated before doing any work
      if( _pObj != null && _pObj1 != null && !IsStatic() &&
          _pObj.GetAngularMeasurement( _id, out center0, out _vec0 ) &&
          _pObj1.GetAngularMeasurement( _id1, out center1, out _vec1 ) )
      {
        dirty = true;

        _centerPt = center0;

        //we have to handle the case when negation is applied
        if( _negate0 )
        {
          _vec0 = -_vec0;
          // Negating the first vector also switches the center to the one reported by the second
          // object.
          _centerPt = center1;
        }

        if( _negate1 )
        {
          _vec1 = -_vec1;
        }

        //finally, if the flag to detect the center is used and requested,
        //then we need to update the center

        if(_centerID != -1)
        {
          PointD  unusedVec;
          // This overrides whichever center was chosen above.
          _pObj.GetAngularMeasurement((MSR_TYPE)_centerID, out _centerPt, out unusedVec);
        }

        double  deg0, deg1;

        deg0 = _vec0.Angle;
        deg1 = _vec1.Angle;

        // Display and GetBoundingCube compare this value against 180, so it is treated as degrees.
        // Negative differences such as 30 − 90 = −60 are passed to Angle.KeepInRange, and its
        // result is what gets stored.
        _angle = deg0 - deg1;

        _angle = Angle.KeepInRange( _angle, false );
      }
    }

    public override double GetValue( bool threeD )
    {
      // The value is refreshed from the objects on every call, and a successful refresh also marks
      // the label layout dirty.
      Update();

      return _angle;
    }
  }
}
