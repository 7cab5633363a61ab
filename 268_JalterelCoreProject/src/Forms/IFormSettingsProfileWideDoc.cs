using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Forms
{
    /// <summary>
    /// The form settings that hold for the whole profile, one per form template (an empty Id: all new forms).
    /// </summary>
    public interface IFormSettingsProfileWideDoc : ICollectionDoc<IFormSettingDoc>
    {
    }
}
