namespace Jalterel.Core.Project.AnswerBase
{
    /// <summary>
    /// What a printed sketch page shows. Single bits, combined with SysMath.SetFlag into the sketch
    /// flags of a SketchCallbackParams.
    /// </summary>
    public enum SketchPageFlags
    {
        SF_PAGE_DIM = 1 << 0,
        SF_PAGE_MICRO_DATA = 1 << 1,
        SF_PAGE_AREAS = 1 << 2,
        SF_PAGE_WALLS = 1 << 3,
        SF_PAGE_ROOM_LABELS = 1 << 4,
        SF_PAGE_SCORE = 1 << 5
    }

    /// <summary>
    /// Image type of a whole sketch group graphic. The render callback draws that image type as a
    /// sketch grouping, from the whole sketch document rather than one level.
    /// </summary>
    public enum EstLevelDest
    {
        estLevelWork = (int)ABID.SUBROOM
    }

    /// <summary>
    /// Options of a sketch group graphic: single bits combined with SysMath.SetFlag into the sketch
    /// flags. CB_OPT_GRAPHIC_IMAGE_CLIPPED is the image type of that graphic, which the render
    /// callback draws as a sketch grouping.
    /// </summary>
    public enum CallbackOptions
    {
        CB_OPT_GRAPHIC_IMAGE = 1 << 0,
        CB_OPT_HIDE_ADJ_MWS = 1 << 1,
        CB_OPT_SELECT_SUBROOM = 1 << 2,
        CB_OPT_TRANSPARENT = 1 << 3,
        CB_OPT_NO_OFF_SHEETS = 1 << 4,
        CB_OPT_CREATE_EMPTY_VIEW = 1 << 5,
        CB_OPT_GRAPHIC_IMAGE_CLIPPED = (int)ABID.SUBROOM
    }
}
