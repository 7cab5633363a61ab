// This object is used to mark out areas that are damaged.

#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;
using FaceIDs = System.Collections.Generic.List<Sketch.CoreEnumerations.SktFaceID>;
#endregion


namespace Sketch.Busi
{
   /// <summary>
   /// Damage marker whose drawing, hit-testing and edit handle switch to image-screen coordinates
   /// in plan image-inspection mode, and whose camera view draws a tessellated outline lifted off
   /// the surface.
   /// </summary>
   public class DamagedAreaShape :
      CustomShape
      , IShapeType
   {
      public const double SHINGLES_DAMAGED_PER_SF = 1.15;


      /// <summary>
      /// Saved as an int in Write and cast back in Read, so any stored integer comes back even if
      /// it is not a named member.
      /// </summary>
      private DamageTypes _damageType;


      /// <summary>
      /// Hides the base method; builds the set from Dimensioned's IDs plus this type's own ID.
      /// </summary>
      protected new
         static
         void
      AddToTypeIDs( TypeIDs typeIDs )
      {
         Dimensioned.AddToTypeIDs( typeIDs );

         typeIDs.Add( TypeID.DamagedAreaShape );
      }


      private
         static
         TypeIDs
      InitTypeIDs()
      {
         TypeIDs  typeIDs = new TypeIDs();

         AddToTypeIDs( typeIDs );

         return typeIDs;
      }


      public
         DamagedAreaShape(
            ObjectsContainer    container,
            SktID    objID )
         : base( container, TypeID.DamagedAreaShape, objID, _typeIDs )
      {
      }


      public
         DamageTypes
      DamageType
      {
         get
         {
            return _damageType;
         }
         set
         {
            _damageType = value;
         }
      }


      /// <summary>
      /// Everything uses the "Wind Area Marker" element type; the class is structural when the
      /// parent is an exterior surface and roof otherwise, including when there is no parent.
      /// </summary>
      protected
      override
         void
      GetViewLayerInfo( out String elementType,
                        out String elementClass )
      {
         elementType = "Wind Area Marker";

         bool  onExterior = Parent?.IsA(TypeID.ExteriorSurface) ?? false;

         elementClass = onExterior ? PI_CLASS_STRUCTURAL : PI_CLASS_ROOF;
      }


      //=====================================================================
      public static
         bool
      ShouldHideInCurrentInspectionMode(
         DisplayParams          dp,
         Base                 objInQuestion,
         bool                 isOnExterior
         )
      {
         // At *runtime* use these classes only in *Inspection Mode* and
         // in *Vertical mode*.
         //
         if(    dp.view.IsExtDisplayFlagOn((uint) ViewDisplayFlags.IMAGE_INSPECTION_MODE)
             && objInQuestion != null )
         {
            // Reads the inspection mode from the object's level, so the mode is per level rather
            // than per view.
            Sketch.Interface.InspectionMode  m = objInQuestion.GetLevel().ImgInspMode;

            // Roofs mode hides markers on exterior surfaces and Elevations mode hides the rest, so
            // each mode shows only the markers that belong to it.
            if(    (m == InspectionMode.Roofs && isOnExterior )
                || (m == InspectionMode.Elevations && !isOnExterior )
              )
            {
               return  true;
            }
         }

         return  false;
      }


      /// <summary>
      /// Hidden by a HIDE view mode or by the inspection-mode filter; otherwise visible only while
      /// image inspection or the EXT_UNSET extended flag is on, so in a normal view with neither
      /// flag the marker is not drawn.
      /// </summary>
      public
      override
         bool
      CanDisplay( DisplayParams  dp )
      {
         String  elementType, elementClass;

         GetViewLayerInfo( out elementType, out elementClass );

         SelectiveViewMode  svm =
            GetSelectiveViewMode( elementType, elementClass, dp );

         bool  onExterior = Parent?.IsA( TypeID.ExteriorSurface ) ?? false;

         if(    svm == SelectiveViewMode.HIDE ||
                ShouldHideInCurrentInspectionMode( dp, this, onExterior )
           )
         {
            return false;
         }

         return    dp.view.IsExtDisplayFlagOn((uint) ViewDisplayFlags.IMAGE_INSPECTION_MODE) ||
                   dp.view.IsExtDisplayFlagOn( ViewDisplayFlags.EXT_UNSET );
      }


      public
      override
         Polygon
      GetPlanDisplayPoly( DisplayParams  dp )
      {
         // In plan image-inspection mode PlanDisplay draws the screen-projected polygon, which is
         // empty if any vertex fails to project, so nothing is drawn.
         return GetPolyAndProjectIfNeeded(dp);
      }


      //=====================================================================
      public
         override
         void
      CameraDisplay( DisplayParams  dp )
      {
         if(    !CanDisplay(dp) )
         {
            return;
         }

         SelectiveViewMode  svm =
            GetSelectiveViewMode( _piElementType,
                                  _piElementClass,
                                  dp );

         if( svm == SelectiveViewMode.HIDE )
         {
            return;
         }

         // The render list is built lazily on first camera draw and reused afterwards.
         if( RenderListIsEmpty() )
         {
            FillRenderList();
         }

         // Dark blue solid outline with no fill; annotations then swap the pen to the annotation
         // colour, and the highlight call comes last so it can override either.
         Sys.DrawProps  dprops =
            new DrawProps( SysCore.STDCOLOR_DARKBLUE,
                           RenderLineStyle.RLS_SOLID,
                           1.0f,
                           SysCore.STDCOLOR_BLUE,
                           RenderFillStyle.RFS_NONE );

         dprops.SetProps( dp.engine );

         if( IsAnnotation )
            dp.engine.SetPenColor( ANNOTATION_LINE_COLOR );

         SetHighlightColorCamera( dp.engine,
                                  dp.view,
                                  ID );

         RenderList.Render( 0,
                            dp.engine,
                            dp.view.DisplayFlagsValue,
                            RenderFillType.RFT_OUTLINE );

         CamerasDisplayChildren( dp );

      } // CameraDisplay()


      // Provides edit with the appropriate edit handle for this type of object.
      public override
         bool
      GetEditHandlePt( DisplayParams  dp,
                       SKT_EH_TYPE_ID ehType,
                       Int32          ehID,
                       out PointD     pt )
      {
         // Outside image inspection there is no handle; the point is set to the origin only to
         // satisfy the out parameter.
         if( !dp.view.IsExtDisplayFlagOn(
            (uint) ViewDisplayFlags.IMAGE_INSPECTION_MODE) )
         {
            pt = PointD.Origin;
            return  false;
         }

         PointD  modelPt = Poly.GetCenterPoint();

         // Returns the centre in screen coordinates, or false if it cannot be projected.
         return  TryImageInspection_ModelToScreen( modelPt, out pt );

      } // GetEditHandlePt


      public override
         BoundingCube
      GetBoundingCube( DisplayParams dp )
      {
         // Uses the same projected polygon as drawing, so box hit tests match what is on screen in
         // inspection mode.
         return GetPolyAndProjectIfNeeded(dp).GetBoundingCube();
      }


      //=====================================================================
      public override
         int
      PlanSelect( DisplayParams    dp,
                  PointD           pt,
                  SelectionRecord  record=null )
      {
         if( !CanSelect( dp ) )
         {
            return 0;
         }

         // A tiny tolerance lets points lying exactly on the box edge count as hits.
         bool  t = GetPolyAndProjectIfNeeded( dp )
                   .GetBoundingCube()
                   .IsPtInsideXY( pt, 0.000001 );

         if( !t )
         {
            return 0;
         }

         return 1;

      } // PlanSelect (PointD version)


      public override
         bool
      CanSelect( DisplayParams dp )
      {
         // Anything that would not be drawn is also not selectable.
         if( !CanDisplay( dp ) )
         {
           return false;
         }

         SelectiveViewMode  svm =
            GetSelectiveViewMode( _piElementType,
                                _piElementClass,
                                dp );

         if(    svm == SelectiveViewMode.HIDE ||
                svm == SelectiveViewMode.OUTLINE )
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

         DamagedAreaShape  obj = srcObj as DamagedAreaShape;

         if( obj == null )
            return  false;

         // Only the damage type is added here; the polygon and flags come from the base copy.
         _damageType = obj._damageType;

         return  true;

      } // CopyFrom()


      public
         override
         bool
      Read( InStream  stream )
      {
         if( !base.Read( stream ) )
            return  false;

         int  damageType = 0;

         stream.ReadField(
            SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_DAMAGE_TYPE,
            ref damageType );

         _damageType = (DamageTypes)damageType;

         return  true;

      } // Read()


      //
      public
         override
         void
      Write( OutStream  stream )
      {
         base.Write( stream );

         stream.WriteField(
            SketchTag.ATTR_SKT_FN_CUSTOM_SHAPE_DAMAGE_TYPE,
            (int)_damageType, false );

      } // Write()


      public override
         void
      GetProperties( Properties props )
      {
         base.GetProperties( props );

         // Indices are collected from the end backwards, for example [5, 2], so removing 5 before
         // 2 keeps the remaining index valid.
         List<int>  indicesToRemove = new List<int>( 3 );

         for( int i = props.Count - 1;  0 <= i;  --i )
         {
            PropID  propID = props[i].ID;

            // Drops the name, type, show-label and group-code properties from the inherited list.
            if( propID == PropID.Name || propID == PropID.Type ||
                propID == PropID.ShowLabel || 
                propID == PropID.GroupCode )

               indicesToRemove.Add( i );
         }

         foreach( int i in indicesToRemove )
         {
            props.RemoveAt( i );
         }
      }


      //=====================================================================
      public
         void
      SetInteriorPolygon(
         Polygon  poly
         )
      {
         // Overwrites the existing polygon object in place, so references obtained earlier from
         // Poly see the new points.
         Poly.Set( poly );
      }


      // Only the points. Avoid calling this function multiple times.
      public
         Polygon
      ImageInspection_ModelToScreenPoly()
      {
         // Each vertex is projected separately. If any vertex fails, the result is emptied and the
         // loop stops, so callers get either a full polygon or an empty one.
         GeomD  tmp = Poly;

         Polygon  screenPoly = new Polygon( tmp.Count );

         foreach( PointD pt in tmp )
         {
            PointD  pt1; 

            if( !TryImageInspection_ModelToScreen( pt, out pt1 ) )
            {
               screenPoly.Clear();

               break;
            }

            screenPoly.AddPoint( pt1 );
         }

         return screenPoly;
      }


      public
         bool
      TryImageInspection_ModelToScreen(
         PointD  pt,
         out PointD answer
      )
      {
         // Left at the origin whenever a step fails, so callers must check the return value.
         answer = PointD.Origin;

         Level  level = GetLevel();

         // Two stages: the current global image transform maps the sketch point to normalised
         // pixel coordinates and fails for points behind the camera, then the level's 2x3
         // annotation transform maps that result to the screen.
         Mat4.Mat2x3  xform = level.GetInspectionAnnoRectTransform();

         if( xform == null )
         {
            return  false;
         }

         GeoSketchTransform  imgInspXform1 =
            level.GetImageTransformByCurrentGlobalImageId();

         if( imgInspXform1 == null )
         {
            return  false;
         }

         PointD  sktToPixelNormPt;

         if( !imgInspXform1.TransformSketchToPixelNormWithBehindCheck(
            pt, out sktToPixelNormPt ) )
         {
            return  false;
         }

         answer = xform.Transform( sktToPixelNormPt );

         return  true;
      }


      public
         Polygon
      GetPolyAndProjectIfNeeded( DisplayParams dp )
      {
         // Projects only when all three hold: dp is non-null, the view is plan, and image
         // inspection is on; a null dp returns the model polygon.
         if(    dp != null &&
                dp.view.Type == View.ViewType.Plan &&
                dp.view.IsExtDisplayFlagOn( (uint) ViewDisplayFlags.IMAGE_INSPECTION_MODE ) )
         {
            return ImageInspection_ModelToScreenPoly();
         }

         return Poly;
      }


      /// <summary>
      /// Null unless FaceID is valid, the parent is a RoofWireFrameGroup, and that group's RWF2 has
      /// the face.
      /// </summary>
      public RoofWireFace GetFace()
      {
         if( !FaceID.IsValid() )
         {
            return  null;
         }

         RoofWireFrameGroup  rwfGrp = Parent as RoofWireFrameGroup;

         if( rwfGrp == null )
         {
            return  null;
         }

         RoofWireFace  face = rwfGrp.RWF2.GetFaceByFaceID( FaceID );

         if( face == null )
         {
            return  null;
         }

         return  face;
      }


      //
      public override
         bool
      IsImageInspectionType()
      {
        return  true;
      }


      private
         void
      FillRenderList()
      {
         // An empty polygon leaves the render list empty, so CameraDisplay will try to fill it
         // again on every draw.
         if( Polygon.NullOrEmpty( Poly ) )
         {
            return;
         }

         Polygon  interiorPoly = new Polygon( Poly );
         TessInfo  tessInfo = new TessInfo();

         // Works on a counter-clockwise copy so the stored polygon keeps its order and the normal
         // comes from a consistent winding.
         if( !interiorPoly.IsCCWXY() )
         {
            interiorPoly.Reverse();
         }

         PointD  normalVec = interiorPoly.GetSurfaceNormal();

         // The sign follows the normal's Z, so the offset always has a positive Z component. For a
         // normal (0,0,-1), height becomes -15.875 and the translation is (0,0,15.875).
         double  height = normalVec.Z.LT0(0.000001) ? -15.875 : 15.875;

         PointD  translationVec = normalVec * height;

         interiorPoly.Translate( translationVec );

         tessInfo.Tesselate( interiorPoly, normalVec );

         // Adds the tessellation to render list 0, the list CameraDisplay renders as an outline.
         RenderList.Polygon( tessInfo, 0 );
      }


      //
      private static readonly TypeIDs _typeIDs = InitTypeIDs();

   } // class DamagedAreaShape
}
