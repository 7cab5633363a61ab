using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
	/// <summary>
	/// Project image with its ID, filter and inspection metadata.
	/// </summary>
	public interface IProjImageDoc : IImageDoc
    {
        int ID { get; }
        string FilterID { get; set; }
        string InspectionImageMetaData { get; }
    }
}
