/*
 * Copies a contents doc: its InBuilding flag first, then the building fields it shares with a
 * building doc.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NOLContentsDocExtensions {
        public static void CopyTo(this INOLContentsDoc source, INOLContentsDoc dest) {
            dest.InBuilding = source.InBuilding;
            // Called through the class name so the building overload runs; source.CopyTo(dest)
            // would bind to this same method and recurse without end.
            NOLBuildingDocExtensions.CopyTo(source, dest);
        }
    }
}
