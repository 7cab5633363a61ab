/*
 * Read-only dialog presenter that shows the insurance company for the current claim: its name, its
 * primary address lines and its attention contact. Each value is read on every get from the client
 * document in the claim's admin info, so nothing is cached and each value reflects the project at
 * that moment. Close closes the dialog window.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
    using Core.Sys;
    using Busi.EstimateData;
    using Data;
    using Data.Contact;
    using Data.ProjDoc;
    using MP.ClaimManager.Model;

    public class InsCompanyInfoPresenter : PresenterDialog<InsCompanyInfoModel>
    {
        public InsCompanyInfoPresenter([NotNull]InsCompanyInfoModel model)
            : base(model)
        {
        }

        [NotNull]
        private EstData EstData
        {
            get
            {
                return _model.EstData;
            }
        }

        [NotNull]
        public string Title
        {
            get
            {
                return Data.Res.RS.INS_COMP_INFO;
            }
        }

        [NotNull]
        public string InsuranceCompany
        {
            get
            {
                return ((ProjectDoc)EstData).ClaimInfo.AdminInfo.ClientDoc.ClientDesc;
            }
        }

        [NotNull]
        public string Street
        {
            get
            {
                AddressDoc address;
                // The primary address is used only when GetPrimary returns true and the address is
                // non-null. Otherwise an empty string comes back, which keeps the NotNull
                // contract.
                if (((ContactBaseDoc)((ProjectDoc)EstData).ClaimInfo.AdminInfo.ClientDoc).Addresses.GetPrimary(out address) && (null != address ))
                {
                    return address.Street;
                }
                return string.Empty;   
            }
        }

        [NotNull]
        public string CityStatePostal
        {
            get
            {
                AddressDoc address;
                // Same primary-address lookup as Street, repeated on each get, so the two lines
                // always come from the same primary address.
                if (((ContactBaseDoc)((ProjectDoc)EstData).ClaimInfo.AdminInfo.ClientDoc).Addresses.GetPrimary(out address) && (null != address))
                {
                    return address.CityStatePostal;
                }
                return string.Empty;     
            }
        }

        [NotNull]
        public string Attention
        {
            get
            {
                // Casts ClientDoc to CompanyDoc. If the client document is of any other type, this
                // getter throws InvalidCastException.
                return ((CompanyDoc)((ProjectDoc)EstData).ClaimInfo.AdminInfo.ClientDoc).PrimaryContact;
            }
        }

        public override void Initialized()
        {
        }

        public void Close()
        {
            this.CloseWindow();
        }
    }
}
