/*
 * Builds the tree of photo album models for a project and keeps it in step as custom albums are
 * added or removed. The constructor reads the form albums and the incompatible form filter ids,
 * then collects the known filter ids, which forces the forms, custom and areas-and-rooms sections
 * to be built. Each section is built once, on first access, and then cached, and both root albums
 * reuse those same section objects. The personal and estimate grouping document trees are walked
 * recursively, so that each node becomes an album whose filter id joins the known set.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using Shared.Caching;
using Shared.Data;
using Shared.Forms;
using Shared.Logging;
using Shared.Res;
using Shared.Util;
using Shared.Xm8Operations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Forms.Xml;
using Ixrerio.Data.ProjDoc;
using VALDANOR.Forms.Busi.FormActions;
using Xm8Operations;

namespace Shared.Project
{
    public partial class PhotoAlbumBuilder : IPhotoAlbumBuilder, IPhotoAlbumGroupingDocHandler
	{
		#region Fields
		PhotoAlbumModel _unlabeledAlbumsSection;
		PhotoAlbumModel _allImagesAlbum;
		PhotoAlbumModel _videosAlbum;
		PhotoAlbumModel _unassignedAlbum;
		PhotoAlbumModel _formsSection;
		PhotoAlbumModel _customAlbumsSection;
		PhotoAlbumModel _estimateAlbums;
		PhotoAlbumModel _rootAlbum;
		PhotoAlbumModel _movableAlbumsRootAlbum;

        readonly IXm8ItemEntryOperations _xm8ItemOps;
		readonly EstData _estData;
        readonly IProjectModel _project;
        readonly IAttachmentCache _photoAttachmentCache;
        readonly MediaModelCreator _mediaModelCreator;

        /// <summary>
        /// Filter ids of albums placed in the tree. The unassigned album is given this set as its
        /// excluded ids, and the set grows as the Add*Albums methods add albums.
        /// </summary>
        readonly ISet<string> _knownFilterIds = new HashSet<string>();
        /// <summary>
        /// Filter ids of form albums that can't be shown. The all-photos album is given this set as
        /// its excluded ids, and the ids are also counted as known.
        /// </summary>
        readonly ISet<string> _incompatibleFormFilterIds = new HashSet<string>();

        readonly IList<FormsPhotoAlbum> _formPhotoAlbums;
        /// <summary>
        /// AddPersonalAlbums uses this set to skip personal groups whose id already belongs to a
        /// form album.
        /// </summary>
        readonly ISet<string> _formPhotoAlbumFilterIds;
        readonly FormsPhotoResponseHelper _formsResponseHelper;
		#endregion

		#region Public Properties
        public IFileSystem FileSystem { get; }

        bool VideoIsAvailable
        {
            get
            {
                return _estData.Xm8State.IsAvailable(AvailableEnum.PROJECT_AREA_THUMBNAILS);
            }
        }

        public IPhotoAlbumModel UnlabeledAlbumsSection
		{
			get
			{
				// The field is assigned before UpdateUnassignedAlbum runs, so that method's own
				// use of this getter returns the half-built section instead of recursing.
				if (_unlabeledAlbumsSection == null)
				{
                    var albumCollectionHelper = new AlbumCollectionHelper();

					_unlabeledAlbumsSection = new PhotoAlbumModel(_project, albumCollectionHelper, _mediaModelCreator);
					_unlabeledAlbumsSection.IsAlbumOfAlbums = true;

                    _unlabeledAlbumsSection.Add(AllImagesAlbum);
                    // The videos album appears only when the thumbnails feature is available.
                    if (VideoIsAvailable)
                    {
                        _unlabeledAlbumsSection.Add(VideosAlbum);
                    }

					UpdateUnassignedAlbum();
				}
				return _unlabeledAlbumsSection;
			}
		}

		public IPhotoAlbumModel AllImagesAlbum
		{
			get
			{
				if (_allImagesAlbum == null)
				{
                    var photoCollectionHelper = new PhotoCollectionHelper(_project, _photoAttachmentCache) {
                        ExcludedFilterIds = _incompatibleFormFilterIds
                    };

					_allImagesAlbum = new PhotoAlbumModel(_project, photoCollectionHelper, _mediaModelCreator);
					_allImagesAlbum.Name = RS.ALL_PHOTOS;
				}
				return _allImagesAlbum;
			}
		}

		public IPhotoAlbumModel UnassignedAlbum
		{
			get
			{
				if (_unassignedAlbum == null)
				{
                    // "-1" is the same filter id that GetAlbumById maps to this album.
                    var photoCollectionHelper = new PhotoCollectionHelper(_project, _photoAttachmentCache, "-1") {
                        ExcludedFilterIds = _knownFilterIds
                    };

					_unassignedAlbum = new PhotoAlbumModel(_project, photoCollectionHelper, _mediaModelCreator);
				}
				return _unassignedAlbum;
			}
		}

		public IPhotoAlbumModel FormsSection
		{
			get
			{
				if (_formsSection == null)
				{
				    var albumHelper = new AlbumCollectionHelper();
                    _formsSection = new PhotoAlbumModel(_project, albumHelper, _mediaModelCreator);
					_formsSection.Name = Ixrerio.Data.Res.RS.FORMS;
					_formsSection.IsAlbumOfAlbums = true;

                    AddFormAlbums();
				}
				return _formsSection;
			}
		}

		public IPhotoAlbumModel CustomAlbumsSection
		{
			get
			{
				if (_customAlbumsSection == null)
				{
                    var albumCollectionHelper = new AlbumCollectionHelper();

					_customAlbumsSection = new PhotoAlbumModel(_project, albumCollectionHelper, _mediaModelCreator);
					_customAlbumsSection.Name = RS.CUSTOM_ALBUMS;
					_customAlbumsSection.IsAlbumOfAlbums = true;

					AddPersonalAlbums();
				}

				return _customAlbumsSection;
			}
		}

		public IPhotoAlbumModel AreasAndRoomsAlbumsSection
		{
			get
			{
				if (_estimateAlbums == null)
				{
                    var albumCollectionHelper = new AlbumCollectionHelper();
					_estimateAlbums = new PhotoAlbumModel(_project, albumCollectionHelper, _mediaModelCreator);
					_estimateAlbums.Name = RS.AREAS_ROOMS;
					_estimateAlbums.IsAlbumOfAlbums = true;

					AddEstimateAlbums();
				}
				return _estimateAlbums;
			}
		}

		public IPhotoAlbumModel RootAlbum
		{
			get
			{
				if (_rootAlbum == null)
				{
					_rootAlbum = CreateRootSection(false /* moveDestinationsOnly */);
				}
				return _rootAlbum;
			}
		}

		public IPhotoAlbumModel MovableAlbumsRootAlbum
		{
			get 
			{ 
				if(_movableAlbumsRootAlbum == null)
				{
					_movableAlbumsRootAlbum = CreateRootSection(true /* moveDestinationsOnly */);
				}
				return _movableAlbumsRootAlbum; 
			}
		}

        public bool IsHidingIncompatibleFormAlbums
        {
            get
            {
                return _incompatibleFormFilterIds.Any();
            }
        }
        #endregion

        public PhotoAlbumBuilder(IProjectModel project, IFileSystem fileSystem, IAttachmentCache photoAttachmentCache)
        {
            this.FileSystem = fileSystem;
			_photoAttachmentCache = photoAttachmentCache;
            _project = project;
            _estData = _project.EstimateData;
            _xm8ItemOps = new Xm8ItemEntryOperations(_project.EDPL, _project.SketchOperations);
            _mediaModelCreator = new MediaModelCreator(_estData, fileSystem, photoAttachmentCache, project);

            var formsXmlData = new XmlFormsData(
                _estData.EstimateDoc.FormsInfo.XmlText,
                _estData.EstimateDoc.GetDOM(),
                _estData.GetGeneralDataProvider(),
                null);

            var formsDataAccessor = _estData.FormsData;

            _estData.InitializeFormsData(formAction => FormActionUtil.HandleFormAction(formAction, _estData));

            var formPhotoAlbumHelper = new FormsPhotoAlbumHelper(_estData, formsXmlData);
            _formsResponseHelper = new FormsPhotoResponseHelper(_estData, formsXmlData);

            // The form albums are materialized once, so the forms section and the filter id set
            // below work from the same list.
            _formPhotoAlbums = formPhotoAlbumHelper.GetAddedFormAlbums().ToList();
            _formPhotoAlbumFilterIds = _formPhotoAlbums.Select(album => album.FilterId).ToHashSet();

            // The incompatible ids must be filled in before DetermineKnownFilterIds runs, because
            // that method adds them to the known set.
            _incompatibleFormFilterIds.UnionWith(
                formPhotoAlbumHelper.GetFilterIdsOfIncompatibleFormAlbums());

            // DetermineKnownFilterIds reads the three section properties while building its query,
            // so the sections are built here, and their Add*Albums calls add ids before UnionWith
            // runs. _formPhotoAlbums and _formPhotoAlbumFilterIds must already be set, because
            // those builds read them.
            _knownFilterIds.UnionWith(DetermineKnownFilterIds());
        }

		public void UpdateUnassignedAlbum()
		{
			// Removing the entry first and re-adding it only when the refreshed album has media
			// keeps at most one unassigned entry, and hides it once the count is 0, for example
			// after every photo has been assigned.
			RemoveUnassignedAlbum();

			UnassignedAlbum.UpdateMediaList();

			if(UnassignedAlbum.MediaCount > 0)
			{
				UnlabeledAlbumsSection.Add(UnassignedAlbum);
			}
		}

		public IPhotoAlbumModel AddedCustomAlbum(int groupID)
		{
			// Walks the new group and its children into the custom section. It returns the new
			// album, the existing one if the id is already present, or null if the group is
			// missing or its id belongs to a form album.
			return AddPersonalAlbums(groupID);
		}

		public int RemovedCustomAlbum(int groupID)
		{
			// The unassigned album is refreshed only if it was already created; otherwise it is
			// built fresh on first access.
			if(_unassignedAlbum != null)
			{
				UpdateUnassignedAlbum();
			}

			var filterId = PersonalGroupingDoc.IDPrefix + groupID.ToString();
			_knownFilterIds.Remove(filterId);

			// Yields -1 when the custom section was never built or holds no album with this id;
			// otherwise it yields the removed album's position, which is returned to the caller.
			var albumIndex = _customAlbumsSection?.PhotoAlbums?.FindIndex(
				album => album.ID == filterId)
				?? -1;

			if (albumIndex != -1)
			{
				CustomAlbumsSection.PhotoAlbums.RemoveAt(albumIndex);
			}

			return albumIndex;
		}

		public IPhotoAlbumModel GetAlbumById(string albumId)
		{
			// A null or empty id means the all-photos album and "-1" means the unassigned album.
			// Any other id is searched for under RootAlbum, which builds the full tree if needed.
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
		/// Searches depth-first from root and returns the first album, in pre-order, whose ID
		/// matches, or null if none does.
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

		PhotoAlbumModel CreateRootSection(bool moveDestinationsOnly)
		{
            var albumCollectionHelper = new AlbumCollectionHelper();
			var root = new PhotoAlbumModel(_project, albumCollectionHelper, _mediaModelCreator);
			root.IsAlbumOfAlbums = true;
			root.Name = RS.PHOTOS;

			// The move-destination tree leaves out the unlabeled section, which holds all photos,
			// videos and unassigned.
			if (!moveDestinationsOnly)
			{
				root.Add(UnlabeledAlbumsSection);
			}

			if (FormsSection.PhotoAlbums.Count > 0)
			{
				// For move destinations, a separate forms container holds only the form albums
				// whose form isn't completed; the album objects themselves are the same ones held
				// by FormsSection.
				if (moveDestinationsOnly)
				{
					var formAlbums = new PhotoAlbumModel(_project, new AlbumCollectionHelper(), _mediaModelCreator);

					formAlbums.Name = Ixrerio.Data.Res.RS.FORMS;
					formAlbums.IsAlbumOfAlbums = true;

					foreach(var album in FormsSection.PhotoAlbums.Where(formAlbum => !formAlbum.IsCompletedFormAlbum))
					{
						formAlbums.Add(album);
					}

					root.Add(formAlbums);
				}
				else
				{
					root.Add(FormsSection);
				}
			}

            // The custom section is always added, even when empty, while the forms and areas
            // sections are added only when they hold albums.
            root.Add(CustomAlbumsSection);

            if (AreasAndRoomsAlbumsSection.PhotoAlbums.Count > 0)
			{
				root.Add(AreasAndRoomsAlbumsSection);
			}

			return root;

		}

		void RemoveUnassignedAlbum()
		{
			var indexToRemove = UnlabeledAlbumsSection.PhotoAlbums.FindIndex(
				album => album.IsUnassignedPhotos);

			if (indexToRemove != -1)
			{
				UnlabeledAlbumsSection.PhotoAlbums.RemoveAt(indexToRemove);
			}
		}

		void AddFormAlbums()
		{
            foreach (var formPhotoAlbum in _formPhotoAlbums)
            {
                var photoHelper = new PhotoCollectionHelper(_project, _photoAttachmentCache, formPhotoAlbum.FilterId, _formsResponseHelper);
                var album = new PhotoAlbumModel(_project, photoHelper, _mediaModelCreator);

                album.Name = formPhotoAlbum.Name;
				album.IsCompletedFormAlbum = formPhotoAlbum.IsFormCompleted;

                FormsSection.Add(album);

                _knownFilterIds.Add(formPhotoAlbum.FilterId);
            }
		}

        void AddEstimateAlbums(int groupID = -1)
        {
            // -1 stands for the estimate's root group: AddEstimateAlbums() starts at
            // _estData.RootGrpID, and each recursive call passes its child's id.
            groupID = groupID == -1 ? _estData.RootGrpID : groupID;

            GroupingDoc groupingDoc;
            // A group id with no grouping document ends this branch without adding anything.
            if (!_xm8ItemOps.GetGroupingDoc(groupID, out groupingDoc))
            {
                return;
            }

            var albumID = GroupingDoc.IDPrefix + groupingDoc.ID;

            IPhotoAlbumModel existingAlbum =
                AreasAndRoomsAlbumsSection.PhotoAlbums.FirstOrDefault(a => a.ID == albumID);

            if (existingAlbum != null)
            {
                return; // album was already added earlier so exit out to prevent a infinite loop, should not happen as groupingdocs are trees
            }

            var photoHelper = new PhotoCollectionHelper(_project, _photoAttachmentCache, albumID, _formsResponseHelper);
            existingAlbum = new PhotoAlbumModel(_project, photoHelper, _mediaModelCreator, groupingDoc);

            // A node is shown unless it is the global estimate images album and has no media. Its
            // children are walked either way, so they can appear without their parent.
            if (!existingAlbum.IsGlobalEstimateImages || photoHelper.MediaCount > 0)
            {
                AreasAndRoomsAlbumsSection.Add(existingAlbum);
                _knownFilterIds.Add(photoHelper.FilterID);
            }

            GroupingDoc child;
            // Every descendant is added flat into the one areas-and-rooms section, in pre-order.
            if (groupingDoc.GetFirst(out child))
            {
                do
                {
                    AddEstimateAlbums(child.ID);
                }
                while (groupingDoc.GetNext(ref child));
            }
        }

        IPhotoAlbumModel AddPersonalAlbums(int groupID = -1)
        {
            // -1 stands for the personal root group, just as in AddEstimateAlbums.
            groupID = groupID == -1 ? _estData.PersonalRootGrpID : groupID;

            PersonalGroupingDoc groupingDoc;
            if (!_xm8ItemOps.GetPersonalGroupingDoc(groupID, out groupingDoc))
            {
                return null;
            }

            var albumID = PersonalGroupingDoc.IDPrefix + groupingDoc.ID;

            if (_formPhotoAlbumFilterIds.Contains(albumID))
            {
                return null; // album was added earlier as a form album. This can happen because custom albums can be converted to form albums
            }

            IPhotoAlbumModel existingAlbum = CustomAlbumsSection.PhotoAlbums.FirstOrDefault(a => a.ID == albumID);

            if (existingAlbum != null)
            {
                return existingAlbum; // album was already added earlier so exit out to prevent a infinite loop, should not happenas grouping are trees
            }

            var photoHelper = new PhotoCollectionHelper(_project, _photoAttachmentCache, albumID, _formsResponseHelper);

            existingAlbum = new PhotoAlbumModel(_project, photoHelper, _mediaModelCreator, groupingDoc);

            // The personal root becomes an album only if it holds media, while any other group is
            // always added. Either way the model is returned, so a caller can receive an album
            // that isn't in the section.
            if ((groupID != _estData.PersonalRootGrpID) ||
               (existingAlbum.MediaCount > 0))
            {
                CustomAlbumsSection.Add(existingAlbum);
                _knownFilterIds.Add(photoHelper.FilterID);
            }

            PersonalGroupingDoc child;
            if (groupingDoc.GetFirst(out child))
            {
                do
                {
                    // The children's return values are ignored, since each child adds itself to
                    // the section directly.
                    AddPersonalAlbums(child.ID);
                }
                while (groupingDoc.GetNext(ref child));
            }

            return existingAlbum;
        }

        IEnumerable<string> DetermineKnownFilterIds()
        {
            // Collects the ids from all three sections plus the incompatible form ids, and drops
            // any null or empty id.
            return FormsSection.PhotoAlbums.Concat(CustomAlbumsSection.PhotoAlbums).Concat(AreasAndRoomsAlbumsSection.PhotoAlbums)
                .Select(album => album.ID)
                .Concat(_incompatibleFormFilterIds).Where(filterId => !string.IsNullOrEmpty(filterId));
        }
	}
}
