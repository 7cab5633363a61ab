/*
 * Applies property edits to a staircase, decides which properties the staircase exposes, and
 * computes named takeoff variables for it. SetProperty routes each property ID either to a field
 * or to the base room, ORs redraw flags into updateFlags, and marks walls dirty when the plan view
 * or property list must refresh. IsValidProperty gates the same IDs by exterior, landing, open,
 * angled-tread, ceiling-type and framing state, and hides some room properties outright.
 * GetVariable sums per-staircase calculations over this staircase and, for unformatted names, its
 * subgroups. It hands non-staircase members to their own GetVariable and falls back to dimensioned
 * variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using Sketch.Sys;
using Sketch.Sys.Extras;
using Sketch.CoreEnumerations;
using Action = System.Action;

namespace Sketch.Busi
{
   public partial class Staircase : Room
   {
      #region Inherits Room

      /// <summary>
      /// Validation failures return early, so the flags and the SetWallsDirty call at the end are
      /// skipped for that edit. Values arrive boxed in prop.Value and are cast to the type each
      /// case expects, so a value of another type throws InvalidCastException.
      /// </summary>
      public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
      {
         // Cases handled entirely here return this fresh Result untouched; only the cases that
         // delegate to the base replace it.
         Result result = new Result();
         switch (prop.ID)
         {
            // The base room stores these three; the staircase only adds its redraw flags once the
            // base accepts the value.
            case PropID.FloorHeight:
            case PropID.WallThickness:
            case PropID.FloorAbove:
            {
               result = base.SetProperty(prop, ref updateFlags, dependentProps);
               //dependent props have to be set.            
               if (result.IsError())
               {
                  // On a base error the flags stay as they were, and the error result is returned
                  // after the switch.
                  break;
               }

               // Full refresh of 3D, property list, plan view and material takeoff; most cases
               // below request this same set.
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
            }
            break;

            case PropID.RISER_COUNT:
            {
               // The count may arrive as an int or as a double; a double is truncated, so 12.7
               // becomes 12.
               int propValue = prop.Value is int ? (int)prop.Value : (int)(double)prop.Value;
               // With a stair below, one more riser than entered is stored, so entering 12 stores
               // 13. Zero stays zero, so a staircase can still be set to no risers.
               if (_stairBelow && propValue != 0)
               {
                  propValue++;
               }
               // The old count is kept so a failed width check can restore it.
               uint oldValue = RiserCount;
               if (propValue != RiserCount)
               {
                  RiserCount = (uint)propValue;
               }

               // The width check applies only to straight treads. When it fails, the count is
               // reverted and an error is returned with no flags added.
               if (!_angledTreads && !ValidateWidth(this))
               {
                  RiserCount = oldValue;
                  return new Result(ResultCodes.RC_VALIDATION_FAILED, Sketch.Data.Res.RC.GetStr("SKT_RESULT_INVALID_RISER_COUNT"));
               }

               // With no risers there is nothing to frame, so the construction type is cleared.
               if (RiserCount == 0)
               {
                  _staircaseConstruction = StaircaseFramingConstructionType.None;
               }

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.RISER_HEIGHT:
            {
               // Stored as given, with no range check in this case.
               RiserHeight = (double)prop.Value;

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.TOTAL_RISE:
            {
               TotalRise = (double)prop.Value;

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.TREAD_OVERHANG:
            {
               TreadOverhang = (double)prop.Value;

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.TREAD_BASE_HEIGHT:
            {
               TreadBaseHeight = (double)prop.Value;

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.ANGLED_TREADS:
            {
               _angledTreads = (bool)prop.Value;
               // The current orientation is swapped with the one saved at the previous toggle.
               // With orientation A and saved B, the toggle makes B current and saves A. With
               // nothing saved yet, A stays current and is also saved.
               PointD previousOrientation = _orientation;
               if (!_lastOrientation.IsZero())
               {
                  _orientation = _lastOrientation;
               }
               _lastOrientation = previousOrientation;
               // Runs after the swap so the adjustments see the restored orientation.
               DoAngledTreadAdjustments();
               if (_riserCount == 0)
               {
                  _staircaseConstruction = StaircaseFramingConstructionType.None;
               }

               // Angled treads turn continuous flooring cuts off; switching them off does not turn
               // the cuts back on.
               if (_angledTreads)
               {
                  ContinuousCutsEnabled = false;
               }

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.CALC_ABOVE_SURF:
            {
               bool value = (bool)prop.Value;
               CalcTopSurfaces = value;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.EXTERIOR:
            {
               // Toggling exterior in either direction resets every rail on the staircase walls to
               // its default options and sets the tread selection to the none option.
               bool propValue = (bool)prop.Value;
               IsExterior = propValue;
               SetRailingFramingPropertiesToDefaults();
               Treads = "NONE_OPTION";

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.CeilingType:
            {
               CeilingTypeID value = (CeilingTypeID)prop.Value;
               CeilingType = value;
               // A sloped ceiling resets both the top and base ceiling heights to the default;
               // other ceiling types keep their heights.
               if (value == CeilingTypeID.SLOPED_CEILING)
               {
                  TopCeilingHeight = DimDefs.DefaultCeilingHeight;
                  CeilingHeight = DimDefs.DefaultCeilingHeight;
               }

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.HEIGHT_TOP:
            {
               double value = (double)prop.Value;
               // For a flat ceiling, the top and base heights differ by the total rise, so setting
               // one derives the other. A top height of 96 with a total rise of 100 gives a base
               // height of 196. Other ceiling types store only the top height.
               if (CeilingType == CeilingTypeID.FLAT_CEILING)
               {
                  // A flat top height below the minimum is rejected before anything is stored.
                  if (value < DimDefs.MinCeilingHeight)
                  {
                     return new Result(ResultCodes.RC_VALIDATION_FAILED, Sketch.Data.Res.RC.GetStr("SKT_RESULT_HEIGHT_TOP"));
                  }
                  TopCeilingHeight = value;
                  CeilingHeight = value + TotalRise;
               }
               else
               {
                  TopCeilingHeight = value;
               }

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.HEIGHT_BASE:
            {
               double value = (double)prop.Value;
               // This is the inverse of the top-height case. A base height of 196 with a total
               // rise of 100 gives a top height of 96, and that top height must not fall below the
               // minimum ceiling height.
               if (CeilingType == CeilingTypeID.FLAT_CEILING)
               {
                  if (value - TotalRise < DimDefs.MinCeilingHeight)
                  {
                     return new Result(ResultCodes.RC_VALIDATION_FAILED, Sketch.Data.Res.RC.GetStr("SKT_RESULT_HEIGHT_BASE"));
                  }
                  CeilingHeight = value;
                  TopCeilingHeight = value - TotalRise;
               }
               else
               {
                  CeilingHeight = value;
               }

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.HEIGHT_LEVEL:
            {
               // Only a flat ceiling given as a measure with an option flag is handled. Anything
               // else is ignored, with no error and no flags.
               if (CeilingType != CeilingTypeID.FLAT_CEILING || !(prop.Value is MeasureWithOpt))
               {
                  break;
               }

               double floorLevelOffset = FloorLevelOffset;
               double value = ((MeasureWithOpt)prop.Value).Value;
               // A false option flag makes the level negative.
               if (!(bool)((MeasureWithOpt)prop.Value).OptValue)
               {
                  value = -value;
               }

               // The level must clear the floor offset, tread base height, total rise and minimum
               // ceiling height combined. With offset 0, base height 2 and rise 100, and if the
               // minimum were 84, any level below 186 fails.
               if (value < floorLevelOffset + TreadBaseHeight + TotalRise + DimDefs.MinCeilingHeight) //you can go below floor level on stepdown staircase
               {
                  return new Result(ResultCodes.RC_VALIDATION_FAILED, Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_CEILING_HEIGHT"));
               }
               else
               {
                  // Continuing that example, a level of 200 gives a base height of 198 and a top
                  // height of 98.
                  CeilingHeight = value - TreadBaseHeight - floorLevelOffset;
                  TopCeilingHeight = CeilingHeight - TotalRise;

                  updateFlags |= UpdateType.Update3D;
                  updateFlags |= UpdateType.UpdatePropertyList;
                  updateFlags |= UpdateType.UpdatePlanView;
                  updateFlags |= UpdateType.UpdateMaterialTakeoff;
               }
               break;

            }
            case PropID.STEP_LENGTH:
            {
               double value = (double)prop.Value;
               CeilingStepLength = value;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.STAIRCASE_CONSTRUCTION:
            {
               _staircaseConstruction = (StaircaseFramingConstructionType)prop.Value;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            // Framing selections store the chosen item's persisted name and refresh only the 3D
            // and plan views, not the property list or the takeoff.
            case PropID.SFRM_ROUGH_STRINGERS:
            {
               _roughStringers = ((SKDDItem)prop.Value).PersistName;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePlanView;
               break;
            }
            case PropID.SFRM_RISERS:
            {
               _risers = ((SKDDItem)prop.Value).PersistName;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePlanView;
               break;
            }
            case PropID.SHOW_STAIRCASE_REF_WIN:
            {
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePlanView;
               break;
            }
            case PropID.SFRM_FINISHED_TREADS:
            {
               FinishedTreads = ((SKDDItem)prop.Value).PersistName;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePlanView;
               break;
            }
            case PropID.SFRM_STARTING_STEP:
            {
               StartingStep = ((SKDDItem)prop.Value).PersistName;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePlanView;
               break;
            }
            case PropID.SFRM_SKIRT_WALL:
            {
               SkirtWall = ((SKDDItem)prop.Value).PersistName;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePlanView;
               break;
            }
            case PropID.SFRM_SKIRT_OPEN:
            {
               SkirtOpen = ((SKDDItem)prop.Value).PersistName;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePlanView;
               break;
            }
            case PropID.SFRM_TREADS:
            {
               _treads = ((SKDDItem)prop.Value).PersistName;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePlanView;
               break;
            }
            case PropID.SFRM_NUM_STRINGERS:
            {
               // The stringer count may arrive as a uint or as a double; a double is truncated by
               // the cast.
               _numRoughStringers = prop.Value is uint ? (uint)prop.Value : (uint)(double)prop.Value;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePlanView;
               break;
            }
            case PropID.STAIR_OVERCUT:
            {
               // Overcut refreshes only the 3D view and the material takeoff, so on its own it
               // does not mark the walls dirty.
               _stairOvercut = (double)prop.Value;
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.STAIR_OPEN:
            {
               // A closed stair cannot wrap its treads, and an open stair cannot use continuous
               // cuts. Each direction clears only the option it conflicts with.
               _isOpen = (bool)prop.Value;
               if (!_isOpen)
               {
                  _wrapTreads = false;
               }

               if (_isOpen)
               {
                  ContinuousCutsEnabled = false;
               }

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.STAIR_WRAP_TREAD:
            {
               _wrapTreads = (bool)prop.Value;

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.FLOORING_CUT_METHOD:
            {
               // On a landing the edit is ignored, with a successful result and no flags.
               if (IsALanding())
               {
                  break;
               }

               bool value = (bool)prop.Value;
               // True disables continuous cuts and sets their number to 0. False enables them with
               // one cut per stair, so three stairs give three cuts.
               ContinuousCutsEnabled = !value;
               NumContinuousCuts = value ? 0 : AllStairs.Count;

               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }
            case PropID.NUMBER_OF_CUTS:
            {
               if (IsALanding())
               {
                  break;
               }

               // Convert.ToInt32 accepts any convertible value; a double is rounded to the nearest
               // integer, with ties going to the even number.
               NumContinuousCuts = Convert.ToInt32(prop.Value);
               updateFlags |= UpdateType.Update3D;
               updateFlags |= UpdateType.UpdatePropertyList;
               updateFlags |= UpdateType.UpdatePlanView;
               updateFlags |= UpdateType.UpdateMaterialTakeoff;
               break;
            }

            //SKT.5875.XXX.textures
            case PropID.RenderMaterialTread:
               // Render materials only clear the cached render list. They add no update flags, so
               // the walls are not marked dirty because of them.
               _renderMaterialTread = (SktMaterialInfo)prop.Value;
               ClearRenderList();
               break;
            case PropID.RenderMaterialRiser:
               _renderMaterialRiser = (SktMaterialInfo)prop.Value;
               ClearRenderList();
               break;
            case PropID.TREAD_DEPTH:
               //not in props swith because when angled tread property is set, it updates tread depth property
               //so there's a lot of double updating when you work with the group.
               break;
            // The header carries no value and is accepted as a no-op that returns success.
            case PropID.CEILING_HEIGHT_HEADER:
               break;
            // Any other property goes to the room, and a full refresh is requested only if the
            // room accepts it.
            default:
            {
               result = base.SetProperty(prop, ref updateFlags, dependentProps);
               if (!result.IsError())
               {
                  updateFlags |= UpdateType.Update3D;
                  updateFlags |= UpdateType.UpdatePlanView;
                  updateFlags |= UpdateType.UpdatePropertyList;
                  updateFlags |= UpdateType.UpdateMaterialTakeoff;
               }
            }
            break;
         }

         // Any edit that leaves the plan view or property list flag on also marks the walls dirty.
         // Flags already set by the caller count too, because updateFlags is passed by ref.
         if (SktMath.IsFlagOn((uint)updateFlags, (uint)UpdateType.UpdatePlanView) || SktMath.IsFlagOn((uint)updateFlags, (uint)UpdateType.UpdatePropertyList))
         {
            SetWallsDirty();
         }

         return result;
      }

      /// <summary>
      /// Returns false for null and for any ID that no case enables. validProp starts false, so the
      /// excluded room properties near the end are hidden simply by reaching break.
      /// </summary>
      public override bool IsValidProperty(Property prop)
      {
         if (prop == null)
         {
            return false;
         }
         bool validProp = false;
         switch (prop.ID)
         {
            // Ceiling type and the floor, slab, footing and wall construction properties apply
            // only to interior staircases, and then only if the room accepts them.
            case PropID.CeilingType:
            case PropID.FloorConstruction:
            case PropID.FloorFramingJoistSpacing:
            case PropID.FloorFramingJoists:
            case PropID.FloorFramingRimBoard:
            case PropID.FloorFramingSheathing:
            case PropID.FloorFramingBeams:
            case PropID.FloorFramingDoBeams:
            //slab props
            case PropID.SlabThickness:
            case PropID.SlabIsReinforced:
            case PropID.SlabRebarSize:
            case PropID.SlabVertSpacing:
            case PropID.SlabHorzSpacing:
            //footings
            case PropID.FootingConstruction:
            case PropID.WallConstruction:
            {
               if (!IsExterior)
               {
                  validProp = base.IsValidProperty(prop);
               }
            }
            break;

            case PropID.EXTERIOR:
               // Exterior is offered only when GetIsMetric is false.
               validProp = !GetIsMetric();
               break;

            case PropID.RISER_COUNT:
            case PropID.TREAD_OVERHANG:
            case PropID.CALC_ABOVE_SURF:
            case PropID.TREAD_BASE_HEIGHT:
               validProp = true;
               break;
            case PropID.STAIR_OPEN:
               {
                  validProp = !IsALanding();
                  break;
               }
            case PropID.STAIR_OVERCUT:
               {
                  // Overcut is offered only when HasFlooring(true) reports flooring.
                  validProp = HasFlooring(true);
                  break;
               }
            case PropID.STAIR_WRAP_TREAD:
               {
                  // Wrapping needs a non-landing stair that is open and has flooring; this matches
                  // SetProperty clearing the wrap when the stair is closed.
                  validProp = !IsALanding() && IsStairOpen && HasFlooring(true);
                  break;
               }
            case PropID.RISER_HEIGHT:
            case PropID.TOTAL_RISE:
            {
               // Riser height and total rise are hidden while the riser count is zero.
               validProp = RiserCount != 0;
            }
            break;
            case PropID.TREAD_DEPTH:
               // Tread depth is offered only for straight treads.
               validProp = !_angledTreads;
            break;
            case PropID.HEIGHT_TOP:
            case PropID.HEIGHT_BASE:
            case PropID.STEP_LENGTH:
            {
               // Top and base heights need an interior staircase that does not have a stepped
               // ceiling.
               validProp = !IsExterior && CeilingType != CeilingTypeID.STEPPED_CEILING;
               if (validProp && prop.ID == PropID.STEP_LENGTH)
               {
                  validProp = CeilingType == CeilingTypeID.STEPPED_CEILING;
               }
            }
            break;
            case PropID.HEIGHT_LEVEL:
            {
               // The level entry is offered only for interior flat ceilings, the same case
               // SetProperty acts on.
               validProp = !IsExterior && CeilingType == CeilingTypeID.FLAT_CEILING;
            }
            break;
            //SKT-23142
            case PropID.CEILING_HEIGHT_HEADER:
               validProp = !IsExterior;
               break;
            case PropID.STAIRCASE_CONSTRUCTION:
            case PropID.SFRM_ROUGH_STRINGERS:
            case PropID.SFRM_RISERS:
            case PropID.SFRM_TREADS:
            case PropID.SFRM_NUM_STRINGERS:
            case PropID.SHOW_STAIRCASE_REF_WIN:
            {
               // When the host reports the stair-framing feature, all of these stay invalid.
               // Without it, the construction type is always offered and the other framing choices
               // need Framed construction. The reference window also needs at least one riser.
               if (!Host.HasFeature(ClientFeature.STAIR_FRAMING))
               {
                  validProp = (prop.ID == PropID.STAIRCASE_CONSTRUCTION || _staircaseConstruction== StaircaseFramingConstructionType.Framed);
                  if (prop.ID == PropID.SHOW_STAIRCASE_REF_WIN)
                  {
                     validProp = RiserCount > 0 && _staircaseConstruction == StaircaseFramingConstructionType.Framed;
                  }
               }
            }
            break;
            case PropID.ANGLED_TREADS:
            {
               validProp = true; //SKT-199237 to keep compatibility with older versions where exterior stairs could have angled treads
            }
            break;
            case PropID.FLOORING_CUT_METHOD_HEADER:
            case PropID.FLOORING_CUT_METHOD:
            {
               // Cut-method entries are hidden on landings, angled treads and open stairs, which
               // are the cases where SetProperty ignores or disables continuous cuts.
               validProp = !IsALanding() && !_angledTreads && !IsStairOpen;
               break;
            }
            case PropID.NUMBER_OF_CUTS:
            {
               // The cut count also needs continuous cuts to be enabled.
               validProp = !IsALanding() && !_angledTreads && ContinuousCutsEnabled && !IsStairOpen;
               break;
            }
            #region base class props we want to exclude
            //SKT-199237
            case PropID.GroupType:
            // These room properties reach break with validProp still false, which hides them on a
            // staircase.
            case PropID.CeilingHeight:
            case PropID.TallWall:
            case PropID.PeakHeight:
            case PropID.DistanceToPeak:
            case PropID.TrayHeight:
            case PropID.TrayDistance:
            case PropID.TrayRecessDistance:
            case PropID.FloorUserLayDirection:
            case PropID.FloorMaxFillPieces:
            case PropID.FloorMinimumFillCut:
            case PropID.FloorMinimumFillCutWidth:
            case PropID.FloorRoomOvercut:
            case PropID.RenderMaterialRiser:
            case PropID.RenderMaterialTread:
            #endregion
            break;
            default:
               // The room decides for every other property.
               validProp = base.IsValidProperty(prop);
               break;
         }

         return validProp;
      }

      /// <summary>
      /// First collects the rail settings of every overlapping wall opening and of both surfaces of
      /// each wall, then resets each one to its preferred defaults and sets HasRail. Elements
      /// without a rail are skipped, so this resets existing rails and does not add new ones.
      /// </summary>
      private void SetRailingFramingPropertiesToDefaults()
      {
         List<SharedBalusterProps> railProps = new List<SharedBalusterProps>();

         List<Wall> walls = GetWalls().ToList();
         foreach (Wall wall in walls)
         {
            foreach (WallOpening opening in wall.GetAllOverlappingWallOpenings())
            {
               if (opening.HasRail)
               {
                  SharedBalusterProps props = opening.RailProps;
                  railProps.Add(props);
               }
            }

            // Surfaces 0 and 1 of the wall are checked.
            for (int i = 0; i < 2; i++)
            {
               var wallSurface = wall.GetSurface(i);
               if (wallSurface.HasRail)
               {
                  SharedBalusterProps props = wallSurface.RailProps;
                  railProps.Add(props);
               }
            }
         }

         foreach (var railProp in railProps)
         {
            railProp.SetPrefOptionsToDefaults();
            railProp.HasRail = true;
         }
      }

      /// <summary>
      /// Extends the base list with the room type. The list returned by the base call is modified
      /// directly, so it must be mutable.
      /// </summary>
      public override IList<TypeID> GetAlternateMultiSelectionTypes()
      {
         IList<TypeID> types = base.GetAlternateMultiSelectionTypes();
         types.Add(TypeID.Room);
         return types;
      }

      /// <summary>
      /// Uses the room's label position unchanged.
      /// </summary>
      public override PointD GetAutoLabelPosition()
      {         
         return base.GetAutoLabelPosition();
      }

      #endregion Inherits Room

      /// <summary>
      /// value accumulates over every counted member. Most names add up, HH takes the largest, SH
      /// the smallest non-zero answer, and EA is set to 1. A name that nothing here or in the
      /// dimensioned fallback recognises returns false.
      /// </summary>
      public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
      {
         string unformattedVariable = variable;
         // When the result code reports the name was not formatted, subgroups are added to the
         // list below; otherwise only this staircase is counted.
         Result unformatResult = UnformatVarName(ref unformattedVariable);
         value = 0;
         bool isMetric = GetIsMetric();

         // Upper-casing makes the comparisons below ignore case, but non-staircase members still
         // receive the original name.
         string varName = unformattedVariable.ToUpper();
         bool foundVariable = false;
         Groups rooms = new Groups();
         Groups subGroups = new Groups();
         rooms.Add(this);
         if (unformatResult.Code == ResultCodes.BUSINESS_VARIABLE_NOT_FORMATTED)
         {
            GetSubGroups(subGroups);
            rooms.AddRange(subGroups);
         }

         // Staircases with a valid shape compute from their own geometry, and staircases with an
         // invalid shape contribute nothing. Other groups answer through their own GetVariable.
         int roomCount = rooms.Count;
         for (int j = 0; j < roomCount; j++)
         {
            if (rooms[j].IsA(TypeID.Staircase))
            {
               Staircase staircase = (Staircase)rooms[j];
               if (staircase.IsValidShape())
               {
                  // When this staircase is exterior, these names are marked found but add nothing,
                  // and continue skips the remaining checks for this member.
                  if (IsExterior)
                  {
                     if (varName.Equals("C") ||
                                        varName.Equals("PC") ||
                                        varName.Equals("W") ||
                                        varName.Equals("WC") ||
                                        varName.Equals("HH") ||
                                        varName.Equals("SH") ||
                                        varName.Equals("PF"))
                     {
                        foundVariable = true;
                        continue;
                     }
                  }

                  if (varName.Equals("C") ||
                                varName.Equals("CAS"))
                  {
                     // C and CAS both add the CalcCAS result.
                     value += staircase.CalcCAS(isMetric);
                     foundVariable = true;
                  }
                  else if (varName.Equals("F") ||
                           varName.Equals("FAS") ||
                           varName.Equals("SY") ||
                           varName.Equals("SYAS") ||
                           varName.Equals("FLR_RMV") ||
                           varName.Equals("FLR_RMV_AS") ||
                           varName.Equals("FLR_RMV_BS"))
                  {
                     double floorValue = 0;
                     // FLR_RMV_BS uses CalcFBS. The other names in this group use CalcFAS, passing
                     // true only for FLR_RMV and FLR_RMV_AS.
                     if (varName.Equals("FLR_RMV_BS"))
                     {
                        floorValue += staircase.CalcFBS(isMetric);
                     }
                     else
                     {
                        bool useFloorAbove = varName.Equals("FLR_RMV") || varName.Equals("FLR_RMV_AS");
                        floorValue += staircase.CalcFAS(isMetric, useFloorAbove);
                     }

                     if (varName.Equals("SY") || varName.Equals("SYAS"))
                     {
                        // SY and SYAS take the same floor figure divided by 9, so 45 becomes 5.
                        floorValue /= 9;
                     }
                     
                     value += floorValue;
                     foundVariable = true;
                  }
                  else if (varName.Equals("PC") ||
                           varName.Equals("PCAS"))
                  {
                     value += staircase.CalcPC(isMetric, true);
                     foundVariable = true;
                  }
                  else if (varName.Equals("PF") ||
                           varName.Equals("PAS"))
                  {
                     value += staircase.CalcPF(isMetric, true);
                     foundVariable = true;
                  }
                  else if (varName.Equals("EA")) //SKT-193811: Used in Verti to verify auto created stairs doesn't have extrusion
                  {
                     // EA is set rather than added, so it stays 1 however many members match.
                     value = 1;
                     foundVariable = true;
                  }
                  else if (varName.Equals("HH"))
                  {                    
                     // HH keeps the largest base ceiling height among members, each divided by a
                     // constant that depends on the unit system; 3048 in non-metric gives 2.
                     double height = staircase._baseCeilingHeight / (isMetric ? 5000.0 : 1524.0);
                     if (SktMath.DoubleGT(height, value))
                     {
                        value = height;
                     }

                     foundVariable = true;
                  }
                  else if (varName.Equals("LL"))
                  {
                     double length = GetWidthLength(staircase, false);
                     // Length is added only when this staircase is the sole member or the member
                     // is not a subgroup, so subgroup staircases add nothing when listed with
                     // their parent.
                     if (roomCount == 1 || !staircase.IsSubGroup())
                     {
                        value += length / (isMetric ? 5000.0 : 1524.0);
                     }

                     foundVariable = true;
                  }
                  else if (varName.Equals("WW"))
                  {
                     double width = GetWidthLength(staircase, true);
                     if (roomCount == 1 || !staircase.IsSubGroup())
                     {
                        value += width / (isMetric ? 5000.0 : 1524.0);
                     }

                     foundVariable = true;
                  }
                  else if (varName.Equals("W") ||
                           varName.Equals("WAS") ||
                           varName.Equals("WC") ||
                           varName.Equals("WCAS"))
                  {
                     // W and WAS add CalcWAS; WC and WCAS add CalcCAS on top of it.
                     value += staircase.CalcWAS(isMetric);
                     if (varName.Equals("WC") ||
                                         varName.Equals("WCAS"))
                     {
                        value += staircase.CalcCAS(isMetric);
                     }
                     foundVariable = true;
                  }
                  else if (varName.Equals("TC"))
                  {
                     // TC and RC add the tread count and the adjusted riser count of each member.
                     value += staircase.TreadCount;
                     foundVariable = true;
                  }
                  else if (varName.Equals("RC"))
                  {
                     value += staircase.AdjRiserCount;
                     foundVariable = true;
                  }
                  else if (varName.Equals("V") ||
                           varName.Equals("VAS"))
                  {
                     value += staircase.CalcV(isMetric, true);
                     foundVariable = true;
                  }
                  else if (varName.Equals("FLR_RPL") ||
                           varName.Equals("FLR_RPL_AS") ||
                           varName.Equals("FLR_RPL_BS"))
                  {
                     // Replaced-flooring totals come from the document's estimator, keyed by the
                     // flooring group name for this item and staircase and limited to the stairs
                     // above or below.
                     StairSections stairSections = StairSections.NONE;
                     if (varName.Equals("FLR_RPL") ||
                            varName.Equals("FLR_RPL_AS"))
                     {
                        stairSections = StairSections.ABOVE;
                     }
                     else if (varName.Contains("FLR_RPL_BS"))
                     {
                        stairSections = StairSections.BELOW;
                     }

                     Document doc = Document;
                     value += doc.GetFlooringEstimator().GetFlooringReplaceTotalsByGroup(BusiCore.GetFlooringGroupName(item, staircase), stairSections);
                     foundVariable = true;
                  }
                  else if (varName.Equals("F+WC") ||
                           varName.Equals("FWCAS"))
                  {
                     // F+WC and FWCAS add the floor figure (with false), the wall figure and the
                     // ceiling figure. The BS names below use the CalcFBS, CalcWUS and CalcCUS
                     // counterparts.
                     double floorValue = staircase.CalcFAS(isMetric, false);
                     value += floorValue;
                     value += staircase.CalcWAS(isMetric);
                     value += staircase.CalcCAS(isMetric);
                     foundVariable = true;
                  }
                  else if (varName.Equals("FWCBS"))
                  {

                     value += staircase.CalcFBS(isMetric);
                     value += staircase.CalcWUS(isMetric);
                     value += staircase.CalcCUS(isMetric);
                     foundVariable = true;
                  }
                  else if (varName.Equals("WCBS"))
                  {
                     value += staircase.CalcWUS(isMetric);
                     value += staircase.CalcCUS(isMetric);
                     foundVariable = true;
                  }
                  else if (varName.Equals("WBS"))
                  {

                     value += staircase.CalcWUS(isMetric);

                     foundVariable = true;
                  }
                  else if (varName.Equals("FBS"))
                  {
                     value += staircase.CalcFBS(isMetric);
                     foundVariable = true;
                  }
                  else if (varName.Equals("SYBS"))
                  {
                     // SYBS divides the CalcFBS figure by 9.
                     double floorValue = staircase.CalcFBS(isMetric);
                     value += floorValue / 9.0;
                     foundVariable = true;
                  }
                  else if (varName.Equals("CBS"))
                  {
                     value += staircase.CalcCUS(isMetric);
                     foundVariable = true;
                  }
                  else if (varName.Equals("PBS"))
                  {
                     // The BS variants pass false where the plain names pass true to CalcPF,
                     // CalcPC and CalcV.
                     value += staircase.CalcPF(isMetric, false);
                     foundVariable = true;
                  }
                  else if (varName.Equals("PCBS"))
                  {
                     value += staircase.CalcPC(isMetric, false);
                     foundVariable = true;
                  }
                  else if (varName.Equals("VBS"))
                  {
                     value += staircase.CalcV(isMetric, false);
                     foundVariable = true;
                  }
               }
            }
            else
            {
               double roomValue;
               // For these members, HH keeps the largest answer and SH the smallest, with 0
               // treated as no value yet, so answers of 8 and 10 give 8. All other names are
               // summed.
               if (rooms[j].GetVariable(variable, out roomValue, item, includeNonLineItemVariables))
               {
                  if (varName.Equals("HH"))
                  {
                     if (SktMath.DoubleGT(roomValue, value))
                     {
                        value = roomValue;
                     }
                  }
                  else if (varName.Equals("SH"))
                  {
                     if (SktMathExt.EQ0(value) || SktMathExt.LT(roomValue, value))
                     {
                        value = roomValue;
                     }
                  }
                  else
                  {
                     value += roomValue;
                  }

                  foundVariable = true;
               }
            }
         }

         // These names return here whether found or not, so they never fall back to dimensioned
         // variables.
         if (varName.Equals("W") ||
             varName.Equals("WAS") ||
             varName.Equals("WBS") ||
             varName.Equals("WC") ||
             varName.Equals("WCAS") ||
             varName.Equals("WCBS") ||
             varName.Equals("C") ||
             varName.Equals("CAS") ||
             varName.Equals("CBS") ||
             varName.Equals("PC") ||
             varName.Equals("PCAS") ||
             varName.Equals("PCBS"))
         {
            return foundVariable;
         }

         if (!foundVariable)
         {
            // A name matched nowhere above is tried as a dimensioned variable; that call's out
            // parameter replaces value.
            if (CheckDimensionedVariable(variable, out value, item, includeNonLineItemVariables))
            {
               foundVariable = true;
            }
         }

         return foundVariable;
      }
   }
}
