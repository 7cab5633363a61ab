/*
 * Copies a custom graphic onto another: image data, external image names, type, description,
 * capture details, scale, heading, location, and group and measurement ids are assigned, while the
 * annotation collection and the three image references are copied through their own CopyTo methods
 * into the destination's existing objects.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	public static class CustomGraphicExtensions
	{
		public static void CopyTo( this ICustomGraphic source, ICustomGraphic dest )
		{
			dest.Image = source.Image;
			dest.AnnotationImage = source.AnnotationImage;
			dest.ThumbnailImage = source.ThumbnailImage;

			dest.ExtImageName = source.ExtImageName;
			dest.ExtThumbnailImageName = source.ExtThumbnailImageName;
			dest.ExtAnnotationImageName = source.ExtAnnotationImageName;

			dest.Type = source.Type;
			dest.Desc = source.Desc;
			dest.DateTaken = source.DateTaken;

			// Annotations are copied item by item into the destination's own collection, so the
			// two graphics do not end up sharing one annotation list.
			source.AnnotationCollection.CopyTo( dest.AnnotationCollection );
			dest.TakenBy = source.TakenBy;
			dest.ExcludeFromReports = source.ExcludeFromReports;

			dest.Xscale = source.Xscale;
			dest.Yscale = source.Yscale;
			dest.Heading = source.Heading;

			dest.Latitude = source.Latitude;
			dest.Longitude = source.Longitude;
			dest.GroupID = source.GroupID;
			dest.MeasurementID = source.MeasurementID;

			source.ImageReference.CopyTo( dest.ImageReference, true );
			source.AnnotationImageReference.CopyTo( dest.AnnotationImageReference, true );
			source.ThumbnailImageReference.CopyTo( dest.ThumbnailImageReference, true );
		}
	}
}
