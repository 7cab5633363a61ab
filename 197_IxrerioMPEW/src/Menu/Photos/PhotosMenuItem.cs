/*
 * Defines the photos entry, whose data context is the image viewer presenter, taken lazily from
 * the estimate writer presenter in its parameters. Leaving the entry saves that presenter's
 * changes.
 */
using System;
using Ixrerio.Data.Res;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.MP.EW.Menu.Photos;

namespace Ixrerio.MP.EW.Menu.Photos
{
	public class PhotosMenuItem : MenuItem
	{
		private const string ResourceKey = "PHOTOS";
		private const string AutomationId = "PhotosMenuItem";
		private const string ImageKey = "Mphoto_library";
		private readonly PhotosParameters _parameters;
		private ImageViewerControlPresenter _presenter;
		private readonly EstimateWriterPresenter _estWriterPresenter;

		public override object GetDataContext()
		{
			// The presenter is fetched on the first call and cached, so later calls return the
			// same instance.
			return _presenter ?? (_presenter = _estWriterPresenter.ImageViewerControlToolsPresenter);
		}

		public override void InitializeMenu()
		{
		}

		public PhotosMenuItem(MenuItemData data, PhotosParameters photosParameters) : base(data.Update(AutomationId,ResourceKey,MenuItemType.Photos,imageSource:ImageKey)) 
		{
			_parameters = photosParameters;
			_estWriterPresenter = photosParameters.EstWriterPresenter;
			HeaderTitle = RS.PHOTOS;
			Leave += OnLeave;
		}

		private void OnLeave(object o, EventArgs e)
		{
			// If the data context was never requested, _presenter is still null and nothing is
			// saved.
			_presenter?.SaveChanges();
		}

		public override void Dispose()
		{
			// Removes the handler added in the constructor, so leaving the entry no longer
			// triggers a save after disposal.
			Leave -= OnLeave;
			base.Dispose();
		}
	}
}
