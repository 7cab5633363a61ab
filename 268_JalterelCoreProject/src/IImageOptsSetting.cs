/*
 * Image print options: images per page, detail placement, annotations, layout and template ID.
 */
namespace Jalterel.Core.Project
{
    public interface IImageOptsSetting
    {
        int ImageNumberPerPage { get; set; }
        bool ImageDetail { get; set; }
        bool ImageDetailOnSeparatedPage { get; set; }
        bool PrintAnnotations { get; set; }
        string ImageLayout { get; set; }
        string ImageTemplateID { get; set; }
    }
}
