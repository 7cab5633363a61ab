/*
 * Marks each group whose GrpID appears in the given list as filtered and clears the mark on every
 * other group.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class GroupFilterProcessor
    {
        private List<int> _groupIDs;

        public GroupFilterProcessor(List<int> ids)
        {
            _groupIDs = ids;
        }

        public ResultCodes Process(Document doc)
        {
            foreach (Group grp in doc.AllRecursive<Group>())
            {
                // Resetting first clears flags left by an earlier run, and with a null list every
                // group ends up unfiltered.
                grp.IsFiltered = false;
                if (_groupIDs != null && _groupIDs.Contains(grp.GrpID))
                    grp.IsFiltered = true;
            }

            return ResultCodes.RC_OK;
        }
    }
}
