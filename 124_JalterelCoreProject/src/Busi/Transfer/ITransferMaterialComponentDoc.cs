namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// A material component carried with a transferred item.
    /// </summary>
    public interface ITransferMaterialComponentDoc : ITransferComponentDoc
    {
    }
}
