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
        BreakStatus = LockBreakHelpDoc,
        // Named by 130, which no version of the enum held; added at the end, no number moved.
        SHORTCUT_KEYS = PrivacyPolicy + 1,
        RELEASE_NOTES,
        TUTORIAL
    }
}
