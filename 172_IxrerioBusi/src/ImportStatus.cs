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
        Canceled
    }
}
