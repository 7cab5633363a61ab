/*
 * Manages a project's snapshot list, whose entries are of three kinds: user-created, system
 * snapshots not yet uploaded, and system snapshots marked uploaded. Adding a completed snapshot
 * replaces the first pending system snapshot, and uploading marks that same first pending one. The
 * number of uploaded system snapshots serves as the change number. Choosing a baseline and
 * choosing the pair for a change report both treat later list entries as newer.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System;
    using System.Linq;
    using Project.ProjDoc;

    public static class ProjectSnapshotsDocExtensions
    {
        public static void CopyTo(this IProjectSnapshotsDoc source, IProjectSnapshotsDoc dest)
        {
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var itemCopy = dest.CreateItem();
                item.CopyTo(itemCopy);
                dest.Items.Add(itemCopy);
            }
        }

        public static bool IsSnapShotNameUnique(this IProjectSnapshotsDoc self, string snapshotName)
        {
            return self.Items.FirstOrDefault(x => x.Name == snapshotName) == null;
        }

        public static void RemoveSnapshot(this IProjectSnapshotsDoc self, IProjectSnapshotDoc projectSnapshotDoc)
        {
            self.Items.Remove(projectSnapshotDoc);
        }

        public static void AddCompletedSnapshot(this IProjectSnapshotsDoc self, IProjectSnapshotDoc projectSnapshotDocToAdd)
        {
            // Removes at most one entry, the first system snapshot not yet uploaded, and then
            // appends the new snapshot at the end.
            var projectSnapshotDocToRemove = self.Items.FirstOrDefault(projectSnapshotDoc => !projectSnapshotDoc.UserCreated && !projectSnapshotDoc.Uploaded);

            if (projectSnapshotDocToRemove != null)
            {
                self.Items.Remove(projectSnapshotDocToRemove);
            }

            self.Items.Add(projectSnapshotDocToAdd);
        }

        /// <summary>
        /// Marks only the first pending system snapshot; when there is none, nothing changes.
        /// </summary>
        public static void MarkCompletedSnapshotAsUploaded(this IProjectSnapshotsDoc self)
        {
            var projectSnapshotDocToArchive = self.Items.FirstOrDefault(projectSnapshotDoc => !projectSnapshotDoc.UserCreated && !projectSnapshotDoc.Uploaded);

            if (projectSnapshotDocToArchive != null)
            {
                projectSnapshotDocToArchive.Uploaded = true;
            }
        }

        public static int GetNextAvailableID(this IProjectSnapshotsDoc self)
        {
            return self.Items.Count == 0 ? 1 : self.Items.Max(x => x.ID) + 1;
        }

        /// <summary>
        /// Overwrites any ID and DateTime the caller set: the ID becomes one above the highest, and
        /// the time is local time.
        /// </summary>
        public static void AddSnapshot(this IProjectSnapshotsDoc self, IProjectSnapshotDoc projectSnapshotDoc)
        {
            projectSnapshotDoc.ID = self.GetNextAvailableID();
            projectSnapshotDoc.DateTime = DateTime.Now;
            self.Items.Add(projectSnapshotDoc);
        }

        /// <summary>
        /// Counts uploaded system snapshots and ignores user and pending ones, so marking a
        /// snapshot as uploaded raises the number by one.
        /// </summary>
        public static int GetChangeNum(this IProjectSnapshotsDoc self)
        {
            return self.Items.Where(projectSnapshotDoc => !projectSnapshotDoc.UserCreated && projectSnapshotDoc.Uploaded).Count();
        }

        /// <summary>
        /// Prefers the last uploaded system snapshot, then the last pending system snapshot, then
        /// the last user snapshot; an empty list gives -1. For user, pending, uploaded, pending,
        /// the result is 2.
        /// </summary>
        public static int GetDefaultBaselineSnapshotIndex(this IProjectSnapshotsDoc self)
        {
            var index = 0;
            var completedSnapshotIndex = -1;
            var startSnapshotIndex = -1;
            var userSnapshotIndex = -1;

            foreach (var snapshot in self.Items)
            {
                if (!snapshot.UserCreated && snapshot.Uploaded)
                {
                    completedSnapshotIndex = index;
                }
                else if (!snapshot.UserCreated && !snapshot.Uploaded)
                {
                    startSnapshotIndex = index;
                }
                else
                {
                    userSnapshotIndex = index;
                }

                index += 1;
            }

            if (completedSnapshotIndex != -1)
            {
                return completedSnapshotIndex;
            }

            if (startSnapshotIndex != -1)
            {
                return startSnapshotIndex;
            }

            return userSnapshotIndex;
        }

        /// <summary>
        /// Scans from the newest end and skips user snapshots. The first system snapshot found is
        /// the comparison and the next one is the baseline. With fewer than two system snapshots it
        /// returns false, and comparisonSnapShot may still be set.
        /// </summary>
        public static bool GetSnapShotsForUploadingChangeReport(this IProjectSnapshotsDoc self, out IProjectSnapshotDoc baselineSnapshot, out IProjectSnapshotDoc comparisonSnapShot)
        {
            baselineSnapshot = comparisonSnapShot = null;

            for (var i = self.Items.Count - 1; i >= 0; i--)
            {
                var item = self.Items[i];
                if (item.UserCreated)
                {
                    continue;
                }

                if (comparisonSnapShot == null)
                {
                    comparisonSnapShot = item;
                    continue;
                }

                baselineSnapshot = item;
                return true;
            }

            return false;
        }
    }
}
