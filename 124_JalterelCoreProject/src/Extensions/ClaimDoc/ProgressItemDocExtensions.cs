/*
 * Copies one progress item's description, amount and checked state from source to dest by plain
 * assignment.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class ProgressItemDocExtensions {
        public static void CopyTo(this IProgressItemDoc source, IProgressItemDoc dest) {
            dest.Description = source.Description;
            dest.Amount = source.Amount;
            dest.Checked = source.Checked;
        }
    }
}
