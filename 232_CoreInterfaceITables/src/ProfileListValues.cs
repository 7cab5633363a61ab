/*
 * Holds one public string constant equal to the homeowner sub-coverage type text.
 */
namespace Core.Interface.ITables
{
    public class ProfileListValues
    {
        public const string DESC_SUB_COVERAGE = "SubCoverage";
    }
}
