using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer;

namespace Ixrerio.MP.VelmeRo.Model
{
    /// <summary>
    /// Container model for information about a web communication form to be sent to an insurance company, and logic pertaining to that model.
    /// </summary>
    public class RequestFormModel : Core.Sys.IModel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RequestFormModel"/> class.
        /// </summary>
        /// <param name="estData">The <see cref="EstData"/> based on which to create the 
        /// <see cref="RequestFormModel"/> based on.</param>
        /// <param name="type">The <see cref="RequestItemType"/> for which to create the
        /// <see cref="RequestFormModel"/> based on.</param>
        /// <param name="xnetCommunication">The web communcation container used to send command messages.</param>
        public RequestFormModel([NotNull] EstData estData, RequestItemType type, [NotNull] IXnetCommunication xnetCommunication)
            : this(estData.Xm8State, type, xnetCommunication)
        {
            // Set after the chained constructor, so ProjCode and the transaction IDs read from
            // this estimate.
            EstData = estData;
        }

        /// <summary>
        /// All installed profiles are asked for; a null callback becomes a no-op so the async call
        /// always has a target.
        /// </summary>
        public void GetInstalledProfileForAdd(Action<ObservableCollection<JoinedProfileRecord>> onComplete)
       {
            ((ICoreState)this.State).CoreTables.GetInstalledProfileRecsAsync(ApplicationEnum.None, true, true, true,  // show all
                    onComplete ?? (o => { }));
        }
                
        /// <summary>
        /// Initializes a new instance of the <see cref="RequestFormModel"/> class.
        /// </summary>
        /// <param name="state">
        /// The <see cref="Xm8State"/> containing the object state.
        /// </param>
        /// <param name="type">The <see cref="RequestItemType"/> for which to create the
        /// <see cref="RequestFormModel"/> based on.</param>
        /// <param name="xnetCommunication">The web communcation container used to send command messages.</param>
        public RequestFormModel(IXm8State state, RequestItemType type, [NotNull] IXnetCommunication xnetCommunication)
        {
            XnetCommunication = xnetCommunication;

            State = state;
            Type = type;

            ClaimNumber = string.Empty;
            PolicyNumber = string.Empty;

            // Verify-profile requests always use the state's own profile, so the profile selection
            // is turned off.
            ProfileComboBoxAvailable = (Type != RequestItemType.VerifyProfile);
            
            DataList = new ObservableCollection<KeyValuePair<string, RequestObjectType>>();
            SelectedDataList = new ObservableCollection<KeyValuePair<string, RequestObjectType>>();
            // Minus one means no data item is selected.
            DataListSelectedIndex = -1;

            // Starts empty, so ProfileCode falls back to State.ProfileCode until profiles are
            // loaded and one is picked.
            Profiles = new ObservableCollection<ProfStruct>();
        }
        #endregion
        #region Properties

        internal string ClaimNumber { get; set; }


        /// <summary>
        /// Empty when no estimate is attached, e.g. when built with the state constructor only.
        /// </summary>
        internal string ProjCode
        {
            get
            {
                if (EstData != null)
                {
                    // EstData is cast to ProjectDoc; an EstData of another type throws
                    // InvalidCastException.
                    return ((ProjectDoc)EstData).Info.ProjCode;
                }

                return string.Empty;
            }
        }


        internal string TransactionID
        {
            get
            {
                if (EstData != null)
                {
                    // Same cast and empty fallback as ProjCode.
                    return ((ProjectDoc)EstData).XNetInfo.TransactionID;
                }

                return string.Empty;
            }
        }

        internal string TransactionID2
        {
            get
            {
                if (EstData != null)
                {
                    // Same cast and empty fallback as ProjCode.
                    return ((ProjectDoc)EstData).XNetInfo.TransactionID2;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets an observable collection of key value pairs.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, RequestObjectType>> DataList { get; private set; }

        /// <summary>
        /// Gets or sets the type of data being sent (such as an estimate, image,
        /// error, etc).
        /// </summary>
        public int DataListSelectedIndex { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="EstData"/> to send.
        /// </summary>
        public EstData EstData { get; set; }


        internal string PolicyNumber { get; set; }

        /// <summary>
        /// Gets or sets the available profiles.
        /// </summary>
        public ObservableCollection<ProfStruct> Profiles { get; set; }

        /// <summary>
        /// Gets the current state profile code.
        /// </summary>
        public string ProfileCode
        {
            get
            {
                // The selected index is range-checked, so a stale or -1 index falls back to the
                // state profile instead of throwing.
                if (Type != RequestItemType.VerifyProfile
                    && Profiles != null
                    && SelectedProfileIndex >= 0
                    && SelectedProfileIndex < Profiles.Count)
                {
                    return Profiles[SelectedProfileIndex].Code;
                }

                return State.ProfileCode;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the profile combobox is available.
        /// </summary>
        public bool ProfileComboBoxAvailable { get; private set; }

        /// <summary>
        /// Gets or sets the current records retrieved from the core.JoinedProfileView in <see cref="O:GetProfileRecords"/>
        /// </summary>
        internal ObservableCollection<JoinedProfileRecord> Records { get; set; }

        /// <summary>
        /// Gets or sets the current selected data that will be sent via VelmeRo.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, RequestObjectType>> SelectedDataList { get; set; }

        public int SelectedProfileIndex { get; set; }

        /// <summary>
        /// Gets the <see cref="IXm8State"/> containing the object state.
        /// </summary>
        public IXm8State State { get; private set; }

        /// <summary>
        /// Gets the type of request.
        /// </summary>
        public RequestItemType Type { get; private set; }

        public bool WaitingForData { get; set; }

        /// <summary>
        /// Gets the <see cref="IXnetCommunication"/> object used to send command messages.
        /// </summary>
        public IXnetCommunication XnetCommunication { get; private set; }

        #endregion
    }
}
