using Core.Data.Search;
using System.ComponentModel;
using Core.Sys;
using System;

namespace Ixrerio.MP.EWD.Model.Search
{
    /// <summary>
    /// Link for bread crumb control
    /// </summary>
    public class Link : INotifyPropertyChanged
    {
        private const string PARAM_NAME_IMAGE_VISIBLE = "ImageVisible";

        private string _imageSource;

        /// <summary>
        /// Command executed when the link is clicked
        /// </summary>
        public Action<Link> OnLinkClick;

        public Link()
        {
            LinkCommand = new RelayCommand(OnClick);
            Id = -1;
        }

        /// <summary>
        /// Shallow copy: it shares the same command, search path, options and tag, and the copied
        /// command still runs the source link's click handler.
        /// </summary>
        public Link(Link link)
        {
            OnLinkClick = link.OnLinkClick;
            Text = link.Text;
            SearchPath = link.SearchPath;
            Separator = link.Separator;
            Enabled = link.Enabled;
            Id = link.Id;
            LinkCommand = link.LinkCommand;
            ImageSource = link.ImageSource;
            Category = link.Category;
            ZENLELIXCodeID = link.ZENLELIXCodeID;
            Tag = link.Tag;
            SearchOptions = link.SearchOptions;
            SearchType = link.SearchType;
        }

        /// <summary>
        /// Gets or sets the location of the image for the link
        /// </summary>
        public string ImageSource
        {
            get { return _imageSource; }
            set
            {
                _imageSource = value;
                // Raises ImageVisible, not ImageSource, because the view binds to the computed
                // visibility.
                OnPropertyChanged(PARAM_NAME_IMAGE_VISIBLE);
            }
        }

        /// <summary>
        /// Gets a visibility flag for the link image
        /// </summary>
        public bool ImageVisible
        {
            // Null and empty paths both hide the image.
            get { return (ImageSource != null) && (ImageSource.Length > 0); }
        }

        /// <summary>
        /// Gets or sets the text in the link
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the search path to savle for this link
        /// </summary>
        public SearchPath SearchPath { get; set; }
        /// <summary>
        /// Gets or sets the search type for this link
        /// </summary>
        public Core.Data.SearchType? SearchType { get; set; }

        /// <summary>
        /// Gets or sets bool is seperator of link
        /// </summary>
        public bool Separator { get; set; }

        /// <summary>
        /// Gets or sets bool is link enabled
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the link unique id
        /// </summary>
        public decimal Id { get; set; }

        /// <summary>
        /// Gets or sets the link category
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets ZENLELIXCode ID
        /// </summary>
        public int ZENLELIXCodeID { get; set; }

        /// <summary>
        /// Command executed when the user clicks the link
        /// </summary>
        public System.Windows.Input.ICommand LinkCommand { get; private set; }

        /// <summary>
        /// Gets or sets saved search options
        /// </summary>
        [CanBeNull]
        public SearchOptions SearchOptions { get; set; }

        [CanBeNull]
        public object Tag { get; set; }

        private void OnClick()
        {
            // The handler is copied to a local first, so a handler removed between the check and
            // the call cannot cause a null call.
            var onLinkClick = OnLinkClick;
            if (onLinkClick != null)
            {
                onLinkClick(this);
            }
        }

        #region Events
        /// <summary>
        /// Event for the property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion //Events

        #region Methods

        /// <summary>
        /// Method to notify the UI the property changed
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        public void OnPropertyChanged(string propertyName)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
