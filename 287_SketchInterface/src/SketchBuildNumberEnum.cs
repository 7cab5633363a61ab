namespace Sketch.Interface
{
    /// <summary>
    /// We need to increment the number here anytime there is a reason to wipe out a user's session.
    /// </summary>
    public enum SketchBuildNumberEnum
    {
        /// <summary>
        /// Zero marks sessions saved before build numbers existed, so it must stay the lowest
        /// value.
        /// </summary>
        BUILD_PREDATES_BUILD_NUM = 0,
        BUILD_2014_SEP = 100,
        BUILD_2015_MAR = 200,
        BUILD_2015_DEC = 300,
        BUILD_2016_APR = 400,
        BUILD_2016_SEP_SU23 = 500,
        BUILD_2016_DEC_SU24 = 600,
        BUILD_2017_MAY_SU26 = 700,
        /// <summary>
        /// An in-between build squeezed after 700 without renumbering later entries; values must
        /// only grow, never be reused.
        /// </summary>
        BUILD_2017_MAY_SU26_POST_XO = 701,
        BUILD_2017_OCT_VIB = 800,
        BUILD_2018_FEB_XO = 900,
        BUILD_2018_JUN_XO = 1000,
        BUILD_2018_AUG_XO = 1100,
        BUILD_2018_SEP_XO = 1200,
        BUILD_2018_OCT_XO = 1300,
        BUILD_2019_JAN_XO = 1400,
        BUILD_2019_FEB_XO = 1500,
        BUILD_2019_MAR_XO = 1600,
        BUILD_2019_SEP_XO = 1700,
        BUILD_2019_OCT_XO = 1800,
        BUILD_2019_NOV_XO = 1900,
        BUILD_2020_JAN_XO = 2000,
        BUILD_2020_MAY = 2100,
        BUILD_2020_AUG = 2200,
        BUILD_2021_FEB = 2300,
        
        /// <summary>
        /// Saved sessions carry this number; raise CURRENT to a new, higher build whenever older
        /// sessions must be discarded. Gaps of 100 leave room for in-between builds such as 701.
        /// </summary>
        CURRENT = BUILD_2021_FEB,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // The build each came in is known nowhere in the tree, so each is taken as the current build:
        // documents of earlier builds keep the old behaviour, documents of this build get the new.
        SECTORWALLS_VISIBLE = CURRENT,
        FIXED_WALL_FRAME_STUD_NAMES = CURRENT,
        DECK_WALL_LENGTHEN = CURRENT,
        WALLOPEN_SF = CURRENT,
        BUILD_NUM_CORRECT_FLOP_TRANSFORM = CURRENT,
        BUILD_NUM_ENUMERATE_CHILDREN_IN_SECRET_ORDER = CURRENT,
        BUILD_NUM_ERASE_IS_DELETE = CURRENT,
    };
}
