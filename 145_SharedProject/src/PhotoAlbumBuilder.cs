/*
 * Builds and caches one project's tree of photo albums: fixed albums (all photos, videos,
 * unassigned, preliminary report), a custom section filled from the personal grouping docs, and an
 * areas-and-rooms section filled from the estimate grouping docs. Each album or section is created
 * on the first read of its property and kept in a field, so later reads return the same instance.
 * RootAlbum and MovableAlbumsRootAlbum therefore share the same section objects. Both group trees
 * are walked recursively from their root group ID. Through IPhotoAlbumGroupingDocHandler, the
 * album manager calls AddedCustomAlbum and RemovedCustomAlbum after it edits the personal groups,
 * which keeps the custom section in step.
 */
namespace Shared.Project
{
    using System.IO.Abstractions;
    using System.Linq;

    using Shared.Data;
    using Shared.Logging;
    using Shared.Res;
    using Shared.Xm8Operations;
    using Ixrerio.Data.ProjDoc;
    using Jalterel.Core.Project.Extensions.ProjDoc;
    using Ixrerio.Busi.EstimateData;
    using Jalterel.Core.Project.ProjDoc;
    using global::Xm8Operations;

    public class PhotoAlbumBuilder : IPhotoAlbumBuilder, IPhotoAlbumGroupingDocHandler
    {
        private readonly IXm8ItemEntryOperations _xm8ItemOps;
        private readonly EstData _estData;
        private readonly IProjectModel _project;
        private readonly IFileSystem _fileSystem;
        private readonly string _photoAttachmentsPath;
        /// <summary>
        /// Read from the estimate info in the constructor; when set, the preliminary report album
        /// is listed in the unlabeled section and given its own wrapper in the movable tree.
        /// </summary>
        private readonly bool _isFema;
        /// <summary>
        /// A field initializer, so it is evaluated from global state once per builder, before the
        /// constructor body runs; it decides whether VideosAlbum joins the unlabeled section.
        /// </summary>
        private readonly bool _videoIsAvailable = new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State).IsAvailable(Jalterel.Core.Project.AvailableEnum.JalterelVideo);

        /// <summary>
        /// The album and section fields stay null until their property is first read, and are never
        /// reset afterwards.
        /// </summary>
        private PhotoAlbumModel _unlabeledAlbumsSection;
        private PhotoAlbumModel _allImagesAlbum;
        private PhotoAlbumModel _videosAlbum;
        private PhotoAlbumModel _unassignedAlbum;
        private PhotoAlbumModel _preliminaryAlbum;
        private PhotoAlbumModel _customAlbumsSection;
        private PhotoAlbumModel _estimateAlbums;

        /// <summary>
        /// Both roots hold the same section instances, so an album added to CustomAlbumsSection
        /// shows up under each of them.
        /// </summary>
        private PhotoAlbumModel _rootAlbum;
        private PhotoAlbumModel _movableAlbumsRootAlbum;
        
        public IPhotoAlbumModel UnlabeledAlbumsSection
        {
            get
            {
                if (this._unlabeledAlbumsSection == null)
                {
                    IMediaCollectionHelper helper = new AlbumCollectionHelper(this._fileSystem);
                    // The field is assigned before UpdateUnassignedAlbum runs below; that method
                    // reads this property again and gets the stored field instead of building a
                    // second section.
                    this._unlabeledAlbumsSection = new PhotoAlbumModel(this._project, helper) { IsAlbumOfAlbums = true };
                    this._unlabeledAlbumsSection.Add(this.AllImagesAlbum);
                    if (this._videoIsAvailable)
                    {
                        this._unlabeledAlbumsSection.Add(this.VideosAlbum);
                    }
                    if (this._isFema)
                    {
                        this._unlabeledAlbumsSection.Add(this.PreliminaryReportAlbum);
                    }

                    // Appends the unassigned album after all photos, videos and preliminary, but
                    // only if it currently has media.
                    this.UpdateUnassignedAlbum();
                }
                return this._unlabeledAlbumsSection;
            }
        }

        public IPhotoAlbumModel AllImagesAlbum
        {
            get
            {
                if (this._allImagesAlbum == null)
                {
                    // Unlike the other photo helpers, no filter ID is passed, so this helper is
                    // not limited to one album's filter.
                    var helper = new PhotoCollectionHelper(this._project, this._fileSystem, this._photoAttachmentsPath);
                    this._allImagesAlbum = new PhotoAlbumModel(this._project, helper) { Name = RS.ALL_PHOTOS };
                }
                return this._allImagesAlbum;
            }
        }

        public IPhotoAlbumModel VideosAlbum
        {
            get
            {
                if (this._videosAlbum == null)
                {
                    // Videos come from the project's videos path rather than the photo attachments
                    // path, under filter "-2".
                    var helper = new VideoCollectionHelper(this._project, this._fileSystem, this._project.FullVideosPath, PhotoAlbumModel.VideoFilterID);
                    this._videosAlbum = new PhotoAlbumModel(this._project, helper) { Name = RS.ALL_VIDEOS };
                }
                return this._videosAlbum;
            }
        }

        public IPhotoAlbumModel UnassignedAlbum
        {
            get
            {
                if (this._unassignedAlbum == null)
                {
                    var helper = new PhotoCollectionHelper(this._project, this._fileSystem, this._photoAttachmentsPath, PhotoAlbumModel.UnassignedFilterID);
                    // The cast selects the GroupingDoc constructor, which names a doc-less album
                    // as unassigned; a bare null would be ambiguous between the GroupingDoc and
                    // PersonalGroupingDoc overloads.
                    this._unassignedAlbum = new PhotoAlbumModel(this._project, helper, (GroupingDoc)null);
                }
                return this._unassignedAlbum;
            }
        }

        public IPhotoAlbumModel PreliminaryReportAlbum
        {
            get
            {
                if (this._preliminaryAlbum == null)
                {
                    var prelimHelper = new PreliminaryReportPhotoHelper(this._project.EstimateData, this._project.ProjectGUID, this._project, this._fileSystem, this._photoAttachmentsPath);
                    // Uses the personal-group ID for group 2, which is the same ID that group
                    // would get as a custom album; AddPersonalAlbums skips that group, so it only
                    // appears here.
                    var helper = new PhotoCollectionHelper(this._project, this._fileSystem, this._photoAttachmentsPath, PhotoAlbumModel.PreliminaryFilterID, prelimHelper);
                    this._preliminaryAlbum = new PhotoAlbumModel(this._project, helper) { Name = RS.PRELIMINARY_REPORT_ALBUM_NAME };
                }
                return this._preliminaryAlbum;
            }
        }

		public IPhotoAlbumModel CustomAlbumsSection
        {
            get
            {
                if (this._customAlbumsSection == null)
                {
                    IMediaCollectionHelper helper = new AlbumCollectionHelper(this._fileSystem);
                    this._customAlbumsSection = new PhotoAlbumModel(this._project, helper);
                    this._customAlbumsSection.Name = RS.CUSTOM_ALBUMS;
                    this._customAlbumsSection.IsAlbumOfAlbums = true;
                    // AddPersonalAlbums reads CustomAlbumsSection again; the field is already set
                    // above, so it does not recurse into this getter.
                    this.AddPersonalAlbums();
                }
                return this._customAlbumsSection;
            }
        }

        public IPhotoAlbumModel AreasAndRoomsAlbumsSection
        {
            get
            {
                if (this._estimateAlbums == null)
                {
                    IMediaCollectionHelper helper = new AlbumCollectionHelper(this._fileSystem);
                    this._estimateAlbums = new PhotoAlbumModel(this._project, helper);
                    this._estimateAlbums.Name = RS.AREAS_ROOMS;
                    this._estimateAlbums.IsAlbumOfAlbums = true;
                    // Same ordering as the custom section: the field is set before
                    // AddEstimateAlbums reads AreasAndRoomsAlbumsSection.
                    this.AddEstimateAlbums();
                }

                return this._estimateAlbums;
            }
        }

        public IPhotoAlbumModel RootAlbum
        {
            get
            {
                if (this._rootAlbum == null)
                {
                    IMediaCollectionHelper helper = new AlbumCollectionHelper(this._fileSystem);
                    this._rootAlbum = new PhotoAlbumModel(this._project, helper);
                    this._rootAlbum.IsAlbumOfAlbums = true;
                    this._rootAlbum.Name = RS.PHOTOS;
                    this._rootAlbum.Add(this.UnlabeledAlbumsSection);
                    this._rootAlbum.Add(this.CustomAlbumsSection);

                    // Checked only when the root is first built; if the areas section gains albums
                    // later, it is not added to an existing root.
                    if (this.AreasAndRoomsAlbumsSection.PhotoAlbums.Count > 0)
                    {
                        this._rootAlbum.Add(this.AreasAndRoomsAlbumsSection);
                    }
                }

                return this._rootAlbum;
            }
        }

        public IPhotoAlbumModel MovableAlbumsRootAlbum
        {
            get
            {
                if (this._movableAlbumsRootAlbum == null)
                {
                    IMediaCollectionHelper helper = new AlbumCollectionHelper(this._fileSystem);
                    this._movableAlbumsRootAlbum = new PhotoAlbumModel(this._project, helper);
                    this._movableAlbumsRootAlbum.IsAlbumOfAlbums = true;
                    this._movableAlbumsRootAlbum.Name = RS.PHOTOS;
                    // Unlike RootAlbum, this tree leaves out the unlabeled section, so all photos,
                    // videos and unassigned are not offered here.
                    this._movableAlbumsRootAlbum.Add(this.CustomAlbumsSection);

                    if (this._isFema)
                    {
                        // The preliminary album is wrapped in its own album-of-albums so it sits
                        // at the same level as the custom section; the wrapper holds the same
                        // instance that the unlabeled section lists.
                        IMediaCollectionHelper preliminaryHelper = new AlbumCollectionHelper(this._fileSystem);
                        PhotoAlbumModel preliminaryRoot = new PhotoAlbumModel(this._project, preliminaryHelper);
                        preliminaryRoot.IsAlbumOfAlbums = true;
                        preliminaryRoot.Name = RS.PRELIMINARY_REPORT_ALBUM_NAME;
                        preliminaryRoot.Add(this.PreliminaryReportAlbum);
                        this._movableAlbumsRootAlbum.Add(preliminaryRoot);
                    }

                    if (this.AreasAndRoomsAlbumsSection.PhotoAlbums.Count > 0)
                    {
                        this._movableAlbumsRootAlbum.Add(this.AreasAndRoomsAlbumsSection);
                    }
                }

                return this._movableAlbumsRootAlbum;
            }
        }

        /// <summary>
        /// Only captures dependencies and the flood flag; no album is built until a property is
        /// read.
        /// </summary>
        public PhotoAlbumBuilder(IProjectModel project, IFileSystem fileSystem, string photoAttachmentsPath)
        {
            this._fileSystem = fileSystem;
            this._photoAttachmentsPath = photoAttachmentsPath;

            this._project = project;
            this._estData = _project.EstimateData;
            this._xm8ItemOps = new Xm8ItemEntryOperations(_project.EDPL, _project.WorkspaceController, _project.WorkspaceModel);
            this._isFema = _estData.EstimateDoc.Info.IsFemaFlood;
        }

        /// <summary>
        /// Remove, refresh, then re-add keeps the unassigned album in the unlabeled section at most
        /// once, appended at the end. On the first call, RemoveUnassignedAlbum builds the section,
        /// and building it runs this method once. The outer call then removes that copy and adds it
        /// back, so the result is the same.
        /// </summary>
        public void UpdateUnassignedAlbum()
        {
            this.RemoveUnassignedAlbum();
            this.UnassignedAlbum?.UpdateMediaList();
            if (this.UnassignedAlbum?.MediaCount > 0)
            {
                this.UnlabeledAlbumsSection?.Add(this.UnassignedAlbum);
            }
        }

        /// <summary>
        /// The new group's ID is never -1, so AddPersonalAlbums adds the album even when it has no
        /// media; if an album with that ID already exists, the existing one is returned.
        /// </summary>
        public IPhotoAlbumModel AddedCustomAlbum(int groupID)
        {
            return this.AddPersonalAlbums(groupID);
        }

        /// <summary>
        /// The album with this ID (260's copy holds it; the Android app's photo screens ask it): no ID means all
        /// images, "-1" the unassigned album (missing from the tree while it has no media), else a depth-first search
        /// from the root; null when none matches.
        /// </summary>
        public IPhotoAlbumModel GetAlbumById(string albumId)
        {
            if (string.IsNullOrEmpty(albumId))
            {
                return AllImagesAlbum;
            }

            if (albumId == "-1")
            {
                return UnassignedAlbum;
            }

            return GetAlbumById(albumId, RootAlbum);
        }

        /// <summary>
        /// Pre-order walk: the node is tested before its children, children are tried in list
        /// order, and the first hit is returned.
        /// </summary>
        IPhotoAlbumModel GetAlbumById(string albumId, IPhotoAlbumModel root)
        {
            if (root.ID == albumId)
            {
                return root;
            }

            foreach (var album in root.PhotoAlbums)
            {
                var possibleMatch = GetAlbumById(albumId, album);
                if (possibleMatch != null)
                {
                    return possibleMatch;
                }
            }

            return null;
        }

        public int RemovedCustomAlbum(int groupID)
        {
            // Refreshes the unassigned album only if it was already built. After images lose the
            // deleted album's filter, they may now count as unassigned.
            if (_unassignedAlbum != null)
            {
                this.UpdateUnassignedAlbum();
            }

            // Uses the field, so a section that was never built gives -1 without being created.
            // Only the top-level list is searched; for example, groupID 7 matches an album whose
            // ID is the personal prefix followed by "7".
            int index = this._customAlbumsSection?.PhotoAlbums?.FindIndex(album => album.ID == (PersonalGroupingDoc.IDPrefix + groupID)) ?? -1;

            if (index != -1)
            {
                this.CustomAlbumsSection.PhotoAlbums.RemoveAt(index);
            }

            // The index the album had before removal, or -1 when nothing was removed.
            return index;
        }

        private void RemoveUnassignedAlbum()
        {
            // Removes only the first album flagged as unassigned.
            int unassignedAlbumIndex = this.UnlabeledAlbumsSection.PhotoAlbums.FindIndex(album => album.IsUnassignedPhotos);
            if (unassignedAlbumIndex != -1)
            {
                this.UnlabeledAlbumsSection.PhotoAlbums.RemoveAt(unassignedAlbumIndex);
            }
        }
        
        /// <summary>
        /// -1 means start at the estimate's root group; an unknown group ID returns null and adds
        /// nothing.
        /// </summary>
        private IPhotoAlbumModel AddEstimateAlbums(int groupID = -1)
        {
            groupID = groupID == -1 ? this._estData.RootGrpID : groupID;
            GroupingDoc groupDoc;
            if (!this._xm8ItemOps.GetGroupingDoc(groupID, out groupDoc))
            {
                return null;
            }

            var albumID = GroupingDoc.IDPrefix + groupDoc.ID;

            // Looks up the ID in the section first, so calling this twice for a group does not add
            // a duplicate album.
            var photoAlbum = AreasAndRoomsAlbumsSection.PhotoAlbums.FirstOrDefault(a => a.ID == albumID);
            if (photoAlbum != null)
            {
                return photoAlbum;
            }

            var prelimHelper = new PreliminaryReportPhotoHelper(this._project.EstimateData, this._project.ProjectGUID, this._project, this._fileSystem, this._photoAttachmentsPath);
            IMediaCollectionHelper helper = new PhotoCollectionHelper(this._project, this._fileSystem, this._photoAttachmentsPath, albumID, prelimHelper);
            photoAlbum = new PhotoAlbumModel(this._project, helper, groupDoc);

            // A group with an empty description becomes the global estimate images album, and it
            // is listed only while it has media. Its subgroups are still walked below.
            if (!photoAlbum.IsGlobalEstimateImages || helper.MediaCount > 0)
            {
                this.AreasAndRoomsAlbumsSection.Add(photoAlbum);
            }

            // Each descendant is added directly to the section, not nested under its parent, so
            // the section is a flat list in depth-first order.
            if (groupDoc.GetFirst(out GroupingDoc subGroupConcrete))
            {
                do
                {
                    this.AddEstimateAlbums(subGroupConcrete.ID);
                } while (groupDoc.GetNext(ref subGroupConcrete));
            }

            return photoAlbum;
        }

        private IPhotoAlbumModel AddPersonalAlbums(int groupID = -1)
        {
            // -1 means start at the personal root group; an unknown ID returns null.
            groupID = groupID == -1 ? this._estData.PersonalRootGrpID : groupID;
            PersonalGroupingDoc personalDoc;
            if (!this._xm8ItemOps.GetPersonalGroupingDoc(groupID, out personalDoc))
            {
                return null;
            }

            var albumID = PersonalGroupingDoc.IDPrefix + personalDoc.ID;

            var photoAlbum = this.CustomAlbumsSection.PhotoAlbums.FirstOrDefault(a => a.ID == albumID);
            if (photoAlbum != null)
            {
                return photoAlbum;
            }

            var prelimHelper = new PreliminaryReportPhotoHelper(this._project.EstimateData, this._project.ProjectGUID, this._project, this._fileSystem, this._photoAttachmentsPath);
            IMediaCollectionHelper helper = new PhotoCollectionHelper(this._project, this._fileSystem, this._photoAttachmentsPath, albumID, prelimHelper);
            photoAlbum = new PhotoAlbumModel(this._project, helper, personalDoc);

            // The personal root's own album is listed only while it holds media, while every other
            // personal group is listed even when empty. For example, a new custom album with 0
            // photos still appears.
            if (groupID != this._estData.PersonalRootGrpID || photoAlbum.MediaCount > 0)
            {
                this.CustomAlbumsSection.Add(photoAlbum);
            }

            if (personalDoc.GetFirst(out PersonalGroupingDoc subGroupConcrete))
            {
                do
                {
                    // group 2 holds the preliminary report photos
                    if (subGroupConcrete.ID != 2)
                    {
                        // Recursion adds descendants directly to CustomAlbumsSection as a flat
                        // list; because group 2 is never entered, its subgroups are skipped too.
                        this.AddPersonalAlbums(subGroupConcrete.ID);
                    }
                } while (personalDoc.GetNext(ref subGroupConcrete));
            }

            return photoAlbum;
        }
    }
}
