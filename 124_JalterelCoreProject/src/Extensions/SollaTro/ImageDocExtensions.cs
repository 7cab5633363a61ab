/*
 * Copies an image's name, TakenBy and DateTaken onto the destination image, along with the Guid,
 * file name, description, data and External fields that a document also carries.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ImageDocExtensions
    {
        public static void CopyTo(this IImageDoc source, IImageDoc dest)
        {
            dest.Name = source.Name;
            dest.TakenBy = source.TakenBy;
            dest.DateTaken = source.DateTaken;
            dest.Guid = source.Guid;
            dest.FileName = source.FileName;
            dest.Description = source.Description;
            dest.Data = source.Data;
            dest.External = source.External;
        }
    }
}
