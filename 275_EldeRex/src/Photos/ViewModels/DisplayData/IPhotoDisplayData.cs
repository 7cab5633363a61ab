/*
 * Photo entry that adds an annotation path and a flag for whether an annotation is available.
 */
namespace EldeRex.Photos.ViewModels.DisplayData
{
    public interface IPhotoDisplayData : IMediaDisplayData
    {
        string AnnotationPath { get; }

        bool HasAvailableAnnotation { get; }
    }
}
