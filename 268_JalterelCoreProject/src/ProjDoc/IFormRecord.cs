using Claims.Services.FormBuilder.Data;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// A form template version with the settings the profile gives it (Ixrerio.Data.Forms' FormRecord implements it).
    /// </summary>
    public interface IFormRecord
    {
        FormTemplateVersionDTO TemplateDTO { get; }

        IFormSettings Settings { get; }
    }
}
