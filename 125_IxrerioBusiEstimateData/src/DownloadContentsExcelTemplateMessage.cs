/*
 * Has no fields or properties, only an empty public constructor.
 */
namespace Ixrerio.Busi.EstimateData
{
    public class DownloadContentsExcelTemplateMessage
    {
        #region Constructor

        public DownloadContentsExcelTemplateMessage()
        {
        }

        #endregion
    }
}
