/*
 * Refreshes material algorithms either on every level of the document or on a single given level,
 * and both overloads report RC_OK.
 */
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface;

namespace Sketch.Busi
{
    public class UpdateAlgorithmProcessor
    {
        public ResultCodes Process(Document doc)
        {
            foreach (Level level in doc.GetAllLevels())
            {
                level.UpdateMaterialAlgorithms();
            }
            return ResultCodes.RC_OK;
        }

        public ResultCodes Process(Level level)
        {
            level.UpdateMaterialAlgorithms();
            return ResultCodes.RC_OK;
        }
    }
}
