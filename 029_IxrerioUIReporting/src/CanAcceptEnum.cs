/*
 * Enumerates the CanAccept results: Accept, plus named cases such as single headers, single
 * footers and iterative mismatch.
 */
namespace Ixrerio.UI.Reporting
{
    public enum CanAcceptEnum
    {
        Accept,
        DropIntoCustom, 
        EmptyDestination, 
        IterativeDoesntMatch, 
        Unknown, 
        OneFirstPageFooter, 
        OneReportFooter, 
        OneFirstPageHeader, 
        OneReportHeader, 
        EstimateComparison
    }
}
