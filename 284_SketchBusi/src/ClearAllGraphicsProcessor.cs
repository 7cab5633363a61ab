/*
 * Empties the render list of the document and of every object found recursively inside it, then
 * marks each of them dirty.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
    public class ClearAllGraphicsProcessor
    {
        public ResultCodes Process(Document doc)
        {
            doc.ClearRenderList();
            doc.Dirty = true;
            foreach (Base pObject in doc.AllRecursive<Base>())
            {
                pObject.ClearRenderList();
                pObject.Dirty = true;
            }

            return ResultCodes.RC_OK;
        }
    }
}
