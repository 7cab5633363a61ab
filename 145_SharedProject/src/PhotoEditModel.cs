/*
 * Carries the photo being edited, its position and the callbacks an editor invokes to save,
 * remove, cancel or annotate.
 */
using System;

namespace Shared.Project
{
	public class PhotoEditModel
	{
		public Action<PhotoModel, int> OnSaveEdit { get; set; }
		public Action<int> OnRemovePhoto { get; set; }
		public Action OnCancelEdit { get; set; }
		public Action<int> OnAnnotate { get; set; }
		public PhotoModel CurrentImage { get; set; }
		public int CurrentImagePos { get; set; }
	}
}
