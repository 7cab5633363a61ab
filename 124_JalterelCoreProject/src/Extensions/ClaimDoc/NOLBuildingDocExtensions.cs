/*
 * Copies the building description fields of a notice of loss from source to dest by plain
 * assignment; NOLContentsDocExtensions also calls it to copy the building part of a contents doc.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NOLBuildingDocExtensions {
        public static void CopyTo(this INOLBuildingDoc source, INOLBuildingDoc dest) {
            dest.Construction = source.Construction;
            dest.Families = source.Families;
            dest.HasBasement = source.HasBasement;
            dest.Stories = source.Stories;
            dest.Impacted = source.Impacted;
        }
    }
}
