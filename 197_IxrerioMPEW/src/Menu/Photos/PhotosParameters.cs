/*
 * Holds the estimate data, default folder id and estimate writer presenter that the photos menu
 * item reads.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EW.Presenter;

namespace Ixrerio.MP.EW.Menu.Photos
{
	public class PhotosParameters
	{
		public EstData EstData { get; set; }
		public string DefaultFolderId { get; set; }
		public EstimateWriterPresenter EstWriterPresenter { get; set; }
	}
}
