namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The quick-rules data, unfiltered.
    /// </summary>
    public interface IUnfilteredQrDataDoc : IQrDataDoc
    {
    }
}
