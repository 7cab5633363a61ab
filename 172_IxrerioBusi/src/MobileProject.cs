/*
 * Plain property bag describing one project exchanged with a mobile device, pairing its project
 * and profile codes with insured, claim, user and status details; XsSource.GetScopes returns lists
 * of these.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;
using Core.Data;

namespace Ixrerio.Busi
{
    public class MobileProject
    {
        public string Code { get; set; }
        public string Insured { get; set; }
        public string ClaimNumber { get; set; }
        public string ProfileCode { get; set; }
        public string ProfileName { get; set; }
        public string ProjectGuid { get; set; }
        //This is to show/hide assignment button in iPad from Azure web service
        public bool Assignment { get; set; }
        public MobileService.MobileEstimateStatusEnum Status { get; set; }
        public string UserId { get; set; }
    }
}
