/*
 * Stores onboarding "visited" flags as booleans in one shared-preferences file, with each flag
 * keyed by its VisitedKey name. The single instance is created lazily on first use and needs the
 * application context to exist by then.
 */
using System;
using Android.App;
using Android.Content;

namespace EldeRex.Onboarding
{
    public sealed class FeatureVisitedPreferences
    {
        private const string Tag = "FeatureVisitedPreferences";

        /// <summary>
        /// Lazy's default mode is thread-safe, so concurrent first calls still build only one
        /// instance.
        /// </summary>
        private static readonly Lazy<FeatureVisitedPreferences> _lazyInstance =
          new Lazy<FeatureVisitedPreferences>(() => new FeatureVisitedPreferences());

        private readonly ISharedPreferences _preferences = Application.Context.GetSharedPreferences(Tag, FileCreationMode.Append);

        public static FeatureVisitedPreferences Instance => _lazyInstance.Value;

        private FeatureVisitedPreferences()
        {

        }

        public void PutBoolean(VisitedKey key, bool value = true)
        {
            // Apply updates memory at once and writes to disk in the background. Keys are enum
            // names, so renaming a member orphans its stored flag.
            _preferences.Edit().PutBoolean(key.ToString(), value).Apply();
        }

        public bool GetBoolean(VisitedKey key, bool defaultValue = false)
        {
            return _preferences.GetBoolean(key.ToString(), defaultValue);
        }

        public void Remove(VisitedKey key)
        {
            _preferences.Edit().Remove(key.ToString()).Apply();
        }

        public void Clear()
        {
            _preferences.Edit().Clear().Apply();
        }
    }
}
