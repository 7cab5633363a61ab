/*
 * Static helpers that fetch strings, image bytes and streams by delegating each call to the given
 * ResourceBase. The string getters can pass the fetched text through string.Format with the
 * caller's arguments. The culture-specific lookup rethrows any failure with the resource and
 * culture names in its message.
 */
using System;
using System.Globalization;
using System.IO;

namespace Jalterel.Core.ResourceStrings
{
    public class BaseResourceClass
    {
        protected static bool TryGetStr(ResourceBase rb, string resourceName, out string resourceString)
        {
            return rb.TryGetStringResource(resourceName, out resourceString);
        }

        /// <summary>
        /// Uses whatever lookup culture GetStringResource applies by default; GetCultureStr names
        /// the culture explicitly.
        /// </summary>
        protected static string GetStr(ResourceBase rb, string resourceName)
        {
            var s = rb.GetStringResource(resourceName);
            NullResourceCheck(s, resourceName, rb.BaseName);
            return s;
        }

        public static string GetCulture()
        {
            // Returns the UI culture name of the current thread, such as "fr-FR", which callers
            // can pass to GetCultureStr.
            return CultureInfo.CurrentUICulture.Name;
        }

        protected static string GetCultureStr(ResourceBase rb, string resourceName, string culture)
        {
            string s;
            try
            {
                s = rb.GetStringResource(resourceName, culture);
            }
            catch (Exception e)
            {
                // The original exception stays available as InnerException; for example, resource
                // "Title" and culture "de-DE" give "...string: Title for culture: de-DE".
                throw new Exception("Exception caught while attempting to get Jalterel resource string: " + resourceName + " for culture: " + culture, e);
            }
            NullResourceCheck(s, resourceName, rb.BaseName);
            return s;
        }

        /// <summary>
        /// A call with only three arguments binds to the overload above, so this one runs only when
        /// format arguments are supplied.
        /// </summary>
        protected static string GetCultureStr(ResourceBase rb, string resourceName, string culture, params object[] args)
        {
            var s = GetCultureStr(rb, resourceName, culture);

            // For example, "Saved {0} items" with args {3} becomes "Saved 3 items"; string.Format
            // throws FormatException if the text refers to more arguments than were given.
            if (args != null && s != null) s = string.Format(s, args);
            return s;
        }

        private static void NullResourceCheck(string s, string resourceName, string baseName)
        {
        }

        protected static string GetStr(ResourceBase rb, string resourceName, params object[] args)
        {
            var s = GetStr(rb, resourceName);

            if (args != null && s != null) s = string.Format(s, args);
            return s;
        }

        protected static byte[] GetImageResource(ResourceBase rb, string resourceName)
        {
            return rb.GetImageResource(resourceName);
        }

        protected static Stream GetResourceStream(ResourceBase rb, string resourceName)
        {
            return rb.GetResourceStream(resourceName);
        }

    }
}
