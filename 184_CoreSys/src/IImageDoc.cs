/*
 * An image record: full and thumbnail bytes, a description, capture time and taker, X and Y scale,
 * and latitude, longitude and heading.
 */
namespace Core.Sys
{
    public interface IImageDoc
    {
        string Type { get; set; }
        byte[] Image { get; set; }
        byte[] ThumbnailImage { get; set; }
        string Desc { get; set; }
        XWDateTime DateTaken { get; set; }
        string TakenBy { get; set; }
        double Xscale { get; set; }
        double Yscale { get; set; }
        double Latitude { get; set; }
        double Longitude { get; set; }
        double Heading { get; set; }
    }
}
