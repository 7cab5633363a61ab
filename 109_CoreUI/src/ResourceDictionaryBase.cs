/*
 * Supplies the shared Core.UI theme dictionary, plus helpers that load resource dictionaries and
 * merge them into elements. SharedDirectory loads the theme once per thread and caches it. The
 * constructor, SetDictionaryForControl and GetResource all read through it. Load failures inside
 * LoadDictionaryFromGenericURL and inside GetDictionaryFromAssembly's try block become empty
 * dictionaries instead of exceptions.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Core.Sys;

namespace Core.UI
{
    public class ResourceDictionaryBase : ResourceDictionary
    {
        // Constructors

        public ResourceDictionaryBase()
        {
            // Containment is checked by reference, so the cached per-thread instance is merged at
            // most once.
            if (!MergedDictionaries.Contains(SharedDirectory))
            {
                MergedDictionaries.Add(SharedDirectory);
            }
        }

        // Constants

        private const string GENERIC_CORE_UI_STRING = "/Core.UI;Component/themes/generic.xaml";

        // Properties

        [ThreadStatic]
        private static ResourceDictionary _sharedDictionary;
        /// <summary>
        /// The backing field is thread-static, so each thread loads its own copy on first access
        /// and reuses it afterwards.
        /// </summary>
        public static ResourceDictionary SharedDirectory
        {
            get
            {
                if (_sharedDictionary == null)
                {
                    _sharedDictionary = LoadDictionaryFromGenericURL();
                }

                return _sharedDictionary;
            }
        }

        // Methods

        private static ResourceDictionary LoadDictionaryFromGenericURL()
        {
            var sharedResourceDictionaryUri = new Uri(GENERIC_CORE_UI_STRING, UriKind.Relative);

            ResourceDictionary sharedResourceDictionary;
            try
            {
                sharedResourceDictionary = (ResourceDictionary)Application.LoadComponent(sharedResourceDictionaryUri);
            }
            catch
            {
                sharedResourceDictionary = new ResourceDictionary(); // return an empty resource dictionary
            }

            // The loaded dictionary becomes the only merged child of a new dictionary, so lookups
            // on the result reach it through the merged list.
            var resourceDictionary = new ResourceDictionary();
            resourceDictionary.MergedDictionaries.Add(sharedResourceDictionary);
            return resourceDictionary;
        }

        public static ResourceDictionary GetDictionaryFromAssembly(string assemblyPath)
        {
            ResourceDictionary result;

            var newAssemblyPath = assemblyPath;
            if (newAssemblyPath.StartsWith("/"))
            {
                newAssemblyPath = newAssemblyPath.Insert(0, "pack://application:,,,");
            }

            var uri = new Uri(newAssemblyPath);

            try
            {
                // A file URI whose file is missing yields an empty dictionary, and a Source that
                // fails to load is caught below and also gives an empty one.
                if (uri.IsFile && !System.IO.File.Exists(uri.LocalPath))
                {
                    result = new ResourceDictionary();
                }
                else
                {
                    result = new ResourceDictionary { Source = uri };
                }
            }
            catch (Exception)
            {
                result = new ResourceDictionary(); // return an empty resource dictionary
            }
            return result;
        }

        public static ResourceDictionary GetDictionaryForDesignTime()
        {
            // in design mode we can't access resources from other assemblies...
            return LoadDictionaryFromGenericURL();
        }

        public static void SetDictionaryForControl([NotNull] FrameworkElement element)
        {
            // Design mode loads a fresh copy on each call instead of using the cache, and neither
            // branch checks for an earlier merge.
            if (DesignerProperties.GetIsInDesignMode(element))
            {
                element.Resources.MergedDictionaries.Add(GetDictionaryForDesignTime());
            }
            else
            {
                element.Resources.MergedDictionaries.Add(SharedDirectory);
            }
        }

        public static object GetResource(object key)
        {
            return key == null ? null : SharedDirectory[key];
        }

        public static object GetClonedResource(object key)
        {
            // Loads the theme anew on each call instead of using SharedDirectory, and load
            // failures here reach the caller.
            var sharedResourceDictionaryUri = new Uri(GENERIC_CORE_UI_STRING, UriKind.Relative);
            var sharedResourceDictionary = (ResourceDictionary)Application.LoadComponent(sharedResourceDictionaryUri);

            return key == null ? null : sharedResourceDictionary[key];
        }
    }
}
