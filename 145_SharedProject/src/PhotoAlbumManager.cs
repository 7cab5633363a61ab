namespace Shared.Project
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Shared.Logging;
    using Shared.Xm8Operations;
    using Jalterel.Core.Project;
    using Jalterel.Core.Project.ProjDoc;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjDoc;
    using global::Xm8Operations;

    /// <summary>
    /// Creates and deletes personal folders in the estimate document and tells the doc handler so
    /// the album tree follows.
    /// </summary>
    public class PhotoAlbumManager : IPhotoAlbumManager
    {
        //1, 2 and 3 are standardly assigned personal guids. We do not want object GUIDs to collide with these
        private const int HighestReservedGroupId = 3;
        private readonly EstData _estData;
        private int _lastGroupID = -1;

        private readonly IXm8ItemEntryOperations _xm8ItemOps;
        private readonly IPhotoAlbumGroupingDocHandler _docHandler;

        public PhotoAlbumManager(IProjectModel project, IPhotoAlbumGroupingDocHandler docHandler)
        {
            this._estData = project.EstimateData;
            this._xm8ItemOps = new Xm8ItemEntryOperations(project.EDPL, project.WorkspaceController, project.WorkspaceModel);
            this._docHandler = docHandler;
        }

        public IPhotoAlbumModel CreateCustomAlbum(string name)
        {
            var groupDoc = new PersonalGroupingDoc
                               {
                                   ID = this.NextAvailableGroupID(),
                                   Desc = name
                               };

            // Remembered so the next call can try the following ID without walking the whole tree.
            this._lastGroupID = groupDoc.ID;

            this._estData.EstimateDoc.PersonalRootGroup.Add(groupDoc);

            MediaLogger.CustomAlbumAdded();

            return this._docHandler.AddedCustomAlbum(groupDoc.ID);
        }

        public int DeleteCustomAlbum(IPhotoAlbumModel album)
        {
            // Album IDs for personal folders are the prefix followed by the numeric group ID; the
            // rest is parsed as that integer.
            if (!album.ID.StartsWith(PersonalGroupingDoc.IDPrefix, StringComparison.InvariantCulture))
            {
                throw new ArgumentException("method may only be used for albums representing personal folders");
            }

            int id = int.Parse(album.ID.Remove(0, PersonalGroupingDoc.IDPrefix.Length));
            // The personal root itself is never removed from the document; only its images are
            // unassigned below.
            if (id != this._estData.PersonalRootGrpID)
            {
                if (!(this._xm8ItemOps.GetPersonalGroupingDoc(id, out PersonalGroupingDoc groupToRemove) &&
                    groupToRemove.GetGroupParent(out PersonalGroupingDoc groupParent)))
                {
                    // Returns -1 when the group or its parent cannot be found, with no images
                    // changed and nothing logged.
                    return -1;
                }

                // Children are copied to a list first because moving them changes the group's item
                // collection while it is enumerated.
                var childGroups = groupToRemove.Cast<PersonalGroupingDoc>().ToList();
                foreach (var groupChild in childGroups)
                {
                    // Child folders are moved up beside the removed group rather than deleted with
                    // it.
                    groupChild.MoveBefore(groupToRemove);
                }

                groupParent.Remove(groupToRemove);
            }

            // remove any images that had specified the removed album as their filterID
            foreach (IProjImageDoc image in this._estData.EstimateDoc.Images.Items.Where(image => image.FilterID == album.ID))
            {
                image.FilterID = string.Empty;
            }

            MediaLogger.CustomAlbumDeleted();

            return this._docHandler.RemovedCustomAlbum(id);
        }

        /// <summary>
        /// Gets the next available group ID for personal folders.  It is intentionally larger than the highest currently used group ID
        /// by at least one to ensure that photos appear only after all of the preceeding photos.
        /// </summary>
        /// <remarks>
        /// We intentionally cache the lastID we created to help ensure our assumptions.  It is possible for someone to have placed
        /// an estimate into the project without notifying us.
        /// </remarks>
        /// <returns>The next available group ID.</returns>
        private int NextAvailableGroupID()
        {
            // Takes last ID + 1 only if no group already has it; otherwise falls back to a full
            // scan.
            if (this._lastGroupID > -1 && !this._xm8ItemOps.GetPersonalGroupingDoc(_lastGroupID + 1, out PersonalGroupingDoc _))
            {
                return this._lastGroupID + 1;
            }

            // Never returns an ID at or below the reserved range: with only groups 1 to 3 in the
            // tree the result is 4.
            return Math.Max(this.HighestGroupID(-1), HighestReservedGroupId) + 1;
        }

        /// <summary>
        /// Discovers the highest group ID in the estimate photo tree starting from the group identified by the groupID passed.
        /// If unspecified, it starts at the root of the photos tree.
        /// </summary>
        /// <param name="groupID">The ID of the group to start the search from.</param>
        /// <returns>The highest group ID in the estimate from the group identified by the groupID.</returns>
        private int HighestGroupID(int groupID = -1)
        {
            // A missing group still counts by its own ID, so a requested but absent ID is included
            // in the maximum.
            groupID = groupID == -1 ? this._estData.PersonalRootGrpID : groupID;
            if (!this._xm8ItemOps.GetPersonalGroupingDoc(groupID, out PersonalGroupingDoc groupDoc))
            {
                return groupID;
            }

            if (groupDoc.GetFirst(out PersonalGroupingDoc subGroupConcrete))
            {
                do
                {
                    groupID = Math.Max(groupID, this.HighestGroupID(subGroupConcrete.ID));
                } while (groupDoc.GetNext(ref subGroupConcrete));
            }

            return groupID;
        }
    }
}
