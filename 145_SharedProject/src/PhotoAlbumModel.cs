/*
 * Presents one IMediaCollectionHelper as an album, or acts as a container when IsAlbumOfAlbums is
 * set and children are put in PhotoAlbums. The album's ID is copied from the helper's FilterID,
 * and the kind flags compare that filter against the constants below. Each constructor refreshes
 * the helper's media list immediately and derives the display name from the grouping doc it
 * receives. Albums backed by a personal grouping doc write renames back into that doc, and most
 * media operations forward straight to the helper.
 */
namespace Shared.Project
{
    using System.Collections.Generic;
    using System.IO.Abstractions;
    using System.Linq;

    using Shared.Caching;

    using Jalterel.Core.Project;
    using Jalterel.Core.Project.ProjDoc;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;

    public class PhotoAlbumModel : IPhotoAlbumModel
    {
        public const string AllPhotosFilterID = null;
        public const string UnassignedFilterID = "-1";
        public const string VideoFilterID = "-2";
        /// <summary>
        /// This is the ID a personal album for group 2 would have, so the preliminary report album
        /// matches that group's filter.
        /// </summary>
        public static readonly string PreliminaryFilterID = PersonalGroupingDoc.IDPrefix + "2";

        private readonly IMediaCollectionHelper _mediaCollectionHelper;
        private readonly PersonalGroupingDoc _personalGroupingDoc;

        public List<IPhotoAlbumModel> PhotoAlbums { get; } = new List<IPhotoAlbumModel>();

        /// <summary>
        /// The constructor without a grouping doc leaves this empty, so sections stay nameless
        /// until Name is set.
        /// </summary>
        private string _name = "";
		public bool IsAlbumOfAlbums { get; set; }
		
        public bool IsGlobalEstimateImages { get; set; }

        /// <summary>
        /// The IsAlbumOfAlbums check stops a container from counting as the all-photos album, even
        /// if its helper's filter is also null.
        /// </summary>
        public bool IsAllPhotos => !IsAlbumOfAlbums && _mediaCollectionHelper.FilterID == AllPhotosFilterID;

        public bool IsUnassignedPhotos => _mediaCollectionHelper.FilterID == UnassignedFilterID;

        public bool IsVideosAlbum => _mediaCollectionHelper.FilterID == VideoFilterID;

        /// <summary>
        /// Depends on the display name the builder gives that section, so a differently named
        /// container is not recognized.
        /// </summary>
        public bool IsCustomAlbumsSection => IsAlbumOfAlbums && Name == Shared.Res.RS.CUSTOM_ALBUMS;

        public string ID { get; }

        /// <summary>
        /// Only personal groups with an ID above 3 can be renamed (as 260's copy); albums without a personal
        /// grouping doc never can.
        /// </summary>
        public bool CanChangeName => (_personalGroupingDoc?.ID ?? 0) > 3;

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // Every album keeps the new name locally, but only personal-group albums persist
                // it into the doc's description. The setter itself does not check CanChangeName.
                _name = value;
                if (_personalGroupingDoc != null)
                {
                    _personalGroupingDoc.Desc = this.Project.EstimateData.Xm8State.Translator.GrpDescFromDisplay(value);    
                }
            }
        }

        public PhotoAlbumModel(IProjectModel project, IMediaCollectionHelper helper, GroupingDoc groupingDoc)
        {
            this.Project = project;
            _mediaCollectionHelper = helper;
            _mediaCollectionHelper.UpdateMediaList();

            ID = helper.FilterID;
            // With a null doc, null?.Count() gives null, and null == 0 is false. Only a doc with
            // an empty description is flagged as global estimate images.
            IsGlobalEstimateImages = groupingDoc?.Desc.Count() == 0;
            // A null doc gives the unassigned name, an empty description gives the global estimate
            // images name, and otherwise the translated description is used.
            _name = groupingDoc == null ? RS.UNASSIGNED : (IsGlobalEstimateImages ? RS.GLOBAL_ESTIMATE_IMAGES : project.EstimateData.Xm8State.Translator.GrpDescToDisplay(groupingDoc.Desc));
        }

        public PhotoAlbumModel(IProjectModel project, IMediaCollectionHelper helper, PersonalGroupingDoc groupingDoc)
        {
            this.Project = project;
            _mediaCollectionHelper = helper;
            _mediaCollectionHelper.UpdateMediaList();

            _personalGroupingDoc = groupingDoc;

            ID = helper.FilterID;
            // A null doc or an empty description both fall back to the personal folders name.
            _name = groupingDoc == null ? RS.PERSONAL_FOLDERS : (!groupingDoc.Desc.Any() ? RS.PERSONAL_FOLDERS : project.EstimateData.Xm8State.Translator.GrpDescToDisplay(groupingDoc.Desc));
            IsGlobalEstimateImages = false;
        }

        public PhotoAlbumModel(IProjectModel project, IMediaCollectionHelper helper)
        {
            this.Project = project;
            _mediaCollectionHelper = helper;
            _mediaCollectionHelper.UpdateMediaList();

            ID = helper.FilterID;
            IsGlobalEstimateImages = false;
        }

        public void Add(IPhotoAlbumModel photoAlbumModel)
        {
            this.PhotoAlbums.Add(photoAlbumModel);
        }

        /// <summary>
        /// Media with a null or empty filter never match, and neither do containers. The all-photos
        /// album's filter is null, so it never claims media by this test.
        /// </summary>
        public bool ContainsMedia(IMediaModel media) => !IsAlbumOfAlbums &&
                                                        !string.IsNullOrEmpty(media.FilterID) &&
                                                        _mediaCollectionHelper.FilterID == media.FilterID;

        public string ProjectGUID => this.Project.ProjectGUID;

        public string ProfileCode => this.Project.ProfileCode;

        public string ProjectCode => this.Project.ProjectCode;

        public IFileSystem FileSystem => this._mediaCollectionHelper.FileSystem;

        public IProjectModel Project { get; }

        public System.Action MediaListChanged
        {
            get { return this._mediaCollectionHelper.MediaListChanged; }
            set { this._mediaCollectionHelper.MediaListChanged = value; }
        }

        public AttachmentCache Attachments => this.Project.PhotoAttachmentsCache;

        public int MediaCount => this._mediaCollectionHelper.MediaCount;

        /// <summary>
        /// The file name, not the thumbnail name, is what this method returns as the media GUID.
        /// </summary>
        public string GetMediaGuidFromIndex(int dataIndex) => this._mediaCollectionHelper.GetMediaAtIndex(dataIndex).FileName;

        public int GetMediaIndexFromGuid(string mediaGuid)
        {
            var output = GetMediaIndexFromGuidWithoutRetry(mediaGuid);

            // If not found, retry after updating the media list. 
            //  This handles the case where the photo is added to an estimate and to the (estimate, unassigned) album. 
            //  Two updated events are fired, but the unassigned album's cached list is only updated in one.
            if (output == -1)
            {
                this._mediaCollectionHelper.UpdateMediaList();
                output = GetMediaIndexFromGuidWithoutRetry(mediaGuid);
            }

            // This is -1 only when both the cached pass and the refreshed pass miss.
            return output;
        }

        private int GetMediaIndexFromGuidWithoutRetry(string mediaGuid)
        {
            for (int x = 0; x < this._mediaCollectionHelper.MediaCount; x++)
            {
                var mediaModel = this._mediaCollectionHelper.GetMediaAtIndex(x);
                // Either the thumbnail name or the file name is accepted, and the first matching
                // index wins.
                if (mediaModel.ThumbnailFileName == mediaGuid || mediaModel.FileName == mediaGuid)
                {
                    return x;
                }
            }

            return -1;
        }

        public int GetMediaIndexFromThumbnailGuid(string thumbnailGuid)
        {
            for (int x = 0; x < this._mediaCollectionHelper.MediaCount; x++)
            {
                // Unlike the lookup above, this matches thumbnail names only and does no
                // refresh-and-retry.
                if (this._mediaCollectionHelper.GetMediaAtIndex(x).ThumbnailFileName == thumbnailGuid)
                {
                    return x;
                }
            }

            return -1;
        }

        public IMediaModel AddNewMedia() => _mediaCollectionHelper.AddNewMedia();

        public IMediaModel GetMediaAtIndex(int index) => this._mediaCollectionHelper.GetMediaAtIndex(index);

        public void MoveMedia(int fromIndex, int toIndex) => this._mediaCollectionHelper.MoveMedia(fromIndex, toIndex);

        public void DeleteMediaAt(int index) => this._mediaCollectionHelper.DeleteMediaAt(index);

        public void DeleteMediaAt(int[] indexes) => this._mediaCollectionHelper.DeleteMediaAt(indexes);

        public void UpdateMediaList() => this._mediaCollectionHelper.UpdateMediaList();

        public void AddMediaToAlbum(IMediaModel media) => this._mediaCollectionHelper.AddMediaToAlbum(media);

        public void AddMediaToAlbum(IEnumerable<IMediaModel> media) => this._mediaCollectionHelper.AddMediaToAlbum(media);

        public void RemoveMediaFromAlbum(IMediaModel media) => this._mediaCollectionHelper.RemoveMediaFromAlbum(media);

        public void RemoveAllMediaFromAlbum() => this._mediaCollectionHelper.RemoveAllMediaFromAlbum();

        public string GetAlbumInfo() => this._mediaCollectionHelper.GetAlbumInfo();
    }
}
