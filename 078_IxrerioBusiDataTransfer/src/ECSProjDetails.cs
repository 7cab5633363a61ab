/*
 * Plain holder pairing a claim number with a project type.
 */
namespace Ixrerio.Busi.DataTransfer {
    public class ECSProjDetails {
        public string ClaimNumber { get; set; }
        public string ProjectType { get; set; }
    }
}
