using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.Logging;
using Shared.Project.Personnel;
using Shared.Res;
using Jalterel.Core.Project;
using Ixdalor.Helpers.States;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
// The program state's IsAvailable takes Core.Interface.ITables'.
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace EldeRex.ClaimInfo.Personnel
{
	// This class provides helper methods for PersonnelViewManager by implementing the methods necessary to perform the non-mvp type operations
	// within the PersonnelViewModel.  For example, loading the data for each contact, inspecting when required fields are empty will cause us
	// to not have any data for required contacts, etc.  This allows us to have a clear separation between the operations
	public class PersonnelViewManagerHelper
	{
		// Used to pass in fields that should be visible regardless of being filled out currently
		// i.e. if a required field is missing, we display it as required when we open the personnel view
		private IEnumerable<string> _requiredStates;
		/// <summary>
		/// Null until InitUnsafe runs. The populate methods and the header properties enumerate it,
		/// so InitUnsafe must be called before any of them.
		/// </summary>
		public IEnumerable<string> RequiredStates => _requiredStates;
		
		// Used to pass in fields that should be visible regardless of being filled out currently
		// i.e. if a contact exists but is currently blank, we display it as additional when we open the personnel view
		private IEnumerable<string> _additionalStates;
		/// <summary>
		/// This is a deferred Except query, so it is re-evaluated on every enumeration against the
		/// required list captured in InitUnsafe.
		/// </summary>
		public IEnumerable<string> AdditionalStates => _additionalStates;

		// Used to populate the femaHeader
		public IEnumerable<string> FemaStates => new List<string>
		{
			"INSPECT_ADM_MORTGAGEE",
			"INSPECT_ADM_LOSS_PAYEE"
		};

		// Models passed in for use
		private readonly PersonnelModel _personnelModel;
		private readonly IXm8State _xm8State;
		private readonly Shared.Models.InspectionModel _inspectionModel;

		// This dictionary maps each contact type to its contact data
		private Dictionary<AdminContactType, ContactModel> _contactDataDictionary;
		private Dictionary<AdminContactType, ContactModel> GetContactData()
		{
			// Each contact type may appear only once. Two identities resolving to the same
			// ContactType would make Add throw.
			Dictionary<AdminContactType, ContactModel> retVal = new Dictionary<AdminContactType, ContactModel>();
			foreach (ContactIdent ident in _personnelModel.ContactIdentities)
			{
				// Get the type info and info dictionary
				ContactModel contactModel = _personnelModel.GetContactTypeInfo(ident);
				
				// Fill in the other contact type
				_personnelModel.FillOtherContactType(contactModel);

				// Make sure the label is not empty - this means we are going to skip unmapped types.
				if (string.IsNullOrWhiteSpace(ident.Label))
				{
					// An empty label leaves the type out of the dictionary, so PopulateContact
					// later hides that field.
					continue;
				}
				
				retVal.Add(contactModel.ContactType, contactModel);
			}

			return retVal;
		}

		// This constructor accepts the variables in from PersonnelViewManager
		public PersonnelViewManagerHelper(PersonnelModel personnelModel, Shared.Models.InspectionModel inspectionModel, IXm8State xm8State)
		{
			_personnelModel = personnelModel;
			_xm8State = xm8State;
			_inspectionModel = inspectionModel;
		}

		// This method initializes all of the state lists
		// This is in a separate method instead of the constructor so that they can be set after instantiating this class.  That way
		// we can have the lists marked as ReadOnly and have them not be defaulted to an empty list. 
		public void InitUnsafe()
		{
			// Load in the required fields
			_requiredStates = _inspectionModel.RequiredFieldsForProfile[ProjMasterInspectDataNew.RequiredInfoSections.Personnel];

			// Load in the additional fields
			_additionalStates = _potentialAdditionalStates.Keys.Except(_requiredStates);
		}

		// This method is used to inspect when we don't have the required information - this method is called
		// within the constructor of the view manager so that the required fields populate
		public async Task InspectIfNeeded()
		{
			// Inspection only runs when the profile map exists but is empty. A null map skips it,
			// and InitUnsafe would then fail indexing it.
			if (_inspectionModel.RequiredFieldsForProfile != null && !_inspectionModel.RequiredFieldsForProfile.Any())
			{
				// Inspect our view 
				await _inspectionModel.InspectAsync(System.Threading.CancellationToken.None);

				// At this point the caller will call the method to refresh the contact data
			}
		}
		
		#region PopulateHeader Methods

		// This method populates the HeaderState necessary to display the header for the required fields, based on if any required
		// fields are currently visible 
		public void PopulateRequiredHeader(IState state)
		{
			HeaderState headerState = state.ToHeaderState();
			headerState.Title = RS.REQUIRED;
			headerState.Visible = AnyRequiredFieldsVisible;
			headerState.ViewId = Resource.Id.personnel_header;
		}

		// This method populates the HeaderState necessary to display the header for the additional fields, based on if any
		// additional fields are currently visible
		public void PopulateAdditionalHeader(IState state)
		{
			HeaderState headerState = state.ToHeaderState();
			headerState.Title = RS.ADDITIONAL;
			headerState.Visible = AnyAdditionalFieldsVisible;
			headerState.ViewId = Resource.Id.additional_header;
			// The divider separates this header from the required section, so it is only drawn
			// when required fields exist.
			headerState.HasDividerLine = RequiredStates.Any();
		}

		// This method populates the HeaderState necessary to display the header for the FEMA fields, based on if any
		// FEMA fields are currently visible
		public void PopulateFemaHeader(IState state)
		{
			HeaderState femaHeaderState = state.ToHeaderState();
			femaHeaderState.Title = RS.FEMA_FIELDS;
			femaHeaderState.Visible = _personnelModel.IsFemaFloodProject;
			femaHeaderState.ViewId = Resource.Id.fema_header;
			// The FEMA block only needs a divider when some section above it is showing.
			femaHeaderState.HasDividerLine = AnyRequiredFieldsVisible || AnyAdditionalFieldsVisible;
		}

		#endregion

		#region PopulateContact methods 

		// These all populate the contact fields, by type, and call helper functionality to actually populate the
		// data within the fields.
		public void PopulateEstimator(IState state)
		{
			PopulateContact(state, AdminContactType.Estimator, Resource.Id.fieldEstimator);
		}

		public void PopulateClaimRep(IState state)
		{
			PopulateContact(state, AdminContactType.ClaimRep, Resource.Id.fieldClaimRep);
		}

		public void PopulateReference(IState state)
		{
			PopulateContact(state, AdminContactType.Reference, Resource.Id.fieldReference);
		}

		public void PopulateContractor(IState state)
		{
			PopulateContact(state, AdminContactType.Contractor, Resource.Id.fieldContractor);
		}

		public void PopulateAgency(IState state)
		{
			PopulateContact(state, AdminContactType.Agent, Resource.Id.fieldAgency);
		}

		public void PopulateClaimant(IState state)
		{
			PopulateContact(state, AdminContactType.Claimant, Resource.Id.fieldClaimant);
		}

		public void PopulateKeyholder(IState state)
		{
			// The built contacts hold no key holder (the contact layout never lists one): None is never listed,
			// so the field stays hidden.
			PopulateContact(state, AdminContactType.None, Resource.Id.fieldKeyholder);
		}

		public void PopulateMortgagees(IState state)
		{
			// For this case we pass in a textfield
			TextFieldState stringState = state.ToTextFieldState();
			stringState.Title = RS.MORTGAGEES;
			stringState.Visible = _personnelModel.IsFemaFloodProject;
			// Outside flood projects the field is both hidden and locked, so it cannot be edited
			// while invisible.
			stringState.ReadOnly = !_personnelModel.IsFemaFloodProject;
			
			// Set the string state data from the contact model - make string joined
			// Join with commas and spaces between mortgage names (INS-24217)
			stringState.Val = string.Join(", ", MortageeContacts);
			stringState.ViewId = Resource.Id.fieldMortgagees;
		}

		public void PopulatePayees(IState state)
		{
			// For this case we pass in a textfield
			TextFieldState stringState = state.ToTextFieldState();
			stringState.Title = RS.LOSS_PAYEES;
			stringState.Visible = _personnelModel.IsFemaFloodProject;
			stringState.ReadOnly = !_personnelModel.IsFemaFloodProject;
			
			// Set the string state data from the contact model
			// Join with commas and spaces between each loss payee (INS-24217)
			stringState.Val = string.Join(", ", LossPayeeContacts);
			stringState.ViewId = Resource.Id.fieldLossPayees;
		}

		#endregion

		#region Save Operations

		// This method is how we save things
		public void SaveRequired(IState state)
		{
			ContactFieldState contactState = state.ToContactFieldState();
			contactState.Val.SaveToContactDoc(true);
		}

		#endregion

		#region Other Helper Methods

		// This method refreshes the ContactModel data dictionary
		public void RefreshContactData()
		{
			_contactDataDictionary = GetContactData();
		}

		// This method fills in the contact field state from the contact data of the given type
		private void PopulateContact(IState state, AdminContactType type, int id)
		{
			// RefreshContactData must have run first, or the dictionary is null and this throws. A
			// missing type leaves contactModel null, which hides the field and makes it read-only.
			_contactDataDictionary.TryGetValue(type, out ContactModel contactModel);
			ContactFieldState contactState = state.ToContactFieldState();
			contactState.Visible = contactModel != null;
			contactState.ReadOnly = contactModel == null;
			if (contactModel != null)
			{
				contactState.Title = _personnelModel.ContactIdentities.FirstOrDefault(ident => ident.Type == type)?.Label;
				contactState.ViewId = id;
				contactState.Val = contactModel;
				// Required is matched on the state's id against the profile's required ids, not on
				// the contact type.
				contactState.Required = RequiredStates.Contains(state.Id);
			}
		}

		#endregion
		
		// This dictionary is how we convert our states from strings to availability enumerations
		private readonly Dictionary<string, AvailableEnum> _potentialAdditionalStates = new Dictionary<string, AvailableEnum>
		{
			{ "INSPECT_ADM_ESTIMATOR", AvailableEnum.ShowEstimator },
			{ "INSPECT_ADM_CLAIM_REP", AvailableEnum.ShowClaimRep },
			{ "INSPECT_ADM_REFERENCE", AvailableEnum.ShowReference },
			{ "INSPECT_ADM_CONTRACTOR", AvailableEnum.ShowContractor },
			{ "INSPECT_ADM_AGENCY", AvailableEnum.ShowAgent },
			{ "ClaimantField", AvailableEnum.ShowClaimant },
#if false // No version of the enum holds a key holder flag (and the built contacts hold no key holder).
			{ "KeyholderField", AvailableEnum.ProjMasterInspectDataKeyholderContactID }
#endif
		};

		#region Getter Data Variables

		// The fields showing in this list
		private bool AnyRequiredFieldsVisible => RequiredStates.Any();

		/// <summary>
		/// Trim is called on each Name, so a contact with a null name throws here.
		/// </summary>
		private IEnumerable<string> MortageeContacts => _personnelModel.Mortgagees.GetContactList().Where(mortgagee => mortgagee.Name.Trim() != string.Empty).Select(mortgagee => mortgagee.Name);

		private IEnumerable<string> LossPayeeContacts => _personnelModel.LossPayees.GetContactList().Where(lossPayee => lossPayee.Name.Trim() != string.Empty).Select(lossPayee => lossPayee.Name);

		// Used to determine if we are currently going to show the additional header
		private bool AnyAdditionalFieldsVisible
		{
			get
			{
				// If none are visible, quick return
				if (!AdditionalStates.Any())
				{
					return false;
				}

				foreach (string additionalState in AdditionalStates)
				{
					// Check to see if the availability is set to true currently
					_potentialAdditionalStates.TryGetValue(additionalState, out AvailableEnum availableEnum);
					if (_xm8State.IsAvailable(availableEnum))
					{
						return true;
					}
				}

				return false;
			}
		} 
			
		#endregion
	}
}
