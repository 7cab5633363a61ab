/*
 * Deep-copies a client document: nested collections go through their own CopyTo extensions and
 * scalar fields are assigned directly. Also builds a one-line list of mortgagees and loss payees.
 */
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.Contact;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class ClientDocExtensions
	{
		public static void CopyTo(this IClientDoc source, IClientDoc dest)
		{
			source.Mortgages.CopyTo(dest.Mortgages);
			source.LossPayees.CopyTo(dest.LossPayees);
			source.Claimants.CopyTo(dest.Claimants);
			dest.Dear = source.Dear;
			dest.XactNetAddress = source.XactNetAddress;
			dest.Status = source.Status;
			dest.Position = source.Position;
			dest.GoldmineID = source.GoldmineID;
			dest.QuickbooksID = source.QuickbooksID;
			dest.ActID = source.ActID;
			dest.CarrierID = source.CarrierID;
			dest.CarrierContactType = source.CarrierContactType;
			dest.Photo = source.Photo;
			source.Company.CopyTo(dest.Company);
			source.Relationships.CopyTo(dest.Relationships);
			source.Dates.CopyTo(dest.Dates);
			source.Sources.CopyTo(dest.Sources);
			dest.IsPropertyInSightAvailable = source.IsPropertyInSightAvailable;
			dest.IsRoofInSightAvailable = source.IsRoofInSightAvailable;
			dest.Name = source.Name;
			dest.QuickCode = source.QuickCode;
			source.Addresses.CopyTo(dest.Addresses);
			source.ContactMethods.CopyTo(dest.ContactMethods);
			source.Notes.CopyTo(dest.Notes);
			source.Groups.CopyTo(dest.Groups);
			source.Photos.CopyTo(dest.Photos);
		}

		/// <summary>
		/// Each part counts as empty when its NoneChecked flag is set or its list text is empty;
		/// the non-empty parts are joined with a comma. Example: mortgagees "Bank A" and loss
		/// payees "Payee B" give "Bank A, Payee B". If both are empty, the result is noneText when
		/// showNone is set, else an empty string.
		/// </summary>
		public static string GetInterestsList(this IClientDoc doc, bool showNone, string noneText)
		{
			var mortgagees = doc.Mortgages.GetMortgageeList(noneText);
			var noMortgages = doc.Mortgages.NoneChecked || string.IsNullOrEmpty(mortgagees);
			var lossPayees = doc.LossPayees.GetLossPayeeList(noneText);
			var noLossPayees = doc.LossPayees.NoneChecked || string.IsNullOrEmpty(lossPayees);
			if (noMortgages && noLossPayees)
			{
				return showNone ? noneText : string.Empty;
			}
			else if (noMortgages)
			{
				return lossPayees;
			}
			else if (noLossPayees)
			{
				return mortgagees;
			}
			else
			{
				return mortgagees + ", " + lossPayees;
			}
		}
	}
}
