/*
 * Holds the state behind a sketch symbol picker: the estimate, an observable list of photos, a
 * selected image id that starts at -1, and two flags. GetPhotoById searches the list in order and
 * returns the first photo with a matching ID, or null.
 */
using System;
using System.Collections.ObjectModel;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi;
using Ixrerio.Data.ProjDoc;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    public class SketchSymbolsModel : IModel
    {
        /// <summary>
        /// Public delegate field; nothing in this class invokes it.
        /// </summary>
        public Action<string> OnChange;

        private byte[] _defaultThumb = new byte[0];

        /// <summary>
        /// Throws ArgumentNullException for a null estimate.
        /// </summary>
        public SketchSymbolsModel([NotNull] EstData estData)
        {
            if (estData == null)
                throw new ArgumentNullException("estData");
            EstData = estData;

            ImageList = new ObservableCollection<PhotoObject>();
            SelectedImageID = -1;
        }

        #region MEMBER PROPERTIES
        [NotNull]
        public EstData EstData { get; private set; }

        [NotNull]
        public ObservableCollection<PhotoObject> ImageList { get; private set; }

        public bool InAerialSketch { get; set; }

        public bool CanInsertImageUnderlay { get; set; }

        public int SelectedImageID { get; set; }
        #endregion

        #region MEMBER METHODS
        public void Init()
        {
        }

        [CanBeNull]
        public PhotoObject GetPhotoById(int id)
        {
            foreach (PhotoObject photoObj in ImageList)
            {
                if (photoObj.ID == id)
                    return photoObj;
            }
            return null;
        }
        #endregion
    }
}
