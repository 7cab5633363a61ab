/*
 * Image print options: images per page, detail flags, annotation printing, a layout string and a
 * template ID. They are declared as an interface plus a BaseDoc-derived class with
 * auto-properties.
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

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Holds no logic; unset values stay zero, false or null.
    /// </summary>
    public class ImageOptsSetting : BaseDoc, IImageOptsSetting
    {
        public int ImageNumberPerPage { get; set; }
        public bool ImageDetail { get; set; }
        public bool ImageDetailOnSeparatedPage { get; set; }
        public bool PrintAnnotations { get; set; }
        public string ImageLayout { get; set; }
        public string ImageTemplateID { get; set; }
    }
}
