/*
 * Copies the project info fields, then the embedded project document.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ProjectInfoWithProjectDocExtensions
    {
        /// <summary>
        /// The casts select the IProjectInfoDoc overload; without them, the call would resolve to
        /// this method again.
        /// </summary>
        public static void CopyTo(this IProjectInfoWithProjectDoc source, IProjectInfoWithProjectDoc dest)
        {
            ((IProjectInfoDoc)source).CopyTo((IProjectInfoDoc)dest);
            source.ProjectDoc.CopyTo(dest.ProjectDoc);
        }
    }
}
