namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// A equipment supporting event carried with a transferred item.
    /// </summary>
    public interface ITransferEquipmentSupportingEventDoc : ITransferSupportingEventBaseDoc
    {
    }
}
