/*
 * Holds the registration details being collected for the registration service and drives a
 * two-step exchange with it through VelroFenNetApi. GetLicenseText asks for the license agreement
 * without accepting it and, when the reply carries info bytes, replaces the held wrapper with one
 * loaded from them. The caller then edits that data through RegistrationInfo, and
 * RegisterNewOnXactNet sends it back serialized, with the license accepted. The static methods
 * check an address locally and ask whether the user is already registered.
 */
using System;
using Shared.Data;
using Shared.Networking.Api;
using Shared.Res;
using System.Threading.Tasks;
using Core.Sys;
using Core.Data.XactNet;
using Shared.Interfaces;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
    public class XactNetRegistrationModel : BaseNetworkModel
    {
        public string SecurityCode { get; set; }
        private RegistrationInfoDocWrapper _regInfoDocWrapper;

        public RegistrationInfoDocWrapper RegistrationInfo => this._regInfoDocWrapper;

        public XactNetRegistrationModel(IPreferences preferences) : base(preferences)
        {
            _regInfoDocWrapper = new RegistrationInfoDocWrapper();
        }

        public bool IsEmailValid()
        {
            var email = _regInfoDocWrapper.Email;

            // A loose shape check: false for null, empty, any space or no '@' at all; anything
            // else passes.
            if (string.IsNullOrEmpty(email) || email.Contains(" ") || !email.Contains("@"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines if the provided Xact.Net address is valid.
        /// </summary>
        public static string ValidateXNAddress(string xNetAddress)
        {
            // Returns null when the address passes, otherwise the message of the first failing
            // check in this order: blank, forbidden character, no letter, over 31 characters,
            // reserved name. A 40-character address containing '@' reports the character error,
            // not the length.
            if (string.IsNullOrEmpty(xNetAddress))
            {
                return RS.THE_XACTNET_ADDRESS_FIELD_CANNOT_BE_BLANK;
            }

            const string INVALID_CHARACTERS = "@|\'; ";
            if (xNetAddress.IndexOfAny(INVALID_CHARACTERS.ToCharArray()) != -1)
            {
                return RS.CHARACTERS_NOT_ALLOWED_IN_XACTNET_ADDRESSES;
            }
            if (SysString.FindFirstAlpha(xNetAddress) == -1)
            {
                return RS.XACTNET_ADDRESSES_MUST_CONTAIN_AT_LEAST_ONE_ALPHABETIC_CHARACTER;
            }

            if (xNetAddress.Length > 31)
            {
                return RS.XACTNET_ADDRESS_CANNOT_BE_LONGER_THAN_X_CHARACTERS(31);
            }

            string ucAddress = xNetAddress.ToUpperInvariant();
            // Upper-casing makes the reserved-name check case-insensitive, so any casing of the
            // two reserved home addresses is rejected.
            if (ucAddress == "XACTNET.HOME" || ucAddress == "FENDANEX.HOME")
            {
                return RS.THE_XACTNET_ADDRESSES_XACTNETDOTHOME_AND_FENDANEXDOTHOME_ARE_RESERVED;
            }

            return null;
        }


        public static async Task<bool> IsRegisteredOnXactNet()
        {
            bool isRegistered = await NetworkApi.Resolve<VelroFenNetApi>().Execute(xactNetApi => xactNetApi.IsRegistered());
            return isRegistered;
        }

        public async Task<XactNetRegistrationResponse> GetLicenseText()
        {
            var registerMsgReq = new RegistrationMsgRequest
            {
                RegistrationType = XactNetRegistrationType.Individual,
                ForceRegistration = true,
                AcceptLicense = false
            };

            XactNetRegistrationResponse response =
                await NetworkApi.Resolve<VelroFenNetApi>().Execute(xactNetApi => xactNetApi.GetLicenseAgreement(registerMsgReq));

            // With no response or no info bytes the existing wrapper is kept, and the response is
            // still returned.
            if (response?.InfoBytes != null)
            {
                var regInfoDoc = new RegistrationInfoDoc();
                regInfoDoc.Load(response.InfoBytes);
                this._regInfoDocWrapper = RegistrationInfoDocWrapper.FromRegistrationInfoDoc(regInfoDoc);
            }

            return response;
        }

        /// <summary>
        /// Register / Login as new user for XactNet
        /// </summary>
        /// <returns>true if register is successfull.</returns>
        public async Task<bool> RegisterNewOnXactNet()
        {
            // Serializes whatever the wrapper holds at call time, so edits made through
            // RegistrationInfo after the license step are what get registered.
            var registrationData = new RegistrationMsgRequest
            {
                RegistrationType = XactNetRegistrationType.Individual,
                AcceptLicense = true,
                EmailAddress = _regInfoDocWrapper.Email,
                RegistrationInfoDoc = _regInfoDocWrapper.ToRegistrationInfoDoc().Serialize()
            };

            bool isSuccess = await NetworkApi.Resolve<VelroFenNetApi>().Execute(xactNetApi => xactNetApi.Register(registrationData));
            return isSuccess;
        }
    }
}
