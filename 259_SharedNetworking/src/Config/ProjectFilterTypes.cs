namespace Shared.Networking.Config
{
    /// <summary>
    /// String constants that name the project filter kinds: all projects, or by project name, claim
    /// number or insured name.
    /// </summary>
    public class ProjectFilterTypes
    {
        public const string All = "AllProjects";
        public const string Name = "ProjectName";
        public const string ClaimNumber = "ClaimNumber";
        public const string InsuredName = "InsuredName";
    }
}
