namespace Ixrerio.Busi
{
    public enum ImportStatus
    {
        /// <summary>
        /// Ok is 0, the default, so an unset status reads as Ok.
        /// </summary>
        Ok,
        UnableToAccessFile,
        InvalidFormat,
        UnknownError,
        EmptyQty,
        MissingProvider,
        InvalidAge,
        NoItems,
        Canceled,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        Failed,
        // Named by 142 (Ixrerio.MP.EWD) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        UserCancel = Canceled,
    }
}
