/*
 * Pastes into the level named by the paste's destination ID, or into the active view's level when
 * that ID is invalid. The paste runs only if the pasted object type passes the pasteable check,
 * and the level's result is stored in PasteResult.
 */
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public class PasteProcessor
    {
        private Paste _pastePrim;
        private View _activeView;
        private PointD _focusPt;

        public bool IsFromToolbarButtonPress { get; set; }
        public Result PasteResult { get; private set; }

        public PasteProcessor(Paste pastePrim, View activeView, PointD focusPt)
        {
            _pastePrim = pastePrim;
            _activeView = activeView;
            _focusPt = focusPt;
            PasteResult = new Result(ResultCodes.RC_OBJ_NOT_FOUND, "");
        }

        public ResultCodes Process(Document doc)
        {
            SktID paste_id = _pastePrim.GetDestObjectID();
            // An invalid destination ID falls back to the level shown in the active view.
            if (!IDMethods.IsValid(paste_id))
            {
                paste_id = _activeView.LevelID;
            }

            // The object is fetched as Base and then cast, so an ID that names something other
            // than a level gives null and the paste is skipped.
            Level level = doc.GetByID<Base>(paste_id) as Level;
            if (level != null && Validate.IsPasteable(_pastePrim.GetPasteObjType()))
            {
                PasteResult = level.Paste(_pastePrim, _activeView, _focusPt, IsFromToolbarButtonPress);
            }
            PasteResult.Set(ResultCodes.RC_NOT_HANDLED);
            return ResultCodes.RC_OK;
        }
    }
}
