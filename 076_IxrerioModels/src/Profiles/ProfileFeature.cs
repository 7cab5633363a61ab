namespace Ixrerio.Models.Profiles
{
    /// <summary>
    /// One feature of a profile; nothing here reads its fields.
    /// </summary>
    public class ProfileFeature
    {
    }
}
