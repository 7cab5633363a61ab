/*
 * Index-based access to one filtered media list: count, fetch, add one or many, move, delete by
 * one or several indexes, a MediaAdded callback and album summary text.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project
{
    public interface IMediaCollectionHelper
    {
        int MediaCount { get; }
        string FilterID { get; set; }
        Action MediaAdded { get; set; }
        void UpdateMediaList();
        IMediaModel GetMediaAtIndex(int index);
        void AddMediaToAlbum(IMediaModel media);
        void AddMediaToAlbum(ICollection<IMediaModel> media);
        void MoveMedia(int fromIndex, int toIndex);
        void DeleteMediaAt(int index);
        void DeleteMediaAt(int[] indexes);
        string GetAlbumInfo();
    }
}
