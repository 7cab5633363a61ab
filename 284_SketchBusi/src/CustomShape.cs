/*
 * Holds a polygon shape that can be tied to a roof face through a face ID. It draws itself in plan
 * view, answers selection with a bounding-box test, and saves its polygon, face ID and two flags
 * to a stream. It also reports perimeter and area takeoff variables. PlanDisplay drives drawing
 * through three virtual hooks, CanDisplay, GetPlanDisplayPoly and GetViewLayerInfo, so subclasses
 * can filter, project or re-layer the shape without rewriting the drawing code. In
 * image-inspection mode, drawing switches to line caches held by the level. One static
 * variable-definition list is shared by every instance and guarded by a lock.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Threading;
using Sketch;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
#endregion


namespace Sketch.Busi
{
   /// <summary>
   /// Serializable shape object that adds a polygon, an optional roof face link and display flags
   /// to Dimensioned.
   /// </summary>
   [Serializable]
   public class CustomShape :
      Dimensioned
   {
      /// <summary>
      /// Created empty in Construct and replaced or refilled by CopyFrom, Read and subclasses, so
      /// the Poly getter never returns null after construction.
      /// </summary>
      private Polygon _poly;
      /// <summary>
      /// Face of the parent roof wire frame this shape lies on; SktFaceID.None until set, and
      /// GetParentPoly only follows it when it is valid.
      /// </summary>
      private SktFaceID _faceID;
      /// <summary>
      /// Starts true; when false PlanDisplay draws the outline in red regardless of outline or
      /// annotation state.
      /// </summary>
      private bool _isValid;
      private bool _isAnnotation;
      /// <summary>
      /// Not persisted or copied; when true PlanDisplay skips the image-inspection shortcut and
      /// draws the polygon and its vertex dots directly.
      /// </summary>
      private bool _displayVertices;

      /// <summary>
      /// Per-instance value taken from the highlight draw property at construction; used as the
      /// outline colour for annotation shapes in plan, inspection and camera drawing.
      /// </summary>
      protected readonly int ANNOTATION_LINE_COLOR = Sys.DrawProps.GetDrawProp( DrawingProps.HIGHLIGHT ).LineColor;

      /// <summary>
      /// Index into the polygon; -1 means none, and PlanDisplay ignores any value outside
      /// 0..Count-1, so a stale index after the polygon shrinks is harmless.
      /// </summary>
      private int _highlightedVertex;
      /// <summary>
      /// Radius of the filled dot drawn on every vertex in PlanDisplay; the highlighted vertex uses
      /// a larger dot of 10.
      /// </summary>
      public const int HIGHLIGHT_VERT_RADIUS = 5;


      /// <summary>
      /// Builds the inherited type-ID list first and then appends this type, so IsA checks on the
      /// resulting set match both ancestors and this class.
      /// </summary>
      protected static
         void
      AddToTypeIDs( TypeIDs typeIDs )
      {
         Dimensioned.AddToTypeIDs( typeIDs );

         typeIDs.Add( TypeID.CustomShape );
      }


      /// <summary>
      /// Runs once through the static _typeIDs initializer, which the short constructor passes to
      /// the full one.
      /// </summary>
      private static TypeIDs InitTypeIDs()
      {
         TypeIDs typeIDs = new TypeIDs();

         AddToTypeIDs( typeIDs );

         return typeIDs;
      }


      public
         CustomShape( ObjectsContainer     container,
                      SktID    objID )
         : this( container, TypeID.CustomShape, objID, _typeIDs )
      {
      }


      //=====================================================================
      /// <summary>
      /// Basic constructor.
      /// </summary>
      /// <param name="container"></param>
      /// <param name="objID">The object id.</param>
      public
      CustomShape( ObjectsContainer container,
                   TypeID typeID,
                   SktID objID,
                   TypeIDs typeIDs )
      : base( container, typeID, objID, typeIDs )
      {
         // Construct runs after the base constructor, so base code sees these fields only at their
         // default values.
         Construct();
      }


      //===================================================================
      private
         void
      Construct()
      {
         _poly = new Polygon();
         _faceID = SktFaceID.None;
         _highlightedVertex = -1;
         _displayVertices = false;
         _isValid = true;
      }


      public Polygon  Poly
      {
         get
         {
            return _poly;
         }
      }


      public override bool  IsValid
      {
         get
         {
            return _isValid;
         }
         set
         {
            _isValid = value;
         }

      } // IsValid


      public SktFaceID FaceID
      {
         get
         {
            return _faceID;
         }
         set
         {
            _faceID = value;
         }
      }


      public int HighlightedVertex
      {
         get
         {
            return _highlightedVertex;
         }
         set
         {
            _highlightedVertex = value;
         }
      }


      public bool DisplayVertices
      {
         get
         {
            return _displayVertices;
         }
         set
         {
            _displayVertices = value;
         }
      }


      public bool  IsAnnotation
      {
         get
         {
            return _isAnnotation;
         }
         set
         {
            _isAnnotation = value;
         }
      }


      /// <summary>
      /// Bails out early on CanDisplay, on the inspection shortcut, on a HIDE view mode, or on an
      /// empty polygon. Otherwise it draws the outline, then a dot on every vertex, then the
      /// highlighted vertex, and finally the base display.
      /// </summary>
      public override void  PlanDisplay( DisplayParams dp )
      {
         if( !CanDisplay( dp ) )
         {
            return;
         }

         // The inspection shortcut only applies while vertices are not being shown, so an edited
         // shape still draws its own geometry over the image.
         if( !DisplayVertices )
         {
            if( dp.view.ImageInspectionModeIsOn() )
            {
               InspectionDraw( dp );

               return;
            }
         }

         String  elementType, elementClass;

         GetViewLayerInfo( out elementType, out elementClass );

         SelectiveViewMode  svm =
            GetSelectiveViewMode( elementType, elementClass, dp );

         if( svm == SelectiveViewMode.HIDE )
         {
            return;
         }

         // Subclasses may return a projected polygon here, so everything below draws whatever this
         // hook returns, not Poly itself.
         Polygon poly = GetPlanDisplayPoly( dp );

         if( Polygon.NullOrEmpty( poly ) )
         {
            return;
         }

         // Z order 0 is used under TEST_FLAG2 or in aerial view and 3 otherwise; the rest of the
         // drawing inherits whichever order is set here.
         if( SktMath.IsFlagOn( dp.dispFlags, (uint)ViewDispFlags.TEST_FLAG2 ) ||
             dp.view.IsDisplayFlagOn( (uint)ViewDispFlags.AERIAL_VIEW ) )
            dp.engine.SetZOrder( 0 );
         else
            dp.engine.SetZOrder( 3 );

         bool  isOutline = (svm == SelectiveViewMode.OUTLINE);

         dp.engine.SetLineStyle( RenderLineStyle.RLS_SOLID );
         dp.engine.SetLineWidth( 3.0 );  // in pixels

         RenderFillType  fillType = RenderFillType.RFT_OUTLINE;  // Flag for outline

         int  lineColor;
         // Captured so the finally block can restore the width even if drawing throws; outline
         // mode draws at half of it, for example 1.5 after the 3-pixel setting above.
         double prevWidth = dp.engine.GetLineWidth();

         try
         {
            // Colour choice: red for invalid shapes, light grey at half width for OUTLINE mode,
            // the annotation colour for annotations, and blue otherwise.
            if( IsValid )
            {
               if( isOutline ) 
               {
                  dp.engine.SetLineWidth( prevWidth * 0.5 );

                  lineColor = SysCore.STDCOLOR_LIGHTGRAY;
               }
               else
               {
                  lineColor =
                     IsAnnotation ? ANNOTATION_LINE_COLOR : SysCore.STDCOLOR_BLUE;
               }
            }
            else
            {
               lineColor = SysCore.STDCOLOR_RED;
            }

            dp.engine.SetPenColor( lineColor );

            // Draw as line if only 2 vertices
            //
            if( poly.Count < 3 )
            {
               // A one-side polygon cannot be filled, so the first side is drawn as a plain line
               // segment.
               LineSeg  side = poly.GetSide( 0 );

               dp.engine.Line( side );
            }
            else
            {
               dp.engine.Polygon( poly, fillType );
            }
         }
         finally
         {
            dp.engine.SetLineWidth( prevWidth );
         }

         // Vertex dots are drawn for every point whether or not DisplayVertices is set, light grey
         // in OUTLINE mode and aquamarine otherwise.
         dp.engine.SetPenColor(   svm == SelectiveViewMode.OUTLINE
                                ? SysCore.STDCOLOR_LIGHTGRAY
                                : SysCore.STDCOLOR_AQUAMARINE );
         dp.engine.SetFillColor(  svm == SelectiveViewMode.OUTLINE
                                ? SysCore.STDCOLOR_LIGHTGRAY
                                : SysCore.STDCOLOR_AQUAMARINE );

         foreach( PointD pt in poly )
         {
            dp.engine.Arc( pt, HIGHLIGHT_VERT_RADIUS, RenderFillType.RFT_FILL, 0.0, 360.0 );
         }

         // The range check guards against the -1 "none" value and against indexes left over from a
         // larger polygon.
         if( HighlightedVertex >= 0 &&
             HighlightedVertex < poly.Count )
         {
            PointD  pt = poly.GetPoint( HighlightedVertex );

            dp.engine.SetPenColor( SysCore.STDCOLOR_YELLOW );
            dp.engine.SetFillColor( SysCore.STDCOLOR_YELLOW );

            dp.engine.Arc( pt, 10.0, RenderFillType.RFT_FILL, 0.0, 360.0 );
         }

         base.PlanDisplay( dp );
      }


      /// <summary>
      /// Only acts in plan view; each cached entry draws itself, and a null cache means nothing is
      /// drawn.
      /// </summary>
      private
         void
      InspectionDraw( DisplayParams dp )
      {
         if( dp.view.Type != View.ViewType.Plan )
         {
            return;
         }

         List<IRenderImageInspectionCache> imageInspectionCache =
            GetInspectionDrawInfoCache( dp );

         if( imageInspectionCache != null )
         {
            foreach( IRenderImageInspectionCache caches in imageInspectionCache )
            {
               caches.Draw( dp );
            }
         }
      }


      /// <summary>
      /// Returns the level's cached list for this object ID if there is one; otherwise it builds
      /// line entries from the polygon's sides, keyed by this ID and the parent ID, or SktID.None
      /// when there is no parent.
      /// </summary>
      public
         List<IRenderImageInspectionCache>
      GetInspectionDrawInfoCache( DisplayParams dp )
      {
         Level level = GetLevel();

         List<IRenderImageInspectionCache>
         imageInspectionCache = level.GetInspectionDrawCache( ID );

         if( imageInspectionCache != null )
         {
            return imageInspectionCache;
         }

         SktID parentId = Parent?.ID ?? SktID.None;

         LineSegs  lines = Poly.GetSides();

         // Uses the same annotation-or-blue choice as PlanDisplay, without the invalid or outline
         // variants.
         int lineColor =
            IsAnnotation ? ANNOTATION_LINE_COLOR : SysCore.STDCOLOR_BLUE;

         return
         Level.BuildImageInspectionCacheAsLines
         (
            ID,
            parentId,
            level,
            lines,
            lineColor,
            3.0,   // width
            0,     // renderLineStyle solid
            0.0,
            true  // = hasMaxLength
         );
      }


      // Provides edit with the appropriate edit handle for this type of object.
      public override
         bool
      GetEditHandleInfos( DisplayParams dp,
                          EHInfos       ehInfos )
      {
         // Offers exactly one handle: a move handle with ID 0 placed at the polygon's centre
         // point.
         SKT_EH_TYPE_ID  ehType = SKT_EH_TYPE_ID.SKT_EHT_MOVE;

         PointD  modelLoc;
         int     ehID = 0;
         // The return value is ignored here; the base version always succeeds, though overrides
         // may return false and leave a placeholder point.
         GetEditHandlePt( dp, ehType, ehID, out modelLoc );

         
         EditHandleInfo  ehInfo =
         new EditHandleInfo( this,
                             ehType,
                             ehID,
                             modelLoc );

         ehInfos.Add( ehInfo );

         return true;

      } // GetEditHandleInfo


      public override
         bool
      GetEditHandlePt( DisplayParams dp,
                       SKT_EH_TYPE_ID     ehType,
                       Int32          ehID,
                       out PointD     pt )
      {
         // The handle sits at the polygon's centre point for any handle type or ID.
         pt = Poly.GetCenterPoint();

         return true;

      } // GetEditHandlePt


      /// <summary>
      /// Hit-tests against the XY bounding box with zero tolerance, not the polygon outline, so a
      /// click in a concave notch or a box corner still selects the shape; returns 1 for a hit and
      /// 0 otherwise.
      /// </summary>
      public override
         int
      PlanSelect( DisplayParams     dp,
                  PointD            pt,
                  SelectionRecord   record=null )
      {
         if( !CanSelect( dp ) )
         {
            return 0;
         }

         if( !GetBoundingCube( dp ).IsPtInsideXY( pt, 0.0 ) )
         {
            return 0;
         }

         return 1;

      } // PlanSelect (PointD version)


      /// <summary>
      /// Selects when the bounding box overlaps the rectangle at all; the rectangle does not have
      /// to contain the box.
      /// </summary>
      public override
         int
      PlanSelect( DisplayParams dp,
                  Rect          rect )
      {
         if( !CanSelect( dp ) )
         {
            return 0;
         }

         if( !GetBoundingCube( dp ).GetRectXY().Overlap( rect ) )
         {
            return 0;
         }

         return 1;

      } // PlanSelect (Rect version)


      /// <summary>
      /// Hidden and outline-only shapes cannot be selected, even though outline-only shapes are
      /// still drawn.
      /// </summary>
      public override
         bool
      CanSelect( DisplayParams dp )
      {
         SelectiveViewMode  svm =
            GetSelectiveViewMode( _piElementType,
                                _piElementClass,
                                dp );

         if(    svm == SelectiveViewMode.HIDE
             || svm == SelectiveViewMode.OUTLINE )
            return false;
         else
            return true;

      } // CanSelect()


      //===================================================================
      protected
         override
         bool
      CopyFrom( Base          srcObj,
                Fixup<SktID>  fixup,
                SktIDPath     pPath )
      {
         // Call base function
         if( !base.CopyFrom( srcObj, fixup, pPath ) )
            return  false;

         // A source of a different type fails the copy after the base part has already been
         // copied.
         CustomShape  obj = srcObj as CustomShape;

         if( obj == null )
            return  false;

         // Builds a new Polygon from the source's polygon rather than keeping the source
         // reference; display-only state such as the highlighted vertex and DisplayVertices is not
         // copied.
         _poly       = new Polygon( obj._poly );
         _faceID     = obj._faceID;
         _isValid    = obj._isValid;
         _isAnnotation = obj._isAnnotation;

         return  true;

      } // CopyFrom()


      public
         override
         bool
      Read( InStream  stream )
      {
         if( !base.Read( stream ) )
            return  false;

         // Clearing first keeps a read into an existing object from appending points to its
         // previous polygon.
         _poly.Clear();

         // Reads the polygon, face ID, valid flag and annotation flag under the same four tags
         // that Write emits.
         stream.ReadField(  SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_POLY,
                            _poly );

         SktFaceID  faceID = SktFaceID.None;

         stream.ReadField(  SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_FACE_ID,
                            ref faceID );

         _faceID = faceID;

         stream.ReadBool(  SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_IS_VALID,
                           ref _isValid );

         stream.ReadBool( SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_IS_ANNOTATION,
                          ref _isAnnotation );

         return true;

      } // Read()


      /// <summary>
      /// Writes the base fields and then the four shape fields; the highlighted vertex and
      /// DisplayVertices are not saved.
      /// </summary>
      public
         override
         void
      Write( OutStream  stream )
      {
         base.Write( stream );

         stream.WriteField( SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_POLY,
                            _poly, false );

         stream.WriteField( SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_FACE_ID,
                            _faceID, false );

         stream.WriteBool( SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_IS_VALID,
                           _isValid, false );

         stream.WriteBool( SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_IS_ANNOTATION,
                           _isAnnotation, false );

      } // Write()


      public override
         bool
      HasPropertiesHotspot()
      {
         return  true;
      }
      //
      public override
         bool
      HasMoveHotspot()
      {
         return  true;
      }


      /// <summary>
      /// Answers LF/LM with the summed side lengths and SF/M2/SY with the polygon area, each
      /// divided by fixed factors; unrecognised names return false with value 0. For a square of
      /// side 1524, LF gives 6096/1524 = 4 and imperial SF gives 2322576/2322576 = 1. The area
      /// divisors are the squares of the length divisors (1524² = 2322576 and 5000² = 25000000).
      /// </summary>
      public override
         bool
      GetVariable( String           variable,
                   out Double       value,
                   ISketchTransferItemDoc  item,
                   bool             includeNonLineItemVariables )
      {
         bool  isMetric = GetIsMetric();

         String  varName = variable;

         UnformatVarName( ref varName );

         value = 0.0;

         // Upper-casing makes the name match case-insensitive, so "lf" and "Lf" both match.
         String  varNameUC = varName.ToUpper();

         if( varNameUC.Equals( "LF" ) || varNameUC.Equals( "LM" ) )
         {
            for( int i = 0;  i < _poly.Count;  ++i )
            {
               double  sideLen = _poly.GetSideLength( i );

               value += sideLen;
            }

            // The length divisor follows the requested name, while the area branches below pick
            // their divisor from GetIsMetric, not from the name.
            if( varNameUC.Equals( "LM" ) )
              value /= 5000;
            else
              value /= 1524;

            return  true;
         }

         if( varNameUC.Equals( "SF" ) || varNameUC.Equals( "M2" ) )
         {
            value = _poly.Area();

            value /= (isMetric ? 25000000.0  : 2322576);

            return  true;
         }

         if( varNameUC.Equals( "SY" ) )
         {
            value = _poly.Area();

            value /= (isMetric ? 25000000.0  : 2322576);

            // Imperial: 9 sq ft to a square yard. The metric branch instead multiplies square
            // metres by the square of 1.09361 yards per metre.
            if( isMetric )
               value *= 1.09361 * 1.09361;
            else
               value /= 9;

            return  true;
         }

         return  false;
         
      } // GetVariable()


      //
      // This is static because different objects may use variables
      // in similar ways.  This sharing saves memory.
      private static readonly VariableDefs _varDefs = new VariableDefs();
      private static bool _lastVarDefRequestWasNoneLineItem = false;
      private static bool _lastVarDefIsMetric = false;

      private static String _lastVarDefLanguage =
         Thread.CurrentThread.CurrentCulture.Name;

      /// <summary>
      /// Returns the shared static list, rebuilt for the current unit system and UI culture.
      /// Callers get the same object that a later call may clear and refill, so they should not
      /// hold it across calls.
      /// </summary>
      public override
         VariableDefs
      GetVariableDefs( bool inclSubgroups,
                       bool includeNonLineItemVariables )
      {
         // The list is static and shared by all instances, so the lock keeps one thread from
         // clearing it while another fills or reads it.
         lock( _varDefs )
         {
            bool  isMetric = GetIsMetric();

            // Forces a rebuild on a request with non-line-item variables, on the request right
            // after one, or when the metric setting or UI culture differs from the cached one.
            if(    includeNonLineItemVariables
                || _lastVarDefRequestWasNoneLineItem
                || isMetric != _lastVarDefIsMetric
                || Thread.CurrentThread.CurrentUICulture.Name != _lastVarDefLanguage
              )
            {
                _varDefs.Clear();

                _lastVarDefIsMetric = isMetric;

                _lastVarDefLanguage =
                    Thread.CurrentThread.CurrentUICulture.Name;
            }

            _lastVarDefRequestWasNoneLineItem = includeNonLineItemVariables;

            // An empty list means it was just cleared or never filled; metric gets LM and M2,
            // imperial gets LF, SF and SY, matching the names GetVariable answers.
            if( _varDefs.Count == 0 )
            {
               if( isMetric )
               {
                  _varDefs.Add(  new VariableDef( "LM", 
                                                  SKT_DIM_UNIT.SKT_DIM_METER,
                                                  1,
                                                  RS.PERIMETER_LOWERCASE ) );

                  _varDefs.Add(  new VariableDef( "M2",
                                                  SKT_DIM_UNIT.SKT_DIM_METER,
                                                  2,
                                                  RS.AREA_LOWERCASE ) );
               }
               else
               {
                  _varDefs.Add(  new VariableDef( "LF",
                                                  SKT_DIM_UNIT.SKT_DIM_FOOT,
                                                  1,
                                                  RS.PERIMETER_LOWERCASE ) );

                  _varDefs.Add(  new VariableDef( "SF",
                                                  SKT_DIM_UNIT.SKT_DIM_FOOT,
                                                  2,
                                                  RS.AREA_LOWERCASE ) );

                  _varDefs.Add(  new VariableDef( "SY",
                                                  SKT_DIM_UNIT.SKT_DIM_YARD,
                                                  2,
                                                  RS.AREA_IN_SY ) );
               }
            }

            return  _varDefs;
         }

      } // GetVariableDefs()

      /// <summary>
      /// Looks the face up on the level by FaceID; the result depends on the level's lookup for an
      /// unset ID.
      /// </summary>
      public override
         RoofWireFace
      GetFaceIAmOn()
      {
         return GetLevel().GetFaceByFaceID( FaceID );
      }


      /// <summary>
      /// Plan-drawing hook; the default draws the stored polygon unchanged.
      /// </summary>
      public virtual
         Polygon
      GetPlanDisplayPoly( DisplayParams dp )
      {
         return Poly;
      }


      /// <summary>
      /// Gate checked first in PlanDisplay; the default always allows drawing.
      /// </summary>
      public virtual
         bool
      CanDisplay( DisplayParams dp )
      {
         return true;
      }


      /// <summary>
      /// Layer keys used for the selective-view mode in PlanDisplay; the default uses the object's
      /// own element type and class.
      /// </summary>
      protected virtual
         void
      GetViewLayerInfo( out String elementType,
                        out String elementClass )
      {
         elementType  = _piElementType;
         elementClass = _piElementClass;
      }

      /// <summary>
      /// Returns the parent face's polygon when the parent is a face, or the face found by FaceID
      /// when the parent is a wire-frame group; null when there is no parent, the ID is invalid,
      /// the face is missing, or the parent is of any other type.
      /// </summary>
      public Polygon GetParentPoly()
      {
         if( Parent == null )
            return null;

         if( Parent.IsA( TypeID.RoofWireFace ) )
         {
            return ((RoofWireFace)Parent).GetPoly();
         }
         else if( Parent.IsA( TypeID.RoofWireFrameGroup ) )
         {
            if( FaceID.IsValid() )
            {
               RoofWireFrameGroup rwfGrp = (RoofWireFrameGroup)Parent;
               RoofWireFace face = rwfGrp.RWF2.GetFaceByFaceID( FaceID );

               if( face != null )
                  return face.GetPoly();
            }
         }

         return null;
      }


      //
      private static readonly TypeIDs _typeIDs = InitTypeIDs();
   }
}
