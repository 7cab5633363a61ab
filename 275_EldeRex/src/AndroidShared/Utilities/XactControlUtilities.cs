// Written for this project: the tag keys the sketch property controls carry and the string-keyed
// view tags they are kept in, as SketchPropertiesLoader sets them and the property fragments and dialogs read them.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Views;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// A property control's tags: its property id and its option values, each kept under a string key on the view.
    /// </summary>
    public static class XactControlUtilities
    {
        public const string PropIDKey = "PropID";
        public const string PropValuesKey = "PropValues";

        static readonly ConditionalWeakTable<View, Dictionary<string, object>> Tags = new ConditionalWeakTable<View, Dictionary<string, object>>();

        public static void SetTag(this View view, string key, object value)
        {
            Tags.GetOrCreateValue(view)[key] = value;
        }

        /// <summary>The value set under the key, or defaultValue when none was.</summary>
        public static object GetTag(this View view, string key, object defaultValue = null)
        {
            return Tags.TryGetValue(view, out var tags) && tags.TryGetValue(key, out var value) ? value : defaultValue;
        }
    }
}
