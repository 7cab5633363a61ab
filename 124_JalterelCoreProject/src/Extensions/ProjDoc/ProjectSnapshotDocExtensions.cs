/*
 * Copies a project snapshot's ID, Name, UserCreated, Uploaded, DateTime and ChangeNum. It then
 * copies its project file into the destination's existing one, passing true as the second
 * argument.
 */
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist.Extensions;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ProjectSnapshotDocExtensions
    {
        public static void CopyTo(this IProjectSnapshotDoc source, IProjectSnapshotDoc dest)
        {
            dest.ID = source.ID;
            dest.Name = source.Name;
            dest.UserCreated = source.UserCreated;
            dest.Uploaded = source.Uploaded;
            dest.DateTime = source.DateTime;
            dest.ChangeNum = source.ChangeNum;
            source.ProjectFile.CopyTo(dest.ProjectFile, true);
        }
    }
}
