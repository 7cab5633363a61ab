using System;
using Core.Sys;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.EWD.Model.Search
{
	/// <summary>
	/// Defines a model for the items in the search price list panel.
	/// </summary>
	public class SearchPriceListItemsModel : IModel
	{
		/// <summary>
		/// Holds only the settings the price list panel needs; nothing here raises change
		/// notifications.
		/// </summary>
		[NotNull]
		public EDPL EDPL { get; private set; }

		public bool ImageViewVisible { get; set; }

		public bool AddIsDefault { get; private set; }

		public bool SketchMode { get; private set; }

		/// <summary>
		/// Only edpl is checked for null; the flags are stored as given.
		/// </summary>
		public SearchPriceListItemsModel([NotNull] EDPL edpl, bool imageViewVisible, bool addIsDefault, bool sketchMode)
		{
			if (edpl == null)
			{
				throw new ArgumentNullException("edpl");
			}
			EDPL = edpl;
			ImageViewVisible = imageViewVisible;
			AddIsDefault = addIsDefault;
			SketchMode = sketchMode;
		}
	}
}
