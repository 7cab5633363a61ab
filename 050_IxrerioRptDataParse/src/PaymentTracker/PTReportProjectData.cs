using System;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
	/// <summary>
	/// Project data - Displayed in the Project Info tab of the Payment Tracker Report.
	/// </summary>
	public class PTReportProjectData
	{
		internal string _insuredName;
		internal string _homePhone;
		internal string _propertyAddress;
		internal string _propertyCSZ;
		internal string _adjuster;
		internal string _claimNumber;
		internal string _policyNumber;
		internal string _tolDesc;
		internal XWDateTime _dateOfLoss;

		/// <summary>
		/// Name of the client
		/// </summary>
		public String InsuredName
		{
			get { return _insuredName; }
		}

		/// <summary>
		/// The home phone number
		/// </summary>
		public String HomePhone
		{
			get { return _homePhone; }
		}

		/// <summary>
		/// The property address
		/// </summary>
		public String PropertyAddress
		{
			get { return _propertyAddress; }
		}

		/// <summary>
		/// City, State, Postal Code
		/// </summary>
		public String PropertyCSZ
		{
			get { return _propertyCSZ; }
		}

		/// <summary>
		/// The adjuster
		/// </summary>
		public String Adjuster
		{
			get { return _adjuster; }
		}

		/// <summary>
		/// The claim number
		/// </summary>
		public String ClaimNumber
		{
			get { return _claimNumber; }
		}

		/// <summary>
		/// The policy number
		/// </summary>
		public String PolicyNumber
		{
			get { return _policyNumber; }
		}

		/// <summary>
		/// The description of the Time Of Loss
		/// </summary>
		public String TOLDesc
		{
			get { return _tolDesc; }
		}

		/// <summary>
		/// The date of loss
		/// </summary>
		public XWDateTime DateOfLoss
		{
			get { return _dateOfLoss; }
		}

		internal void FillFromProject([NotNull] EstData estData)
		{
			PhoneDoc phone;

			_insuredName = estData.Contacts.Client.Name;
			// A missing or null home phone gives the RS.PTD_NA text instead of null.
			_homePhone = estData.Contacts.Client.ContactMethods.GetPhone("Home", out phone) && phone != null ? phone.GetFullPhoneNumber(false) : RS.PTD_NA;

			AddressDoc propAddress;

			// Without a "Property" address both address fields keep their previous values, which
			// are null on a fresh object.
			if(estData.Contacts.Client.Addresses.Get("Property", out propAddress))
			{
				// Street lines are joined with newlines, so the report field can span several
				// lines.
				_propertyAddress = propAddress.AllStreets("\n");
				_propertyCSZ = propAddress.CityStatePostal;
			}

			_adjuster = estData.Info.UserName;

			// The claim, policy, time-of-loss description and date of loss all come from Adm.
			AdmDoc pb = estData.Adm;

			_claimNumber = pb.CoverageLossInfo.Claim;
			_policyNumber = pb.CoverageLossInfo.Policy;
			_tolDesc = pb.CoverageLossInfo.TOLDesc;
			_dateOfLoss = pb.DateOfLoss;
		}
	}
}
