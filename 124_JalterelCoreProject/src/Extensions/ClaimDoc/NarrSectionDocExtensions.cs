/*
 * Copies a narrative section's name, instructions and text from source to dest;
 * NarrSectionsDocExtensions uses it for each section.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NarrSectionDocExtensions {
        public static void CopyTo(this INarrSectionDoc source, INarrSectionDoc dest) {
            dest.Name = source.Name;
            dest.Instructions = source.Instructions;
            dest.Text = source.Text;
        }
    }
}
