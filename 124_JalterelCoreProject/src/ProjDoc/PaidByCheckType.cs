namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Values of IPTReceiptDoc.PaidByCheck: the one-based position of the check that paid the
    /// receipt, or NotPaid.
    /// </summary>
    public static class PaidByCheckType
    {
        public const int NotPaid = 0;
    }
}
