using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.CovLoss.Model
{
    /// <summary>
    /// Shared loading of the causes of loss for each type of loss, cached by type-of-loss code;
    /// subclasses react to changes of the selection and of the "other" text.
    /// </summary>
    public abstract class CauseOfLossBaseModel : ICauseOfLossModel, IModel
    {
        protected CauseOfLossBaseModel([NotNull] IXm8State state)
        {
            _xm8State = state;
            _allLossCauses = new Dictionary<string, List<CauseOfLoss>>();
            _unspecified = RS.UNSPECIFIED;
            _other = RS.OTHER;
        }

        #region ICauseOfLossModel Members
        /// <summary>
        /// gets the list of loss causes available for the typeOfLossCode passed in.
        /// Calls the onComplete method passed in when populating is finished making
        /// it asynchronous. 
        /// </summary>
        /// <param name="typeOfLossCode">
        /// The type of loss code to search for. This method will return nothing
        /// if the typeOfLossCode is not in the TOL.xml data table.
        /// </param>
        /// <param name="typeOfLossDesc">
        /// The type of loss description. Used for populating the type of loss 
        /// property in the model. If this is not needed then null can be passed in instead.
        /// </param>
        /// <param name="onComplete">
        /// The methods to call when we have finished populating.
        /// This will happen asynchronously, so we can not
        /// reliably return the list via a return statement.
        /// </param>
        public void GetLossCausesAsync([NotNull] string typeOfLossCode,
            [CanBeNull] string typeOfLossDesc,
            [NotNull] Action<IList<CauseOfLoss>> onComplete)
        {
            List<CauseOfLoss> causes = null;
            bool cached;
            lock (_allLossCauses)
            {
                cached = _allLossCauses.TryGetValue(typeOfLossCode, out causes);
            }

            // lazy populate the list of types of CauseOfLoss
            if (!cached)
            {
                // get the type of loss they asked for
                _xm8State.Xm8Tables.ProfileData.GetByCodeAsync(ProfileDataTypes.TypeOfLoss,
                    typeOfLossCode, 
                    (result, desc, docBytes) =>
                    {
                        var doc = new CauseOfLossesDoc();

                        if (docBytes != null && doc.Load(docBytes, true))
                        {
                            CauseOfLossDoc ptDoc; // profile type doc from the database
                            if (doc.GetFirst(out ptDoc))
                            {
                                // add Unspecified first.
                                var unspecified = new CauseOfLoss { Desc = _unspecified, DescToDisplay = _unspecified };
                                // add Other next
                 
                                var commonCauses = new List<CauseOfLoss>()
                                    {
                                        unspecified,
                                        new CauseOfLoss { Desc = _other, DescToDisplay = _other }
                                    };

                                // read the xml doc
                                var t = _xm8State.Translator;
                                // Callbacks from several requests can fill the cache at the same
                                // time, so reads and writes of the cache are locked.
                                lock (_allLossCauses)
                                {
                                    // Another request for the same code may have filled the list already.
                                    bool alreadyLoaded = _allLossCauses.ContainsKey(typeOfLossCode);
                                    do
                                    {
                                        if (alreadyLoaded)
                                        {
                                            break;
                                        }
                                        // sometimes the culture module will redefine the desc to display because we don't put codes in the data
                                        // we use names because throughout our code we use desc anyway.
                                        // For the cause of losses, the UK table doesn't have any codes, so show the desc
                                        string id = ptDoc.Desc;

                                        List<CauseOfLoss> causesList;
                                        if (!_allLossCauses.TryGetValue(typeOfLossCode, out causesList))
                                        {
                                            // Each type's list starts with copies of the
                                            // Unspecified and Other entries, followed by the
                                            // causes read from the document.
                                            causesList = new List<CauseOfLoss>(commonCauses);
                                            _allLossCauses[typeOfLossCode] = causesList;
                                        }

                                        causesList.Add(
                                            new CauseOfLoss
                                            {
                                                Desc = ptDoc.Desc,
                                                DescToDisplay = t.TOLCodeToDisplay(id, string.Empty)
                                            });
                                    }
                                    while (doc.GetNext(ref ptDoc));
                                }
                            }

                            List<CauseOfLoss> loadedCauses;
                            bool loaded;
                            lock (_allLossCauses)
                            {
                                loaded = _allLossCauses.TryGetValue(typeOfLossCode, out loadedCauses);
                            }
                            if (loaded)
                            {
                                // The cached list is passed on, and ReturnListWithCurrent copies
                                // it, so sorting and added entries never change the cache.
                                ReturnListWithCurrent(loadedCauses, CauseOfLoss, onComplete);

                                return;
                            }
                        }

                        // Unreadable bytes or a document without causes give an empty list, which
                        // still gets the current cause added.
                        ReturnListWithCurrent(new List<CauseOfLoss>(), CauseOfLoss, onComplete);
                    }
                );

                return;
            }

            ReturnListWithCurrent(causes, CauseOfLoss, onComplete);
        }
        
        private static void ReturnListWithCurrent([NotNull] List<CauseOfLoss> causes,
            [CanBeNull]CauseOfLoss currentCause, System.Action<IList<CauseOfLoss>> onComplete)
        {
            // Copies the list so the added entries and the sort below do not change the cached
            // list.
            var causesCopy = new List<CauseOfLoss>(causes);

            var unspecified = RS.UNSPECIFIED;
            // A null current cause is looked up as Unspecified.
            string curCauseDesc = currentCause == null ? unspecified : currentCause.Desc;
            CauseOfLoss cause = causesCopy.FirstOrDefault(causeOfLoss => curCauseDesc == causeOfLoss.Desc);
            // When the current cause is not in the list it is added along with an Other entry, so
            // the selection stays visible; Other can then appear twice.
            if (cause == null && curCauseDesc.Length > 0)
            {
                // may want to add other unspecified
                string unspecifiedDescToDisplay = currentCause != null ? currentCause.DescToDisplay ?? unspecified : unspecified;

                var unspecifiedToAdd = new CauseOfLoss
                {
                    Desc = curCauseDesc,
                    DescToDisplay = unspecifiedDescToDisplay
                };
                causesCopy.Add(unspecifiedToAdd);

                string other = RS.OTHER;
                var otherToAdd = new CauseOfLoss
                {
                    Desc = other,
                    DescToDisplay = other
                };
                causesCopy.Add(otherToAdd);
            }

            // Sorted ordinally by display text, so the order follows character codes, not culture
            // rules.
            causesCopy.Sort((c1, c2) => string.CompareOrdinal(c1.DescToDisplay, c2.DescToDisplay));

            SysAction.RunAction<IList<CauseOfLoss>>(onComplete, causesCopy);
        }
        #endregion

        #region public string OtherCauseText { get; set; }

        /// <summary>
        /// Text that can be set for the "other" cause.
        /// </summary>
        [CanBeNull]
        public string OtherCauseText
        {
            get
            {
                return _otherText;
            }
            set
            {
                _otherText = value;
                // Every assignment notifies the subclass, even when the value is the same.
                OtherCaseTextChanged(value);
            }
        }
        #endregion // public string OtherCauseText { get; set; }

        #region public Core.Data.CauseOfLoss CauseOfLoss { get; set; }

        /// <summary>
        /// The type of loss that is selected, setting this causes changes in data
        /// and performs onCauseOfLossChanged synchronously.
        /// IE if [other] or [unspecified] is set, the UI would need to change
        /// whether the options for 
        /// </summary>
        [CanBeNull]
        public CauseOfLoss CauseOfLoss
        {
            get
            {
                return _causeOfLoss;
            }
            set
            {
                _causeOfLoss = value;

                CauseOfLossChanged(value);
            }
        }
        #endregion // public Core.Data.CauseOfLoss CauseOfLoss { get; set; }

        protected void SetUnspecified()
        {
            // A new Unspecified instance is created each time; the lists match causes by Desc, not
            // by reference.
            CauseOfLoss = new CauseOfLoss { Desc = _unspecified, DescToDisplay = _unspecified };
        }

        #region methods interested classes should call to raise events.
        /// <summary>
        /// The UI method invokes this method to inform the model loss cause has been changed
        /// by the user. This allows this class to notify the UI of any necessary changes.
        /// </summary>
        /// <param name="newCauseOfLoss"></param>
        protected abstract void CauseOfLossChanged(CauseOfLoss newCauseOfLoss);

        /// <summary>
        /// The UI invokes this method to notify the underlying business model of changes in the
        /// other text field, so it can notify the UI of any necessary changes.
        /// </summary>
        /// <param name="newOtherCause">The contents of the newOtherCause field</param>
        protected abstract void OtherCaseTextChanged(string newOtherCause);
        #endregion

        #region private members
        /// <summary>
        /// We only populate the allLossCauses once. We keep a list of CauseOfLosses for every
        /// types of loss code in allLossCauses map. The allLossCauses map is lazy so it only
        /// populates the causes for each types of loss code when we ask for them.
        /// </summary>
        private readonly Dictionary<string, List<CauseOfLoss>> _allLossCauses;
        
        /// <summary>
        /// The state for the application.
        /// </summary>
        protected readonly IXm8State _xm8State;

        /// <summary>
        /// the Unspecified string
        /// </summary>
        protected readonly string _unspecified;

        /// <summary>
        /// the Other string
        /// </summary>
        protected readonly string _other;

        /// <summary>
        /// field to store the text that was entered in the "other" box
        /// </summary>
        [CanBeNull]
        private string _otherText;

        /// <summary>
        /// field to store the cause of loss that was selected
        /// </summary>
        [CanBeNull]
        private CauseOfLoss _causeOfLoss;
        #endregion // private members
    }
}
