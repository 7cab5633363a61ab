/*
 * Copies the county and state of an old certification doc from source to dest by plain assignment.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class OldCertificationDocExtensions {
        public static void CopyTo(this IOldCertificationDoc source, IOldCertificationDoc dest) {
            dest.County = source.County;
            dest.State = source.State;
        }
    }
}
