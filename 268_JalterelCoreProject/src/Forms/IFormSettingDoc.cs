namespace Jalterel.Core.Project.Forms
{
    /// <summary>
    /// Per-form settings. A null value means the setting is not set, which is distinct from false
    /// or zero.
    /// </summary>
    public interface IFormSettingDoc
    {
        /// <summary>
        /// Get the ID of the form this is the setting for
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Get the max amount of this form allowed in the project, if any
        /// </summary>
        int? MaxAllowed { get; }

        /// <summary>
        /// Get whether this form can be printed, if set
        /// </summary>
        bool? CanPrint { get; }

        /// <summary>
        /// Get whether this form can be uploaded, if set
        /// </summary>
        bool? CanUpload { get; }
    }
}
