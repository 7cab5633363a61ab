/*
 * Holds one assembly entry: a component ID, a SptID and a direct yield.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferItemAssemblyDoc
    {
        int CmpID { get; set; }
        double DirectYield { get; set; }
        int SptID { get; set; }
    }
}
