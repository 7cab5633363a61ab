/*
 * Builds a pick list from an estimate's client and its claimants, then writes the user's pick back
 * as the client. Rows compare by name, by the formatted first address, and by contact type
 * translated to display text. SetClaimant translates that type back to match the selected row
 * against the client and then each claimant. Choosing a claimant copies it over the client, and
 * any successful pick clears the claimant list.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Country = Core.Data.Country;

namespace Ixrerio.MP.Proj.Model
{
	public class ClaimantSelectionRow
	{
		public ClaimantSelectionRow(string type, string name, string address)
		{
			Type = type;
			Name = name;
			Address = address;
		}

		public string Type { get; set; }

		[CanBeNull]
		public string Name { get; set; }

		[CanBeNull]
		public string Address { get; set; }

		public static readonly string TypeCol = "Type";
		public static readonly string NameCol = "Name";
		public static readonly string AddressCol = "Address";
	}

	public class ClaimantSelection
	{
		public List<ClaimantSelectionRow> Claimants { get; }

		public ClaimantSelectionRow SelectedItem { get; set; }

		public EstData EstData { get; }

		public ClaimantSelection(EstData estData)
		{
			Claimants = new List<ClaimantSelectionRow>();

			EstData = estData;

			// A null estimate, or one with no client, leaves Claimants empty and SelectedItem
			// null, so SetClaimant later returns false.
			ClientDoc client = EstData?.EstimateDoc.Contacts.Client;
			if (client != null)
			{
				Claimants.Add(
					new ClaimantSelectionRow(EstData.Translator.MiscStrToDisplay(client.CarrierContactType), client.Name,
						GetAddress(client.Addresses)));

				// The client row is always first and is the default selection. The claimants
				// follow in document order.
				SelectedItem = Claimants[0];
				
				foreach (ContactDoc claimant in client.Claimants)
				{
					Claimants.Add(
						new ClaimantSelectionRow(EstData.Translator.MiscStrToDisplay(claimant.CarrierContactType),
							claimant.Name, GetAddress(claimant.Addresses)));
				}
			}
		}

		/// <summary>
		/// Returns false, if the selected type/name doesn't match before or if the
		/// address data is incomplete.
		/// </summary>
		internal bool SetClaimant()
		{
			// The row is refused when its name is null, empty or exactly "UNKNOWN"
			// (case-sensitive), or when it has no address text.
			if (string.IsNullOrEmpty(SelectedItem?.Name) ||
				SelectedItem.Name == "UNKNOWN" || 
				string.IsNullOrEmpty(SelectedItem.Address))
			{
				return false;
			}
			
			ClientDoc client = EstData.EstimateDoc.Contacts.Client;
			// All three fields must match the client exactly. The type is compared in stored form,
			// after translating it back from display text.
			if (string.Compare(SelectedItem.Name, client.Name) == 0 &&
			    string.Compare(GetAddress(client.Addresses), SelectedItem.Address) == 0 &&
			    string.Compare(EstData.Translator.MiscStrFromDisplay(SelectedItem.Type),
				    client.CarrierContactType) == 0)
			{
				if (!AddressIsComplete(client.Addresses))
				{
					return false;
				}
				// The client stays as it is, and only the claimants are cleared.
				EstData.EstimateDoc.Contacts.Client.Claimants.RemoveAll();
			}
			else
			{
				foreach (ContactDoc claimant in EstData.EstimateDoc.Contacts.Client.Claimants)
				{
					// The first claimant matching on all three fields is used. If none matches,
					// the loop ends and the method still returns true with nothing changed.
					if (string.Compare(claimant.Name, SelectedItem.Name) == 0 &&
					    string.Compare(GetAddress(claimant.Addresses), SelectedItem.Address) == 0 &&
					    string.Compare(EstData.Translator.MiscStrFromDisplay(SelectedItem.Type),
						    claimant.CarrierContactType) == 0)
					{
						if (!AddressIsComplete(claimant.Addresses))
						{
							return false;
						}

						// The claimant's data is copied onto the existing client object before the
						// claimant list is cleared. After this, the chosen claimant no longer
						// exists as a separate entry.
						EstData.EstimateDoc.Contacts.Client.Assign(new ClientDoc(claimant));
						EstData.EstimateDoc.Contacts.Client.Claimants.RemoveAll();
						break;
					}
				}
			}

			return true;
		}
		
		private string GetAddress(AddressesDoc addresses)
		{
			// Only the first address counts. An empty or missing list yields null, which in turn
			// makes SetClaimant reject a row built from it.
			if (addresses != null && addresses.Count > 0)
			{
				AddressDoc address = addresses[0];
				return address.FullyFormatted(false, Country.GetName(address.Country));
			}
			return null;
		}

		private bool AddressIsComplete(AddressesDoc addresses)
		{
			// Completeness is judged on the first address alone, the same one GetAddress shows.
			return addresses != null && addresses.Count > 0 && addresses[0].IsComplete();
		}
	}
}
