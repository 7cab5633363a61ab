/*
 * Plain data holder for one complete-estimate request: the estimate XML, sender details, profile,
 * claim number and two recipient-change flags.
 */
namespace Ixrerio.Rpt.DataParse.PackageEstimateImplementation
{
	public class CompleteEstimateRequest
	{
		public string EstimateXml { get; set; }
		public string FromXnAddress { get; set; }
		public string Profile { get; set; }
		public string ClaimNumber { get; set; }
		public bool RecipientChange { get; set; }
		public bool RecipientChangeToSfRegional { get; set; }
		public long FromXidNumber { get; set; }
		public string FromUser { get; set; }
	}
}
