/*
 * Extends the base contact model with four claim-rep strings: company name, adjuster number, tax
 * ID and FCN. The constructor copies them out of a ClaimRepDoc, and SaveToContactDoc writes them
 * back to that same document. The JSON and update methods move the same four fields between models
 * and ContactJSON objects. Every override except CreateContactJSON runs the base version first, so
 * shared contact fields are handled before these four.
 */
using Ixrerio.Busi;
using Ixrerio.Data.Contact;

namespace Shared.Project.Personnel
{
    public class ClaimRepContactModel : ContactModel
    {
        /// <summary>
        /// Kept so that SaveToContactDoc writes back to the document the constructor read from; the
        /// same doc is also handed to the base constructor.
        /// </summary>
        private ClaimRepDoc _doc;

        public string CompanyName { get; set; } = string.Empty;

        public string AdjusterNumber { get; set; } = string.Empty;

        public string AdjusterTaxId { get; set; } = string.Empty;

        public string AdjusterFCN { get; set; } = string.Empty;

        public ClaimRepContactModel(ClaimRepDoc doc) : base(AdminContactType.ClaimRep, doc)
        {
            _doc = doc;
            CompanyName = _doc.Company.Name;
            AdjusterNumber = _doc.AdjusterNumber;
            AdjusterTaxId = _doc.AdjusterTaxID;
            AdjusterFCN = _doc.AdjusterFCN;
        }

        public override void SaveToContactDoc(bool removeEmpties = true)
        {
            // removeEmpties is only forwarded to the base; the four claim-rep fields are written
            // as they stand, empty or not.
            base.SaveToContactDoc(removeEmpties);
            _doc.Company.Name = CompanyName;
            _doc.AdjusterNumber = AdjusterNumber;
            _doc.AdjusterTaxID = AdjusterTaxId;
            _doc.AdjusterFCN = AdjusterFCN;
        }

        public override void ClearAll()
        {
            base.ClearAll();

            CompanyName = string.Empty;
            AdjusterNumber = string.Empty;
            AdjusterTaxId = string.Empty;
            AdjusterFCN = string.Empty;
        }

        public override ContactJSON CreateContactJSON()
        {
            ContactJSON json = new ContactJSON();

            SetupContactJSON(json);

            json.CompanyName = CompanyName;
            json.AdjusterNumber = AdjusterNumber;
            json.AdjusterTaxId = AdjusterTaxId;
            json.AdjusterFCN = AdjusterFCN;

            return json;
        }

        public override void FromContactJSON(ContactJSON contactJSON, string quickCode)
        {
            base.FromContactJSON(contactJSON, quickCode);

            CompanyName = contactJSON.CompanyName;
            AdjusterNumber = contactJSON.AdjusterNumber;
            AdjusterTaxId = contactJSON.AdjusterTaxId;
            AdjusterFCN = contactJSON.AdjusterFCN;
        }

        public override bool IsEmpty()
        {
            // True only when the base reports empty and all four claim-rep strings are null or
            // empty; one filled field makes the contact non-empty.
            return base.IsEmpty() &&
                string.IsNullOrEmpty(CompanyName) &&
                string.IsNullOrEmpty(AdjusterNumber) &&
                string.IsNullOrEmpty(AdjusterTaxId) &&
                string.IsNullOrEmpty(AdjusterFCN);
        }

        public override void UpdateContact(ContactModel contactModel)
        {
            base.UpdateContact(contactModel);

            // A source model of another contact type gets only the base update, and the claim-rep
            // fields keep their current values.
            var model = contactModel as ClaimRepContactModel;
            if (model != null)
            {
                CompanyName = model.CompanyName;
                AdjusterNumber = model.AdjusterNumber;
                AdjusterTaxId = model.AdjusterTaxId;
                AdjusterFCN = model.AdjusterFCN;
            }
        }
    }
}
