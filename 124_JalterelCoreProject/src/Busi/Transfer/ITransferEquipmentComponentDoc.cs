namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// An equipment component carried with a transferred item.
    /// </summary>
    public interface ITransferEquipmentComponentDoc : ITransferComponentDoc
    {
    }
}
