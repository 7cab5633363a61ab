/*
 * A paged smart list row carrying a name, profile code and project type; CompareTo treats every
 * pair of rows as equal.
 */
using Core.Busi;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Busi {

    public class DeletionRow : IPagedSmartListRow {

        public int CompareTo(object obj) {
            return 0;
        }

        public string Name { get; set; }

        public string ProfileCode { get; set; }

        public int ProjectType { get; set; }


    }

}
