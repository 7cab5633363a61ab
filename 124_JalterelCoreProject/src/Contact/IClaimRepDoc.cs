/*
 * Contact with adjuster number, FCN and tax ID; IContactBaseDoc also comes through IContactDoc.
 */
namespace Jalterel.Core.Project.Contact {
  public interface IClaimRepDoc : IContactDoc, IContactBaseDoc {
    string AdjusterNumber { get; set; }
    
    string AdjusterFCN { get; set; }
    
    string AdjusterTaxID { get; set; }
  }
}
