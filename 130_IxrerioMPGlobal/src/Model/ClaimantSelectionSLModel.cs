using System;
using System.Collections.Generic;
using Core.MP.Model;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Core.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Global.Model
{
    /// <summary>
    /// Lists the claim client and each of its claimants so that the user can choose the claimant.
    /// </summary>
    public class ClaimantSelectionSLModel : SmartListModel
    {
        public SmartListColumn ParticipantCol { get; set; }
        public SmartListColumn NameCol { get; set; }
        public SmartListColumn AddressCol { get; set; }

        public EstData EstData { get; private set; }

        /// <summary>
        /// class constructor
        /// </summary>
        public ClaimantSelectionSLModel(EstData estData)
        {
            this.EstData = estData;
            this.InitSmartList();
        }

        /// <summary>
        /// init smart list part
        /// </summary>
        private void InitSmartList()
        {
            base.ShowGroupPanel = false;
            base.ShowButtonsPanel = true;
            base.ShowSearchPanel = true;
            base.ShowComboBox = false;

            base.ButtonListDockingSide = ButtonListDockSide.Left;
            
            base.DropAllowed = true;

            // Add BUTTON_BIT_ONE
            base.Flags = SLFlags.BUTTON_BIT_ONE;

            // Overrides the true set a few lines above, so the search panel ends up hidden.
            base.ShowSearchPanel = false; // Identify Label
            
            // Init Columns
            InitColumn();

            // Init buttons and options
            SetButtonsAndOptions();

            GetData(RefreshList);
        }

        /// <summary>
        /// Init Cols
        /// </summary>
        private void InitColumn()
        {
            // since there are serveral sources of claimant, I just add participant, contact name and claimant address to smart list
            this.ParticipantCol = new SmartListColumn("Participant", RS.PARTICIPANT, typeof(string), 
                true, false, false, true, true, true);
            this.ParticipantCol.AutoWidth = true;
            this.ColumnsList.Add(this.ParticipantCol);
            
            this.NameCol = new SmartListColumn("Name", RS.PL_UI_EXT_NAME, typeof(string), 
                true, false, false, true, true, true);
            this.NameCol.AutoWidth = true;
            this.ColumnsList.Add(this.NameCol);

            this.AddressCol = new SmartListColumn("Address", RS.CONTACT_ADDRESS, typeof(string), 
                true, false, false, true, true, true);
            this.AddressCol.AutoWidth = true;
            this.ColumnsList.Add(this.AddressCol);
        }

        /// <summary>
        /// Set Buttons
        /// </summary>
        private void SetButtonsAndOptions()
        {
            List<Core.Sys.ButtonControllers.ButtonController> removedButtons = new List<Core.Sys.ButtonControllers.ButtonController>
            {
                base.ViewButton,
                base.OpenButton,
                base.OptionsButton
            };
            base.RemoveButtons(removedButtons);
        }

        /// <summary>
        /// get claimant row and add it to list
        /// </summary>
        /// <param name="onComplete"></param>
        protected override void GetData(Action<IEnumerable<SmartListRow>> onComplete)
        {
            List<ClaimantSelectionRow> claimantSelectionRows = new List<ClaimantSelectionRow>();
            
            ClientDoc client = EstData.Client;

            // With no client, the list completes empty.
            if(client != null)
            {
                // a. claim client: client 
                claimantSelectionRows.Add(new ClaimantSelectionRow(
                    EstData.Translator.MiscStrToDisplay(client.CarrierContactType),
                    client.Name,
                    GetAddress(client.Addresses)));

                // b. claim client has claimant as [ContactDoc]
                foreach (ContactDoc item in client.Claimants)
                {
                    claimantSelectionRows.Add(new ClaimantSelectionRow(
                        EstData.Translator.MiscStrToDisplay(item.CarrierContactType),
                        item.Name,
                        GetAddress(item.Addresses)));
                }
            }

            onComplete(claimantSelectionRows);
        }

        /// <summary>
        /// Uses only the first address; returns null when there is none, so such rows cannot be
        /// chosen in SetClaimant.
        /// </summary>
        private string GetAddress(AddressesDoc addresses)
        {
            if (addresses != null && addresses.Count > 0)
            {
                return addresses[0].FullyFormatted(false);
            }

            return null;
        }

        /// <summary>
        /// check whether address is complete
        /// </summary>
        /// <param name="addresses">adress list</param>
        /// <returns>true if complete, otherwise false</returns>
        private bool AddressIsComplete(AddressesDoc addresses)
        {
            if(addresses != null && addresses.Count > 0 && addresses[0].IsComplete())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// set claimant
        /// </summary>
        internal bool SetClaimant()
        {
            // Assumes the current item is a ClaimantSelectionRow and that EstData.Client is not
            // null.
            ClaimantSelectionRow nameRow = (ClaimantSelectionRow)this.CurrentItem;

            // Rejects rows with no name, with the name "UNKNOWN", or with no address.
            if(string.IsNullOrEmpty(nameRow.Name) || nameRow.Name == "UNKNOWN" || string.IsNullOrEmpty(nameRow.Address))
            {
                return false;
            }

            ClientDoc client = EstData.Client;

            // a. claim client: client 
            if(string.Compare(nameRow.Name, client.Name) == 0 && string.Compare(GetAddress(client.Addresses), nameRow.Address) == 0 
                && string.Compare(EstData.Translator.MiscStrFromDisplay(nameRow.Participant), client.CarrierContactType) == 0)
            {
                // modified duplicated name since there are two "UNKNOWN" now, [contactType+unknown is different and it is acceptable]
                // if address is not complete, it will return false directly
                if(AddressIsComplete(client.Addresses) == false)
                {
                    return false;
                }
                // Choosing the client itself clears the claimant list.
                client.Claimants.RemoveAll();
            }
            else
            {
                // b.claim client has claimant as [ContactDoc]
                foreach (ContactDoc item in client.Claimants)
                {
                    if(string.Compare(item.Name, nameRow.Name) == 0 && string.Compare(GetAddress(item.Addresses), nameRow.Address) == 0 
                        && string.Compare(EstData.Translator.MiscStrFromDisplay(nameRow.Participant), item.CarrierContactType) == 0)
                    {
                        // if address is not complete, it will return false directly
                        if(AddressIsComplete(item.Addresses) == false)
                        {
                            return false;
                        }
                        // Overwrites the client with a copy of the chosen claimant, then clears
                        // the claimants. A row with no matching entry still returns true without
                        // changing anything.
                        EstData.Client.Assign(new ClientDoc(item));
                        client.Claimants.RemoveAll();
                        break;
                    }
                }
            }
            return true;
        }
    }
}
