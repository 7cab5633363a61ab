namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// A material supporting event carried with a transferred item.
    /// </summary>
    public interface ITransferMaterialSupportingEventDoc : ITransferSupportingEventBaseDoc
    {
    }
}
