using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model.Jewelry
{
    /// <summary>
    /// One returned quote item: whether to add it to the estimate, and into which grouping.
    /// </summary>
    public class JewelryResultItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnChange(String value)
        {
            PropertyChangedEventHandler temp = PropertyChanged;
            if (temp != null)
                temp(this, new PropertyChangedEventArgs(value));
        }

        /// <summary>
        /// defines the default message to user to select a room for the particular resullt item
        /// </summary>
        public static readonly JewelryReferralResultItemComboBoxData SELECT_A_ROOM_HINT =
            new JewelryReferralResultItemComboBoxData(-1, RS.SELECT_A_GROUPING);

        //line item id - This is the LineItemID field on which the tool tip will
        //show up for the items in the jewelry quote that we are trying to add to estimate
        public int LineItemID { get; set; }

        public int MaxRoomLength { get; set; }

        public bool AddToEstimate { get; set; }

        /// <summary>
        /// This is to denote where it came from anymore so we can tell them that they need to add relevant activities and groupings
        /// or they can create new activities and groupings right there; basically if they changed the column AddToEstimate to a false
        /// (like the estimate result dialog box)
        /// </summary>
        public bool IsFromEstimate { get; set; }

        public decimal QuotedCost { get; set; }

        public decimal EstimatedCost { get; set; }

        public string Note { get; set; }

        public string Description { get; set; }

        public string JewelryItemType { get; set; }

        public string ERSErrorMessage { get; set; } // used to contain an error message returned by the ERS (estimate result service)

        /// <summary>
        /// The wording is the required-grouping error when the flag is false, and the plain prompt
        /// otherwise.
        /// </summary>
        public string ErrorToolTip
        {
            get
            {
                if (!_dontShowSelectARoomError)
                {
                    return RS.GROUPINGS_MUST_BE_SELECTED_FOR_ALL_ITEMS_ADDED;    
                }
                else
                {
                    return RS.SELECT_A_GROUPING;    
                }
                
            }
        }

        /// <summary>
        /// defines a bool as to when we should show message to user to select a room for this item
        /// </summary>
        private bool _dontShowSelectARoomError;

        /// <summary>
        /// False means the error is shown; setting it raises change notices for itself and for
        /// ErrorToolTip.
        /// </summary>
        public bool DontShowSelectARoomIsValidOrTheyHaveNotYetClickedAddToEstimate {
            get
            {
                return _dontShowSelectARoomError;
            }
            set
            {
                _dontShowSelectARoomError = value;

                OnChange("ErrorToolTip");
                OnChange("DontShowSelectARoomIsValidOrTheyHaveNotYetClickedAddToEstimate");
            }
        }

        //the room entries the comboboxes display;
        //the entire list can and will get updated if need be
        public List<JewelryReferralResultItemComboBoxData> Rooms { get; set; }

        /// <summary>
        /// This is used to be able to select the current room or room we need to add this item to Estimate into
        /// </summary>
        private JewelryReferralResultItemComboBoxData _selectedRoom;
        
        public JewelryReferralResultItemComboBoxData SelectedRoom
        {
            get
            {
                return _selectedRoom;
            }
            set
            {
                //if we are selecting a room other than what the user sees as the default,
                //we can remove the error box that says we need to select a room
                DontShowSelectARoomIsValidOrTheyHaveNotYetClickedAddToEstimate = value != null && !(value == SELECT_A_ROOM_HINT);

                _selectedRoom = value;
            }
        }

        /// <summary>
        /// Dependent upon whether or not an error occurred in the data pulled back from ERS
        /// </summary>
        public bool NoErrorOccurredInProcessing
        {
            get
            {
                return String.IsNullOrEmpty(this.ERSErrorMessage);
            }
        }


        public bool ShouldAllowLocationSelection {
            get
            {
                //only allow for locations if there was no error from ERS and if we are not from the estimate
                return NoErrorOccurredInProcessing && (!IsFromEstimate);
            }
        }

        public JewelryResultItem()
        {
            // Starts on the hint with the error hidden; no listener can be attached yet, so the
            // notice raised below reaches no one.
            _selectedRoom = SELECT_A_ROOM_HINT;
            _dontShowSelectARoomError = true;

            OnChange("SelectedRoom");
        }
    }
}
