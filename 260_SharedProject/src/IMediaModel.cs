/*
 * One photo or video item: file name and paths for the full file and its thumbnail, the raw bytes
 * of each, and date, author, description and name fields. It also reports local and remote
 * existence. Operations cover saving (optionally without writing to the estimate), deleting the
 * file, saving only the data fields and queuing a file for sync.
 */
using System.IO;
using Core.Sys;
using Shared.Image;
using Shared.SyncData.SyncDataTask.SyncQueue;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project
{
    public interface IMediaModel
    {
        bool IsDirty { get; }
        int ID { get; }
        string FilterID { get; }
        string FileName { get; set; }
        string ThumbnailFileName { get; }
        string Path { get; }
        string ThumbnailPath { get; }
        byte[] Bytes { get; set; }
        byte[] ThumbnailBytes { get; set; }
        XWDateTime DateTaken { get; set; }
        string TakenBy { get; set; }
        string Description { get; set; }
        string Name { get; set; }
        bool FileExistsLocally { get; }
        bool FileShouldExistRemotely { get; }
        bool ThumbnailFileExistsLocally { get; }

        void Save(bool saveToEstimate = true);
        void DeleteFile();
        void SaveDataFields();
        void AddMediaToSyncQueue(string fileName);
    }
}
