/*
 * Supplies ordered lists of frame material IDs for floor joists, floor beams and foundation sill
 * plates. The joist and beam lists are properties that read HostSettings.IsGlobalProduct and build
 * a new array on each get, dropping entries when it is true. The sill plate list is a field that
 * is set once.
 */
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using System.Collections.Generic;

namespace Sketch.Interface
{
  public static class FloorFramingEnums
  {
    public static FRAME_MATERIAL_ID[] gblFRMFLOORJ
    {
      get
      {
        // 29 entries with FRAMINGID_NONE at index 0. The collection expression builds a fresh
        // array on every get.
        FRAME_MATERIAL_ID[] array =
        [
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_9_LT,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_9,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_12_LT,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_12,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_12_GT,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_12_GT_GT,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_14_LT,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_14,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_14_GT,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_14_GT_GT,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_16_LT,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_16,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_16_GT,
          FRAME_MATERIAL_ID.FRAMINGID_TJI_16_GT_GT,
          FRAME_MATERIAL_ID.FRAMINGID_TRUSS_16,
          FRAME_MATERIAL_ID.FRAMINGID_TRUSS_22,
          FRAME_MATERIAL_ID.FRAMINGID_2x4J,
          FRAME_MATERIAL_ID.FRAMINGID_2x6J,
          FRAME_MATERIAL_ID.FRAMINGID_2x8J,
          FRAME_MATERIAL_ID.FRAMINGID_2x10J,
          FRAME_MATERIAL_ID.FRAMINGID_2x12J,
          FRAME_MATERIAL_ID.FRAMINGID_RIM,
          FRAME_MATERIAL_ID.FRAMINGID_RIM_GT,
          FRAME_MATERIAL_ID.FRAMINGID_RIM_GT_GT,
          FRAME_MATERIAL_ID.FRAMINGID_RIM_GT_GT_GT,
          FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_12,
          FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_14,
          FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_16
        ];
        if (HostSettings.IsGlobalProduct)
        {
          List<FRAME_MATERIAL_ID> list = new(array);
          // Removing the one entry leaves 28 and shifts every later entry down by one. For
          // example, FRAMINGID_TRUSS_16 moves from index 15 to 14, so an index taken from one list
          // does not name the same material in the other.
          list.Remove(FRAME_MATERIAL_ID.FRAMINGID_TJI_16_LT);
          return list.ToArray();
        }
        return array;
      }
    }

    public static FRAME_MATERIAL_ID[] gblFRMFLOORBEAMS
    {
      get
      {
        // This list has no FRAMINGID_NONE entry. The global branch drops FRAMINGID_BEAM_6, so
        // FRAMINGID_BEAM_8 moves from index 1 to 0.
        return !HostSettings.IsGlobalProduct ? new FRAME_MATERIAL_ID[4]
        {
          FRAME_MATERIAL_ID.FRAMINGID_BEAM_6,
          FRAME_MATERIAL_ID.FRAMINGID_BEAM_8,
          FRAME_MATERIAL_ID.FRAMINGID_BEAM_10,
          FRAME_MATERIAL_ID.FRAMINGID_BEAM_12
        } : new FRAME_MATERIAL_ID[3]
        {
          FRAME_MATERIAL_ID.FRAMINGID_BEAM_8,
          FRAME_MATERIAL_ID.FRAMINGID_BEAM_10,
          FRAME_MATERIAL_ID.FRAMINGID_BEAM_12
        };
      }
    }

    /// <summary>
    /// Every reader gets this same array instance, and it does not vary with
    /// HostSettings.IsGlobalProduct.
    /// </summary>
    public static FRAME_MATERIAL_ID[] gblFRMFOUNDSILLPLATE =
    [
      FRAME_MATERIAL_ID.FRAMINGID_NONE,
      FRAME_MATERIAL_ID.FRAMINGID_DRILLED_PLATE_4,
      FRAME_MATERIAL_ID.FRAMINGID_DRILLED_PLATE_6
    ];
  }
}
