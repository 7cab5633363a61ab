namespace Jalterel.Core.Project.Contact
{
    /// <summary>
    /// Photo with its raw image bytes. Primary marks the one shown in the profile.
    /// </summary>
    public interface IContactPhotoDoc
    {
        /// <summary>
        /// Retrieve the string representation of the name of the photo (assumingly via AXN).
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Retrieve a RAW byte[] representation of the photo.
        /// </summary>
        byte[] Image { get; set; }
        /// <summary>
        /// Retrieve the value of whether the photo is currently the primary photo in the user's profile.
        /// </summary>
        bool Primary { get; set; }
    }
}
