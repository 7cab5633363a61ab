using System;
using System.Collections.Generic;
using Sketch;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi {
   /// <summary>
   /// A 3D polygon.
   /// </summary>
   public class RIPolygon : Polygon {
      /// <summary>The type.</summary>
      public string Type;
      /// <summary>The owner identifier.</summary>
      public string OwnerId;
      /// <summary>The material.</summary>
      public string Material;
      /// <summary>The color.</summary>
      public int Color;
      /// <summary>The lines.</summary>
      public List<string> Lines = new List<string>();
      /// <summary>
      /// Raw point ids, kept apart from the polygon's own vertices and copied or merged together
      /// with Lines.
      /// </summary>
      public List<string> pointids = new List<string>();
      public RIPolygons holes = new RIPolygons();

      /// <summary>The name.</summary>
      public string Name = "";
      /// <summary>The reported area.</summary>
      public double ReportedArea = -1;
      /// <summary>The reported slope.</summary>
      public double ReportedSlope = -1;
      
      /// <summary>
      /// ReportedArea and ReportedSlope use -1 to mean "not reported"; orientation uses 100 for the
      /// same purpose.
      /// </summary>
      public double ReportedOrient = 100;

      public TextureMap MainTextureMap = new TextureMap();
      public List<TextureMap> OtherTextureMaps = new List<TextureMap>();

      // *************** Constructors ************************

      /// <summary>Default constructor.</summary>
      public RIPolygon() { }
      /// <summary>Copy constructor.</summary>
      ///
      /// <param name="init">The initialize.</param>
      public RIPolygon(RIPolygon init)
         : base(init) {
         CopyMemberData(init);
      }
      /// <summary>
      /// Makes a deep copy of the polygon.
      /// </summary>
      ///
      /// <param name="init">The initialize.</param>
      public RIPolygon(Polygon init)
         : base(init) {
      }
      /// <summary>Constructor.</summary>
      ///
      /// <param name="maxPts">The maximum points.</param>
      public RIPolygon(int maxPts)
         : base(maxPts) {
      }

      // Copy the (new) member data from the riPoly.
      private void CopyMemberData(RIPolygon riPoly) {
         Name = riPoly.Name;
         // Existing lines, point ids and holes are replaced by those of riPoly.
         Lines.Clear();
         Lines.AddRange(riPoly.Lines);
         pointids.Clear();
         pointids.AddRange(riPoly.pointids);
         // Hole polygons are shared by reference, not copied, whereas texture maps below get their
         // own copies.
         holes = new RIPolygons();
         holes.AddRange(riPoly.holes);
         ReportedArea = riPoly.ReportedArea;
         ReportedSlope = riPoly.ReportedSlope;
         ReportedOrient = riPoly.ReportedOrient;

         // MainTextureMap must not be null on the source, or GetCopy throws; null entries in
         // OtherTextureMaps are skipped instead.
         MainTextureMap = riPoly.MainTextureMap.GetCopy();
         OtherTextureMaps.Clear();
         foreach (TextureMap otm in riPoly.OtherTextureMaps) {
            if (otm != null)
               OtherTextureMaps.Add (otm.GetCopy());
         }
      }

      /// <summary>
      /// Copy riPoly data to this instance.
      /// </summary>
      ///
      /// <param name="riPoly">The riPoly.</param>
      public void CopyFrom(RIPolygon riPoly) {
         base.Set (riPoly);
         CopyMemberData(riPoly);
      }

      /// <summary>
      /// Merge the riPoly data with this instance
      /// </summary>
      ///
      /// <param name="riPoly">The riPoly.</param>
      public void MergeMemberData(RIPolygon riPoly) {
         Lines.AddRange(riPoly.Lines);
         pointids.AddRange(riPoly.pointids);
         holes.AddRange(riPoly.holes);
         // If either area is the -1 "not reported" value, the merged area is not reported either.
         // Slope, orientation and name are not merged.
         if (ReportedArea == -1 || riPoly.ReportedArea == -1)
            ReportedArea = -1;
         else
            ReportedArea += riPoly.ReportedArea;
      }

      public static bool IsMergePolyAbove (Polygon mergePoly, RIFace face, RIFace mergeFace, bool ignoreSharedValleyPts) {
         // Faces that share each other are taken as already in order, and their points are not
         // compared.
         if (RIFace.AreSharedFaces(face, mergeFace))
            return true; // Nothing to fix.

         PlaneEq planeEq = face.PlaneEq;
         PlaneEq mergePlaneEq = mergeFace.PlaneEq;

         // The copy is projected onto this face's plane while mergePoly is changed in place to lie
         // on its own plane, so the caller's polygon is modified.
         var poly = new Polygon(mergePoly);
         poly.ProjectZToPlane(planeEq);
         mergePoly.ProjectZToPlane(mergePlaneEq);

         RILineSegs mergeValleys = null;
         if (ignoreSharedValleyPts)
            mergeValleys = face.FindCommonLines(mergeFace, new RILineType[] { RILineType.Valley });

         var newHeights = new List<double>();

         for (int i = 0; i < poly.Count; i++) {
            PointD mergePt = mergePoly.GetPoint (i);

            // skip the points we know about sharing, they are valleys so it's fine
            bool skip = false;
            if (mergeValleys != null && mergeValleys.Count > 0) {
               foreach (RILineSeg valley in mergeValleys) { 
                  // Points on a shared valley are expected to coincide in height, so they are left
                  // out of the below-the-face test.
                  if (valley.IsPtOnLineXY (mergePt, 127)) {
                     skip = true;
                     break;
                  }
               }
            }
            PointD fixedPt = poly.GetPoint(i); // projected
            // Only points strictly below this face's plane, by the LT comparison, are counted. The
            // delta is therefore always fixedPt.Z minus mergePt.Z.
            if (!skip && mergePt.Z.LT(fixedPt.Z)) {
               double delta = (mergePt.Z > fixedPt.Z) ? (mergePt.Z - fixedPt.Z) : (fixedPt.Z - mergePt.Z);
               newHeights.Add (delta);
            }
         }
         if (newHeights.Count > 0) {
            // One point below by at most 127 is allowed. Two or more points below, or one below by
            // more than 127, means the merge face is not above; for example a single point 200
            // below returns false.
            if (newHeights.Count > 1 || newHeights[0] > 127) {
               return false;
            }
         }
         return true;
      }

      public class TextureMap {
         public string TextureImageId;
         /// <summary>The texture coordinate vertices names.</summary>
         public List<string> TextureCoordVertNames;
         /// <summary>The matching texture coordinate UV's.</summary>
         public List<PointD> TextureCoordUV;

         /// <summary>
         /// Makes a copy of this texture map.
         /// </summary>
         ///
         /// <returns>The copy.</returns>
         public TextureMap GetCopy () {
            // The vertex-name and UV lists are new lists, but the PointD entries are the same
            // items as in the source lists, and lists that are null stay null.
            TextureMap copy = new TextureMap();
            copy.TextureImageId = TextureImageId;
            if (TextureCoordVertNames != null)
               copy.TextureCoordVertNames = new List<string>(TextureCoordVertNames);
            if (TextureCoordUV != null)
               copy.TextureCoordUV = new List<PointD>(TextureCoordUV);
            return copy;
         }
      }

    } // End class RIPolygon
} // End namespace Sketch.Busi
