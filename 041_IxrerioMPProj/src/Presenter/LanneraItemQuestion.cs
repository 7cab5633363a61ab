/*
 * Holds one sample type's answer for the LANNERA check dialog and raises PropertyChanged for its
 * bindable properties. The constructor sets the sample type, builds the reason list, and then
 * selects the stored reason by matching its key. Picking a pair through ReasonNotSent copies its
 * key into LanneraReason. LanneraReason and UsingLannera together decide IsComplete, which the
 * check dialog reads before saving.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    /// One sample type's answer: either LANNERA is used or a reason for not using it is picked.
    /// </summary>
    public class LanneraItemQuestion : INotifyPropertyChanged
    {
        [NotNull] public LANNERAItemSampleType SampleType { get; private set; }

        private string _sampleTypeName;
        [NotNull] public string SampleTypeName
        {
            get { return _sampleTypeName; }
            set { _sampleTypeName = value; OnChange("SampleTypeName"); }
        }

        private bool _usingLannera;
        public bool UsingLannera
        {
            get { return _usingLannera; }
            set { _usingLannera = value; OnChange("UsingLannera"); }
        }

        /// <summary>
        /// Within this class only the ReasonNotSent setter writes this, so it always equals the key
        /// of the selected pair.
        /// </summary>
        public LANNERAReasonEnum LanneraReason { get; private set; }

        private KeyValuePair<LANNERAReasonEnum, string> _reasonNotSent;
        [CanBeNull] public KeyValuePair<LANNERAReasonEnum, string> ReasonNotSent 
        { 
            get 
            { 
                return _reasonNotSent; 
            } 
            set 
            { 
                _reasonNotSent = value;
                LanneraReason = value.Key; 
                OnChange("ReasonNotSent"); 
            } 
        }

        [NotNull] public ObservableCollection<KeyValuePair<LANNERAReasonEnum, string>> ReasonList { get; set; }

        /// <summary>
        /// Example: UsingLannera false with reason Refused is complete, while UsingLannera false
        /// with reason Unknown is not.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                // A reason other than None counts as an answer even if UsingLannera is false.
                return UsingLannera || LanneraReason != LANNERAReasonEnum.Unknown;
            }
        }

        public LanneraItemQuestion([NotNull] string name, LANNERAItemSampleType sampleType, bool sentToLannera, LANNERAReasonEnum reason)
        {
            SampleTypeName = name;
            SampleType = sampleType;
            UsingLannera = sentToLannera;
            // Order matters here. SampleType must already be set because InitReasons picks labels
            // by it, and ReasonList must exist before the lookup below searches it.
            InitReasons();
            // When no entry has the stored key (Unknown has none), FirstOrDefault returns the
            // default pair. That pair has a null label, and LanneraReason then takes the enum's
            // default value.
            this.ReasonNotSent = ReasonList.FirstOrDefault(r => r.Key == reason);
        }

        private void InitReasons()
        {
            // Siding gets its own labels for TooSmall and NotReplaced, and every other sample type
            // uses the generic too-small and flooring not-replaced labels. Unknown has no entry,
            // so it cannot be picked.
            var list = new List<KeyValuePair<LANNERAReasonEnum, string>>
            {
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.TooSmall,          SampleType == LANNERAItemSampleType.Siding ? RS.LANNERA_REASON_SIDING_TOO_SMALL : RS.LANNERA_REASON_TOO_SMALL),
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.DoesntTest,        RS.LANNERA_REASON_DOESNT_TEST),
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.UnableToPrice,     RS.LANNERA_REASON_UNABLE_TO_PRICE),
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.Removed,           RS.LANNERA_REASON_REMOVED),
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.Contaminated,      RS.LANNERA_REASON_CONTAMINATED),
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.Refused,           RS.LANNERA_REASON_REFUSED),
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.Waived,            RS.LANNERA_REASON_WAIVED),
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.Receipt,           RS.LANNERA_REASON_RECEIPT),
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.Loss,              RS.LANNERA_REASON_LOSS),
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.Courtesy,          RS.LANNERA_REASON_COURTESY),
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.NotReplaced,       SampleType == LANNERAItemSampleType.Siding ? RS.LANNERA_REASON_SIDING_NOT_REPLACED : RS.LANNERA_REASON_FLOORING_NOT_REPLACED),
                new KeyValuePair<LANNERAReasonEnum, string>(LANNERAReasonEnum.Other,             RS.LANNERA_REASON_OTHER)
            };
            ReasonList = new ObservableCollection<KeyValuePair<LANNERAReasonEnum, string>>(list);
            // Raised after the collection is replaced so that bindings read the new instance.
            OnChange("ReasonList");
        }

//Public Events

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called by each setter here with its property name, and public so that other code can
        /// raise a change too.
        /// </summary>
        public void OnChange([CanBeNull] string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
