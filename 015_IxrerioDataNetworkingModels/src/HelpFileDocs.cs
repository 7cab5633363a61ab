namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// The order sets the numbers, so add new entries only at the end.
    /// </summary>
    public enum HelpFileDocs
    {
        FullHelpDoc,
        StartupHelpDoc,
        LockBreakHelpDoc,
        VoiceItems,
        VoiceRooms,
        LicenseAgreement,
        PrivacyPolicy
    }
}
