using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Data;
using Core.Data.XactNet;
using Core.Sys;
using Shared.Data;
using Shared.Interfaces;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Ixrerio.Data.NetworkingModels;
using Shared.Res;
using Shared.Util;

namespace Shared.Models
{
    public class XactNetRegistrationModel : BaseNetworkModel
    {
        private RegistrationInfoDocWrapper _regInfoDocWrapper;

		#region Public Properties
		/// <summary>
		/// Gets or sets the security code.
		/// </summary>
		/// <value>The security code.</value>
		public string SecurityCode { get; set; }


		/// <summary>
		/// Gets the registration info.
		/// </summary>
		public RegistrationInfoDocWrapper RegistrationInfo => _regInfoDocWrapper;
		#endregion


		/// <summary>
		/// This constructor is required for initializing task in BaseNetworkModel
		/// We initialize the RegistrationInfoDoc to make sure the license text isn't empty in the event the
		/// user cancels out.
		/// </summary>
		/// <param name="preferences"></param>
		public XactNetRegistrationModel(IPreferences preferences) : base(preferences)
		{
			// Starting with an empty wrapper keeps RegistrationInfo and IsEmailValid non-null
			// before GetLicenseText has loaded anything.
			_regInfoDocWrapper = new RegistrationInfoDocWrapper();
		}

		/// <summary>
		/// Checks whether an email has been so far supplied. Used by handlers to update enabled status
		/// </summary>
		public bool IsEmailValid()
		{
			var email = _regInfoDocWrapper.Email;
			
			// Only a loose shape check: non-empty, no space, at least one '@'. Returns a value for
			// enabling UI, not a full address validation.
			if (string.IsNullOrEmpty(email) || email.Contains(" ") || !email.Contains("@"))
			{
				return false;
			}
				
			return true;
		}

        /// <summary>
        /// Validates the XactNet address.
        /// </summary>
        /// <returns>The validation error message, or <c>null</c> if the address is valid.</returns>
        /// <param name="xNetAddress">X net address.</param>
        public static string ValidateXNAddress(string xNetAddress)
        {
			if (string.IsNullOrEmpty(xNetAddress))
			{
				return RS.THE_XACTNET_ADDRESS_FIELD_CANNOT_BE_BLANK;
			}

			// These five characters are rejected before the length check, so an over-long address
			// containing one of them reports the character message.
			if (xNetAddress.IndexOfAny(new[] {'@', '|', '\'', ';', ' '}) != -1)
			{
				return RS.CHARACTERS_NOT_ALLOWED_IN_XACTNET_ADDRESSES;
			}

			if (SysString.FindFirstAlpha(xNetAddress) == -1)
			{
				return RS.XACTNET_ADDRESSES_MUST_CONTAIN_AT_LEAST_ONE_ALPHABETIC_CHARACTER;
			}

			// 31 is the maximum; a 31-character address passes, 32 fails.
			if (xNetAddress.Length > 31)
			{
				return RS.XACTNET_ADDRESS_CANNOT_BE_LONGER_THAN_X_CHARACTERS(31);
			}

			// Invariant upper-casing makes the reserved-name check case-insensitive, so
			// "xactnet.home" is rejected too.
			var uAddress = xNetAddress.ToUpperInvariant();
			if (uAddress == "XACTNET.HOME" || uAddress == "FENDANEX.HOME")
			{
				return RS.THE_XACTNET_ADDRESSES_XACTNETDOTHOME_AND_FENDANEXDOTHOME_ARE_RESERVED;
			}

			//	returning null means all validation passed
			return null;
        }


		/// <summary>
		/// Determines whether this instance is registered on xact net.
		/// </summary>
		/// <returns><c>true</c> if this instance is registered on xact net; otherwise, <c>false</c>.</returns>
		public static async Task<bool> IsRegisteredOnXactNet()
		{
			var api = NetworkApi.Resolve<VelroFenNetApi>();
			return await api.Execute(async xactNetApi => await xactNetApi.IsRegistered());
		}



        /// <summary>
        /// Gets the license text.
        /// </summary>
        /// <returns>The license text.</returns>
        public async Task<XactNetRegistrationResponse> GetLicenseText()
        {
            var registerMsgReq = new RegistrationMsgRequest
            {
                RegistrationType = 1,
                ForceRegistration = true,
                AcceptLicense = false
		};
			var api = NetworkApi.Resolve<VelroFenNetApi>();
			var registrationTask = await api.Execute(async xactNetApi => await xactNetApi.GetLicenseAgreement(registerMsgReq));
			// If the response or its bytes are null, the previous wrapper is kept and the response
			// is still returned to the caller.
			if (registrationTask?.InfoBytes != null)
			{
				var tempDoc = new RegistrationInfoDoc ();
				tempDoc.Load(registrationTask.InfoBytes, null);
				_regInfoDocWrapper = RegistrationInfoDocWrapper.FromRegistrationInfoDoc(tempDoc);
			}
			return registrationTask;
        }


        /// <summary>
        /// Registers the new on xact net.
        /// </summary>
        /// <returns><c>true</c>, if new on xact net was registered, <c>false</c> otherwise.</returns>
        public async Task<bool> RegisterNewOnXactNet()
        {
            // Sends whatever the wrapper holds now, so GetLicenseText and user edits must come
            // first for the loaded document to be included.
            var registrationData = new RegistrationMsgRequest
            {
                RegistrationType = 1,
                AcceptLicense = true,
                EmailAddress = _regInfoDocWrapper.Email,
                RegistrationInfoDoc = _regInfoDocWrapper.ToRegistrationInfoDoc().Serialize()
			};
			var api = NetworkApi.Resolve<VelroFenNetApi>();
			return await api.Execute(async xactNetApi => await xactNetApi.Register(registrationData));
        }
	}
}
