/*
 * Upgrades a stored estimate's image data to the current mobile format, tracked by
 * Info.MobileVersion. An estimate with no version has its full and annotation images written out
 * as mobile image files and is marked "1.2". Any version that sorts before "1.4" then has its
 * thumbnail bytes moved into files under the project's Attachments folder. The estimate is saved,
 * stamped "1.4", only if one of these steps changed something.
 */
using System.IO;
using System.Security.Cryptography;

using Shared.Managers;

using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Transfer;

namespace Shared.Conversion
{
    public static class EstimateConversion
    {
        public static void ConvertProjectIfNeeded(IXm8State xm8State, EstimatePrimaryKey estKey)
        {
            // An empty key, or a key whose estimate cannot be selected, ends the call silently
            // with nothing converted.
            if (estKey.IsNullOrEmpty())
            {
                return;
            }            

            Ixrerio.Interface.ITables.IEstimate estimateTable = xm8State.Xm8Tables.Estimate;
            string userErrorMessage = null;
            Ixrerio.Busi.EstimateData.EstData estimateData = new Ixrerio.Busi.EstimateData.EstData(xm8State);
            Ixrerio.Data.ProjDoc.EstimateDoc estimateDoc = estimateData.EstimateDoc;
            // SelectDoc fills estimateDoc, the document owned by estimateData, so passing
            // estimateData on carries the loaded estimate.
            if (!estimateTable.SelectDoc(estKey, estimateDoc, true, out userErrorMessage))
            {
                return;
            }

            ConvertProjectIfNeeded(xm8State, estimateData);
        }

        public static void ConvertProjectIfNeeded(IXm8State xm8State, Ixrerio.Busi.EstimateData.EstData estData)
        {
            if (estData == null)
            {
                return;
            }

            Ixrerio.Data.ProjDoc.EstimateDoc estimateDoc = estData.EstimateDoc;
            bool saveEstimate = false;

            Shared.Interfaces.IPreferences prefs = FactoryManager.PreferenceFactory.Create();
            // A missing version always leads to a save, because the image conversion reports no
            // failure.
            if (string.IsNullOrEmpty(estimateDoc.Info.MobileVersion))
            {
                ConvertVersionZeroProjectImages(prefs.ExternalFilesDir, estimateDoc);
                estimateDoc.Info.MobileVersion = "1.2";
                saveEstimate = true;
            }

            // Compared as text, "1.2" sorts before "1.4" and is checked, while "1.4" is not. A
            // "1.2" estimate with no thumbnail to move is not saved and keeps "1.2".
            if (string.Compare("1.4", estimateDoc.Info.MobileVersion) > 0)
            {
                saveEstimate |= ConvertThumbnailBytesToXss(prefs.DataDir, estimateDoc);
            }

            if (saveEstimate)
            {
                Xm8Operations.Xm8EstimateOperations operations = new Xm8Operations.Xm8EstimateOperations(xm8State);
                estimateDoc.Info.MobileVersion = "1.4";
                operations.SaveEstimate(estData);
            }
        }


        #region private methods 

        private static void ConvertVersionZeroProjectImages(string externalFilePath, Ixrerio.Data.ProjDoc.EstimateDoc estDoc)
        {
            // An estimate without images returns at once; null images and null annotations are
            // skipped one by one.
            if (estDoc.Images.Items.Count == 0)
                return;

            foreach (Ixrerio.Data.ProjDoc.ProjImageDoc imageDoc in estDoc.Images.Items)
            {
                if (imageDoc.Image != null)
                {
                    imageDoc.SetMobileImage(externalFilePath, imageDoc.Image, imageDoc.ExtImageName);
                }

                if (imageDoc.AnnotationImage != null)
                {
                    imageDoc.SetMobileAnnotationImage(externalFilePath, imageDoc.AnnotationImage, imageDoc.ExtAnnotationImageName);
                }
            }
        }

        private static bool ConvertThumbnailBytesToXss(string dataPath, Ixrerio.Data.ProjDoc.EstimateDoc estDoc)
        {
            if (estDoc.Images.Items.Count == 0)
                return false;

            string projGuid = estDoc.Info.ProjectGUID;
            bool dataChanged = false;
            foreach (Ixrerio.Data.ProjDoc.ProjImageDoc imageDoc in estDoc.Images.Items)
            {
                byte[] imageBytes = imageDoc.ThumbnailImage;
                // Only images that have both thumbnail bytes and a thumbnail file name are moved;
                // the old file is removed and the name cleared before the new file is written.
                if (!string.IsNullOrEmpty(imageDoc.ExtThumbnailImageName) && imageBytes != null)
                {
                    if (!string.IsNullOrEmpty(imageDoc.ExtThumbnailImageName))
                    {
                        imageDoc.RemoveThumbnailImageFile();
                        imageDoc.ExtThumbnailImageName = null;
                    }

                    // The new name is the image file name plus "_TN", so "photo1" becomes
                    // "photo1_TN", written under DataDir/<ProjectGUID>/Attachments.
                    string imageFileName = imageDoc.GetImageFile(false) + "_TN";
                    string attachmentsPath = Path.Combine(dataPath, projGuid, "Attachments");
                    if (WriteImageToPath(imageBytes, attachmentsPath, imageFileName))
                    {
                        // The file is recorded and a save requested only when the write succeeds;
                        // on failure the thumbnail name stays cleared.
                        imageDoc.SetThumbnailImageFile(imageFileName);
                        dataChanged = true;
                    }
                }
            }

            return dataChanged;
        }

        private static bool WriteImageToPath(byte [] imageBytes, string attachmentsPath, string imageFileName)
        {
            return Shared.Util.FileUtil.SaveFileToPath(attachmentsPath, imageFileName, imageBytes);
        }

        #endregion

    }
}
