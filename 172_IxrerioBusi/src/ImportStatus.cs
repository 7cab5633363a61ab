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
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
        ownerAddressMissing = Failed + 1,
    }
}
