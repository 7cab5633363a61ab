namespace Core.Busi
{
    /// <summary>
    /// Possible outcomes of a profile answer.
    /// </summary>
    public enum ProfileAnswerStatusEnum
    {
        NoMove,
        Move,
        Stay,
        // Named by ManageProfilesData and Core.UI.Extended's ManageProfiles, which this enum lacked.
        NoVersion,
        FutureServicePack,
        Ok
    }
}
