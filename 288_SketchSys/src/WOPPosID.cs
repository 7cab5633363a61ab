namespace Sketch.Sys
{
    // Used in stair Wall Location Type logic
    // For Stairs that do not fit the standard stair walls
    // e.g. It may have no surface above the stair.
    // Ids start at 1, so upgraded houses from before this enum, will not fail.
    // NOTE: These are also used in the database, so keep consistent with those - lodDefWallObject table in TrpHouse.sql
    public enum WOPPosID
    {
        /// <summary>
        /// Zero is also the default for old records with no value stored, so the standard layout
        /// must stay at zero.
        /// </summary>
        WOP_POS_STANDARD = 0, // Standard type
        WOP_POS_END_TO_END = 1, // Meet as a continuous surface 
        /// <summary>
        /// These values are stored in the database, so an existing member must never be renumbered
        /// or reused.
        /// </summary>
        WOP_POS_MISSING_ABOVE_STAIR = 2, // No surface above the stair
        WOP_POS_MISSING_BELOW_STAIR = 3,  // No surface below the stair
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        OFF,
        WOP_POS_SHAPE_CENTERED_IN_YZ,
    }
}
