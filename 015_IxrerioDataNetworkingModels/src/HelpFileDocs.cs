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
        PrivacyPolicy,
        // Named by 281 (Shared's HelpFileModel) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        Main = FullHelpDoc,
        LoginScreen = StartupHelpDoc,
        BreakStatus = LockBreakHelpDoc
    }
}
