// Added for the build (not a file of the original): the editable contact that ClaimRepContactModel derives from and
// that AdminInfoModel, PersonnelModel, RequiredInfoModel and ProjectModel use, which the tree lacks. Its members are
// the ones those callers (and ClaimRepContactModel's overrides, and the Android app's contact editors in 275) name; the phones and addresses are Shared.Models'
// PhoneModel and AddressModel, and the client's address rules are Shared.Util's UIStateUtil.

using System.Collections.Generic;
using System.Linq;
using Shared.Models;
using Shared.Util;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using global::Xm8Operations;

namespace Shared.Project.Personnel
{
    /// <summary>
    /// Works on copies of the contact's phones and addresses; nothing reaches the contact document until
    /// SaveToContactDoc, which writes the contact again from the model.
    /// </summary>
    public class ContactModel
    {
        private readonly ContactBaseDoc _doc;

        public AdminContactType ContactType { get; set; }

        /// <summary>
        /// The contact slot's display caption (the ContactIdent label of the slot the model was made for; the Android
        /// app's contact control shows it). Empty until set.
        /// </summary>
        public string Label { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public string QuickCode { get; set; } = string.Empty;

        public string Email { get; set; } = string.Empty;

        public List<PhoneModel> Phones { get; set; } = new List<PhoneModel>();

        public List<AddressModel> Addresses { get; set; } = new List<AddressModel>();

        public bool IsReadOnly { get; set; }

        public ContactModel(AdminContactType contactType, ContactBaseDoc doc, IXm8EstDataOperations estDataOperations = null)
        {
            ContactType = contactType;
            _doc = doc;

            Name = doc.Name ?? string.Empty;
            QuickCode = doc.QuickCode ?? string.Empty;
            Email = doc.ContactMethods.Email.Address ?? string.Empty;

            if (doc.ContactMethods.GetFirstPhone(out PhoneDoc phoneDoc))
            {
                do
                {
                    Phones.Add(new PhoneModel(new PhoneModel(phoneDoc)));
                }
                while (doc.ContactMethods.GetNextPhone(ref phoneDoc));
            }

            foreach (AddressDoc addressDoc in doc.Addresses)
            {
                Addresses.Add(new AddressModel(new AddressModel(addressDoc)));
            }
        }

        /// <summary>
        /// Quick codes are the first letters of the upper-cased name without its spaces, as the contact editor
        /// cleans its input; no table is asked whether the code is taken.
        /// </summary>
        public static string GenQuickCode(string name, int length)
        {
            string code = (name ?? string.Empty).Replace(" ", string.Empty).Trim().ToUpper();
            return code.Length > length ? code.Substring(0, length) : code;
        }

        /// <summary>
        /// Which of the client's addresses may be changed on this estimate (assignments lock the property and
        /// home addresses, and their postal code, unless the user holds the rights).
        /// </summary>
        public void SetAddressDetails(EstData estData)
        {
            foreach (AddressModel address in Addresses)
            {
                address.IsAddressModifiable = UIStateUtil.ClientAddressModifiable(estData, address.AddressDoc.Type, out bool zipEnabled);
                address.ZipEnabled = zipEnabled;
            }
        }

        public virtual void SaveToContactDoc(bool removeEmpties = true)
        {
            _doc.Name = Name;
            _doc.QuickCode = QuickCode;
            _doc.ContactMethods.Email.Address = Email;

            SavePhones();
            SaveAddresses();

            if (removeEmpties)
            {
                _doc.ContactMethods.RemoveEmptyPhones();
                _doc.Addresses.RemoveEmptyAddresses();
            }
        }

        /// <summary>
        /// Writes the model's phones into the contact document in place of its phones.
        /// </summary>
        public void SavePhones()
        {
            var oldPhones = new List<PhoneDoc>();
            if (_doc.ContactMethods.GetFirstPhone(out PhoneDoc phoneDoc))
            {
                do
                {
                    oldPhones.Add(phoneDoc);
                }
                while (_doc.ContactMethods.GetNextPhone(ref phoneDoc));
            }
            foreach (PhoneDoc oldPhone in oldPhones)
            {
                _doc.ContactMethods.RemovePhone(oldPhone);
            }
            foreach (PhoneModel phone in Phones)
            {
                _doc.ContactMethods.AddPhone(phone.PhoneDoc);
            }
        }

        /// <summary>
        /// Writes the model's addresses into the contact document in place of its addresses.
        /// </summary>
        public void SaveAddresses()
        {
            foreach (AddressDoc oldAddress in _doc.Addresses.ToList())
            {
                _doc.Addresses.Remove(oldAddress);
            }
            foreach (AddressModel address in Addresses)
            {
                _doc.Addresses.Add(address.AddressDoc);
            }
        }

        public void AddPhone(PhoneModel phone)
        {
            Phones.Add(phone);
        }

        /// <summary>
        /// The phone types the phone editor offers: those no other phone of the contact has; the edited phone's own
        /// type stays available (as 275's phone viewer lists them).
        /// </summary>
        public List<string> GetAvailablePhoneTypes(string currentPhoneType)
        {
            var usedTypes = Phones.Select(phone => phone.PhoneType).Where(phoneType => phoneType != currentPhoneType);
            return PhoneModel.GetPhoneTypes().Where(phoneType => !usedTypes.Contains(phoneType)).ToList();
        }

        /// <summary>
        /// The phone of the given type becomes the primary one; the others lose the flag.
        /// </summary>
        public void UpdatePrimaryPhone(string phoneType)
        {
            Phones.ForEach(phone => phone.IsPrimary = phone.PhoneType == phoneType);
        }

        public virtual void ClearAll()
        {
            Name = string.Empty;
            QuickCode = string.Empty;
            Email = string.Empty;
            Phones = new List<PhoneModel>();
            Addresses = new List<AddressModel>();
        }

        public virtual bool IsEmpty()
        {
            return string.IsNullOrEmpty(Name) &&
                string.IsNullOrEmpty(Email) &&
                Phones.All(phone => phone.PhoneDoc.IsPhoneEmpty()) &&
                Addresses.All(address => address.AddressDoc.IsAddressEmpty());
        }

        /// <summary>
        /// The addresses the given one may be marked the same as (275's address editor offers them): the contact's
        /// addresses of the other types that hold an address.
        /// </summary>
        public List<AddressModel> GetSameAsAddressCandidates(AddressModel currentAddressModel)
        {
            return Addresses.Where(address => address.AddressType != currentAddressModel.AddressType &&
                !address.AddressDoc.IsAddressEmpty()).ToList();
        }

        /// <summary>
        /// Takes over the other contact's name, quick code, email, phones and addresses (as copies).
        /// </summary>
        public virtual void UpdateContact(ContactModel contactModel)
        {
            Name = contactModel.Name;
            QuickCode = contactModel.QuickCode;
            Email = contactModel.Email;
            Phones = contactModel.Phones.Select(phone => new PhoneModel(phone)).ToList();
            Addresses = contactModel.Addresses.Select(address => new AddressModel(address)).ToList();
        }

        public virtual ContactJSON CreateContactJSON()
        {
            var json = new ContactJSON();
            SetupContactJSON(json);
            return json;
        }

        protected void SetupContactJSON(ContactJSON json)
        {
            json.Name = Name;
            json.Email = Email;
            Phones.ForEach(phone => json.AddPhone(phone.CreatePhoneJSON()));
            Addresses.ForEach(address => json.AddAddress(address.CreateAddressJSON()));
        }

        public virtual void FromContactJSON(ContactJSON contactJSON, string quickCode)
        {
            Name = contactJSON.Name ?? string.Empty;
            QuickCode = quickCode ?? string.Empty;
            Email = contactJSON.Email ?? string.Empty;
            Phones = (contactJSON.Phones ?? new List<PhoneJSON>()).Select(phoneJSON =>
            {
                var phone = new PhoneModel();
                phone.FromPhoneJSON(phoneJSON);
                return phone;
            }).ToList();
            Addresses = (contactJSON.Addresses ?? new List<AddressJSON>()).Select(addressJSON => new AddressModel(addressJSON)).ToList();
        }
    }
}
