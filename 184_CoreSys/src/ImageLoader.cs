/*
 * Decides whether an image file is compressed by comparing its extension, dot included and
 * case-sensitive, with COMPRESSED_EXT.
 */
using System.IO;

namespace Core.Sys
{
    public static class ImageLoader
    {
        public const string COMPRESSED_EXT = ".cmp";
        public const string NON_COMPRESSED_EXT = ".tmp";

        public static bool DoCompressOnImageFile(string fileName)
        {
            return Path.GetExtension(fileName) == COMPRESSED_EXT;
        }
    }

}
