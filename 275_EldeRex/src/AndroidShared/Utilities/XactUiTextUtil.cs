/*
 * Reads the title and text attributes of the XactControlText styleable from a view's XML
 * attributes, and passes each attribute value as a key to RC.GetStr to get the string that is
 * returned. Each public method obtains the styled attribute array, reads and resolves the keys,
 * then recycles the array before returning. With no attribute set, every result is an empty
 * string.
 */
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Shared.Res;
using System;

namespace EldeRex.AndroidShared.Utilities
{
    public static class XactUiTextUtil
    {
        public static string GetXactTitle(Context context, IAttributeSet attrs)
        {
            if (attrs != null)
            {
                TypedArray styledAttrs = context.ObtainStyledAttributes(attrs,
                    Resource.Styleable.XactControlText);
                string title = ResolveString(styledAttrs.GetString(
                    Resource.Styleable.XactControlText_title));
                // Recycled once the value has been read; the array must not be used afterwards.
                styledAttrs.Recycle();
                return title;
            }
            return string.Empty;
        }

        public static string GetXactText(Context context, IAttributeSet attrs)
        {
            if (attrs != null)
            {
                TypedArray styledAttrs = context.ObtainStyledAttributes(attrs,
                    Resource.Styleable.XactControlText);
                string text = ResolveString(styledAttrs.GetString(
                    Resource.Styleable.XactControlText_text));
                styledAttrs.Recycle();
                return text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads both keys from a single obtained array instead of obtaining it twice through the
        /// separate getters.
        /// </summary>
        public static void GetXactStrings(Context context, IAttributeSet attrs, out string title, out string text)
        {
            if (attrs != null)
            {
                TypedArray styledAttrs = context.ObtainStyledAttributes(attrs,
                    Resource.Styleable.XactControlText);
                string titleKey = styledAttrs.GetString(Resource.Styleable.XactControlText_title);
                string textKey = styledAttrs.GetString(Resource.Styleable.XactControlText_text);
                title = ResolveString(titleKey);
                text = ResolveString(textKey);
                styledAttrs.Recycle();
            }
            else
            {
                title = string.Empty;
                text = string.Empty;
            }
        }

        static string ResolveString(string key)
        {
            // A missing or empty attribute yields an empty string rather than a lookup with a null
            // key.
            if (!String.IsNullOrEmpty(key))
            {
                return RC.GetStr(key);
            }
            return string.Empty;
        }
    }
}
