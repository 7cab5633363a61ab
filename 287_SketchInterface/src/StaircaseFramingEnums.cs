/*
 * Supplies, for each staircase part, the ordered list of frame material IDs to choose from: rough
 * stringers, risers, treads, starting steps, and wall-side and open-side skirts. Each property
 * reads HostSettings.IsGlobalProduct on every access and returns a newly built array, so a change
 * to that flag shows on the next read. When the flag is true, every entry other than
 * FRAMINGID_NONE is a FRAMINGID_UK_ ID. Every list starts with FRAMINGID_NONE, and in each
 * property FRAMINGID_NONE is the only ID the two branches share. A nested FramingType enum and a
 * fixed array of resource tag strings sit alongside the lists.
 */
using Sketch.CoreEnumerations;
using Sketch.Data.Res;

namespace Sketch.Interface
{
  public static class StaircaseFramingEnums
  {
    public static FRAME_MATERIAL_ID[] ROUGH_STRINGERS
    {
      get
      {
        // 6 entries when the flag is false, 3 when it is true. A stringer ID from one branch never
        // appears in the other.
        return !HostSettings.IsGlobalProduct ? new FRAME_MATERIAL_ID[6]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_STRSTR,
          FRAME_MATERIAL_ID.FRAMINGID_STRSTRT,
          FRAME_MATERIAL_ID.FRAMINGID_STRSTRE,
          FRAME_MATERIAL_ID.FRAMINGID_STRSTRC,
          FRAME_MATERIAL_ID.FRAMINGID_STRSTREX
        } : new FRAME_MATERIAL_ID[3]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTRHW,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTRSW
        };
      }
    }

    public static FRAME_MATERIAL_ID[] RISERS
    {
      get
      {
        // 11 or 3 entries. The order is FRAMINGID_NONE, then the rough IDs of RISERS_ROUGH, then
        // the finished IDs of RISERS_FINISHED in their same order. That makes this the union of
        // those two lists in both branches; in the global branch it equals RISERS_FINISHED,
        // because the rough list adds nothing there.
        return !HostSettings.IsGlobalProduct ? new FRAME_MATERIAL_ID[11]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISER,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISER_G,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISER_P,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISER_G_P,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERC,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERC_G,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERH,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERH_P,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERH_G,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERH_G_P
        } : new FRAME_MATERIAL_ID[3]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRRISHW,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRRISSW
        };
      }
    }

    public static FRAME_MATERIAL_ID[] RISERS_ROUGH
    {
      get
      {
        // In the global branch the only entry is FRAMINGID_NONE, so no rough riser material can be
        // chosen when the flag is true.
        return !HostSettings.IsGlobalProduct ? new FRAME_MATERIAL_ID[3]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISER,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISER_G
        } : new FRAME_MATERIAL_ID[1]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE
        };
      }
    }

    public static FRAME_MATERIAL_ID[] RISERS_FINISHED
    {
      get
      {
        // This is RISERS without FRAMINGID_STRRISER and FRAMINGID_STRRISER_G, so 11 − 2 = 9
        // entries. The global branch holds the same three IDs as the global RISERS.
        return !HostSettings.IsGlobalProduct ? new FRAME_MATERIAL_ID[9]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISER_P,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISER_G_P,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERC,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERC_G,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERH,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERH_P,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERH_G,
          FRAME_MATERIAL_ID.FRAMINGID_STRRISERH_G_P
        } : new FRAME_MATERIAL_ID[3]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRRISHW,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRRISSW
        };
      }
    }

    public static FRAME_MATERIAL_ID[] TREADS
    {
      get
      {
        // 5 or 2 entries. FRAMINGID_STRTRD_P is the only non-NONE ID shared with FINISHED_TREADS.
        // The global FRAMINGID_UK_STRTRSW does not appear in the global FINISHED_TREADS.
        return !HostSettings.IsGlobalProduct ? new FRAME_MATERIAL_ID[5]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRD,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRD_G,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRD_P,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRD_G_P
        } : new FRAME_MATERIAL_ID[2]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRTRSW
        };
      }
    }

    public static FRAME_MATERIAL_ID[] EXTERIOR_TREADS
    {
      get
      {
        // At 17 entries this is the longest staircase list. It is also the only one built from the
        // FRAMINGID_2x… and FRAMINGID_5_4x6… IDs. When the flag is true it shrinks to
        // FRAMINGID_NONE alone.
        return !HostSettings.IsGlobalProduct ? new FRAME_MATERIAL_ID[17]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_2x4F,
          FRAME_MATERIAL_ID.FRAMINGID_2x6F,
          FRAME_MATERIAL_ID.FRAMINGID_2x8F,
          FRAME_MATERIAL_ID.FRAMINGID_2x10F,
          FRAME_MATERIAL_ID.FRAMINGID_2x12F,
          FRAME_MATERIAL_ID.FRAMINGID_2x4T,
          FRAME_MATERIAL_ID.FRAMINGID_2x4C,
          FRAME_MATERIAL_ID.FRAMINGID_2x4R,
          FRAME_MATERIAL_ID.FRAMINGID_5_4x6T1,
          FRAME_MATERIAL_ID.FRAMINGID_5_4x6T2,
          FRAME_MATERIAL_ID.FRAMINGID_2x6T,
          FRAME_MATERIAL_ID.FRAMINGID_2x6C,
          FRAME_MATERIAL_ID.FRAMINGID_2x6R,
          FRAME_MATERIAL_ID.FRAMINGID_2x8T,
          FRAME_MATERIAL_ID.FRAMINGID_2x10T,
          FRAME_MATERIAL_ID.FRAMINGID_2x12T
        } : new FRAME_MATERIAL_ID[1]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE
        };
      }
    }

    public static FRAME_MATERIAL_ID[] FINISHED_TREADS
    {
      get
      {
        // 8 or 2 entries. Apart from FRAMINGID_STRTRD_P, all of the first branch's real materials
        // are FRAMINGID_STRTRDH… IDs.
        return !HostSettings.IsGlobalProduct ? new FRAME_MATERIAL_ID[8]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRD_P,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRDH,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRDH_P,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRDH_G,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRDH_G_P,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRDHC,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRDHC_G
        } : new FRAME_MATERIAL_ID[2]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRTRHW
        };
      }
    }

    public static FRAME_MATERIAL_ID[] STARTING_STEP
    {
      get
      {
        // 6 or 5 entries. The global branch pairs each of its two FRAMINGID_UK_STRSTEP IDs with a
        // _P variant, giving 1 + 2 × 2 = 5.
        return !HostSettings.IsGlobalProduct ? new FRAME_MATERIAL_ID[6]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRDDD,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRDDD_G,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRDDF,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRDDS,
          FRAME_MATERIAL_ID.FRAMINGID_STRTRDDS_G
        } : new FRAME_MATERIAL_ID[5]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTEPHW,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTEPHW_P,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTEPSW,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTEPSW_P
        };
      }
    }

    public static FRAME_MATERIAL_ID[] SKIRT_WALL
    {
      get
      {
        // This is the only staircase property whose global branch is longer than the other, 5
        // entries against 3.
        return !HostSettings.IsGlobalProduct ? new FRAME_MATERIAL_ID[3]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_FNCSKRT,
          FRAME_MATERIAL_ID.FRAMINGID_FNCSKRTH
        } : new FRAME_MATERIAL_ID[5]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRAPHW,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRAPL,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRAPMDF,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRAPSW
        };
      }
    }

    public static FRAME_MATERIAL_ID[] SKIRT_OPEN
    {
      get
      {
        // 5 or 2 entries. None of its non-NONE IDs appear in SKIRT_WALL, in either branch, so the
        // wall side and open side draw from separate sets.
        return !HostSettings.IsGlobalProduct ? new FRAME_MATERIAL_ID[5]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_FNCSKRTO,
          FRAME_MATERIAL_ID.FRAMINGID_FNCSKRTOH,
          FRAME_MATERIAL_ID.FRAMINGID_FNCSKB,
          FRAME_MATERIAL_ID.FRAMINGID_FNCSKB_P
        } : new FRAME_MATERIAL_ID[2]
        {
          FRAME_MATERIAL_ID.FRAMINGID_NONE,
          FRAME_MATERIAL_ID.FRAMINGID_UK_STRAPOL
        };
      }
    }

    /// <summary>
    /// Members take implicit values 0 to 3 in declaration order, so RoughStringer is 0 and
    /// FinishStringer is 3. Reordering or inserting members changes those integer values.
    /// </summary>
    public enum FramingType
    {
      RoughStringer,
      Riser,
      Tread,
      FinishStringer,
    }

    /// <summary>
    /// Unlike the properties above, this is a field. Its 23 RS strings are read once, when the
    /// type's static fields are initialized, and the same array instance is returned on every
    /// access, whatever HostSettings.IsGlobalProduct is.
    /// </summary>
    public static string[] STAIRCASE_TAGS =
    [
      RS.SKETCH_IH_TAG_OTHERS,
      RS.SKETCH_IH_TAG_BALUSTER_DOWEL,
      RS.SKETCH_IH_TAG_BALUSTER_METAL,
      RS.SKETCH_IH_TAG_BALUSTER_SQUARE,
      RS.SKETCH_IH_TAG_FALSE_CAP_TREADS_NO_RETURN,
      RS.SKETCH_IH_TAG_FALSE_CAP_TREADS_WITH_RETURN,
      RS.SKETCH_IH_TAG_FINISHED_RISERS,
      RS.SKETCH_IH_TAG_FINISH_TREAD,
      RS.SKETCH_IH_TAG_FITTING,
      RS.SKETCH_IH_TAG_HANDRAIL,
      RS.SKETCH_IH_TAG_NEWEL_BOX,
      RS.SKETCH_IH_TAG_NEWEL_OVER_THE_POST,
      RS.SKETCH_IH_TAG_NEWEL_POST_TO_POST,
      RS.SKETCH_IH_TAG_RAILING_SHOE,
      RS.SKETCH_IH_TAG_RAILING_WALL_CAP,
      RS.SKETCH_IH_TAG_ROUGH_RISERS,
      RS.SKETCH_IH_TAG_ROUGH_TREAD,
      RS.SKETCH_IH_TAG_SKIRT_APRON_OPEN_SIDE,
      RS.SKETCH_IH_TAG_SKIRT_APRON_WALL_SIDE,
      RS.SKETCH_IH_TAG_STARTING_STEP,
      RS.SKETCH_IH_TAG_STRINGERS,
      RS.SKETCH_IH_TAG_TURNOUT,
      RS.SKETCH_IH_TAG_VOLUTE
    ];
  }
}
