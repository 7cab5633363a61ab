/*
 * Describes a setup shell page by a fixed header and three image source strings, and raises
 * PropertyChanged with the matching constant name whenever an image source is set, even to the
 * same value. The extension methods look pages up by an exact, case-sensitive header match, so
 * callers can find a page in any sequence without holding a reference to it.
 */
namespace Core.MP.Model
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using Core.Sys;

    public class SetupShellPage : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PropertyChanged carries these names, so they must stay equal to the property names for
        /// bindings to refresh.
        /// </summary>
        public const string PROPERTY_NAME_DEFAULT_IMAGE_SOURCE = "DefaultImageSource";
        public const string PROPERTY_NAME_SELECTED_IMAGE_SOURCE = "SelectedImageSource";
        public const string PROPERTY_NAME_EXPANDED_IMAGE_SOURCE = "ExpandedImageSource";

        private string _defaultImageSource;
        private string _selectedImageSource;
        private string _expandedImageSource;

        public string Header { get; private set; }

        public string DefaultImageSource
        {
            get { return _defaultImageSource; }
            set 
            {
                _defaultImageSource = value; 
                OnChange(PROPERTY_NAME_DEFAULT_IMAGE_SOURCE);
            }
        }

        public string SelectedImageSource
        {
            get { return _selectedImageSource; }
            set 
            { 
                _selectedImageSource = value;
                OnChange(PROPERTY_NAME_SELECTED_IMAGE_SOURCE);
            }
        }

        public string ExpandedImageSource
        {
            get { return _expandedImageSource; }
            set
            {
                _expandedImageSource = value;
                OnChange(PROPERTY_NAME_EXPANDED_IMAGE_SOURCE);
            }
        }

        public SetupShellPage(string header)
            : this(header, null, null, null)
        {
        }

        /// <summary>
        /// Assigning through the setters calls OnChange, but no handler can be attached yet, so
        /// construction raises nothing.
        /// </summary>
        public SetupShellPage(string header, string defaultImageSource, string selectedImageSource, string expandedImageSource)
        {
            Header = header;
            DefaultImageSource = defaultImageSource;
            SelectedImageSource = selectedImageSource;
            ExpandedImageSource = expandedImageSource;
        }

        private void OnChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }


    public static class SetupShellPageExtensions
    {
        /// <summary>
        /// Counts positions while walking the sequence and returns the zero-based index of the
        /// first page whose Header equals value, or -1 if none matches; with headers A, B, B and
        /// value B it returns 1.
        /// </summary>
        public static int IndexOf([NotNull]this IEnumerable<SetupShellPage> pages, string value)
        {
            if (pages == null)
            {
                throw new System.ArgumentNullException("pages");
            }
            int index = 0;
            int r = -1;
            foreach (var page in pages)
            {
                if (page.Header == value)
                {
                    r = index;
                    break;
                }
                index++;
            }
            return r;
        }

        public static bool Contains([NotNull]this IEnumerable<SetupShellPage> pages, string value)
        {
            if (pages == null)
            {
                throw new System.ArgumentNullException("pages");
            }
            // Null entries are skipped rather than compared, and the search stops at the first
            // match.
            return pages.FirstOrDefault(item => item != null && item.Header == value) != null;
        }

    }
}
