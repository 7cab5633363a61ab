/*
 * Names the three project lists as analytics strings. AssignmentList and CloudList match the
 * NavigationPage text, but LocalList is "Local List" rather than "Local Project List".
 */
namespace Shared.Logging
{
    public class ProjectList : IAnalyticsString
    {
        public string Value { get; }

        private ProjectList(string list)
        {
            this.Value = list;
        }

        public static ProjectList AssignmentList
        {
            get { return new ProjectList("Assignment List"); }
        }

        public static ProjectList CloudList
        {
            get { return new ProjectList("Cloud List"); }
        }

        public static ProjectList LocalList
        {
            get { return new ProjectList("Local List"); }
        }
    }
}
