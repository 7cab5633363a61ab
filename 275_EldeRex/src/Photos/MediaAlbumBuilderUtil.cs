/*
 * Helpers that make sure a project's photo and video folders exist, and that create a
 * PhotoAlbumBuilder rooted at the project's photo attachment path.
 */
using System.IO.Abstractions;

using Shared.Project;

namespace EldeRex.Photos
{
    public static class MediaAlbumBuilderUtil
    {
        public static PhotoAlbumBuilder CreateBuilder(IProjectModel projectModel, IFileSystem fileSystem)
        {
            var rootAlbumBuilder = new PhotoAlbumBuilder(projectModel, fileSystem, projectModel.FullPhotoAttachmentPath);

            var rootAlbum = rootAlbumBuilder.RootAlbum;

            return rootAlbumBuilder;
        }

        /// <summary>
        /// Ensures both the photo folder and the video folder exist; a folder that already exists
        /// is left as it is.
        /// </summary>
        public static void CreateDirectoriesIfNeeded(IProjectModel projectModel, IFileSystem fileSystem)
        {
            CreateDirectoryIfNeeded(fileSystem, projectModel.FullPhotoAttachmentPath);
            CreateDirectoryIfNeeded(fileSystem, projectModel.FullVideosPath);
        }

        /// <summary>
        /// Creates the directory only when the existence check finds no directory at the path.
        /// </summary>
        private static void CreateDirectoryIfNeeded(IFileSystem fileSystem, string attachmentPath)
        {
            if (!fileSystem.Directory.Exists(attachmentPath))
            {
                fileSystem.Directory.CreateDirectory(attachmentPath);
            }
        }
    }
}
