/*
 * Wraps a claim representative's contact document, copying the company name and the adjuster
 * number, tax id and FCN into editable string properties on construction and writing them back in
 * SaveToContactDoc. Each override calls the base ContactModel member first and then handles these
 * four fields. That keeps the shared contact fields and the claim-rep fields together through JSON
 * conversion, clearing, emptiness checks and copying.
 */
using Ixrerio.Data.Contact;

namespace Shared.Project.Personnel
{
    public class ClaimRepContactModel : ContactModel
    {
        #region Fields

        /// <summary>
        /// Same document passed to the base constructor, kept so SaveToContactDoc can write the
        /// four extra fields back into it.
        /// </summary>
        private ClaimRepDoc _doc;

        #endregion

        #region Properties

        public string CompanyName
        {
            get;
            set;
        } = string.Empty;

        public string AdjusterNumber
        {
            get;
            set;
        } = string.Empty;

        public string AdjusterTaxId
        {
            get;
            set;
        } = string.Empty;

        public string AdjusterFCN
        {
            get;
            set;
        } = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// The four values are read straight from doc, so any of them may end up null despite the
        /// empty-string initializers; IsEmpty tolerates that through IsNullOrEmpty.
        /// </summary>
        public ClaimRepContactModel(ClaimRepDoc doc) : base(Ixrerio.Busi.AdminContactType.ClaimRep, doc)
        {
            _doc = doc;

            CompanyName = _doc.Company.Name;
            AdjusterNumber = _doc.AdjusterNumber;
            AdjusterTaxId = _doc.AdjusterTaxID;
            AdjusterFCN = _doc.AdjusterFCN;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Base fields are saved before these four are assigned to the document.
        /// </summary>
        public override void SaveToContactDoc(bool removeEmpties = true)
        {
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
            ContactJSON cj = new ContactJSON();
            SetupContactJSON(cj);

            cj.CompanyName = CompanyName;
            cj.AdjusterNumber = AdjusterNumber;
            cj.AdjusterTaxId = AdjusterTaxId;
            cj.AdjusterFCN = AdjusterFCN;

            return cj;
        }

        public override void FromContactJSON(ContactJSON contactJSON, string quickCode)
        {
            base.FromContactJSON(contactJSON, quickCode);

            CompanyName = contactJSON.CompanyName;
            AdjusterNumber = contactJSON.AdjusterNumber;
            AdjusterTaxId = contactJSON.AdjusterTaxId;
            AdjusterFCN = contactJSON.AdjusterFCN;
        }

        /// <summary>
        /// True only when the base reports empty and all four claim-rep strings are null or empty;
        /// a single non-empty adjuster number makes it false.
        /// </summary>
        public override bool IsEmpty()
        {
            return base.IsEmpty() && 
                string.IsNullOrEmpty(CompanyName) && 
                string.IsNullOrEmpty(AdjusterNumber)  && 
                string.IsNullOrEmpty(AdjusterTaxId) && 
                string.IsNullOrEmpty(AdjusterFCN);
        }

        /// <summary>
        /// When the source is a plain ContactModel rather than a ClaimRepContactModel, only the
        /// base fields are copied and the four claim-rep fields keep their current values.
        /// </summary>
        public override void UpdateContact(ContactModel contactModel)
        {
            base.UpdateContact(contactModel);
            
            if (contactModel is ClaimRepContactModel cmodel)
            {
                CompanyName = cmodel.CompanyName;
                AdjusterNumber = cmodel.AdjusterNumber;
                AdjusterTaxId = cmodel.AdjusterTaxId;
                AdjusterFCN = cmodel.AdjusterFCN;
            }
        }

        #endregion
    }
}
