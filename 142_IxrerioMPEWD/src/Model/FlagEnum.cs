namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Print options of a sketch level image (the displayFlags word EditGroupingPopupModel hands to
    /// IDocument.GetLevelPrintImageUIElement). No part holds these names or their bits, and the sketch
    /// print code tests none of them, so they set no bit: the level prints as with flags 0, as
    /// PreviousLossXm8SketchViewModel passes.
    /// </summary>
    public enum FlagEnum : uint
    {
        PRINT_NO_OPENING_ID = 0,
        SHOW_AREA_OPENINGS = 0,
        PRINT_NO_FLOORPLAN_PAGE_NUMBERS = 0,
        PRINT_NO_AREA_SCALE = 0,
        SHOW_DISTANCE = 0,
        SHOW_MODEL_UNITS = 0,
    }
}
