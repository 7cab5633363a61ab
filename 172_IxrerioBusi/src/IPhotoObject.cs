/*
 * Describes a photo that raises property-change notifications and is set up by one of two
 * Initialize overloads, from a file name or from a stream. Each overload returns a Boolean and
 * hands back a reason string through its out parameter. Besides metadata it carries the image,
 * thumbnail and annotation data as byte arrays, and an AnnotationLayer.
 */
using System;
using Core.Sys;
using System.ComponentModel;
using System.IO;

namespace Ixrerio.Busi
{
    public interface IPhotoObject : INotifyPropertyChanged
    {
        bool Initialize(string fileName, out String reason);
        bool Initialize(Stream imgStream, out String reason);

        XWDateTime Date { get; set; }
        string Title { get; set; }
        string Description { get; set; }
        string FileName { get; set; }
        string TakenBy { get; set; }
        bool IsAerial { get; set; }
        int DocImageIndex { get; set; }
        uint ID { get; set; }
        uint OldID { get; set; }
        string FilterID { get; set; }
        AnnotationLayer AnnotationLayer { get; set; }
        byte[] ImageBytes { get; set; }
        byte[] ThumbnailBytes { get; set; }
        byte[] AnnotationBytes { get; set; }
        bool IsGeneric { get; set; }
        bool IsLoadFromDoc { get; set; }
        bool IsLoadFromFile { get; set; }
        bool ExcludeFromReports { get; set; }
        int GroupID { get; set; }
    }
}
