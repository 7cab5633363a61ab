/*
 * Plain public-field holders for a deleted estimate. The key identifies one by instance, project
 * ID and timestamp. The selection item adds descriptive and total fields for listing. Fields are
 * set directly; only the key has a constructor that fills them.
 */
namespace Ixrerio.Interface.ITables
{
    public class DeletedEstimateSelectionItem : DeletedEstimateKey
    {
        public string DeletedBy;
        public string ProfileCode;
        public string ProjectName;
        public string InsuredName;
        public string ClaimNumber;
        public Jalterel.Core.Project.ProjectStatus ProjectStatus;
        public int TotalLineItems;
        public double GrandTotal;
        public string Owner;
        public Core.Sys.XWDateTime DateModified;

        public DeletedEstimateSelectionItem()
        {

        }
    }

    public class DeletedEstimateKey
    {
        public int Instance;
        public string ProjectID;
        public Core.Sys.XWDateTime Timestamp;

        public DeletedEstimateKey()
        {

        }

        /// <summary>
        /// Stores the three identifying fields as given, without validating them.
        /// </summary>
        public DeletedEstimateKey(int instance, string projectID, Core.Sys.XWDateTime timestamp)
        {
            Instance = instance;
            ProjectID = projectID;
            Timestamp = timestamp;
        }
    }
}
