/*
 * Copies the insured, property, claim and loss details for the report header out of an estimate.
 * Callers must run FillFromProject before reading the properties, which only return what it
 * stored.
 */
using System;

using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Report.PaymentTracker
{
	//======================================================

	public class PTReportProjectData
	{
		public String InsuredName { get { return _insuredName; } }
		public String HomePhone { get { return _homePhone; } }

		public String PropertyAddress { get { return _propertyAddress; } }
		public String PropertyCSZ { get { return _propertyCSZ; } }

		public String Adjuster { get { return _adjuster; } }

		public String ClaimNumber { get { return _claimNumber; } }
		public String PolicyNumber { get { return _policyNumber; } }

		public String TOLDesc { get { return _tolDesc; } }

		public DateTime DateOfLoss { get { return _dateOfLoss; } }

		//------------------------------------

		internal void FillFromProject(EstDataBase estData)
		{

			_insuredName = estData.Estimate.Contacts.Client.Name;

			IPhoneDoc phoneDoc;
			_homePhone = estData.Estimate.Contacts.Client.ContactMethods.GetPhone("Home", out phoneDoc) && phoneDoc != null ? phoneDoc.GetFullPhoneNumber(RS.CONTACT_EXT_, false) : RS.PTD_NA;

			IAddressDoc propertyAddress;
			if (estData.Estimate.Contacts.Client.Addresses.Get("Property", out propertyAddress))
			{
				// Street lines are joined with newlines, so a two-line street prints on two lines.
				_propertyAddress = propertyAddress.AllStreets("\n");
				_propertyCSZ = propertyAddress.CityStatePostal();
			}

			_adjuster = estData.Estimate.Info.UserName;

			_claimNumber = estData.Estimate.Adm.CoverageLossInfo.Claim;

			_policyNumber = estData.Estimate.Adm.CoverageLossInfo.Policy;


			_tolDesc = estData.Estimate.Adm.CoverageLossInfo.TOL.Desc;
			_dateOfLoss = estData.Estimate.Adm.DateOfLoss;
		}

		//------------------------------------

		internal String _insuredName;
		internal String _homePhone;

		internal String _propertyAddress;
		internal String _propertyCSZ;

		internal String _adjuster;

		internal String _claimNumber;
		internal String _policyNumber;

		internal String _tolDesc;

		internal DateTime _dateOfLoss;

	}

	//======================================================

}
