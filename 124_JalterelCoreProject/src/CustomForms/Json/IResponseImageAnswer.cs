/*
 * The pair of ids for an attached image: the full image and its thumbnail.
 */
namespace Jalterel.Core.Project.CustomForms.Json
{
	public interface IResponseImageAnswer
	{
		string ImageId { get; set; }
		string ThumbnailId { get; set; }
	}
}
