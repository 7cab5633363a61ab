/*
 * Copies the other-insurance answers of a notice of loss (whether any exists, the building and
 * contents entries, and the description) from source to dest by plain assignment.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NOLOtherInsDocExtensions {
        public static void CopyTo(this INOLOtherInsDoc source, INOLOtherInsDoc dest) {
            dest.Any = source.Any;
            dest.Building = source.Building;
            dest.Contents = source.Contents;
            dest.Description = source.Description;
        }
    }
}
