namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// A labor supporting event carried with a transferred item.
    /// </summary>
    public interface ITransferLaborSupportingEventDoc : ITransferSupportingEventBaseDoc
    {
    }
}
