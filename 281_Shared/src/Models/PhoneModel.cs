/*
 * Wraps a PhoneDoc for editing. Number, extension, primary flag and type read from and write to
 * the wrapped document directly, so changes show up in it at once. The phone type is converted
 * between display text and the stored description by the global translator. The phone mask depends
 * on whether Australian phone numbers are enabled. The parameterless and copy constructors each
 * create a new PhoneDoc; the copy constructor then copies from the given model.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Shared.Data;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Data.Contact;
using RES = Core.Data.Res.RS;
using PhoneFormatting = Core.Data.PhoneFormatting;

namespace Shared.Models
{
    public class PhoneModel
    {
        /// <summary>
        /// Shared with whoever passed it into the constructor, so edits here change that caller's
        /// document.
        /// </summary>
        private readonly PhoneDoc _phoneDoc;

        public PhoneDoc PhoneDoc => _phoneDoc;
        public string Number
        {
            get { return _phoneDoc.PhoneUnformatted(); }
            set { _phoneDoc.SetPhoneUnformatted(value); }
        }
        public string Extension
        {
            get { return _phoneDoc.Extension; }
            set { _phoneDoc.Extension = value; }
        }

        public bool IsPrimary
        {
            get { return _phoneDoc.Primary; }
            set { _phoneDoc.Primary = value; }
        }
        /// <summary>
        /// The getter turns the stored type into display text, and the setter turns display text
        /// back before storing it.
        /// </summary>
        public string PhoneType
        {
            get { return GlobalXm8StateWrapper.Xm8State.Translator.PhoneTypeDescToDisplay(_phoneDoc.Type); }
            set { _phoneDoc.Type = GlobalXm8StateWrapper.Xm8State.Translator.PhoneTypeDescFromDisplay(value); }
        }

        public string PhoneExtMask => MaskConstants.MaskDefs[(int)MaskType.PH_EXT];

        /// <summary>
        /// Chosen on each read: the Australian mask when that feature is available, and otherwise
        /// the North American mask.
        /// </summary>
        public string PhoneMask
        {
            get
            {
                MaskType selectedPhoneMaskType = GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.AustralianPhoneNumber)
                                                    ? MaskType.PH_AU
                                                    : MaskType.PH_NA;
                return MaskConstants.MaskDefs[(int)selectedPhoneMaskType];
            }
        }

        public PhoneModel(PhoneDoc phoneDoc)
        {
            _phoneDoc = phoneDoc;
        }

        public PhoneModel()
        {
            _phoneDoc = new PhoneDoc();
        }

        public PhoneModel(PhoneModel model) : this()
        {
            Copy(model);
        }

        /// <summary>
        /// Returns home, cellular, business and fax, with pager added fifth only for cultures
        /// flagged to use it.
        /// </summary>
        public static List<string> GetPhoneTypes()
        {
            var phoneTypes = new List<string> { RS.PHONE_TYPE_HOME, RS.PHONE_TYPE_CELLULAR, RS.PHONE_TYPE_BUSINESS, RS.PHONE_TYPE_FAX };
            if (MobileFeatureFlags.HasPagerPhoneType(GlobalXm8StateWrapper.Xm8State.CultureCode))
            {
                phoneTypes.Add(RS.PHONE_TYPE_PAGER);
            }
            return phoneTypes;
        }

        /// <summary>
        /// An empty number fails first. Otherwise the number is checked against the stored
        /// document's Format, and the error is empty on success.
        /// </summary>
        public bool IsValid(out string error)
        {
            error = string.Empty;

            if (string.IsNullOrEmpty(Number))
            {
                error = RS.ENTER_PHONE;
                return false;
            }
            if (!PhoneFormatting.ValidatePhone(_phoneDoc.Format, Number))
            {
                error = RES.CONTACT_INVALID_PH_NUM;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies all the data from the given model
        /// </summary>
        /// <param name="model">The model to copy</param>
        public void Copy(PhoneModel model)
        {
            // model must not be null; its PhoneDoc is the source and this model's PhoneDoc is the
            // target.
            PhoneDoc.CloneReferenceFrom(model.PhoneDoc);
        }

        public PhoneJSON CreatePhoneJSON()
        {
            return new PhoneJSON
            {
                PhoneType = PhoneType,
                Number = Number,
                Extension = Extension,
                IsPrimary = IsPrimary
            };
        }

        /// <summary>
        /// A null JSON object leaves the phone unchanged. The type goes through the same
        /// display-to-stored translation as the PhoneType setter.
        /// </summary>
        public void FromPhoneJSON(PhoneJSON phoneJSON)
        {
            if (phoneJSON != null)
            {
                PhoneType = phoneJSON.PhoneType;
                Number = phoneJSON.Number;
                Extension = phoneJSON.Extension;
                IsPrimary = phoneJSON.IsPrimary;
            }
        }
    }
}
