using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Core.Sys.Windows;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Property Description Model
    /// </summary>
    public class ItemPropViewImagingModel : IModel
    {
        /// <summary>
        /// ActuallyClose Flag
        /// </summary>
        public bool ActuallyClose { get; set; }

        /// <summary>
        /// ImageToLoad value
        /// </summary>
        public BitmapImage ImageToLoad { get; set; }

        /// <summary>
        /// HelpText value
        /// </summary>
        public List<string> HelpTexts { get; set; }

        /// <summary>
        /// Visibility of Image
        /// </summary>
        public bool ShowImage { get; set; }

        /// <summary>
        /// HelpTexts starts with six empty entries, so positions 0 to 5 exist before any text is
        /// set, and no image is shown.
        /// </summary>
        public ItemPropViewImagingModel()
        {
            ShowImage = false;
            HelpTexts = new List<string>();
            HelpTexts.Add("");
            HelpTexts.Add("");
            HelpTexts.Add("");
            HelpTexts.Add("");
            HelpTexts.Add("");
            HelpTexts.Add("");
            ActuallyClose = false;
        }

        /// <summary>
        /// This will Reset the property description model to its default state
        /// </summary>
        public void Reset()
        {
            // Reset leaves ActuallyClose as it is; it clears the image and rebuilds HelpTexts with
            // a single empty entry, not six.
            ImageToLoad = null;
            ShowImage = false;

            // HelpTexts has a public setter and may have been set to null, so it is recreated in
            // that case.
            if(HelpTexts != null)
            {
                HelpTexts.Clear();
            }
            else
            {
                HelpTexts = new List<string>();
            }

            HelpTexts.Add("");
        }
    }
}
