/*
 * Collects the distinct positive symbol IDs used by sectors and reference points. Any legacy ID
 * found on an object is replaced by its redirect before it is recorded.
 */
using System.Collections.Generic;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class GatherSymbolIDsProcessor
    {
        /// <summary>
        /// The set keeps growing across repeated Process calls and, being a HashSet, holds each ID
        /// once.
        /// </summary>
        public HashSet<int> IDs = new HashSet<int>();

        public ResultCodes Process(Document doc)
        {
            foreach (var obj in doc.AllRecursive<Sector>())
            {
                if (obj.SymbolID > 0)
                {
                    int symID = obj.SymbolID;
                    if (Symbols.IsLegacy(symID))
                    {
                        // The redirect is written back to the object, so the document itself
                        // changes, not only the collected set.
                        symID = Symbols.GetRedirect(symID);
                        obj.SymbolID = symID;
                    }
                    IDs.Add(symID);
                }
            }

            foreach (var obj in doc.AllRecursive<RefPoint>())
            {
                if (obj.SymbolID > 0)
                {
                    int symID = obj.SymbolID;
                    if (Symbols.IsLegacy(symID))
                    {
                        symID = Symbols.GetRedirect(symID);
                        obj.SymbolID = symID;
                    }
                    IDs.Add(symID);
                }
            }

            return ResultCodes.RC_OK;
        }
    }
}
