/*
 * Copies a property adjustment transmittal from one record to another: its date and information,
 * the attachment flags, two free-text other-attachment entries with their check flags, and
 * comments.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class PropertyAdjTransDocExtensions
    {
        public static void CopyTo(this IPropertyAdjTransDoc source, IPropertyAdjTransDoc dest)
        {
            dest.Date = source.Date;
            dest.Information = source.Information;
            dest.Appraisal = source.Appraisal;
            dest.OurFile = source.OurFile;
            dest.Correspondence = source.Correspondence;
            dest.Estimate = source.Estimate;
            dest.Inventory = source.Inventory;
            dest.ISOCS = source.ISOCS;
            dest.FireReport = source.FireReport;
            // Each other-attachment slot has its flag and its text copied as a pair, so a checked
            // slot on dest keeps its matching description.
            dest.OtherAtt1Checked = source.OtherAtt1Checked;
            dest.OtherAtt1Text = source.OtherAtt1Text;
            dest.ValuationWks = source.ValuationWks;
            dest.Photos = source.Photos;
            dest.ExpertsReport = source.ExpertsReport;
            dest.Insurable = source.Insurable;
            dest.ServiceInvoice = source.ServiceInvoice;
            dest.OtherAtt2Checked = source.OtherAtt2Checked;
            dest.OtherAtt2Text = source.OtherAtt2Text;
            dest.Comments = source.Comments;
        }
    }
}
