/*
 * Groups one provider's aerial images under its name and ID.
 * AerialImageDownloader.LoadImageProvider creates it from a response element.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Busi
{
    public class ProviderData
    {
        #region Private Properties
        List<AerialImageData> _images;

        #endregion

        #region Public Properties

        [NotNull]
        public string Name { get; set; }

        [NotNull]
        public string ID { get; set; }

        public List<AerialImageData> Images
        {
            get { return _images; }
            set { _images = value; }
        }
        #endregion

        #region Constructor

        public ProviderData(string name, string id)
        {
            Name = name;
            ID = id;
            // Images starts as an empty list, so images can be added right after construction.
            Images = new List<AerialImageData>();
        }
        #endregion
    }
} // namespace Ixrerio.Busi
