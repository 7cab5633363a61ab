/*
 * Part of the Level class: it defines the level's measurement variables and the macros that feed
 * them, collects the level's dimensioned objects, walks wall surfaces around a room, and registers
 * the level in the host's grouping tree. Variable definitions are cached in `_varDefs` under a
 * lock and rebuilt only when the request kind or the UI culture changes. The imperial and metric
 * definition sets differ in a few codes. The remaining private helpers run one-off repairs on a
 * level: clamping vertices to the floor, removing invalid sectors, shapes and reference points,
 * filling unset roof values, converting wall colours, and making object codes unique.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
   public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
   {                  
      #region overrides

      /// <summary>
      /// Override. Gather container dimensioned variables
      /// </summary>
      public override VariableDefs  GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
      {
         // Locking on the cache itself keeps one thread from clearing the list while another is
         // refilling or reading it.
         lock( _varDefs )
         {
            // The cache is rebuilt when this call or the previous one asks for non-line-item
            // variables, or when the UI culture differs from the one used for the last build. The
            // culture matters because the descriptions are localized resource strings. Two calls
            // with false in the same culture share one build; a call with true forces a rebuild,
            // and so does the next call after it.
            if (includeNonLineItemVariables ||
                 _lastVarDefRequestWasNonLineItem ||
                 Thread.CurrentThread.CurrentUICulture.Name != _lastVarDefLanguage
                 )
            {
               _varDefs.Clear();
               // Remembering the culture here is what lets the next call detect a language change.
               _lastVarDefLanguage = Thread.CurrentThread.CurrentUICulture.Name;
            }
            // Storing the flag after the check means a true request also invalidates the following
            // request.
            _lastVarDefRequestWasNonLineItem = includeNonLineItemVariables;
         
            // An empty list means either the first call or a cache just cleared above; a populated
            // list is returned as is.
            if (_varDefs.Count == 0)
            {
               // Imperial set. In the third argument, lengths use 1, areas use 2 and room volume
               // uses 3.
               if (!GetIsMetric())
               {
                  _varDefs.Add(new VariableDef("F", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, Sketch.Data.Res.RS.FLOOR_AREA));
                  _varDefs.Add(new VariableDef("C", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, Sketch.Data.Res.RS.CEILING_AREA));
                  _varDefs.Add(new VariableDef("TSF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, Sketch.Data.Res.RS.TOTAL_AREA));
                  _varDefs.Add(new VariableDef("RSF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, Sketch.Data.Res.RS.TOTAL_ROOF_AREA));
                  _varDefs.Add(new VariableDef("RSQ", SKT_DIM_UNIT.SKT_DIM_SQUARE, 2, Sketch.Data.Res.RS.TOTAL_ROOF_SQ));
                  _varDefs.Add(new VariableDef("IW", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, Sketch.Data.Res.RS.INTERIOR_WALL_AREA));
                  _varDefs.Add(new VariableDef("EW", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, Sketch.Data.Res.RS.EXTERIOR_WALL_AREA));
                  _varDefs.Add(new VariableDef("WC", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, Sketch.Data.Res.RS.WALL_AND_CEILING_AREA));
                  _varDefs.Add(new VariableDef("EPW", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.PERIMETER_LOWERCASE));
                  _varDefs.Add(new VariableDef("VAL", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.TOTAL_VAL_LEN_LOWERCASE));
                  _varDefs.Add(new VariableDef("HIP", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.TOTAL_HIP_LEN_LOWERCASE));
                  _varDefs.Add(new VariableDef("R", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.TOTAL_RIDGE_LEN_LOWERCASE));
                  _varDefs.Add(new VariableDef("FLASH", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.TOTAL_FLASH_LEN));
                  _varDefs.Add(new VariableDef("STEPFLASH", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.TOTAL_STEPFLASH_LEN));
                  _varDefs.Add(new VariableDef("P", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.SKETCH_TOTAL_PERIM_LEN));
                  _varDefs.Add(new VariableDef("EAVE", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.TOTAL_EAVE_LEN));
                  _varDefs.Add(new VariableDef("RAKE", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.TOTAL_RAKE_LEN));
                  // Total exterior wole level - Opening Square Feet
                  _varDefs.Add(new VariableDef("EWOSF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, Sketch.Data.Res.RS.EXTERIOR_WOSF));
                  //Total exterior wall Opening Straight Line Feet - the total straight line length of all openings
                  _varDefs.Add(new VariableDef("EWOSFD", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, Sketch.Data.Res.RS.EXTERIOR_WOSFD));
                  // Total exterior wall Openings Lineal Feet - * Sum of all openings in exterior walls
                  _varDefs.Add(new VariableDef("EWOLF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.EXTERIOR_WOLF));
                  // Total exterior wall Openings Perimeter - the sum of the perimeters of all openings in exterior walls
                  _varDefs.Add(new VariableDef("EWOP", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.EXTERIOR_WOP));
                  // Total interior walls LF  
                  _varDefs.Add(new VariableDef("WLF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.LINEAL_FEET_OF_WALLS));
                  // Volume of rooms
                  _varDefs.Add(new VariableDef("V", SKT_DIM_UNIT.SKT_DIM_FOOT, 3, Sketch.Data.Res.RS.ROOMS_VOLUME));
                  // The transition ridge and valley lengths are defined only while this spec
                  // switch is on.
                  if (IsOn(Spec.UsbrimeRelRoofTransitionVars))
                  {
                     _varDefs.Add(new VariableDef("TRID", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.TOTAL_TRAN_RID_LEN_LOWERCASE));
                     _varDefs.Add(new VariableDef("TVAL", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.TOTAL_TRAN_VAL_LEN_LOWERCASE));
                  }
               }
               else
               {
                  // Metric set. It mirrors the imperial one but uses the codes TSM and RSM, has no
                  // RSQ or WC entry, and uses WLM instead of WLF.
                  _varDefs.Add(new VariableDef("F", SKT_DIM_UNIT.SKT_DIM_METER, 2, Sketch.Data.Res.RS.FLOOR_AREA));
                  _varDefs.Add(new VariableDef("C", SKT_DIM_UNIT.SKT_DIM_METER, 2, Sketch.Data.Res.RS.CEILING_AREA));
                  _varDefs.Add(new VariableDef("TSM", SKT_DIM_UNIT.SKT_DIM_METER, 2, Sketch.Data.Res.RS.TOTAL_AREA));
                  _varDefs.Add(new VariableDef("RSM", SKT_DIM_UNIT.SKT_DIM_METER, 2, Sketch.Data.Res.RS.TOTAL_ROOF_AREA));
                  _varDefs.Add(new VariableDef("IW", SKT_DIM_UNIT.SKT_DIM_METER, 2, Sketch.Data.Res.RS.INTERIOR_WALL_AREA));
                  _varDefs.Add(new VariableDef("EW", SKT_DIM_UNIT.SKT_DIM_METER, 2, Sketch.Data.Res.RS.EXTERIOR_WALL_AREA));
                  _varDefs.Add(new VariableDef("EPW", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.PERIMETER_LOWERCASE));
                  _varDefs.Add(new VariableDef("VAL", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.TOTAL_VAL_LEN_LOWERCASE));
                  _varDefs.Add(new VariableDef("HIP", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.TOTAL_HIP_LEN_LOWERCASE));
                  _varDefs.Add(new VariableDef("R", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.TOTAL_RIDGE_LEN_LOWERCASE));
                  _varDefs.Add(new VariableDef("FLASH", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.TOTAL_FLASH_LEN));
                  _varDefs.Add(new VariableDef("STEPFLASH", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.TOTAL_STEPFLASH_LEN));
                  _varDefs.Add(new VariableDef("P", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.SKETCH_TOTAL_PERIM_LEN));
                  _varDefs.Add(new VariableDef("EAVE", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.TOTAL_EAVE_LEN));
                  _varDefs.Add(new VariableDef("RAKE", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.TOTAL_RAKE_LEN));
                  // Total exterior wole level - Opening Square Feet
                  _varDefs.Add(new VariableDef("EWOSF", SKT_DIM_UNIT.SKT_DIM_METER, 2, Sketch.Data.Res.RS.EXTERIOR_WOSF));
                  //Total exterior wall Opening Straight Line Feet - the total straight line length of all openings
                  _varDefs.Add(new VariableDef("EWOSFD", SKT_DIM_UNIT.SKT_DIM_METER, 2, Sketch.Data.Res.RS.EXTERIOR_WOSFD));
                  // Total exterior wall Openings Lineal Feet - * Sum of all openings in exterior walls
                  _varDefs.Add(new VariableDef("EWOLF", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.EXTERIOR_WOLF));
                  // Total exterior wall Openings Perimeter - the sum of the perimeters of all openings in exterior walls
                  _varDefs.Add(new VariableDef("EWOP", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.EXTERIOR_WOP));
                  // Total interior walls LF  
                  _varDefs.Add(new VariableDef("WLM", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.LINEAL_METERS_OF_WALLS));
                  // Volume of rooms
                  _varDefs.Add(new VariableDef("V", SKT_DIM_UNIT.SKT_DIM_METER, 3, Sketch.Data.Res.RS.ROOMS_VOLUME));
                  if (IsOn(Spec.UsbrimeRelRoofTransitionVars))
                  {
                     _varDefs.Add(new VariableDef("TRID", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.TOTAL_TRAN_RID_LEN_LOWERCASE));
                     _varDefs.Add(new VariableDef("TVAL", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.TOTAL_TRAN_VAL_LEN_LOWERCASE));
                  }
               }
               // The footing length entry is appended last in both unit systems: FLM for metric,
               // FLF for imperial.
               if (GetIsMetric())
               {
                  _varDefs.Add(new VariableDef("FLM", SKT_DIM_UNIT.SKT_DIM_METER, 1, Sketch.Data.Res.RS.LINEAL_METERS_OF_FOOTINGS));
               }
               else
               {
                  _varDefs.Add(new VariableDef("FLF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, Sketch.Data.Res.RS.LINEAL_FEET_OF_FOOTINGS));
               }
            }
            // The cached field itself is returned, so callers hold the same list a later call may
            // clear and refill.
            return _varDefs;
         }
      }
      /// <summary>
      /// Adds a fixed set of default variable references that depends only on the unit system; the
      /// point, display parameters and flags do not affect it, and the result is always true. Each
      /// code added here also exists in the definition set GetVariableDefs builds for the same unit
      /// system.
      /// </summary>
      public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
      {
         // Dimensions
         if (!GetIsMetric())
         {
            variables.Add(CreateVariableRef("TSF"));
            variables.Add(CreateVariableRef("RSF"));
            variables.Add(CreateVariableRef("RSQ"));
            variables.Add(CreateVariableRef("FLF"));
         }
         else
         {
            variables.Add(CreateVariableRef("RSM"));
            variables.Add(CreateVariableRef("IW"));
            variables.Add(CreateVariableRef("EW"));
            variables.Add(CreateVariableRef("EPW"));
            variables.Add(CreateVariableRef("FLM"));
         }

         return true;
      }   
      /// <summary>
      /// Registers macros over per-surface variables. EW gets the SF long name and EPW the PF long
      /// name of every wall surface that faces no room. EW is requested again for the exterior
      /// surfaces' SF names.
      /// </summary>
      public override void GetVariableRules(ExpressionEvaluator evaluator)
      {
         List<string> exteriorProperties = null;
         List<string> exteriorPerimProperties = null;
         bool createdMacro = false;

         // GetWallSurfaces yields only sides with no room, so room-facing surfaces never enter EW
         // or EPW.
         foreach (WallSurface surface in GetWallSurfaces())
         {
            // The lists are created on the first surface only, so a level with no free wall
            // surfaces creates neither macro.
            if (!createdMacro)
            {
               createdMacro = true;
               exteriorProperties = new List<string>();
               exteriorPerimProperties = new List<string>();
            }
            exteriorProperties.Add(surface.FormatLongVarName("SF"));
            exteriorPerimProperties.Add(surface.FormatLongVarName("PF"));
         }
         if (createdMacro)
         {
            evaluator.CreateMacro("EW").AddVariables(exteriorProperties);
            evaluator.CreateMacro("EPW").AddVariables(exteriorPerimProperties);
         }

         List<string> exteriorSurfaceProperties = null;
         bool createdMacro2 = false;

         // Same lazy pattern: with no exterior surfaces, no second EW request is made.
         foreach (ExteriorSurface exteriorSurface in GetExteriorSurfaces())
         {
            if (!createdMacro2)
            {
               createdMacro2 = true;
               exteriorSurfaceProperties = new List<string>();
            }
            exteriorSurfaceProperties.Add(exteriorSurface.FormatLongVarName("SF"));
         }
         if (createdMacro2)
         {
            evaluator.CreateMacro("EW").AddVariables(exteriorSurfaceProperties);
         }
      }


      #region LevelLib Methods

      /// <summary>
      /// Return an enumeration of wall surfaces that face no room
      /// </summary>
      IEnumerable<WallSurface> GetWallSurfaces()
      {
         // Each wall has two sides, 0 and 1. A wall with no room on either side yields both of its
         // surfaces. Because this is an iterator, the walls are read when the caller enumerates,
         // not when it calls.
         foreach (Wall wall in GetWalls(false) )
         {
            for (int s = 0; s < 2; s++)
            {
               if (wall.GetRoomID(s).IsNone())
               {
                  yield return wall.GetSurface(s);
               }
            }
         }
      }
      #endregion

      #endregion

      /// <summary>
      /// Only the Name property gets special handling; every other property goes straight to the
      /// base class. The rebuild and reposition flags add Structure or UpdatePropertyList to the
      /// update flags only when they are set and the result is not an error.
      /// </summary>
      public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
      {
         Result result = new Result();
         bool rebuildSketch = false;
         bool repositionSketch = false;
         switch (prop.ID)
         {
            case PropID.Name:
               var pStructure = GetStructure() as Structure;
               // The trimmed name is used only for the uniqueness check against the structure's
               // other levels, excluding this level's own ID; base.SetProperty receives the
               // property as passed in.
               var levelName = ((string)prop.Value).Trim();
               if (!pStructure.IsLevelNameValid(levelName, ID))
               {
                  // On a clash the name is not applied, and the caller gets RC_NAMED_OBJ_EXISTS
                  // with the localized message.
                  result.Set(ResultCodes.RC_NAMED_OBJ_EXISTS, Sketch.Data.Res.RS.LEVEL_PROPERTIES_LEVEL_UNIQUE);
               }
               else
               {
                  result = base.SetProperty(prop, ref updateFlags, dependentProps);
                  // A successful rename also adds SUPD_OTHERS to the caller's update flags.
                  updateFlags |= UpdateType.SUPD_OTHERS;
               }
               break;
            default:
               result = base.SetProperty(prop, ref updateFlags, dependentProps);
               break;
         }
         if (!result.IsError())
         {
            if (rebuildSketch)
            {
               updateFlags |= UpdateType.Structure;
            }
            if (repositionSketch)
            {
               updateFlags |= UpdateType.UpdatePropertyList;
            }
         }
         return result;
      }

      /// <summary>
      /// Wall segments should always be coincident, and this method can  be used to find 
      /// all wall segments that make up a closed path (a room), given a wall segment
      /// Returns one segment more than provided if surface is non-manhattan
      /// </summary>
      public WallSurfaces FindAdjacentWallSurfaces(WallSurface pStart, SktIDs pFilter)
      {
         // Walks from the start surface around the enclosed path and collects each wall surface it
         // passes. The walk begins at the wall adjacent to the start, so the start surface is
         // included only when the loop comes back around to it. A missing vertex or wall returns
         // whatever has been gathered so far, which can be empty.
         WallSurfaces surfaces = new WallSurfaces();

         WallBase pWall = pStart.GetWall() as WallBase;
         // A non-connected wall has no neighbours to walk, so both of its sides are returned.
         if (pWall.IsNonConnected())
         {
            surfaces.Add(pWall.GetSurface(0));
            surfaces.Add(pWall.GetSurface(1));
            return surfaces;
         }

         SktID vertexID = pWall.V0;
         LevelVertex pVertex = GetByID<LevelVertex>(vertexID);
         if (pVertex == null)
         {
            return surfaces;
         }

         // V0 is the starting end unless its Count is not 1, in which case V1 is used.
         if (pVertex.Count != 1)
         {
            vertexID = pWall.V1;
         }

         int wallSurface = pStart.Side;
         // reverseDir is true when the side seen from this end matches the start side. It fixes
         // the turning direction passed to GetAdjacentWallID and the side picked on each following
         // wall.
         bool reverseDir = pWall.GetSideFromEnd(vertexID, true) == wallSurface;
         int otherEnd = pWall.GetOtherEnd(vertexID);
         // The walk continues from the far end of the start wall.
         vertexID = pWall.GetVertexID(otherEnd);

         // retrieved the next wall in the sequence
         pVertex = GetByID<LevelVertex>(vertexID);
         if (pVertex == null)
         {
            return surfaces;
         }

         // The filter is passed through, so only walls it admits can become the next step.
         pVertex.GetAdjacentWallID(pWall.ID, out SktID wallID, out vertexID, !reverseDir, pFilter);
         Wall pAdjacentWall = this.GetByID<Wall>(wallID);
         if (pAdjacentWall == null)
         {
            return surfaces;
         }

         // set up the initial wallSurface var, so that walks itself around the
         // perimeter of the room in the correct direction
         wallSurface = pAdjacentWall.GetSideFromEnd(vertexID, reverseDir);

         // make sure that the initial wall shape is pointing the right direction
         otherEnd = pAdjacentWall.GetOtherEnd(vertexID);
         vertexID = pAdjacentWall.GetVertexID(otherEnd);
         // The first wall and side are recorded as the stop condition for the loop below.
         int initialWallSurface = wallSurface;
         SktID beginWallID = pAdjacentWall.ID;

         // keep walking around in a circle until we are back to the start
         do
         {
            WallSurface surface = pAdjacentWall.GetSurface(wallSurface);
            #region Non-Manhattan

            // return a non-manhatten wall surfaces
            if (surfaces.Contains(surface))
            {
               // Reaching a surface already collected ends the walk, which keeps an open or
               // repeating path from looping forever.
               break;
            }
            surfaces.Add(surface);


            // check to see if we're at the end of a series of non-manhattan walls
            var pVertxInner = GetByID<LevelVertex>(vertexID);
            if (pVertxInner == null)
            {
               break;
            }
            // A far-end vertex with Count 1 is a dead end. The walk turns back along the same
            // wall's other side and adds that surface as well, which is how a non-Manhattan path
            // returns one more surface than a closed room.
            if (pVertxInner.Count == 1)
            {
               wallSurface = wallSurface.Other();
               otherEnd = otherEnd.Other();
               vertexID = pAdjacentWall.GetVertexID(otherEnd);
               surface = pAdjacentWall.GetSurface(wallSurface);
               if (!surfaces.Contains(surface))
                  surfaces.Add(surface);
            }

            #endregion
            // move to the next wall segment
            pVertxInner = GetByID<LevelVertex>(vertexID);
            // If the vertex is missing, the call is skipped and wallID keeps its previous value.
            pVertxInner?.GetAdjacentWallID(pAdjacentWall.ID, out wallID, out vertexID, !reverseDir, pFilter);

            // An invalid ID means no adjacent wall passes the filter, so the path is open and the
            // walk stops.
            if (!IDMethods.IsValid(wallID))
            {
               break;
            }
            pAdjacentWall = this.GetByID<Wall>(wallID);
            wallSurface = pAdjacentWall.GetSideFromEnd(vertexID, reverseDir);
            // Equivalent to GetOtherEnd: if vertex 0 is the one just arrived at, the walk leaves
            // through end 1, otherwise through end 0.
            otherEnd = pAdjacentWall.GetVertexID(0) == vertexID ? 1 : 0;
            vertexID = pAdjacentWall.GetVertexID(otherEnd);
         }
         while (wallID != beginWallID || wallSurface != initialWallSurface);
         return surfaces;
      }


      /// <summary>
      /// Collects the level's dimensioned objects in three blocks, in this order: the directly
      /// selected sub-objects, then all their recursive descendants, then the walls themselves.
      /// Roofs are not added; only their walls, wall sectors and openings are. Child types not
      /// matched below, and not shapes, are skipped.
      /// </summary>
      public override void GetAllDimensioned(Dimensioneds dimObjs)
      {
         Dimensioneds ptrArraySubObjs = new Dimensioneds();
         Dimensioneds wallDimObjs = new Dimensioneds();

         SktID levelGroupID = GetGroup().ID;
         // Builds below 1900 keep the previous read order, both for the children here and for the
         // recursive walk below.
         var majorVersion = BuildNumber;

         IEnumerable<Dimensioned> _EnSortPrevOrd(IEnumerable<Dimensioned> c)
         {
            var c2 = new Dimensioneds(c);
            c2.Sort(Base.ComparePreviousReadOrder);
            return c2;
         }

         foreach (Dimensioned pDimObj in ((int)majorVersion < 1900) ? _EnSortPrevOrd(ChildrenOfType<Dimensioned>()) :ChildrenOfType<Dimensioned>() )
         {
            TypeID type = pDimObj.SketchType;
            switch (type)
            {
               case TypeID.ExteriorSurface:
               case TypeID.RefPoint:
               case TypeID.RefLine:
                  ptrArraySubObjs.Add(pDimObj);
                  break;
               case TypeID.Sector:
               {
                  Sector pSubObj = (Sector)pDimObj;
                  // Sectors and shapes count only when they belong directly to the level's own
                  // group.
                  if (pSubObj.GetGroup().ID == levelGroupID)
                  {
                     ptrArraySubObjs.Add(pSubObj);
                  }
               }
                  break;
               case TypeID.Wall:
               case TypeID.StaircaseWall:
               case TypeID.Fence:
               {
                  Wall pSubObj = (Wall)pDimObj;
                  // Walls are held back in their own list so they come after all surfaces and
                  // descendants in the result.
                  wallDimObjs.Add(pSubObj);
                  // Only sides without a valid room contribute their surface.
                  if (!pSubObj.Room0.IsValid())
                  {
                     ptrArraySubObjs.Add(pSubObj.GetSurface(0));
                  }
                  if (!pSubObj.Room1.IsValid())
                  {
                     ptrArraySubObjs.Add(pSubObj.GetSurface(1));
                  }
                  // Openings are added for fences, and for walls with no room on either side.
                  if (pSubObj.IsA(TypeID.Fence) ||
                      ((pSubObj.Room0.IsNone()) && (pSubObj.Room1.IsNone())))
                  {
                     foreach (WallOpening opening in pSubObj.GetWallOpenings())
                     {
                        ptrArraySubObjs.Add(opening);
                     }
                  }

               }
                  break;
               case TypeID.StdRoof2:
               {
                  StdRoof2 pSubObj = (StdRoof2)pDimObj;
                  foreach (RoofWall pRoofWall in pSubObj.GetWalls())
                  {
                     ptrArraySubObjs.Add(pRoofWall);
                  }
                  Sectors pRoofSectors = new Sectors();
                  pSubObj.GetWallSectors(pRoofSectors);
                  foreach (Sector pSector in pRoofSectors)
                  {
                     ptrArraySubObjs.Add(pSector);
                  }
                  foreach (WallOpening opening in pSubObj.GetWallOpenings())
                  {
                     ptrArraySubObjs.Add(opening);
                  }
               }
                  break;
               default:
                  if (pDimObj.IsA(TypeID.Shape))
                  {
                     Shape pSubObj = (Shape)pDimObj;
                     if (pSubObj.GetGroup().ID == levelGroupID)
                     {
                        ptrArraySubObjs.Add(pSubObj);
                     }
                  }
                  break;
            }
         }
         var pRecursiveDims = new Dimensioneds();
         foreach (Dimensioned pDimObj in ptrArraySubObjs)
         {
            if ((int)majorVersion < 1900)
            {
               // Descendants are collected in a separate list so that ptrArraySubObjs is not
               // modified while it is being enumerated.
               pRecursiveDims.AddRange(pDimObj.AllRecursivePrevOrder<Dimensioned>());
            }
            else
            {
               pRecursiveDims.AddRange(pDimObj.AllRecursive<Dimensioned>());
            }
         }
         ptrArraySubObjs.AddRange(pRecursiveDims);
         ptrArraySubObjs.AddRange(wallDimObjs);
         dimObjs.AddRange(ptrArraySubObjs);
      }

      public void InsertLevelIntoGrouping()
      {
         // The parameterless overload always re-parents existing child groups.
         InsertLevelIntoGrouping(true);
      }

      /// <summary>
      /// Ensures the parent structure is in the grouping first, because the level's element needs a
      /// parent ID. The parent is cast to Structure and Group, so it must be both.
      /// </summary>
      public void InsertLevelIntoGrouping(bool fixupChildren)
      {
         ((Structure)Parent).InsertStructureIntoGrouping();

         // GrpID 0 means the level has no grouping element yet; an existing element is left as is.
         if (GrpID == 0)
         {
            GroupingElement pGrpElem = new GroupingElement();
            InitializeGrpElem(pGrpElem);
            Document pDoc = Document;
            int parentID = ((Group)Parent).GrpID;
            // The parent ID falls back in order: the parent group's GrpID, then the document's
            // GrpID, then the document's GroupParentID.
            if (parentID == 0)
            {
               parentID = pDoc.GrpID;
               if (parentID == 0)
               {
                  parentID = pDoc.GroupParentID;
               }
            }
            pGrpElem.ParentID = parentID;
            pGrpElem.IsRoom = false;
            // The host fills in the element's ID through the ref parameter, and that ID is stored
            // as GrpID below.
            pDoc.Host.InsertGroupingElement(ref pGrpElem);

            GrpID = pGrpElem.ID;
            GroupParentID = parentID;
            UpdateSelf(pGrpElem);

            if (fixupChildren)
            {
               GroupingElementCollection grpElemAr = new GroupingElementCollection();

               foreach (Group pGroup in ChildrenOfType<Group>())
               {
                  // Subgroups are skipped, and so are groups with GrpID 0, which have no element
                  // to move.
                  if ((pGroup.IsSubGroup()) || (pGroup.GrpID == 0))
                     continue;
                  GroupingElement grpElem = new GroupingElement();
                  pGroup.InitializeGrpElem(grpElem);
                  grpElemAr.Add(grpElem);
               }

               // Existing child group elements are moved under the newly created level element in
               // one host call.
               if (grpElemAr.Count > 0)
                  Host.AttachToNewParent(GrpID, grpElemAr);
            }
         }
         // This step runs whether or not an element was just created. Horizontal sectors that are
         // still contained by the document itself, and not by a roof face or wire face, are moved
         // into the level's group.
         var pDocument = Document;
         var pLevelGroup = GetGroup();
         if (pLevelGroup != null)
         {
            var levelGroupID = pLevelGroup.ID;
            var docID = pDocument.ID;
            foreach (Sector pSector in GetSectors())
            {
               if (pSector.ContainGroupID == docID &&
                   pSector.IsVertical == false &&
                   !pSector.ContainRoofFace.IsValid() &&
                   !pSector.ContainWireFace.IsValid())
               {
                  pSector.ContainGroupID = levelGroupID;
               }
            }
         }
      }

      /// <summary>
      /// Replaces the sector's wall loop with a fresh closed triangle of three sector walls and
      /// three vertices. It then sets the sector's interior polygon from the parent object and runs
      /// the sector update algorithm with the focus point. The parent is looked up by ID.
      /// </summary>
      void SectorMorph(SktID parentID, SktFaceID roofFace, Sector pSector, PointD? pFocusPt)
      {
         PointD offsetPt = PointD.Origin;
         var parent = GetByID<Base>(parentID);
         // Outlines on a wall-type parent stay at Z 0; all others are lifted to the level's floor
         // elevation.
         if (!parent.IsA(TypeID.WallBase))
         {
            offsetPt = offsetPt.SetZ(FloorElev);
         }
         Transform translation = new Transform();
         translation.Translate(offsetPt);

         SktIDs multipleWall = new SktIDs();
         pSector.GetWallIDs(multipleWall);

         // This only unlinks the old wall IDs from the sector.
         foreach (SktID sktid in multipleWall)
         {
            pSector.DeleteWallID(sktid);
         }

         Wall[] segs = new Wall[3];
         LevelVertex[] verts = new LevelVertex[3];
         segs[0] = AddChildObject<SectorWall>();
         segs[1] = AddChildObject<SectorWall>();
         segs[2] = AddChildObject<SectorWall>();
         verts[0] = AddChildObject<LevelVertex>();
         verts[1] = AddChildObject<LevelVertex>();
         verts[2] = AddChildObject<LevelVertex>();

         for (int i = 0; i < 3; i++)
         {
            // j wraps with modulo 3, so when i is 2 the last wall joins vertex 2 back to vertex 0
            // and closes the triangle.
            int j = (i + 1) % 3;
            pSector.AddWallID(segs[i].ID);
            // Side 0 of each new wall faces the sector and side 1 faces no room.
            segs[i].SetRoomID(0, pSector.ID);
            segs[i].SetRoomID(1, 0);
            segs[i].SetVertexIDs(verts[i].ID, verts[j].ID);
            verts[i].AddWallID(segs[i].ID);
            verts[j].AddWallID(segs[i].ID);
            segs[i].Transform(translation);
            // Only verts[i] is translated in each pass, so each of the three vertices is moved
            // exactly once.
            verts[i].Transform(translation);
            segs[i].SetAttached(true);
            if (parent.IsA(TypeID.WallBase))
            {
               segs[i].SetOnWall(true);
            }
         }
         // Wall is tested before the other kinds. A parent that is none of the four kinds leaves
         // the interior polygon unchanged.
         if (parent.IsA(TypeID.Wall))
         {
            Transform surfaceTrans = new Transform();
            var pWall = (Wall)parent;
            var iSurface = pWall.ViewedSurface;
            Polygon pPoly = pWall.GetSurfacePoly(iSurface);
            // The viewed surface's polygon is moved into elevation space with the wall's elevation
            // transform before it is assigned.
            pWall.GetElevationTransforms(surfaceTrans, null, iSurface);
            pPoly.Transform(surfaceTrans);
            pSector.SetInteriorPolygon(pPoly);
         }
         else if (parent.IsA(TypeID.Room))
         {
            Room pRoom = (Room)parent;
            pSector.SetInteriorPolygon(pRoom.InteriorPolygon);
         }
         else if (parent.IsA(TypeID.StdRoof2))
         {
            Polygon pPoly = new Polygon();
            StdRoof2 pRoof = (StdRoof2)parent;
            pRoof.GetFacePolygon(roofFace, pPoly);
            pSector.SetInteriorPolygon(pPoly);
         }
         else if (parent.IsA(TypeID.RoofWall))
         {
            Transform surfaceTrans = new Transform();
            RoofWall pWall = (RoofWall)parent;
            int surface = pWall.ViewedSurface;
            pWall.GetElevationTransforms(surfaceTrans, null, surface);
            Polygons polygons = pWall.GetSurfacePolys(surface);
            // With a focus point, the first surface polygon containing it, after transformation,
            // becomes the interior. If none contains it, the interior is not changed.
            if (pFocusPt != null)
            {
               PointD ptPosition = pFocusPt.Value;
               foreach (Polygon poly in polygons)
               {
                  poly.Transform(surfaceTrans);
                  if (poly.IsPtInside(ptPosition))
                  {
                     pSector.SetInteriorPolygon(poly);
                     break;
                  }
               }
            }
            else
            {
               // Without a focus point, the first surface polygon is used, so the wall must have
               // at least one.
               polygons[0].Transform(surfaceTrans);
               pSector.SetInteriorPolygon(polygons[0]);
            }
         }
         AlgorithmFactory.NewSectorUpdate(pSector, pFocusPt)
            .UpdateShape();
      }



      /// <summary>
      /// Returns true, and changes nothing, when any of the given walls is being viewed in
      /// elevation. Otherwise every level vertex below the floor elevation is raised to it, keeping
      /// X and Y. For example, with a floor at 8, a vertex at Z 5 moves to Z 8, while one at Z 10
      /// stays.
      /// </summary>
      bool CleanupVerts(IEnumerable<WallBase> walls)
      {
         bool editingElev = false;

         foreach (WallBase pSeg in walls)
         {
            if (pSeg.ViewedInElevation)
            {
               editingElev = true;
               break;
            }
         }
         if (!editingElev)
         {
            var floorElev = FloorElev;

            foreach (LevelVertex pVertex in GetVerts())
            {
               if (pVertex.Z < floorElev)
               {
                  pVertex.Point = new PointD(pVertex.X, pVertex.Y, floorElev);
               }
            }
         }
         return editingElev;
      }


      /// <summary>
      /// Because of the Conditional attribute, calls to this method are compiled only into DEBUG
      /// builds.
      /// </summary>
      [Conditional("DEBUG")]
      void VerifySectors()
      {
         foreach (Sector pSector in GetSectors())
         {
            pSector.ValidatePosition();
         }
      }

      /// <summary>
      /// Gathers the IDs of sectors that fail validation, vertical sectors with no containing wall,
      /// and shapes that are invalid or whose surface ID no longer resolves. Deleting only after
      /// both loops keeps the sector and shape enumerations from changing while they run.
      /// </summary>
      void CleanupSectors()
      {
         var deletedIDs = new SktIDs();
         foreach (Sector pSector in GetSectors())
         {
            pSector.ValidatePosition();
            if (!pSector.IsValid)
            {
               deletedIDs.Add(pSector.ID);
            }
            else if (pSector.IsVertical && pSector.GetContainWall() == null)
            {
               deletedIDs.Add(pSector.ID);
            }
         }
         foreach (Shape pShape in GetShapes())
         {
            pShape.ValidatePosition();
            if ((pShape.GetByID<Dimensioned>(pShape.SurfaceID) == null) || (!pShape.IsValid))
            {
               deletedIDs.Add(pShape.ID);
            }
         }
         if (deletedIDs.Count != 0)
         {
            // All collected IDs are deleted in one call through the copy-groups-and-sectors
            // algorithm.
            AlgorithmFactory.NewCopyGroupsAndSectors(this)
               .Delete(deletedIDs, true);
         }
      }

      /// <summary>
      /// Reference line cleanup is delegated to each direct Roof2 child.
      /// </summary>
      void CleanupRefLines()
      {
         var pRoofs = ChildrenOfType<Roof2>();
         foreach (Roof2 pRoof in pRoofs)
         {
            pRoof.CleanupRefLineChildren();
         }
      }

      /// <summary>
      /// Reference points are gathered at any depth below the level. The invalid ones are deleted
      /// together after the scan, and DeleteByIDs is called even when the list is empty.
      /// </summary>
      void CleanupRefPoints()
      {
         var pRefPoints = AllRecursive<RefPoint>();
         SktIDs deletedIDs = new SktIDs();
         foreach (RefPoint pRefPoint in pRefPoints)
         {
            if (!pRefPoint.IsValid)
            {
               deletedIDs.Add(pRefPoint.ID);
            }
         }
         DeleteByIDs(deletedIDs);
      }


      /// <summary>
      /// A value of -1 marks a slope or hip width that is unset, and each one is computed from the
      /// roof's own geometry. Every roof then gets its half-hip type converted.
      /// </summary>
      void ConvertRoofs()
      {
         var pRoofs = ChildrenOfType<StdRoof2>();
         foreach (StdRoof2 pStdRoof in pRoofs)
         {
            if (pStdRoof.Slope == -1)
            {
               pStdRoof.Slope = pStdRoof.CalcSlope(0);
            }
            if (pStdRoof.HipWidth == -1)
            {
               // Hip width is computed only for hip and valley roofs. End 0 is used when it is a
               // hip end, otherwise end 1.
               if ((pStdRoof.RoofType == RoofType.Hip) ||
                   (pStdRoof.RoofType == RoofType.Valley))
               {
                  var dir = (pStdRoof.IsHipEnd(0)) ? 0 : 1;
                  pStdRoof.HipWidth = pStdRoof.CalcHipWidth(dir);
               }
            }
            pStdRoof.ConvertHalfHipType();
         }
      }


      /// <summary>
      /// Runs only on an exterior level, only while not already in wire-face mode, and only if roof
      /// wire-frame groups exist; it returns true only when it converts. The mode flag is set
      /// before the transfers, so later calls return false at once.
      /// </summary>
      public bool ConvertWireFrameGroupsToWireFaceGroups(SktID forbiddenLeaderId)
      {
         if (!IsExteriorLevel) return false;
         if (_isWireFaceGroupMode) return false;
         var wireFrameGroups = GetRoofWireFrameGroups();

         if (!wireFrameGroups.Any()) return false;

         _isWireFaceGroupMode = true;

         foreach (var wireFrameGroup in wireFrameGroups)
         {
            // The forbidden leader ID is passed to every group's transfer.
            RoofWireFace.TransferLeaderFace(wireFrameGroup,forbiddenLeaderId, false);
         }
         return true;
      }

      /// <summary>
      /// Makes every dimensioned code under the level unique, in processing order. The level comes
      /// first, then its descendants, so earlier objects keep their codes and later duplicates are
      /// renamed. For example, if two walls both carry code W1, the first keeps W1 and the second
      /// is given a uniquified code through ReCode.
      /// </summary>
      public void UniquifyCodes(bool fromConvert = false)
      {
         var codes = new Namespace();
         void Process(Dimensioned pDim)
         {
            var code = pDim.Code;
            // An empty or null code is first replaced with the object's default code, so defaults
            // also take part in the duplicate check.
            if (string.IsNullOrEmpty(code))
            {
               code = pDim.GetDefaultCode();
               pDim.Code = code;
            }
            if (codes.Contains(code))
            {
               codes.Uniquify(ref code);
               pDim.ReCode(code);
            }
            // Each final code is recorded so that later objects are checked against it.
            codes.Add(code);
         }
         codes.SetValidation(false);
         // first the level, free of children
         Process(this);
         // Conversion uses the previous read order, so the objects that keep their codes match
         // that earlier ordering.
         if (fromConvert)
         {
            foreach (Dimensioned pDim in AllRecursivePrevOrder<Dimensioned>())
            {
               Process(pDim);
            }
         }
         else
         {
            foreach (Dimensioned pDim in AllRecursive<Dimensioned>())
            {
               Process(pDim);
            }
         }
      }

      void ConvertWalls()
      {
         // Steps are chosen by the document's converted version. Below 121 colours are converted
         // from BGR to ARGB. Below 118, a colour of 0 is first set to -1, and then the BGR step
         // also runs.
         int convertVersion = Document.ConvertedVersion;
         var walls = ChildrenOfType<Wall>();
         foreach (Wall pWall in walls)
         {
            if (convertVersion < 118)
            {
               WallSurface pWSurface0 = pWall.GetSurface(0);
               WallSurface pWSurface1 = pWall.GetSurface(1);
               if (pWSurface0.SurfaceColor == 0)
               {
                  pWSurface0.SurfaceColor = -1;  //  color init to -1 for auto texture lookup
               }
               if (pWSurface1.SurfaceColor == 0)
               {
                  pWSurface1.SurfaceColor = -1;  //  color init to -1 for auto texture lookup
               }
            }

            // Fix wall color from BGR to ARGB
            if (convertVersion < 121)
            {
               WallSurface pWSurface0 = pWall.GetSurface(0);
               WallSurface pWSurface1 = pWall.GetSurface(1);
               pWSurface0.SurfaceColor = DrawProps.BgrToArgb(pWSurface0.SurfaceColor);
               pWSurface1.SurfaceColor = DrawProps.BgrToArgb(pWSurface1.SurfaceColor);
            }
         }
      }
   }
}
