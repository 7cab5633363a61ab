/*
 * Returns RC_OK as soon as any object has a printable sketch type, and RC_OBJ_NOT_FOUND when none
 * does or the document is empty.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
    public class IsPrintableProcessor
    {
        public ResultCodes Process(Document doc)
        {
            foreach (Base pObject in doc.AllRecursive<Base>())
            {
                if (Validate.IsPrintable(pObject.SketchType))
                    return ResultCodes.RC_OK;
            }
            return ResultCodes.RC_OBJ_NOT_FOUND;
        }
    }
}
