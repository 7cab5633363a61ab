namespace Core.Data
{
    /// <summary>
    /// Text is zero, and the tag types after it number up from there.
    /// </summary>
    public enum TagTypeEnum
    {
        Text = 0,
        Date,
        DateTime,
        Currency,
        Contact,
        Number,
        Resource,
        PickList,
    }
}
