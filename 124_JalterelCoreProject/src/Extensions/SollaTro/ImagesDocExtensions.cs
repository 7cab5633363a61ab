/*
 * Replaces the destination's images with copies of the source's, in order. The destination is
 * cleared first, so an empty source leaves it empty.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ImagesDocExtensions
    {
        public static void CopyTo(this IImagesDoc source, IImagesDoc dest)
        {
            dest.Items.Clear();

            foreach (IImageDoc item in source.Items)
            {
                IImageDoc newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }
    }
}
