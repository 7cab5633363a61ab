/*
 * Copies an annotation collection into another: rotation angle and layer size are assigned, then
 * the destination's items are replaced by new items it creates and fills from each source item.
 */
using System;
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class AnnotationCollectionDocExtensions
	{
		public static void CopyTo( this IAnnotationCollectionDoc source, IAnnotationCollectionDoc dest )
		{
			dest.AngleOfRotation = source.AngleOfRotation;
			dest.LayerWidth = source.LayerWidth;
			dest.LayerHeight = source.LayerHeight;

			dest.Items.Clear();
			foreach( var sourceItem in source.Items )
			{
				var destItem = dest.CreateItem();

				sourceItem.CopyTo( destItem );

				dest.Items.Add( destItem );
			}
		}
	}
}
