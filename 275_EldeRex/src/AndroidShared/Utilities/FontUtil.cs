/*
 * Applies the item-category icon font, loaded from the app assets, to a TextView or a Paint. Both
 * overloads go through FontCache, which loads each asset path once and reuses that Typeface
 * afterwards. If loading fails, the target keeps its current typeface.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using System;

namespace EldeRex.AndroidShared.Utilities
{
    public static class FontUtil
    {
        private const string ITEM_CATEGORIES = "fonts/xw_categories.ttf";

        public static void SetItemCategoryFont(TextView textView, Context context)
        {
            SetFont(textView, context, ITEM_CATEGORIES);
        }

        public static void SetItemCategoryFont(Paint paint, Context context)
        {
            SetFont(paint, context, ITEM_CATEGORIES);
        }

        private static void SetFont(Paint paint, Context context, string fontLocation)
        {
            var typeface = FontCache.Get(fontLocation, context);
            if (typeface != null)
            {
                paint.SetTypeface(typeface);
            }
        }

        private static void SetFont(TextView textView, Context context, string fontLocation)
        {
            var typeface = FontCache.Get(fontLocation, context);
            if (typeface != null)
            {
                textView.SetTypeface(typeface, TypefaceStyle.Normal);
            }
        }

        static class FontCache
        {
            /// <summary>
            /// Keyed by asset path; holds only typefaces that loaded successfully.
            /// </summary>
            static readonly System.Collections.Hashtable fontCache = new System.Collections.Hashtable();

            public static Typeface Get(string name, Context context)
            {
                var tf = (Typeface)fontCache[name];
                if (tf == null)
                {
                    try
                    {
                        tf = Typeface.CreateFromAsset(context.Assets, name);
                    }
                    catch (Exception)
                    {
                        // A failed load is not cached, so the next call tries the asset again and
                        // returns null again if it still cannot be loaded.
                        return null;
                    }
                    fontCache[name] = tf;
                }
                return tf;
            }
        }
    }
}
