/*
 * Rebuilds grouping for levels and for top-level groups that are not sectors. For each level it
 * also recalculates quantities through the host, then clears the dirty flags. The document's
 * roof-wall-openings cache flag stays on for the whole pass.
 */
using System;
using Sketch.Sys;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public class UpdateGroupingProcessor
    {
        /// <summary>
        /// Group IDs whose UpdateGrouping call receives true; when this is null, every group
        /// receives false.
        /// </summary>
        private SktIDs _forceRecalcQtyIds;
        public UpdateGroupingProcessor(SktIDs recalcQtyIds = null)
        {
            _forceRecalcQtyIds = recalcQtyIds;
        }

        public ResultCodes Process(Document doc)
        {
            IHost host = doc.Host;
            try
            {
                // The finally block turns this flag off again even if an update throws, so it
                // cannot stay on after the pass.
                doc.IsRoofWallOpeningsCached = true;
                foreach (Group grp in doc.AllRecursive<Group>())
                {
                    if (grp.IsA(TypeID.Level))
                    {
                        Level level = (Level)grp;
                        // Levels with a GrpID of 0 are skipped entirely and keep their dirty flag.
                        if (level.GrpID != 0)
                        {
                            level.UpdateGrouping(false);

                            GroupingElement grpElem = new GroupingElement();
                            level.InitializeGrpElem(grpElem);
                            host.RecalculateAllQuantities(grpElem);

                            level.Dirty = false;
                        }
                    }
                    else if (!grp.IsSubGroup() && !grp.IsA(TypeID.Sector))
                    {
                        grp.UpdateGrouping(_forceRecalcQtyIds != null && _forceRecalcQtyIds.Contains(grp.ID));
                        grp.Dirty = false;
                    }
                }
                return ResultCodes.RC_OK;
            }
            finally
            {
                doc.IsRoofWallOpeningsCached = false;
            }
        }
    }
}
