namespace Jalterel.Core.Project.Forms
{
    /// <summary>
    /// The form settings that hold for the whole profile.
    /// </summary>
    public interface IFormSettingsProfileWideDoc
    {
    }
}
