/*
 * Describes one item assembly entry with three settable values: two int IDs, CmpID and SptID, and
 * a double DirectYield.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferItemAssemblyDoc
    {
        int     CmpID { get; set; }
        double  DirectYield { get; set; }
        int     SptID { get; set; }

    } // ITransferItemAssemblyDoc
} // namespace
