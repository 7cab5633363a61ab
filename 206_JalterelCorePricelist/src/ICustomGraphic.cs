/*
 * Image document that also carries raw bytes for the image, its annotation layer and a thumbnail,
 * each paired with an external file name.
 */
namespace Jalterel.Core.Pricelist
{
    public interface ICustomGraphic : IImageDoc
    {
        byte[] Image { get; set; }
        byte[] AnnotationImage { get; set; }
        byte[] ThumbnailImage { get; set; }
        string ExtImageName { get; set; }
        string ExtThumbnailImageName { get; set; }
        string ExtAnnotationImageName { get; set; }
    }
}
