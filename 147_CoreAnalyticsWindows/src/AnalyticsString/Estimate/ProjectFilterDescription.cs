/*
 * Fixed labels for custom filter actions; the private constructor means no other text can be
 * created for this type.
 */
namespace Core.Analytics.Windows.AnalyticsString.Estimate
{
    public class ProjectFilterDescription : BaseDescription
    {
        private ProjectFilterDescription(string value) : base(value)
        {
        }

        /// <summary>
        /// One label covers both adding and updating a filter, so these two actions can't be told
        /// apart.
        /// </summary>
        public static ProjectFilterDescription CustomFilterCreated = new ("Custom filter added / updated");
        public static ProjectFilterDescription CustomFilterDeleted = new ("Custom filter deleted");
        public static ProjectFilterDescription CustomFilterCopied = new ("Custom filter copied");
        public static ProjectFilterDescription CustomFilterRestored = new ("Custom filter restored");
    }
}
