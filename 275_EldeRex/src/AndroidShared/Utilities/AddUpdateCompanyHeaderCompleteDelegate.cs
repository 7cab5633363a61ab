/*
 * Completion callback for adding or updating a company header, given a success flag.
 */
namespace EldeRex.AndroidShared.Utilities
{
    public delegate void AddUpdateCompanyHeaderCompleteDelegate(bool success);
}
