/*
 * Drives the Images tab of the estimate print options. Each property writes through to the shared
 * model and raises a change notification, and some setters trigger further updates. RefreshData
 * decides whether images can be printed from the model's print flag and the current report. It
 * then either builds an explanatory message or loads the saved image options from the estimate
 * settings. UpdateAvailableOptions enforces which checkboxes and orientations fit the
 * images-per-page count, and SaveSettings writes the values back only while images are available.
 */
using System;
using System.Linq.Expressions;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Print.Model;

using Jalterel.Core.Report;

namespace Ixrerio.MP.Print.Presenter
{
    public class ImageOptionsPresenter : EstimateTabPresenter<ImageOptionsModel>
    {
        public ImageOptionsPresenter(ImageOptionsModel model) : base(model) { }

        public override void Initialized()
        {
        }

        /// <summary>
        /// Setting this re-runs RefreshData, so toggling it can switch the tab between the
        /// not-available message and the loaded options.
        /// </summary>
        public bool CanPrint
        {
            get
            {
                return _model.CanPrint;
            }
            set
            {
                _model.CanPrint = value;
                RefreshData();
                OnChange(() => CanPrint);
            }
        }

        public bool DetailOnSeparatePageAllowed
        {
            get
            {
                return _model.DetailOnSeparatePageAllowed;
            }
            set
            {
                _model.DetailOnSeparatePageAllowed = value;
                OnChange(() => DetailOnSeparatePageAllowed);
            }
        }

        public bool DetailOnSeperatePageChecked
        {
            get
            {
                return _model.DetailOnSeperatePageChecked;
            }
            set
            {
                _model.DetailOnSeperatePageChecked = value;
                OnChange(() => DetailOnSeperatePageChecked);
            }
        }

        public bool ImageAnnotationsChecked
        {
            get
            {
                return _model.ImageAnnotationsChecked;
            }
            set
            {
                _model.ImageAnnotationsChecked = value;
                OnChange(() => ImageAnnotationsChecked);
            }
        }

        /// <summary>
        /// Changing detail re-applies the checkbox rules, which may clear or lock the separate-page
        /// option.
        /// </summary>
        public bool ImageDetailChecked
        {
            set
            {
                _model.ImageDetailChecked = value;
                UpdateImageCheckboxes();
                OnChange(() => ImageDetailChecked);
            }
            get
            {
                return _model.ImageDetailChecked;
            }
        }

        public bool ImagesAvailable
        {
            get
            {
                return _model.ImagesAvailable;
            }
            private set
            {
                _model.ImagesAvailable = value;
                OnChange(() => ImagesAvailable);
            }
        }

        public string ImagesNotAvailableMessage
        {
            get
            {
                return _model.ImagesNotAvailableMessage;
            }
            private set
            {
                _model.ImagesNotAvailableMessage = value;
                OnChange(() => ImagesNotAvailableMessage);
            }
        }

        public bool IsPortrait
        {
            get
            {
                return _model.IsPortrait;
            }
            set
            {
                _model.IsPortrait = value;
                OnChange(() => IsPortrait);
            }
        }

        public bool LandscapeAllowed
        {
            get
            {
                return _model.LandscapeAllowed;
            }
            set
            {
                _model.LandscapeAllowed = value;
                OnChange(() => LandscapeAllowed);
            }
        }

        /// <summary>
        /// Every assignment re-applies the checkbox and orientation rules, so assigning 4
        /// immediately forces landscape.
        /// </summary>
        public int NumberOfImages
        {
            get
            {
                return _model.NumberOfImages;
            }
            set
            {
                _model.NumberOfImages = value;
                UpdateAvailableOptions();
                OnChange(() => NumberOfImages);
            }
        }

        public bool PortraitAllowed
        {
            get
            {
                return _model.PortraitAllowed;
            }
            set
            {
                _model.PortraitAllowed = value;
                OnChange(() => PortraitAllowed);
            }
        }

        /// <summary>
        /// RefreshData loads stored values that can contradict the rules, such as orientation, so
        /// UpdateAvailableOptions runs afterwards to make the rules win. For example, 4 per page
        /// with a stored "Portrait" layout ends with IsPortrait false and portrait not allowed.
        /// </summary>
        public override void Refresh()
        {
            RefreshData();
            UpdateAvailableOptions();
        }

        private void RefreshData()
        {
            // A missing report counts the same as a report that excludes images.
            bool reportDocContainsImages = ReportDocExt != null && ReportDocExt.Doc.IncludeImages();
            RefreshData(_model.CanPrint, reportDocContainsImages);
        }

        /// <summary>
        /// The report is stored first because the parameterless overload reads it back through
        /// ReportDocExt.
        /// </summary>
        private void RefreshData(ReportDocExt reportDocExt)
        {
            ReportDocExt = reportDocExt;
            RefreshData();
        }

        private void RefreshData(bool canPrintImages, bool reportDocContainsImages)
        {
            // The message starts with the not-available text and a line break, then one reason is
            // appended. A report excluding images takes precedence, then an estimate with no
            // images or aerial images, otherwise the print selection. For example, printing off, a
            // report that includes images and 3 project images give the print-selection reason.
            if (!canPrintImages || !reportDocContainsImages)
            {
                ImagesAvailable = false;
                ImagesNotAvailableMessage = RS.PRINT_UI_NOT_AVAIL + System.Environment.NewLine;

                var numberOfImages = _model.EstData.EstimateDoc.Images.Items.Count + _model.EstData.EstimateDoc.Info.AerialImages.Items.Count;
                bool imagesAvailable = numberOfImages > 0;

                if (!reportDocContainsImages)
                {
                    ImagesNotAvailableMessage += RS.PRINT_UI_INCLUDE_IMAGES;
                }
                else if (!imagesAvailable)
                {
                    ImagesNotAvailableMessage += RS.PRINT_UI_INCLUDE_IMG_IN_PROJ;
                }
                else
                {
                    ImagesNotAvailableMessage += RS.PRINT_UI_CHECK_IMAGES_PR_SEL;
                }
            }
            else
            {
                ImagesAvailable = true;
                ImageOptsSetting imageOpts = _model.EstData.EstimateDoc.Setting.ImageOpts;

                // Only 1, 2, 4 and 8 per page are accepted; any other stored value, such as 0 or
                // 3, falls back to 1. The assignment also runs UpdateAvailableOptions before the
                // detail and layout values below are loaded.
                int startingNumOfImages = imageOpts.ImageNumberPerPage;
                switch (startingNumOfImages)
                {
                    case 1:
                    case 2:
                    case 4:
                    case 8:
                        NumberOfImages = imageOpts.ImageNumberPerPage;
                        break;
                    default:
                        NumberOfImages = 1;
                        break;
                }

                ImageDetailChecked = _model.EstData.EstimateDoc.Setting.ImageOpts.ImageDetail;
                // Loaded after ImageDetailChecked, so the stored value replaces whatever
                // UpdateImageCheckboxes just set; Refresh and ReportChanged re-apply the rules
                // afterwards.
                DetailOnSeperatePageChecked = _model.EstData.EstimateDoc.Setting.ImageOpts.ImageDetailOnSeparatedPage;
                ImageAnnotationsChecked = _model.EstData.EstimateDoc.Setting.ImageOpts.PrintAnnotations;
                string imageLayout = _model.EstData.EstimateDoc.Setting.ImageOpts.ImageLayout;
                // An empty layout string means portrait; any value other than "Portrait" means
                // landscape.
                IsPortrait = imageLayout.Length == 0 || imageLayout == "Portrait";
            }
        }

        /// <summary>
        /// With more than two images per page, the separate-page option follows the detail option
        /// and is locked. With two or fewer, it is cleared and locked when detail is off, and kept
        /// but unlocked when detail is on.
        /// </summary>
        private void UpdateImageCheckboxes()
        {
            if (NumberOfImages > 2)
            {
                DetailOnSeperatePageChecked = ImageDetailChecked;
                DetailOnSeparatePageAllowed = false;
            }
            else if (!ImageDetailChecked)
            {
                DetailOnSeperatePageChecked = false;
                DetailOnSeparatePageAllowed = false;
            }
            else
            {
                DetailOnSeparatePageAllowed = true;
            }
        }

        private void UpdateAvailableOptions()
        {
            UpdateImageCheckboxes();
            UpdateRadioButtons();
        }

        /// <summary>
        /// 4 per page allows only landscape, and 2 or 8 only portrait, with IsPortrait forced to
        /// match; any other count allows both and keeps the current orientation.
        /// </summary>
        private void UpdateRadioButtons()
        {
            switch (NumberOfImages)
            {
                case 4:
                    PortraitAllowed = false;
                    LandscapeAllowed = true;
                    IsPortrait = false;
                    return;
                case 2:
                case 8:
                    PortraitAllowed = true;
                    IsPortrait = true;
                    LandscapeAllowed = false;
                    return;
                default:
                    LandscapeAllowed = true;
                    PortraitAllowed = true;
                    break;
            }
        }

        public override object Header
        {
            get
            {
                return RS.PRINT_UI_IMAGES;
            }
        }

        public override EstimateReportTab Tab
        {
            get
            {
                return EstimateReportTab.Images;
            }
        }

        /// <summary>
        /// Same order as Refresh: load from the new report, then enforce the rules.
        /// </summary>
        public override void ReportChanged(ReportDocExt newReport)
        {
            RefreshData(newReport);
            UpdateAvailableOptions();
        }

        public ReportDocExt ReportDocExt
        {
            get
            {
                return _model.ReportDocExt;
            }
            set
            {
                _model.ReportDocExt = value;
                OnChange(() => ReportDocExt);
            }
        }

        /// <summary>
        /// While images are unavailable, the stored image options in the estimate settings are left
        /// as they were.
        /// </summary>
        public override void SaveSettings()
        {
            if (!ImagesAvailable)
            {
                return;
            }

            _model.EstData.EstimateDoc.Setting.ImageOpts.ImageNumberPerPage = NumberOfImages;
            _model.EstData.EstimateDoc.Setting.ImageOpts.ImageDetail = ImageDetailChecked;
            _model.EstData.EstimateDoc.Setting.ImageOpts.ImageDetailOnSeparatedPage = DetailOnSeperatePageChecked;
            _model.EstData.EstimateDoc.Setting.ImageOpts.PrintAnnotations = ImageAnnotationsChecked;
            // Orientation is saved as the same strings RefreshData reads, so "Portrait" loads back
            // as IsPortrait true.
            _model.EstData.EstimateDoc.Setting.ImageOpts.ImageLayout = IsPortrait ? "Portrait" : "Landscape";
        }
    }
}
