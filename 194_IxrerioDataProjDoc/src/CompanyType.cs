namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// The kind of company a project belongs to, as ProjInfoDoc.CompanyType stores it (an int); named by
    /// ProjectDoc's print-option defaults, which mirror the default claim reports for a claims company.
    /// The tree held no copy and gives no number but for the unset 0; CLAIM = 1 is this part's choice.
    /// </summary>
    public enum CompanyType
    {
        Unknown = 0,
        CLAIM = 1,
    }
}
