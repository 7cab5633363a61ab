namespace Core.Busi
{
    /// <summary>
    /// Possible outcomes of a profile answer.
    /// </summary>
    public enum ProfileAnswerStatusEnum
    {
        NoMove,
        Move,
        Stay
    }
}
