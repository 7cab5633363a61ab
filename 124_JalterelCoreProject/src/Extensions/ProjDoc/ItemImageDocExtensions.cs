/*
 * Orders and copies item image docs. Compare sorts by type, then description, then the person who
 * took the image, each ignoring case under the current culture. CopyTo copies metadata, location
 * and scaling, then fills the annotations and the image, annotation-image and thumbnail references
 * in place.
 */
using System;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ItemImageDocExtensions
    {
		public static int Compare(this IItemImageDoc doc, IItemImageDoc peer)
		{
			// Like String.Compare, the result is negative, zero or positive, and null sorts before
			// any text. Later keys only break ties; for example, two "Exterior" images are ordered
			// by Desc.
			int compareValue = String.Compare(doc.Type, peer.Type, StringComparison.CurrentCultureIgnoreCase);

			if (compareValue == 0)
				compareValue = String.Compare(doc.Desc, peer.Desc, StringComparison.CurrentCultureIgnoreCase);

			if (compareValue == 0)
				compareValue = String.Compare(doc.TakenBy, peer.TakenBy, StringComparison.CurrentCultureIgnoreCase);

			return compareValue;
		}

		public static void CopyTo(this IItemImageDoc source, IItemImageDoc dest)
		{
			dest.CoverageID = source.CoverageID;
			dest.Type = source.Type;
			dest.Desc = source.Desc;
			dest.DateTaken = source.DateTaken;
			source.AnnotationCollection.CopyTo (dest.AnnotationCollection);
			dest.ExtImageName = source.ExtImageName;
			dest.ExtThumbnailImageName = source.ExtThumbnailImageName;
			dest.ExtAnnotationImageName = source.ExtAnnotationImageName;
			dest.TakenBy = source.TakenBy;
			dest.ExcludeFromReports = source.ExcludeFromReports;
			dest.Xscale = source.Xscale;
			dest.Yscale = source.Yscale;
			dest.Heading = source.Heading;
			dest.Latitude = source.Latitude;
			dest.Longitude = source.Longitude;
			dest.GroupID = source.GroupID;
			dest.MeasurementID = source.MeasurementID;
			source.ImageReference.CopyTo (dest.ImageReference, true);
			source.AnnotationImageReference.CopyTo (dest.AnnotationImageReference, true);
			source.ThumbnailImageReference.CopyTo (dest.ThumbnailImageReference, true);
		}
    }
}
