/*
 * Copies an annotation collection into another one. The rotation angle and layer size are assigned
 * first. The destination's items are then rebuilt from items it creates itself, and each is filled
 * by the per-item CopyTo.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class AnnotationCollectionDocExtensions
    {
        public static void CopyTo(this IAnnotationCollectionDoc source, IAnnotationCollectionDoc dest)
        {
            dest.AngleOfRotation = source.AngleOfRotation;
            dest.LayerWidth = source.LayerWidth;
            dest.LayerHeight = source.LayerHeight;

            // Clearing first makes the copy replace the destination's existing items rather than
            // append to them.
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var newDoc = dest.CreateItem();
                item.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }
    }
}
