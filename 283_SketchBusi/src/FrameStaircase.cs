/*
 * Computes staircase framing and material takeoff for one level. Execute walks the level's
 * Staircase children and, for each framed stair with risers, loads riser, tread and stringer
 * materials through the host and stores per-stair depths and widths in the _current* fields. It
 * then calls Frame, which builds riser, tread and rough-stringer polygon items into three
 * collections and adds finished-tread, starting-step and skirt takeoff items straight into
 * _materials. After the loop, the collected polygon items are cut into takeoff items and collated,
 * and the estimate is updated when requested. The worker methods read the shared _current* state,
 * so they are only meaningful while Execute is handling a stair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
   [Serializable()]
   public class FrameStaircase : FrameBase, IStaircaseFramer
   {
      /// <summary>
      /// Materials loaded per stair; CreateItem picks one of these by tag, so each must be loaded
      /// before items of its kind are created.
      /// </summary>
      private SKDDItem _riserItem;
      private SKDDItem _treadItem;
      private SKDDItem _stringerItem;

      // These are filled out during a frame of _currentStair
      private FramingItems _roughStringers = new FramingItems();
      private FramingItems _risers = new FramingItems();
      private FramingItems _treads = new FramingItems();

      /// <summary>
      /// Set by Execute for the stair being framed; FrameRisersTreads and FrameRoughStringersRect
      /// read the depths and widths below.
      /// </summary>
      private Staircase _currentStair;
      private double _currentRiserDepth;
      private double _currentRiserWidth;
      private double _currentTreadDepth;
      private double _currentTreadWidth;

      public FrameStaircase(IHost host, bool isMetric)
         : base(host, isMetric)
      {
         _currentStair = null;
         _currentRiserDepth = 0;
         _currentRiserWidth = 0;
         _currentTreadDepth = 0;
         _currentTreadWidth = 0;
         _materials = new TakeOffItemCollection();
      }

      public override bool Execute(Level pLevel, bool generateItems)
      {
         _pLevel = pLevel;
         _roughStringers.Clear();
         _risers.Clear();
         _treads.Clear();

         // remove old takeoff items so they aren't run twice.
         _materials.Clear();

         var stairCasesEnumerator = pLevel.ChildrenOfType<Staircase>();

         // With no staircases the estimate is still updated when generateItems is set, and the
         // method reports false; any stair found makes it return true even if none is framed.
         if (!stairCasesEnumerator.Any())
         {
            if (generateItems)
            {
               AddItemsToEstimate(AlgorithmType.StaircaseFraming, pLevel.GrpID);
            }
            return false;
         }

         // add the materials for each one
         foreach (var pStair in stairCasesEnumerator)
         {
            // Stairs that are not Framed, or have no risers, contribute nothing at all.
            if (pStair.StaircaseConstruction == StaircaseFramingConstructionType.Framed && pStair.RiserCount > 0)
            {
               _currentStair = pStair;
               _currentStair.ClearFramingCache();

               _riserItem = _iHost.LoadDDItemFromPersistName("SKDDSR", _currentStair.Risers, (long)_currentStair.ID, _currentStair.Name);

               // A real riser option takes the material's actual depth, or -1 when no material
               // loads; -1 is not zero, so it survives the fallback below.
               if (_currentStair.Risers != "NONE_OPTION")
               {
                  var riserltm = new FramingItem { Material = _riserItem };

                  if (riserltm.Material == null)
                  {
                     _currentRiserDepth = -1;
                  }
                  else
                  {
                     _currentRiserDepth = riserltm.GetActualDepth();
                  }
               }

               // A zero depth, such as the constructor's initial value or a material reporting
               // zero, falls back to 127 mm.
               if (_currentRiserDepth.EQ0())
               {
                  _currentRiserDepth = 127;
               }

               _treadItem = _iHost.LoadDDItemFromPersistName(_currentStair.IsExterior ? "SKDDRET" : "SKDDRT", _currentStair.Treads, (long)_currentStair.ID, _currentStair.Name);

               if (_currentStair.Treads != "NONE_OPTION")
               {
                  var treadltm = new FramingItem { Material = _treadItem };

                  if (treadltm.Material == null)
                  {
                     _currentTreadDepth = -1;
                  }
                  else
                  {
                     _currentTreadDepth = treadltm.GetActualDepth();
                  }
               }

               // Same fallback rule as for risers, with 142.875 mm as the tread default.
               if (_currentTreadDepth.EQ0())
               {
                  _currentTreadDepth = 142.875;
               }

               // Example: a riser height of 180 with tread depth 25 gives a riser width of 155; a
               // tread width of 280 with overhang 25 gives 255.
               _currentRiserWidth = _currentStair.RiserHeight - _currentTreadDepth;
               _currentTreadWidth = _currentStair.TreadWidth - _currentStair.TreadOverhang;

               Frame();
            }
         }

         // Only the polygon items need cutting; the count items added directly by Frame are
         // already in _materials.
         if (_roughStringers.Count > 0 || _risers.Count > 0 || _treads.Count > 0)
         {
            ProduceTakeOffItems();
         }

         if (generateItems)
         {
            AddItemsToEstimate(AlgorithmType.StaircaseFraming, _pLevel.GrpID);
         }
         return true;
      }

      private void FrameRisersTreads()
      {
         // Riser thickness runs against the stair's orientation and tread thickness straight down,
         // while item length is the polygon's extent across the stair, along the orientation
         // rotated 90 degrees in XY.
         _currentStair.GetTreadAndRiserPolys(out var TreadPolys, out var RiserPolys);

         PointD staircaseOrientationVector = _currentStair.GetOrientation();

         // Calculate the vector to travel to project the riser down to the proper dimensions
         PointD RiserVector = -staircaseOrientationVector * _currentRiserDepth;

         PointD TreadVector = new PointD(0, 0, -1) * _currentTreadDepth;

         PointD UpVector = staircaseOrientationVector.RotateXY90();

         // Frame risers only for enclosed frame.
         if (!_currentStair.IsStairOpen && _currentStair.Risers != "NONE_OPTION")
         {
            foreach (var RiserPoly in RiserPolys)
            {
               double length = RiserPoly.GetExtentAlongVector(UpVector);
               AddRiser(RiserPoly, RiserVector, length);
            }
         }

         if (_currentStair.Treads != "NONE_OPTION")
         {
            foreach (var TreadPoly in TreadPolys)
            {
               double length = TreadPoly.GetExtentAlongVector(UpVector);
               AddTread(TreadPoly, TreadVector, length);
            }
         }
      }

      private void FrameRoughStringers()
      {
         if (_currentStair.RoughStringers == "NONE_OPTION")
         {
            return;
         }

         // Only rectangular stairs with square treads get polygon stringers; other shapes fall
         // through to a single priced quantity item.
         if (_currentStair.IsRectangular && !_currentStair.AngledTreads)
         {
            FrameRoughStringersRect();
            return;
         }

         // stairs with angled treads will need custom stringers

         if (_currentStair.RoughStringers != "NONE_OPTION")
         {
            var rFI = new TakeOffItem(_isMetric);
            var priceList = _iHost.GetIPriceList(false);
            var item = priceList?.GetPLItem(_currentStair.RoughStringers);
            if (item != null)
            {
               rFI.Desc = item.Description;
            }
            if (!_isMetric)
            {
               // Imperial quantity is stringer pieces of 1524 mm (5 ft): an extent of 3048 with 3
               // stringers gives 6. Metric divides by 5 m pieces, so the same extent gives about
               // 1.83.
               rFI.Qty = _currentStair.StringerExtent / 1524.0 * _currentStair.NumStringers;
            }
            else
            {
               rFI.Qty = _currentStair.StringerExtent / 1000.0 / 5 * _currentStair.NumStringers;
            }
            rFI.Code = _currentStair.RoughStringers;
            rFI.Unit = TakeOffItemUnit.EA;
            rFI.LinIDs = string.Empty;
            rFI.ObjectID = _currentStair.ID;

            _materials.Add(rFI);
         }
      }

      private void FrameRoughStringersRect()
      {
         // This is the only place _stringerItem is loaded, so rough-stringer items always carry
         // the current stair's stringer material.
         FramingItem stringeritem = new FramingItem()
         {
            Material = _stringerItem = _iHost.LoadDDItemFromPersistName("SKDDSS", _currentStair.RoughStringers, (long)_currentStair.ID, _currentStair.Name)
         };
         if (stringeritem.Material == null)
         {
            return;
         }

         // If the stringer depth is not specified, use 127 mm.
         // If the stringer width is not specified, use 1270 mm instead
         double stringerDepth = stringeritem.GetActualDepth();

         if (stringerDepth.EQ0())
         {
            stringerDepth = 127;
         }

         double stringerWidth = stringeritem.GetActualWidth();

         if (stringerWidth.EQ0())
         {
            stringerWidth = 1270;
         }

         var stringerPolys = _currentStair.GetStringerPolys();

         // Stringer outlines are dropped by the tread depth so their tops sit under the treads.
         var downVec = new PointD(0, 0, -_currentTreadDepth);

         // Move All polys down so they are even with the treads
         stringerPolys.ForEach(delegate (Polygon stringPoly)
         {
            stringPoly.Translate(downVec);
         });

         PointD staircaseOrientationVector = _currentStair.GetOrientation();

         // Calculate the vector to travel to project the riser up to the proper dimensions above the tread
         PointD approxRiserVector = staircaseOrientationVector * _currentTreadWidth;
         approxRiserVector = approxRiserVector.SetZ(_currentStair.RiserHeight);
         approxRiserVector = approxRiserVector.Normalize();
         // Builds the stair slope from tread run and riser height; if the orientation is a unit
         // horizontal vector, sinAlpha is rise over slope length. Example: run 255 and rise 180
         // give a slope of about 312 and sinAlpha about 0.577.
         double sinAlpha = Math.Sin(Math.Acos(staircaseOrientationVector.DotProduct(approxRiserVector)));

         // Solve for the amount of height to add
         double heightToAdd = (stringerWidth - _currentRiserWidth * sinAlpha) / sinAlpha;

         // Calculate the vector to travel to project the riser up to the proper dimensions above the tread
         PointD RiserVector = _currentStair.GetOrientation();
         RiserVector *= heightToAdd;

         // Solve for the amount of height to subtract from the bottom
         heightToAdd = (stringerWidth - _currentTreadWidth * sinAlpha) / sinAlpha;
         PointD TreadVector = new PointD(0, 0, -heightToAdd);
         for (int i = 0; i < stringerPolys.Count; i++)
         {
            Polygon stringPoly = stringerPolys[i];

            // Appending the top point and prepending the bottom point closes the stringer outline
            // to its full board width at both ends.
            PointD tmpPt = stringPoly.LastPoint + RiserVector;
            stringPoly.AddPoint(tmpPt);
            tmpPt = stringPoly.P0 + TreadVector;
            stringPoly.InsertPoint(0, tmpPt);

            // The first stringer stays in place, middle ones shift sideways by half a depth, and
            // the last by a full depth, so with three stringers the offsets are 0, half and full.
            if (i > 0)
            {
               PointD translim = staircaseOrientationVector.RotateXYMinus90() * (i == stringerPolys.Count - 1 ? stringerDepth : (stringerDepth * 0.5));
               stringPoly.Translate(translim);
            }

            PointD VectorUp = staircaseOrientationVector.RotateXY90() * stringerDepth;
            // Thickness is the stringer depth across the stair, and length is the outline's extent
            // along the stair's orientation.
            double poly = stringPoly.GetExtentAlongVector(staircaseOrientationVector);
            AddRoughStringer(stringPoly, VectorUp, poly);
         }
      }

      private void FrameFinishedTreads()
      {
         // One finished tread per riser minus one, e.g. 14 risers give 13; a single-riser stair
         // gets none.
         if (_currentStair.FinishedTreads != "NONE_OPTION" && _currentStair.RiserCount > 1)
         {
            var lFI = new TakeOffItem(_isMetric);
            var priceList = _iHost.GetIPriceList(false);
            var item = priceList?.GetPLItem(_currentStair.FinishedTreads);
            if (item != null)
            {
               lFI.Desc = item.Description;
            }
            lFI.Code = _currentStair.FinishedTreads;
            lFI.Qty = _currentStair.RiserCount - 1;

            lFI.Unit = TakeOffItemUnit.EA;
            lFI.LinIDs = string.Empty;
            lFI.ObjectID = _currentStair.ID;

            _materials.Add(lFI);
         }
      }

      private void FrameStartingStep()
      {
         if (_currentStair.StartingStep != "NONE_OPTION")
         {
            var sFI = new TakeOffItem(_isMetric);
            var priceList = _iHost.GetIPriceList(false);
            var item = priceList?.GetPLItem(_currentStair.StartingStep);
            if (item != null)
            {
               sFI.Desc = item.Description;
            }
            sFI.Code = _currentStair.StartingStep;
            // A starting step is always counted as one piece when selected.
            sFI.Qty = 1; // 1 Riser
            sFI.Unit = TakeOffItemUnit.EA;
            sFI.LinIDs = string.Empty;
            sFI.ObjectID = _currentStair.ID;

            _materials.Add(sFI);
         }
      }

      private void FrameSkirtWall()
      {
         if (_currentStair.SkirtWall != "NONE_OPTION")
         {
            var skFI = new TakeOffItem(_isMetric);
            var priceList = _iHost.GetIPriceList(false);
            var item = priceList?.GetPLItem(_currentStair.SkirtWall);
            if (item != null)
            {
               skFI.Desc = item.Description;
            }

            if (!_isMetric)
            {
               // The same 1524 mm or 5 m divisor as the angled stringers turns rail length into a
               // quantity.
               skFI.Qty = GetLengthForSkirtWall() / 1524.0;
            }
            else
            {
               skFI.Qty = GetLengthForSkirtWall() / 1000.0 / 5;
            }

            skFI.Code = _currentStair.SkirtWall;
            skFI.Unit = TakeOffItemUnit.LF;
            skFI.LinIDs = string.Empty;
            skFI.ObjectID = _currentStair.ID;

            _materials.Add(skFI);
         }
      }

      private void FrameSkirtOpen()
      {
         if (_currentStair.SkirtOpen != "NONE_OPTION")
         {
            var skFI = new TakeOffItem(_isMetric);
            var priceList = _iHost.GetIPriceList(false);
            var item = priceList?.GetPLItem(_currentStair.SkirtOpen);
            if (item != null)
            {
               skFI.Desc = item.Description;
            }

            if (!_isMetric)
            {
               skFI.Qty = GetLengthForSkirtOpen() / 1524.0;
            }
            else
            {
               skFI.Qty = GetLengthForSkirtOpen() / 1000.0 / 5;
            }

            skFI.Code = _currentStair.SkirtOpen;
            skFI.Unit = TakeOffItemUnit.LF;
            skFI.LinIDs = string.Empty;
            skFI.ObjectID = _currentStair.ID;

            // Unlike the skirt wall, a zero-length open skirt adds no item.
            if (Sketch.Interface.Extras.SktMath.DoubleGT(skFI.Qty, 0))
            {
               _materials.Add(skFI);
            }
         }
      }

      /// <summary>
      /// Sums both rail lengths on both surfaces of each wall, skipping missing walls and walls
      /// lying on a riser line.
      /// </summary>
      private double GetLengthForSkirtWall()
      {
         double totalLength = 0;

         var walls = _currentStair.GetWalls();
         foreach (var wall in walls)
         {
            if (wall.IsMissing())
            {
               continue;
            }

            if (_currentStair.IsLineOnRiserLine(wall.Line()))
            {
               continue;
            }

            for (int j = 0; j < 2; j++)
            {
               WallSurface pWallSurf = wall.GetSurface(j);

               for (int i = 0; i < 2; i++)
               {
                  totalLength += pWallSurf.RailProps.GetRailLength(i, false);
               }
            }
         }

         return totalLength;
      }

      /// <summary>
      /// Sums both rail lengths of each opening overlapping a wall; missing walls are not skipped
      /// here, only walls on a riser line.
      /// </summary>
      private double GetLengthForSkirtOpen()
      {
         double totalLength = 0;

         var walls = _currentStair.GetWalls();
         foreach (var wall in walls)
         {
            if (_currentStair.IsLineOnRiserLine(wall.Line()))
            {
               continue;
            }

            var Openings = wall.GetAllOverlappingWallOpenings();

            foreach (var physOpening in Openings)
            {
               // for a physOpening there are always two rail handles
               for (int i = 0; i < 2; i++)
               {
                  totalLength += physOpening.RailProps.GetRailLength(i, false);
               }
            }
         }

         return totalLength;
      }

      #region IFramer Overrides

      /// <summary>
      /// Risers and treads are built before stringers; the remaining steps add priced items
      /// directly and do not depend on that order.
      /// </summary>
      private void Frame()
      {
         FrameRisersTreads();

         FrameRoughStringers();

         FrameFinishedTreads();

         FrameStartingStep();

         FrameSkirtWall();

         FrameSkirtOpen();
      }
      #endregion
      #region Worker Functions

      private void AddRiser(Polygon poly, PointD thickVec, double length)
      {
         _risers.Add(CreateItem(poly, "SKDDSR", thickVec, length));
      }

      private void AddTread(Polygon poly, PointD thickVec, double length)
      {
         _treads.Add(CreateItem(poly, _currentStair.IsExterior ? "SKDDRET" : "SKDDRT", thickVec, length));
      }

      private void AddRoughStringer(Polygon poly, PointD thickVec, double length)
      {
         _roughStringers.Add(CreateItem(poly, "SKDDSS", thickVec, length));
      }

      /// <summary>
      /// An unrecognised tag leaves the item's Material unset; every stored item records the
      /// current stair's ID.
      /// </summary>
      private FramingItem CreateItem(Polygon poly, string algoTag, PointD thickVec, double length)
      {
         var FI = new PolyFramingItem
            {
               ObjectID = _currentStair.ID
            };

         switch (algoTag)
         {
            case "SKDDSR":
               FI.Material = _riserItem;
               break;
            case "SKDDSS":
               FI.Material = _stringerItem;
               break;
            case "SKDDRET":
            case "SKDDRT":
               FI.Material = _treadItem;
               break;
         }

         FI.Polygon.Set(poly);
         FI.UpVector = thickVec;
         FI.Length = length;

         return FI;
      }

      /// <summary>
      /// Treads are forced to each-units after cutting, and Collate runs once all three collections
      /// and the direct items are in _materials.
      /// </summary>
      private void ProduceTakeOffItems()
      {
         Produce(_roughStringers);
         Produce(_risers);
         Produce(_treads, true);

         _materials.Collate();
      }

      /// <summary>
      /// Take a collection of framing items and produce take off items into a protected collection item. 
      /// </summary>
      /// <param name="items"></param>
      /// <param name="isUnitEA"></param>
      public void Produce(FramingItems items, bool isUnitEA = false)
      {
         // Appends the cutter's output to _materials without clearing, so repeated calls
         // accumulate.
         FramingItemCutter cutter = new FramingItemCutter();
         TakeOffItemCollection tois = cutter.GetTakeOffItems(items, _iHost, false);
         if (isUnitEA)
         {
            foreach (var toi in tois)
            {
               toi.Unit = TakeOffItemUnit.EA;
            }
         }
         _materials.AddRange(tois);
      }

      #endregion
      #region Data Access

      /// <summary>
      /// Return the live collections, which hold the items from the most recent Execute across all
      /// of that level's stairs.
      /// </summary>
      public FramingItems GetRoughStringers() { return _roughStringers; }
      public FramingItems GetRisers() { return _risers; }
      public FramingItems GetTreads() { return _treads; }

      #endregion

   }
}
