/*
 * Adds owning IDs, a still image and a settable duration to a media item.
 */
using System;

namespace Shared.Project
{
	public interface IVideoModel : IMediaModel
	{
		#region Properties

		string ApplicationId { get; set; }
		string ProjectID { get; set; }

		string StillImageName { get; }
		string StillImagePath { get; }
		byte[] StillImageBytes { get; }

		int Duration { get; set; }
		#endregion
	}
}
