/*
 * Adds an annotation file to a media item: its name, local path, bytes, dirty flag and whether it
 * should exist remotely.
 */
namespace Shared.Project
{
	public interface IPhotoModel : IMediaModel
	{
		bool AnnotationIsDirty { get; }


		string AnnotationFileName { get; }
		string AnnotationPath { get; }
		bool AnnotationFileExistsLocally { get; }

		byte[] AnnotationBytes { get; set; }

		void SetThumbnailFileName(string name);
		void RemoveAnnotationFile();

		void DeleteAnnotationFile();

		bool AnnotationFileShouldExistRemotely { get; }
	}
}
