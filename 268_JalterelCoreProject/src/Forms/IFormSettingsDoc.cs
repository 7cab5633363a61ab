namespace Jalterel.Core.Project.Forms
{
    /// <summary>
    /// Holds only the profile-wide form settings.
    /// </summary>
    public interface IFormSettingsDoc
    {
        /// <summary>
        /// Get the profile-wide settings
        /// </summary>
        IFormSettingsProfileWideDoc ProfileWideSettings { get; }
    }
}
