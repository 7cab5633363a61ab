/*
 * Holds the data for a new-features display: the state, a version string, whether it was opened
 * automatically, the pages to show and the user's "don't show again" choice.
 */
using System.Collections.ObjectModel;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
    public class NewFeaturesModel : Core.Sys.IModel
    {
        public NewFeaturesModel(IXm8State xm8State, string version, bool fromAutoLoading)
        {
            Xm8State = xm8State;
            Version = version;
            FromAutoLoading = fromAutoLoading;
        }

        /// <summary>
        /// Pages and the individual page properties are not set by the constructor and stay null
        /// until assigned.
        /// </summary>
        public ObservableCollection<SitePage> Pages { get; set; }

        public SitePage ThirdPage { get; set; }

        public SitePage SecondPage { get; set; }

        public SitePage SelectedPage { get; set; }

        public bool IsDontShowAgainChecked { get; set; }

        public IXm8State Xm8State { get; set; }

        public string Version { get; set; }

        public bool FromAutoLoading { get; set; }
    }

    /// <summary>
    /// One page's image and its more-information text.
    /// </summary>
    public class SitePage
    {
        public string MoreInfo { get; set; }

        public System.Windows.Media.Imaging.BitmapImage Image { get; set; }
    }
}
